/*
 * Tags where a screen load or restart request came from; values number from zero in declaration
 * order.
 */
using UnityEngine;

namespace Assets.Code.Data
{
	public enum origenLlamada { 
		//Loader
		SistemaOperativo,
		PantallaJuego,
		PantallaTutorial,
		//DialogReinicio
		RestartLevel1,
		RestartLevel2,
		//DialogTutorial
		RestartTutorialModoCompleto,
		RestartTutorialModoPlayer1,
		RestartTutorialModoPlayer2,
		RestartTutorialModoPlayer3,
		PantallaMenu,
		}; 
}
