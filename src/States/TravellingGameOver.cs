/*
 * Plays a short camera sequence around the fallen player before the defeat screen. The constructor
 * picks the first dead player, checking players 1, 2 and 3 in that order, and moves
 * playerTravelling to that position. It deselects all three models, sets camera 4 to a fixed,
 * non-zoomable view that keeps turning toward the player, and switches to it. StateUpdate spins
 * playerTravelling until 8 seconds pass or Escape is held. The next ShowIt then stops the players'
 * NavMeshAgents, enables mouse control and switches to LostStateScene1.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Camaras;
using Assets.Code.Otros;
namespace Assets.Code.States
{
	public class TravellingGameOver : Assets.Code.Interfaces.IStateBase
	{
		private StateManager manager;
		/// <summary>
		/// Starts false and is only ever set false; ejecutarTravelling2 is the flag that actually
		/// drives the spin phase.
		/// </summary>
		private bool ejecutarTravelling;
		private bool ejecutarTravelling2;
		/// <summary>
		/// Set at the end of the spin or on Escape; ShowIt reads it to leave this state.
		/// </summary>
		private bool ejecutarJuego;
		private Transform destTravelling;
		private int pos;
		private float controlParada;
		private float anguloSig;
		private float duracionTravelling;
		int idPlayerDeath;
		public TravellingGameOver(StateManager managerRef)
		{
			manager = managerRef;
			ejecutarJuego = false;
			controlParada = 0; 
			duracionTravelling = 0;

			// If no player reports death, playerTravelling goes to Vector3.zero and idPlayerDeath
			// keeps its default of 0.
			Vector3 posTravelling = Vector3.zero;
			if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getDeath()){
				idPlayerDeath = 1;
				posTravelling = manager.gameDataRef.player1.transform.position;
			} else if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getDeath()){
				idPlayerDeath = 2;
				posTravelling = manager.gameDataRef.player2.transform.position;
			} else if(manager.gameDataRef.player3.GetComponent<StatePlayer>().getDeath()){
				idPlayerDeath = 3;
				posTravelling = manager.gameDataRef.player3.transform.position;
			}

			manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
			manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

			manager.gameDataRef.playerTravelling.transform.position = posTravelling;

			// Camera 4 is configured before and after switchCamera; angle 180 and distance 3 are
			// set again further down, once the other properties have changed.
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(3.0f);
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setAngle(180);
			manager.gameDataRef.controlDeCamaras.switchCamera(4);

			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.zero;

			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowZooming = false;
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowRotation = false;

			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().rotationSpeed = 00.5f;

			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setAngle(180);
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(3.0f);
			// Stays on during the spin; StateUpdate turns it off when the 8 seconds are up.
			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().autoRotateToPlayer = true;

			manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().autoRotationSpeed = 0.3f;

			anguloSig = manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().getAngle();

			Cursor.SetCursor(manager.gameDataRef.imgCurNormal,Vector2.zero,CursorMode.Auto);

			ElementosGUI.inicializarGUI(managerRef);
			manager.gameDataRef.playerSeleccionado = 0;
			ejecutarTravelling = false;
			ejecutarTravelling2 = true;
		}
		
		public void StateUpdate()
		{
			if (ejecutarTravelling2) {
				// Turns 40 degrees per second about the world up axis, scaled by deltaTime so the
				// speed does not depend on frame rate.
				manager.gameDataRef.playerTravelling.transform.Rotate(Vector3.up * Time.deltaTime *40);
				duracionTravelling += Time.deltaTime;
				// Time accumulates only while the spin flag is set, so the phase ends on the first
				// frame past 8 seconds.
				if(duracionTravelling>8){
					manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1>().autoRotateToPlayer = false;
					ejecutarTravelling2 = false;
					ejecutarJuego = true;
				}
			}

			// Escape skips whatever remains of the spin, and clears the spin flag even if the spin
			// has already ended.
			if(Input.GetKey(KeyCode.Escape))
			{
				ejecutarTravelling = false;
				ejecutarTravelling2 = false;
				ejecutarJuego = true;
			}
		}
		
		public void ShowIt()
		{
			// The skip label is drawn at the bottom centre on every pass, 280 by 50 pixels.
			GUI.DrawTexture(new Rect(Screen.width*0.5f-140,Screen.height-60,280,50), manager.gameDataRef.labelSkipTravelling, ScaleMode.StretchToFill);
			// The switch to the lost screen happens here rather than in StateUpdate, so it waits
			// for the next ShowIt pass after ejecutarJuego is set.
			if(ejecutarJuego)
			{
				finalizarPartida();
				manager.SwitchState(new LostStateScene1(manager));
			}
		}
		private void finalizarPartida()
		{
			//inactivamos los players
			manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled=false;
			manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled=false;
			manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled=false;
			//activamos los scripts que nos faltan
			manager.GetComponent<Mouse.ControlMouse>().enabled=true;
		}
	}
}
