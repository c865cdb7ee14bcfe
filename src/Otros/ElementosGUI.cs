/*
 * Static GUI helpers for game states. One hides the player-switch and menu-button areas. The other
 * draws the main-menu button; on a click or Escape, it saves the active camera's settings and
 * switches to the current scene's pause state.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Camaras;
using Assets.Code.States;
using Assets.Code.Characters;
using Assets.Code.Interfaces;

namespace Assets.Code.Otros{
	public class ElementosGUI{
		
		public ElementosGUI(){
		}
		
		//Muestro el botón de Regreso a Menú Principal 
		public static void mostrarBotonMenuPrincipal(StateManager manager, IStateBase orig){
			manager.gameDataRef.rectBotonMenuPrincipal.activo=true;
			manager.gameDataRef.customButtonMenuPrincipal.normal.background=manager.gameDataRef.imgBotonMenuPrincipal;
			// GUI.Button works only inside OnGUI, so callers must run this during their GUI pass.
			if (GUI.Button(manager.gameDataRef.rectBotonMenuPrincipal.rect,string.Empty,
							manager.gameDataRef.customButtonMenuPrincipal)
				|| Metodos.getKeyPress2(KeyCode.Escape)){
				
				// Defaults used when no camera is active: camera 0, with rotation and zoom
				// allowed.
				bool antRot=true;
				bool antZoom=true;
				int antCam=0;
				
				//Obtengo los datos de las camaras
				for (int i=0;i<manager
							.GetComponent<CamerasController>().Cameras.Length;i++){
					// The loop bound comes from CamerasController.Cameras but indexes gameCameras,
					// so the two need matching lengths. If several cameras are active, the last
					// one wins.
					if (manager.gameDataRef.controlDeCamaras.gameCameras[i].gameObject.activeSelf){
						antRot=manager.gameDataRef.controlDeCamaras.gameCameras[i].GetComponent<DefaultCam1>().allowRotation;
						antZoom=manager.gameDataRef.controlDeCamaras.gameCameras[i].GetComponent<DefaultCam1>().allowZooming;
						antCam=i;
					}
				}
				
				//PauseState
				if (Application.loadedLevelName.Equals("Scene1")){
					// Any scene other than Scene1 or Scene2 gets the tutorial pause state. Each
					// pause state receives orig plus the saved camera index and flags.
					PauseStateScene1 pause= new PauseStateScene1(manager);
					pause.setParametros(orig,antCam,antRot,antZoom);
					manager.SwitchState(pause);
				}else if (Application.loadedLevelName.Equals("Scene2")){
						PauseStateScene2 pause2= new PauseStateScene2(manager);
						pause2.setParametros(orig,antCam,antRot,antZoom);
						manager.SwitchState(pause2);							
				}else{ //Scene Tutorial
					PauseStateSceneTutorial pause3= new PauseStateSceneTutorial(manager);
					pause3.setParametros(orig,antCam,antRot,antZoom);
					manager.SwitchState(pause3);	
				}
				
			}
			
		}//Fin mostrarBotonMenu
		
		public static void inicializarGUI(StateManager manager){
			manager.gameDataRef.rectSwitchPlayer1.activo=false;
			manager.gameDataRef.rectSwitchPlayer2.activo=false;
			manager.gameDataRef.rectSwitchPlayer3.activo=false;
			
			manager.gameDataRef.rectBotonMenuPrincipal.activo=false;
			
		}//Fin metodo inicializarGUI
	
	}//Fin Clase



}
