/*
 * Plays the level introduction. It loads Scene1 if needed, shows a loading splash, then moves the
 * travelling object along the child waypoints of the Travelling object while camera 4 follows it.
 * Finally it hands control to the state of the character chosen at game start. StateUpdate and
 * ShowIt share flags that must change in order. ShowIt clears cargandoEscena once loading ends,
 * which lets StateUpdate set up the route, and two seconds later ShowIt sets escenaPreparada,
 * which lets StateUpdate start moving. When the route ends, or while Escape is held, ejecutarJuego
 * makes ShowIt switch state.
 */
using UnityEngine;
using Assets.Code.Camaras;
using Assets.Code.Data;
using Assets.Code.Enemigos.IA;
using Assets.Code.Mouse;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Interfaces;
using Assets.Code.Sonido;

namespace Assets.Code.States
{
    /// <summary>
    /// Estado inicial de entrada del juego.
    /// </summary>
    public class PlayStateScene1_5 : IStateBase
    {
        private StateManager manager;

        /// <summary>
        /// True only when this constructor had to request Scene1; only then does StateUpdate place
        /// the characters at their spawn points and register the enemies.
        /// </summary>
        private bool empiezaJuego;

        /// <summary>
        /// Makes that first scene setup run a single time.
        /// </summary>
        private bool primeraVez;
        /// <summary>
        /// Ends the constructor as true and is cleared by ShowIt once no level is loading; route
        /// setup in StateUpdate waits for that.
        /// </summary>
        private bool cargandoEscena;
        /// <summary>
        /// Set by ShowIt after the splash has stayed two extra seconds; movement along the route
        /// waits for it.
        /// </summary>
        private bool escenaPreparada;
        /// <summary>
        /// ejecutarTravelling marks the route as in progress, inicializarTravelling marks it as not
        /// yet set up, and ejecutarJuego asks ShowIt to switch to the playing state.
        /// </summary>
        private bool ejecutarTravelling;
        private bool inicializarTravelling;
        private bool ejecutarJuego;
        /// <summary>
        /// Seconds the splash has been shown since loading finished.
        /// </summary>
        private float controlTiempoExtra;

        /// <summary>
        /// destTravelling is the current target waypoint, pos is its index in tTravellingPos, and
        /// controlParada is the seconds spent waiting at it.
        /// </summary>
        private Transform destTravelling;
        private int pos;
        private float controlParada;
        private ControlTravelling[] tTravellingPos;

        /// <summary>
        /// Previous text box id; starting at -1000 makes the first comparison in ShowIt differ.
        /// </summary>
        private int idTextBox_ant;
        private int posY_textBox;

        private int witdhOrig_textBox;
        private int heightOrig_textBox;
        private int widthTextBox;
        private int heightTextBox;


        /// <summary>
        /// Inicializa el estado de entrada del juego.
        /// </summary>
        /// <param name="managerRef">Referencia al manager de estados del juego.</param>
        public PlayStateScene1_5(StateManager managerRef)
        {
            this.manager = managerRef;

            if (Application.loadedLevelName != "Scene1")
            {
                Application.LoadLevel("Scene1");
                empiezaJuego = true;
                cargandoEscena = true;
            }
            else
            {
                empiezaJuego = false;
                cargandoEscena = false;
            }

            primeraVez = true;
            // Forced to true whichever branch ran above, so route setup always waits for ShowIt to
            // see that loading has finished.
            cargandoEscena = true;
            escenaPreparada = false;
            ejecutarTravelling = false;
            inicializarTravelling = true;
            ejecutarJuego = false;
            pos = 0;
            controlParada = 0;

            controlTiempoExtra = 0;

            // Camera 4 follows the introduction. It starts at distance 20 with user zoom and
            // rotation locked and slow speeds, and these speeds are raised again when the game
            // starts.
            manager.gameDataRef.controlDeCamaras.switchCamera(4);
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(20);
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowZooming = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowRotation = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().zoomSpeed = 0.001f;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().rotationSpeed = 0.5f;

            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

            ElementosGUI.inicializarGUI(managerRef);

            // No character is selected during the introduction.
            manager.gameDataRef.playerSeleccionado = 0;

            manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.None;

            this.idTextBox_ant = -1000;

            // The text box keeps the 1559 by 192 aspect ratio of its image at half the screen
            // width; for example, a 1920 pixel screen gives 960 by 118 after integer division.
            this.witdhOrig_textBox = 1559;
            this.heightOrig_textBox = 192;
            this.widthTextBox = (int)(Screen.width * 0.5f);
            this.heightTextBox = (int)(this.heightOrig_textBox * this.widthTextBox / this.witdhOrig_textBox);

            // Starts fully above the screen so it can slide down into view.
            this.posY_textBox = -this.heightTextBox;
        }

