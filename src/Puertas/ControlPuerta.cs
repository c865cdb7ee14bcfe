/*
 * Moves a door back and forth along its local forward axis at 1 unit per second in response to
 * accionarPuerta. Opening steps backwards until within 0.1 of limitePosicionCerrada, and closing
 * steps forwards until within 0.1 of limitePosicionAbierta. puertaCerrada flips only when a move
 * finishes, and it decides the next direction.
 */
namespace Assets.Code.Puertas {
    using UnityEngine;

    public class ControlPuerta : MonoBehaviour {

        public Transform limitePosicionAbierta;
        public Transform limitePosicionCerrada;
        private bool abriendo;
        private bool cerrando;
        private bool puertaCerrada;

        // Use this for initialization
        void Start() {
            abriendo = false;
            cerrando = false;
            puertaCerrada = true;
        }

        // Update is called once per frame
        void Update() {
            if (abriendo) {
                this.transform.Translate(Vector3.forward * -1 * Time.deltaTime);
                if (Vector3.Distance(this.transform.position, this.limitePosicionCerrada.position) < 0.1f) {
                    abriendo = false;
                    this.puertaCerrada = false;
                }
            }

            if (cerrando) {
                this.transform.Translate(Vector3.forward * 1 * Time.deltaTime);
                if (Vector3.Distance(this.transform.position, this.limitePosicionAbierta.position) < 0.1f) {
                    cerrando = false;
                    this.puertaCerrada = true;
                }
            }
        }


        /// <summary>
        /// A call during a move repeats the direction already under way, because puertaCerrada has
        /// not flipped yet.
        /// </summary>
        public void accionarPuerta() {
            if (this.puertaCerrada) {
                this.abrirPuerta();
            }else {
                this.cerrarPuerta();
            }
        }

        private void abrirPuerta() {
            this.abriendo = true;
        }

        private void cerrarPuerta() {
            this.cerrando = true;
        }

    }
}
