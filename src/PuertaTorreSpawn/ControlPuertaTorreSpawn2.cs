/*
 * Opens a two-leaf door by sliding the leaves apart in code whenever any tracked character is
 * inside its trigger, and slides them back once the zone is empty. Tracking works as in the
 * single-door tower version: Identidad ids "Enemigo" and "Player1" to "Player3" are added on
 * trigger stay, removed on exit and dropped when deactivated. Unlike that version, an arrival
 * during closing reverses the leaves at once, and opening is faster than closing.
 */
namespace Assets.Code.PuertaTorreSpawn {
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;
    using Assets.Code.Sonido;
    using Assets.Code.Otros;

    public class ControlPuertaTorreSpawn2 : MonoBehaviour {

        public GameObject puertaIzquierda;
        public GameObject puertaDerecha;

        /// <summary>
        /// Local positions taken in Start; they are the closed position and the reference for the
        /// 0.8-unit opening travel.
        /// </summary>
        private Vector3 posicionOrigenIzquierda;
        private Vector3 posicionOrigenDerecha;

        //posición modificable, pone la posición contraria dependiendo de las puertas (true = modo Cerrar, false = modo Abrir)
        private bool puertaCerrada;
        private bool abriendo;
        private bool cerrando;
        private ArrayList listaEnemigosEnZona;
        /// <summary>
        /// Slide speeds in units per second: 0.8 units take about 1.33 s to open and 2 s to close.
        /// </summary>
        private float velocidadPuertaAbrir, velocidadPuertaCerrar;

        // Use this for initialization
        void Start() {
            this.animation["Obrir"].speed = 0.4f;
            this.animation["Tancar"].speed = 0.4f;
            this.puertaCerrada = true;
            this.abriendo = false;
            this.cerrando = false;
            this.listaEnemigosEnZona = new ArrayList();
            this.velocidadPuertaAbrir = 0.6f;
            this.velocidadPuertaCerrar = 0.4f;
            this.posicionOrigenIzquierda = this.puertaIzquierda.transform.localPosition;
            this.posicionOrigenDerecha = this.puertaDerecha.transform.localPosition;
        }

        // Update is called once per frame
        void Update() {
            for (int i = 0; i < this.listaEnemigosEnZona.Count; i++) {
                GameObject enemigo = (GameObject)listaEnemigosEnZona[i];
                if (!enemigo.activeSelf) {
                    this.listaEnemigosEnZona.Remove(enemigo);
                }
            }
            if (this.listaEnemigosEnZona.Count > 0) {
                // The cerrando term lets a newcomer interrupt closing, and the leaves reverse from
                // wherever they are.
                if ((this.puertaCerrada && !this.abriendo) || this.cerrando) {
                    abrirPuerta();
                }
            }else if (!this.puertaCerrada && !this.cerrando) {
                cerrarPuerta();
            }

            // Each leaf moves along its own right axis through Translate, the left leaf toward
            // +0.8 and the right leaf toward −0.8 of its starting x. Only the left leaf decides
            // when the door counts as open; the right one just stops at its own limit.
            if (this.abriendo) {
                Vector3 posPI = this.puertaIzquierda.transform.localPosition;
                if (posPI.x < this.posicionOrigenIzquierda.x + 0.8f) {
                    this.puertaIzquierda.transform.Translate(Vector3.right * Time.deltaTime * this.velocidadPuertaAbrir);
                } else {
                    this.puertaCerrada = false;
                }
                Vector3 posPD2 = this.puertaDerecha.transform.localPosition;
                if (posPD2.x > this.posicionOrigenDerecha.x - 0.8f) {
                    this.puertaDerecha.transform.Translate(Vector3.right * Time.deltaTime * -this.velocidadPuertaAbrir);
                }
            }

            // Closing moves each leaf back past its starting x. The last frame can overshoot
            // slightly, which the snap below removes once the left leaf reports closed.
            if (this.cerrando) {
                Vector3 posPI = this.puertaIzquierda.transform.localPosition;
                if (posPI.x > this.posicionOrigenIzquierda.x) {
                    this.puertaIzquierda.transform.Translate(Vector3.right * Time.deltaTime * -this.velocidadPuertaCerrar);
                } else {
                    this.puertaCerrada = true;
                }
                if (this.puertaDerecha.transform.localPosition.x < this.posicionOrigenDerecha.x) {
                    this.puertaDerecha.transform.Translate(Vector3.right * Time.deltaTime * this.velocidadPuertaCerrar);
                }
                // While cerrando stays true this snap repeats every frame the door is closed,
                // holding both leaves at their origins.
                if (this.puertaCerrada) {
                    // Sólo si detecta  que las puertas están cerradas restablece la posición original para
                    // poder soportar terremotos.
                    this.puertaIzquierda.transform.localPosition = this.posicionOrigenIzquierda;
                    this.puertaDerecha.transform.localPosition = this.posicionOrigenDerecha;
                }
            }
        }

        private void abrirPuerta() {
            this.abriendo = true;
            this.cerrando = false;
        }

        private void cerrarPuerta() {
            this.cerrando = true;
            this.abriendo = false;
        }



        void OnTriggerEnter(Collider other) {
        }

        /// <summary>
        /// Only objects with an Identidad component and one of the four ids are counted, and each
        /// is stored once.
        /// </summary>
        void OnTriggerStay(Collider other) {
            Identidad identidad = other.gameObject.GetComponent<Identidad>();
            if (identidad != null) {
                if ((identidad.getId().Equals("Enemigo")) ||
                    (identidad.getId().Equals("Player1")) ||
                    (identidad.getId().Equals("Player2")) ||
                    (identidad.getId().Equals("Player3"))) {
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
