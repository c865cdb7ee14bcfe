/*
 * Win screen state. The constructor loads Scene0 unless it is already the loaded level, resets the
 * cursor, and switches the background music to the win track. ShowIt draws a full-screen splash
 * with one button, and a click on it calls manager.Restart1.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Interfaces;
using Assets.Code.Sonido;

namespace Assets.Code.States
{
	public class WonStateScene1 : IStateBase
	{
		private StateManager manager;
		public WonStateScene1(StateManager managerRef)
		{
			manager = managerRef;

			if (Application.loadedLevelName != "Scene0")
			{
				Application.LoadLevel("Scene0");
			}
			
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

			manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.PantallaWin;
		}
		
		public void StateUpdate()
		{
		}
		
		public void ShowIt()
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.wonStateSplash, ScaleMode.StretchToFill);
			
			int heightOriginal = 1559;
			int widthOriginal = 250;

			// The button is 800/3000 of the screen width, never less than 350, and its height
			// keeps the 250:1559 ratio. At 1920 wide that gives 512 by 82. At 1024 wide the
			// computed 273 is raised to 350, giving 350 by 56.
			int ancho = (Screen.width*800)/3000;
			if(ancho < 350)
				ancho = 350;

			int alto = (ancho * widthOriginal) / heightOriginal;
			
			manager.gameDataRef.customBotonNormalVolverMenuPrincipal.normal.background = manager.gameDataRef.imgBotonNormalVolverMenuPrincipal;
			manager.gameDataRef.customBotonNormalVolverMenuPrincipal.hover.background = manager.gameDataRef.imgBotonSeleccVolverMenuPrincipal;
			
			if(GUI.Button(new Rect(Screen.width/2 - ancho/2, 
			                       Screen.height/2 + 80, 
			                       ancho, alto), 
			              string.Empty, manager.gameDataRef.customBotonNormalVolverMenuPrincipal))
			{
				manager.Restart1();
			}
		}
	}
}
