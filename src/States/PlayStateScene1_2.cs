/*
 * Runs play in Scene1 while player2 is the controlled character and camera index 2 follows it. The
 * constructor loads Scene1 when another level is loaded, configures camera 2, the cursor, the GUI
 * and the selection flags, and clears any leftover throw trajectory. StateUpdate places the three
 * characters at their spawn objects once a fresh load finishes, then watches for game over. ShowIt
 * draws the splash, switch buttons, energy bars and four item slots, and turns clicks or keys into
 * state switches or item changes. Shared data lives in manager.gameDataRef, and leaving the state
 * means handing a new state object to manager.SwitchState.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Mouse;
using Assets.Code.Otros;
using Assets.Code.Enemigos;
using Assets.Code.Enemigos.IA;

namespace Assets.Code.States
{
    /// <summary>
    /// StateUpdate carries the per-frame logic, ShowIt the immediate-mode GUI, and the constructor
    /// applies the entry effects. The class keeps only timing, loading and slot-press flags of its
    /// own. Everything else is read and written through manager.gameDataRef, so other states see
    /// its changes to cameras, selection and items.
    /// </summary>
    public class PlayStateScene1_2 : IStateBase
    {
        // referencia al StateManager
        private StateManager manager;

        // Variables:
        private GameObject player;
        private bool mostrarMapa2D;
        /// <summary>
        /// Seconds counted by StateUpdate after getGameOver turns true; once past 1.5 the state
        /// disables input and characters and switches to TravellingGameOver. Each instance starts
        /// it at 0, so the delay begins again for any new instance of this state.
        /// </summary>
        private float controlTiempo;

        /// <summary>
        /// Seconds the loading splash stays up after Application.isLoadingLevel turns false. ShowIt
        /// adds Time.deltaTime on each of its calls and stops drawing the splash once the total
        /// reaches 4.
        /// </summary>
        private float controlTiempoExtra;
        /// <summary>
        /// True only when the constructor had to call Application.LoadLevel. Together with
        /// primeraVez it gates the spawn and enemy setup in StateUpdate. Entering this state while
        /// Scene1 is already loaded therefore leaves characters where they are and registers no
        /// enemies.
        /// </summary>
        private bool empiezaJuego;
        /// <summary>
        /// Makes the fresh-level setup in StateUpdate run once per instance; it is cleared only
        /// after that setup finishes.
        /// </summary>
        private bool primeraVez;
        /// <summary>
        /// While true, ShowIt draws only the full-screen splash and returns early; ShowIt clears it
        /// after the post-load hold.
        /// </summary>
        private bool cargandoEscena;

        /// <summary>
        /// Alarm flags for the three switch buttons. ShowIt clears them on every call and then sets
        /// one for each character that any enemy's NPCController reports as seen.
        /// </summary>
        private bool player1Visto;
        private bool player2Visto;
        private bool player3Visto;

        // variables para el control de los items del jugador 2
        private int idSlotPulsado;
        /// <summary>
        /// Together with idSlotPulsado, holds the result of the slot buttons for the current ShowIt
        /// pass: -1 and false mean nothing was pressed. Both are reset before the slots are drawn
        /// and when player2 is hidden, so a press is handled only in the pass that reported it.
        /// </summary>
        private bool boton0Pulsado;

        // variables para el runSuper del personaje:
        private bool subirInclinacion;
        /// <summary>
        /// When either flag is true, StateUpdate moves camera 2's backDistance by Time.deltaTime on
        /// each update.
        /// </summary>
        private bool bajarInclinacion;

        // variables habilitar las pulsaciones por teclas
        private bool pressKey;

        /// <summary>
        /// Entry effects run here rather than in a separate enter call, so creating an instance
        /// already changes shared data: the level load, camera 2 setup, cursor, GUI reset, model
        /// and selection flags for all three characters, and trajectory cleanup. The object is
        /// built before SwitchState receives it, so these effects happen before the manager changes
        /// state.
        /// </summary>
        public PlayStateScene1_2(StateManager managerRef)
        {
            // Stored first because every later step goes through manager.gameDataRef.
            manager = managerRef;			
			
			// comprobamos si el nivel está cargado o no:
            if (Application.loadedLevelName != "Scene1")
            {
                // Scene objects such as the spawn points are looked up later, in StateUpdate,
                // which waits until Application.isLoadingLevel reports false.
                Application.LoadLevel("Scene1");
				
                // Both flags mark a fresh load: empiezaJuego queues the one-time setup and
                // cargandoEscena turns on the splash in ShowIt.
                this.empiezaJuego = true;
                cargandoEscena = true;
            }
            else
            {
                // Scene1 is already loaded, so no splash is drawn and the spawn and enemy setup in
                // StateUpdate is skipped.
                this.empiezaJuego = false;
                cargandoEscena = false;
            }

            // controlamos cual es la cámara inicial (y que se vean los personajes desde esta):
            manager.gameDataRef.controlDeCamaras.switchCamera(2);
            // Camera index 2 belongs to player2; switchCamera(2) makes it current, and the same
            // index is used for every camera change in this state. Vector3.up raises the camera's
            // target by one unit.
            manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.up;
			// Distance 6 is also what the restore button in ShowIt sets, along with a backDistance
			// of 1.2.
			manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().setDistancia(6);
			
			// permisos de la cámara según el item seleccionado
			int slotInicial = manager.gameDataRef.player2.GetComponent<StatePlayer>().slotSeleccionado();
			// The code treats -1 as no selected slot, and -1 can't index tSlotsP2. For a selected
			// slot, zoom and rotation permissions come from its item type through Metodos. With no
			// selected slot, the permissions stay as they were until ShowIt's no-press path sets
			// both true.
			if (slotInicial != -1)
			{
				manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = 
					Metodos.allowZooming(manager.gameDataRef.tSlotsP2[slotInicial]);
				manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = 
					Metodos.allowRotation(manager.gameDataRef.tSlotsP2[slotInicial]);
			}
			
            // Resets the cursor to the normal image, with its hotspot at the top-left corner and
            // CursorMode.Auto.
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
			
			// inicializamos los elementos básicos GUI
            ElementosGUI.inicializarGUI(managerRef);

            // Activamos que se vea el Jugador2 en modo base 3D
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

            // The selection flags follow the same pattern as the 3D base model flags above: true
            // for player2 only. playerSeleccionado and the disabled multiple selection below keep
            // GameData consistent with that.
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);

            // seteamos el valor del player seleccionado:
            manager.gameDataRef.playerSeleccionado = 2;
            // deshabilitamos la selección multiple
            manager.gameDataRef.seleccionMultipleHabilitada = false;

            // variables
            primeraVez = true;

            // Starting values only; ShowIt recomputes these three flags from the enemy list on
            // every call.
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;

            // Both timers start at zero for each new instance.
            controlTiempo = 0f;
            controlTiempoExtra = 0f;

            // asignamos variables del jugador 2
            idSlotPulsado = -1;
            // No slot press is pending when the state starts.
            boton0Pulsado = false;

            // variables para el runSuper del personaje:
            subirInclinacion = false;
            // Both tilt flags start off, so StateUpdate leaves backDistance alone until one of
            // them is set.
            bajarInclinacion = false;

            // recogemos otros datos para la inicialización de este estado:
            if (manager.gameDataRef.mouseController.trayectoria != null &&
                manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
            {
                // The mouse controller's trajectory can still be active when this state is built,
                // and the null check comes first because trayectoria may be null. For the Queso,
                // BombaGas and Salto throw types, player1's animation clip is set back to Idle.
                // Any active trajectory is then destroyed, whatever its type.
                if ((manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == tipoTiroParabolico.Queso) ||
                    (manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == tipoTiroParabolico.BombaGas) || 
                    (manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == tipoTiroParabolico.Salto))
                {
                    manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
                }

                manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
            }


            // llamamos al método que desactivará momerntáneamente los Items con Targeting
            // situados en el CenterMenu
            Metodos.desactivarOpcionesConTirosParabolicos(manager);

        } // fin de Constructor PlayStateScene1_2

        /// <summary>
        /// Each call does three things: the one-time setup after a fresh load, the game-over
        /// countdown, and camera adjustments. The camera steps run on every call, including during
        /// the game-over delay.
        /// </summary>
        public void StateUpdate()
        {

                    // inicializamos objetos / variables, cuando se "entra" a este estado
            if (empiezaJuego && !Application.isLoadingLevel && primeraVez)
            {
                // Runs only after a fresh load, only once loading is done, and only once per
                // instance. The scene must contain objects named SpawnPlayer1, SpawnPlayer2 and
                // SpawnPlayer3. Otherwise GameObject.Find returns null and the transform reads
                // below throw, ending the call before primeraVez is cleared, so the setup is
                // attempted again on the next StateUpdate call.
                GameObject spawn1;
                GameObject spawn2;
                GameObject spawn3;
                spawn1 = GameObject.Find("SpawnPlayer1");
                spawn2 = GameObject.Find("SpawnPlayer2");
                spawn3 = GameObject.Find("SpawnPlayer3");

                // Each character takes its spawn object's position and local rotation before its
                // NavMeshAgent is enabled below, so the agent starts from the spawn placement.
                manager.gameDataRef.player1.transform.position = spawn1.transform.position;
                manager.gameDataRef.player2.transform.position = spawn2.transform.position;
                manager.gameDataRef.player3.transform.position = spawn3.transform.position;

                manager.gameDataRef.player1.transform.localEulerAngles = spawn1.transform.localEulerAngles;
                manager.gameDataRef.player2.transform.localEulerAngles = spawn2.transform.localEulerAngles;
                manager.gameDataRef.player3.transform.localEulerAngles = spawn3.transform.localEulerAngles;

                // These agents, the characters' ControlPersonaje and the manager's ControlMouse
                // are the same set the game-over path disables, so a fresh load turns them back
                // on.
                manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;

                manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameObject.GetComponent<ControlMouse>().enabled = true;

                // Level-1 abilities and camera settings are applied per character, and camera
                // index n is paired with player n for n = 1, 2 and 3.
                Metodos.InicializarHabilidadesPlayer1Level1(manager.gameDataRef.player1);
                Metodos.InicializarHabilidadesPlayer2Level1(manager.gameDataRef.player2);
                Metodos.InicializarHabilidadesPlayer3Level1(manager.gameDataRef.player3);

                Metodos.InicializarCamaraPlayer1Level1(manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer2Level1(manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer3Level1(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>());

                // inicializamos obj del nivel:
                manager.gameDataRef.tTravellingFinalLevel1 = GameObject.Find("TravellingFinal")
                    .GetComponentsInChildren<ControlTravelling>();

                // guardamos referencia a los Enemigos:
                GameObject[] tenemies = GameObject.FindGameObjectsWithTag("Enemy");
                // Every object tagged Enemy goes into GameData's enemy list. ShowIt reads that
                // list on every call and expects an NPCController on each entry, so a tagged
                // object without one makes ShowIt throw an exception.
                for (int i = 0; i < tenemies.Length; i++)
                {
                    manager.gameDataRef.addEnemigo(tenemies[i]);
                }

                // establecemos la referencia a GameData en los métodos estáticos necesarios
                Metodos.setGameData(manager.gameDataRef);

                // From here on the whole block is skipped. The enemy list and the GameData
                // reference handed to Metodos persist for later calls.
                primeraVez = false;
            }


            // comprobamos si ha acabado la partida
            if (manager.gameDataRef.getGameOver())
            {
                // controlFinalPartida runs on every update while the game is over, including the
                // updates spent waiting out the delay below.
                Metodos.controlFinalPartida(manager);
				
                // About 1.5 seconds of play continue before input stops. At 60 updates per second
                // Time.deltaTime is about 0.0167, so roughly 90 updates add to controlTiempo
                // before it exceeds 1.5. At that point the state shuts down the mouse, the agents
                // and character control, then switches to TravellingGameOver.
                if (controlTiempo > 1.5f)
                {
                    manager.gameObject.GetComponent<ControlMouse>().enabled = false;
                    manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
    
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;
                    manager.SwitchState(new TravellingGameOver(manager));
                }
                else
                {
                    // controlTiempo grows only while the game is over, and the switch at the limit
                    // replaces this state.
                    controlTiempo += Time.deltaTime;
                }
            }
			
            // ejecutamos dos controladores:
            if (subirInclinacion || bajarInclinacion)
            {
                // Moves backDistance by one unit per second of update time, clamped to the range
                // -2 to 2. Starting from the restore value 1.2, subirInclinacion alone takes 3.2
                // seconds to reach the -2 limit. With both flags true, the subtraction and its
                // clamp run before the addition.
                if (subirInclinacion)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().backDistance -= Time.deltaTime;
                    if (manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().backDistance < -2f)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().backDistance = -2f;
                    }
                }
                if (bajarInclinacion)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().backDistance += Time.deltaTime;
                    if (manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().backDistance > 2f)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().backDistance = 2f;
                    }
                }
            }

            // Called on every update with camera index 2, whatever the game-over state or the tilt
            // flags.
            Metodos.controlCamaraZoomAutomatico(2);
			
        } // fin de StateUpdate


        /// <summary>
        /// Order matters here. The splash check can return before anything else is drawn, and the
        /// alarm flags must be computed before the switch buttons choose their art. Slot presses
        /// are gathered before the item logic consumes them, and the main menu button comes last.
        /// GUI.Button and GUI.DrawTexture are immediate-mode calls, so this method must run during
        /// Unity's GUI event handling.
        /// </summary>
        public void ShowIt()
        {
			// sacamos la carga de escena
			if (cargandoEscena)
			{
				// While Unity is still loading the level, the splash covers the whole screen and
				// no button exists, so no input reaches the rest of ShowIt.
				if (Application.isLoadingLevel)
				{
					// StretchToFill scales loadingStateSplash2 to Screen.width by Screen.height,
					// whatever its aspect ratio.
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
					return;
				}
				else
				{					
					// After loading ends, the splash is held until controlTiempoExtra reaches 4.
					// At that point cargandoEscena is cleared and the rest of ShowIt runs in the
					// same call.
					controlTiempoExtra += Time.deltaTime;
					
					if(controlTiempoExtra < 4f)
					{
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
						return;
					}
					else
						cargandoEscena = false;
				}
			}
			

            // The flags are cleared before the scan so that a character no longer seen loses its
            // alarm art. Each enemy's playerVisto result sets at most one flag, but several
            // enemies can set several flags, and results other than 1, 2 or 3 set none. With an
            // empty enemy list, all three stay false.
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;
            for (int i = 0; i < manager.gameDataRef.listaEnemigos.Count; i++)
            {
                // Entries are cast with as, and each must be a GameObject carrying an
                // NPCController, since GetComponent and playerVisto are called on it directly.
                GameObject obj = manager.gameDataRef.listaEnemigos[i] as GameObject;
                if (obj.GetComponent<NPCController>().playerVisto() == 1)
                {
                    player1Visto = true;
                }
                else if (obj.GetComponent<NPCController>().playerVisto() == 2)
                {
                    player2Visto = true;
                }
                else if (obj.GetComponent<NPCController>().playerVisto() == 3)
                {
                    player3Visto = true;
                }
            }
			
            // botón para cambiar al Jugador 1
            manager.gameDataRef.rectSwitchPlayer1.activo = true;
            if (player1Visto)
            {
                // Player1 isn't the active character here, so its button uses the not-selected
                // art, swapped for the alarm variant when an enemy sees player1.
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
            }
            // pressKey is shared by all buttons and slots and is overwritten before each use, so
            // it holds only the key read for the button being handled.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha1);
            // The button result and the key are combined. The mouse button released then decides
            // the outcome, and a key press takes the left-button path.
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey)
            {
                // During game over the button is still drawn and the key still read, but the press
                // does nothing.
                if (!manager.gameDataRef.getGameOver())
                {
                    // Only Left Mouse Button to go to Player1
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        // A left release or key 1 turns multiple selection off and gives camera 1
                        // the angle of camera 2, so the view carries over. The PlayStateScene1_1
                        // object is then built and handed to SwitchState. playerSeleccionado is
                        // set to 1 only after that, so the new state's constructor runs before
                        // this assignment.
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().setAngle(
							manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().getAngle());
                        manager.SwitchState(new PlayStateScene1_1(manager));
                        manager.gameDataRef.playerSeleccionado = 1;
                    }
                    // A right release on player1's button marks players 1 and 2 in
                    // tPlayerSeleccionado and enters PlayStateScene1_4. Key 1 alone never takes
                    // this branch. The left and right checks are independent, so if both releases
                    // were reported in one call, both switches would run in order.
                    if (Input.GetMouseButtonUp(1))
                    {
                        manager.gameDataRef.tPlayerSeleccionado[1] = true;
                        manager.gameDataRef.tPlayerSeleccionado[2] = true;
                        manager.SwitchState(new PlayStateScene1_4(manager));
                    }
                }
            }
				
			
			
            // En este estado estamos jugando con el Jugador 2
            manager.gameDataRef.rectSwitchPlayer2.activo = true;
            // Player2 is the active character, so its button uses the selected art, with an alarm
            // variant when an enemy sees player2.
            if (player2Visto)
            {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2SelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2SelectNOAlarm;
            }
            // Pressing the active character's own button or key 2 makes no mouse-button check. It
            // calls recolocarPlayer0 and switches to PlayStateScene1_0, changing neither
            // playerSeleccionado nor any camera angle.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha2);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    manager.gameDataRef.mouseController.recolocarPlayer0();
                    // recolocarPlayer0 has already run when PlayStateScene1_0 is constructed.
                    manager.SwitchState(new PlayStateScene1_0(manager));
                }
            }


            // botón para cambiar al Jugador 3
            manager.gameDataRef.rectSwitchPlayer3.activo = true;
            // Player3's button mirrors player1's: not-selected art with an alarm variant, key 3,
            // and game over blocking the press.
            if (player3Visto)
            {
                manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectNOAlarm;
            }
            pressKey = Metodos.getKeyPress(KeyCode.Alpha3);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    // Only Left Mouse Button to go to Player3
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        // A left release or key 3 copies the angle of camera 2 to camera 3 before
                        // entering PlayStateScene1_3. As with player1, playerSeleccionado becomes
                        // 3 after the new state is constructed.
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setAngle(
							manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().getAngle());
                        manager.SwitchState(new PlayStateScene1_3(manager));
                        manager.gameDataRef.playerSeleccionado = 3;
                    }
                    // A right release marks players 3 and 2 and enters PlayStateScene1_4.
                    if (Input.GetMouseButtonUp(1))
                    {
                        manager.gameDataRef.tPlayerSeleccionado[3] = true;
                        manager.gameDataRef.tPlayerSeleccionado[2] = true;
                        manager.SwitchState(new PlayStateScene1_4(manager));
                    }
                }
            }

            // dibujamos las barras de energía de los Player
            int width1;
            int width2;
            int width3;
            // Energy is truncated to an int and read as a share of 100 of each bar's full width.
            // With energy 73.9 and a 120-pixel rectangle, width1 is 73 and the bar is 73 * 120 /
            // 100 = 87.6 pixels wide. width2 is reused for the large bar of the item panel.
            width1 = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();;
            width2 = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
            width3 = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
			
            // Each mini bar keeps its rectangle's x, y and height and scales only the width, so
            // energy 100 fills the rectangle.
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y,
                (width1 * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width) / 100.0f, manager.gameDataRef.posMiniBarraEnergiaPlayer1.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer1, ScaleMode.StretchToFill);

            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y,
                (width2 * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width) / 100.0f, manager.gameDataRef.posMiniBarraEnergiaPlayer2.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer2, ScaleMode.StretchToFill);

            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y,
                (width3 * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width) / 100.0f, manager.gameDataRef.posMiniBarraEnergiaPlayer3.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer3, ScaleMode.StretchToFill);

            // dibujamos los items del jugador 2 si no está escondido
            if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getEscondido())
            {
                // While player2 is hidden, its items are deselected, no slot buttons are drawn and
                // the press state is reset, so the item handling below takes its no-press path.
                manager.gameDataRef.player2.GetComponent<StatePlayer>().deseleccionarItems();
                idSlotPulsado = -1;
                boton0Pulsado = false;
            }
            else
            {
                // Draws the item panel background, then the restore button, which puts camera 2
                // back at distance 6 and backDistance 1.2. This button is not gated by game over.
                GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase, ScaleMode.StretchToFill);
                manager.gameDataRef.rectItemBasePlayer.activo = true;
                manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = manager.gameDataRef.imgItemBasePlayer2;
                if (GUI.Button(manager.gameDataRef.rectItemBasePlayer.rect, string.Empty, manager.gameDataRef.customButtonRestaurarDistanciaCamara))
                {
                    // setDistancia(6) matches the constructor's value, and backDistance is set
                    // directly to 1.2, inside the -2 to 2 range that StateUpdate's tilt steps
                    // keep.
                    manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().setDistancia(6);
                    manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().backDistance = 1.2f;
                }
                // Uses the same scaling against 100 as the mini bars, applied to the panel's
                // energy bar rectangle with player2's energy.
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y,
                    (width2 * manager.gameDataRef.rectItemBaseBarEnergy.rect.width) / 100.0f, manager.gameDataRef.rectItemBaseBarEnergy.rect.height),
                    manager.gameDataRef.imgItemBaseBarEnergyPlayer2, ScaleMode.StretchToFill);

                // seteamos valores básicos:
                idSlotPulsado = -1;
                // Reset on every visible pass, so a slot counts as pressed only in the pass where
                // its button or key reports it.
                boton0Pulsado = false;

                // Item 0
                if (manager.gameDataRef.tSlotsP2[0] != tipoItem.None)
                {
                    // Slots holding tipoItem.None are neither drawn nor clickable. The image is
                    // set before GUI.Button so the button shows the current count, bar and
                    // selection state. If several slots report a press in one pass, each later
                    // slot overwrites idSlotPulsado, so the highest index wins.
                    manager.gameDataRef.rectItem0.activo = true;
                    establecerImagenSlot(0, manager.gameDataRef.customButtonItem0, manager.gameDataRef.rectItem0.rect);                    
                    pressKey = Metodos.getKeyPress(KeyCode.Q);
                    if (GUI.Button(manager.gameDataRef.rectItem0.rect, string.Empty, manager.gameDataRef.customButtonItem0) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            // The slot index is recorded here and acted on only after all four
                            // slots are drawn.
                            idSlotPulsado = 0;
                            // boton0Pulsado records whether the press was a left-button release
                            // or this slot's key. The carpet bomb detonation needs it.
                            boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
                        }
                    }
                }
                // Item 1
                if (manager.gameDataRef.tSlotsP2[1] != tipoItem.None)
                {
                    // Slot 1 uses key W; otherwise it is handled like slot 0.
                    manager.gameDataRef.rectItem1.activo = true;
                    establecerImagenSlot(1, manager.gameDataRef.customButtonItem1, manager.gameDataRef.rectItem1.rect);
                    pressKey = Metodos.getKeyPress(KeyCode.W);
                    if (GUI.Button(manager.gameDataRef.rectItem1.rect, string.Empty, manager.gameDataRef.customButtonItem1) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = 1;
                            boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
                        }
                    }
                }
                // Item2
                if (manager.gameDataRef.tSlotsP2[2] != tipoItem.None)
                {
                    // Slot 2 uses key E.
                    manager.gameDataRef.rectItem2.activo = true;
                    establecerImagenSlot(2, manager.gameDataRef.customButtonItem2, manager.gameDataRef.rectItem2.rect);
                    pressKey = Metodos.getKeyPress(KeyCode.E);
                    if (GUI.Button(manager.gameDataRef.rectItem2.rect, string.Empty, manager.gameDataRef.customButtonItem2) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = 2;
                            boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
                        }
                    }
                }
                // Item3
                if ((manager.gameDataRef.tSlotsP2[3] != tipoItem.None) &&
                    (manager.gameDataRef.tSlotsP2[3] != tipoItem.Key))
                {
                    // Slot 3, on key R, also skips tipoItem.Key, so a key card placed in this slot
                    // is neither drawn nor clickable here, while in slots 0 to 2 it is.
                    manager.gameDataRef.rectItem3.activo = true;
                    establecerImagenSlot(3, manager.gameDataRef.customButtonItem3, manager.gameDataRef.rectItem3.rect);
                    pressKey = Metodos.getKeyPress(KeyCode.R);
                    if (GUI.Button(manager.gameDataRef.rectItem3.rect, string.Empty, manager.gameDataRef.customButtonItem3) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = 3;
                            boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
                        }
                    }
                }
            } // fin de dibujado y y control de los items del player2.

            // A press is handled in one of three ways: Fly, CarpetBomb, or every other item type.
            // Afterwards, only if the pressed slot ended up selected, the matching abilities and
            // camera permissions are applied.
            if (idSlotPulsado != -1)
            {
				
				if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Fly)
				{
					// Pressing a selected Fly slot acts only while player2 levitates along a valid
					// trajectory: levitation is released first, then cambiarEstadoItem is called
					// on the slot. A selected Fly slot pressed while levitating along an invalid
					// trajectory is left as it is.
					if (manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
					{
						if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando() && 
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
						{
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
							manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}
					else
					{
                        if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Fly)
						{
							// An unselected Fly slot changes state only while Fly energy is above
							// 0; at 0 or below, the press is ignored.
							if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaFly() <= 0)
							{
							}
							else
							{
								manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
							}
						}
					}
				}
				else if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CarpetBomb)
				{
					// Any valid levitation is released before the bomb is handled.
					if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando() && 
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
					{
						manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}

					// With the detonator ready, a left release or the slot's key detonates. Any
					// press on a ready slot deselects it, so a press without a left release
					// deselects it without detonating.
					if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
					{
						// boton0Pulsado already includes the key of the slot that was pressed.
						if (boton0Pulsado)
						{
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().detonarCarpetBomb();
						}
						manager.gameDataRef.player2.GetComponent<StatePlayer>().deseleccionarItem(idSlotPulsado);
					}
					else
					{
						// evitamos que lo pueda seleccionar si no tiene disponibles CarpetBombs
						if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumCarpetBombs() > 0)
						{
							// Selection needs at least one CarpetBomb left.
							manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}
				}
				else
				{
					// For every other type, a valid levitation is released first. If player2 still
					// levitates afterwards, the trajectory was invalid, and the condition below
					// ignores the press.
					if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando() && 
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
					{
						manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}
					
					// Presses are ignored for Bottle, and for any item whose resource is spent: no
					// gas bombs, cheeses or ammunition, no Hipnosis or Hamelin time, no FastRun,
					// CampoCurativo or teleport energy, no disguise, no stone above player2, no
					// Cepo, or a jump distance of 1 or less. Most of these match the disabled
					// images chosen in establecerImagenSlot. Key and any other type go straight to
					// cambiarEstadoItem.
					if ((manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando() &&
						!manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta()) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Bottle) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.BombGas &&
						 manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBombGas() <= 0) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cheese &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroQuesos() <= 0) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun1 &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun2 &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun2() <= 0) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Invisible &&
						!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDisfrazDisponible()) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hipnosis &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis() <= 0) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hamelin &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHamelin() <= 0) || 
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.FastRun &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaSuperRun() <= 0) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CampoCurativo &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaCampoCurativo() <= 0) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Teletransported &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Jump &&
						manager.gameDataRef.player2.GetComponent<StatePlayer>().getDistanciaSalto() <= 1) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Piedra &&
						 !manager.gameDataRef.player2.GetComponent<StatePlayer>().getPiedraEncimaPlayer()) ||
						(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cepo  &&
						(manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroCepo() <= 0)))
					{
						
					}
					else
					{
						manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
					}
				}
            
                // Si el item está seleccionado activamos las habilidades que posee sobre el personaje
                if (manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                {
                    // Ante cualquier habilidad desactivamos estos estados (por defecto)
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    // Together with campoHipnosis(false) above, this clears all three effects
                    // before the per-type branches, and only the branch for the item's own type
                    // turns its effect back on. When a press leaves the slot unselected, this
                    // block is skipped. The effects are then cleared in a later pass through the
                    // no-press path, once no slot is selected.
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(false);
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(false);
					
					// comprobamos si el item necesita el teletransporter
					if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Teletransported)
					{
						// Non-throw items allow camera zoom and rotation and remove the mouse
						// controller's trajectory effect; the throw items further down do the
						// opposite.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
	
						// destruimos el efecto información de teletransportación:
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							// The trayectoriaActiva guard means destruirEfectoTrayectoria runs
							// only on an active effect; every non-throw branch below uses the same
							// guard.
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

                    // comprobamos si el item necesita el Gun1
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun1)
                    {
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // Items used in place stop player2's NavMeshAgent. The enabled check comes
                        // first because NavMeshAgent.Stop is valid only on an active agent.
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // destruimos el efecto información de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // comprobamos si el item necesita el RunSuper
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.FastRun)
                    {
						// FastRun leaves the agent moving; unlike the gun items, it does not call
						// Stop.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // destruimos el efecto información de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // comprobamos si el item necesita el Invisible
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Invisible)
                    {
						// Invisible frees the camera and clears both trajectory effects before
						// turning invisibility on.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // destruimos el efecto información de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        
                        // desactivamos el efecto trayectoria de la habilidad Fly (si está activada)
                        // porque comparte la visualizción de estos efectos de performance
                        if (manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
                        {
                            // The Fly levitation trajectory is destroyed too, because invisibility
                            // shares that effect display.
                            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().destruirEfectoTrayectoria();
                        }

                        // activamos por defecto que el personaje está invisible
                        manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(true);
                    }

                    // comprobamos si el item es la Key:
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Key)
                    {
						// The Key, Bottle and CampoCurativo branches only free the camera and
						// remove the trajectory.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // destruimos el efecto información de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }                        
                    }

                    // comprobamos si el item es una Botella
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Bottle)
                    {
						// Bottle keeps this branch, although a press in ShowIt never selects a
						// Bottle slot.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // destruimos el efecto información de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        
                    }

                    // comprobamos si el item es CampoCurativo
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CampoCurativo)
                    {
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // destruimos el efecto información de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        
                    }

                    // comprobamos si el item necesita el Gun2
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun2)
                    {
						// Gun2 repeats Gun1: free camera, stopped agent, no trajectory.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // destruimos el efecto información de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }


                    // comprobamos si el item necesita el campo Hipnosis
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hipnosis)
                    {
						// Hipnosis stops the agent like the guns, then turns the hipnosis field
						// back on after the reset above.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // destruimos el efecto información de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        // seteamos el estado del campo de hipnosis:
                        manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(true);
                    }

                    // comprobamos si el item necesita el Queso
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cheese)
                    {
						// en caso de disparo parabólico, el zoom no estará permitido
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // Cheese is a parabolic throw: zoom is disabled, rotation kept and the
                        // agent stopped. The trajectory effect is created only if none is active,
                        // so repeated presses don't create a second one.
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // activamos el efecto trayectoria si procede:
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    // comprobamos si el item necesita el Jump
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Jump)
                    {	
						// en caso de disparo parabólico, el zoom no estará permitido
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // activamos el efecto trayectoria si procede:
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    // comprobamos si el item necesita el flautista de Hamelin
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hamelin)
                    {
						// Hamelin frees the camera and keeps the agent moving. It resets the
						// follower count to 0 before starting the effect, so each selection starts
						// with no followers.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // destruimos el efecto info de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        // reseteamos el num de personajes seguidores
                        manager.gameDataRef.player2.GetComponent<StatePlayer>().setNumSeguidoresHamelin(0);
                        // seteamos el estado del efecto Hamelin:
                        manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(true);
                    }
                    // comprobamos si el item necesita la BombaGas
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.BombGas)
                    {
						// en caso de disparo parabólico, el zoom no estará permitido
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // BombGas uses the same throw setup as Cheese.
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // activamos el efecto trayectoria si procede:
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    
                    // Cepo stops the agent but keeps zoom and rotation and removes the trajectory.
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cepo)
                    {
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }
                        
                        // destruimos el efecto info de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Fly disables zoom and replaces the mouse trajectory with player2's own
                    // levitation trajectory.
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Fly)
                    {
						// en caso de disparo parabólico, el zoom no estará permitido
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // destruimos el efecto info de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        // activamos el efecto trayectoria si procede:
                        if (!manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
                        {
                            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().instanciarEfectoTrayectoria();
                            // The levitation trajectory is created, and player2 sent to float at
                            // its current height plus 4, only when no levitation trajectory is
                            // active. For example, y = 1.5 gives a target of 5.5. A re-selection
                            // during levitation doesn't lift the character again.
                            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().flotarEnElAire(0, manager.gameDataRef.player2.transform.position.y + 4.0f, Vector3.zero);
                        }
                    }

                    // Piedra uses the same throw setup as Cheese.
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Piedra)
                    {
						// en caso de disparo parabólico, el zoom no estará permitido
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // activamos el efecto trayectoria si procede:
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    // CarpetBomb keeps full camera control, drops the mouse trajectory, and leaves
                    // the agent moving.
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CarpetBomb)
                    {
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
						
                        // destruimos el efecto info de teletransportación:
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                }
            }
            else
            {
				// With no press in this pass, the state follows whichever slot is still selected.
				// With a selected slot nothing changes here, and its effects stay as they were set
				// when it was selected.
				int slot = manager.gameDataRef.player2.GetComponent<StatePlayer>().slotSeleccionado();
				
				if (slot == -1)
				{
					// With no slot selected, this path runs on every pass: zoom and rotation come
					// back, undoing the limits set by throw items, the throw trajectory is
					// removed, and invisibility, hipnosis and Hamelin are switched off.
					manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowZooming = true;
					manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().allowRotation = true;
					
                    // destruimos el efecto trayectoria (porque sería trayectoria para el Queso):
                    if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                    {
                        manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                    }
                    // ni el player2 está invisible
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(false);
                    // ni tampoco se ha activado el campo de hipnosis
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    // ni tampoco está invocada la teleguiado de Hamelin
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(false);
				}
            }

            // Drawn after all other GUI, so in immediate mode it sits above anything overlapping
            // it. It receives this state as well as the manager.
            ElementosGUI.mostrarBotonMenuPrincipal(manager, this);
        } // fun de ShowIt


        /// <summary>
        /// Picks the slot button's background from the item type and player2's state, and draws
        /// extra bars for timed or energy items. Counted items index image arrays by their count,
        /// so each array needs an entry for every count from 0 up to the largest count reached.
        /// Horizontal bars sit in a 6-pixel strip just above the slot, inset 2 pixels on each side,
        /// and are drawn as background, fill and frame in that order.
        /// </summary>
        private void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot)
        {
            // en este método se establece toda la imagen del item que se debe mostrar
            // en cada uno de los 4 slots disponibles del personaje
            if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Bottle)
            {
                int numeroBotellas;
                numeroBotellas = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBotellas();
                // Bottles have one image per bottle count and no selected variant.
                customButton.normal.background = manager.gameDataRef.imgItemBottles[numeroBotellas];
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Key)
            {
                // The key card shows active or disabled art depending on getKey, with no selected
                // variant.
                if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getKey())
                {
                    customButton.normal.background = manager.gameDataRef.imgItemKeyCardActivo;
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemKeyCardDesactivado;
                }

            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.BombGas)
            {
                int numeroBombGas;
                numeroBombGas = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBombGas();
                // Gas bombs choose between the selected and unselected arrays, both indexed by
                // count: with 2 bombs index 2 is used, and with 0 the first entry.
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemBombGasUnselected[numeroBombGas];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemBombGasSelected[numeroBombGas];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Cheese)
            {
                int numeroQuesos;
                numeroQuesos = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroQuesos();
                // Cheese, and Cepo below, follow the gas bomb pattern.
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoUnselected[numeroQuesos];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoSelected[numeroQuesos];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Cepo)
            {
                int numeroCepo;
                numeroCepo = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroCepo();
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoUnselected[numeroCepo];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoSelected[numeroCepo];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Invisible)
            {
                // recuperamos el tiempo restante de gudadía
                float energiaInvisible;
                energiaInvisible = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleDisfraz();
                
                // barra de la energia disponible
                float tamanoBarDisponible;
                float tamanoBarNoDisponible;
                
                // Draws a vertical bar 10 pixels wide beside the slot's right edge, full at a
                // value of 30. With a 60-pixel slot and 15 left, tamanoBarDisponible is 15 * 60 /
                // 30 = 30 and tamanoBarNoDisponible is 30. The fill therefore starts 30 pixels
                // down and grows from the bottom, and the frame is drawn after the fill.
                tamanoBarDisponible = (energiaInvisible * posicionSlot.height) / 30f;
                tamanoBarNoDisponible = posicionSlot.height - tamanoBarDisponible;
                
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + tamanoBarNoDisponible,
                    10, tamanoBarDisponible), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10, posicionSlot.height),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // When unselected, the icon is disabled if no disguise is available or its
                    // time is spent. Metodos.conver maps the item type to its index in the shared
                    // image arrays.
                    if (
                        (!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDisfrazDisponible()) ||
                        (energiaInvisible <= 0))
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemInvisibleDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    // A selected disguise shows its selected image even with no time left.
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Gun1)
            {
                int munition;
                munition = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun1();
                    
                
                // barra de la munition disponible
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f), 
                    manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				
                // Ammunition is scaled against 100. With a 64-pixel slot the inner width is 60, so
                // 50 rounds fill 50 * 60 / 100 = 30 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    (munition * (posicionSlot.width - 4f) / 100f), 6f), 
                    manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // The disabled icon is used only when the slot is unselected and no ammunition
                    // is left.
                    if (munition <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemGun1Deshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Gun2)
            {
                int munition;
                // Gun2 repeats Gun1 with its own ammunition and disabled image.
                munition = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun2();
                     
                // barra de la munition disponible
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
					
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    (munition * (posicionSlot.width - 4f) / 100f), 6f), 
                    manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (munition <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemGun2Deshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Hipnosis)
            {
                // recuperamos el tiempo restante de hipnosis
                float energiaHipnosis;
                energiaHipnosis = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis();
                
                // barra de la energia disponible
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
					
                // The Hipnosis bar is full at 15: with a 60-pixel inner width, 7.5 left gives 30
                // pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    (energiaHipnosis * (posicionSlot.width - 4f) / 15.0f), 6f), 
                    manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaHipnosis <= 0.0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemHipnosisDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    // Like the other timed items, a selected Hipnosis slot keeps its selected
                    // image even with no time left.
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Hamelin)
            {
				// recuperamos el tiempo restante de gudadía
                float energiaHamelin;
                energiaHamelin = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();
                
                // barra de la energia disponible
                float tamanoBarDisponible;
                float tamanoBarNoDisponible;
                
                // Hamelin uses the same vertical bar as Invisible, full at 30, but its icon is
                // disabled only when its time runs out.
                tamanoBarDisponible = (energiaHamelin * posicionSlot.height) / 30f;
                tamanoBarNoDisponible = posicionSlot.height - tamanoBarDisponible;
                
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + tamanoBarNoDisponible,
                    10, tamanoBarDisponible), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10, posicionSlot.height),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaHamelin <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemHamelinDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }	
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.FastRun)
            {
                // recuperamos el tiempo restante
                float energiaFastRun;
                energiaFastRun = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaSuperRun();
                
                
                // barra de la energia disponible
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
					
                // FastRun, CampoCurativo, teleport and Fly energy bars are all scaled against 100.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    (energiaFastRun * (posicionSlot.width - 4f) / 100f), 6f),
                    manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f), 
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Disabled at 0 or below, the same threshold at which ShowIt ignores FastRun
                    // presses.
                    if (energiaFastRun  <= 0.0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemFastRunDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.CampoCurativo)
            {
                // recuperamos el tiempo restante de gudadía
                float energiaCampoCurativo;
                energiaCampoCurativo = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaCampoCurativo();
                
                // barra de la energia disponible
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
					
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    (energiaCampoCurativo * (posicionSlot.width - 4f) / 100f), 6f),
                    manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // CampoCurativo follows FastRun: a bar scaled against 100 and a disabled icon
                    // at 0 or below.
                    if (energiaCampoCurativo <= 0.0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCampoCurativoDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Teletransported)
            {
                // recuperamos el tiempo restante de gudadía
                float energiaTele;
                energiaTele = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaTeletransportacion();
                
                // barra de la energia disponible
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
					
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    (energiaTele * (posicionSlot.width - 4f) / 100f), 6f),
                    manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Teleport energy uses the same disabled rule.
                    if (energiaTele <= 0.0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemTeletransporteDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Fly)
            {
				
                // recuperamos el tiempo restante de gudadía
                float energiaLevitacion;
                // Fly energy uses the same bar scaled against 100 as FastRun.
                energiaLevitacion = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaFly();
                
                // barra de la energia disponible
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
					
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    (energiaLevitacion * (posicionSlot.width - 4f) / 100f), 6f),
                    manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Fly disables its icon at 0 energy, matching the check in ShowIt that an
                    // unselected Fly slot needs energy above 0.
                    if (energiaLevitacion <= 0.0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemFlyDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Jump)
            {
                // recuperamos el tiempo restante de gudadía
                float energiaJump;
                // getDistanciaSalto is a distance rather than a time, and the bar treats 200 as
                // full.
                energiaJump = manager.gameDataRef.player2.GetComponent<StatePlayer>().getDistanciaSalto();
                
                
                // barra de la energia disponible
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
					
                // Jump distance is scaled against 200: a distance of 100 with a 60-pixel inner
                // width fills 30 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    (energiaJump * (posicionSlot.width - 4f) / 200f), 6f),
                    manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
	
                // marco de la barra
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f,
                    posicionSlot.width - 4f, 6f),
                    manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
                // The threshold of 1 matches the check in ShowIt that ignores Jump presses at a
                // distance of 1 or less.
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // no permitimos que dé saltos de 1 metro o menos
                    if (energiaJump <= 1.0f)
                    {	
                        customButton.normal.background = manager.gameDataRef.imgItemSaltoDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Piedra)
            {
				// no dibujamos la barra de información de la piedra, porque
				// tiene un resplandor encima suyo, que indica su estado visible de sí/no
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Without the stone above player2, the unselected icon is disabled.
                    if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().getPiedraEncimaPlayer())
                    {	
                        customButton.normal.background = manager.gameDataRef.imgItemPiedraDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.CarpetBomb)
            {
                // Once the detonation is ready, the detonator image replaces the count-based art
                // whether or not the slot is selected. Before that, the count indexes the selected
                // or unselected array.
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                {
                    int numCarpetBombs;
                    // numCarpetBombs indexes the CarpetBomb image arrays, which need an entry for
                    // each count from 0 upward.
                    numCarpetBombs = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumCarpetBombs();
                    if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombUnselected[numCarpetBombs];
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombSelected[numCarpetBombs];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCarpetBombDetonador;
                }
            }
            else
            {
                // el resto de ítems con sólo imagen
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Any remaining type uses the shared arrays through Metodos.conver, with no
                    // bar and no disabled state.
                    customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }

        } // fin de establecerImagenSlot

    } // fin de Class
} // fin namespace
