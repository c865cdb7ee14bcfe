/*
 * Runs the tutorial stage in which player 3 is the controlled character, as an IStateBase driven
 * by StateManager. The constructor loads the tutorial scene when another scene is active, selects
 * player 3, points camera 3 at it and resets the counters. StateUpdate places all three characters
 * on their spawn points once a load it started has finished, waits out a short delay after game
 * over and tilts camera 3. ShowIt draws either the loading splash or the HUD on each call: a
 * contextual hint box chosen from player 3's island and the visible arrows, switch buttons tinted
 * by enemy sight, energy bars and the item slots. A pressed slot becomes item actions and camera
 * settings on player 3, and establecerImagenSlot picks each slot's texture and charge bar.
 */
using UnityEngine;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Otros;
using Assets.Code.Otros.ControlHolograma;
using Assets.Code.Enemigos.IA;
using Assets.Code.Mouse;
using Assets.Code.Otros.Torreta;
using Assets.Code.Sonido;
using Assets.Code.Tutorial;

//-------------------------------------------------------------
namespace Assets.Code.States {
	/// <summary>
	/// Estado en el que gestiona las acciones del Player 3 en el escenario del TUTORIAL.
	/// </summary>
	public class PlayStateSceneTutorial_3: IStateBase {

		//---------------------------------------------------
		//VARIABLES MIEMBRO:
		//---------------------------------------------------
		//VARIABLES DE MODIFICACION DE ESTADO:-----
		private StateManager manager;
		private GameObject player;
		/// <summary>
		/// Checked before any slot press is accepted; while it is true, pressing an item slot does
		/// nothing.
		/// </summary>
		private bool mostrarMapa2D;
		/// <summary>
		/// Seconds counted only while the game is over; once the count passes 1.5 the state
		/// switches to TravellingGameOver.
		/// </summary>
		private float controlTiempo;
		/// <summary>
		/// Seconds counted by ShowIt after the scene has finished loading; the splash stays up
		/// until this reaches 4.
		/// </summary>
		private float controlTiempoExtra;
		/// <summary>
		/// True only when the constructor had to load the scene. Together with primeraVez it gates
		/// the one-time spawn setup in StateUpdate, so entering this state while the tutorial scene
		/// is already active skips that setup.
		/// </summary>
		private bool empiezaJuego; //variable para indicar que la primera vez que comienza el juego
		/// <summary>
		/// Cleared right after the spawn setup runs, so that setup happens at most once per state
		/// instance.
		/// </summary>
		private bool primeraVez;
		/// <summary>
		/// While true, ShowIt draws only the loading splash and returns early; it goes back to
		/// false after the 4 second wait.
		/// </summary>
		private bool cargandoEscena;
		
		/// <summary>
		/// Rebuilt on every ShowIt call from the enemy list; each flag switches the matching player
		/// button to its alarm image.
		/// </summary>
		private bool player1Visto;
		private bool player2Visto;
		private bool player3Visto;

		/// <summary>
		/// Slot index from 0 to 3 pressed during this ShowIt call, or -1 when none was; the action
		/// block after the slot buttons reads it.
		/// </summary>
		private int idSlotPulsado;
		/// <summary>
		/// Holds Input.GetMouseButtonUp(0) from the moment a slot was pressed. The carpet bomb
		/// branch detonates when it is true and removes the bomb when it is false, so a key press
		/// without a mouse release removes the bomb.
		/// </summary>
		private bool boton0Pulsado;
		
		//para detectar cuando el usuario sube o baja el angulo de inclinacion de la camara:
		private bool subirInclinacion;
		/// <summary>
		/// Read by StateUpdate to lower or raise backDistance of camera 3 at one unit per second.
		/// </summary>
		private bool bajarInclinacion;
		/// <summary>
		/// Scratch value reused by every key shortcut check; it holds only the result of the last
		/// key tested.
		/// </summary>
		private bool pressKey;

		//para detectar si el usuario ha ejecutado el control de zoom y el control de movimiento de la camara en 360 grados:
		private float anguloInicialCamara;
		/// <summary>
		/// Baselines, set in the constructor to 2 and 335, that ShowIt compares against to decide
		/// whether the player has already tried zoom and rotation on camera 3.
		/// </summary>
		private float distanciaInicialCamara;
		/// <summary>
		/// Set to true once the player has changed the camera distance enough. The zoom hint comes
		/// first and the rotate hint second, and neither returns for the rest of this state.
		/// </summary>
		private bool zoomMovido;
		private bool anguloMovido;

		//para mostrar contextualmente una something sobre los controles en la escena del tutorial:
		private int idTextBox_ant;
		/// <summary>
		/// Vertical pixel position of the hint box. It starts at minus the box height, above the
		/// screen, and slides down to 0.
		/// </summary>
		private int posY_textBox;
		/// <summary>
		/// Pixel size of the hint textures, used only to keep their aspect ratio when they are
		/// scaled.
		/// </summary>
		private int witdhOrig_textBox;
		private int heightOrig_textBox;
		/// <summary>
		/// Drawn size of the hint box: half the screen width, with the height scaled by the
		/// texture's ratio.
		/// </summary>
		private int widthTextBox;
		private int heightTextBox;
		
