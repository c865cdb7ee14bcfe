/*
 * Runs the opening of level 2. It loads Scene2 if it is not already loaded and shows a loading
 * splash. It then moves a travelling object through an ordered set of waypoint markers, with the
 * travelling camera (index 4) following it, while sliding caption boxes appear. Near the end it
 * walks the three players to their starting spots and finally hands control to PlayStateScene2_1.
 * The constructor prepares cameras, GUI and players. StateUpdate does a one-time scene setup after
 * loading and performs the final state switch. ShowIt draws everything, advances the travelling on
 * Repaint events, and sets the flag that StateUpdate reads to leave.
 */
using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Data;
using Assets.Code.Enumeraciones;
using Assets.Code.Camaras;
using Assets.Code.Interfaces;
using Assets.Code.Sonido;
using Assets.Code.Mouse;
using Assets.Code.Characters;
using Assets.Code.Boss.IA;

namespace Assets.Code.States 
{
	/// <summary>
	/// State object driven by StateManager. StateUpdate and ShowIt share the waypoint index, the
	/// travelling flags and ejecutarJuego.
	/// </summary>
	public class PlayStateScene2_TravellingInicial : IStateBase 
	{
		private StateManager manager;
		/// <summary>
		/// empiezaJuego is true only when the constructor itself started loading Scene2. primeraVez
		/// keeps the setup block in StateUpdate to a single run.
		/// </summary>
		private bool empiezaJuego = false, primeraVez = false;
		/// <summary>
		/// While true, ShowIt draws only the loading splash and none of the travelling.
		/// </summary>
		private bool cargandoEscena = false;
		/// <summary>
		/// Seconds counted after loading finishes; the splash stays until this reaches 4.
		/// </summary>
		private float controlTiempoExtra = 0.0f;

		/// <summary>
		/// destTravelling is the marker currently being approached, and pos is its index in
		/// tTravellingPos.
		/// </summary>
		private Transform destTravelling;
		private int pos;
		/// <summary>
		/// Time already spent stopped at the current marker, compared against that marker's
		/// tiempoEspera.
		/// </summary>
		private float controlParada = 0.0f;
		private ControlTravelling[] tTravellingPos;
		/// <summary>
		/// While true, ShowIt skips all travelling steps. It starts true so nothing reads
		/// tTravellingPos before the setup fills it.
		/// </summary>
		private bool finalTravelling = true;

		/// <summary>
		/// Set by ShowIt when the last marker is passed or Escape is held; StateUpdate then
		/// switches to the next state.
		/// </summary>
		private bool ejecutarJuego = false;

		//variables para mover los players al inicio del juego hasta situarlos en su lugar correspondiente dentro de la escena
		private byte i1 = 1, i2 = 1, i3 = 1;
		/// <summary>
		/// Current target point of each player on its own trajectory. The indices i1..i3 start at 1
		/// because index 0 of GetComponentsInChildren is the root object's own Transform.
		/// </summary>
		private Vector3 destPos1, destPos2, destPos3;
		/// <summary>
		/// Becomes true once pos passes 15 and never resets; from then on moverPlayers runs on each
		/// Repaint.
		/// </summary>
		private bool activarMovimientoPlayers = false;

		/// <summary>
		/// Caption id drawn on the previous ShowIt call. -1000 matches no real id, so the first
		/// call resets the slide position.
		/// </summary>
		int idTextBox_ant = -1000;
		/// <summary>
		/// 1559x192 is the caption texture's size, used only to keep its aspect ratio when scaled.
		/// </summary>
		int posY_textBox, witdhOrig_textBox = 1559, heightOrig_textBox = 192;
		int widthTextBox, heightTextBox;

