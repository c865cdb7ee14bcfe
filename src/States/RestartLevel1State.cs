/*
 * Restarts level 1. It waits for Scene0 to finish loading while ShowIt draws the loading splash,
 * then resets the characters and cameras. It then moves on, either to the playing state of the
 * character chosen at game start or to the PlayStateScene1_5 introduction when mostrarTravelling
 * is set.
 */
using Assets.Code.Data;
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Characters;
using Assets.Code.Camaras;
using Assets.Code.Sonido;

namespace Assets.Code.States
{
    /// <summary>
    /// Estado inicial de entrada del juego.
    /// </summary>
    public class RestartLevel1State : IStateBase
    {
        private StateManager manager;

        private float controlTiempo;

        private bool cambiarSplash;
        /// <summary>
        /// Stays true until StateUpdate sees Scene0 loaded with no level loading; ShowIt keeps
        /// drawing the splash until then.
        /// </summary>
        private bool cargandoEscena0;

        /// <summary>
        /// Inicializa el estado de entrada del juego.
        /// </summary>
        /// <param name="managerRef">Referencia al manager de estados del juego.</param>
        public RestartLevel1State(StateManager managerRef)
        {
            this.manager = managerRef;

            this.cargandoEscena0 = true;
        }

        public void StateUpdate()
        {
            if (!Application.isLoadingLevel && Application.loadedLevelName == "Scene0")
            {
                this.cargandoEscena0 = false;
            }
        }

        /// <summary>
        /// Hides the GUI camera and reactivates the three characters at (0, 500, 0) with energy
        /// 100. It then lets the camera control handle the loaded scene and stops collisions
        /// between the CabezaG4R and Ignore Raycast layers.
        /// </summary>
        private void inicializarJuego()
        {
            manager.gameDataRef.camaraGUI.camera.gameObject.SetActive(false);

            manager.gameDataRef.player1.SetActive(true);
            manager.gameDataRef.player2.SetActive(true);
            manager.gameDataRef.player3.SetActive(true);

            manager.gameDataRef.player1.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
            manager.gameDataRef.player2.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
            manager.gameDataRef.player3.transform.position = new Vector3(0.0f, 500.0f, 0.0f);

            manager.gameDataRef.player1.GetComponent<StatePlayer>().setEnergia(100f);
            manager.gameDataRef.player2.GetComponent<StatePlayer>().setEnergia(100f);
            manager.gameDataRef.player3.GetComponent<StatePlayer>().setEnergia(100f);

            manager.gameDataRef.controlDeCamaras.OnGameSceneLoaded();

            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CabezaG4R"), LayerMask.NameToLayer("Ignore Raycast"));
        }

        /// <summary>
        /// Muestra el estado de entrada del juego.
        /// </summary>
        public void ShowIt()
        {
            // Runs once loading is over: reset, scene id 1 and the state switch all happen in the
            // same call.
            if (!this.cargandoEscena0)
            {
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

                this.inicializarJuego();

                this.manager.gameDataRef.IdEscenaActual = 1;

                if (this.manager.gameDataRef.mostrarTravelling == false)
                {
                    switch (this.manager.gameDataRef.playerSeleccInicioJuego)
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
                else
                {
                    manager.SwitchState(new PlayStateScene1_5(manager));
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1, ScaleMode.StretchToFill);
            }
        }
    }
}