		//Constructor:
		public PlayStateSceneTutorial_3(StateManager managerRef) {
			//asignar la referencia al manager:
			this.manager = managerRef;
			
			//#############################################################################
			//indicar los parametros propios de este nivel antes de empezar la partida:
			if (Application.loadedLevelName != "SceneTutorial") {
				// At this point the scene's spawn points, enemies and arrows do not exist yet.
				// StateUpdate waits for Application.isLoadingLevel to clear before looking them
				// up, and ShowIt shows the splash in the meantime.
				Application.LoadLevel("SceneTutorial");
				this.empiezaJuego = true;
				// cargandoEscena is raised only on this path, so the splash and its 4 second wait
				// appear only when a load was started here; the background sound stays at None
				// until the spawn setup switches it to the tutorial.
				this.cargandoEscena = true; 

				//corregir el tipo de sonido segun el escenario activo:
				this.manager.GetComponent<ControlSonidoBackGround> ().dondeEstamos = situacionJuego.None;
			}
			else {
				// The scene is already active, so there is no splash. The spawn setup in
				// StateUpdate also does not run, because empiezaJuego stays false.
				this.empiezaJuego = false;
				this.cargandoEscena = false; 
				
				//corregir el tipo de sonido segun el escenario activo:
				this.manager.GetComponent<ControlSonidoBackGround> ().dondeEstamos = situacionJuego.LevelTutorial;
			}
			
			// ShowIt compares camera 3 against these two values to tell whether the player has
			// used zoom and rotation.
			this.anguloInicialCamara = 335f;
			this.distanciaInicialCamara = 2f;

			this.zoomMovido = false;
			this.anguloMovido = false;

			// -1000 matches none of the hint ids ShowIt produces (-100, -2, -1 and 0 to 16), so
			// the first call is always treated as a change of hint.
			this.idTextBox_ant = -1000;
			this.witdhOrig_textBox = 1559;
			this.heightOrig_textBox = 192;
			// Sizing example: on a 1920 pixel wide screen widthTextBox is 960, and the height is
			// 192*960/1559 in integer division, which is 118.
			this.widthTextBox = (int)(Screen.width * 0.5f);
			this.heightTextBox = (this.heightOrig_textBox * this.widthTextBox) / this.witdhOrig_textBox;
			this.posY_textBox = -this.heightTextBox; //la textBox comienza fuera de la pantalla y baja lentamente
		
			//informar que el player 3 esta activo:
			this.manager.gameDataRef.IdEscenaActual = 3; //informar que estamos en la nueva escena

			//SWITCHEO DE CAMARAS:
			this.manager.gameDataRef.controlDeCamaras.switchCamera(3);
			// Camera 3 aims one unit above its target and starts at distance 2 and angle 335.
			this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().targetCenterOffset = new Vector3(0f, 1f, 0f);
			this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setDistancia(this.distanciaInicialCamara);
			this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setTargetAngle(this.anguloInicialCamara);
			// When player 3 is not coupled, the camera follows its head object instead of the body
			// transform; ShowIt makes the same choice whenever no item is selected.
			if(!this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado()) {
				this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setTargetCenter(this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().transform);
			}

			//activar el mouse normal:
			Cursor.SetCursor(this.manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

			//Inicializar los elementos de la interfaz grafica:
			Assets.Code.Otros.ElementosGUI.inicializarGUI(managerRef);

			//indicar que el player 3 sera el elegido en la modalidad de juego LINEAL
			this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
			// Only player 3 is marked as selected, both on its base 3D model and as the player;
			// playerSeleccionado and the tutorial's playerActivo are set to 3 to match.
			this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
			this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
			this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(false);
			this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
			this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(true);
			this.manager.gameDataRef.playerSeleccionado = 3;

			// Multiple selection is turned off, so only player 3 takes commands in this state.
			this.manager.gameDataRef.seleccionMultipleHabilitada = false;

			//informar la modalidad de tutorial con la que estamos jugando:
			this.manager.GetComponent<GameDataTutorial>().playerActivo = 3;

			//iniciar control de tiempo para control del estado "GameOver":
			this.primeraVez = true;
			// The game-over wait and the extra splash time both start from zero for each new
			// instance of this state.
			this.player1Visto = false;
			this.player2Visto = false;
			this.player3Visto = false;
			this.controlTiempo = 0f;
			this.controlTiempoExtra = 0f;

			// -1 is the "no slot pressed" value that ShowIt tests.
			this.idSlotPulsado = -1;
			this.boton0Pulsado = false;

			this.subirInclinacion = false;
			this.bajarInclinacion = false;

			//inhabilitar control de mouse con trayectorias en estado Idle:   
			if(manager.gameDataRef.mouseController.trayectoria != null){
				// The trajectory object is checked for null first; any trajectory effect still
				// active from an earlier state is destroyed.
				if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()){
					manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
				}
			}

			//desactivar opciones de sim de tiros parabolicos por lo menos hasta que el player llegue a la isla G.1-R.2
			Metodos.desactivarOpcionesConTirosParabolicos(manager);
		}
		
		//Método que da lógica al juego:
		public void StateUpdate() {
		  // One-time setup after a scene load. It runs on the first StateUpdate in which this
		  // state started the load, the level has finished loading and primeraVez is still true;
		  // primeraVez is then cleared.
		  if(this.empiezaJuego && !Application.isLoadingLevel && this.primeraVez){
				GameObject spawnPlayer1 = null;
				GameObject spawnPlayer2 = null;
				GameObject spawnPlayer3 = null;
				// tipoModalidadTutorial decides which players start on their initial spawn point
				// and which are placed on their final one. Each value from 0 to 3 sets all three
				// spawn objects.
				if(this.manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 0){ //indica que comenzamos en G.0-R.0
					spawnPlayer1 = GameObject.Find("SpawnPlayer1");
					spawnPlayer2 = GameObject.Find("SpawnPlayer2");
					spawnPlayer3 = GameObject.Find("SpawnPlayer3");
				}
				else if(this.manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 1){ //indica que comenzamos en G.8-R.3
					spawnPlayer1 = GameObject.Find("SpawnPlayer1");
					spawnPlayer2 = GameObject.Find("SpawnFinalPlayer2");
					spawnPlayer3 = GameObject.Find("SpawnFinalPlayer3");
				}
				else if(this.manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 2){ //indica que comenzamos en G.1-R.2
					spawnPlayer1 = GameObject.Find("SpawnFinalPlayer1");
					spawnPlayer2 = GameObject.Find("SpawnPlayer2");
					spawnPlayer3 = GameObject.Find("SpawnFinalPlayer3");
				}
				else if(this.manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 3){ //indica que comenzamos en G.9-R.1
					spawnPlayer1 = GameObject.Find("SpawnFinalPlayer1");
					spawnPlayer2 = GameObject.Find("SpawnFinalPlayer2");
					spawnPlayer3 = GameObject.Find("SpawnPlayer3");
				}

				//posicionar los personajes en sus puntos de inicio para que empiezen a jugar:
				this.manager.gameDataRef.player1.transform.position = spawnPlayer1.transform.position;
				// Position and rotation are copied from the spawn objects before the NavMeshAgent
				// and ControlPersonaje components of the three players are switched on below.
				this.manager.gameDataRef.player2.transform.position = spawnPlayer2.transform.position;
				this.manager.gameDataRef.player3.transform.position = spawnPlayer3.transform.position;
				
				this.manager.gameDataRef.player1.transform.localEulerAngles = spawnPlayer1.transform.localEulerAngles;
				this.manager.gameDataRef.player2.transform.localEulerAngles = spawnPlayer2.transform.localEulerAngles;
				this.manager.gameDataRef.player3.transform.localEulerAngles = spawnPlayer3.transform.localEulerAngles;

				//habilitar cada NavMeshAgent despues de posicionar el personaje en su lugar:
				this.manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
				this.manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
				this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;
				
				//hablitar el control personalizado del personaje:
				this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = true;
				this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = true;
				this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = true;

				//habilitar control del mouse en la escena:
				this.manager.GetComponent<ControlMouse>().enabled = true;

				//inicializar las habilidades iniciales de cada player:					
				Metodos.InicializarHabilidadesPlayer1Tutorial(this.manager.gameDataRef.player1);
				// Each player gets its tutorial abilities, and each of cameras 1 to 3 gets its
				// tutorial settings.
				Metodos.InicializarHabilidadesPlayer2Tutorial(this.manager.gameDataRef.player2);
				Metodos.InicializarHabilidadesPlayer3Tutorial(this.manager.gameDataRef.player3);
				Metodos.InicializarCamaraPlayer1Tutorial (this.manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>());
				Metodos.InicializarCamaraPlayer2Tutorial (this.manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>());
				Metodos.InicializarCamaraPlayer3Tutorial (this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>());
				
				//incluir los enemigos dentro de la lista del GameData:						
				GameObject[] listaEnemigosTemp = GameObject.FindGameObjectsWithTag("Enemy");
				// Every object tagged Enemy in the loaded scene is registered in the game data.
				// ShowIt later walks that list to see which player each active enemy has spotted.
				for(int i=0; i<listaEnemigosTemp.Length; i++){
					this.manager.gameDataRef.addEnemigo(listaEnemigosTemp[i] as GameObject);
				}

				//enlazar las flechas:
				ControlFlechaTutorial[] listaFlechasTemp = GameObject.Find("FlechasG4R").GetComponentsInChildren<ControlFlechaTutorial>();
				// The arrow array is sized to the number of ControlFlechaTutorial children under
				// FlechasG4R and filled by each arrow's idFlecha, not by child order, so the ids
				// must run from 0 to count-1; a duplicate id overwrites an entry. ShowIt reads
				// indexes up to 14, which needs at least 15 entries.
				this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3 = new GameObject[listaFlechasTemp.Length];
				for(int i=0; i<listaFlechasTemp.Length; i++){
					this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[listaFlechasTemp[i].GetComponent<ControlFlechaTutorial>().idFlecha] = listaFlechasTemp[i].gameObject;
				}
				
				//definir GAME DATA para usarlo en los metodos auxiliares:
				Metodos.setGameData(manager.gameDataRef);

				//activar la musica de fondo del nivel:
				this.manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.LevelTutorial;

				//controlar que la escena se cargo correctamente 1 vez:
				this.primeraVez = false;
		  }

		  //si el juego llegó al estado "Game Over", cambaimos a estado "Travelling":
			if (manager.gameDataRef.getGameOver())
			{
				//corregir la direccion de camara:
				Metodos.controlFinalPartida(this.manager);

				//dar suficiente tiempo para mostrar cada player hasta que se acabe el juego:
				if(this.controlTiempo > 1.5f){ 
					//deshabilitar los controles al terminar el juego:
					this.manager.GetComponent<ControlMouse>().enabled = false;
					// All three agents and character controls are disabled together with the mouse
					// controller, so no character takes orders once the state leaves for the
					// travelling sequence.
					this.manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
					this.manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
					this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
					this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
					this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
					this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

					// The switch happens on the first update after more than 1.5 seconds of game
					// over. At 60 frames per second, with a delta of about 0.0167, that is roughly
					// the 91st frame.
					manager.SwitchState(new TravellingGameOver(manager));
				}
				else{
					// The count advances only while game over holds, so the delay starts at the
					// moment getGameOver first returns true.
					controlTiempo += Time.deltaTime;
				}
			}

			//controlar si el usuario sube o baja el angulo de inclinacion de la camara:
			if(subirInclinacion || bajarInclinacion){
				// backDistance of camera 3 changes at one unit per second and is clamped to the
				// range from -2 to 2. For example, starting at 1.2 and decreasing for 4 seconds
				// gives -2.8, which the clamp sets to -2.
				if(subirInclinacion){
					this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance -= Time.deltaTime;
					if(this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance < -2f){
						this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance = -2f;
					}
				}
				// If both flags are set in the same frame, the two steps cancel out, apart from
				// any clamping done between them.
				if(bajarInclinacion){
					this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance += Time.deltaTime;
					if(this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance > 2f){
						this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance = 2f;
					}
				}
			}
		}
		
