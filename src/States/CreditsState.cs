/*
 * Shows the credits screen as a state driven by repeated ShowIt calls. It slides the Back button
 * in from the left and the credits texture in from the right, then waits for a Back click, then
 * slides both out and switches to BeginState. The two animation methods share xDesplazamiento,
 * controlTiempo2 and pos, and boto tells which animation's end condition applies: 2 during the
 * slide-in, 1 after Back is clicked.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Interfaces;

namespace Assets.Code.States
{
	/// <summary>
	/// Credits state.
	/// </summary>
	public class CreditsState : IStateBase
	{
		private StateManager manager; 
		private bool moverMenuHaciaIzquierda;
		private bool moverMenuHaciaDerecha;
		private Rect rectGame_Back;
		private Rect rectGame_Back_hover;
		private Rect rectGame_Text;
		private float widthButtonMenuPauseNew;
		private float offset;
		private float heightButtonMenuPauseNew;
		private float xDesplazamiento;
		private float controlTiempo2;
		/// <summary>
		/// Panel slide distance saved during the slide-in; the slide-out starts the panel at
		/// Screen.width - pos.
		/// </summary>
		private float pos;
		/// <summary>
		/// Starts at 0; the slide-in sets it to 2 and the Back click sets it to 1, and each phase's
		/// end check tests its own value.
		/// </summary>
		private int boto;
		
		/// <summary>
		/// Loads Scene0 if another level is active and starts in the slide-in phase.
		/// </summary>
		public CreditsState (StateManager managerRef)
		{
			manager = managerRef;
			if (Application.loadedLevelName != "Scene0") Application.LoadLevel("Scene0");
			moverMenuHaciaDerecha = true;
			moverMenuHaciaIzquierda = true;
			controlTiempo2 = 0;
			xDesplazamiento = 0;
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
		}
		public void StateUpdate() { }
		public void ShowIt ()
		{
			if(moverMenuHaciaIzquierda) {
				MoverMenuIzquierda(); 													//El panel del menú aparece de forma animada
				// The slide-in ends once Back's left edge, xDesplazamiento - w, reaches 60; at
				// 800x600, w = 250, so this happens after 104 steps of 3 (xDesplazamiento 312).
				if (xDesplazamiento - widthButtonMenuPauseNew >= 60 && boto == 2) moverMenuHaciaIzquierda = false;
			}
			else{
				manager.gameDataRef.customBotonNormalVolver.normal.background = manager.gameDataRef.imgBotonNormalVolver; 	//Change GUI Style - Back to background;
				manager.gameDataRef.customBotonNormalVolver.hover.background = manager.gameDataRef.imgBotonSeleccVolver;    //Change GUI Style - Back to background;
				if(moverMenuHaciaDerecha){ 
					GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.creditsStateSplash, ScaleMode.StretchToFill);
					// The mouse y is flipped to GUI coordinates, and only the hover-sized button
					// drawn while the cursor is inside the normal rect reacts to a click.
					if (Input.mousePosition.x >= rectGame_Back.xMin) {												//Comprobación de botón pulsado
						if (Input.mousePosition.x <= rectGame_Back.xMax) {
							if (Screen.height - Input.mousePosition.y <= rectGame_Back.yMax) {
								if (Screen.height - Input.mousePosition.y >= rectGame_Back.yMin) {
									if (GUI.Button (rectGame_Back_hover, string.Empty, manager.gameDataRef.customBotonNormalVolver)) { 						//IF button is pushed;
										moverMenuHaciaDerecha = false;
										xDesplazamiento = 0;
										controlTiempo2 = 0;
										boto = 1;
									}
								} else GUI.Button (rectGame_Back, string.Empty, manager.gameDataRef.customBotonNormalVolver);
							} else GUI.Button (rectGame_Back, string.Empty, manager.gameDataRef.customBotonNormalVolver);
						} else GUI.Button (rectGame_Back, string.Empty, manager.gameDataRef.customBotonNormalVolver);
						} else GUI.Button (rectGame_Back, string.Empty, manager.gameDataRef.customBotonNormalVolver);
					} else { //IF moverMeuHaciaDerecha == false
						MoverMenuDerecha();
						// The switch happens once xDesplazamiento reaches w, for example after 84
						// steps at 800 wide.
						if (widthButtonMenuPauseNew-xDesplazamiento <= 0 && boto==1) {
							moverMenuHaciaDerecha = true;
							xDesplazamiento = 0;
							controlTiempo2 = 0;
							manager.SwitchState (new BeginState (manager));
						}
					}
			}
			
		}

		/// <summary>
		/// Each step moves 3 px, and sizes scale from 250x45 at 800x600. Back's x is
		/// xDesplazamiento - w and the panel's x is Screen.width - 2*xDesplazamiento; pos is saved
		/// only while the panel is still at or right of Screen.width/3.
		/// </summary>
		private void MoverMenuIzquierda() {
			controlTiempo2 += Time.deltaTime;
			if (controlTiempo2 > 0.0001f) {
				xDesplazamiento += 3;
				controlTiempo2 = 0;
			}
			widthButtonMenuPauseNew = 250 * (Screen.width / 800f);    				// Adapta el tamaño anchura de boton en funcion de resolución
			heightButtonMenuPauseNew = 45 * (Screen.height / 600f);   				// Adapta el tamaño altura de boton en funcion de resolución
			offset = heightButtonMenuPauseNew;
			rectGame_Back = new Rect (xDesplazamiento - widthButtonMenuPauseNew, Screen.height-heightButtonMenuPauseNew * 2,    widthButtonMenuPauseNew, 	heightButtonMenuPauseNew);
			rectGame_Back_hover = new Rect (xDesplazamiento - widthButtonMenuPauseNew -35, Screen.height-heightButtonMenuPauseNew * 2-5,    widthButtonMenuPauseNew +75, 	heightButtonMenuPauseNew+15);
			rectGame_Text = new Rect (Screen.width - xDesplazamiento*2, Screen.height/4, Screen.width - Screen.width/3, Screen.height/2);
			if (Screen.width - xDesplazamiento*2 >= Screen.width/3) {
				GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.creditsStateSplash, ScaleMode.StretchToFill);
				pos = xDesplazamiento*2;
				boto = 2;
			}
			else GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.creditsStateSplash, ScaleMode.StretchToFill);
			GUI.DrawTexture (rectGame_Back, (Texture)manager.gameDataRef.imgBotonNormalVolver, ScaleMode.StretchToFill);
		
		}
		
		/// <summary>
		/// Moves Back left from x = 60 and the panel right from Screen.width - pos, both driven by
		/// xDesplazamiento, which the Back click resets to 0.
		/// </summary>
		private void MoverMenuDerecha() {
			controlTiempo2 += Time.deltaTime;
			if (controlTiempo2 > 0.0001f) {
				xDesplazamiento += 3;
				controlTiempo2 = 0;
			}
			widthButtonMenuPauseNew = 250 * (Screen.width / 800f);    				// Adapta el tamaño anchura de boton en funcion de resolución
			heightButtonMenuPauseNew = 45 * (Screen.height / 600f);   				// Adapta el tamaño altura de boton en funcion de resolución
			offset = heightButtonMenuPauseNew;
			rectGame_Back = new Rect (60-xDesplazamiento, Screen.height-heightButtonMenuPauseNew * 2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Text = new Rect (Screen.width-pos+xDesplazamiento*2, Screen.height/4, Screen.width - Screen.width/3, Screen.height/2);
			GUI.DrawTexture (rectGame_Back, (Texture)manager.gameDataRef.imgBotonNormalVolver, ScaleMode.StretchToFill);
			GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.creditsStateSplash, ScaleMode.StretchToFill);
			
		}
	}

}
