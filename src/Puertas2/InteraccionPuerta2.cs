/*
 * A switch for a ControlPuerta2 door. Every frame both orb renderers show orbVerde while the door
 * reports puertaHabilitada and orbRojo otherwise, and accionarPuerta plays the switch sound before
 * toggling the door.
 */
namespace Assets.Code.Puertas2 {
    using Assets.Code.Characters;
    using Assets.Code.Sonido;
    using UnityEngine;

    public class InteraccionPuerta2 : MonoBehaviour {

        public GameObject puerta;
        public Transform posicionPonerLlave;
        public bool necesitaLlave;
        public MeshRenderer orb;
        public MeshRenderer orb1;
        public Material orbVerde;
        public Material orbRojo;
        /// <summary>
        /// Set by accionarPuerta and read through estaPuertaAccionada; nothing in this class sets
        /// it back to false.
        /// </summary>
        private bool puertaAccionada;

        // Use this for initialization
        void Start() {
            this.puertaAccionada = false;
        }

        // Update is called once per frame
        void Update() {
            // GetComponent looks only on puerta itself, not on its children as the lever classes
            // do.
            if (this.puerta.GetComponent<ControlPuerta2>().puertaHabilitada()) {
                this.orb.material = orbVerde;
                this.orb1.material = orbVerde;
            }else {
                this.orb.material = orbRojo;
                this.orb1.material = orbRojo;
            }
        }

        public void accionarPuerta() {
            this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1, 10, 500);
            this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
            this.puerta.GetComponent<ControlPuerta2>().accionarPuerta();
            this.puertaAccionada = true;
        }

        public bool estaPuertaAccionada() {
            return this.puertaAccionada;
        }
    }
}
