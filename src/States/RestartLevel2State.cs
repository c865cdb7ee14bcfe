/*
 * Waits for Scene0 to finish loading while showing a splash, then resets the characters and
 * cameras and moves on to PlayStateScene2_TravellingInicial with scene id 2. StateUpdate detects
 * the end of loading, and ShowIt does the reset and the switch.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Otros;
using Assets.Code.Characters;
using Assets.Code.Camaras;

namespace Assets.Code.States {
    public class RestartLevel2State : IStateBase {
        private StateManager manager;
        private float controlTiempo;
        private bool cambiarSplash;
        /// <summary>
        /// Cleared only once Scene0 is loaded and no load is in progress; until then ShowIt draws
        /// loadingStateSplash3.
        /// </summary>
        private bool cargandoEscena0;

        public RestartLevel2State(StateManager managerRef) {
            manager = managerRef;
            cargandoEscena0 = true;
        }

        public void StateUpdate() {
            if (!Application.isLoadingLevel && Application.loadedLevelName == "Scene0") {
                cargandoEscena0 = false;
            }
             
        }

        /// <summary>
        /// Reactivates the three players, moves them all to one fixed position and restores their
        /// energy to 100. It also lets the camera control respond to the loaded scene and turns off
        /// collisions between the CabezaG4R and Ignore Raycast layers.
        /// </summary>
        private void inicializarJuego() {
            manager.gameDataRef.camaraGUI.camera.gameObject.SetActive(false);
            manager.gameDataRef.player1.SetActive(true);
            manager.gameDataRef.player2.SetActive(true);
            manager.gameDataRef.player3.SetActive(true);
            manager.gameDataRef.player1.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
            manager.gameDataRef.player2.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
            manager.gameDataRef.player3.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
            manager.gameDataRef.player1.GetComponent<StatePlayer>().setEnergia(100.0f);
            manager.gameDataRef.player2.GetComponent<StatePlayer>().setEnergia(100.0f);
            manager.gameDataRef.player3.GetComponent<StatePlayer>().setEnergia(100.0f);
            manager.gameDataRef.controlDeCamaras.OnGameSceneLoaded();
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CabezaG4R"), LayerMask.NameToLayer("Ignore Raycast"));
        }

        public void ShowIt() {
            if (!cargandoEscena0) {
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
                // The reset runs immediately before the state switch, so it happens only once.
                inicializarJuego();
                manager.gameDataRef.IdEscenaActual = 2;
                manager.SwitchState(new PlayStateScene2_TravellingInicial(manager));
            } else {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash3, ScaleMode.StretchToFill);
            }
        }
    }
}