        public void StateUpdate()
        {
            // Runs once, on the first update after the requested Scene1 has finished loading,
            // because the spawn points, the final route and the enemies are looked up by name or
            // tag in that scene.
            if (empiezaJuego && (Application.isLoadingLevel == false) && primeraVez)
            {
                GameObject spawnPlayer1WayPoint = GameObject.Find("SpawnPlayer1");
                GameObject spawnPlayer2WayPoint = GameObject.Find("SpawnPlayer2");
                GameObject spawnPlayer3WayPoint = GameObject.Find("SpawnPlayer3");
                manager.gameDataRef.player1.transform.position = spawnPlayer1WayPoint.transform.position;
                manager.gameDataRef.player2.transform.position = spawnPlayer2WayPoint.transform.position;
                manager.gameDataRef.player3.transform.position = spawnPlayer3WayPoint.transform.position;
                manager.gameDataRef.player1.transform.localEulerAngles = spawnPlayer1WayPoint.transform.localEulerAngles;
                manager.gameDataRef.player2.transform.localEulerAngles = spawnPlayer2WayPoint.transform.localEulerAngles;
                manager.gameDataRef.player3.transform.localEulerAngles = spawnPlayer3WayPoint.transform.localEulerAngles;

                // Navigation, character control and mouse control are enabled so the characters
                // can be played after the introduction.
                manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;

                manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = true;

                manager.GetComponent<ControlMouse>().enabled = true;

                Metodos.InicializarHabilidadesPlayer1Level1(manager.gameDataRef.player1);
                Metodos.InicializarHabilidadesPlayer2Level1(manager.gameDataRef.player2);
                Metodos.InicializarHabilidadesPlayer3Level1(manager.gameDataRef.player3);

                Metodos.InicializarCamaraPlayer1Level1(manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer2Level1(manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer3Level1(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>());

                // The children of TravellingFinal are read now and kept in gameDataRef.
                manager.gameDataRef.tTravellingFinalLevel1 = GameObject.Find("TravellingFinal").GetComponentsInChildren<ControlTravelling>();


                // Every object tagged Enemy in the loaded scene is registered in the game data's
                // enemy list.
                GameObject[] arrayEnemigosAsignar = GameObject.FindGameObjectsWithTag("Enemy");
                for (int i = 0; i < arrayEnemigosAsignar.Length; i++)
                {

                    manager.gameDataRef.addEnemigo(arrayEnemigosAsignar[i]);
                }

                // Runs after the characters, cameras and enemies are set, so Metodos receives the
                // filled game data.
                Metodos.setGameData(this.manager.gameDataRef);

                manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.TravellingLevel1;

                primeraVez = false;
            }



            // Route setup places the travelling object on the first waypoint and turns it toward
            // the second, so the route needs at least two waypoints. GetComponentsInChildren also
            // returns a ControlTravelling on the Travelling object itself.
            if (!cargandoEscena && inicializarTravelling)
            {
                tTravellingPos = GameObject.Find("Travelling").GetComponentsInChildren<ControlTravelling>();
                manager.gameDataRef.playerTravelling.transform.position = tTravellingPos[pos].gameObject.transform.position;
                pos = 1;
                destTravelling = tTravellingPos[pos].gameObject.transform;
                manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position - manager.gameDataRef.playerTravelling.transform.position;

                inicializarTravelling = false;
                ejecutarTravelling = true;
            }


            if (escenaPreparada && ejecutarTravelling)
            {
                // Within 1.5 units the target counts as reached, and the object waits there for
                // the waypoint's tiempoEspera seconds.
                if (Vector3.Distance(destTravelling.position, manager.gameDataRef.playerTravelling.transform.position) < 1.5f)
                {
                    // After the wait, the next waypoint becomes the target and the object turns
                    // toward it; past the last one, the route ends and the game start is
                    // requested.
                    if (controlParada > tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().tiempoEspera)
                    {
                        controlParada = 0.0f;
                        pos++;
                        if (pos < tTravellingPos.Length)
                        {
                            destTravelling = tTravellingPos[pos].gameObject.transform;
                            manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position - manager.gameDataRef.playerTravelling.transform.position;
                        }
                        else
                        {
                            this.ejecutarTravelling = false;
                            this.ejecutarJuego = true;
                        }
                    }
                    else
                    {
                        controlParada = controlParada + Time.deltaTime;
                        // A waypoint value of 1000 leaves the camera angle or distance unchanged;
                        // any other stopped value is applied on every update while waiting.
                        if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionParado != 1000f)
                        {
                            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionParado);
                        }
                        if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaParado != 1000f)
                        {
                            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaParado);
                        }
                    }
                }
                else
                {
                    // While moving, the waypoint's movement angle and distance go to camera 4. The
                    // object advances along its forward axis at velocidadMovimiento units per
                    // second, or 30 when that value is 1000; for example, 30 at 0.02 seconds per
                    // update moves 0.6 units.
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionMovimento != 1000f)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionMovimento);
                    }
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaMovimiento != 1000f)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaMovimiento);
                    }
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().velocidadMovimiento != 1000f)
                    {
                        manager.gameDataRef.playerTravelling.transform.Translate(Vector3.forward * Time.deltaTime * tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().velocidadMovimiento);
                    }
                    else
                    {
                        manager.gameDataRef.playerTravelling.transform.Translate(Vector3.forward * Time.deltaTime * 30);
                    }
                }
            }


            // Holding Escape ends the route at any point; the actual state switch still happens in
            // ShowIt.
            if (Input.GetKey(KeyCode.Escape))
            {
                this.ejecutarTravelling = false;
                this.ejecutarJuego = true;
            }

        }

        /// <summary>
        /// Muestra el estado de entrada del juego.
        /// </summary>
        public void ShowIt()
        {
            // Until escenaPreparada is set, ShowIt only draws the full-screen splash with the
            // loading cursor and returns.
            if (escenaPreparada == false)
            {

                Cursor.SetCursor(manager.gameDataRef.imgCurLoading, Vector2.zero, CursorMode.Auto);

                if (Application.isLoadingLevel)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1, ScaleMode.StretchToFill);
                    return;
                }
                else
                {
                    // Loading has finished, so route setup in StateUpdate can run, while the
                    // splash stays for two more seconds.
                    this.cargandoEscena = false;
                    this.controlTiempoExtra += Time.deltaTime;
                    if (this.controlTiempoExtra < 2.0f)
                    {
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1, ScaleMode.StretchToFill);
                        return;
                    }
                    else
                    {
                        escenaPreparada = true;
                    }
                }
            }
            else
            {
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

                int idtextBox;
                bool comparar = false;
                // The text box slides down one pixel per call while the route index is below 5 and
                // back up from index 5 on, clamped between -heightTextBox and 0.
                if (pos < 5)
                {
                    idtextBox = 1;
                }
                else
                {
                    idtextBox = 1;
                    comparar = true;
                }

                if (!comparar)
                {
                    posY_textBox += 1;
                    if (posY_textBox > 0)
                    {
                        posY_textBox = 0;
                    }
                }
                else
                {
                    posY_textBox -= 1;
                    if (posY_textBox < -heightTextBox)
                    {
                        posY_textBox = -heightTextBox;
                    }
                }

                Texture2D mensaje = null;
                if (idtextBox == 1)
                {
                    mensaje = manager.gameObject.GetComponent<GameData>().imgTextBox1;
                }

                if (mensaje != null)
                {
                    GUI.DrawTexture(new Rect((Screen.width - this.widthTextBox), posY_textBox, this.widthTextBox, this.heightTextBox), mensaje, ScaleMode.StretchToFill);
                }

                // When the id differs from the previous call, the box goes back above the screen;
                // on the first call this happens after it has been drawn at its start position.
                if (idtextBox != idTextBox_ant)
                {
                    posY_textBox = -heightTextBox;
                }
                idTextBox_ant = idtextBox;

                // A fixed 280 by 50 label is centred horizontally, 60 pixels above the bottom
                // edge.
                GUI.DrawTexture(new Rect(Screen.width * 0.5f - 140, Screen.height - 60, 280, 50), manager.gameDataRef.labelSkipTravelling, ScaleMode.StretchToFill);
            }

            // Restores faster zoom and rotation on camera 4 and hands over to the state of the
            // character chosen at game start; any other value keeps this state running.
            if (this.ejecutarJuego)
            {
                manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().zoomSpeed = 2f;
                manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().rotationSpeed = 3f;

                switch (manager.gameDataRef.playerSeleccInicioJuego)
                {
                    case 1:
                        manager.SwitchState(new PlayStateScene1_1(manager));
                        break;
                    case 2:
                        manager.SwitchState(new PlayStateScene1_2(manager));
                        break;
                    case 3:
                        manager.SwitchState(new PlayStateScene1_3(manager));
                        break;
                }
            }
        }
    }
}
