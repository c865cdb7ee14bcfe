/*
 * Runs the first tutorial level as a game state. The constructor requests the tutorial scene if it
 * is not loaded, then puts the cameras, cursor, sound and character selection into a fixed
 * starting setup. StateUpdate finishes the setup once loading ends, watches for game over and
 * tilts player 1's camera. ShowIt draws the HUD and turns clicks and shortcut keys into item
 * choices for player 1. The methods share state through manager.gameDataRef and the
 * GameDataTutorial component on the manager's object, which hold the characters, cameras, item
 * slots and tutorial arrows. ShowIt reads the arrow tables that StateUpdate's one-time setup
 * fills, and uses them with player 1's current island to choose which instruction box slides in at
 * the top right.
 */
using UnityEngine;
using Assets.Code.Otros;
using Assets.Code;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Enemigos.IA;
using Assets.Code.Mouse;
using Assets.Code.Data;
using Assets.Code.Tutorial;
using Assets.Code.Sonido;
using Assets.Code.Interfaces;

namespace Assets.Code.States {
	/// <summary>
	/// Game state for the first tutorial scene, driven through StateUpdate and ShowIt; most fields
	/// below are flags, timers and layout values that those two methods share between calls.
	/// </summary>
	public class PlayStateSceneTutorial_1 : IStateBase {
		StateManager manager; // reference the manager

		private bool mostrarMapa2D;

		/// <summary>
		/// True when the constructor started loading SceneTutorial. Together with primeraVez it
		/// gates the one-time setup in StateUpdate, so when the scene was already loaded that setup
		/// does not run.
		/// </summary>
		private bool empiezaJuego;
		/// <summary>
		/// Starts true and is cleared at the end of the one-time setup in StateUpdate, so spawning,
		/// arrow lookup and enemy registration happen once.
		/// </summary>
		private bool primeraVez;

		/// <summary>
		/// While true, ShowIt draws only the loading splash and returns. It is cleared 4 seconds
		/// after the level stops loading.
		/// </summary>
		private bool cargandoEscena;

		/// <summary>
		/// Rebuilt on each ShowIt call from the enabled enemies; each flag picks the alarm or calm
		/// background of that character's switch button.
		/// </summary>
		private bool player1Visto, player2Visto, player3Visto;

		/// <summary>
		/// Seconds summed while game over holds; once past 1.5 the state switches to
		/// TravellingGameOver.
		/// </summary>
		private float controlTiempo;
		/// <summary>
		/// Seconds summed after loading ends, used to keep the splash on screen for 4 more seconds.
		/// </summary>
		private float controlTiempoExtra;
		/// <summary>
		/// Slot (0 to 2) pressed on the current ShowIt call, or -1 when none. It is reset before
		/// the slot buttons are drawn, so a press only counts for that call.
		/// </summary>
		private int idSlotPulsado;
		/// <summary>
		/// True when the slot press came from releasing the left mouse button rather than a key; a
		/// prepared CarpetBomb only detonates when this is true.
		/// </summary>
		private bool boton0Pulsado;


		/// <summary>
		/// When set, StateUpdate moves player 1 camera's backDistance by one unit per second, held
		/// within -2 to 2.
		/// </summary>
		private bool subirInclinacion, bajarInclinacion;

		/// <summary>
		/// Scratch value reused for each shortcut key (1, 2, 3, Q, W, E) before it is OR-ed with
		/// the matching button's click.
		/// </summary>
		private bool pressKey;

		/// <summary>
		/// Starting angle and distance given to player 1's camera. ShowIt compares the live camera
		/// against them to tell whether the player has already zoomed and rotated.
		/// </summary>
		private float anguloInicialCamara, distanciaInicialCamara;
		/// <summary>
		/// Latches that stay true once set, so the zoom hint and then the rotate hint are each
		/// shown until first done and not again in this state.
		/// </summary>
		private bool zoomMovido, anguloMovido;

		/// <summary>
		/// Latch for instruction box 19 on island 16. Once player 1 holds cheese and gas bombs at
		/// the same time it turns true, and box 19 is no longer chosen.
		/// </summary>
		private bool idTextBox19Mostrado;

		/// <summary>
		/// Id of the box chosen on the previous ShowIt call. It starts at -1000, a value no branch
		/// produces, so the first call counts as a change.
		/// </summary>
		private int idTextBox_ant;
		/// <summary>
		/// Vertical offset of the instruction box. It starts at minus the box height (fully above
		/// the screen) and grows by 1 per ShowIt call up to 0, giving a slide-in.
		/// </summary>
		private int posY_textBox;
		private int witdhOrig_textBox;
		private int heightOrig_textBox;
		private int widthTextBox;
		private int heightTextBox;

