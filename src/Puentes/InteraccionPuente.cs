/*
 * A lever that toggles the ControlPuente found under puente and plays its "accionarPalanca"
 * animation at 1.5 times normal speed.
 */
namespace Assets.Code.Puentes {
    using Assets.Code.Characters;
    using Assets.Code.Sonido;
    using UnityEngine;

    public class InteraccionPuente : MonoBehaviour {

        public GameObject puente;
        public Transform posicionAccionPalanca;

        // Use this for initialization
        void Start() {

        }

        // Update is called once per frame
        void Update() {

        }

        public void accionarPuente() {
            // Only the first ControlPuente found on puente or its children is toggled.
            this.puente.GetComponentInChildren<ControlPuente>().accionarPuente();
            this.gameObject.animation["accionarPalanca"].speed = 1.5f;
            this.gameObject.animation.Play("accionarPalanca");
        }
    }
}
