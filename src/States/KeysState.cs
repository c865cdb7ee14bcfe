/*
 * Shows the keys screen, a full-screen background with a keys image over it and a back button at
 * the bottom right, then returns to HelpState. ShowIt runs the same phases as the help menu.
 * During the slide-in, the button slides in from the right while both images widen from the left.
 * At rest, the button can be clicked. During the slide-out, the button moves right while the keys
 * image narrows, and when the button has left the screen HelpState is loaded.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;

namespace Assets.Code.States {
	public class KeysState : IStateBase {
		StateManager manager;
		
		private bool moverMenuHaciaIzquierda;
		private bool moverMenuHaciaDerecha;

		private Color colorGUI = Color.white;
		
		private Rect rectGame_Back;
		private Rect rectGame_Back_hover;

		private float widthButtonMenuPauseNew;
		private float offset;
		private float heightButtonMenuPauseNew;

		/// <summary>
		/// Pixels slid so far in the current animation; each slide restarts it at 0.
		/// </summary>
		private float xDesplazamiento;
		/// <summary>
		/// Time gathered toward the next 3-pixel step.
		/// </summary>
		private float controlTiempo2;

		public KeysState(StateManager managerRef) {
			manager = managerRef;
			
			if(Application.loadedLevelName != "Scene0"){
				Application.LoadLevel("Scene0");
			}

			colorGUI.a = 0f;
			controlTiempo2 = 0;
			xDesplazamiento = 0;
			moverMenuHaciaDerecha = true;
			moverMenuHaciaIzquierda = true;
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
		}

		public void StateUpdate() {
		}

		public void ShowIt() {
			//Muestra el menu escogido in-game
			if (moverMenuHaciaIzquierda == true) {
				
				MoverMenuIzquierda();

				// The slide-in stops after width + 60 pixels, the same rest position that the help
				// buttons use.
				if(Screen.width - xDesplazamiento <= Screen.width - widthButtonMenuPauseNew - 60){
					moverMenuHaciaIzquierda = false;
				}
			} else {//fin moverMenuHaciaIzquierda
				// Background stretched to fill the whole screen behind the button and the keys
				// image.
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.tutotialStateSplash, ScaleMode.StretchToFill);
				
				manager.gameDataRef.customBotonNormalVolver.normal.background = manager.gameDataRef.imgBotonNormalVolver;
				manager.gameDataRef.customBotonNormalVolver.hover.background = manager.gameDataRef.imgBotonSeleccVolver;
				
				if (moverMenuHaciaDerecha == true) {
					// The y value is flipped because mouse input counts from the bottom; a click
					// sets up the slide-out.
					if(Input.mousePosition.x >= rectGame_Back.xMin && Input.mousePosition.x <= rectGame_Back.xMax && Screen.height - Input.mousePosition.y <= rectGame_Back.yMax && Screen.height - Input.mousePosition.y >= rectGame_Back.yMin){
						if (GUI.Button(rectGame_Back_hover, "", manager.gameDataRef.customBotonNormalVolver)) {
							moverMenuHaciaDerecha = false;
							xDesplazamiento = 0;
							controlTiempo2 = 0;
						}
					}else{
						GUI.Button(rectGame_Back, "", manager.gameDataRef.customBotonNormalVolver);
					}        
					// The keys image is drawn after the button, so it lies over the button
					// wherever the two overlap.
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.keysStateSplash, ScaleMode.ScaleToFit);
				} else {
					MoverMenuDerecha();
					// When the button's left edge reaches the right screen edge, the state returns
					// to HelpState.
					if(Screen.width - widthButtonMenuPauseNew - 60 + xDesplazamiento >= Screen.width){
						moverMenuHaciaDerecha = true;
						xDesplazamiento = 0;
						controlTiempo2 = 0;
						manager.SwitchState(new HelpState(manager));
					}
				}
			}//fin else
		}

		
		private void MoverMenuIzquierda(){
			controlTiempo2 += Time.deltaTime;	
			
			if(controlTiempo2 > 0.0001f){
				xDesplazamiento = xDesplazamiento + 3;
				controlTiempo2 = 0;
			}
			
			float ratio = Screen.width / 800f;
			widthButtonMenuPauseNew = 250 * ratio;
			ratio = Screen.height / 600f;
			heightButtonMenuPauseNew = 45 * ratio;
			offset = heightButtonMenuPauseNew;
			
			//Botones
			rectGame_Back = new Rect(Screen.width - xDesplazamiento, (Screen.height) - (heightButtonMenuPauseNew * 2), widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			// The back button sits two button heights above the bottom edge; the hover rect grows
			// it by 35 px on the left and 5 px on top.
			rectGame_Back_hover = new Rect(Screen.width - xDesplazamiento - 35, (Screen.height) - (heightButtonMenuPauseNew * 2) - 5, widthButtonMenuPauseNew + 75, heightButtonMenuPauseNew + 15);

			// The images widen three times as fast as the button moves; at 800 pixels wide they
			// cover the screen once xDesplazamiento passes 266, and after that they are drawn at
			// full size.
			if(xDesplazamiento*3 <= Screen.width){
				GUI.DrawTexture(new Rect(0, 0, xDesplazamiento*3, Screen.height), manager.gameDataRef.tutotialStateSplash, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(0, 0, xDesplazamiento*3, Screen.height), manager.gameDataRef.keysStateSplash, ScaleMode.ScaleToFit);
			}else{
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.tutotialStateSplash, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.keysStateSplash, ScaleMode.ScaleToFit);
			}

			GUI.DrawTexture (rectGame_Back, manager.gameDataRef.imgBotonNormalVolver);
		}
		
		private void MoverMenuDerecha(){
			controlTiempo2 += Time.deltaTime;	
			
			if(controlTiempo2 > 0.0001f){
				xDesplazamiento = xDesplazamiento + 3;
				controlTiempo2 = 0;
			}
			
			float ratio = Screen.width / 800f;
			widthButtonMenuPauseNew = 250 * ratio;
			ratio = Screen.height / 600f;
			heightButtonMenuPauseNew = 45 * ratio;
			offset = heightButtonMenuPauseNew;
			
			//Botones
			rectGame_Back = new Rect(Screen.width - widthButtonMenuPauseNew - 60 + (xDesplazamiento), (Screen.height) - (heightButtonMenuPauseNew * 2), widthButtonMenuPauseNew, heightButtonMenuPauseNew);

			GUI.DrawTexture(rectGame_Back, manager.gameDataRef.imgBotonNormalVolver);
			// The keys image narrows three times as fast as the button moves right; the background
			// is not drawn in this phase.
			GUI.DrawTexture(new Rect(0, 0, Screen.width - xDesplazamiento*3, Screen.height), manager.gameDataRef.keysStateSplash, ScaleMode.ScaleToFit);
		}
	}
}
