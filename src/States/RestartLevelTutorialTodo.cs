/*
 * Shows a loading splash with the loading cursor until Scene0 is the loaded level. Once Scene0 is
 * ready it resets the three players, sets the tutorial mode to 0 and hands control to
 * PlayStateSceneTutorial_1. StateUpdate only clears the loading flag. ShowIt does the drawing and
 * the handoff, and because it uses GUI calls it has to run during Unity's GUI pass. The switch
 * therefore happens on the first GUI call after the flag clears.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Tutorial;

namespace Assets.Code.States
{
    public class RestartLevelTutorialTodo : IStateBase
    {
        private StateManager manager;
        private float controlTiempo = 0;
        private bool cambiarSplash = false;
        /// <summary>
        /// Set to true in the constructor and only ever changed to false; it decides which branch
        /// ShowIt takes.
        /// </summary>
        private bool cargandoEscena0;
        
        public RestartLevelTutorialTodo(StateManager managerRef)
        {
            manager = managerRef;
            cargandoEscena0 = true;
        }

        public void StateUpdate()
        {
            // The flag clears only when no level load is in progress and the active level is named
            // Scene0. If any other scene ends up loaded, the splash stays up.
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
                // Swaps back from the loading cursor that the else branch set on every earlier GUI
                // call.
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
                
                inicializarJuego();   
                manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial = 0;//0 es para todos los tutoriales
                // inicializarJuego and the mode assignment both run before SwitchState, so the
                // players and the mode are already set when the next state is built.
                manager.SwitchState(new PlayStateSceneTutorial_1(manager));

            }
            else
            {   
                Cursor.SetCursor(manager.gameDataRef.imgCurLoading, Vector2.zero, CursorMode.Auto);
                // Redrawn on every GUI call while loading, stretched to the full screen size.
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1, ScaleMode.StretchToFill);
            }
        }


        private void inicializarJuego()
        {
            // Hides the GUI camera's object and reactivates all three players, which may have been
            // hidden by an earlier state.
            manager.gameDataRef.camaraGUI.camera.gameObject.SetActive(false);
            manager.gameDataRef.player1.SetActive(true);
            manager.gameDataRef.player2.SetActive(true);
            manager.gameDataRef.player3.SetActive(true);
            
            // All three players are put at the same point, 500 units up, with energy reset to 100,
            // before the camera controller is told the game scene is loaded.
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
