/*
 * Plays a closing camera travelling after the boss dies, then hands over to the won state. The
 * constructor deselects the three players, moves the travelling object to the boss's position and
 * sets up camera 4 to follow it. StateUpdate spins that object each frame until 15 seconds pass or
 * Escape is held, then sets a flag. ShowIt draws the skip label and, once that flag is set, ends
 * the match and switches to WonStateScene1.
 */
using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Camaras;

namespace Assets.Code.States
{
	public class TravellingBossDead : Assets.Code.Interfaces.IStateBase
	{
		private Assets.Code.Data.StateManager manager;
		/// <summary>
		/// Travelling runs while this is true; StateUpdate clears it and sets ejecutarJuego, which
		/// ShowIt checks to leave the state.
		/// </summary>
		private bool ejecutarTravelling;
		private bool ejecutarJuego;
		private Transform destTravelling;
		private int pos;
		private float controlParada;
		private float anguloSig;
		private float duracionTravelling;
		private int idPlayerDeath;

		public TravellingBossDead(Assets.Code.Data.StateManager managerRef) 
		{
			this.manager = managerRef;
			ejecutarJuego=false;
			controlParada = 0;
			duracionTravelling = 0;
		
			Vector3 initialPos = Vector3.zero;
			initialPos = this.manager.gameDataRef.boss.transform.position;
		
			manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.ControlPersonaje>().setModelo3DBaseSelected(false);
			manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.ControlPersonaje>().setModelo3DBaseSelected(false);
			manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.ControlPersonaje>().setModelo3DBaseSelected(false);

			// The travelling object starts where the boss stands, so the spin below happens at the
			// boss's position.
			manager.gameDataRef.playerTravelling.transform.position = initialPos;
		
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(3);
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setAngle(180);
			manager.gameDataRef.controlDeCamaras.switchCamera(4);
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.zero;
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowZooming = false;
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowRotation = false;
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().rotationSpeed = 0.5f;
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setAngle(180);
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(10);
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().autoRotateToPlayer=true;
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().autoRotationSpeed = 0.5f;

			anguloSig = manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().getAngle();
		
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

			ElementosGUI.inicializarGUI(managerRef);
		
			manager.gameDataRef.playerSeleccionado=0;
		
			this.ejecutarTravelling=true;

		}
	
		public void StateUpdate() 
		{
			if(ejecutarTravelling==true) {
				// At 40 degrees per second around the vertical axis, the 15-second limit below
				// gives about 15 × 40 = 600 degrees, just under two full turns.
				manager.gameDataRef.playerTravelling.transform.Rotate(Vector3.up  * Time.deltaTime * 40);
								
				duracionTravelling+=Time.deltaTime;
				if(duracionTravelling>15) {
					// Auto-rotation on camera 4 is switched off when the travelling ends, so that
					// camera stops turning.
					manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().autoRotateToPlayer=false;
					ejecutarTravelling=false;				
					ejecutarJuego=true;
				}
				
			}
			// Escape is checked on every frame, even after the travelling has ended, so holding it
			// only sets the same flags again.
			if (Input.GetKey (KeyCode.Escape)) {
				ejecutarTravelling=false;				
				ejecutarJuego=true;
			}
		 }
		
		public void ShowIt() 
		{
				GUI.DrawTexture (new Rect(Screen.width*0.5f-140,Screen.height-60,280,50), manager.gameDataRef.labelSkipTravelling, ScaleMode.StretchToFill);
				// The state ends here, during the GUI pass rather than in StateUpdate, on the
				// first ShowIt call after the flag is set.
				if(ejecutarJuego) {
					finalizarPartida();
					manager.SwitchState(new WonStateScene1(manager));
				}
		}
		
		private void finalizarPartida()
		{
			// Navigation agents are turned off and mouse control is turned on before the won state
			// takes over.
			manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
			manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
			manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
			manager.GetComponent<Assets.Code.Mouse.ControlMouse>().enabled=true;
		}
	}
}
