/*
 * Shows the defeat screen. Construction makes sure Scene0 is the loaded level, sets the normal
 * cursor and tells the background sound controller that the game is on the lost screen. Each
 * ShowIt pass draws the full-screen lost splash and one return button, which calls the manager's
 * Restart1.
 */
using UnityEngine;
using Assets.Code.Camaras;
using Assets.Code.Data;
using Assets.Code.Interfaces;
using Assets.Code.States;
namespace Assets.Code.States
{
	public class LostStateScene1 : Assets.Code.Interfaces.IStateBase
	{
		private StateManager manager;

		public LostStateScene1(StateManager managerRef)
		{
			manager = managerRef;
			if (Application.loadedLevelName != "Scene0")
			{
				Application.LoadLevel("Scene0");
			}
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal,Vector2.zero,CursorMode.Auto);
			manager.GetComponent<Assets.Code.Sonido.ControlSonidoBackGround>().dondeEstamos = Sonido.situacionJuego.PantallaLost;
		}
		
		public void StateUpdate()
		{
		
		}
		
		public void ShowIt()
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), manager.gameDataRef.lostStateSplash, ScaleMode.StretchToFill);
			int largoBotonVictoryState = 1559;
			int altoBotonVictoryState = 250;
			// Button width is 800/3000 of the screen width, floored at 350 pixels, and height
			// keeps the 1559:250 image ratio in integer math. For example, a 1920-wide screen
			// gives 512 and then 512*250/1559 = 82.
			int anchoFinal = (Screen.width*800/3000);
			if(anchoFinal <350)
			{
				anchoFinal = 350;
			}
			int altoFinal = (anchoFinal*altoBotonVictoryState/largoBotonVictoryState);
			manager.gameDataRef.customBotonNormalVolverMenuPrincipal.normal.background = manager.gameDataRef.imgBotonNormalVolverMenuPrincipal;
			manager.gameDataRef.customBotonNormalVolverMenuPrincipal.hover.background = manager.gameDataRef.imgBotonSeleccVolverMenuPrincipal;
			// Centred horizontally, with its top 80 pixels below the vertical middle of the
			// screen.
			if(GUI.Button(new Rect(Screen.width/2-anchoFinal/2, Screen.height/2 +80, anchoFinal, altoFinal),"",manager.gameDataRef.customBotonNormalVolverMenuPrincipal))
			{
				manager.Restart1();
			}
		}
	}
}