		public PlayStateScene2_TravellingInicial (StateManager managerRef) 
		{
			manager = managerRef;

			// Loading is later detected through Application.isLoadingLevel. When Scene2 is already
			// loaded, empiezaJuego stays false and the setup block in StateUpdate does not run.
			if (Application.loadedLevelName != "Scene2") 
			{
				Application.LoadLevel ("Scene2");
				empiezaJuego = true;
				cargandoEscena = true;
			}
			else
			{
				empiezaJuego = false;
				cargandoEscena = false;
			}

			// Camera 4 is the travelling camera for the whole intro; the per-player cameras 1 to 3
			// are only configured here.
			manager.gameDataRef.controlDeCamaras.switchCamera (4);

			// Zoom and rotation are locked and speeds kept very low during the flythrough. They
			// are set back to 2 and 3 just before leaving the state.
			manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().targetCenterOffset = Vector3.up;
			manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().allowZooming = false;
			manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().allowRotation = false;

			manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().zoomSpeed = 0.001f;
			manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().rotationSpeed = 0.5f;
			
			//--------------------------
			//Haciendo GUI visible
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
			
			ElementosGUI.inicializarGUI (managerRef);

			// All three players start unselected, with no selection projector or highlighted base.
			manager.gameDataRef.player1.GetComponent<ControlPersonaje> ().setProyectorPlayerSeleccinado (false);
			manager.gameDataRef.player2.GetComponent<ControlPersonaje> ().setProyectorPlayerSeleccinado (false);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().setProyectorPlayerSeleccinado (false);
			
			manager.gameDataRef.player1.GetComponent<ControlPersonaje> ().setModelo3DBaseSelected (false); 
			manager.gameDataRef.player2.GetComponent<ControlPersonaje> ().setModelo3DBaseSelected (false);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().setModelo3DBaseSelected (false);

			manager.gameDataRef.setEstadoLevel2 (EstadoPlayLevel2.INICIAL);

			primeraVez = true;
			ejecutarJuego = false;

			//Inhabilitar los NavMeshAgent de los players
			manager.gameDataRef.player1.GetComponent<NavMeshAgent> ().enabled = false;
			manager.gameDataRef.player2.GetComponent<NavMeshAgent> ().enabled = false;
			manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled = false;

			// Reset so that stepping only begins after StateUpdate has found the markers.
			finalTravelling = true;
			controlTiempoExtra = 0.0f;
			activarMovimientoPlayers = false;

			//inicializaciones para los textbox del travelling inicial del nivel 2
			idTextBox_ant = -1000;
			witdhOrig_textBox = 1559; heightOrig_textBox = 192;
			// Caption width is half the screen, and its height keeps the texture ratio. For
			// example, at 1920 pixels wide: 960, then 192*960/1559 = 118 after integer division.
			// posY starts at -118, just above the top edge.
			widthTextBox = (int)(Screen.width * 0.5f);
			heightTextBox = heightOrig_textBox * widthTextBox / witdhOrig_textBox;
			posY_textBox = -heightTextBox;

			// Background sound is set to None for the load; ShowIt switches it to TravellingLevel2
			// once the splash ends.
			manager.GetComponent<ControlSonidoBackGround> ().dondeEstamos = situacionJuego.None;
		}

