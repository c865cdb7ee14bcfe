/*
 * Slides a bridge between two marker transforms and keeps a NavMeshObstacle blocking passage
 * unless the bridge rests at limitePosicion2. accionarPuente chooses the direction from
 * puentePos1, which flips only on arrival, so a second call during a move repeats the same
 * direction.
 */
namespace Assets.Code.Puentes {
    using UnityEngine;

    public class ControlPuente : MonoBehaviour {

        public Transform limitePosicion1;
        public Transform limitePosicion2;
        public NavMeshObstacle prohibidoPasar;
        private bool habilitando;
        private bool deshabilitando;
        private bool puentePos1;

        void Start() {
            habilitando = false;
            deshabilitando = false;
            this.puentePos1 = true;
            this.transform.position = this.limitePosicion1.position;
            this.prohibidoPasar.enabled = true;
        }
     

        void Update () {
            if (habilitando) {
                this.prohibidoPasar.enabled = true;
                // It moves straight toward the limit at 4 units/s and stops on it.
                this.transform.position = Vector3.MoveTowards(this.transform.position, this.limitePosicion2.position, 4 * Time.deltaTime);
                // Arrival is accepted within 0.1 units; e.g. with the markers 8 units apart the
                // trip takes about 2 s.
                if (Vector3.Distance(this.transform.position,this.limitePosicion2.position) < 0.1f) {
                    habilitando = false;
                    this.puentePos1 = false;
                    this.prohibidoPasar.enabled = false;
                }
            }

            if (deshabilitando) {
                // On the way back the obstacle is turned on at once and stays on after arrival.
                this.prohibidoPasar.enabled = true;
                this.transform.position = Vector3.MoveTowards(this.transform.position, this.limitePosicion1.position, 4 * Time.deltaTime);
                if (Vector3.Distance(this.transform.position, this.limitePosicion1.position) < 0.1f) {
                    deshabilitando = false;
                    this.puentePos1 = true;
                }
            }
        }


        public void accionarPuente() {
            if (this.puentePos1) {
                this.habilitarPuente();
            }else {
                this.deshabilitarPuente();
            }
        }

        private void habilitarPuente() {
            this.habilitando = true;
        }

        private void deshabilitarPuente() {
            this.deshabilitando = true;
        }
    }
}