		/// <summary>
		/// Puts the state into its starting setup. If SceneTutorial is not the loaded level, it
		/// requests it and marks both the game start and the loading screen; otherwise neither is
		/// marked. The rest works on objects held by manager.gameDataRef, so it runs right away and
		/// does not wait for the load.
		/// </summary>
		public PlayStateSceneTutorial_1 (StateManager managerRef) {
			manager = managerRef;
			if (Application.loadedLevelName != "SceneTutorial") {
				// The load is not complete when this call returns; StateUpdate and ShowIt poll
				// Application.isLoadingLevel to know when it has finished.
				Application.LoadLevel("SceneTutorial");
				empiezaJuego = true;
				cargandoEscena = true;
			}
			else {
				empiezaJuego = false;
				cargandoEscena = false;
			}

			anguloInicialCamara = 0f;
			distanciaInicialCamara = 2f;

			zoomMovido = false;
			anguloMovido = false;

			idTextBox19Mostrado = false;

			//Inicialización del textBox
			idTextBox_ant = -1000;
			// Source pixel size of the box image, used only to keep its aspect ratio when scaled.
			witdhOrig_textBox = 1559;
			heightOrig_textBox = 192;
			// The box takes half the screen width and keeps the 1559:192 ratio in integer math. At
			// 1920 px wide that is 960 px wide and 192*960/1559 = 118 px high.
			widthTextBox = (int)(((float)Screen.width)*0.5f);
			heightTextBox = ((int)heightOrig_textBox*widthTextBox)/witdhOrig_textBox;
			// Start fully hidden above the top edge.
			posY_textBox = -heightTextBox;

			manager.gameDataRef.IdEscenaActual = 3;

			//Activamos solo la cámara del player1 y desactivamos las otras
			manager.gameDataRef.controlDeCamaras.switchCamera(1);
			// Player 1's camera looks at a point one unit above the character, starts 2 units away
			// at angle 0, and may zoom and rotate freely. The zoom and rotate hints in ShowIt
			// measure against these starting values.
			manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.up;
			manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().setDistancia(distanciaInicialCamara);//2f
			manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().setTargetAngle(anguloInicialCamara);//0f
			manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
			manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;

			//Inicializamos cursor
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

			//Inicializamos sonido ambiente
			manager.gameObject.GetComponent<ControlSonidoBackGround> ().dondeEstamos = situacionJuego.None;

			//Inicializamos los elementos de la interfaz gráfica
			ElementosGUI.inicializarGUI (managerRef);

			// Player 1 is the one selected character: its base model and selection are on, players
			// 2 and 3 are off, and playerSeleccionado and the tutorial's playerActivo both record
			// 1. Multiple selection is switched off as well.
			manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
			manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

			manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(true);
			manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);
			manager.gameDataRef.playerSeleccionado = 1;

			manager.gameDataRef.seleccionMultipleHabilitada = false;

			manager.gameObject.GetComponent<GameDataTutorial>().playerActivo = 1;

			// Per-state flags and timers start cleared; primeraVez lets StateUpdate's setup run
			// once after loading.
			primeraVez = true;
			player1Visto = false;
			player2Visto = false;
			player3Visto = false;

			controlTiempo = 0f;
			controlTiempoExtra = 0f;

			// -1 means no slot pressed.
			idSlotPulsado = -1;
			boton0Pulsado = false;

			subirInclinacion = false;
			bajarInclinacion = false;

			// The null check comes first because trayectoria may not exist yet. An active
			// parabolic arc is removed so the tutorial starts without one.
			if (manager.gameDataRef.mouseController.trayectoria != null && manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()) {
				manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
			}

			Metodos.desactivarOpcionesConTirosParabolicos (manager);

		}