		/// <summary>
		/// Does the one-time setup once the level has finished loading, and switches state when
		/// ejecutarJuego is set.
		/// </summary>
		public void StateUpdate() 
		{
			//--------------------------------------------
			//--------------------------------------------
			//--------------------------------------------
			//inicializar personajes
			if (empiezaJuego && !Application.isLoadingLevel && primeraVez) 
			{
				// Spawn markers are looked up by name, so this must wait until Scene2 is loaded,
				// which is why the check tests !Application.isLoadingLevel.
				GameObject spawnPlayer1 = GameObject.Find ("SpawnPlayer1");
				GameObject spawnPlayer2 = GameObject.Find ("SpawnPlayer2");
				GameObject spawnPlayer3 = GameObject.Find ("SpawnPlayer3");
				
				manager.gameDataRef.player1.transform.position = spawnPlayer1.transform.position;
				manager.gameDataRef.player2.transform.position = spawnPlayer2.transform.position;
				manager.gameDataRef.player3.transform.position = spawnPlayer3.transform.position;

				manager.gameDataRef.player1.transform.localEulerAngles = spawnPlayer1.transform.localEulerAngles;
				manager.gameDataRef.player2.transform.localEulerAngles = spawnPlayer2.transform.localEulerAngles;
				manager.gameDataRef.player3.transform.localEulerAngles = spawnPlayer3.transform.localEulerAngles;


				//Inhabilitar los NavMeshAgent de los players
				manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
				// Agents stay off during the intro because the players are moved directly with
				// Translate in moverPlayers.
				manager.gameDataRef.player2.GetComponent<NavMeshAgent> ().enabled = false;
				manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled = false;

				//habilitar el control de los personajes en este nivel
				manager.gameDataRef.player1.GetComponent<ControlPersonaje> ().enabled = true;
				manager.gameDataRef.player2.GetComponent<ControlPersonaje> ().enabled = true;
				manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().enabled = true;
				
				Metodos.InicializarHabilidadesPlayer1Level2 (manager.gameDataRef.player1);
				Metodos.InicializarHabilidadesPlayer2Level2 (manager.gameDataRef.player2);
				Metodos.InicializarHabilidadesPlayer3Level2 (manager.gameDataRef.player3);
				
				// Cameras 1, 2 and 3 belong to players 1, 2 and 3 respectively.
				Metodos.InicializarCamaraPlayer1Level2 (manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1> ());
				Metodos.InicializarCamaraPlayer2Level2 (manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1> ());
				Metodos.InicializarCamaraPlayer3Level2 (manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1> ());


				//inicializar el boss
				manager.gameDataRef.boss = GameObject.FindGameObjectWithTag ("Boss");


				//activar el control del mouse
				manager.GetComponent<ControlMouse> ().enabled = true;

				// The state is set again here, after the scene objects exist.
				manager.gameDataRef.setEstadoLevel2 (EstadoPlayLevel2.INICIAL);

				//localizar inicialmente el controlador del travelling
				tTravellingPos = GameObject.Find ("TravellingInicial").GetComponentsInChildren<ControlTravelling>();
				// Markers are taken in the order GetComponentsInChildren returns them. The object
				// starts on marker 0 and heads for marker 1, so at least two markers are needed.
				pos = 0;
				manager.gameDataRef.playerTravelling.transform.position = tTravellingPos [pos].gameObject.transform.position;
				pos = 1;
				destTravelling = tTravellingPos [pos].gameObject.transform;
				manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position - manager.gameDataRef.playerTravelling.transform.position;

				// From here on, ShowIt starts stepping the travelling.
				finalTravelling = false;

				//destinos para mover los players
				manager.gameDataRef.trayectoriaPlayer1Level2Preparacion.Initialize ();
				manager.gameDataRef.trayectoriaPlayer2Level2Preparacion.Initialize ();
				manager.gameDataRef.trayectoriaPlayer3Level2Preparacion.Initialize ();
				
				// Each player's route is the Transform list under its named root object, root
				// first.
				manager.gameDataRef.trayectoriaPlayer1Level2Preparacion = GameObject.Find ("TrayectoriaPlayer1").GetComponentsInChildren<Transform> ();
				manager.gameDataRef.trayectoriaPlayer2Level2Preparacion = GameObject.Find ("TrayectoriaPlayer2").GetComponentsInChildren<Transform> ();
				manager.gameDataRef.trayectoriaPlayer3Level2Preparacion = GameObject.Find ("TrayectoriaPlayer3").GetComponentsInChildren<Transform> ();
				
				i1 = 1; i2 = 1; i3 = 1;
				destPos1 = manager.gameDataRef.trayectoriaPlayer1Level2Preparacion [i1].position;
				destPos2 = manager.gameDataRef.trayectoriaPlayer2Level2Preparacion [i2].position;
				destPos3 = manager.gameDataRef.trayectoriaPlayer3Level2Preparacion [i3].position;

				// Metodos receives the shared game data only after the boss and player routes are
				// set.
				Metodos.setGameData (manager.gameDataRef);

				primeraVez = false;
			}
			//--------------------------------------------
			//--------------------------------------------
			//--------------------------------------------



			if (ejecutarJuego) {
				//activar el control del mouse
				manager.GetComponent<ControlMouse> ().enabled = true;

				//Habilitar los NavMeshAgent de los players
				manager.gameDataRef.player1.GetComponent<NavMeshAgent> ().enabled = true;
				manager.gameDataRef.player2.GetComponent<NavMeshAgent> ().enabled = true;
				manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled = true;

				// Restores normal camera speeds before the gameplay state takes over.
				manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().zoomSpeed = 2.0f;
				manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().rotationSpeed = 3.0f;

				// Leaving through SwitchState ends this state; nothing below runs again for it.
				manager.SwitchState (new PlayStateScene2_1 (manager));
			}

		}

