/*
 * Shows a loading splash until Scene0 is the loaded level, then resets the three players, sets the
 * tutorial mode to 1 and switches to PlayStateSceneTutorial_1. StateUpdate clears the loading
 * flag, and ShowIt then takes the handoff branch on its next call. Unlike the variant that
 * restarts all tutorials, the loading branch here does not set a loading cursor, so the cursor
 * stays as it was until the switch.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Tutorial;

namespace Assets.Code.States
{
    public class RestartLevelTutorial_1 : IStateBase
    {
        private StateManager manager;
        private float controlTiempo = 0;
        private bool cambiarSplash = false;
        /// <summary>
        /// Set to true in the constructor and only ever changed to false; it picks ShowIt's branch.
        /// </summary>
        private bool cargandoEscena0;
        
        public RestartLevelTutorial_1(StateManager managerRef)
        {
            manager = managerRef;
            cargandoEscena0 = true;
        }

        public void StateUpdate()
        {
            // Requires both that loading has finished and that the active level is named Scene0.
            // Any other loaded scene keeps the splash showing.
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
                // Sets the normal cursor just before the handoff; the loading branch never changes
                // the cursor.
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
                
                // Players are reset and the mode is written before SwitchState, so both are in
                // place when the new state is constructed.
                inicializarJuego();
                manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial = 1;//1 es para el tutorial 1
                manager.SwitchState(new PlayStateSceneTutorial_1(manager));

            }
            else
            {   
                // Uses loadingStateSplash1, drawn over the whole screen on every GUI call until
                // the flag clears.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1, ScaleMode.StretchToFill);
            }
        }


        private void inicializarJuego()
        {
            // Hides the GUI camera's object, reactivates the three players, places them all at the
            // same point 500 units up with energy 100, and then notifies the camera controller.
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
