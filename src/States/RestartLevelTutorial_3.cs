/*
 * Shows the third loading splash until Scene0 is the loaded level. It then resets the three
 * players, sets the tutorial mode to 3 and switches to PlayStateSceneTutorial_3. StateUpdate
 * clears the loading flag once Scene0 is ready, and ShowIt, running in the GUI pass, performs the
 * reset and handoff on its next call. The cursor is left unchanged while waiting.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Tutorial;

namespace Assets.Code.States
{
    public class RestartLevelTutorial_3 : IStateBase
    {
        private StateManager manager;
        private float controlTiempo = 0;
        private bool cambiarSplash = false;
        /// <summary>
        /// Starts true and is only ever cleared; while true, ShowIt just draws the splash.
        /// </summary>
        private bool cargandoEscena0;
        
        public RestartLevelTutorial_3(StateManager managerRef)
        {
            manager = managerRef;
            cargandoEscena0 = true;
        }

        public void StateUpdate()
        {
            // The flag clears only after loading has ended and the active level is named Scene0.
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
                // Normal cursor restored immediately before the handoff.
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
                
                // Players are reset and the mode is written before SwitchState, so the new state
                // is built after both.
                inicializarJuego();
                manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial = 3; //3 es para el tutorial 3
                manager.SwitchState(new PlayStateSceneTutorial_3(manager));

            }
            else
            {
                // Draws loadingStateSplash3 stretched over the whole screen on each GUI call.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash3, ScaleMode.StretchToFill);
            }
        }


        private void inicializarJuego()
        {
            // Hides the GUI camera's object, reactivates the three players, puts them all at one
            // point 500 units up, resets their energy to 100 and tells the camera controller the
            // scene is loaded.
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