		/// <summary>
		/// Uses GUI calls, so it runs in the GUI pass, which can happen more than once per frame.
		/// The travelling logic below therefore acts only on Repaint events.
		/// </summary>
		public void ShowIt() 
		{
			if (cargandoEscena) 
			{
				Cursor.SetCursor (manager.gameDataRef.imgCurLoading, Vector2.zero, CursorMode.Auto);
				
				//Cargando escena
				if (Application.isLoadingLevel) 
				{
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1, ScaleMode.StretchToFill);
				}
				else
				{
					//Quiero que la textura se muestre al menos 4 segundos
					controlTiempoExtra += Time.deltaTime;
					// The splash stays at least 4 seconds after loading ends, counted with
					// Time.deltaTime on each call.
					if (controlTiempoExtra < 4.0f)
					{
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1, ScaleMode.StretchToFill);
					}
					else
					{
						// Starts the boss in state 0 once the splash ends. This relies on the boss
						// found during the StateUpdate setup.
						manager.gameDataRef.boss.gameObject.GetComponent<NPCController> ().setEstadoInicialBoss (0);
						cargandoEscena = false;
					}					
				}
			}			
			else
			{
				Cursor.SetCursor (manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

				manager.GetComponent<ControlSonidoBackGround> ().dondeEstamos = situacionJuego.TravellingLevel2;

				bool arribaAbajo = false;
				int idTextBox = -100;

				// Maps the waypoint index to a caption: 0-3 gives 1, 4-7 gives 2, 8-10 gives 3,
				// and 11 or more gives 4. Past 12 the box slides back out; for example, pos 13
				// gives box 4 with arribaAbajo true.
				if (pos < 4) {
					idTextBox = 1;
				}
				else if (pos >= 4 && pos <= 7){
					idTextBox = 2;
				}
				else if (pos > 7 && pos <= 10){
					idTextBox = 3;
				}
				else if (pos > 10 && pos <= 12){
					idTextBox = 4;
				}
				else if (pos > 12){
					idTextBox = 4;
					arribaAbajo = true;
				}

				if (!arribaAbajo) {
					// Slides in by one pixel per call until its top edge reaches 0.
					posY_textBox++;

					if (posY_textBox > 0) {
						posY_textBox = 0;
					}
				}
				else{
					// Slides out by one pixel per call until it is fully above the screen at
					// -heightTextBox.
					posY_textBox--;
					
					if (posY_textBox < -heightTextBox){
						posY_textBox = -heightTextBox;
					}
				}

				Texture2D tBox = null;

				if (idTextBox == 1) {
					tBox = manager.GetComponent<GameDataLevel2> ().imgTextBox1;
				}
				else if (idTextBox == 2){
					tBox = manager.GetComponent<GameDataLevel2> ().imgTextBox2;
				}
				else if (idTextBox == 3){
					tBox = manager.GetComponent<GameDataLevel2> ().imgTextBox3;
				}
				else if (idTextBox == 4){
					tBox = manager.GetComponent<GameDataLevel2> ().imgTextBox4;
				}

				// A null texture is not drawn. The box is right-aligned against the screen edge.
				if (tBox != null){
					GUI.DrawTexture(new Rect(Screen.width - widthTextBox, posY_textBox, 
					                         widthTextBox, heightTextBox), tBox);
				}

				// A new caption id restarts the slide from above the screen. Because this happens
				// after drawing, the first frame of a new caption uses the old offset.
				if (idTextBox != idTextBox_ant){
					posY_textBox = -heightTextBox;
				}

				idTextBox_ant = idTextBox;

				if (!finalTravelling && Event.current.type == EventType.Repaint) {
					// Being within 1.5 units of the marker counts as arrived; the object then
					// waits there instead of moving.
					if (Vector3.Distance (destTravelling.position, manager.gameDataRef.playerTravelling.transform.position) < 1.5f) {
						// Leaves the marker only after tiempoEspera seconds of waiting. The marker
						// checked is the one at pos, which is also destTravelling.
						if (controlParada > tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().tiempoEspera) {
							controlParada = 0.0f;

							//reproducir audio
							if (pos == 1) {
								manager.gameDataRef.boss.GetComponent<ControlSonido> ().configuracionSonido (1.0f, 20.0f, 100.0f);
								manager.gameDataRef.boss.GetComponent<ControlSonido> ().ejecutarAudio (4);
							}

							pos++;

							// Turns toward the next marker. Past the last marker, it sets
							// ejecutarJuego so StateUpdate moves on to gameplay.
							if (pos < tTravellingPos.Length) {
								destTravelling = tTravellingPos [pos].gameObject.transform;
								manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position - manager.gameDataRef.playerTravelling.transform.position;
							} else {
								ejecutarJuego = true;
								finalTravelling = true;
							}

							// From marker 16 on, the players start walking to their places.
							if (pos > 15){
								activarMovimientoPlayers = true;
							}
						} else {
							controlParada += Time.deltaTime;

							// A value of 1000 on a marker means "leave this camera setting
							// unchanged". The same sentinel applies to distance, moving angle and
							// speed.
							if (tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().anguloRotacionParado !=
								1000.0f) {
								manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().setTargetAngle (
									tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().anguloRotacionParado);
							}

							if (tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().distanciaParado !=
								1000.0f) {
								manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().setDistancia (
									tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().distanciaParado);
							}
						}
					} else {
						// While moving, the marker being approached sets the camera angle and
						// distance, instead of its stopped values.
						if (tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().anguloRotacionMovimento !=
							1000.0f) {

							manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().setTargetAngle (
								tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().anguloRotacionMovimento);
						}

						if (tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().distanciaMovimiento !=
							1000.0f) {
							manager.gameDataRef.controlDeCamaras.gameCameras [4].GetComponent<DefaultCam1> ().setDistancia (
								tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().distanciaMovimiento);
						}

						//movimiento del personaje que ejecuta el travelling
						if (tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().velocidadMovimiento == 1000.0f) {
							manager.gameDataRef.playerTravelling.transform.Translate (Vector3.forward * Time.deltaTime * 3.0f);
						} else {
							manager.gameDataRef.playerTravelling.transform.Translate (Vector3.forward * Time.deltaTime *
							                                                       tTravellingPos [pos].gameObject.GetComponent<ControlTravelling> ().velocidadMovimiento);
						}
					}

					// Players advance only on Repaint and only while the travelling is running.
					if (activarMovimientoPlayers){
						moverPlayers();
					}
				}

				// A skip hint is drawn at the bottom centre, 280x50 pixels, 60 pixels above the
				// lower edge.
				GUI.DrawTexture(new Rect(Screen.width * 0.5f - 140.0f,
				                         Screen.height - 60,
				                         280,
				                         50
				                         ), manager.gameDataRef.labelSkipTravelling, ScaleMode.StretchToFill);


				//mientras tanto el juego no se ha dado para empezar de verdad, me permito la posibilidad de detener el sonido de la introducción
				if (Input.GetKey (KeyCode.Escape)){
					// Holding Escape jumps straight to gameplay on the next StateUpdate, skipping
					// the remaining travelling.
					ejecutarJuego = true;
				}

			}
		}