		// Método en el que implementamos la nueva interfaz gráfica de usuario:
		public void ShowIt() {
			// While the scene is loading, the splash covers the whole screen and ShowIt returns
			// early, so no hint, button or item slot is drawn or handled in that call.
			if(cargandoEscena){
				//activar el mouse especial de loading:
				Cursor.SetCursor(this.manager.gameDataRef.imgCurLoading, Vector2.zero, CursorMode.Auto);
					
				//si la escena está siendo cargada, mostrar SIEMPRE el splash:
				if(Application.isLoadingLevel){
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.manager.gameDataRef.loadingStateSplash3, ScaleMode.StretchToFill);
					return;
				}
				else{
					//esperar 4 segundos antes de mostrar la escena en los players:
					controlTiempoExtra += Time.deltaTime;
					// After loading ends, the splash stays for 4 more seconds, counted with
					// Time.deltaTime on each ShowIt call. After that cargandoEscena clears and the
					// rest of this same call draws the HUD.
					if(controlTiempoExtra < 4f){
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), this.manager.gameDataRef.loadingStateSplash3, ScaleMode.StretchToFill);
						return;
					}
					else{
						cargandoEscena = false; 
					}
				}
			}
			else{
				//Pintar la interfaz gráfica! -----------------------
				
				//activar el mouse normal:
				Cursor.SetCursor(this.manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
			}

			//para mostrar la textBox contextualmente:
			int posItemTutorial = -100;
			// posItemTutorial selects the hint: -2 for zoom, -1 for rotate, 0 to 16 for an index
			// into tImagesTextBoxPlayer3, and -100 for none. It comes from islaActualPlayer3 and
			// the visible arrows, checked in the order written, so the first match wins.
			if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 1) { //estamos en la G.0-R.0
				//si rota el player con la camara 3:
				if(!this.zoomMovido){ //si la camara 3 sigue en la distancia inicial, mostrar la something de zoom
					// The zoom hint stays until camera 3's distance differs from the initial 2 by
					// at least 3. A distance of 4.5 keeps it (difference 2.5); a distance of 5
					// clears it for good.
					if(Mathf.Abs(this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().getDistancia() - this.distanciaInicialCamara) < 3f){
						posItemTutorial = -2;
					}
					else{
						this.zoomMovido = true;
					}
				}
				else if(!anguloMovido){
					// Rotation window: with the initial angle 335, anguloLocalTemp1 is 425-360=65
					// and anguloLocalTemp2 is 245. The rotate hint stays while the angle is below
					// 65 or above 245, that is, within 90 degrees of 335. Turning the camera to
					// any angle from 65 to 245 marks the rotation as done.
					float anguloLocalTemp = this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().getTargetAngle();
					float anguloLocalTemp1 = this.anguloInicialCamara + 90f;
					if(anguloLocalTemp1 > 360f){
						anguloLocalTemp1 -= 360f;
					}
					float anguloLocalTemp2 = this.anguloInicialCamara - 90f;
					if(anguloLocalTemp2 < 0f){
						anguloLocalTemp2 += 360f;
					}
					if(anguloLocalTemp < anguloLocalTemp1 || anguloLocalTemp > anguloLocalTemp2){
						posItemTutorial = -1;
					}
					else{
						this.anguloMovido = true;
					}
				}
				else if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[0].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					// Once both camera checks are done, the hint on island 1 depends only on arrow
					// 0 being visible.
					posItemTutorial = 0;
				}
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 2) { //estamos en la G.1-R.1
				//para mostrar la something de dos items al mismo tiempo:
				if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[1].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					// Arrow 1 takes priority over arrow 2 when both are visible.
					posItemTutorial = 1;
				}
				else if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[2].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 2;
				}
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 3) { //estamos en la G.8-R.2
				// Island 3 shows only hint 3, tied to arrow 5; islands 4 and 5 show no hint.
				if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[5].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 3;
				}
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 4) { //estamos en la G.8-R.3
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 5) { //estamos en la G.8-R.4
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 6) { //estamos en la G.8-R.5
				// On island 6, arrow 13 wins. Otherwise the hint depends on missiles: with at
				// least one, arrow 4 gives hint 5, arrow 3 gives hint 6 and neither gives hint 8;
				// with none, the hint is 7.
				if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[13].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 4;
				}
				else if(this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile() > 0){
					if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[4].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
						posItemTutorial = 5;
					}
					else if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[3].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
						posItemTutorial = 6;
					}
					else{
						posItemTutorial = 8;
					}
				}
				else{
					posItemTutorial = 7;
				}
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 70) { //estamos en la G.8-R.6 quesos
				// Islands 70 and 71 always show a hint. When their arrows are hidden they fall
				// back to hint 10 and hint 13 instead of none.
				if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[7].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 9;
				}
				else{
					posItemTutorial = 10;
				}
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 71) { //estamos en la G.8-R.6 cepos
				// On island 71 the order is arrow 10, then arrow 14, then hint 13 as the default.
				if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[10].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 11;
				}
				else if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[14].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 12;
				}
				else{
					posItemTutorial = 13;
				}
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 8) { //estamos en la G.9-R.1
				// Islands 8 and 9 show a hint only while one of their arrows (9 or 11 on island 8,
				// 12 on island 9) is visible; otherwise they show none.
				if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[9].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 14;
				}
				else if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[11].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 15;
				}
			}
			else if (this.manager.GetComponent<GameDataTutorial>().islaActualPlayer3 == 9) { //estamos en la G.9-R.2
				if(this.manager.GetComponent<GameDataTutorial>().tFlechasPlayer3[12].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()){
					posItemTutorial = 16;
				}
			}
			
			// The box drops 2 pixels per ShowIt call and stops at 0. With a height of 118 it is
			// fully on screen after 59 calls.
			posY_textBox += 2; 
			if(this.posY_textBox > 0){
				this.posY_textBox = 0;
			}
			Texture2D imgTempTextBox = null;
			// -2 and -1 use dedicated zoom and rotate textures. Other non-negative values index
			// tImagesTextBoxPlayer3, which therefore needs at least 17 entries to cover hint 16.
			if (posItemTutorial == -2) {
				imgTempTextBox = this.manager.GetComponent<GameDataTutorial>().imgTextBoxZoomPlayer3;
			}
			else if (posItemTutorial == -1) {
				imgTempTextBox = this.manager.GetComponent<GameDataTutorial>().imgTextBoxRotarPlayer3;
			}
			else if (posItemTutorial == -100){
				;//playertemporal no definida, no cargar ninguna textBox
			}
			else{
				imgTempTextBox = this.manager.GetComponent<GameDataTutorial> ().tImagesTextBoxPlayer3 [posItemTutorial];
			}
			// A null texture, as with hint -100, draws nothing, but the slide position still
			// advances.
			if (imgTempTextBox != null) {
				// The box is right-aligned at the top of the screen: x is the screen width minus
				// the box width.
				GUI.DrawTexture (new Rect (Screen.width - this.widthTextBox, this.posY_textBox, this.widthTextBox, this.heightTextBox), imgTempTextBox);
			}

			// When the hint changes, the box jumps back above the screen so the next hint slides
			// in again. The comparison runs after drawing, so a new hint is drawn once at the old
			// position before it restarts.
			if(posItemTutorial != idTextBox_ant){
				this.posY_textBox = -this.heightTextBox; //la textBox comienza fuera de la pantalla y baja lentamente
			}
			this.idTextBox_ant = posItemTutorial;


			//---------LOGICA DE DESARROLLO PARA LAS SOMETHING BOARDS--------
			//player 1:
			this.player1Visto = false;
			// The three flags are rebuilt on every call, so an alarm image shows only while some
			// active enemy currently reports that player.
			this.player2Visto = false;
			this.player3Visto = false;
			for (int i = 0; i < this.manager.gameDataRef.listaEnemigos.Count; i++) {
				// Each list entry is cast to GameObject and must carry an NPCController; enemies
				// whose controller is disabled are skipped. playerVisto returns 1, 2 or 3 for the
				// player it reports.
				GameObject npc = this.manager.gameDataRef.listaEnemigos [i] as GameObject;

				//validar si el enemigo se encuentra activo:
				if (npc.GetComponent<NPCController> ().enabled) {
					if (npc.GetComponent<NPCController> ().playerVisto () == 1) {
						this.player1Visto = true;
					} else if (npc.GetComponent<NPCController> ().playerVisto () == 2) {
						this.player2Visto = true;
					} else if (npc.GetComponent<NPCController> ().playerVisto () == 3) {
						this.player3Visto = true;
					}
				}
			}
			
			//cambiar la imagen del switch player dependiendo de lo visto el player:
			this.manager.gameDataRef.rectSwitchPlayer1.activo = true;
			// Switch buttons: the button background swaps between alarm and no-alarm textures.
			// Players 1 and 2 use their not-selected images and player 3 its selected images.
			if(player1Visto){
				this.manager.gameDataRef.customButton1.normal.background = this.manager.gameDataRef.imgPlayer1NOSelectAlarm;
			}
			else{
				this.manager.gameDataRef.customButton1.normal.background = this.manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
			}

			// The Alpha1 key and a click on the first switch button are tested together, so either
			// one counts as the same press.
			pressKey = Metodos.getKeyPress(KeyCode.Alpha1);
			if (GUI.Button(this.manager.gameDataRef.rectSwitchPlayer1.rect, "", this.manager.gameDataRef.customButton1) || pressKey) {
				if(!this.manager.gameDataRef.getGameOver()){
				}
			}

			//cambiar la imagen del switch player dependiendo de lo visto el player:
			this.manager.gameDataRef.rectSwitchPlayer2.activo = true;
			if(player2Visto){
				this.manager.gameDataRef.customButton2.normal.background = this.manager.gameDataRef.imgPlayer2NOSelectAlarm;
			}
			else{
				this.manager.gameDataRef.customButton2.normal.background = this.manager.gameDataRef.imgPlayer2NOSelectNOAlarm;
			}

			pressKey = Metodos.getKeyPress(KeyCode.Alpha2);
			if (GUI.Button(this.manager.gameDataRef.rectSwitchPlayer2.rect, "", this.manager.gameDataRef.customButton2) || pressKey) {
				if(!this.manager.gameDataRef.getGameOver()){
				}
			}

			//cambiar la imagen del switch player dependiendo de lo visto el player:
			this.manager.gameDataRef.rectSwitchPlayer3.activo = true;
			if(player3Visto){
				this.manager.gameDataRef.customButton3.normal.background = this.manager.gameDataRef.imgPlayer3SelectAlarm;
			}
			else{
				this.manager.gameDataRef.customButton3.normal.background = this.manager.gameDataRef.imgPlayer3SelectNOAlarm;
			}

			pressKey = Metodos.getKeyPress(KeyCode.Alpha3);
			if (GUI.Button(this.manager.gameDataRef.rectSwitchPlayer3.rect, "", this.manager.gameDataRef.customButton3) || pressKey) {
				//no hacer nada ya que estamos ubicados en el player 3
			}

			//barra de energia minimapa:
			int tempEnergiaPlayer1 = (int)this.manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
			// Energies are cast to int, then each mini bar's width is energy*width/100. For
			// example, an energy of 73.9 becomes 73, and a 200 pixel bar draws 146 pixels.
			int tempEnergiaPlayer2 = (int)this.manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
			int tempEnergiaPlayer3 = (int)this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
			GUI.DrawTexture(new Rect(this.manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, this.manager.gameDataRef.posMiniBarraEnergiaPlayer1.y, (tempEnergiaPlayer1 * this.manager.gameDataRef.posMiniBarraEnergiaPlayer1.width) / 100f, this.manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), this.manager.gameDataRef.imgEnergyMiniBarPlayer1, ScaleMode.StretchToFill);
			GUI.DrawTexture(new Rect(this.manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, this.manager.gameDataRef.posMiniBarraEnergiaPlayer2.y, (tempEnergiaPlayer2 * this.manager.gameDataRef.posMiniBarraEnergiaPlayer2.width) / 100f, this.manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), this.manager.gameDataRef.imgEnergyMiniBarPlayer2, ScaleMode.StretchToFill);
			GUI.DrawTexture(new Rect(this.manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, this.manager.gameDataRef.posMiniBarraEnergiaPlayer3.y, (tempEnergiaPlayer3 * this.manager.gameDataRef.posMiniBarraEnergiaPlayer3.width) / 100f, this.manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), this.manager.gameDataRef.imgEnergyMiniBarPlayer3, ScaleMode.StretchToFill);
			
			//identificar el player activo para pintar los items del F5 correctos:
			if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEscondido ()) {
				// While player 3 is hidden, its items are deselected and no item base, energy bar
				// or slot button is drawn, so no slot can be pressed by click or key in this call.
				this.manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();
			}
			else {
				//imagen de la base de los items:
				GUI.DrawTexture (this.manager.gameDataRef.rectItemBase.rect, this.manager.gameDataRef.imgItemBase, ScaleMode.StretchToFill);
				this.manager.gameDataRef.rectItemBase.activo = true;
				
				//imagen del power para restaurar la distancia de camara:
				this.manager.gameDataRef.rectItemBasePlayer.activo = true;
				// The base button's texture is set before GUI.Button reads the style. Clicking it
				// resets camera 3 to distance 6 and backDistance 1.2.
				this.manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = this.manager.gameDataRef.imgItemBasePlayer3; 
				//reestablecer el valor de la distancia de la camara a los valores iniciales:
				if (GUI.Button(this.manager.gameDataRef.rectItemBasePlayer.rect, "", this.manager.gameDataRef.customButtonRestaurarDistanciaCamara)) {
					this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setDistancia(6f);
					this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance = 1.2f;
				}
				


				//barra de energia del player:
				GUI.DrawTexture (new Rect (this.manager.gameDataRef.rectItemBaseBarEnergy.rect.x, this.manager.gameDataRef.rectItemBaseBarEnergy.rect.y, (tempEnergiaPlayer3 * this.manager.gameDataRef.rectItemBaseBarEnergy.rect.width) / 100f, this.manager.gameDataRef.rectItemBaseBarEnergy.rect.height), this.manager.gameDataRef.imgItemBaseBarEnergyPlayer3, ScaleMode.StretchToFill);
				
				//imagenes de items:
				idSlotPulsado = -1;
				// Both values are cleared before the slot buttons are drawn. If several slots
				// report a press in one call, the last one checked wins.
				boton0Pulsado = false;
				// Slots 0 to 2 are drawn only when they hold an item, and respond to the Q, W and
				// E keys as well as to clicks. establecerImagenSlot sets the style texture before
				// GUI.Button draws it.
				if (this.manager.gameDataRef.tSlotsP3 [0] != Assets.Code.Otros.tipoItem.None) 
				{
					this.manager.gameDataRef.rectItem0.activo = true;
					establecerImagenSlot(0, this.manager.gameDataRef.customButtonItem0, this.manager.gameDataRef.rectItem0.rect);
						
					pressKey = Metodos.getKeyPress(KeyCode.Q);
					if (GUI.Button (this.manager.gameDataRef.rectItem0.rect, "", this.manager.gameDataRef.customButtonItem0) || pressKey) 
					{
						if (!mostrarMapa2D && !this.manager.gameDataRef.getGameOver ()) {
							idSlotPulsado = 0;
							// boton0Pulsado is true only if the left mouse button was released in
							// this same event; a Q press leaves it false unless that release
							// happens at the same time.
							boton0Pulsado = Input.GetMouseButtonUp (0);
						}
					}
				}

				if (this.manager.gameDataRef.tSlotsP3 [1] != Assets.Code.Otros.tipoItem.None) 
				{
					this.manager.gameDataRef.rectItem1.activo = true;
					establecerImagenSlot(1, this.manager.gameDataRef.customButtonItem1, this.manager.gameDataRef.rectItem1.rect);
					
					pressKey = Metodos.getKeyPress(KeyCode.W);
					if (GUI.Button (this.manager.gameDataRef.rectItem1.rect, "", this.manager.gameDataRef.customButtonItem1) || pressKey) 
					{
						if (!mostrarMapa2D && !this.manager.gameDataRef.getGameOver ()) {
							idSlotPulsado = 1;
							boton0Pulsado = Input.GetMouseButtonUp (0);
						}
					}
				}
				
				if (this.manager.gameDataRef.tSlotsP3 [2] != Assets.Code.Otros.tipoItem.None) 
				{
					this.manager.gameDataRef.rectItem2.activo = true;
					establecerImagenSlot(2, this.manager.gameDataRef.customButtonItem2, this.manager.gameDataRef.rectItem2.rect);
					
					pressKey = Metodos.getKeyPress(KeyCode.E);
					if (GUI.Button (this.manager.gameDataRef.rectItem2.rect, "", this.manager.gameDataRef.customButtonItem2) || pressKey) 
					{
						if (!mostrarMapa2D && !this.manager.gameDataRef.getGameOver ()) {
							idSlotPulsado = 2;
							boton0Pulsado = Input.GetMouseButtonUp (0);
						}
					}
				}

				// Slot 3 is skipped when it is empty or holds Piedra, and it has no key shortcut,
				// so it responds only to clicks.
				if (this.manager.gameDataRef.tSlotsP3 [3] != Assets.Code.Otros.tipoItem.None && this.manager.gameDataRef.tSlotsP3 [3] != Assets.Code.Otros.tipoItem.Piedra) 
				{
					this.manager.gameDataRef.rectItem3.activo = true;
					establecerImagenSlot(3, this.manager.gameDataRef.customButtonItem3, this.manager.gameDataRef.rectItem3.rect);
					
					if (GUI.Button (this.manager.gameDataRef.rectItem3.rect, "", this.manager.gameDataRef.customButtonItem3)) 
					{
						if (!mostrarMapa2D && !this.manager.gameDataRef.getGameOver ()) {
							idSlotPulsado = 3;
							boton0Pulsado = Input.GetMouseButtonUp (0);
						}
					}
				}
			}
				
			//Segun el boton pulsado realizar la accion oportuna sobre el item oportuno
			if (idSlotPulsado != -1) { //lo apretó:	
				//condiciones añadidas para objetivos especiales en los tutoriales sobe los items de control:
				if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer()) {
					//no hacer nada si el player se encuentra en modo piedra flotando el aire
					return;
				}
				else if (this.manager.gameDataRef.tSlotsP3[idSlotPulsado] == Assets.Code.Otros.tipoItem.Fly) {
					// Fly when already selected: a second press ends the levitation and toggles
					// the item off, but only while levitating on a correct trajectory; otherwise
					// nothing happens.
					if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado)) {
						if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() && this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta()) {
							this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
							this.manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}
					else if (this.manager.gameDataRef.tSlotsP3[idSlotPulsado] == Assets.Code.Otros.tipoItem.Fly && (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaFly() <= 0 || !this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled)) {
						//nada, comprobacion disfrazada de esta condicion if: sino tiene energia y el personaje está volando, no permitir que lenvante vuelo 
						;
					}
					else {
						// Fly when not selected: it is toggled on unless fly energy is 0 or less
						// or the NavMeshAgent is disabled; in those two cases the empty branch
						// above absorbs the press.
						this.manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
					}
				}
				else if (this.manager.gameDataRef.tSlotsP3[idSlotPulsado] == Assets.Code.Otros.tipoItem.CarpetBomb) {
					//dejar de flotar en el aire:
					if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() && this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta()) {
						// Any levitation on a correct trajectory ends before the carpet bomb is
						// handled.
						this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}
					
					// With a detonation prepared, a left mouse release detonates the bomb and any
					// other press, such as a key, removes it; either way the slot is deselected.
					// Without a prepared detonation, the item toggles only while at least one
					// carpet bomb remains.
					if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada()) {
						if (this.boton0Pulsado) {
							this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().detonarCarpetBomb();
						}
						else {
							this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().quitarCarpetBomb();
						}
						this.manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItem(idSlotPulsado);
					}
					else {
						if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumCarpetBombs() > 0) {
							this.manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}
				}
				else {
					//dejar de flotar en el aire:
					if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() && this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta()) {
						// A correct-trajectory levitation is released first. If the character was
						// levitating on an incorrect trajectory, the first term of the next
						// condition blocks the item.
						this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}
					
					// The toggle is refused when levitating off a correct trajectory; when the
					// item is Bottle, AcoplarDesacoplar, Torreta or PunchGround, which act in
					// their own blocks below; or when the item's resource is spent: a count, time
					// or energy of 0 or less, a jump distance of 1 or less, no disguise, or for
					// Piedra no stone on the player. Any other item, including Gun2 and Key, is
					// toggled.
					if (((this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getLevitando () && !this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getTrayectoriaLevitacion ().esTrayectoriaCorrecta ()) || 
					     this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Bottle ||
					     this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.AcoplarDesacoplar || 
					     this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Torreta ||
					     this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.PunchGround ||
					    (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.BombGas && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroBombGas() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Cheese && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroQuesos() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Gun1 && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Invisible && !this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getDisfrazDisponible()) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Hipnosis && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Hamelin && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHamelin() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.FastRun && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaSuperRun() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.CampoCurativo && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaCampoCurativo() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Teletransported && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Jump && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getDistanciaSalto() <= 1f) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Piedra && !this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer()) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Missile && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Holograma && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma() <= 0) ||
						(this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Cepo && this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroCepo() <= 0))){
							//nada: siempre que el player esté flotando debe ser permitido el item que aspiró: en otro caso no puede permitir el item de aspiracion:
							;
					}
					else {
						// Missile: if this toggle left the slot unselected, the aiming animation
						// is played in reverse, starting from Idle.
						this.manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Missile && !this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlotPulsado)) {
							manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacionAnt("Idle");
							manager.gameDataRef.player3.GetComponent<AnimationController>().setFinalAnimacion("AimingInverso");
							manager.gameDataRef.player3.GetComponent<AnimationController> ().setClipAnimacion ("AimingInverso");
						}
					}
				}


				// AcoplarDesacoplar acts on every press. It deselects all items, then calls
				// controlHeadFlying with mode 0 and a height 5 above the player when coupled and
				// the agent is enabled, or with mode 3 when not coupled.
				if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.AcoplarDesacoplar) {
					this.manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();
					if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado()) {
						if (this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled) {
							this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().controlHeadFlying(0, this.manager.gameDataRef.player3.transform.position.y + 5f, Vector3.zero);
						}
					}
					else {
						this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().controlHeadFlying(3, 0, Vector3.zero);
					}
				}

				// A turret is dropped only when none has been created, the head reports a correct
				// position and at least one turret is left. The count is then decreased and the
				// created flag set, so further presses do nothing while that flag stays true.
				if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Torreta &&
				    !this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEstaTorretaCreada() &&
				    this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta() &&
				    this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumTorretas() > 0) {
					this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Torreta>().setPlayerPropietarioTorreta(this.manager.gameDataRef.player3);
					this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Torreta>().dejarCaerTorreta();
					this.manager.gameDataRef.player3.GetComponent<StatePlayer>().decNumTorretas();
					this.manager.gameDataRef.player3.GetComponent<StatePlayer>().setEstaTorretaCreada(true);
				}

				// PunchGround deselects every item and runs the attack at once, without any
				// selection step.
				if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.PunchGround) {
					this.manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();
					//accion directa de expulion de ondas de rotura en el piso:
					this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().ataquePunchGround();
				}
				
				// This block runs only when the pressed slot ended up selected. Hypnosis, Hamelin
				// and invisibility are switched off first; then the branch for the item's type
				// turns its effect back on and sets camera 3 zoom, rotation and the mouse
				// trajectory effect.
				if (this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlotPulsado)) {
						this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(false);//disable el campo de bloqueo de habilidades de los contrarios
						this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(false);//disable el efecto flauta de hamelin.
						this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(false);//disable el efecto invisibilidad
						// These items need no aiming: zoom and rotation are allowed, and any aim
						// trajectory is removed.
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Teletransported || this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.FastRun || this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Key || this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Bottle || this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.CampoCurativo){
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
						}
						// Guns also stop the NavMeshAgent, when it is enabled, so the character
						// halts where it stands before shooting.
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Gun1 || this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Gun2) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled) {
								this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().Stop ();
							}
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
						}
						// Invisibility removes both the mouse trajectory and the levitation
						// trajectory before calling hacerInvisible(true).
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Invisible) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
							if (this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getTrayectoriaLevitacion ().trayectoriaActiva ()) {
								this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getTrayectoriaLevitacion ().destruirEfectoTrayectoria ();
							}
							this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(true);
						}
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Hipnosis) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true; //como el efecto de hipnosis (post processing) solo se aplica al player1, 
																								//se deja su camara para poder rotar hasta desactivarlo: mas comodo para el player.
							this.manager.gameDataRef.controlDeCamaras.gameCameras [1].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
							
							// This is enabled after the general switch-off above, so the hypnosis
							// field is on only while this slot is the selected one.
							this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(true);
						}
						// Cheese, Jump, BombGas and Piedra follow one pattern: zoom is locked, the
						// agent is stopped, and the mouse trajectory effect is created if it is
						// not already active.
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Cheese) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled) {
								this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().Stop ();
							}
							if (!this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria ();
							}
						}
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Jump) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled) {
								this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().Stop ();
							}
							if (!this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria ();
							}
						}
						// The follower count is reset to 0 before the effect starts, so each
						// activation counts its followers from scratch.
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Hamelin) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
							//inicializar el numero de personajes seguidores:
							this.manager.gameDataRef.player3.GetComponent<StatePlayer>().setNumSeguidoresHamelin(0);
							this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(true);
						}
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.BombGas) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled) {
								this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().Stop ();
							}
							if (!this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria ();
							}
						}
						// Cepo stops the agent like the thrown items, but it keeps zoom and
						// removes the aim trajectory instead of creating one.
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Cepo) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled) {
								this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().Stop ();
							}
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
						}
					  
						// Fly locks zoom and removes the mouse trajectory. Only if no levitation
						// trajectory is active does it create one and make the character float 4
						// units above its current height.
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Fly) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
							if (!this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getTrayectoriaLevitacion ().trayectoriaActiva ()) {
								this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getTrayectoriaLevitacion ().instanciarEfectoTrayectoria ();
								this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().flotarEnElAire (0, this.manager.gameDataRef.player3.transform.position.y + 4f, Vector3.zero); 
							}
						}
						if (this.manager.gameDataRef.tSlotsP3[idSlotPulsado] == Assets.Code.Otros.tipoItem.Piedra) {
							//piedra no necesita camara.
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							// After stopping the agent, the pending move-to-destination and
							// approach actions are also cancelled.
							if (this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled) {
								this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().Stop ();
								this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
								this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionAproximacion(false);
							}
							if (!this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria ();
							}
						}
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.CarpetBomb) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
						}
						// With the head in a correct position the hologram is created; otherwise
						// the item is toggled again, which undoes the selection made above.
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Holograma) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getHead ().GetComponent<ControlEstadoHead> ().headEnPosicionCorrecta ()) {
								this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getHead ().GetComponent<Holograma> ().instanciarHolograma ();
							} 
							else {
								this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().cambiarEstadoItem (idSlotPulsado);
							}
						}
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.PunchGround) {
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
						}
						// Missile stops the agent and cancels movement the same way as Piedra,
						// removes the aim trajectory, plays the Aiming clip, configures the sound,
						// and then plays sound 3.
						if (this.manager.gameDataRef.tSlotsP3 [idSlotPulsado] == Assets.Code.Otros.tipoItem.Missile) {
							//camara player3:
							this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
							this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
							if (this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().enabled) {
								this.manager.gameDataRef.player3.GetComponent<NavMeshAgent> ().Stop ();
								this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
								this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionAproximacion(false);
							}
							if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
								this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
							}
							//animacion player:
							this.manager.gameDataRef.player3.GetComponent<AnimationController> ().setClipAnimacion ("Aiming");
							//sonido player:
							this.manager.gameDataRef.player3.GetComponent<ControlSonido> ().configuracionSonido (1.0f, 10.0f, 500.0f);
							this.manager.gameDataRef.player3.GetComponent<ControlSonido> ().ejecutarAudio (3); //sonido de misiles

						}
					}
			}
			else {
				//recuperar el slot seleccionado:
				int idSlot = this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().slotSeleccionado ();
				
				// No slot was pressed and no item is selected; this runs on every such call.
				// Camera 3 goes back to the body with zoom when coupled, or to the head without
				// zoom when not coupled. Any aim trajectory is removed, and invisibility, hypnosis
				// and Hamelin are switched off.
				if (idSlot == -1) { //desdeseleccionar el ultimo item sleccionado que esté activo --dejar preparado el primer-personaje-- tambien para cancelar las animaciones del tutorial.
					if (this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getAcoplado ()) {
						this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowZooming = true;
						this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
						this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().setTargetCenter (this.manager.gameDataRef.player3.transform);
					} 
					else {
						this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
						this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().setTargetCenter (this.manager.gameDataRef.player3.GetComponent<ControlPersonaje> ().getHead ().transform);
					}
					
					if (this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva ()) {
						this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria ();
					}

					this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(false);//disable el efecto invisibilidad
					this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(false);//disable el campo de bloqueo de habilidades de los contrarios
					this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(false);//disable el efecto de flauta magica.
					// The hologram on the head is destroyed only in the not-coupled case.
					if(!this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado()){
						this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().destruirHolograma();
					}
				}
				else {
					// A slot is selected but was not pressed this call: zoom is locked only while
					// a stone is on the player, and otherwise the camera keeps what the selection
					// set.
					if (this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer()) {
						//sin zoom de camara mientras el player tenga una piedra encima:
						this.manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						this.manager.gameDataRef.controlDeCamaras.gameCameras [3].GetComponent<DefaultCam1> ().allowRotation = true;
					}
				}
			}

			//final del game loop:
			ElementosGUI.mostrarBotonMenuPrincipal(this.manager, this);
		}
		
		//metodo auxiliar establecer la imagen al slot del item:
		private void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot){
			// Sets the normal background of customButton for player 3's slot idSlot and, for
			// charged items, draws a small bar beside the slot. Counted items (bottles, gas bombs,
			// cheese, traps, carpet bombs, turrets) index image arrays by the current count, so
			// each array needs one entry more than the largest count, starting at 0. Other items
			// use tImgItemsUnselected or tImgItemsSelected through Metodos.conver, with a disabled
			// image when their resource is spent.
			if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Bottle) {
				int idItemToUse = this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getNumeroBotellas ();
				// With 2 bottles the slot shows imgItemBottles[2]; bottle images do not change
				// with selection.
				customButton.normal.background = this.manager.gameDataRef.imgItemBottles [idItemToUse];
			}
			else if (this.manager.gameDataRef.tSlotsP3[idSlot] == Assets.Code.Otros.tipoItem.Key) {
				// Key shows the active card image only while getKey returns true.
				if (this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getKey ()) {
					customButton.normal.background = this.manager.gameDataRef.imgItemKeyCardActivo;
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.imgItemKeyCardDesactivado;
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.BombGas) {
				int idItemToUse = this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getNumeroBombGas ();
				// Gas bombs, cheese and traps choose between a selected and an unselected array,
				// both indexed by the current count.
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					customButton.normal.background = this.manager.gameDataRef.imgItemBombGasUnselected [idItemToUse];
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.imgItemBombGasSelected [idItemToUse];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Cheese) {
				int idItemToUse = this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getNumeroQuesos ();
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					customButton.normal.background = this.manager.gameDataRef.imgItemQuesoUnselected [idItemToUse];
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.imgItemQuesoSelected [idItemToUse];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Cepo) {
				int idItemToUse = this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getNumeroCepo();
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					customButton.normal.background = this.manager.gameDataRef.imgItemCepoUnselected [idItemToUse];
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.imgItemCepoSelected [idItemToUse];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Invisible) {				
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if(!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getDisfrazDisponible()){
						customButton.normal.background = this.manager.gameDataRef.imgItemInvisibleDeshabilitada;
					}
					else{
						// Invisible unselected: the disabled image shows when no disguise is
						// available; when the item is selected, the selected image shows whatever
						// the disguise state.
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Gun1) {
				int numMunicionGun1 = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun1();

				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// Horizontal bars sit 6 pixels above the slot, inset 2 pixels on each side, drawn
				// as background, then fill, then frame. The fill is value*innerWidth/100; 50
				// rounds with a 64 pixel slot give 50*60/100 = 30 pixels.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (numMunicionGun1 * (posicionSlot.width - 4)) / 100f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					// An unselected gun with 0 or fewer rounds shows the disabled image; a
					// selected gun always shows its selected image, whatever its ammunition.
					if(numMunicionGun1 <= 0){
						customButton.normal.background = this.manager.gameDataRef.imgItemGun1Deshabilitada;
					}
					else{
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Gun2) {
				int numMunicionGun2 = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun2();
				
				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// Gun2 uses the same bar and image rules as Gun1, with its own ammunition count.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (numMunicionGun2 * (posicionSlot.width - 4)) / 100f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if(numMunicionGun2 <= 0){
						customButton.normal.background = this.manager.gameDataRef.imgItemGun2Deshabilitada;
					}
					else{
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Hipnosis) {
				float tiempoTotalHipnosis = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis();
				
				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// Hypnosis time is scaled against 15 instead of 100, so 7.5 seconds left fills
				// half the inner width.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (tiempoTotalHipnosis * (posicionSlot.width - 4)) / 15f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if (tiempoTotalHipnosis <= 0f) {
						customButton.normal.background = this.manager.gameDataRef.imgItemHipnosisDeshabilitada;
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Hamelin) {
				float tiempoTotalHamelin = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();
				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// Hamelin time is scaled against 30; 10 seconds left on a 60 pixel inner width
				// fills 20 pixels.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (tiempoTotalHamelin * (posicionSlot.width - 4)) / 30f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if (tiempoTotalHamelin <= 0f) {
						customButton.normal.background = this.manager.gameDataRef.imgItemHamelinDeshabilitada;
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.FastRun) {
				float energiaRestanteFastRun = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaSuperRun();
				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// FastRun energy is scaled against 100, and the item shows as spent at 0 or less,
				// the same limit used in ShowIt to block the toggle.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (energiaRestanteFastRun * (posicionSlot.width - 4)) / 100f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if (energiaRestanteFastRun <= 0f) {
						customButton.normal.background = this.manager.gameDataRef.imgItemFastRunDeshabilitada;
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.CampoCurativo) {
				float energiaRestanteCampoCurativo = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaCampoCurativo();
				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// CampoCurativo follows the FastRun rule with its own energy.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (energiaRestanteCampoCurativo * (posicionSlot.width - 4)) / 100f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if (energiaRestanteCampoCurativo <= 0f) {
						customButton.normal.background = this.manager.gameDataRef.imgItemCampoCurativoDeshabilitada;
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Teletransported) {
				float energiaRestanteTeletransportacion = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaTeletransportacion();
				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// Teletransported follows the same rule with teleport energy.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (energiaRestanteTeletransportacion * (posicionSlot.width - 4)) / 100f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if (energiaRestanteTeletransportacion <= 0f) {
						customButton.normal.background = this.manager.gameDataRef.imgItemTeletransporteDeshabilitada;
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Fly) {
				float energiaRestanteVuelo = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaFly();
				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// Fly energy uses the same bar, and at 0 or less the unselected slot shows as
				// disabled.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (energiaRestanteVuelo * (posicionSlot.width - 4)) / 100f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if (energiaRestanteVuelo <= 0f) {
						customButton.normal.background = this.manager.gameDataRef.imgItemFlyDeshabilitada;
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Jump) {
				float distanciaRestanteParaSalto = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getDistanciaSalto();
				//dibujar la barra de sitiuación de disparo:
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				// Jump distance is scaled against 200, and the slot counts as spent at 1 or less,
				// the same threshold that blocks the toggle in ShowIt.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (distanciaRestanteParaSalto * (posicionSlot.width - 4)) / 200f, 6), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if (distanciaRestanteParaSalto <= 1f) {
						customButton.normal.background = this.manager.gameDataRef.imgItemSaltoDeshabilitada;
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				}
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Piedra) {
				// Unselected Piedra shows as enabled only while a stone is on the player.
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					if(!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getPiedraEncimaPlayer()){
						customButton.normal.background = this.manager.gameDataRef.imgItemPiedraDeshabilitada;
					}
					else{
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.CarpetBomb) {
				// A prepared detonation replaces the count-indexed images with the detonator
				// image, whatever the selection.
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getDetonacionCarpetBombPreparada ()) {
					int idItemToUse = this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getNumCarpetBombs ();
					if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
						customButton.normal.background = this.manager.gameDataRef.imgItemCarpetBombUnselected [idItemToUse];
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.imgItemCarpetBombSelected [idItemToUse];
					}
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.imgItemCarpetBombDetonador;
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.AcoplarDesacoplar) {
				// Shows the decouple image while coupled and the couple image otherwise.
				if (this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().getAcoplado ()) {
					customButton.normal.background = this.manager.gameDataRef.imgItemDesacoplar;
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.imgItemAcoplar;
				}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Holograma) { //hologram
				float tiempoDisponibleHolograma = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma();
				
				//corregimos el calculo para adaptar la barra de holograma en vertical:
				float posYRest = tiempoDisponibleHolograma * posicionSlot.height / (float)10;
				// The hologram bar is vertical, 10 pixels wide, to the right of the slot, and
				// fills upward against a scale of 10. With 5 left and a 60 pixel slot, posYRest is
				// 30 and the fill starts 30 pixels below the slot top.
				float posicionYrestada = posicionSlot.height - posYRest;
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + (posicionYrestada), 10, posYRest), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10, posicionSlot.height), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				// && binds tighter than ||: the disabled image shows when no hologram exists and
				// the head is out of position, or when no time is left. Otherwise selection
				// decides between the two images.
				if (!this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().estaHologramaInstanciado() && !this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta() || this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma() <= 0f) {
					customButton.normal.background = this.manager.gameDataRef.imgItemHologramaDeshabilitada;
				}
				else if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Torreta) {
				// The turret image is indexed by the remaining count only while no turret is
				// created and the head is in position; otherwise the disabled image shows.
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEstaTorretaCreada() && this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta()) {
					int idItemToUse = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumTorretas();
					customButton.normal.background = this.manager.gameDataRef.imgItemTorretaUnselected[idItemToUse];
				}
				else{
					customButton.normal.background = this.manager.gameDataRef.imgItemTorretaDeshabilitada;
				}

			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.PunchGround) {
					// PunchGround always shows the same image, whatever the selection.
					customButton.normal.background = this.manager.gameDataRef.imgItemPunchGround;
			}
			else if (this.manager.gameDataRef.tSlotsP3 [idSlot] == Assets.Code.Otros.tipoItem.Missile) {
				float missilRestantes = this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile();
				//dibujar la barra de sitiuación de disparo:
				float cantTemp = (missilRestantes * posicionSlot.height) / this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMaximoMunicionMissile();
				// The missile bar is vertical and scaled by remaining over maximum. With 3 of 6
				// and a 60 pixel slot, cantTemp is 30 and the fill is drawn from 30 pixels below
				// the top.
				float hPosRect = posicionSlot.height - cantTemp;
				GUI.DrawTexture (new Rect (posicionSlot.x + posicionSlot.width, posicionSlot.y + (hPosRect), 10, cantTemp), this.manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture (new Rect (posicionSlot.x + posicionSlot.width, posicionSlot.y, 10, posicionSlot.height), this.manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				// The enable test casts the remaining missiles to int, so a fractional count below
				// 1 counts as none and shows the disabled image.
				int missilAlive = (int)this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile();
				if (missilAlive > 0) {
					if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
					else {
						customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
					}
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.imgItemMissileDeshabilitada;
				}
			}
			else {
				// Any other item type switches only between its selected and unselected images.
				if (!this.manager.gameDataRef.player3.GetComponent<StatePlayer> ().itemSeleccionado (idSlot)) {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsUnselected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				} 
				else {
					customButton.normal.background = this.manager.gameDataRef.tImgItemsSelected [Assets.Code.Otros.Metodos.conver (this.manager.gameDataRef.tSlotsP3 [idSlot])];
				}
			}
		}
	}
}
