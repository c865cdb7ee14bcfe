/*
 * Runs the second character's turn of the tutorial level as a state object. The constructor
 * requests the tutorial scene if another scene is loaded, selects character two and frames and
 * unlocks camera two. StateUpdate waits for loading to finish, then once places all three
 * characters on spawn points and registers enemies and guide arrows; it also watches for game over
 * and tilts the camera. ShowIt draws a loading splash first, then a sliding hint box, the
 * character buttons, energy bars and item slots. Slot clicks or Q/W/E/R presses become item
 * toggles plus camera and trajectory setup. The methods share loading flags, timers and the
 * pressed slot, and the hint box reads the arrow table that StateUpdate's setup pass fills.
 */
using UnityEngine;

using Assets.Code.Characters;
using Assets.Code.Mouse;
using Assets.Code.Data;
using Assets.Code.Interfaces;
using Assets.Code.Otros;
using Assets.Code.Sonido;
using Assets.Code.Tutorial;
using Assets.Code.Enemigos.IA;
using Assets.Code.Camaras;

namespace Assets.Code.States
{
    /// <summary>
    /// Clase que representa el estado de la escena del tutorial del juego (para gestionar las acciones del jugador 2)
    /// </summary>
    public class PlayStateSceneTutorial_2 : IStateBase
    {
        #region Miembros_privados
        /// <summary>
        /// Owning state machine. It gives access to the shared game data (gameDataRef) and to
        /// components on the same object, such as GameDataTutorial, ControlMouse and the background
        /// sound control. It also receives the SwitchState call when the game is over.
        /// </summary>
        StateManager manager;

        GameObject player;

        bool mostrarMapa2D; // Si está activado el estad ode pausa se visualiza el mapa

        /// <summary>
        /// Seconds spent with the game over flag set. StateUpdate adds to it only while game over
        /// holds, and switches to TravellingGameOver once it passes 1.5.
        /// </summary>
        float controlTiempo;
        /// <summary>
        /// Starts growing only after Application.isLoadingLevel turns false; ShowIt keeps the
        /// splash on screen until it reaches 4 seconds.
        /// </summary>
        float controlTiempoExtra; // Tiempo extra para mostrar la imagen de splash pantalla de carga al llegar al juego para no ver el cambio al juego

        /// <summary>
        /// True only when the constructor had to request the tutorial scene. It gates the one-time
        /// spawn setup in StateUpdate, so a state built while the scene is already loaded never
        /// runs that setup.
        /// </summary>
        bool empiezaJuego;
        /// <summary>
        /// Cleared at the end of the setup pass, so character placement and enemy and arrow
        /// registration run once per state object.
        /// </summary>
        bool primeraVez;
        /// <summary>
        /// Keeps ShowIt drawing the full-screen loading splash. It is set together with
        /// empiezaJuego and cleared by ShowIt after the extra four seconds.
        /// </summary>
        bool cargandoEscena;

        /// <summary>
        /// Rebuilt on every ShowIt call from the enemy list; each flag picks the alarm or calm
        /// image for that character's switch button.
        /// </summary>
        bool player1Visto;
        bool player2Visto;
        bool player3Visto;
        /// <summary>
        /// Slot index pressed in the current ShowIt call, or -1 when none. It is reset before the
        /// slots are drawn, so a press never carries over to the next call.
        /// </summary>
        int idSlotPulsado;
        /// <summary>
        /// True when the pressed slot came with a left mouse release or its own key; only the
        /// carpet bomb detonation reads it.
        /// </summary>
        bool boton0Pulsado;

        /// <summary>
        /// When either is set, StateUpdate moves camera two's backDistance down (subir) or up
        /// (bajar) by one unit per second, clamped to the range -2 to 2.
        /// </summary>
        bool subirInclinacion;
        bool bajarInclinacion;

        /// <summary>
        /// Result of the latest Metodos.getKeyPress check. It is reused for every button, so it
        /// only holds the value read just before the button being handled.
        /// </summary>
        bool pressKey;

        // Datos camara
        float anguloInicialCamara;
        /// <summary>
        /// Starting orbit distance (2) and, just above, starting angle (240) of camera two. When
        /// islaActualPlayer2 is 1, the first hints compare the live camera values against these to
        /// tell whether the player has zoomed or rotated yet.
        /// </summary>
        float distanciaInicialCamara;
        /// <summary>
        /// Latched once zoom, and then rotation, have moved far enough. They advance the first
        /// hints from zoom, to rotate, to arrow 0, and never go back for this state object.
        /// </summary>
        bool zoomMovido;
        bool anguloMovido;

        /// <summary>
        /// Hint id drawn by the previous ShowIt call. It starts at -1000, a value no hint uses, so
        /// the first call always counts as a change.
        /// </summary>
        int idTextBox_ant;

        /// <summary>
        /// Top edge of the hint box in pixels. It starts at minus the box height (fully above the
        /// screen) and rises by 2 on each ShowIt call until it reaches 0, which slides the box down
        /// into view.
        /// </summary>
        int posY_textBox;

        /// <summary>
        /// Pixel size of the hint images; only the ratio between them is used, to keep the aspect
        /// when the box is scaled.
        /// </summary>
        int witdhOrig_textBox;
        int heightOrig_textBox;

        /// <summary>
        /// On-screen hint box size: half the screen width, with the height scaled by 192/1559. For
        /// a 1920-pixel screen the width is 960 and the height is 192*960/1559 = 118 after integer
        /// division.
        /// </summary>
        int widthTextBox;
        int heightTextBox;
        #endregion

