/*
 * Opens a door by animation whenever any tracked character stands in its trigger and closes it
 * when none remain. OnTriggerStay adds objects whose Identidad id is "Enemigo", "Player1",
 * "Player2" or "Player3", OnTriggerExit removes them, and Update also drops objects that have been
 * deactivated. Both clips run at 0.4 speed, and puertaCerrada changes only once the matching clip
 * has stopped playing.
 */
namespace Assets.Code.PuertaTorreSpawn {
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using Assets.Code.Sonido;
    using Assets.Code.Otros;

    public class ControlPuertaTorreSpawn : MonoBehaviour {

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
            // Objects that have been deactivated are dropped so they no longer hold the door open.
            for (int i = 0; i < this.listaEnemigosEnZona.Count; i++) {
                GameObject enemigo = (GameObject)listaEnemigosEnZona[i];
                if (!enemigo.activeSelf) {
                    this.listaEnemigosEnZona.Remove(enemigo);
                }
            }
            if (this.listaEnemigosEnZona.Count > 0) {
                // Opening starts only from fully closed. If someone arrives mid-close,
                // puertaCerrada is still false, so the door finishes closing and reopens on a
                // later frame.
                if (this.puertaCerrada && !this.abriendo) {
                    abrirPuerta();
                }
            }else if (!this.puertaCerrada && !this.cerrando) {
                cerrarPuerta();
            }

            // abriendo and cerrando stay set after their clip ends until the opposite action
            // clears them, so these checks keep running and just confirm the state.
            if (this.abriendo && !this.GetComponent<Animation>().IsPlaying("Obrir")) {
                this.puertaCerrada = false;
            }
            if (this.cerrando && !this.GetComponent<Animation>().IsPlaying("Tancar")) {
                this.puertaCerrada = true;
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
            if (identidad != null) {
                if ((identidad.getId().Equals("Enemigo")) ||
                    (identidad.getId().Equals("Player1")) ||
                    (identidad.getId().Equals("Player2")) ||
                    (identidad.getId().Equals("Player3"))) {
                    // The Contains check keeps each object listed once, since OnTriggerStay fires
                    // on every physics step while the colliders overlap.
                    if (!this.listaEnemigosEnZona.Contains(other.gameObject)) {
                        this.listaEnemigosEnZona.Add(other.gameObject);
                    }
                }
            }
        }

        void OnTriggerExit(Collider other) {
            Identidad identidad = other.gameObject.GetComponent<Identidad>();
            if (identidad != null) {
                if ((identidad.getId().Equals("Enemigo")) ||
                    (identidad.getId().Equals("Player1")) ||
                    (identidad.getId().Equals("Player2")) ||
                    (identidad.getId().Equals("Player3"))) {
                    if (this.listaEnemigosEnZona.Contains(other.gameObject)) {
                        this.listaEnemigosEnZona.Remove(other.gameObject);
                    }
                }
            }
        }
    }
}