		// Here is where we will update the state
		public void StateUpdate () {
			// One-time setup after the requested level has finished loading. It places the three
			// characters at spawn points and enables their movement and controls. It also sets up
			// abilities and cameras, registers enemies and indexes the tutorial arrows. primeraVez
			// is cleared at the end so this runs once.
			if (empiezaJuego && (!Application.isLoadingLevel) && primeraVez) {
				// tipoModalidadTutorial must be 0 to 3. Each value chooses, per character, the
				// normal spawn or the Final spawn. Any other value leaves the spawn objects null,
				// and the position copy below then fails with a null reference.
				GameObject spawnPlayer1Script=null, spawnPlayer2Script=null, spawnPlayer3Script=null;
				if(manager.gameObject.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 0){
					spawnPlayer1Script = GameObject.Find("SpawnPlayer1");
					spawnPlayer2Script = GameObject.Find("SpawnPlayer2");
					spawnPlayer3Script = GameObject.Find("SpawnPlayer3");
				}
				else if(manager.gameObject.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 1){
					spawnPlayer1Script = GameObject.Find("SpawnPlayer1");
					spawnPlayer2Script = GameObject.Find("SpawnFinalPlayer2");
					spawnPlayer3Script = GameObject.Find("SpawnFinalPlayer3");
				}
				else if(manager.gameObject.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 2){
					spawnPlayer1Script = GameObject.Find("SpawnFinalPlayer1");
					spawnPlayer2Script = GameObject.Find("SpawnPlayer2");
					spawnPlayer3Script = GameObject.Find("SpawnFinalPlayer3");
				}
				else if(manager.gameObject.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 3){
					spawnPlayer1Script = GameObject.Find("SpawnFinalPlayer1");
					spawnPlayer2Script = GameObject.Find("SpawnFinalPlayer2");
					spawnPlayer3Script = GameObject.Find("SpawnPlayer3");
				}
				
				// The ControlTravelling points under TravellingTipo3 are gathered only in mode 0,
				// where all three characters use normal spawns.
				if(manager.gameObject.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 0){
					manager.gameObject.GetComponent<GameDataTutorial>().tablaTravellingTipo3 = GameObject.Find("TravellingTipo3").GetComponentsInChildren<ControlTravelling>();
				}
				
				// Positions and rotations are copied while the NavMeshAgents are still off; the
				// agents are enabled just below, so they start from the spawn points.
				manager.gameDataRef.player1.transform.position = spawnPlayer1Script.transform.position;
				manager.gameDataRef.player2.transform.position = spawnPlayer2Script.transform.position;
				manager.gameDataRef.player3.transform.position = spawnPlayer3Script.transform.position;
				manager.gameDataRef.player1.transform.localEulerAngles = spawnPlayer1Script.transform.localEulerAngles;
				manager.gameDataRef.player2.transform.localEulerAngles = spawnPlayer2Script.transform.localEulerAngles;
				manager.gameDataRef.player3.transform.localEulerAngles = spawnPlayer3Script.transform.localEulerAngles;

				// Movement, character control and mouse control are switched on only after
				// placement. The game-over branch switches the same components off again.
				manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
				manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
				manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;

				manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = true;
				manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = true;
				manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = true;

				manager.GetComponent<ControlMouse>().enabled = true;
				
				// Abilities and the three character cameras (gameCameras 1 to 3) get their
				// tutorial values.
				Metodos.InicializarHabilidadesPlayer1Tutorial(manager.gameDataRef.player1);
				Metodos.InicializarHabilidadesPlayer2Tutorial(manager.gameDataRef.player2);
				Metodos.InicializarHabilidadesPlayer3Tutorial(manager.gameDataRef.player3);
				
				//Inicialización de la cámara del player1
				Metodos.InicializarCamaraPlayer1Tutorial (manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>() );
				
				//Inicialización de la cámara del player2
				Metodos.InicializarCamaraPlayer2Tutorial(manager.gameDataRef.controlDeCamaras.gameCameras [2].GetComponent<DefaultCam1>());
				
				//Inicialización de la cámara del player3
				Metodos.InicializarCamaraPlayer3Tutorial(manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1>());
				
				// Every object tagged Enemy in the loaded scene is added to the shared enemy list,
				// which ShowIt scans to light the alarm buttons.
				GameObject[] enemigos = GameObject.FindGameObjectsWithTag ("Enemy");
				for(int i=0; i<enemigos.Length; i++){
					manager.gameDataRef.addEnemigo(enemigos[i]);
				}

				// The arrows under FlechasSasha are stored at the index given by their own
				// idFlecha, not in child order, so ShowIt can ask for a specific arrow such as 1
				// or 11. Each id must be unique and lie in 0 to count-1, or the write is out of
				// range or overwrites another arrow.
				ControlFlechaTutorial[] tFlechasHijasYGuias = GameObject.Find("FlechasSasha").GetComponentsInChildren<ControlFlechaTutorial>();
				manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1 = new GameObject[tFlechasHijasYGuias.Length];
				for(int i=0; i<tFlechasHijasYGuias.Length; i++){
					manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[tFlechasHijasYGuias[i].GetComponent<ControlFlechaTutorial>().idFlecha] = tFlechasHijasYGuias[i].gameObject;
				}

				// The arrow tables for players 2 and 3 are built only in mode 0; other modes leave
				// those tables as they were.
				if(manager.gameObject.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 0){
					ControlFlechaTutorial[] tFlechasHijasYGuiasPlayer2 = GameObject.Find("FlechasVykos").GetComponentsInChildren<ControlFlechaTutorial>();
					manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer2 = new GameObject[tFlechasHijasYGuiasPlayer2.Length];
					for(int i=0; i<tFlechasHijasYGuiasPlayer2.Length; i++){
						manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer2[tFlechasHijasYGuiasPlayer2[i].GetComponent<ControlFlechaTutorial>().idFlecha] = tFlechasHijasYGuiasPlayer2[i].gameObject;
					}

					ControlFlechaTutorial[] tFlechasHijasYGuiasPlayer3 = GameObject.Find("FlechasG4R").GetComponentsInChildren<ControlFlechaTutorial>();
					manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer3 = new GameObject[tFlechasHijasYGuiasPlayer3.Length];
					for(int i=0; i<tFlechasHijasYGuiasPlayer3.Length; i++){
						manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer3[tFlechasHijasYGuiasPlayer3[i].GetComponent<ControlFlechaTutorial>().idFlecha] = tFlechasHijasYGuiasPlayer3[i].gameObject;
					}
				}

				// Passes the shared game data to Metodos once the scene objects are in place.
				Metodos.setGameData(manager.gameDataRef);
				
				// Background sound moves from None, set in the constructor, to the tutorial
				// setting only when play can start.
				manager.gameObject.GetComponent<ControlSonidoBackGround> ().dondeEstamos = situacionJuego.LevelTutorial;
				
				primeraVez = false;
			}
			
			//Para saber si el jugador ha perdido la partida
			if (manager.gameDataRef.getGameOver()) {
				//En caso de haber perdido, dependiendo de lo que quede de escena de tutorial se reproducirá un comentario de los personajes comentando la misión a realizar para volver a la zona
				Metodos.controlFinalPartida (manager);

				//Esperamos 1.5 segundos antes de mostrar la pantalla de Game Over
				if(controlTiempo > 1.5f){
					// After more than 1.5 s of game over, player input and movement are turned off
					// before the switch, so nothing keeps moving during TravellingGameOver. At 60
					// fps this takes about 90 updates of counting.
					manager.GetComponent<ControlMouse>().enabled = false;
					manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
					manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
					manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;

					manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
					manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

					manager.SwitchState (new TravellingGameOver(manager));
				}
				else{
					// Counts only while game over holds, and is not reset here, since the state
					// switches away once it passes 1.5 s.
					controlTiempo += Time.deltaTime;
				}
			}
			
			// Camera tilt: backDistance changes by Time.deltaTime, one unit per second, and is
			// clamped. For example, from 1.5 it reaches the 2 limit after half a second of
			// lowering.
			if(subirInclinacion || bajarInclinacion){
				if(subirInclinacion){
					manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().backDistance -= Time.deltaTime;
					if(manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().backDistance < -2f){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().backDistance = -2f;
					}
				}
				if(bajarInclinacion){
					manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().backDistance += Time.deltaTime;
					if(manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().backDistance > 2f){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().backDistance = 2f;
					}
				}
			}
		}
		