        /// <summary>
        /// Constructor que establece el valor del StateManager y activa la cámara adecuada en el estado de exploración
        /// </summary>
        public PlayStateSceneTutorial_2(StateManager managerRef)
        {
            // The constructor works in a fixed order: scene load request and music, camera two
            // framing and unlocking, cursor and GUI, character selection, then clearing any
            // leftover trajectory and parabolic-shot options.
            manager = managerRef;  
          
            // Antes de empezar el juego se muestra la escena de splash pantalla de carga para que carguen todos los elementos
            if (Application.loadedLevelName != "SceneTutorial")
            {
                // The load is only requested here. StateUpdate waits for
                // Application.isLoadingLevel to be false before placing characters, and ShowIt
                // shows the splash meanwhile. Music stays at None until the setup pass switches it
                // to LevelTutorial.
                Application.LoadLevel("SceneTutorial");
                empiezaJuego = true;
                cargandoEscena = true;

                // Play the background music for the level
                manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.None;
            }
            else
            {
                // Scene already loaded: there is no splash and no spawn pass, so the characters
                // stay where they are and the level music starts at once.
                empiezaJuego = false;
                cargandoEscena = false;

                // Play the background music for the level
                manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.LevelTutorial;
            }


            // Datos camara
            anguloInicialCamara = 240;
            distanciaInicialCamara = 2;
            zoomMovido = false;
            anguloMovido = false;

            idTextBox_ant = -1000;

            witdhOrig_textBox = 1559;
            heightOrig_textBox = 192;

            // Integer math: the product is formed before the division, which keeps precision. For
            // example, a width of 640 gives 192*640/1559 = 78.
            widthTextBox = (int)((Screen.width) * 0.5);
            heightTextBox = heightOrig_textBox * widthTextBox / witdhOrig_textBox;

            // Start the box fully hidden above the top edge, so the first hint slides in.
            posY_textBox = -heightTextBox;

            manager.gameDataRef.IdEscenaActual = 3;

            // Se pone el estado del mundo exterior con la camara por defecto
            manager.gameDataRef.controlDeCamaras.switchCamera((int)CamaraDelJuego.NormalCamera2);

            // Si se ha terminado el juego no hace falta que tenga efecto el travelling de hamelin
            if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 != 16)
            {              
                (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().targetCenterOffset = Vector3.up;
                (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().setDistancia(distanciaInicialCamara);
                (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().setTargetAngle(anguloInicialCamara);

                // Cleared so the Hamelin travelling can run. When islaActualPlayer2 is 16, the
                // flag is set true instead and the offset, distance and angle reset above is
                // skipped.
                manager.GetComponent<GameDataTutorial>().travellingHamelinEjecutado = false;
            }
            else
            {
                manager.GetComponent<GameDataTutorial>().travellingHamelinEjecutado = true;
            }

            // Desbloqueo camara
            (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
            (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

            // Se pone el cursor por defecto
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

            // Se inicializa la GUI
            ElementosGUI.inicializarGUI(managerRef);

            // Se conmuta entre jugadores para activarlo
            this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            // Only player two gets the selected base model and the selected flag. Players one and
            // three are cleared explicitly, so exactly one of the three ends up marked regardless
            // of earlier values.
            this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
            this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

            this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);

            // playerSeleccionado in the shared data and playerActivo in the tutorial data both
            // record 2; multiple selection is switched off for this character.
            this.manager.gameDataRef.playerSeleccionado = 2;
            
            // No esta habilitada la selección multiple para el player 2
            this.manager.gameDataRef.seleccionMultipleHabilitada = false;
          
                        
            manager.GetComponent<GameDataTutorial>().playerActivo = 2;
                        
            // Reset the per-state flags and timers; idSlotPulsado at -1 means no slot has been
            // pressed.
            primeraVez = true;
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;
            controlTiempo = 0;
            controlTiempoExtra = 0;
            idSlotPulsado = -1;
            boton0Pulsado = false;

            subirInclinacion = false;
            bajarInclinacion = false;         
        
            // A leftover trajectory effect is removed before this state begins. The null test lets
            // the state start even when the mouse controller has no trajectory object.
            if (manager.gameDataRef.mouseController.trayectoria != null 
                && manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
            {
                manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
            }

            // Se deshabilita el tiro con misles si esta activado
            Metodos.desactivarOpcionesConTirosParabolicos(manager);
        }

        #region "Metodos_de_update_del_estado"

        /// <summary>
        /// Función del estado PlayStateSceneTutorial_2 que se encarga del update (actualización) de las variables del juego en este estado.
        /// </summary>
        public void StateUpdate()
        {
            // Si acaba de empezar la pantalla de carga, se posicionana los player (se hace en esta posición porque ya están cargados los valores del GameData Tutorial)
            if (empiezaJuego && !Application.isLoadingLevel && primeraVez)
            {
                // The setup pass runs on the first update after the requested load ends, because
                // the spawn points, enemies and arrow objects exist only in the loaded scene. It
                // never runs when the state was built inside that scene (empiezaJuego false).
                GameObject spawnPlayer1 = null;
                GameObject spawnPlayer2 = null;
                GameObject spawnPlayer3 = null;
                #region modalidades
                // Se posicionan los jugadores dependiendo de la modalidad del juego
                if (manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 0)
                {
                    // Modalidad normal
                    spawnPlayer1 = GameObject.Find("SpawnPlayer1");
                    // tipoModalidadTutorial picks a start spawn (SpawnPlayerN) or a final spawn
                    // (SpawnFinalPlayerN) for each character. Value 0 uses every start spawn; 1, 2
                    // and 3 start only player one, two or three respectively and send the others
                    // to their final spawns. Any other value leaves all three null, and the
                    // position copy below then throws.
                    spawnPlayer2 = GameObject.Find("SpawnPlayer2");
                    spawnPlayer3 = GameObject.Find("SpawnPlayer3");
                }
                else if (manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 1)
                {
                    // Primera parte
                    spawnPlayer1 = GameObject.Find("SpawnPlayer1");
                    spawnPlayer2 = GameObject.Find("SpawnFinalPlayer2");
                    spawnPlayer3 = GameObject.Find("SpawnFinalPlayer3");
                }
                else if (manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 2)
                {
                    // Segunda parte
                    spawnPlayer1 = GameObject.Find("SpawnFinalPlayer1");
                    spawnPlayer2 = GameObject.Find("SpawnPlayer2");
                    spawnPlayer3 = GameObject.Find("SpawnFinalPlayer3");
                }
                else if (manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 3)
                {
                    // Tercera parte
                    spawnPlayer1 = GameObject.Find("SpawnFinalPlayer1");
                    spawnPlayer2 = GameObject.Find("SpawnFinalPlayer2");
                    spawnPlayer3 = GameObject.Find("SpawnPlayer3");
                }
                #endregion
                // Se obtienen las componentes para el travelling del 
                if (manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial == 2)
                {
                    // Only mode 2 gathers the ControlTravelling children of TravellingTipo3 into
                    // the tutorial data. GameObject.Find returns null when that object is absent,
                    // which would throw here.
                    manager.GetComponent<GameDataTutorial>().tablaTravellingTipo3 = GameObject.Find("TravellingTipo3").GetComponentsInChildren<ControlTravelling>();
                }

                // Se posicionan los player en su spawn

                this.manager.gameDataRef.player1.transform.position = spawnPlayer1.transform.position;
                // Position and rotation are copied from the spawn markers before the NavMeshAgents
                // are enabled below, so the agents come up at the new spot.
                this.manager.gameDataRef.player2.transform.position = spawnPlayer2.transform.position;
                this.manager.gameDataRef.player3.transform.position = spawnPlayer3.transform.position;

                this.manager.gameDataRef.player1.transform.localEulerAngles = spawnPlayer1.transform.localEulerAngles;
                this.manager.gameDataRef.player2.transform.localEulerAngles = spawnPlayer2.transform.localEulerAngles;
                this.manager.gameDataRef.player3.transform.localEulerAngles = spawnPlayer3.transform.localEulerAngles;

                this.manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
                this.manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
                this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;

                this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = true;
                this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = true;
                this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = true;

                // Mouse control is enabled only once the characters are placed; the game over path
                // switches it off again.
                manager.GetComponent<ControlMouse>().enabled = true;

                // Una vez se ha posicionado al PLAYER en su spawn, se setean las propiedades del GUI de las habilidades (iconos, barras, etc)
                Metodos.InicializarHabilidadesPlayer1Tutorial(this.manager.gameDataRef.player1);
                Metodos.InicializarHabilidadesPlayer2Tutorial(this.manager.gameDataRef.player2);
                Metodos.InicializarHabilidadesPlayer3Tutorial(this.manager.gameDataRef.player3);

                // Se inicializan las cámaras
                Metodos.InicializarCamaraPlayer1Tutorial((manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera1]).GetComponent<DefaultCam1>());
                // All three cameras are initialised here with their own tutorial routines, not
                // only camera two, using the characters' new positions.
                Metodos.InicializarCamaraPlayer2Tutorial((manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer3Tutorial((manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera3]).GetComponent<DefaultCam1>());

                // Every object tagged Enemy in the loaded scene is added to the shared enemy list.
                // ShowIt scans that list on each call to light the alarm buttons.
                GameObject[] enemigos = GameObject.FindGameObjectsWithTag("Enemy");
                for (int i = 0; i < enemigos.Length; i++)
                {
                    manager.gameDataRef.addEnemigo(enemigos[i]);
                }

                // Arrows are stored by their idFlecha, not in search order. The array is sized by
                // the arrow count, so ids must run from 0 to count-1 without repeats, or the store
                // throws or leaves null gaps. ShowIt reads indices up to 27, so at least 28 arrows
                // are needed under FlechasVykos.
                ControlFlechaTutorial[] tFlechasAux = GameObject.Find("FlechasVykos").GetComponentsInChildren<ControlFlechaTutorial>();
                manager.GetComponent<GameDataTutorial>().tFlechasPlayer2 = new GameObject[tFlechasAux.Length];
                for (int i = 0; i < tFlechasAux.Length; i++)
                {
                    manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[tFlechasAux[i].GetComponent<ControlFlechaTutorial>().idFlecha] = tFlechasAux[i].gameObject;
                }

                // Se actualiza la referencia de los datos del juego para todas las clases
                Metodos.setGameData(manager.gameDataRef);

                // Play the background music for the level
                manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.LevelTutorial;

                primeraVez = false;
            }

            // While game over holds, controlFinalPartida runs on every update. After 1.5 seconds
            // of accumulated frame time, mouse control and the three agents and character
            // controllers are disabled and the machine moves on. At 60 frames per second this
            // takes about 90 updates.
            if (manager.gameDataRef.getGameOver())
            {
                Metodos.controlFinalPartida(manager);

                if (controlTiempo > 1.5f)
                {                    
                    manager.GetComponent<ControlMouse>().enabled = false;

                    this.manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
                    this.manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
                    this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;

                    this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
                    this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
                    this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;
                    
                    // SwitchState comes last, after every component has been turned off, so the
                    // next state starts with all three characters frozen.
                    manager.SwitchState(new TravellingGameOver(manager));
                }
                else
                {
                    // Accumulated only while the game is over, so the 1.5-second wait counts from
                    // the first game-over update.
                    controlTiempo += Time.deltaTime;
                }
            }

            // SE CONTROLA LA INCLINACION DE LA CAMARA
            if (subirInclinacion || bajarInclinacion)
            {
                // Example: backDistance 1.2 with bajarInclinacion set reaches the 2.0 cap after
                // 0.8 seconds; with subirInclinacion set it falls to -2.0 after 3.2 seconds. With
                // both set, the two changes cancel within the frame unless a clamp applies.
                if (subirInclinacion)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2].GetComponent<DefaultCam1>().backDistance -= Time.deltaTime;
                    if (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2].GetComponent<DefaultCam1>().backDistance < -2.0f)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2].GetComponent<DefaultCam1>().backDistance = -2.0f;
                    }
                }
                if (bajarInclinacion)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2].GetComponent<DefaultCam1>().backDistance += Time.deltaTime;
                    if (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2].GetComponent<DefaultCam1>().backDistance > 2.0f)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2].GetComponent<DefaultCam1>().backDistance = 2.0f;
                    }
                }
            }
        }

        #endregion

        #region "Metodos_de_visualizacion_de_estado"

        /// <summary>
        /// Función del estado PlayStateSceneTutorial_2 que se encarga de pintar en la pantalla lo necesario del estado PlayStateSceneTutorial_2.
        /// </summary>
        public void ShowIt()
        {
            // Si la escena se está cargando se visualiza el splash de la pantalla de carga
            if (cargandoEscena)
            {
                // While cargandoEscena holds, the whole GUI is replaced by the full-screen splash
                // and the method returns early, so no button, slot or hint can be used during
                // loading.
                Cursor.SetCursor(manager.gameDataRef.imgCurLoading, Vector2.zero, CursorMode.Auto);

                if (Application.isLoadingLevel)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
                    return;
                }
                else
                {
                    // Podría utilizarse en corutina pero producía error, asi que para mostrar la imagen de carga mientras se cargan los datos se utiliza esta variable
                    // Cuando se carga la escena,  Application.isLoadingLevel toma valor false antes de haberse cargado completamente. Por ello se deja la imagen de splash 
                    // unos segundos más mediante esta variable
                    controlTiempoExtra += Time.deltaTime;
                    // The counter grows by the frame time on each call. Once it reaches 4, the
                    // flag clears and this same call goes on to draw the normal GUI; the normal
                    // cursor follows on the next call.
                    if (controlTiempoExtra < 4)
                    {
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
                        return;
                    }
                    else
                    {
                        cargandoEscena = false;
                    }
                }
            }
            else  // Se establece la imagen del cursor normal
            {
                // Set on every call once loading is over, which replaces the loading cursor.
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            }

            #region "Establecimiento_text_box"
            // -100 means no hint, and -2 and -1 are the zoom and rotate hints. Ids 0 to 33 index
            // tImagesTextBoxPlayer2, so that array needs at least 34 entries. The branches below
            // choose the id from islaActualPlayer2 and, in most cases, from whether a guide arrow
            // in tFlechasPlayer2 is still visible.
            int idDaEnseñar = -100;

            if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 1) // Se activa al terminar de mover la camara por propio gusto. Antes no porque ya se explica en otro lado
            {
                // The zoom hint stays while the distance is within 3 of the start; with a start of
                // 2, that is any distance strictly between -1 and 5. At 5 or more, zoomMovido
                // latches and the rotate hint takes over from the next call. The latching call
                // itself shows no hint.
                if (!zoomMovido)
                {
                    // Si se ha modificado la distancia de la cámara se pasa a mostrar la información sobre el ángulo
                    if (Mathf.Abs(manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2].GetComponent<DefaultCam1>().getDistancia() - distanciaInicialCamara) < 3)
                    {
                        idDaEnseñar = -2;
                    }
                    else
                    {
                        zoomMovido = true;
                    }
                }
                else if (!anguloMovido)
                {
                    // Si se ha modificado el ángulo de la cámara se pasa a mostrar la información sobre la flechilla de gira 180 grados
                    float anguloActual = manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2].GetComponent<DefaultCam1>().getTargetAngle();

                    // The rotate hint stays while the angle lies strictly inside a 180-degree band
                    // centred on the start. With a start of 240 the limits are 330 and 150, so 200
                    // keeps the hint while 100 or 340 latches anguloMovido. The wrap adjustments
                    // keep both limits within 0 to 360.
                    float angulo90Sup = anguloInicialCamara + 90;
                    if (angulo90Sup > 360)
                    {
                        angulo90Sup = angulo90Sup - 360;
                    }
                    float angulo90Inf = anguloInicialCamara - 90;
                    if (angulo90Inf < 0)
                    {
                        angulo90Inf = angulo90Inf + 360;
                    }

                    if (anguloActual < angulo90Sup && anguloActual > angulo90Inf)
                    {
                        idDaEnseñar = -1;
                    }
                    else
                    {
                        anguloMovido = true;
                    }
                }
                else
                {
                    // After both camera steps, the arrow 0 hint shows while that arrow is visible;
                    // once the arrow is hidden, no hint is drawn for this island.
                    if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[0].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                    {
                        idDaEnseñar = 0;
                    }
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 2)
            {
                // Island 2 shows hint 1 while arrow 1 is visible. Up to island 5, the hint id
                // equals the arrow index that is tested.
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[1].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 1;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 30)
            {
                // Some islands always show a hint. Here, arrow 2 visible gives hint 2 and
                // otherwise hint 3. Islands 60, 70 and 71 give hints 8, 11 and 12 with no arrow
                // test.
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[2].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 2;
                }
                else
                {
                    idDaEnseñar = 3;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 31)
            {
                // Islands 31 and 4 use arrows 4 and 5. On island 5 the first visible of arrows 6
                // and 7 picks hint 6 or 7, and if neither is visible no hint is drawn.
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[4].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 4;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 4)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[5].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 5;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 5)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[6].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 6;
                }
                else if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[7].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 7;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 60)
            {
                idDaEnseñar = 8;
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 61)
            {
                // Island 61: arrow 9 visible gives hint 9, otherwise hint 10.
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[9].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 9;
                }
                else
                {
                    idDaEnseñar = 10;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 70)
            {
                idDaEnseñar = 11;
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 71)
            {
                idDaEnseñar = 12;
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 8)
            {
                // From here the hint id no longer equals the arrow index. The first visible arrow
                // wins: arrow 10 gives hint 13, arrow 25 gives hint 14, and no visible arrow gives
                // hint 15.
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[10].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 13;
                }
                else if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[25].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 14;
                }
                else
                {
                    idDaEnseñar = 15;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 9)
            {
                // Islands 9, 100 and 101 map arrows 11, 12 and 13 to hints 16, 17 and 18, showing
                // nothing once the arrow is hidden.
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[11].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 16;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 100)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[12].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 17;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 101)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[13].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 18;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 102)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[27].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    // With arrow 27 visible, hint 19 shows while player two is invisible and hint
                    // 20 otherwise; a hidden arrow gives no hint.
                    if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getInvisible())
                    {
                        idDaEnseñar = 19;
                    }
                    else
                    {
                        idDaEnseñar = 20;
                    }
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 11)
            {
                // Islands 11 and 13 map arrows 14 and 15 to hints 21 and 22. Islands 14 and 15
                // share arrow 16 and hint 23, and island 16 maps arrow 18 to hint 24.
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[14].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 21;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 13)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[15].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 22;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 14 || manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 15)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[16].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 23;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 16)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[18].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 24;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 17)
            {
                // Island 17 has no arrow test: hint 25 shows while Hamelin is running and hint 26
                // otherwise.
                if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getEstaEjecutandoHamelin())
                {
                    idDaEnseñar = 25;
                }
                else
                {
                    idDaEnseñar = 26;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 18)
            {
                // Islands 18 and 19 map arrows 19 and 20 to hints 27 and 28.
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[19].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 27;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 19)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[20].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    idDaEnseñar = 28;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 20)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[21].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    // Arrow 21 is tested first. Arrow 22 gives hint 30 only while player two still
                    // has at least one carpet bomb.
                    idDaEnseñar = 29;
                }
                else if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[22].GetComponent<ControlFlechaTutorial>().estaFlechaVisible()
                    && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumCarpetBombs() > 0)
                {
                    idDaEnseñar = 30;
                }
            }
            else if (manager.GetComponent<GameDataTutorial>().islaActualPlayer2 == 21)
            {
                if (manager.GetComponent<GameDataTutorial>().tFlechasPlayer2[23].GetComponent<ControlFlechaTutorial>().estaFlechaVisible())
                {
                    // With arrow 23 visible, hint 31 shows when detonation is prepared. Otherwise
                    // hint 32 shows when no carpet bomb is placed or the placed one is inactive,
                    // and no hint shows while an active one waits. The || short-circuits, so a
                    // null bomb is never dereferenced. A hidden arrow 23 gives hint 33.
                    if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                    {
                        idDaEnseñar = 31;
                    }
                    else
                    {
                        GameObject carpetBombPreparada = manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getCarpetBombPreparadaParaDetonar();
                        if (carpetBombPreparada == null || !carpetBombPreparada.GetComponent<ControlCarpetBomb>().getCarpetBombActivo())
                        {
                            idDaEnseñar = 32;
                        }
                    }
                }
                else
                {
                    idDaEnseñar = 33;
                }
            }

            // The box slides down 2 pixels per call until its top reaches 0. For example, a height
            // of 118 starts at -118 and is fully shown after 59 calls.
            posY_textBox += 2;
            if (posY_textBox > 0)
            {
                posY_textBox = 0;
            }
            Texture2D textureAMostrar = null;
            // Ids -2 and -1 use dedicated images, and any other id except -100 indexes the table.
            // For -100 the texture stays null and nothing is drawn.
            if (idDaEnseñar == -2)
            {
                textureAMostrar = manager.GetComponent<GameDataTutorial>().imgTextBoxZoomPlayer2;
            }
            else if (idDaEnseñar == -1)
            {
                textureAMostrar = manager.GetComponent<GameDataTutorial>().imgTextBoxRotarPlayer2;
            }
            else if(idDaEnseñar != -100)
            {
                textureAMostrar = manager.GetComponent<GameDataTutorial>().tImagesTextBoxPlayer2[idDaEnseñar];
            }            

            if (textureAMostrar != null)
            {
                // Anchored to the right edge of the screen: x is the screen width minus the box
                // width.
                GUI.DrawTexture(new Rect(Screen.width - widthTextBox, posY_textBox, widthTextBox, heightTextBox), textureAMostrar);
            }

            // Any change of id, including a change to or from -100, restarts the slide from fully
            // hidden, so each new hint drops in again.
            if (idDaEnseñar != idTextBox_ant)
            {
                posY_textBox = -heightTextBox;
            }
            idTextBox_ant = idDaEnseñar;
            #endregion


            #region "Botones_Players"

            // Se comprueba si los enemigos ven algún player
            player1Visto = false;
            // The flags are cleared, then rebuilt from every enemy whose NPCController is enabled.
            // Because of the else-if chain, each enemy can raise at most one flag, chosen by
            // comparing playerVisto against the PlayerActivo values.
            player2Visto = false;
            player3Visto = false;
            for (int i = 0; i < manager.gameDataRef.listaEnemigos.Count; i++)
            {
                // The list holds plain objects; the as cast yields null for any entry that is not
                // a GameObject, and the GetComponent call on it would then throw.
                GameObject enemigo = manager.gameDataRef.listaEnemigos[i] as GameObject;
                if (enemigo.GetComponent<NPCController>().enabled)
                {
                    if (enemigo.GetComponent<NPCController>().playerVisto() == (int)PlayerActivo.Player1)
                    {
                        player1Visto = true;
                    }
                    else if (enemigo.GetComponent<NPCController>().playerVisto() == (int)PlayerActivo.Player2)
                    {
                        player2Visto = true;
                    }
                    else if (enemigo.GetComponent<NPCController>().playerVisto() == (int)PlayerActivo.Player3)
                    {
                        player3Visto = true;
                    }
                }
            }

            #region "Cambio_player1"

            // Primero se estipula como activo para posteriormente estipular el estado de pausado si procede
            manager.gameDataRef.rectSwitchPlayer1.activo = true;

            // Players one and three use the not-selected button images and player two uses the
            // selected ones, matching the constructor's selection. The alarm variant appears when
            // any enabled enemy sees that character.
            if (player1Visto)
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
            }
                        
            pressKey = Metodos.getKeyPress(KeyCode.Alpha1);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {}
            }

            #endregion

            #region "Cambio_player2"

            // Primero se estipula como activo para posteriormente estipular el estado de pausado si procede
            manager.gameDataRef.rectSwitchPlayer2.activo = true;

            if (player2Visto)
            {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2SelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2SelectNOAlarm;
            }                
                
            pressKey = Metodos.getKeyPress(KeyCode.Alpha2);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2) || pressKey)
            {}

            #endregion

            #region "Cambio_player3"

            // Primero se estipula como activo para posteriormente estipular el estado de pausado si procede
            manager.gameDataRef.rectSwitchPlayer3.activo = true;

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
                {}
            }

            #endregion

            #endregion

            #region "Barras_energia_players"

            // Se dibujan las barras de energia de cada player encima de su cabeza
            int energiaPlayer1 = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
            // Energy is truncated to int and treated as a percentage of each bar's full width. For
            // example, 73.9 becomes 73, and on an 80-pixel bar the fill is 73*80/100 = 58.4
            // pixels.
            int energiaPlayer2 = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
            int energiaPlayer3 = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();

            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y
                , energiaPlayer1 * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), manager.gameDataRef.imgEnergyMiniBarPlayer1, ScaleMode.StretchToFill);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y
                , energiaPlayer2 * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), manager.gameDataRef.imgEnergyMiniBarPlayer2, ScaleMode.StretchToFill);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y
                , energiaPlayer3 * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), manager.gameDataRef.imgEnergyMiniBarPlayer3, ScaleMode.StretchToFill);

            #endregion

            #region "Botones_funciones_especiales"

            // While player two is hidden, all its items are deselected and no slot is drawn.
            // idSlotPulsado is then -1, so the no-slot branch below runs, restoring the camera and
            // clearing effects if no slot remains selected.
            if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getEscondido())
            {
                // Si el player está escondido no puede ni pausar, ni utilizar ninguna función especial
                manager.gameDataRef.player2.GetComponent<StatePlayer>().deseleccionarItems();
                idSlotPulsado = -1;
                boton0Pulsado = false;
            }
            else
            {
                #region Item_base
                // Se pinta la imagen de fondo de los item
                GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase, ScaleMode.StretchToFill);
                // When clicked, the base button resets camera two to distance 6 and backDistance
                // 1.2; it has no keyboard shortcut.
                manager.gameDataRef.rectItemBasePlayer.activo = true;
                manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = manager.gameDataRef.imgItemBasePlayer2;

                if (GUI.Button(manager.gameDataRef.rectItemBasePlayer.rect, string.Empty, manager.gameDataRef.customButtonRestaurarDistanciaCamara))
                {
                    (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().setDistancia(6.0f);
                    (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().backDistance = 1.2f;
                }
                #endregion

                #region "Barra_energía_item_base"

                // Uses the same percentage rule as the mini bars, with player two's energy on the
                // larger base bar.
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y
                    , energiaPlayer2 * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer2, ScaleMode.StretchToFill);

                #endregion

                #region "Slots"

                // Se comprueban los items con los que cuenta el player 2

                idSlotPulsado = -1;
                boton0Pulsado = false;

                // Slot 0
                if (manager.gameDataRef.tSlotsP2[(int)Ranuras.SlotBoton0] != tipoItem.None)
                {
                    // Slots 0 to 3 answer to Q, W, E and R, and a slot appears only while it holds
                    // an item. establecerImagenSlot sets the image and draws any bar before the
                    // button is drawn. If several slots trigger in one call, the last one checked
                    // sets idSlotPulsado.
                    manager.gameDataRef.rectItem0.activo = true;

                    this.establecerImagenSlot((int)Ranuras.SlotBoton0, manager.gameDataRef.customButtonItem0, manager.gameDataRef.rectItem0.rect);

                    pressKey = Metodos.getKeyPress(KeyCode.Q);
                    if (GUI.Button(manager.gameDataRef.rectItem0.rect, string.Empty, manager.gameDataRef.customButtonItem0) || pressKey)
                    {
                        // A press during game over is ignored, leaving idSlotPulsado at -1 for
                        // this slot.
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = (int)Ranuras.SlotBoton0;
                            // This records whether the left mouse button was released in the same
                            // frame or this slot's key was pressed. The carpet bomb detonates on either.
                            boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
                        }
                    }
                }

                // Slot 1
                if (manager.gameDataRef.tSlotsP2[(int)Ranuras.SlotBoton1] != tipoItem.None)
                {
                    manager.gameDataRef.rectItem1.activo = true;

                    this.establecerImagenSlot((int)Ranuras.SlotBoton1, manager.gameDataRef.customButtonItem1, manager.gameDataRef.rectItem1.rect);

                    pressKey = Metodos.getKeyPress(KeyCode.W);
                    if (GUI.Button(manager.gameDataRef.rectItem1.rect, string.Empty, manager.gameDataRef.customButtonItem1) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = (int)Ranuras.SlotBoton1;
                            boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
                        }
                    }
                }

                // Slot 2
                if (manager.gameDataRef.tSlotsP2[(int)Ranuras.SlotBoton2] != tipoItem.None)
                {
                    manager.gameDataRef.rectItem2.activo = true;

                    this.establecerImagenSlot((int)Ranuras.SlotBoton2, manager.gameDataRef.customButtonItem2, manager.gameDataRef.rectItem2.rect);

                    pressKey = Metodos.getKeyPress(KeyCode.E);
                    if (GUI.Button(manager.gameDataRef.rectItem2.rect, string.Empty, manager.gameDataRef.customButtonItem2) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = (int)Ranuras.SlotBoton2;
                            boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
                        }
                    }
                }

                // Slot 3
                if (manager.gameDataRef.tSlotsP2[(int)Ranuras.SlotBoton3] != tipoItem.None && manager.gameDataRef.tSlotsP2[(int)Ranuras.SlotBoton3] != tipoItem.Key)
                {
                    // Slot 3 is not drawn when it holds the key item, so the key card gets no
                    // button or R shortcut in that slot.
                    manager.gameDataRef.rectItem3.activo = true;

                    this.establecerImagenSlot((int)Ranuras.SlotBoton3, manager.gameDataRef.customButtonItem3, manager.gameDataRef.rectItem3.rect);

                    pressKey = Metodos.getKeyPress(KeyCode.R);
                    if (GUI.Button(manager.gameDataRef.rectItem3.rect, string.Empty, manager.gameDataRef.customButtonItem3) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = (int)Ranuras.SlotBoton3;
                            boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
                        }
                    }
                }

                #endregion
            }

            // Dispatch for the pressed slot has two steps. First it decides whether to toggle the
            // item with cambiarEstadoItem. Then, if the slot ended up selected, it sets camera
            // freedom, movement and trajectories for that item.
            if (idSlotPulsado != -1)
            {
                // Se ha selecionado un item
                if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Fly)
                {
                    // If Fly is already selected, it toggles off only while levitating along a
                    // valid trajectory, and the levitation is released first; otherwise the press
                    // is ignored. If Fly is not selected, it turns on only while its energy is
                    // above zero.
                    if (manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                    {
                        // al existir la trayectoria, se está en proceso de levitación y se procede a liberar a levitacion en función de la trayectoria
                        if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando()
                            && manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                        {
                            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                            manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                        }
                    }
                    else
                    {
                        if (manager.gameDataRef.tSlotsP2[idSlotPulsado] != tipoItem.Fly || manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaFly() > 0)
                        {
                            manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                        }
                    }
                }
                else if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CarpetBomb)
                {
                    // For the carpet bomb, a valid levitation is released first. With a detonation
                    // prepared, a mouse release or key press detonates and the slot is deselected
                    // either way. Otherwise a press toggles the item only while bombs remain.
                    if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando()
                            && manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                    {
                        manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                    }

                    if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                    {
                        // Si se ha pulsado el ratón se detona
                        if (boton0Pulsado || pressKey)
                        {
                            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().detonarCarpetBomb();
                        }

                        manager.gameDataRef.player2.GetComponent<StatePlayer>().deseleccionarItem(idSlotPulsado);
                    }
                    else if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumCarpetBombs() > 0)
                    {
                        manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                    }
                }
                else
                {
                    // Any other item: a valid levitation is released first. The item then toggles
                    // unless player two is still levitating on an invalid trajectory, the item is
                    // a bottle, or its resource is spent. Spent means a count, time or energy at
                    // or below zero, a jump distance at or below 1, no disguise available, or no
                    // stone overhead.
                    if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando()
                        && manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                    {
                        manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                    }

                    if (!((manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando()
                        && !manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                        || (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Bottle ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.BombGas && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBombGas() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cheese && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroQuesos() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun1 && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun2 && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun2() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Invisible && !manager.gameDataRef.player2.GetComponent<StatePlayer>().getDisfrazDisponible()) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hipnosis && manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hamelin && manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHamelin() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.FastRun && manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaSuperRun() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CampoCurativo && manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaCampoCurativo() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Teletransported && manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Jump && manager.gameDataRef.player2.GetComponent<StatePlayer>().getDistanciaSalto() <= 1.0f) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Piedra && !manager.gameDataRef.player2.GetComponent<StatePlayer>().getPiedraEncimaPlayer()) ||
                            (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cepo && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroCepo() <= 0)))) // Se comprueba que esté habilitado
                    {
                        // This is the only toggle for these items, and it never fires for a
                        // bottle.
                        manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                    }                        
                }


                // SE LLAMA AL METODO Y SE ACTIVA LA VARIABLE PARA INDICAR QUE SE INVOCA AL PODER ESPECIAL
                // para comprobar los efectos de sacrificio de la cámara
                if (manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                {

                    // Se desactivan campos de ocultación e hipnosis
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(false);
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(false);

                    // The three calls above switch off hypnosis, Hamelin and invisibility first,
                    // so selecting one of them ends whichever was running. Only one block below
                    // matches. Zoom stays locked for Cheese, Jump, BombGas, Fly and Piedra, and
                    // rotation is always freed. Gun1, Gun2, Hipnosis, Cheese, Jump, BombGas, Cepo
                    // and Piedra stop the agent. Cheese, Jump, BombGas and Piedra create the mouse
                    // trajectory, and the rest remove it.
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Teletransported)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun1)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // El player no puede moverse
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            // Stop runs only on an enabled agent, because the agents can be
                            // switched off, for example by the game over path.
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.FastRun)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Invisible)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        if (manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
                        {
                            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().destruirEfectoTrayectoria();
                        }
                        // Invisibility also removes the levitation trajectory before making player
                        // two invisible, undoing the switch-off done above for this item.
                        manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(true);
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Key)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Bottle)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CampoCurativo)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun2)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // El player no puede moverse
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hipnosis)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // El player no puede moverse
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        // Hypnosis turns its own field back on after the shared switch-off above.
                        manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(true);
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cheese)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = false;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // El player no puede moverse
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // La trayectoria visual debe instanciarse
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Jump)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = false;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // El player no puede moverse
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // La trayectoria visual debe instanciarse
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hamelin)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // Se deben destruir las trayectorias del mouse en este caso si existen
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();                    
                        }

                        // Al comeznar, vuelve a haber 0 seguidores
                        manager.gameDataRef.player2.GetComponent<StatePlayer>().setNumSeguidoresHamelin(0);

                        manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(true);
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.BombGas)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = false;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // El player no puede moverse
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // La trayectoria visual debe instanciarse
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cepo)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // El player no puede moverse
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // La trayectoria visual debe si es que existe destruirse
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Fly)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = false;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // La trayectoria visual debe destruirse al desactivarse la acción
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        // Se instancia la trayectoria de la levitación si no ha sido instanciada
                        if (!manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
                        {
                            // The levitation trajectory is created only when absent, and at that
                            // moment the character is lifted to 4 units above its current height.
                            // Selecting Fly while the trajectory already exists does not lift it
                            // again.
                            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().instanciarEfectoTrayectoria();

                            // Posición inicial levitación
                            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().flotarEnElAire(0, manager.gameDataRef.player2.transform.position.y + 4.0f, Vector3.zero);
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Piedra)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = false;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // El player no puede moverse
                        if (manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        }

                        // La trayectoria visual debe instanciarse
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CarpetBomb)
                    {
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                        (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                        // La trayectoria visual debe si es que existe destruirse
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                }
            }
            else
            {
                // Se establece el estado de INVOCACIÓN a FALSO porque no hay ningún item seleccionado
                int idSlotSeleccionado = manager.gameDataRef.player2.GetComponent<StatePlayer>().slotSeleccionado();
                // No slot was pressed in this call. If no slot is selected either, camera two is
                // freed, the mouse trajectory is removed, and invisibility, hypnosis and Hamelin
                // are switched off, on every call. A slot that is still selected keeps its
                // settings until a later press changes it.
                if (idSlotSeleccionado == -1)
                {
                    (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowZooming = true;
                    (manager.gameDataRef.controlDeCamaras.gameCameras[(int)CamaraDelJuego.NormalCamera2]).GetComponent<DefaultCam1>().allowRotation = true;

                    // La trayectoria visual debe destruirse al desactivarse la acción
                    if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                    {
                        manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                    }

                    // si el player está invisible se debe dejar ya visible
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(false);

                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(false);
                }
            }

            #endregion

            #region "Botones menus"

            // The menu button is drawn last, so it sits on top of everything else; it receives
            // this state as the current one.
            ElementosGUI.mostrarBotonMenuPrincipal(manager, this);

            #endregion
        }

        /// <summary>
        /// Sets a slot button's normal background from the item in tSlotsP2[idSlot] and player
        /// two's state, and first draws a bar beside the slot for timed or energy items.
        /// Count-based items index image arrays by their count, so each array needs an entry for
        /// every count from 0 up. A selected item always gets the selected image; an unselected one
        /// looks disabled once its resource is spent. Types without their own branch use the
        /// generic tables via Metodos.conver.
        /// </summary>
        private void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot)
        {
            #region Seteo_textura_botón

            if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Bottle)
            {
                int numBotellas = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBotellas();
                // Bottles have one image per count and no selected variant; for example, 2 bottles
                // uses imgItemBottles[2].
                customButton.normal.background = manager.gameDataRef.imgItemBottles[numBotellas];
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Key)
            {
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
                int numBombas = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBombGas();
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Same count indexing as the bottles, with separate arrays for the unselected
                    // and selected looks; 0 gas bombs uses entry 0.
                    customButton.normal.background = manager.gameDataRef.imgItemBombGasUnselected[numBombas];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemBombGasSelected[numBombas];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Cheese)
            {
                int numQuesos = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroQuesos();
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoUnselected[numQuesos];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoSelected[numQuesos];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Cepo)
            {
                int numCepo = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroCepo();
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Traps follow the same count-indexed pair of arrays as gas bombs and cheese.
                    customButton.normal.background = manager.gameDataRef.imgItemCepoUnselected[numCepo];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoSelected[numCepo];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Invisible)
            {
                float segundoItem = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleDisfraz();
                // A vertical bar 10 pixels wide sits at the slot's right edge and fills from the
                // bottom. Its height is time * slot height / 30, shifted down by the remainder.
                // Example: a 60-pixel slot with 15 seconds gets a 30-pixel bar starting 30 pixels
                // down.
                float tamanoBarItem = segundoItem * posicionSlot.height / 30; // 30 -> valor maximo tiempo para disfrazarse
                float diferencia = posicionSlot.height - tamanoBarItem;

                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + diferencia, 10.0f, tamanoBarItem), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                // The frame is drawn after the fill so it sits on top of it.
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10.0f, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // The disabled look applies when the disguise is unavailable or its time has
                    // reached zero; a selected disguise always shows the selected image.
                    if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDisfrazDisponible() || segundoItem <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemInvisibleDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Gun1)
            {
                int numMunition = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun1();

                // A horizontal bar 6 pixels high sits just above the slot, inset 2 pixels on each
                // side, drawn as background, fill, then frame. Fill width = ammo * (slot width -
                // 4) / 100. Example: a 64-pixel slot with 25 rounds fills 25*60/100 = 15 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, (numMunition * (posicionSlot.width - 4) / 100.0f), 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numMunition <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemGun1Deshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Gun2)
            {
                int numMunition = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun2();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, (numMunition * (posicionSlot.width - 4) / 100.0f), 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numMunition <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemGun2Deshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Hipnosis)
            {
                float tiempoDisponible = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                // Hypnosis time is scaled against 15 instead of 100: 7.5 seconds on a 64-pixel
                // slot fills 7.5*60/15 = 30 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, tiempoDisponible * (posicionSlot.width - 4) / 15.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (tiempoDisponible <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemHipnosisDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Hamelin)
            {
                // Holds getTiempoDisponibleHamelin. The bar uses the same bottom-anchored vertical
                // layout as the disguise bar, and the disabled look applies at zero or below.
                float tiempoGastado = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();
                float tamanoBarItem = tiempoGastado * posicionSlot.height / 30; // 30 -> valor maximo tiempo para hamelin
                float diferencia = posicionSlot.height - tamanoBarItem;

                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + diferencia, 10.0f, tamanoBarItem), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10.0f, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (tiempoGastado <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemHamelinDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }               
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.FastRun)
            {
                float energiaActual = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaSuperRun();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                // The energy items (super run, healing field, teleport and fly) all scale their
                // fill against 100; for example, 50 energy fills half the inner width.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, energiaActual * (posicionSlot.width - 4) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaActual <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemFastRunDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.CampoCurativo)
            {
                float energiaActual = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaCampoCurativo();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, energiaActual * (posicionSlot.width - 4) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaActual <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCampoCurativoDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Teletransported)
            {
                float energiaActual = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaTeletransportacion();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, energiaActual * (posicionSlot.width - 4) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaActual <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemTeletransporteDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Fly)
            {
                float energiaActual = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaFly();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, energiaActual * (posicionSlot.width - 4) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaActual <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemFlyDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Jump)
            {
                float distanciaSalto = manager.gameDataRef.player2.GetComponent<StatePlayer>().getDistanciaSalto();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                // Jump distance is scaled against 200, and the button looks disabled at 1.0 or
                // below, the same limit ShowIt applies before toggling. Example: a distance of 100
                // on a 64-pixel slot fills 100*60/200 = 30 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, distanciaSalto * (posicionSlot.width - 4) / 200.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2.0f, posicionSlot.y - 6.0f, posicionSlot.width - 4, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (distanciaSalto <= 1.0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemSaltoDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Piedra)
            {
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // The stone has no bar. It looks disabled whenever no stone is above player
                    // two, matching the toggle check in ShowIt.
                    if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().getPiedraEncimaPlayer())
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemPiedraDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.CarpetBomb)
            {
                // Once a detonation is prepared, the detonator image replaces the count-based
                // images, whether or not the slot is selected.
                if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                {
                    int numeroBombas = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumCarpetBombs();
                    if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombUnselected[numeroBombas];
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombSelected[numeroBombas];
                    }
                }
                else
                {
                    // Se ha seleccionado poder detonar la carpet Bomb
                    customButton.normal.background = manager.gameDataRef.imgItemCarpetBombDetonador;
                }
            }
            else if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
            {
                // Fallback for items without their own branch: Metodos.conver turns the item type
                // into the index used by both generic image tables.
                customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
            }
            else
            {
                customButton.normal.background = manager.gameDataRef.tImgItemsSelected[(int)Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
            }

            #endregion
        }

        #endregion

    }

}
