/*
 * Sets up the start of the second level. If another scene is active it loads Scene2, selects
 * player 1 and configures camera 1. It then waits for loading to finish before placing the three
 * characters at their spawn points and switching on their navigation and control. The constructor
 * prepares the shared game data, StateUpdate does a one-time placement guarded by primeraVez, and
 * ShowIt covers the screen with a splash during the load and for a while after it. When the
 * preparation sequence is turned off in the game data, control passes straight to
 * PlayStateScene2_1.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Camaras;
using Assets.Code.Otros;
using Assets.Code.Mouse;
using Assets.Code.Boss.IA;
using Assets.Code.Characters;

namespace Assets.Code.States {
    public class PlayStateScene2_inicio : IStateBase {
        private StateManager manager;

        private bool mostrarMapa2D;
        private bool empiezaJuego;
        /// <summary>
        /// Guards the placement block in StateUpdate so that it runs only once; it is cleared at
        /// the end of that block.
        /// </summary>
        private bool primeraVez;
        /// <summary>
        /// True only when this constructor started the load itself; ShowIt keeps the splash up
        /// while it is set and clears it after the extra delay.
        /// </summary>
        private bool cargandoEscena;

        private bool player1Visto;
        private bool player2Visto;
        private bool player3Visto;
        private float controlTiempo;
        /// <summary>
        /// Seconds accumulated in ShowIt after loading ends; the splash stays on screen until this
        /// reaches 4.
        /// </summary>
        private float controlTiempoExtra;
        private int idSlotPulsado;
        private bool boton0Pulsado;
        private bool subirInclinacion;
        private bool bajarInclinacion;
        private bool pressKey;

        public PlayStateScene2_inicio(StateManager managerRef) {
            manager = managerRef;
            // When the scene is already loaded, StateUpdate runs the placement block straight
            // away and no splash is drawn.
            if (Application.loadedLevelName != "Scene2") {
                // StateUpdate checks Application.isLoadingLevel before it touches the spawn
                // points, so the placement waits until this load has finished.
                Application.LoadLevel("Scene2");
                empiezaJuego = true;
                cargandoEscena = true;
            } else {
                empiezaJuego = true;
                cargandoEscena = false;
            }
            // Camera 1 follows player 1 one unit above its pivot, at distance 6 and target angle
            // 120, with zooming and rotation turned off.
            manager.gameDataRef.controlDeCamaras.switchCamera(1);
            manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.up;
            manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().setDistancia(6.0f);
            manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().setTargetAngle(120.0f);
            manager.GetComponent<GameDataLevel2>().flecha1.SetActive(true);
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            ElementosGUI.inicializarGUI(managerRef);
            // Player 1 starts as the only selected character: both the base model flag and the
            // selection flag are true only for it, which matches playerSeleccionado = 1 and single
            // selection.
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.playerSeleccionado = 1;
            manager.gameDataRef.seleccionMultipleHabilitada = false;
            manager.gameDataRef.setEstadoLevel2(0);
            manager.gameDataRef.trayectoriaPlayer1Level2Preparacion.Initialize();
            manager.gameDataRef.trayectoriaPlayer2Level2Preparacion.Initialize();
            manager.gameDataRef.trayectoriaPlayer3Level2Preparacion.Initialize();
            // Each trajectory array is filled from the children of a named scene object.
            // GetComponentsInChildren also returns the parent's own Transform at index 0, which is
            // why the preparation state starts walking from index 1.
            manager.gameDataRef.trayectoriaPlayer1Level2Preparacion = GameObject.Find("TrayectoriaPlayer1").GetComponentsInChildren<Transform>();
            manager.gameDataRef.trayectoriaPlayer2Level2Preparacion = GameObject.Find("TrayectoriaPlayer2").GetComponentsInChildren<Transform>();
            manager.gameDataRef.trayectoriaPlayer3Level2Preparacion = GameObject.Find("TrayectoriaPlayer3").GetComponentsInChildren<Transform>();
            primeraVez = true;
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;
            controlTiempo = 0.0f;
            controlTiempoExtra = 0.0f;
            idSlotPulsado = -1;
            boton0Pulsado = false;
            subirInclinacion = false;
            bajarInclinacion = false;
        }

        public void StateUpdate() {
            // All three conditions must hold: the constructor sets empiezaJuego, no level may be
            // loading, and primeraVez drops to false at the end so that later frames do nothing
            // here.
            if (empiezaJuego && !Application.isLoadingLevel && primeraVez) {
                GameObject spawnPlayer1 = GameObject.Find("SpawnPlayer1");
                GameObject spawnPlayer2 = GameObject.Find("SpawnPlayer2");
                GameObject spawnPlayer3 = GameObject.Find("SpawnPlayer3");
                // Positions and rotations are copied from the SpawnPlayer objects before the
                // NavMeshAgent and ControlPersonaje components are switched on.
                manager.gameDataRef.player1.transform.position = spawnPlayer1.transform.position;
                manager.gameDataRef.player2.transform.position = spawnPlayer2.transform.position;
                manager.gameDataRef.player3.transform.position = spawnPlayer3.transform.position;
                manager.gameDataRef.player1.transform.localEulerAngles = spawnPlayer1.transform.localEulerAngles;
                manager.gameDataRef.player2.transform.localEulerAngles = spawnPlayer2.transform.localEulerAngles;
                manager.gameDataRef.player3.transform.localEulerAngles = spawnPlayer3.transform.localEulerAngles;
                manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = true;
                Metodos.InicializarHabilidadesPlayer1Level2(manager.gameDataRef.player1);
                Metodos.InicializarHabilidadesPlayer2Level2(manager.gameDataRef.player2);
                Metodos.InicializarHabilidadesPlayer3Level2(manager.gameDataRef.player3);
                // Cameras 1 to 3 are prepared for players 1 to 3 in that order; camera 4 is left
                // for the preparation state.
                Metodos.InicializarCamaraPlayer1Level2(manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer2Level2(manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer3Level2(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>());
                // The boss is found by its tag and its NPCController is switched off, so it does
                // not act while this state is running.
                manager.gameDataRef.boss = GameObject.FindGameObjectWithTag("Boss");
                manager.gameDataRef.boss.GetComponent<NPCController>().enabled = false;
                manager.GetComponent<ControlMouse>().enabled = true;
                manager.gameDataRef.setEstadoLevel2(0);
                // The trajectories are read again here because the constructor may have run before
                // Scene2 finished loading; the preparation state walks these arrays.
                manager.gameDataRef.trayectoriaPlayer1Level2Preparacion.Initialize();
                manager.gameDataRef.trayectoriaPlayer2Level2Preparacion.Initialize();
                manager.gameDataRef.trayectoriaPlayer3Level2Preparacion.Initialize();
                manager.gameDataRef.trayectoriaPlayer1Level2Preparacion = GameObject.Find("TrayectoriaPlayer1").GetComponentsInChildren<Transform>();
                manager.gameDataRef.trayectoriaPlayer2Level2Preparacion = GameObject.Find("TrayectoriaPlayer2").GetComponentsInChildren<Transform>();
                manager.gameDataRef.trayectoriaPlayer3Level2Preparacion = GameObject.Find("TrayectoriaPlayer3").GetComponentsInChildren<Transform>();
                // Hands the game data to Metodos only after every reference above has been set.
                Metodos.setGameData(manager.gameDataRef);
                primeraVez = false;

                // When preparation is turned off, play starts at once. Otherwise this state stays
                // active with nothing left to do in StateUpdate, and only ShowIt keeps drawing.
                if (!manager.gameDataRef.mostrarPreparacionLevel2) {
                    manager.SwitchState(new PlayStateScene2_1(manager));
                } 
            }
        }

        public void ShowIt() {
            // The splash logic applies only when this state started the load. During loading the
            // splash is drawn and the menu button is skipped. After loading, Time.deltaTime is
            // summed, so three seconds later the total is about 3 and the splash still shows; at
            // 4, cargandoEscena clears for good.
            if (cargandoEscena) {
                if (Application.isLoadingLevel) {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
                    return;
                } else {
                    controlTiempoExtra += Time.deltaTime;
                    if (controlTiempoExtra < 4.0f) {
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
                        return;
                    } else {
                        cargandoEscena = false;
                    }
                }
            }
            // The main menu button is reached only on calls where no splash was drawn.
            ElementosGUI.mostrarBotonMenuPrincipal(manager, this);
        }

    }
}