		// The show function will handle our rendering for this state
		public void ShowIt () {	
			//Para el cursor de carga de pantalla
			if (cargandoEscena) {
				// GUI.DrawTexture and GUI.Button only work during Unity's OnGUI, so ShowIt must
				// run from there. During loading it shows the loading cursor and splash and
				// returns early, so no HUD or input handling happens.
				Cursor.SetCursor (manager.gameDataRef.imgCurLoading, Vector2.zero, CursorMode.Auto);
				if(Application.isLoadingLevel){
					// While Unity is still loading, the splash covers the screen and nothing else
					// is drawn.
					GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1);
					return;
				}
				else{
					// Time.deltaTime is added on each call after loading ends, so the extra 4 s
					// wait is measured in summed frame times.
					controlTiempoExtra += Time.deltaTime;
					if(controlTiempoExtra < 4f){
						GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1);
						return;
					}
					else{
						// Clearing the flag lets the HUD draw from this call on.
						cargandoEscena = false;
					}
				}
			}
			else {
				// Outside loading, the normal cursor is set again on each call.
				Cursor.SetCursor (manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
			}

			// idIconoInformacion picks the instruction box: -2 is the zoom hint, -1 the rotate
			// hint, 0 and up index tImagesTextBoxPlayer1, and -100 means no box. The branch
			// follows player 1's current island, and most islands show their box only while a
			// given tutorial arrow is visible.
			int idIconoInformacion = -100;
			// Island 1 teaches in order: zoom first, then rotate, then the box for arrow 1. The
			// latches turn each step into a one-time check.
			if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 1){
				float angulo, anguloPositivo, anguloNegativo;
				if(!zoomMovido){
					// Zoom counts as done only once the distance differs from the start by 3 or
					// more; from the start of 2 it must reach 5.
					if(Mathf.Abs(manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().getDistancia() - distanciaInicialCamara) <3f ){//3f es margen de error para no la cámara no detecte que no se ha movido
						idIconoInformacion = -2;
					}
					else{
						zoomMovido = true;
					}
				}
				else if(!anguloMovido){
					// Rotation counts as done when the target angle leaves the band of 100 degrees
					// either side of the start, with the bounds wrapped into 0 to 360. From 0,
					// anguloPositivo is 100 and anguloNegativo is -100+360 = 260. Angles below 100
					// or above 260 keep the hint, while 180, for example, sets anguloMovido.
					angulo = manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().getTargetAngle();
					anguloPositivo = anguloInicialCamara + 100f;
					if(anguloPositivo > 360f){
						anguloPositivo -= 360f;
					}
					anguloNegativo = anguloInicialCamara - 100f;
					if(anguloNegativo < 0f){
						anguloNegativo += 360f;
					}
					if(angulo < anguloPositivo || angulo > anguloNegativo){
						idIconoInformacion = -1;
					}
					else{
						anguloMovido = true;
					}
				}
				else if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[1].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 0;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 2){
				// Islands 2 to 9 follow one pattern: island n shows box n-1, mostly while its
				// arrow is visible. Island 7 has no arrow check.
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[3].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 1;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 3){
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[4].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 2;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 4){
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[5].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 3;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 5){
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[6].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 4;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 6){
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[7].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 5;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 7){//Se mostrará automáticamente al microsegundo
				idIconoInformacion = 6;
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 8){
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[8].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 7;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 9){
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[9].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 8;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 11){
				// Island 11 shows box 10 with arrow 10, and island 12 shows box 11 with arrow 0.
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[10].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 10;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 12){
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[0].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 11;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 13){
				// Island 13 needs both arrows 11 and 12 visible for box 12.
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[11].GetComponent<ControlFlechaTutorial>().estaFlechaVisible() && 
				   manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[12].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 12;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 14){
				// On island 14 the box depends on whether player 1 is hidden and how many of
				// arrows 11 and 12 remain. Hidden with at least one arrow shows 13. Not hidden,
				// both arrows show 14, one shows 15 and none shows 16.
				if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getEscondido()){
					if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[11].GetComponent<ControlFlechaTutorial>().estaFlechaVisible() || 
					   manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[12].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
						idIconoInformacion = 13;
					}
				}
				else if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[11].GetComponent<ControlFlechaTutorial>().estaFlechaVisible() && 
				   manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[12].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 14;
				}
				else if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[11].GetComponent<ControlFlechaTutorial>().estaFlechaVisible() || 
				   manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[12].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 15;
				}
				else{
					idIconoInformacion = 16;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 15){
				// Island 15 uses arrow 18 for box 17.
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[18].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 17;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 16){
				// On island 16, box 18 comes first while arrow 13 is visible. After that, box 19
				// shows while cheese or gas bombs are at 0 and the latch below is unset. Then
				// boxes 20 and 21 follow arrows 14 and 15.
				if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[13].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					idIconoInformacion = 18;
				}
				else{
					// Holding at least one cheese and one gas bomb sets the latch for good, so box
					// 19 is not shown again even if a count later drops back to 0.
					if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos() != 0 && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas() != 0){
						idTextBox19Mostrado = true;
					}
					if((manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos() == 0 || manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas() == 0) && !idTextBox19Mostrado){
						idIconoInformacion = 19;
					}
					else if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[14].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
						idIconoInformacion = 20;
					}
					else if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[15].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
						idIconoInformacion = 21;
					}
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 17){
				if(!manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[15].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){//Si ha llegado a la flecha del enemigo inmóvil, esperamos a que la flecha de este enemigo se destruya
					idIconoInformacion = 22;
				}
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 18){
					// Island 18 shows box 24 with no condition, and island 19 shows box 25 while
					// arrow 17 is visible.
					idIconoInformacion = 24;
			}
			else if(manager.gameObject.GetComponent<GameDataTutorial>().islaActualPlayer1 == 19){
					if(manager.gameObject.GetComponent<GameDataTutorial>().tFlechasPlayer1[17].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
						idIconoInformacion = 25;
					}
			}
			
			//Parte correspondiente a componer el textBox, el cual tendrá lo especificado en las instrucciones
			posY_textBox += 1;
			if(posY_textBox > 0){
				posY_textBox = 0;
			}
			// Only -2, -1 and ids of 0 or more yield a texture; -100 leaves it null and nothing is
			// drawn.
			Texture2D imgTextBox = null;
			if(idIconoInformacion == -2){
				imgTextBox = manager.gameObject.GetComponent<GameDataTutorial>().imgTextBoxZoomPlayer1;
			}
			else if(idIconoInformacion == -1){
				imgTextBox = manager.gameObject.GetComponent<GameDataTutorial>().imgTextBoxRotarPlayer1;
			}
			else if(idIconoInformacion != -100){
				// Box ids are used directly as indices, so tImagesTextBoxPlayer1 needs an entry
				// for every id chosen above, up to 25.
				imgTextBox = manager.gameObject.GetComponent<GameDataTutorial>().tImagesTextBoxPlayer1[idIconoInformacion];
			}
			if(imgTextBox != null){
				GUI.DrawTexture(new Rect(Screen.width - widthTextBox, posY_textBox, widthTextBox,heightTextBox), imgTextBox);//Mostramos el textBox en la parte superior derecha de la pantalla
			}
			// When the chosen id differs from the previous call's, the offset goes back to fully
			// hidden so the new box slides in again. idTextBox_ant then records the id for the
			// next comparison.
			if(idIconoInformacion != idTextBox_ant){
				posY_textBox = -heightTextBox;
			}
			idTextBox_ant = idIconoInformacion;
			
			// The seen flags are rebuilt from scratch on each call. Every enemy whose
			// NPCController is enabled reports which player (1 to 3) it sees, and any other value
			// sets no flag.
			player1Visto = false;
			player2Visto = false;
			player3Visto = false;
			for(int i=0; i<manager.gameDataRef.listaEnemigos.Count; i++){
				// listaEnemigos entries are cast back to GameObject before use.
				GameObject enemigo = manager.gameDataRef.listaEnemigos[i] as GameObject;
				if(enemigo.GetComponent<NPCController>().enabled){
					if(enemigo.GetComponent<NPCController>().playerVisto() == 1){
						player1Visto = true;
					}
					else if(enemigo.GetComponent<NPCController>().playerVisto() == 2){
						player2Visto = true;
					}
					else if(enemigo.GetComponent<NPCController>().playerVisto() == 3){
						player3Visto = true;
					}
				}
			}
			
			manager.gameDataRef.rectSwitchPlayer1.activo = true;
			// Player 1's button uses the Select images and players 2 and 3 use NOSelect images,
			// matching the selection set in the constructor. Each button switches to its Alarm
			// image while an enemy sees that character.
			if(player1Visto){
				manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1SelectAlarm;
			}
			else{
				manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1SelectNOAlarm;
			}
			// The shortcut keys 1, 2 and 3 are read through Metodos.getKeyPress and combined with
			// the button clicks.
			pressKey =  Metodos.getKeyPress(KeyCode.Alpha1);
			if (GUI.Button (manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey) {
			}
			
			manager.gameDataRef.rectSwitchPlayer2.activo = true;
			if(player2Visto){
				manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectAlarm;
			}
			else{
				manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectNOAlarm;
			}
			pressKey =  Metodos.getKeyPress(KeyCode.Alpha2);
			if(GUI.Button (manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2) || pressKey){
				if(!manager.gameDataRef.getGameOver()){
				}
			}
			
			manager.gameDataRef.rectSwitchPlayer3.activo = true;
			if(player3Visto){
				manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectAlarm;
			}
			else{
				manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectNOAlarm;
			}
			pressKey =  Metodos.getKeyPress(KeyCode.Alpha3);
			if(GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3) || pressKey){
				if(!manager.gameDataRef.getGameOver()){
				}
			}
			
			//Controlamos las barras de energía de los tres personajes
			int energiaPlayer1 = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
			int energiaPlayer2 = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
			int energiaPlayer3 = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
			
			
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y,
			                         energiaPlayer1*manager.gameDataRef.posMiniBarraEnergiaPlayer1.width/((float)100), manager.gameDataRef.posMiniBarraEnergiaPlayer1.height),
			                manager.gameDataRef.imgEnergyMiniBarPlayer1);
			
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y,
			                         energiaPlayer2*manager.gameDataRef.posMiniBarraEnergiaPlayer2.width/((float)100), manager.gameDataRef.posMiniBarraEnergiaPlayer2.height),
			                manager.gameDataRef.imgEnergyMiniBarPlayer2);
			
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y,
			                         energiaPlayer3*manager.gameDataRef.posMiniBarraEnergiaPlayer3.width/((float)100), manager.gameDataRef.posMiniBarraEnergiaPlayer3.height),
			                manager.gameDataRef.imgEnergyMiniBarPlayer3);
			
				// While player 1 is hidden, the item panel is not drawn, items are deselected and
				// the slot press is cleared, so no item can be picked from hiding.
				if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getEscondido()){
					manager.gameDataRef.player1.GetComponent<StatePlayer>().deseleccionarItems(); //Este método dos existe porque si metes conejo en armario y sacas un conejo
					//en vez de aparecer el conejo desaparece dejando su hueco en el slot ya que hacer break de esa parte está en producción
					idSlotPulsado = -1;
					boton0Pulsado = false;
				}
				else{
					// Otherwise the item panel is drawn: the base image, a button that resets
					// player 1's camera, the energy bar and up to three item slots.
					GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);
					
					manager.gameDataRef.rectItemBasePlayer.activo = true;
					manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = manager.gameDataRef.imgItemBasePlayer1;
					// The panel button puts player 1's camera back to distance 6 with backDistance
					// 1.2.
					if (GUI.Button (manager.gameDataRef.rectItemBasePlayer.rect, string.Empty, manager.gameDataRef.customButtonRestaurarDistanciaCamara)) {
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().setDistancia(6f);
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().backDistance = 1.2f;
					}
					
					// The same 0 to 100 energy scaling as the mini bar, but the width is divided
					// first: (width/100)*energy.
					GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y, energiaPlayer1*(manager.gameDataRef.rectItemBaseBarEnergy.rect.width/((float)100)),
					                         manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer1);
					
					// Cleared here so only a press made during this call is handled below.
					idSlotPulsado = -1;
					boton0Pulsado = false;
					// A slot gets a button only when it holds an item; empty (None) slots are
					// skipped and cannot be pressed.
					if(manager.gameDataRef.tSlotsP1[0] != tipoItem.None){
						manager.gameDataRef.rectItem0.activo = true;
						
						establecerImagenSlot(0, manager.gameDataRef.customButtonItem0, manager.gameDataRef.rectItem0.rect);
						// Q, W and E are keyboard shortcuts for slots 0, 1 and 2. If several fire
						// in one call, the highest slot wins because each one overwrites
						// idSlotPulsado.
						pressKey =  Metodos.getKeyPress(KeyCode.Q);
						if (GUI.Button (manager.gameDataRef.rectItem0.rect, string.Empty, manager.gameDataRef.customButtonItem0) || pressKey) {
							if(!manager.gameDataRef.getGameOver()){
								idSlotPulsado = 0;
								// GetMouseButtonUp(0) is true only on the frame the left button is
								// released, so a key press leaves this false. Presses during game
								// over are ignored.
								boton0Pulsado = Input.GetMouseButtonUp(0);
							}
						}
					}
					
					
					if(manager.gameDataRef.tSlotsP1[1] != tipoItem.None){
						manager.gameDataRef.rectItem1.activo = true;
						
						establecerImagenSlot(1, manager.gameDataRef.customButtonItem1, manager.gameDataRef.rectItem1.rect);
						pressKey =  Metodos.getKeyPress(KeyCode.W);
						if (GUI.Button (manager.gameDataRef.rectItem1.rect, string.Empty, manager.gameDataRef.customButtonItem1) || pressKey) {
							if(!manager.gameDataRef.getGameOver()){
								idSlotPulsado = 1;
								boton0Pulsado = Input.GetMouseButtonUp(0);
							}
						}			
					}
					
					
					if(manager.gameDataRef.tSlotsP1[2] != tipoItem.None){	
						manager.gameDataRef.rectItem2.activo = true;
						
						establecerImagenSlot(2, manager.gameDataRef.customButtonItem2, manager.gameDataRef.rectItem2.rect);
						pressKey =  Metodos.getKeyPress(KeyCode.E);
						if (GUI.Button (manager.gameDataRef.rectItem2.rect, string.Empty, manager.gameDataRef.customButtonItem2) || pressKey) {
							if(!manager.gameDataRef.getGameOver()){
								idSlotPulsado = 2;
								boton0Pulsado = Input.GetMouseButtonUp(0);
							}
						}			
					}
				}
			
			// A pressed slot is handled in two parts. The first toggles the item's selection under
			// rules for its type. The second applies the camera and effect setup if the item ended
			// up selected.
			if(idSlotPulsado != -1){
				// Fly: if already selected, a second press deselects it only while player 1 is
				// levitating on a valid levitation path, and that levitation is released first. If
				// not selected, it is selected unless flying energy is 0 or less.
				if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly){
					if(manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado)){
						if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta()){
							manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
							
							manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado); //Seleccionar el item en concreto, desmarcando los otros seleccionados.
							
							
						}
					}
					else{
						if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaFly() <= 0f){//Si el personaje no tiene energía de volar, que el item no quede seleccionado
							//No le cambia el estado
						}
						else{
							manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado); //Seleccionar el item en concreto, desmarcando los otros seleccionados.
						}
					}
				}
				else if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CarpetBomb){
					if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta()){
						manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}
					if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada()){
						//Si se pulsa el botón izquierdo del ratón, se detona el CarpetBomb
						if(boton0Pulsado){
							manager.gameDataRef.player1.GetComponent<ControlPersonaje>().detonarCarpetBomb();
						}
						
						//Sea cual sea la pulsación del usuario, el icono del item se quitará del slot y el cubo detonador desaparecerá sin explotar los cubos del CarpetBomb
						manager.gameDataRef.player1.GetComponent<StatePlayer>().deseleccionarItem(idSlotPulsado);
					}
					else if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumCarpetBombs() > 0){
						manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado); //Seleccionar el item en concreto, desmarcando los otros seleccionados.
					}
				}
				else{
					// Other items release a valid levitation first, then toggle unless a condition
					// below blocks them.
					if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
					{
						manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}
					
					// The whole OR chain is negated, so the item toggles only when every listed
					// condition is false. As a result, a bottle never toggles here.
					if (!((manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && !manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta() ) || //Si está levitando y no selecciona una ruta correcta, no se cambia el estado del item ya que estaría en el aire suspendido
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Bottle) || //Si el item seleccionado en el slot actual es una botella de agua no se cambia su estado
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.BombGas && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas()<= 0) || //Si el item seleccionado en el slot actual es BombGas, solo se le cambiará el estado si el personaje sigue teniendo disponible este item
						
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cheese && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos()<= 0) || //Si el item seleccionado en el slot actual es Queso, solo se le cambiará el estado si el personaje sigue teniendo disponible este item 
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun1 && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0)  || //Si el item seleccionado en el slot actual es pistola 1, solo se le cambiará el estado si el personaje sigue teniendo disponible este item 
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun2 && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun2() <= 0) ||  //Si el item seleccionado en el slot actual es pistola 2, solo se le cambiará el estado si el personaje sigue teniendo disponible este item 
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Invisible && !manager.gameDataRef.player1.GetComponent<StatePlayer>().getDisfrazDisponible()) || //Si el item seleccionado en el slot actual es invisible, solo se le cambiará el estado si el player es capaz de usar este item
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hipnosis && manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis()<=0f) ||  //Si el item seleccionado en el slot actual es HIPNOSIS, solo se le cambiará el estado si el player es capaz de usar este item 
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hamelin && manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHamelin()<=0f) ||  //Si el item seleccionado en el slot actual es FLAUTA, solo se le cambiará el estado si el player es capaz de usar este item 
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.FastRun && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaSuperRun()<=0f) ||  //Si el item seleccionado en el slot actual es FastRun, solo se le cambiará el estado si el player es capaz de usar este item
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CampoCurativo && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaCampoCurativo()<=0f) ||  //Si el item seleccionado en el slot actual es CampoCurativo, solo se le cambiará el estado si el player es capaz de usar este item 
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Teletransported && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaTeletransportacion()<=0f) ||  //Si el item seleccionado en el slot actual es TeleTransported, solo se le cambiará el estado si el player es capaz de usar este item 
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Jump && manager.gameDataRef.player1.GetComponent<StatePlayer>().getDistanciaSalto() <= 1f) ||	//Si el item seleccionado en el slot actual es Salto, solo se le cambiará el estado si el player es capaz de usar este item
						(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Piedra && !manager.gameDataRef.player1.GetComponent<StatePlayer>().getPiedraEncimaPlayer() || (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cepo && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroCepo()<= 0 ))))	//Si el item es Piedra y no hay piedra encima del personaje o el item es cepo y no hay cepo, no se cambia su estado
					{						
						manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado); //Seleccionar el item en concreto, desmarcando los otros seleccionados.
					}
				}
				
				// This part runs only if the slot ended up selected. Hypnosis, Hamelin and
				// invisibility are switched off first, and the branch for the item type turns back
				// on only the effect it needs, so at most one of those three is left on.
				if(manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado)){
					manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(false);
					manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(false);
					manager.gameDataRef.player1.GetComponent<ControlPersonaje>().hacerInvisible(false);
					
					// Teleport, Key, Bottle, CampoCurativo, FastRun and CarpetBomb leave the
					// camera free to zoom and rotate and remove any parabolic aiming arc.
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Teletransported){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){//Destruir trayectoria parabólica si se usa el item de teletransporte
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					// Gun1 and Gun2 also stop player 1's NavMeshAgent, if it is enabled, so the
					// character halts where it is.
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun1){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled){
							manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
						}
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.FastRun){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					// Invisible also removes the levitation path before turning invisibility on.
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Invisible){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
						if(manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva()){
							manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().destruirEfectoTrayectoria();
						}

						manager.gameDataRef.player1.GetComponent<ControlPersonaje>().hacerInvisible(true);
					}
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Key){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Bottle){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CampoCurativo){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun2){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled){
							manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
						}
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					// Hypnosis turns its field back on after the shared reset above switched it
					// off.
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hipnosis){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
						manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(true);
					}
					// Cheese, BombGas and Piedra lock zoom but allow rotation, stop the agent, and
					// create the parabolic arc if none is active. Jump does the same but also
					// locks rotation.
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cheese){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled){
							manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){//Instanciar trayectoria parabólica si se usa el item de queso
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}

					}
					
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Jump){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = false;
						if(manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled){
							manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){//Instanciar trayectoria parabólica si se usa el item de salto
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hamelin){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
						
						// Hamelin resets its follower count to 0 before the effect starts.
						manager.gameDataRef.player1.GetComponent<StatePlayer>().setNumSeguidoresHamelin(0);
						manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(true);
					}
					
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.BombGas){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled){
							manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){//Instanciar trayectoria parabólica si se usa el item de BombGas
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}

					// Cepo stops the agent and clears the arc but keeps the camera free.
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cepo){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled){
							manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
						}

						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){//Destruir trayectoria parabólica si se usa el item de cepo
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					// Fly locks zoom and clears the parabolic arc. If no levitation path exists
					// yet, it creates one and calls flotarEnElAire with a height 4 units above
					// player 1's current y.
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){//Destruir trayectoria parabólica si se usa el item de salto para que no se solapen ambos items
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
						
						if(!manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva()){
							manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().instanciarEfectoTrayectoria();

							manager.gameDataRef.player1.GetComponent<ControlPersonaje>().flotarEnElAire(0, manager.gameDataRef.player1.transform.position.y + 4f, Vector3.zero);
						}
					}
					
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Piedra){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled){
							manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CarpetBomb){
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
				}
				
			}
			else{
				// With no press on this call, the selected slot is checked. When none is selected
				// (-1), the camera is freed, the arc is removed, and invisibility, hypnosis and
				// Hamelin are switched off on each such call.
				int slotActivo = manager.gameDataRef.player1.GetComponent<StatePlayer>().slotSeleccionado();
				
				if(slotActivo == -1){
					manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowZooming = true;
					manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1>().allowRotation = true;
					if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
						manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
					}
					manager.gameDataRef.player1.GetComponent<ControlPersonaje>().hacerInvisible(false);
					manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(false);
					manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(false);
				}
				
			}
			
			//Mostrar el botón para ir al menú principal a través del pause o a través del botón respectivo
			ElementosGUI.mostrarBotonMenuPrincipal (manager, this);
		}
		
		/// <summary>
		/// Sets the slot button's background for player 1's item in slot idSlot, and for items with
		/// a gauge draws that gauge beside posicionSlot. Counted items pick an image by count, so
		/// each count must stay within its array. Resource items use a Deshabilitada image when
		/// empty and not selected. Other items use tImgItemsSelected or tImgItemsUnselected at the
		/// index Metodos.conver returns. ShowIt calls it before each slot's GUI.Button, so the
		/// button draws with the new image.
		/// </summary>
		private void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot){
			if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Bottle){
				int numBotellas = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBotellas();
				// The bottle image depends only on the count, not on selection; for example, 2
				// bottles use imgItemBottles[2].
				customButton.normal.background = manager.gameDataRef.imgItemBottles[numBotellas];
			}
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Key){
				// The key card shows active or inactive depending on whether player 1 has the key.
				if(manager.gameDataRef.player1.GetComponent<StatePlayer>().getKey()){
					customButton.normal.background = manager.gameDataRef.imgItemKeyCardActivo;
				}
				else{
					customButton.normal.background = manager.gameDataRef.imgItemKeyCardDesactivado;
				}
			}
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.BombGas){
				int numBombGas = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas();
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					// Gas bombs, cheese and traps pick from Selected or Unselected arrays indexed
					// by the remaining count, so a count of 0 needs its own entry at index 0.
					customButton.normal.background = manager.gameDataRef.imgItemBombGasUnselected[numBombGas];
				}
				else{
					customButton.normal.background = manager.gameDataRef.imgItemBombGasSelected[numBombGas];
				}
				
			}
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Cheese){
				int numQueso = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos();
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					customButton.normal.background = manager.gameDataRef.imgItemQuesoUnselected[numQueso];
				}
				else{
					customButton.normal.background = manager.gameDataRef.imgItemQuesoSelected[numQueso];
				}
			}
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Cepo){
				int numCepos = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroCepo();
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					customButton.normal.background = manager.gameDataRef.imgItemCepoUnselected[numCepos];
				}
				else{
					customButton.normal.background = manager.gameDataRef.imgItemCepoSelected[numCepos];
				}
			}
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Invisible){
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					// Invisible shows the disabled image only when it is not selected and the
					// disguise is unavailable.
					if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().getDisfrazDisponible()){
						customButton.normal.background = manager.gameDataRef.imgItemInvisibleDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Gun1){
				int munition1 = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun1();
				
				// The gauge is a strip 6 px high just above the slot, inset 2 px on each side.
				// Background, fill and frame are drawn in that order, so the frame sits on top.
				// Ammunition scales against 100; for example, 50 rounds on a 64 px slot fill 30 of
				// 60 px.
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarSlotBackground);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, (munition1*(posicionSlot.width-4))/((float)100), 6), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					if(munition1 <= 0){
						customButton.normal.background = manager.gameDataRef.imgItemGun1Deshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Gun2){
				int munition2 = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun2();
				
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarSlotBackground);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, (munition2*(posicionSlot.width-4))/((float)100), 6), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					if(munition2 <= 0){
						customButton.normal.background = manager.gameDataRef.imgItemGun2Deshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Hipnosis){
				float timeHipnosis = manager.gameDataRef.player1.GetComponent<StatePlayer> ().getTiempoDisponibleHipnosis ();
				
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarSlotBackground);
				// Hypnosis time fills against 15; for example, 7.5 left on a 64 px slot fills
				// 7.5*60/15 = 30 px.
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, (timeHipnosis*(posicionSlot.width-4))/((float)15), 6), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					if(timeHipnosis <= 0f){
						customButton.normal.background = manager.gameDataRef.imgItemHipnosisDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Hamelin){
				float timeHamelin = manager.gameDataRef.player1.GetComponent<StatePlayer> ().getTiempoDisponibleHamelin ();
				
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarSlotBackground);
				// Hamelin time fills against 30, so 15 left gives half the strip.
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, (timeHamelin*(posicionSlot.width-4))/((float)30), 6), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					if(timeHamelin <= 0f){
						customButton.normal.background = manager.gameDataRef.imgItemHamelinDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.FastRun){
				float energiaSuperRun = manager.gameDataRef.player1.GetComponent<StatePlayer> ().getEnergiaSuperRun ();
				
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarSlotBackground);
				// Super-run energy, like healing-field and teleport energy below, scales against
				// 100.
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, (energiaSuperRun*(posicionSlot.width-4))/((float)100), 6), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					if(energiaSuperRun <= 0f){
						customButton.normal.background = manager.gameDataRef.imgItemFastRunDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}

			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.CampoCurativo){
				float energiaCampoCurativo = manager.gameDataRef.player1.GetComponent<StatePlayer> ().getEnergiaCampoCurativo ();
				
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarSlotBackground);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, (energiaCampoCurativo*(posicionSlot.width-4))/((float)100), 6), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					if(energiaCampoCurativo <= 0f){
						customButton.normal.background = manager.gameDataRef.imgItemCampoCurativoDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}

			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Teletransported){
				float energiaTeletransportado = manager.gameDataRef.player1.GetComponent<StatePlayer> ().getEnergiaTeletransportacion ();
				
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarSlotBackground);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, (energiaTeletransportado*(posicionSlot.width-4))/((float)100), 6), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+2, posicionSlot.y-6, posicionSlot.width-4, 6), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					if(energiaTeletransportado <= 0f){
						customButton.normal.background = manager.gameDataRef.imgItemTeletransporteDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Fly){
				float energiaFly = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaFly();
				
				// Fly's gauge is a vertical strip 6 px wide at the slot's right edge, not above
				// it.
				GUI.DrawTexture(new Rect(posicionSlot.x+posicionSlot.width, posicionSlot.y, 6, posicionSlot.height), manager.gameDataRef.imgBarSlotBackground);
				GUI.DrawTexture(new Rect(posicionSlot.x+posicionSlot.width ,posicionSlot.y, 6, (energiaFly*(posicionSlot.width-4))/((float)100)), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+posicionSlot.width, posicionSlot.y, 6, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					if(energiaFly <= 0f){
						customButton.normal.background = manager.gameDataRef.imgItemFlyDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Jump){
				float distanciaSalto = manager.gameDataRef.player1.GetComponent<StatePlayer>().getDistanciaSalto();
				// Jump's bar grows upward from the slot's bottom. inc is the jump distance over
				// 200 times the slot height, and pos moves the bar down so it ends at the bottom.
				// For example, distance 100 on a 60 px slot gives inc 30 and pos 30.
				float inc = (distanciaSalto*posicionSlot.height)/((float)200);
				float pos = posicionSlot.height - inc;
				
				GUI.DrawTexture(new Rect(posicionSlot.x+posicionSlot.width ,posicionSlot.y + pos, 10, inc), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(posicionSlot.x+posicionSlot.width, posicionSlot.y, 10, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot);
				
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					// A jump distance of 1 or less counts as unusable, matching the toggle rule in
					// ShowIt.
					if(distanciaSalto <= 1f){
						customButton.normal.background = manager.gameDataRef.imgItemSaltoDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Piedra){
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					// Piedra looks enabled only while a stone is above the player.
					if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().getPiedraEncimaPlayer()){
						customButton.normal.background = manager.gameDataRef.imgItemPiedraDeshabilitada;
					}
					else{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
			
			else if(manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.CarpetBomb){
				// CarpetBomb shows the detonator image while a detonation is prepared, whatever
				// the selection. Otherwise the count-indexed images apply.
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada()){
					int numCarpetBomb = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumCarpetBombs();
				
					if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
						customButton.normal.background = manager.gameDataRef.imgItemCarpetBombUnselected[numCarpetBomb];
					}
					else{
						customButton.normal.background = manager.gameDataRef.imgItemCarpetBombSelected[numCarpetBomb];
					}
				}
				else{
					customButton.normal.background = manager.gameDataRef.imgItemCarpetBombDetonador;
				}
			}

			else{
				// Any other item uses its plain selected or unselected image.
				if(!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot)){
					customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
				else{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
				}
			}
		}
		
	}
}
