/*
 * A lever that toggles the ControlPuerta found under puerta and plays its "accionarPalanca"
 * animation at 1.5 times normal speed.
 */
namespace Assets.Code.Puertas {
    using Assets.Code.Characters;
    using Assets.Code.Sonido;
    using UnityEngine;

    public class InteraccionPuerta : MonoBehaviour {

        public GameObject puerta;
        public Transform posicionAccionPalanca;

        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }

        public void accionarPuerta() {
            // GetComponentInChildren checks puerta itself before its children.
            this.puerta.GetComponentInChildren<ControlPuerta>().accionarPuerta();
            this.gameObject.animation["accionarPalanca"].speed = 1.5f;
            this.gameObject.animation.Play("accionarPalanca");
        }
    }
}
