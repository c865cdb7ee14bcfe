/*
 * Shows a pause menu over a nearly frozen game. The constructor slows time and turns off mouse
 * control. setParametros records which play state opened the pause and locks that camera's zoom
 * and rotation. ShowIt does all the per-frame work: it redraws the paused state's HUD, then the
 * menu. The menu slides in from the right edge, waits for a choice and slides back out. Only once
 * it has fully left does it restore time, mouse control and the camera flags and switch back to
 * the calling state; restart, main-menu and quit choices set normal time and leave at once.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Mouse;
using Assets.Code.Otros.ControlHolograma;
using Assets.Code.Camaras;
using Assets.Code.Boss.IA;

namespace Assets.Code.States{
	/// <summary>
	/// Pause state whose StateUpdate is empty, so everything happens in ShowIt; because ShowIt
	/// issues GUI calls, it has to be driven from Unity's OnGUI.
	/// </summary>
	public class PauseStateScene2 : IStateBase
	{
		/// <summary>
		/// Owning state manager, used to reach gameDataRef, the ControlMouse component and
		/// SwitchState.
		/// </summary>
		private StateManager manager;
		/// <summary>
		/// Play state that opened the pause; ShowIt picks which HUD to redraw by its exact runtime
		/// type and returns to it on resume, so it must be set through setParametros before the
		/// first ShowIt.
		/// </summary>
		private IStateBase origenLlamada;
		/// <summary>
		/// Rotation and zoom flags the camera had before pausing; they are written back to the
		/// camera only when the slide-out finishes.
		/// </summary>
		private bool allowRotation;
		private bool allowZoom;
		private int idCamara; //camara en cuestion a desbloquear la rotacion y zoom cuando se retorne a la pantalla anterior.
		private Color colorGUI=Color.white;
		/// <summary>
		/// Phase flags: left means the menu is sliding in, right means it is sliding out, and both
		/// false means the menu is still and its buttons react; the constructor starts in the
		/// slide-in phase.
		/// </summary>
		private bool moverMenuHaciaIzquierda;
		private bool moverMenuHaciaDerecha;
		/// <summary>
		/// Pixel offset whose meaning depends on the phase: while sliding in, it is the distance
		/// moved in from the right screen edge; while sliding out, it is the distance moved right
		/// from rectResumeGame_Pause.x.
		/// </summary>
		private float xDesplazamiento;
		/// <summary>
		/// Accumulates Time.deltaTime between animation steps; it is reset to zero after every
		/// 6-pixel step.
		/// </summary>
		private float controlTiempo;

		public PauseStateScene2 (StateManager managerRef)
		{
			manager = managerRef;
			// A tiny time scale instead of zero keeps Time.deltaTime above zero, which the slide
			// animation's threshold test in ShowIt depends on.
			Time.timeScale = 0.0001f;
			// Mouse-driven control is off while paused and only turned back on when the menu
			// finishes sliding out.
			manager.GetComponent<ControlMouse>().enabled=false;
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
			moverMenuHaciaIzquierda=true;
			moverMenuHaciaDerecha=false;
			xDesplazamiento=0f;
			controlTiempo=0;
		}
	
		/// <summary>
		/// Must be called right after construction. It stores the caller, the camera index and the
		/// camera's current flags, then disables zoom and rotation on gameCameras[idCam] for the
		/// length of the pause. idCam must be a valid index, because the same index is used again
		/// on resume.
		/// </summary>
		public void setParametros(IStateBase orig, int idCam, bool allowR, bool allowZ){
			origenLlamada=orig;
			idCamara=idCam;
			allowRotation=allowR;
			allowZoom=allowZ;
			manager.gameDataRef.controlDeCamaras.gameCameras[idCam].GetComponent<DefaultCam1>().allowZooming=false;
			manager.gameDataRef.controlDeCamaras.gameCameras[idCam].GetComponent<DefaultCam1>().allowRotation=false;
		}

		public void StateUpdate(){

		}
		
		public void ShowIt(){
			// Exact type matches decide how the paused screen looks. Types _1 to _3 redraw the
			// switch panel with that player highlighted plus that player's item bar. _4 redraws
			// only the panel in mode 4, and _0 redraws only the panel with no player highlighted.
			// Any other caller gets no HUD underneath.
			if (origenLlamada.GetType().Equals(typeof(PlayStateScene2_1))){
				pintarGUI_SwitchPlayers(1);
				pintarGUI_Player1();
			}
			else if (origenLlamada.GetType().Equals(typeof(PlayStateScene2_2))){
				pintarGUI_SwitchPlayers(2);
				pintarGUI_Player2();
			}
			else if (origenLlamada.GetType().Equals(typeof(PlayStateScene2_3))){
				pintarGUI_SwitchPlayers(3);
				pintarGUI_Player3();
			}
			else if (origenLlamada.GetType().Equals(typeof(PlayStateScene2_4))){
				pintarGUI_SwitchPlayers(4);
			}
			else if (origenLlamada.GetType().Equals(typeof(PlayStateScene2_0))){
				pintarGUI_SwitchPlayers(0);
			}
			// Slide-in phase. The darkened background is drawn at half alpha, and alpha goes back
			// to 1 so the buttons are opaque.
			if (moverMenuHaciaIzquierda){
				colorGUI.a=0.5f;
				GUI.color=colorGUI;
				GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height), manager.gameDataRef.imgFondoPantalla_Pause);
				colorGUI.a=1;
				GUI.color=colorGUI;
				controlTiempo+=Time.deltaTime;
				// With a time scale of 0.0001 at 60 frames per second, deltaTime is about
				// 0.0000017, well above the threshold, so in practice the menu advances 6 pixels
				// on every call rather than at a rate tied to time.
				if (controlTiempo>0.00000001f){
					xDesplazamiento+= 6;
					controlTiempo=0f;
				}
				// During the slide all four buttons share the left edge Screen.width -
				// xDesplazamiento and keep their own y and size; they are textures only, not
				// clickable.
				GUI.DrawTexture (new Rect(Screen.width-xDesplazamiento,manager.gameDataRef.rectResumeGame_Pause.y,manager.gameDataRef.rectResumeGame_Pause.width,manager.gameDataRef.rectResumeGame_Pause.height), manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc);
				GUI.DrawTexture (new Rect(Screen.width-xDesplazamiento,manager.gameDataRef.rectRestartLevel_Pause.y,manager.gameDataRef.rectRestartLevel_Pause.width,manager.gameDataRef.rectRestartLevel_Pause.height), manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc);
				GUI.DrawTexture (new Rect(Screen.width-xDesplazamiento,manager.gameDataRef.rectQuitToMainMenu_Pause.y,manager.gameDataRef.rectQuitToMainMenu_Pause.width,manager.gameDataRef.rectQuitToMainMenu_Pause.height), manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc);
				GUI.DrawTexture (new Rect(Screen.width-xDesplazamiento,manager.gameDataRef.rectQuitToDesktop_Pause.y,manager.gameDataRef.rectQuitToDesktop_Pause.width,manager.gameDataRef.rectQuitToDesktop_Pause.height), manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc);
				// Slide-in ends once the left edge reaches the resume button's x. For example,
				// with a 1280-pixel screen and x = 880, it stops after 67 steps, when the edge is
				// at 1280 - 402 = 878.
				if (Screen.width-xDesplazamiento<=manager.gameDataRef.rectResumeGame_Pause.x){
					moverMenuHaciaIzquierda=false;
				}
				
				// The main-menu corner button stays active during the slide, so the player can
				// back out before the menu has fully appeared.
				manager.gameDataRef.rectBotonMenuPrincipal.activo=true;
				manager.gameDataRef.customButtonMenuPrincipal.normal.background=manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				manager.gameDataRef.customButtonMenuPrincipal.hover.background=manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				if ((GUI.Button (manager.gameDataRef.rectBotonMenuPrincipal_hover.rect,string.Empty,manager.gameDataRef.customButtonMenuPrincipal))||(Metodos.getKeyPress2 (KeyCode.Escape))){
					// Turns the slide-in offset into a slide-out offset so the menu reverses from
					// where it is. With width 1280, x 880 and an offset of 200, the edge is at
					// 1080; the new offset is 1280 - 200 - 880 = 200, and the slide-out draws at
					// 880 + 200 = 1080.
					xDesplazamiento=Screen.width-xDesplazamiento-manager.gameDataRef.rectResumeGame_Pause.x;
					moverMenuHaciaDerecha=true;
					moverMenuHaciaIzquierda=false;
				}

			}
			else if (moverMenuHaciaDerecha){
				colorGUI.a=0.5f;
				GUI.color=colorGUI;
				GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height), manager.gameDataRef.imgFondoPantalla_Pause);
				colorGUI.a=1;
				GUI.color=colorGUI;
				controlTiempo+=Time.deltaTime;
				if (controlTiempo>0.00000001f){
					xDesplazamiento+= 6;
					controlTiempo=0f;
				}
				// All four buttons use rectResumeGame_Pause.x as their base x during the slide-out
				// and keep their own y and size.
				GUI.DrawTexture (new Rect(manager.gameDataRef.rectResumeGame_Pause.x+xDesplazamiento,manager.gameDataRef.rectResumeGame_Pause.y,manager.gameDataRef.rectResumeGame_Pause.width,manager.gameDataRef.rectResumeGame_Pause.height), manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc);
				GUI.DrawTexture (new Rect(manager.gameDataRef.rectResumeGame_Pause.x+xDesplazamiento,manager.gameDataRef.rectRestartLevel_Pause.y,manager.gameDataRef.rectRestartLevel_Pause.width,manager.gameDataRef.rectRestartLevel_Pause.height), manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc);
				GUI.DrawTexture (new Rect(manager.gameDataRef.rectResumeGame_Pause.x+xDesplazamiento,manager.gameDataRef.rectQuitToMainMenu_Pause.y,manager.gameDataRef.rectQuitToMainMenu_Pause.width,manager.gameDataRef.rectQuitToMainMenu_Pause.height), manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc);
				GUI.DrawTexture (new Rect(manager.gameDataRef.rectResumeGame_Pause.x+xDesplazamiento,manager.gameDataRef.rectQuitToDesktop_Pause.y,manager.gameDataRef.rectQuitToDesktop_Pause.width,manager.gameDataRef.rectQuitToDesktop_Pause.height), manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc);
				// When the left edge reaches the right screen edge, the pause is undone in this
				// order: normal time, mouse control, then the saved camera flags on idCamara.
				// After that the manager switches back to the state that opened the pause.
				if (manager.gameDataRef.rectResumeGame_Pause.x+xDesplazamiento>=Screen.width){
					Time.timeScale = 1;
					manager.GetComponent<ControlMouse>().enabled=true;
					manager.gameDataRef.controlDeCamaras.gameCameras[idCamara].GetComponent<DefaultCam1>().allowRotation=allowRotation;
					manager.gameDataRef.controlDeCamaras.gameCameras[idCamara].GetComponent<DefaultCam1>().allowZooming=allowZoom;
					manager.SwitchState(origenLlamada);
				}




				// This button is still drawn in the same call, even after the switch above, and it
				// can reverse the slide back into a slide-in.
				manager.gameDataRef.rectBotonMenuPrincipal.activo=true;
				manager.gameDataRef.customButtonMenuPrincipal.normal.background=manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				manager.gameDataRef.customButtonMenuPrincipal.hover.background=manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				if ((GUI.Button (manager.gameDataRef.rectBotonMenuPrincipal_hover.rect,string.Empty,manager.gameDataRef.customButtonMenuPrincipal))||(Metodos.getKeyPress2 (KeyCode.Escape))){
					// The opposite conversion to the slide-in case. With x 880 and an offset of
					// 100, the edge is at 980; the new offset is 1280 - 980 = 300, and the
					// slide-in draws at 1280 - 300 = 980, so nothing jumps.
					xDesplazamiento=Screen.width-(manager.gameDataRef.rectResumeGame_Pause.x+xDesplazamiento);
					moverMenuHaciaDerecha=false;
					moverMenuHaciaIzquierda=true;
				}
				
			}
			else{
				colorGUI.a=0.5f;
				GUI.color=colorGUI;
				GUI.DrawTexture (new Rect(0,0,Screen.width,Screen.height), manager.gameDataRef.imgFondoPantalla_Pause);
				colorGUI.a=1;
				GUI.color=colorGUI;
				manager.gameDataRef.customButtonContinuar_Pause.normal.background=manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc;
				manager.gameDataRef.customButtonContinuar_Pause.hover.background=manager.gameDataRef.imgButtonContinuar_Pause_Selecc;
				// Input.mousePosition has its origin at the bottom-left, while GUI rects use the
				// top-left, so y is flipped with Screen.height - y before the bounds test. Only
				// while the pointer is inside the normal rect is the larger _hover rect drawn as
				// the clickable button.
				if ((Input.mousePosition.x>=manager.gameDataRef.rectResumeGame_Pause.xMin)&&(Input.mousePosition.x<=manager.gameDataRef.rectResumeGame_Pause.xMax)&&(Screen.height-Input.mousePosition.y<=manager.gameDataRef.rectResumeGame_Pause.yMax)&&(Screen.height-Input.mousePosition.y>=manager.gameDataRef.rectResumeGame_Pause.yMin)){
					if (GUI.Button (manager.gameDataRef.rectResumeGame_Pause_hover,string.Empty,manager.gameDataRef.customButtonContinuar_Pause)) {
						xDesplazamiento=0f;
						// Resume starts the slide-out from offset 0, so the menu leaves from its
						// resting position.
						moverMenuHaciaDerecha=true;
					}
				}
				else{
					// Outside the rect the button is drawn only for looks; its click result is
					// ignored, so a press here does nothing.
					GUI.Button (manager.gameDataRef.rectResumeGame_Pause,string.Empty,manager.gameDataRef.customButtonContinuar_Pause);			
				}
	
				manager.gameDataRef.customButtonRestartLevel_Pause.normal.background=manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc;
				manager.gameDataRef.customButtonRestartLevel_Pause.hover.background=manager.gameDataRef.imgButtonRestartLevel_Pause_Selecc;
				if ((Input.mousePosition.x>=manager.gameDataRef.rectRestartLevel_Pause.xMin)&&(Input.mousePosition.x<=manager.gameDataRef.rectRestartLevel_Pause.xMax)&&(Screen.height-Input.mousePosition.y<=manager.gameDataRef.rectRestartLevel_Pause.yMax)&&(Screen.height-Input.mousePosition.y>=manager.gameDataRef.rectRestartLevel_Pause.yMin)){
					if (GUI.Button (manager.gameDataRef.rectRestartLevel_Pause_hover,string.Empty,manager.gameDataRef.customButtonRestartLevel_Pause)) {
						// Normal time is restored before the manager restarts, so the restarted
						// scene does not run at the pause time scale.
						Time.timeScale = 1;
						manager.Restart3();
					}
				}
				else{
					GUI.Button (manager.gameDataRef.rectRestartLevel_Pause,string.Empty,manager.gameDataRef.customButtonRestartLevel_Pause);						
				}
		
				manager.gameDataRef.customButtonIrMenu_Pause.normal.background=manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc;
				manager.gameDataRef.customButtonIrMenu_Pause.hover.background=manager.gameDataRef.imgButtonIrMenu_Pause_Selecc;
				if ((Input.mousePosition.x>=manager.gameDataRef.rectQuitToMainMenu_Pause.xMin)&&(Input.mousePosition.x<=manager.gameDataRef.rectQuitToMainMenu_Pause.xMax)&&(Screen.height-Input.mousePosition.y<=manager.gameDataRef.rectQuitToMainMenu_Pause.yMax)&&(Screen.height-Input.mousePosition.y>=manager.gameDataRef.rectQuitToMainMenu_Pause.yMin)){
					if (GUI.Button (manager.gameDataRef.rectQuitToMainMenu_Pause_hover,string.Empty,manager.gameDataRef.customButtonIrMenu_Pause)) {
						// Going to the main menu also restores the time scale first, then calls
						// manager.Restart1.
						Time.timeScale = 1;
						manager.Restart1();	
					}		
				}
				else{
					GUI.Button (manager.gameDataRef.rectQuitToMainMenu_Pause,string.Empty,manager.gameDataRef.customButtonIrMenu_Pause);
				}
				
				manager.gameDataRef.customButtonSalir_Pause.normal.background=manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc;
				manager.gameDataRef.customButtonSalir_Pause.hover.background=manager.gameDataRef.imgButtonSalir_Pause_Selecc;
				if ((Input.mousePosition.x>=manager.gameDataRef.rectQuitToDesktop_Pause.xMin)&&(Input.mousePosition.x<=manager.gameDataRef.rectQuitToDesktop_Pause.xMax)&&(Screen.height-Input.mousePosition.y<=manager.gameDataRef.rectQuitToDesktop_Pause.yMax)&&(Screen.height-Input.mousePosition.y>=manager.gameDataRef.rectQuitToDesktop_Pause.yMin)){
					if (GUI.Button (manager.gameDataRef.rectQuitToDesktop_Pause_hover,string.Empty,manager.gameDataRef.customButtonSalir_Pause)) {
						// Time is set back to 1 before quitting, matching the other exits.
						Time.timeScale = 1;
						Application.Quit ();	
					}		
				}
				else{
					GUI.Button (manager.gameDataRef.rectQuitToDesktop_Pause,string.Empty,manager.gameDataRef.customButtonSalir_Pause);
				}
				manager.gameDataRef.rectBotonMenuPrincipal.activo=true;
				manager.gameDataRef.customButtonMenuPrincipal.normal.background=manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				manager.gameDataRef.customButtonMenuPrincipal.hover.background=manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				// The corner button or Escape does the same as resume here: it starts the
				// slide-out from offset 0.
				if ((GUI.Button (manager.gameDataRef.rectBotonMenuPrincipal_hover.rect,string.Empty,manager.gameDataRef.customButtonMenuPrincipal))||(Metodos.getKeyPress2 (KeyCode.Escape))){
					xDesplazamiento=0f;
					moverMenuHaciaDerecha=true;
				}
			}
		}
		//Pinta en la GUI el recuadro de los botones que seleccionan el personaje que se seleccione.
		//Tambien pinta los botones de los personajes.
		private void pintarGUI_SwitchPlayers(int playerSelecc){
			// Alarm flags for players 1 to 3. One enemy can set at most one flag, because of the
			// else-if chain on playerVisto; any other return value sets none.
			bool tAlarmP1=false;
			bool tAlarmP2=false;
			bool tAlarmP3=false;
			for (int i=0;i<manager.gameDataRef.listaEnemigos.Count;i++){
				GameObject tmpEnemigo = manager.gameDataRef.listaEnemigos[i] as GameObject;
				if (tmpEnemigo.GetComponent<NPCController>().playerVisto()==1){
					tAlarmP1=true;
				}
				else if (tmpEnemigo.GetComponent<NPCController>().playerVisto()==2){
					tAlarmP2=true;
				}
				else if (tmpEnemigo.GetComponent<NPCController>().playerVisto()==3){
					tAlarmP3=true;
				}
			}
			// A player is highlighted when playerSelecc names it directly, or in mode 4 when
			// tPlayerSeleccionado marks it. With 0, nothing is highlighted. Each player gets one
			// of four textures: highlighted or not, crossed with alarm or no alarm.
			if ((playerSelecc==1)||((playerSelecc==4) && manager.gameDataRef.tPlayerSeleccionado[1])){
				if (tAlarmP1){
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect,manager.gameDataRef.imgPlayer1SelectAlarm);
				}
				else{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect,manager.gameDataRef.imgPlayer1SelectNOAlarm);
				}
			}
			else{
				if (tAlarmP1){
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect,manager.gameDataRef.imgPlayer1NOSelectAlarm);
				}
				else{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect,manager.gameDataRef.imgPlayer1NOSelectNOAlarm);
				}
			}
			if ((playerSelecc==2)||((playerSelecc==4) && manager.gameDataRef.tPlayerSeleccionado[2])){
				if (tAlarmP2){
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect,manager.gameDataRef.imgPlayer2SelectAlarm);
				}
				else{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect,manager.gameDataRef.imgPlayer2SelectNOAlarm);
				}
			}
			else{
				if (tAlarmP2){
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect,manager.gameDataRef.imgPlayer2NOSelectAlarm);
				}
				else{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect,manager.gameDataRef.imgPlayer2NOSelectNOAlarm);
				}
			}
			if ((playerSelecc==3)||((playerSelecc==4) && manager.gameDataRef.tPlayerSeleccionado[3])){
				if (tAlarmP3){
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect,manager.gameDataRef.imgPlayer3SelectAlarm);
				}
				else{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect,manager.gameDataRef.imgPlayer3SelectNOAlarm);
				}
			}
			else{
				if (tAlarmP3){
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect,manager.gameDataRef.imgPlayer3NOSelectAlarm);
				}
				else{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect,manager.gameDataRef.imgPlayer3NOSelectNOAlarm);
				}
			}
			//Barras de energia para cada personaje
			int i_energyPlayer1 =(int) manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
			int i_energyPlayer2 =(int) manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
			int i_energyPlayer3 =(int) manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x,manager.gameDataRef.posMiniBarraEnergiaPlayer1.y,((i_energyPlayer1)*manager.gameDataRef.posMiniBarraEnergiaPlayer1.width)/(float)100,manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), manager.gameDataRef.imgEnergyMiniBarPlayer1);
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x,manager.gameDataRef.posMiniBarraEnergiaPlayer2.y,((i_energyPlayer2)*manager.gameDataRef.posMiniBarraEnergiaPlayer2.width)/(float)100,manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), manager.gameDataRef.imgEnergyMiniBarPlayer2);
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x,manager.gameDataRef.posMiniBarraEnergiaPlayer3.y,((i_energyPlayer3)*manager.gameDataRef.posMiniBarraEnergiaPlayer3.width)/(float)100,manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), manager.gameDataRef.imgEnergyMiniBarPlayer3);
		}
		//Pinta la barra inferior que aparece normalmente, cuando estas controlando al jugador 1.
		private void pintarGUI_Player1(){
			// The item base is drawn first, so the slot icons and bars drawn later sit on top of
			// it.
			GUI.DrawTexture (manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);
			Texture2D tmpCur;
			int slot=0;
			Rect tmpRect;
			//ITEM 0
			tmpRect=manager.gameDataRef.rectItem0.rect;
			float fDistanciaDisponible=manager.gameDataRef.player1.GetComponent<StatePlayer> ().getDistanciaSalto ();
			// The jump-distance gauge treats 200 as full. With a 64-pixel slot and a distance of
			// 100, the bar is 32 pixels tall and starts 32 pixels down, so it fills from the
			// bottom. The frame is drawn after the fill and covers it.
			float f_distanciaDisponible = (fDistanciaDisponible*tmpRect.height)/200;
			float source_dinstaceY = (tmpRect.height - f_distanciaDisponible);
			GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y+source_dinstaceY,10f,f_distanciaDisponible),manager.gameDataRef.imgBarSlot);
			GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y,10f,tmpRect.height),manager.gameDataRef.imgBarFrameSlot);
			if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(slot)){
				// The greyed jump icon appears only when the slot is not selected and the
				// available distance is 1 or less; a selected slot always shows its selected icon.
				if (fDistanciaDisponible<=1f){
					tmpCur = manager.gameDataRef.imgItemSaltoDeshabilitada;
				}
				else{
					tmpCur=manager.gameDataRef.tImgItemsUnselected[Metodos.conver (manager.gameDataRef.tSlotsP1[slot])];
				}
			}
			else{
				tmpCur=manager.gameDataRef.tImgItemsSelected[Metodos.conver (manager.gameDataRef.tSlotsP1[slot])];
			}
			GUI.DrawTexture(tmpRect,tmpCur);
			
			//ITEM 1
			slot=1;
			tmpRect=manager.gameDataRef.rectItem1.rect;
			int iNumQueso=manager.gameDataRef.player1.GetComponent<StatePlayer> ().getNumeroQuesos ();
			if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(slot)){
				// The cheese count indexes the texture arrays directly, so it must stay within
				// their length.
				tmpCur=manager.gameDataRef.imgItemQuesoUnselected[iNumQueso];
			}
			else{
				tmpCur=manager.gameDataRef.imgItemQuesoSelected[iNumQueso];
			}
			GUI.DrawTexture(tmpRect,tmpCur);
			
			//ITEM 2
			slot=2;
			tmpRect=manager.gameDataRef.rectItem2.rect;
			// The gas-bomb count works the same way, as an index into the gas-bomb texture arrays.
			int iNumBombGas=manager.gameDataRef.player1.GetComponent<StatePlayer> ().getNumeroBombGas ();
			if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(slot)){
				tmpCur=manager.gameDataRef.imgItemBombGasUnselected[iNumBombGas];
			}
			else{
				tmpCur=manager.gameDataRef.imgItemBombGasSelected[iNumBombGas];
			}
			GUI.DrawTexture(tmpRect,tmpCur);
			
			//Barra de energia
			int i_energyPlayer =(int) manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
			GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x,manager.gameDataRef.rectItemBaseBarEnergy.rect.y,((i_energyPlayer)*manager.gameDataRef.rectItemBaseBarEnergy.rect.width)/(float)100,manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer1);
			
			//BASE_PLAYER
			GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer1);
		}
		//Pinta la barra inferior que aparece normalmente, cuando estas controlando al jugador 2.
		private void pintarGUI_Player2(){
			GUI.DrawTexture (manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);
			Texture2D tmpCur;
			int slot=0;
			Rect tmpRect;
			//ITEM 0
			tmpRect=manager.gameDataRef.rectItem0.rect;
			float f_tiempoDisponibleHamelin =manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();
			// Both of player 2's timed gauges treat 30 as full. A time of 15 in a 64-pixel slot
			// gives a 32-pixel bar.
			float f_tiempoDisponible_calculado = (f_tiempoDisponibleHamelin*tmpRect.height)/30;
			float source_dinstaceY = (tmpRect.height - f_tiempoDisponible_calculado);
			GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y+source_dinstaceY,10f,f_tiempoDisponible_calculado),manager.gameDataRef.imgBarSlot);
			GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y,10f,tmpRect.height),manager.gameDataRef.imgBarFrameSlot);
			if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(slot)){
				if (f_tiempoDisponibleHamelin<=0.0f){
					tmpCur=manager.gameDataRef.imgItemHamelinDeshabilitada;
				}
				else{
					tmpCur=manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[slot])];
				}
			}
			else{
				tmpCur=manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[slot])];
			}
			GUI.DrawTexture(tmpRect,tmpCur);
			
			//ITEM 1
			slot=1;
			tmpRect=manager.gameDataRef.rectItem1.rect;
			// The same local variables are reused for the disguise time.
			f_tiempoDisponibleHamelin =manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleDisfraz();
			f_tiempoDisponible_calculado = (f_tiempoDisponibleHamelin*tmpRect.height)/30;
			source_dinstaceY = (tmpRect.height - f_tiempoDisponible_calculado);
			GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y+source_dinstaceY,10f,f_tiempoDisponible_calculado),manager.gameDataRef.imgBarSlot);
			GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y,10f,tmpRect.height),manager.gameDataRef.imgBarFrameSlot);
			if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(slot)){
				// The disguise icon is greyed when the disguise is unavailable or its time has run
				// out, but only while the slot is not selected.
				if ((!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDisfrazDisponible())||(f_tiempoDisponibleHamelin<=0.0f)){
					tmpCur=manager.gameDataRef.imgItemInvisibleDeshabilitada;
				}
				else{
					tmpCur=manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[slot])];
				}
			}
			else{
				tmpCur=manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[slot])];
			}
			GUI.DrawTexture(tmpRect,tmpCur);
			
			//ITEM 2
			slot=2;
			tmpRect=manager.gameDataRef.rectItem2.rect;
			int iNumCarpetBomb;
			// Once the carpet-bomb detonation is armed, the detonator icon replaces the
			// count-indexed icon, whether or not the slot is selected.
			if (!manager.gameDataRef.player2.GetComponent<StatePlayer> ().getDetonacionCarpetBombPreparada ()) {
				iNumCarpetBomb = manager.gameDataRef.player2.GetComponent<StatePlayer> ().getNumCarpetBombs ();	
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(slot)){
					tmpCur=manager.gameDataRef.imgItemCarpetBombUnselected[iNumCarpetBomb];
				}
				else{
					tmpCur=manager.gameDataRef.imgItemCarpetBombSelected[iNumCarpetBomb];
				}
			}
			else{
				tmpCur=manager.gameDataRef.imgItemCarpetBombDetonador;
			}
			GUI.DrawTexture(tmpRect,tmpCur);
			
			//Barra de energia
			int i_energyPlayer =(int) manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
			GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x,manager.gameDataRef.rectItemBaseBarEnergy.rect.y,((i_energyPlayer)*manager.gameDataRef.rectItemBaseBarEnergy.rect.width)/(float)100,manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer2);
			
			//BASE_PLAYER
			GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer2);
			
		}
		//Pinta la barra inferior que aparece normalmente, cuando estas controlando al jugador 3.
		private void pintarGUI_Player3(){
			GUI.DrawTexture (manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);		
			Texture2D tmpCur;
			int slot;
			Rect tmpRect;
			// Slots 0 and 1 show different items depending on getAcoplado; slot 2 always shows the
			// couple or uncouple action.
			if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado()){
				//ITEM 0
				slot=0;
				tmpRect=manager.gameDataRef.rectItem0.rect;
				float numMunicionDisponible=manager.gameDataRef.player3.GetComponent<StatePlayer> ().getNumMunitionMissile ();
				// The missile gauge is scaled against the player's maximum ammo rather than a
				// fixed number. For example, 3 of 6 missiles fills half the slot.
				float f_numMunicionDisponible_calculado = (numMunicionDisponible*tmpRect.height)/manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMaximoMunicionMissile();
				float source_dinstaceY = (tmpRect.height - f_numMunicionDisponible_calculado);
				GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y+source_dinstaceY,10f,f_numMunicionDisponible_calculado),manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y,10f,tmpRect.height),manager.gameDataRef.imgBarFrameSlot);
				int numMunition=manager.gameDataRef.player3.GetComponent<StatePlayer> ().getNumMunitionMissile ();
				// With no missiles left, the greyed missile icon is shown whether or not the slot
				// is selected.
				if (numMunition>0){
					if(!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(slot)){
						tmpCur=manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[slot])];
					}
					else{
						tmpCur=manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[slot])];
					}		
				}
				else{
					tmpCur=manager.gameDataRef.imgItemMissileDeshabilitada;		
				}
				GUI.DrawTexture(tmpRect,tmpCur);
				
				//ITEM 1 PUNCH_GROUND
				slot=1;
				tmpRect=manager.gameDataRef.rectItem1.rect;
				tmpCur=manager.gameDataRef.imgItemPunchGround;
				GUI.DrawTexture(tmpRect,tmpCur);
			}
			else{
				//ITEM 0 TORRETA
				slot=0;
				tmpRect=manager.gameDataRef.rectItem0.rect;
				// The turret icon is usable only when no turret exists yet and the head reports
				// the correct position; the turret count then picks the texture.
				if ((!manager.gameDataRef.player3.GetComponent<StatePlayer>().getEstaTorretaCreada ())&&(manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getHead().GetComponent<ControlEstadoHead> ().headEnPosicionCorrecta ())){
					int numTorretas=manager.gameDataRef.player3.GetComponent<StatePlayer> ().getNumTorretas ();
					tmpCur=manager.gameDataRef.imgItemTorretaUnselected [numTorretas];
				}
				else{
					tmpCur=manager.gameDataRef.imgItemTorretaDeshabilitada;
				}
				GUI.DrawTexture(tmpRect,tmpCur);
	
				//ITEM 1 HOLOGRAMA
				slot=1;
				tmpRect=manager.gameDataRef.rectItem1.rect;
	
				float f_tiempoDisponibleHolograma=manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma();
				// The hologram gauge treats 10 as full.
				float f_tiempoDisponible_calculado = (f_tiempoDisponibleHolograma*tmpRect.height)/10;
				float source_dinstaceY = (tmpRect.height - f_tiempoDisponible_calculado);
				GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y+source_dinstaceY,10f,f_tiempoDisponible_calculado),manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(tmpRect.x+tmpRect.width,tmpRect.y,10f,tmpRect.height),manager.gameDataRef.imgBarFrameSlot);
				// && binds tighter than ||, so the icon is greyed either when no hologram is
				// instanced and the head is out of position, or when the hologram time is zero or
				// less.
				if ((!manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma> ().estaHologramaInstanciado ()) && (!manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead> ().headEnPosicionCorrecta ()) || (manager.gameDataRef.player3.GetComponent<StatePlayer> ().getTiempoDisponibleHolograma ()<=0f))
				{ 
					tmpCur=manager.gameDataRef.imgItemHologramaDeshabilitada;
				}
				else{
					if(!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(slot)){
						tmpCur=manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[slot])];
					}
					else{
						tmpCur=manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[slot])];
					}
				}
				GUI.DrawTexture(tmpRect,tmpCur);
			}

			//ITEM 2
			slot=2;
			tmpRect=manager.gameDataRef.rectItem2.rect;
			// Shows the uncouple action while coupled and the couple action otherwise.
			if(manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado()){
				tmpCur=manager.gameDataRef.imgItemDesacoplar;
			}
			else{
				tmpCur=manager.gameDataRef.imgItemAcoplar;
			}
			GUI.DrawTexture(tmpRect,tmpCur);
			
			//Barra de energia
			int i_energyPlayer =(int) manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
			GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x,manager.gameDataRef.rectItemBaseBarEnergy.rect.y,((i_energyPlayer)*manager.gameDataRef.rectItemBaseBarEnergy.rect.width)/(float)100,manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer3);
			
			//BASE_PLAYER
			GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer3);
		}
	}
}
