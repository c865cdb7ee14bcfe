/*
 * Shared tutorial state kept on the GameManager object and read or written by other scripts. The
 * fields hidden from the inspector are filled at runtime: ControlIslaTutorial writes
 * islaActualPlayer1 to 3 on entry and sets tipoTravelling to 3 when player 2 reaches island 16.
 * The Texture2D fields stay visible and are assigned in the inspector. Start does nothing.
 */
using UnityEngine;
using Assets.Code.Camaras;

namespace Assets.Code.Tutorial
{
	public class GameDataTutorial : MonoBehaviour 
	{
 		//Declaracion de propiedades
		//Atributos
		[HideInInspector]
		public int 			tipoModalidadTutorial ; 
		[HideInInspector]
		public int 			tipoTravelling;
		[HideInInspector]
		public ControlTravelling[] 		tablaTravellingTipo0 ;
		[HideInInspector]
		public ControlTravelling[] 		tablaTravellingTipo1 ;
		[HideInInspector]
		public ControlTravelling[] 		tablaTravellingTipo2 ;
		[HideInInspector]
		public ControlTravelling[] 		tablaTravellingTipo3 ;
		/// <summary>
		/// While false, player 2 entering island 16 launches the Hamelin camera travelling.
		/// </summary>
		[HideInInspector]
		public bool travellingHamelinEjecutado =  false ;
		[HideInInspector]
		public int            playerActivo;
		[HideInInspector]
		public int			  islaActualPlayer1 ;
		[HideInInspector]
		public int			  islaActualPlayer2 ;
		[HideInInspector]
		public int			  islaActualPlayer3 ;
		[HideInInspector]
		public GameObject[]   tFlechasPlayer1;
		[HideInInspector]
		public GameObject[]   tFlechasPlayer2;
		[HideInInspector]
		public GameObject[]   tFlechasPlayer3;
		public Texture2D 	  imgTextBoxZoomPlayer1;
		public Texture2D 	  imgTextBoxZoomPlayer2;
		public Texture2D 	  imgTextBoxZoomPlayer3;
		public Texture2D 	  imgTextBoxRotarPlayer1;
		public Texture2D 	  imgTextBoxRotarPlayer2;
		public Texture2D 	  imgTextBoxRotarPlayer3;
		public Texture2D[]    tImagesTextBoxPlayer1;
		public Texture2D[]    tImagesTextBoxPlayer2;
		public Texture2D[]    tImagesTextBoxPlayer3;
		
		
		//Metodo que inicia la clase
		void Start () 
		{
		
			
		
		}
		
	}
}
