/*
 * Handles the active character reaching this trigger on the tutorial's final island. Start finds
 * the GameManager object with its GameData and GameDataTutorial, then the three final spawn
 * points, and fills the tutorial's three travelling tables from the children of named scene
 * objects. When a character enters and its Identidad id matches gDataTuorial.playerActivo, its
 * arrow is hidden and it is sent to its spawn point. The travelling player is then moved to where
 * the character entered, and the state manager switches to TravellingStateSceneTutorial. The stay
 * and exit handlers read the Identidad but do nothing with it.
 */
using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.States;
using Assets.Code.Camaras;

namespace Assets.Code.Tutorial
{
    public class ControlIslaFinalTutorial : MonoBehaviour
    {

        public GameObject flechaPlayer1;
        public GameObject flechaPlayer2;
        public GameObject flechaPlayer3;

        private GameObject managerRef;
        private GameData gData;
        private GameDataTutorial gDataTuorial;

        private GameObject objPosFinalPlayer1;
        private GameObject objPosFinalPlayer2;
        private GameObject objPosFinalPlayer3;
        
        // Use this for initialization
        void Start()
        {
            // GameObject.Find searches by name among active objects, so GameManager, the three
            // spawns and the three TravellingTipo objects must exist and be active when Start
            // runs.
            managerRef = GameObject.Find("GameManager");
            gDataTuorial = managerRef.GetComponent<GameDataTutorial>();
            gData = managerRef.GetComponent<GameData>();

            objPosFinalPlayer1 = GameObject.Find("SpawnFinalPlayer1");
            objPosFinalPlayer2 = GameObject.Find("SpawnFinalPlayer2");
            objPosFinalPlayer3 = GameObject.Find("SpawnFinalPlayer3");


            // Every ControlTravelling on each named object or its children is collected, and the
            // tables are stored on GameDataTutorial, not here.
            gDataTuorial.tablaTravellingTipo0 = GameObject.Find("TravellingTipo0").GetComponentsInChildren<ControlTravelling>();
            gDataTuorial.tablaTravellingTipo1 = GameObject.Find("TravellingTipo1").GetComponentsInChildren<ControlTravelling>();
            gDataTuorial.tablaTravellingTipo2 = GameObject.Find("TravellingTipo2").GetComponentsInChildren<ControlTravelling>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnTriggerEnter(Collider other)
        {
            Identidad id = other.gameObject.GetComponent<Identidad>();

            // Colliders without an Identidad are ignored.
            if (id != null)
            {
                // A character other than the active one passes through with no effect. Since
                // playerActivo holds a single value, at most one of the three blocks runs for each
                // entry.
                if (id.getId().Equals("Player1") && gDataTuorial.playerActivo == 1)
                {
                    flechaPlayer1.GetComponent<ControlFlechaTutorial>().ocultarFlecha();
                    // The third argument differs per character: 7 for Player1, 5.8 for Player2 and
                    // 5.0 for Player3.
                    other.gameObject.GetComponent<ControlPersonaje>().moverDestino(objPosFinalPlayer1.transform.position, Vector3.zero, 7f, false);

                    // tipoTravelling depends on the modality. In modality 0, Player1 gets 1 and
                    // Player2 gets 2; in any other modality both get 0, and Player3 gets 0 in
                    // every modality.
                    if (gDataTuorial.tipoModalidadTutorial == 0)
                    {
                        gDataTuorial.tipoTravelling = 1;
                        // playerTravelling is placed at the entering character's position before
                        // the new state is constructed and switched in.
                        managerRef.GetComponent<GameData>().playerTravelling.transform.position = other.gameObject.transform.position;
                        managerRef.GetComponent<StateManager>().SwitchState(new TravellingStateSceneTutorial(managerRef.GetComponent<StateManager>()));
                    }
                    else
                    {
                        gDataTuorial.tipoTravelling = 0;
                        managerRef.GetComponent<GameData>().playerTravelling.transform.position = other.gameObject.transform.position;
                        managerRef.GetComponent<StateManager>().SwitchState(new TravellingStateSceneTutorial(managerRef.GetComponent<StateManager>()));
                    }                    
                }
                if (id.getId().Equals("Player2") && gDataTuorial.playerActivo == 2)
                {
                    flechaPlayer2.GetComponent<ControlFlechaTutorial>().ocultarFlecha();
                    other.gameObject.GetComponent<ControlPersonaje>().moverDestino(objPosFinalPlayer2.transform.position, Vector3.zero, 5.8f, false);

                    if (gDataTuorial.tipoModalidadTutorial == 0)
                    {
                        gDataTuorial.tipoTravelling = 2;
                        managerRef.GetComponent<GameData>().playerTravelling.transform.position = other.gameObject.transform.position;
                        managerRef.GetComponent<StateManager>().SwitchState(new TravellingStateSceneTutorial(managerRef.GetComponent<StateManager>()));
                    }
                    else
                    {
                        gDataTuorial.tipoTravelling = 0;
                        managerRef.GetComponent<GameData>().playerTravelling.transform.position = other.gameObject.transform.position;
                        managerRef.GetComponent<StateManager>().SwitchState(new TravellingStateSceneTutorial(managerRef.GetComponent<StateManager>()));
                    }
                }
                if (id.getId().Equals("Player3") && gDataTuorial.playerActivo == 3)
                {
                    flechaPlayer3.GetComponent<ControlFlechaTutorial>().ocultarFlecha();
                    other.gameObject.GetComponent<ControlPersonaje>().moverDestino(objPosFinalPlayer3.transform.position, Vector3.zero, 5.0f, false);
                    gDataTuorial.tipoTravelling = 0;
                    managerRef.GetComponent<GameData>().playerTravelling.transform.position = other.gameObject.transform.position;
                    managerRef.GetComponent<StateManager>().SwitchState(new TravellingStateSceneTutorial(managerRef.GetComponent<StateManager>()));
                }
            }
        }
        void OnTriggerStay(Collider other)
        {
            Identidad id = other.gameObject.GetComponent<Identidad>();

            if (id != null)
            { }
        }
        void OnTriggerExit(Collider other)
        {
            Identidad id = other.gameObject.GetComponent<Identidad>();

            if (id != null)
            { }
        }
    }
}
