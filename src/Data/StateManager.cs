/*
 * Drives the game through a swappable IStateBase: Update and OnGUI forward each frame to the
 * active state, and SwitchState replaces it. Only one manager survives scene loads, kept through a
 * static reference. Start picks the first state from the origenLlamada value stored on the
 * persistent "ControlSistema" object. Each Restart method writes a new origin there, destroys the
 * cameras and this manager, then reloads "Scene0", so the manager created in the reloaded scene
 * reads that origin and starts in the matching state.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.States;
using Assets.Code.Characters;
using Assets.Code.Otros;

namespace Assets.Code.Data
{
    public class StateManager : MonoBehaviour
    {
        /// <summary>
        /// Static reference to the surviving manager; Awake uses it to destroy any later copy.
        /// </summary>
        static StateManager instanceRef;

        int numLlamadas = 0;
        float tiempoClock;
        int frameRate = 0;

        /// <summary>
        /// Null until Start runs, which is why Update and OnGUI check it before forwarding.
        /// </summary>
        IStateBase activeState;

        [HideInInspector]
	    public GameData gameDataRef;
	
        void Awake() 
        {
            // After a Restart method destroys this object, Unity's overloaded equality makes the
            // destroyed reference compare equal to null, so the manager in the reloaded scene
            // takes over as the single instance.
            if(instanceRef == null)
            {
                instanceRef = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                DestroyImmediate(gameObject);           
            }
        }
        void Start () {
            numLlamadas = 0;
            tiempoClock = 0;

            // Requires a "ControlSistema" object with a StateSistema component in the scene; if
            // Find returns null, the GetComponent calls below throw.
            GameObject auxiliar_3 = GameObject.Find("ControlSistema");

            // The branches are tested in order and the first match wins, so each restart or
            // tutorial origin takes priority over the menu video check.
            if (auxiliar_3.GetComponent<StateSistema>().origen == origenLlamada.RestartLevel1)
            {
                activeState = new RestartLevel1State(this);
            }
            else if (auxiliar_3.GetComponent<StateSistema>().origen == origenLlamada.RestartLevel2)
            {
                activeState = new RestartLevel2State(this);
            }
            else if (auxiliar_3.GetComponent<StateSistema>().origen == origenLlamada.RestartTutorialModoCompleto)
            {
                activeState = new RestartLevelTutorialTodo(this);
            }
            else if (auxiliar_3.GetComponent<StateSistema>().origen == origenLlamada.RestartTutorialModoPlayer1)
            {
                activeState = new RestartLevelTutorial_1(this);
            }
            else if (auxiliar_3.GetComponent<StateSistema>().origen == origenLlamada.RestartTutorialModoPlayer2)
            {
                activeState = new RestartLevelTutorial_2(this);
            }
            else if (auxiliar_3.GetComponent<StateSistema>().origen == origenLlamada.RestartTutorialModoPlayer3)
            {
                activeState = new RestartLevelTutorial_3(this);
            }
            else if (auxiliar_3.GetComponent<StateSistema>().origen == origenLlamada.PantallaTutorial)
            {
                activeState = new TutorialState(this);
            }
            else if (this.GetComponent<GameData>().mostrarVideoInicial && GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen == origenLlamada.PantallaMenu)
            {
                // Mostrar video de inicio
                activeState = new VideoInicialState(this);
            }
            else
            {
                // Reached for any other origin, or from the menu with mostrarVideoInicial false;
                // for example, origen PantallaJuego, which Restart1 sets, lands here.
                activeState = new BeginState(this);
            }

            // Assigned only after the starting state has been constructed; Update and the Restart
            // methods read it afterwards.
            gameDataRef = this.GetComponent<GameData>();
        }

        void Update()
        {
            if(activeState != null)
            {

                // If any one of the three players is dead, game over is set every frame while that
                // player stays dead. It is set before the state updates, so the state sees the
                // flag in the same frame.
                if(gameDataRef.player1.GetComponent<StatePlayer>().getDeath() 
                    || gameDataRef.player2.GetComponent<StatePlayer>().getDeath()
                    || gameDataRef.player3.GetComponent<StatePlayer>().getDeath())
                {
                    gameDataRef.setGameOver(true);
                }


                activeState.StateUpdate();
            }
        }

        void OnGUI()
        {
            if (activeState != null)
                activeState.ShowIt();
        }

        /// <summary>
        /// The new state takes effect in the next Update and OnGUI call; no exit or enter step runs
        /// here.
        /// </summary>
        public void SwitchState(IStateBase newState)
        {
            activeState = newState;
        }

        // Metodo que llama el evento del menu pausa
        public void Restart1()
        {
            // PantallaJuego matches none of the origin branches in Start, so the reloaded scene
            // begins in BeginState.
            GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen = origenLlamada.PantallaJuego;
            gameDataRef.controlDeCamaras.DestroyCameras();
            // The origin must be written before this object and the scene go away, because the
            // next manager's Start reads it.
            DestroyImmediate(gameObject);
            Application.LoadLevel("Scene0");

        }
        // Metodo que llama el evento del menu pausa (Reiniciar nivel o terminado satisfactoriamente un nivel)
        public void Restart2()
        {
            // In the reloaded scene, Start maps RestartLevel1 to RestartLevel1State.
            GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen = origenLlamada.RestartLevel1;
            gameDataRef.controlDeCamaras.DestroyCameras();
            DestroyImmediate(gameObject);
            Application.LoadLevel("Scene0");
        }
        // Metodo que llama el evento del menu pausa (Reiniciar nivel o terminado satisfactoriamente un nivel)
        public void Restart3()
        {
            // In the reloaded scene, Start maps RestartLevel2 to RestartLevel2State.
            GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen = origenLlamada.RestartLevel2;
            gameDataRef.controlDeCamaras.DestroyCameras();
            DestroyImmediate(gameObject);
            Application.LoadLevel("Scene0");
        }
        // Metodo que llama el evento del menu pausa (Reiniciar nivel o terminado satisfactoriamente un nivel)
        public void Restart4(int modalidadTutorial)
        {
            // Values 0 to 3 select the full tutorial or the player 1, 2 or 3 tutorial. Any other
            // value leaves the stored origin unchanged, so the previous origin decides the next
            // starting state.
            if (modalidadTutorial == 0)
            {
                GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen = origenLlamada.RestartTutorialModoCompleto;
            }
            else if (modalidadTutorial == 1)
            {
                GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen = origenLlamada.RestartTutorialModoPlayer1;
            }
            else if (modalidadTutorial == 2)
            {
                GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen = origenLlamada.RestartTutorialModoPlayer2;
            }
            else if (modalidadTutorial == 3)
            {
                GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen = origenLlamada.RestartTutorialModoPlayer3;
            }

            gameDataRef.controlDeCamaras.DestroyCameras();
            DestroyImmediate(gameObject);
            Application.LoadLevel("Scene0");
        }
        // Metodo que llama el evento del menu pausa
        public void Restart5()
        {
            // In the reloaded scene, Start maps PantallaTutorial to TutorialState.
            GameObject.Find("ControlSistema").GetComponent<StateSistema>().origen = origenLlamada.PantallaTutorial;
            gameDataRef.controlDeCamaras.DestroyCameras();
            DestroyImmediate(gameObject);
            Application.LoadLevel("Scene0");
        }

    }
}