		/// <summary>
		/// Moves each player one step along its route. A player farther than 0.4 units from its
		/// target turns to face it and runs forward, at 3.5, 3.0 and 2.5 units per second.
		/// Otherwise the player advances to the next point or, at the last one, turns toward that
		/// point's forward direction.
		/// </summary>
		private void moverPlayers() 
		{
			//player1
			if (Vector3.Distance (manager.gameDataRef.player1.transform.position, destPos1) > 0.4f){
				if (!manager.gameDataRef.player1.GetComponent<AnimationController>().animacionEjecutandose("Run")){
					manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Run");
				}
				// Facing is recomputed each step, so Translate along local forward always heads
				// straight at the target.
				manager.gameDataRef.player1.transform.forward = destPos1 - manager.gameDataRef.player1.transform.position;
				manager.gameDataRef.player1.transform.Translate(Vector3.forward * Time.deltaTime * 3.5f);
			}
			else{	
				// The last index is Length - 1. The player stops advancing there and stays on the
				// final point.
				if (i1 < manager.gameDataRef.trayectoriaPlayer1Level2Preparacion.Length - 1){
					i1++;
					destPos1 = manager.gameDataRef.trayectoriaPlayer1Level2Preparacion[i1].position;
				}
				else{
					// Slerp clamps its factor to 1, so deltaTime*100 (for example 0.016*100 = 1.6)
					// turns the player fully in a single step.
					manager.gameDataRef.player1.transform.rotation = Quaternion.Slerp(manager.gameDataRef.player1.transform.rotation, 
					                                                        Quaternion.LookRotation(manager.gameDataRef.trayectoriaPlayer1Level2Preparacion[i1].transform.forward), 
					                                                        Time.deltaTime * 100.0f);

					if (!manager.gameDataRef.player1.GetComponent<AnimationController>().animacionEjecutandose("Idle")){
						manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
					}
				}
			}


			//player2
			if (Vector3.Distance (manager.gameDataRef.player2.transform.position, destPos2) > 0.4f){
				if (!manager.gameDataRef.player2.GetComponent<AnimationController>().animacionEjecutandose("Run")){
					manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Run");
				}
				manager.gameDataRef.player2.transform.forward = destPos2 - manager.gameDataRef.player2.transform.position;
				manager.gameDataRef.player2.transform.Translate(Vector3.forward * Time.deltaTime * 3.0f);
			}
			else{
				if (i2 < manager.gameDataRef.trayectoriaPlayer2Level2Preparacion.Length - 1){
					i2++;
					destPos2 = manager.gameDataRef.trayectoriaPlayer2Level2Preparacion[i2].position;
				}
				else{
					manager.gameDataRef.player2.transform.rotation = Quaternion.Slerp(manager.gameDataRef.player2.transform.rotation, 
					                                                        Quaternion.LookRotation(manager.gameDataRef.trayectoriaPlayer2Level2Preparacion[i2].transform.forward), 
					                                                        Time.deltaTime * 100.0f);
				}

				// For players 2 and 3, Idle is set on every arrival, including intermediate
				// points. Run is restored on the next call if the new target is farther than 0.4.
				if (!manager.gameDataRef.player2.GetComponent<AnimationController>().animacionEjecutandose("Idle")){
					manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Idle");
				}
			}

			//player3
			if (Vector3.Distance (manager.gameDataRef.player3.transform.position, destPos3) > 0.4f){
				if (!manager.gameDataRef.player3.GetComponent<AnimationController>().animacionEjecutandose("Run")){
					manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Run");
				}
				manager.gameDataRef.player3.transform.forward = destPos3 - manager.gameDataRef.player3.transform.position;
				manager.gameDataRef.player3.transform.Translate(Vector3.forward * Time.deltaTime * 2.5f);
			}
			else {
				if (i3 < manager.gameDataRef.trayectoriaPlayer3Level2Preparacion.Length - 1){
					i3++;
					destPos3 = manager.gameDataRef.trayectoriaPlayer3Level2Preparacion[i3].position;
				}
				else{
					manager.gameDataRef.player3.transform.rotation = Quaternion.Slerp(manager.gameDataRef.player3.transform.rotation, 
					                                                        Quaternion.LookRotation(manager.gameDataRef.trayectoriaPlayer3Level2Preparacion[i3].transform.forward), 
					                                                        Time.deltaTime * 100.0f);
				}
				if (!manager.gameDataRef.player3.GetComponent<AnimationController>().animacionEjecutandose("Idle")){
					manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Idle");
				}
			}
		}
	}
}
