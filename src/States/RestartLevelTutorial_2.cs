/*
 * Shows the second loading splash until Scene0 is the loaded level. It then resets the three
 * players, sets the tutorial mode to 2 and switches to PlayStateSceneTutorial_2. StateUpdate only
 * clears the loading flag, and ShowIt, which draws with GUI calls, performs the reset and the
 * switch on its next call. No loading cursor is set while waiting.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Tutorial;

namespace Assets.Code.States
{
    public class RestartLevelTutorial_2 : IStateBase
    {
        private StateManager manager;
        private float controlTiempo = 0;
        private bool cambiarSplash = false;
        /// <summary>
        /// True from construction until StateUpdate sees Scene0 fully loaded, and it is never set
        /// back.
        /// </summary>
        private bool cargandoEscena0;
        
        public RestartLevelTutorial_2(StateManager managerRef)
        {
            manager = managerRef;
            cargandoEscena0 = true;
        }

        public void StateUpdate()
        {
            // Both conditions must hold: no level load in progress and the active level named
            // Scene0.
            if (!Application.isLoadingLevel)
            {
                if (Application.loadedLevelName == "Scene0")
                {
                    cargandoEscena0 = false;
                }
            }
        }

        public void ShowIt()
        {
            if (!cargandoEscena0)
            {
                // Restores the normal cursor right before leaving this state.
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
                
                // The reset and the mode value are applied before SwitchState, so the new state
                // starts with them already in place.
                inicializarJuego();
                manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial = 2;//2 es para el tutorial 2
                manager.SwitchState(new PlayStateSceneTutorial_2(manager));

            }
            else
            {
                // Draws loadingStateSplash2 across the full screen on each GUI call while waiting.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
            }
        }


        private void inicializarJuego()
        {
            // Hides the GUI camera's object, then reactivates all three players, places them at
            // one shared point 500 units up, resets their energy to 100 and informs the camera
            // controller.
            manager.gameDataRef.camaraGUI.camera.gameObject.SetActive(false);
            manager.gameDataRef.player1.SetActive(true);
            manager.gameDataRef.player2.SetActive(true);
            manager.gameDataRef.player3.SetActive(true);
            
            manager.gameDataRef.player1.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
            manager.gameDataRef.player2.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
            manager.gameDataRef.player3.transform.position = new Vector3(0.0f, 500.0f, 0.0f);
            manager.gameDataRef.player1.GetComponent<StatePlayer>().setEnergia(100);
            manager.gameDataRef.player2.GetComponent<StatePlayer>().setEnergia(100);
            manager.gameDataRef.player3.GetComponent<StatePlayer>().setEnergia(100);
            manager.gameDataRef.controlDeCamaras.OnGameSceneLoaded();

            //Desactivando Colisiones
            Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CabezaG4R"), LayerMask.NameToLayer("Ignore Raycast"));
        }

    }
}
