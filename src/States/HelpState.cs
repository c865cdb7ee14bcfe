/*
 * Runs the help menu, where three image buttons slide in from the right edge, wait for a click and
 * then slide back out before another state is loaded. ShowIt, which is expected to be called every
 * GUI pass, drives everything; StateUpdate does nothing. The flags moverMenuHaciaIzquierda and
 * moverMenuHaciaDerecha choose the phase, and xDesplazamiento, controlTiempo2 and the Rect fields
 * carry the animation between passes. When a button is clicked, its number is stored in boto and
 * the slide-out starts. Once the slide-out has finished, the stored number picks KeysState,
 * CharactersState or BeginState.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;

namespace Assets.Code.States {
	public class HelpState : IStateBase {
		StateManager manager;

		/// <summary>
		/// Pixels slid so far in the current animation; reset to 0 at the start of each slide-in or
		/// slide-out.
		/// </summary>
		private float xDesplazamiento;
		/// <summary>
		/// Time gathered since the last 3-pixel step; because the threshold is tiny, almost every
		/// pass moves one step.
		/// </summary>
		private float controlTiempo2;
		
		/// <summary>
		/// True while the buttons slide in; once false the menu never slides in again in this
		/// instance.
		/// </summary>
		private bool moverMenuHaciaIzquierda;
		/// <summary>
		/// True while the buttons wait at rest for a click, false during the slide-out.
		/// </summary>
		private bool moverMenuHaciaDerecha;
		private bool press;

		//Botones in-game
		private Rect rectGame_Control;
		private Rect rectGame_Charac;
		private Rect rectGame_Back;

		//Botones in-game HOVER
		private Rect rectGame_Control_hover;
		private Rect rectGame_Charac_hover;
		private Rect rectGame_Back_hover;

		/// <summary>
		/// Button size scaled from an 800x600 layout; recomputed on each animation step.
		/// </summary>
		private float widthButtonMenuPauseNew;
		private float offset;
		private float heightButtonMenuPauseNew;

		/// <summary>
		/// Clicked button: 1 opens KeysState, 2 opens CharactersState, 3 opens BeginState.
		/// </summary>
		private int boto;

		public HelpState(StateManager managerRef) {
			manager = managerRef;
			
			// Makes sure the menu scene is loaded before the state draws anything.
			if(Application.loadedLevelName != "Scene0"){
				Application.LoadLevel("Scene0");
			}

			moverMenuHaciaDerecha = true;
			moverMenuHaciaIzquierda = true;
			controlTiempo2 = 0;
			xDesplazamiento = 0;
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
		}

		public void StateUpdate() {
		}

		public void ShowIt() {
			int fontSize = 10;

			//Muestra el menu escogido in-game
			if (moverMenuHaciaIzquierda == true) {
				
				MoverMenuIzquierda();
				// The slide-in stops once the left edge has travelled width + 60 pixels in from
				// the right; at 800 pixels wide that is 310, reached after 104 steps of 3.
				if(Screen.width - xDesplazamiento <= Screen.width - widthButtonMenuPauseNew - 60){
					moverMenuHaciaIzquierda = false;
				}
			} else {//fin moverMenuHaciaIzquierda
				
				// Restyles the shared GUIStyle each pass so that the button shows its keyboard
				// images.
				manager.gameDataRef.customBotonNormalTeclado.normal.background = manager.gameDataRef.imgBotonNormalTeclado;
				manager.gameDataRef.customBotonNormalTeclado.hover.background = manager.gameDataRef.imgBotonSeleccTeclado;
				
				if (moverMenuHaciaDerecha == true) {
					// Mouse y counts from the bottom while GUI rects count from the top, so y is
					// flipped before it is tested against the rect; the rect keeps the rest
					// position from the last slide-in step.
					if(Input.mousePosition.x >= rectGame_Control.xMin && Input.mousePosition.x <= rectGame_Control.xMax && Screen.height - Input.mousePosition.y <= rectGame_Control.yMax && Screen.height - Input.mousePosition.y >= rectGame_Control.yMin){
						// A hovered button is drawn with the larger hover rect, and only this call
						// can register the click.
						if (GUI.Button(rectGame_Control_hover, "", manager.gameDataRef.customBotonNormalTeclado)){
							moverMenuHaciaDerecha = false;
							controlTiempo2 = 0;
							xDesplazamiento = 0;
							boto = 1;
						}
					}else{
						GUI.Button(rectGame_Control, "", manager.gameDataRef.customBotonNormalTeclado);
					}
				}else {
					// Each of the three blocks calls MoverMenuDerecha, so one ShowIt pass can
					// advance the slide-out up to three times.
					MoverMenuDerecha();
					// The slide-out is done when the left edge reaches the right screen edge, and
					// only the block matching boto switches state.
					if(Screen.width - widthButtonMenuPauseNew - 60 + xDesplazamiento >= Screen.width && boto == 1){
						moverMenuHaciaDerecha = true;
						manager.SwitchState(new KeysState(manager));
					}
				}

				manager.gameDataRef.customBotonNormalPersonajes.normal.background = manager.gameDataRef.imgBotonNormalPersonajes;
				manager.gameDataRef.customBotonNormalPersonajes.hover.background = manager.gameDataRef.imgBotonSeleccPersonajes;
				
				if (moverMenuHaciaDerecha == true) {
					if(Input.mousePosition.x >= rectGame_Charac.xMin && Input.mousePosition.x <= rectGame_Charac.xMax && Screen.height - Input.mousePosition.y <= rectGame_Charac.yMax && Screen.height - Input.mousePosition.y >= rectGame_Charac.yMin){
						if (GUI.Button(rectGame_Charac_hover, "", manager.gameDataRef.customBotonNormalPersonajes)) {
							moverMenuHaciaDerecha = false;
							controlTiempo2 = 0;
							xDesplazamiento = 0;
							boto = 2;
						}
					}else{
						GUI.Button(rectGame_Charac, "", manager.gameDataRef.customBotonNormalPersonajes);
					}       
				}else {
					MoverMenuDerecha();
					if(Screen.width - widthButtonMenuPauseNew - 60 + xDesplazamiento >= Screen.width && boto == 2){
						moverMenuHaciaDerecha = true;
						manager.SwitchState(new CharactersState(manager));
					}
				}
				
				manager.gameDataRef.customBotonNormalVolver.normal.background = manager.gameDataRef.imgBotonNormalVolver;
				manager.gameDataRef.customBotonNormalVolver.hover.background = manager.gameDataRef.imgBotonSeleccVolver;
				
				if (moverMenuHaciaDerecha == true) {
					if(Input.mousePosition.x >= rectGame_Back.xMin && Input.mousePosition.x <= rectGame_Back.xMax && Screen.height - Input.mousePosition.y <= rectGame_Back.yMax && Screen.height - Input.mousePosition.y >= rectGame_Back.yMin){
						if (GUI.Button(rectGame_Back_hover, "", manager.gameDataRef.customBotonNormalVolver)) {
							moverMenuHaciaDerecha = false;
							xDesplazamiento = 0;
							controlTiempo2 = 0;
							boto = 3;
						}
					}else{
						GUI.Button(rectGame_Back, "", manager.gameDataRef.customBotonNormalVolver);
					}  
				} else {
					MoverMenuDerecha();
					// The back button resets the animation before it returns to BeginState.
					if(Screen.width - widthButtonMenuPauseNew - 60 + xDesplazamiento >= Screen.width && boto == 3){
						moverMenuHaciaDerecha = true;
						xDesplazamiento = 0;
						controlTiempo2 = 0;
						manager.SwitchState(new BeginState(manager));
					}
				}
			}
		}
		
		private void MoverMenuIzquierda(){
			controlTiempo2 += Time.deltaTime;	
			
			// Any frame longer than 0.0001 s adds 3 pixels, so the speed depends on the frame
			// count, not on elapsed time.
			if(controlTiempo2 > 0.0001f){
				xDesplazamiento = xDesplazamiento + 3;
				controlTiempo2 = 0;
			}
			
			// At 1024x768 both ratios are 1.28, giving buttons of 320x57.6.
			float ratio = Screen.width / 800f;
			widthButtonMenuPauseNew = 250 * ratio;
			ratio = Screen.height / 600f;
			heightButtonMenuPauseNew = 45 * ratio;
			offset = heightButtonMenuPauseNew;
			
			//Botones
			rectGame_Control = new Rect(Screen.width - xDesplazamiento, (Screen.height/2) - (heightButtonMenuPauseNew * 2), widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			// The hover rect is 35 px further left, 5 px higher, 75 px wider and 15 px taller than
			// the plain rect; the buttons stack downward from two heights above mid-screen, one
			// height apart.
			rectGame_Control_hover = new Rect(Screen.width - xDesplazamiento - 35, (Screen.height/2) - (heightButtonMenuPauseNew * 2) - 5, widthButtonMenuPauseNew + 75, heightButtonMenuPauseNew + 15);
			
			rectGame_Charac = new Rect(Screen.width - xDesplazamiento, (Screen.height/2) + offset - (heightButtonMenuPauseNew * 2), widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Charac_hover = new Rect(Screen.width - xDesplazamiento - 35, (Screen.height/2) + offset - (heightButtonMenuPauseNew * 2) - 5, widthButtonMenuPauseNew + 75, heightButtonMenuPauseNew + 15);
			
			rectGame_Back = new Rect(Screen.width - xDesplazamiento, (Screen.height/2) + (offset * 2) - (heightButtonMenuPauseNew * 2), widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Back_hover = new Rect(Screen.width - xDesplazamiento - 35, (Screen.height/2) + (offset * 2) - (heightButtonMenuPauseNew * 2) - 5, widthButtonMenuPauseNew + 75, heightButtonMenuPauseNew + 15);
			
			// During the slide only textures are drawn, so the buttons cannot be clicked yet.
			GUI.DrawTexture (rectGame_Control, manager.gameDataRef.imgBotonNormalTeclado);
			GUI.DrawTexture (rectGame_Charac, manager.gameDataRef.imgBotonNormalPersonajes);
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
			rectGame_Control = new Rect(Screen.width - widthButtonMenuPauseNew - 60 + (xDesplazamiento), (Screen.height/2) - (heightButtonMenuPauseNew * 2), widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			// The slide-out starts at the rest position (width - button width - 60) and moves
			// right by xDesplazamiento.
			rectGame_Charac = new Rect(Screen.width - widthButtonMenuPauseNew - 60 + (xDesplazamiento), (Screen.height/2) + offset - (heightButtonMenuPauseNew * 2), widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Back = new Rect(Screen.width - widthButtonMenuPauseNew - 60 + (xDesplazamiento), (Screen.height/2) + (offset * 2) - (heightButtonMenuPauseNew * 2), widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			
			GUI.DrawTexture (rectGame_Control, manager.gameDataRef.imgBotonNormalTeclado);
			GUI.DrawTexture (rectGame_Charac, manager.gameDataRef.imgBotonNormalPersonajes);
			GUI.DrawTexture (rectGame_Back, manager.gameDataRef.imgBotonNormalVolver);
		}
	}
}
