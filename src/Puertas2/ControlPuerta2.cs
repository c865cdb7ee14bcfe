/*
 * Drives a door through its "Obrir" and "Tancar" animation clips. The door opens on its own while
 * any object with Identidad id "Enemigo" is in its trigger, or on demand through accionarPuerta.
 * Enemies are tracked in a list filled on trigger stay, emptied on exit and cleared of deactivated
 * objects, and an open door closes when the list is empty. A ControlSonido, if present, plays
 * while a clip runs, and puertaHabilitada reports the state to InteraccionPuerta2.
 */
namespace Assets.Code.Puertas2 {
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using Assets.Code.Sonido;
    using Assets.Code.Otros;

    public class ControlPuerta2 : MonoBehaviour {

        private bool puertaCerrada;
        private bool abriendo;
        private bool cerrando;
        private ArrayList listaEnemigosEnZona;

        // Use this for initialization
        void Start() {
            this.animation["Obrir"].speed = 0.4f;
            this.animation["Tancar"].speed = 0.4f;
            this.puertaCerrada = true;
            this.abriendo = false;
            this.cerrando = false;
            this.listaEnemigosEnZona = new ArrayList();
        }

        // Update is called once per frame
        void Update() {
            for (int i=0; i < this.listaEnemigosEnZona.Count; i++) {
                GameObject enemigo = (GameObject)listaEnemigosEnZona[i];
                if (!enemigo.activeSelf) {
                    this.listaEnemigosEnZona.Remove(enemigo);
                }
            }
            if (this.listaEnemigosEnZona.Count > 0) {
                // A newcomer during closing does not reverse the door: puertaCerrada stays false
                // until "Tancar" ends, and then the door reopens.
                if (this.puertaCerrada && !this.abriendo) {
                    abrirPuerta();
                }
            }else if(!this.puertaCerrada && !this.cerrando) {
                cerrarPuerta();
            }

            if (this.abriendo && !this.GetComponent<Animation>().IsPlaying("Obrir")) {
                this.puertaCerrada = false;
            }
            if (this.cerrando && !this.GetComponent<Animation>().IsPlaying("Tancar")) {
                this.puertaCerrada = true;
            }

            //apagar o encender el audio
            if (this.gameObject.GetComponent<ControlSonido>() != null) {
                // The sound is set up and asked to play on every frame a clip is running, and
                // apagarAudio is called on every other frame.
                if ((this.cerrando && this.GetComponent<Animation>().IsPlaying("Tancar"))
                    || (this.abriendo && this.GetComponent<Animation>().IsPlaying("Obrir"))) {
                    this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1, 10, 500);
                    this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
                }else {
                    this.gameObject.GetComponent<ControlSonido>().apagarAudio(0);
                }

            }


        }


        /// <summary>
        /// Toggle from outside. Since puertaCerrada flips only when a clip ends, a call during
        /// opening calls abrirPuerta again.
        /// </summary>
        public void accionarPuerta() {
            if (this.puertaCerrada) {
                this.abrirPuerta();
            }else {
                this.cerrarPuerta();
            }
        }

        private void abrirPuerta() {
            this.gameObject.GetComponent<Animation>().Play("Obrir");
            this.abriendo = true;
            this.cerrando = false;
        }

        private void cerrarPuerta() {
            this.gameObject.GetComponent<Animation>().Play("Tancar");
            this.cerrando = true;
            this.abriendo = false;
        }



        void OnTriggerEnter(Collider other) {
        }

        void OnTriggerStay(Collider other) {
            Identidad identidad = other.gameObject.GetComponent<Identidad>();
            if ((identidad != null)&&
                (identidad.getId().Equals("Enemigo"))) {
                if (!this.listaEnemigosEnZona.Contains(other.gameObject)) {
                    this.listaEnemigosEnZona.Add(other.gameObject);
                }
            }
        }

        void OnTriggerExit(Collider other) {
            Identidad identidad = other.gameObject.GetComponent<Identidad>();
            if ((identidad != null) &&
                (identidad.getId().Equals("Enemigo"))) {
                if (this.listaEnemigosEnZona.Contains(other.gameObject)) {
                    this.listaEnemigosEnZona.Remove(other.gameObject);
                }
            }
        }

        /// <summary>
        /// False only when the door is shut and no opening is under way; true while opening, while
        /// open and while still closing.
        /// </summary>
        public bool puertaHabilitada() {
            if(this.puertaCerrada == true && this.abriendo == false) {
                return false;
            }
            return true;
        }
    }
}
