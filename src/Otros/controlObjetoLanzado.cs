/*
 * Moves a thrown item along a projectile arc from a start point to an end point, then runs a
 * landing behaviour that depends on its type. lanzarObjeto seeds the arc and sets ejecutarTrayect.
 * Each Update tick then advances a shared parameter t, turns the ground travel x into world x and
 * z along the start-to-end direction, and spawns trail particles late in the flight. Once x passes
 * the horizontal distance, the object snaps to the end point, plays impact effects and sound, and
 * raises captarEnemigos, tratamientoPiedra or tratamientoHead, which the later blocks of Update
 * read from that same frame on. setPropietarioObjeto must be called before a Head lands.
 */
namespace Assets.Code.Otros {
    using Assets.Code.Characters;
    using Assets.Code.Sonido;
    using UnityEngine;

    public class controlObjetoLanzado : MonoBehaviour {

        //Parámetro del objeto que controla la velocidad del lanzamiento (compartido por todos los objetos)
        // Cuanto más bajo sea el valor, más suave será el movimiento
        private float velocidadMovimiento = 0.05f;

        //Efectos de las partículas de lanzado (deben de estar asignado dependiendo del tipo de lanzado en concreto)
        public GameObject estelaTrayectoriaQueso;
        public GameObject estelaTrayectoriaBomba;
        public GameObject estelaTrayectoriaPiedra;
        public GameObject estelaTrayectoriaHead;

        //Efectos de las partículas de final de trayectorias (Impacto final)
        public GameObject impactoFinalQueso;
        public GameObject impactoFinalBomba;
        public GameObject impactoFinalPiedra;
        public GameObject impactoFinalHead;

        // Valores obtenidos de la parábola resultante y variables para hacer cálculos. 
        private bool ejecutarTrayect;
        private bool captarEnemigos;
        private bool tratamientoPiedra;
        private bool tratamientoHead;
        private bool detonarBombaGas;
        private GameObject propietarioObjeto;
        /// <summary>
        /// Step for the cheese's small up-and-down nudge after landing; its sign flips every frame
        /// it is used.
        /// </summary>
        private float mov;
        /// <summary>
        /// Distance in the x/z plane from start to end; the flight ends once x exceeds it.
        /// </summary>
        private float distancia;
        private float Vo, anguloRad, tiempoFrame, controlTiempo;
        /// <summary>
        /// t is the arc parameter, x the distance travelled over the ground toward posFinal, y the
        /// absolute height, and z a scratch value for the world z offset.
        /// </summary>
        private float t, x, y, z;
        private Vector3 posFinal, posInic;
        private float alturaInicial;
        private int frameTranyectoria;
        private float controlVelocidadExpansion;
        private tipoObjLanzado tipoObjeto;

        //Awake() se ejecuta al inicio del script para inicializar las variables del objeto.
        void Awake() {
            this.ejecutarTrayect = false;
            this.captarEnemigos = false;
            this.tratamientoPiedra = false;
            this.tratamientoHead = false;
            this.detonarBombaGas = false;
            this.alturaInicial = 0;
            this.mov = 0.01f;
            this.propietarioObjeto = null;
        }

        // Inicializar algunas variables 
        void Start() {
            tiempoFrame = 0;
            controlTiempo = 0;
            controlVelocidadExpansion = 0;
        }

        // Controlar la trayectoria del objeto
        void Update() {

            // Movement runs in ticks: Time.deltaTime builds up in tiempoFrame and a tick fires
            // only once at least 0.01 s has gathered, so a very high frame rate does not advance
            // the arc on every frame.
            if (ejecutarTrayect) {
                tiempoFrame += Time.deltaTime;
                if (tiempoFrame < 0.01)
                    return;
                tiempoFrame = 0; // Si el valor es muy pequeño (0.01) no cambia la graficar y hace cálculos muy grandes.

                // Splits the ground distance x into world offsets by scaling the start-to-end
                // direction. z must be computed first because the next line overwrites x. Example:
                // start (0,0,0), end (6,0,8), distancia 10 and x 5 give z 4 and x 3.
                z = x * (posFinal.z - posInic.z) / distancia;
                x = x * (posFinal.x - posInic.x) / distancia;

                // Vector from the current position to (posInic.x + x, y, posInic.z + z); adding it
                // puts the object exactly on the arc point, and y is already absolute because it
                // includes alturaInicial. This local mov hides the float field only inside this
                // block.
                Vector3 mov = new Vector3(x, y, z);
                mov -= (transform.position);
                mov.x += posInic.x;
                mov.z += posInic.z;
                this.transform.position += mov;

                frameTranyectoria++;
                // Trail particles appear only in the later part of the flight, once t passes 0.7.
                // Each clone faces backwards along the object's forward axis and is destroyed
                // after 0.25 s; the head's trail spawns higher, 1.8 units up instead of 0.5.
                if (((frameTranyectoria % 1) == 0) && (t > 0.7f)) {
                    GameObject clone = null;
                    if (this.tipoObjeto == tipoObjLanzado.BombaGas) {
                        clone = Instantiate(estelaTrayectoriaBomba,
                                                this.transform.position + (Vector3.up * 0.5f),
                                                Quaternion.identity) as GameObject;
                    }else if (this.tipoObjeto == tipoObjLanzado.Queso) {
                        clone = Instantiate(estelaTrayectoriaQueso,
                                                this.transform.position + (Vector3.up * 0.5f),
                                                Quaternion.identity) as GameObject;
                    }else if (this.tipoObjeto == tipoObjLanzado.Piedra) {
                        clone = Instantiate(estelaTrayectoriaPiedra,
                                                this.transform.position + (Vector3.up * 0.5f),
                                                Quaternion.identity) as GameObject;
                    }else if (this.tipoObjeto == tipoObjLanzado.Head) {
                        clone = Instantiate(estelaTrayectoriaHead,
                                                this.transform.position + (Vector3.up * 1.8f),
                                                Quaternion.identity) as GameObject;
                    }

                    clone.transform.forward = -1 * this.transform.forward;
                    clone.GetComponent<ParticleSystem>().Play();
                    Destroy(clone, 0.25f);
                }

                // Computes the next arc point for the following tick, so each tick draws the point
                // found on the one before. With Vo 10 at 45 degrees and distancia 10, x = 7.07 · t
                // passes 10 when t reaches 1.45, which is 28 steps after the starting t of 0.05.
                t += this.velocidadMovimiento;
                x = Vo * Mathf.Cos(anguloRad) * t;
                // 4.9 is half of 9.8, so y follows h0 + Vo · sin · t − g · t² / 2 with g = 9.8.
                y = alturaInicial + ( (Vo * Mathf.Sin(anguloRad) * t) - (4.9f * Mathf.Pow(t, 2)) ); // fórmula vertical

                // On landing, the flag for the type's after-landing stage is raised, controlTiempo
                // is cleared so the bomb and rock timers count from this moment, and the position
                // is snapped to posFinal because the last tick drew the previous arc point rather
                // than the end.
                if (x > distancia) {
                    ejecutarTrayect = false;
                    if ((this.tipoObjeto == tipoObjLanzado.BombaGas) || (this.tipoObjeto == tipoObjLanzado.Queso)) {
                        captarEnemigos = true;
                    }else if (this.tipoObjeto == tipoObjLanzado.Piedra) {
                        tratamientoPiedra = true;
                    }else if (this.tipoObjeto == tipoObjLanzado.Head) {
                        tratamientoHead = true;
                    }
                    controlTiempo = 0;
                    this.gameObject.transform.position = posFinal;

                    GameObject clone = null;
                    switch (this.tipoObjeto) {
                        case tipoObjLanzado.Queso:
                            this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1, 10, 500);
                            this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(1);
                            RaycastHit hitQ;
                            // Casts straight down from one unit above the landing point and tilts
                            // the cheese so its up axis matches the normal of the surface hit;
                            // with no hit it stands upright.
                            if (Physics.Raycast(this.gameObject.transform.position + Vector3.up,
                                               Vector3.up * -1,
                                               out hitQ,
                                               Mathf.Infinity,
                                               ~(LayerMask.NameToLayer("Floor")))) {
                                this.gameObject.transform.up = hitQ.normal;
                            }else { 
                                this.gameObject.transform.up = Vector3.up;
                            }
                            this.gameObject.GetComponent<Item>().setSePuedeCogerQueso(true);
                            this.gameObject.GetComponent<Item>().setRotarQueso(false);
                            // The impact effect is aimed along the object's up axis, which for the
                            // cheese is the ground normal just applied.
                            clone = Instantiate(impactoFinalQueso, posFinal, Quaternion.identity) as GameObject;
                            clone.transform.forward = this.gameObject.transform.up;
                            clone.GetComponent<ParticleSystem>().Play();
                            Destroy(clone, 1.0f);
                            break;
                        case tipoObjLanzado.BombaGas:
                            this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1, 10, 500);
                            this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(1);
                            clone = Instantiate(impactoFinalBomba, posFinal, Quaternion.identity) as GameObject;
                            clone.transform.forward = this.gameObject.transform.up;
                            clone.GetComponent<ParticleSystem>().Play();
                            Destroy(clone, 1.5f);
                            break;
                        case tipoObjLanzado.Piedra:
                            // The rock's impact plays a particle system found in a child and is
                            // kept for 4 s; the rock is the only type that plays audio index 0 on
                            // landing.
                            clone = Instantiate(impactoFinalPiedra, posFinal, Quaternion.identity) as GameObject;
                            clone.GetComponentInChildren<ParticleSystem>().Play();
                            Destroy(clone, 4.0f);
                            this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1, 10, 500);
                            this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
                            break;
                        case tipoObjLanzado.Head:
                            clone = Instantiate(impactoFinalHead, posFinal, Quaternion.identity) as GameObject;
                            clone.transform.forward = this.gameObject.transform.up;
                            clone.GetComponent<ParticleSystem>().Play();
                            Destroy(clone, 1.0f);
                            this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1, 10, 500);
                            this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(1);
                            break;
                    }
                }
            }

            // Runs every frame after a cheese or bomb lands, starting on the landing frame itself,
            // because this block comes after the trajectory block in the same Update.
            if (captarEnemigos) {
                switch (this.tipoObjeto) {
                    // The cheese keeps a 12-unit trigger sphere and nudges up and then down by
                    // deltaTime · 0.01 on alternate frames, since mov changes sign each time.
                    case tipoObjLanzado.Queso:
                        this.gameObject.GetComponent<SphereCollider>().radius = 12;
                        this.collider.transform.Translate(Vector3.up * Time.deltaTime * mov);
                        mov *= -1;
                        break;
                    case tipoObjLanzado.BombaGas:
                        // Bomb timeline, measured from landing: before 0.5 s only the layer
                        // changes; between 0.5 s and 2.5 s the mesh is hidden and the trigger
                        // sphere grows; after 2.5 s the effect stops and the object is destroyed
                        // 0.1 s later.
                        controlTiempo += Time.deltaTime;
                        controlVelocidadExpansion += Time.deltaTime;
                        // Set every frame so raycasts skip the bomb while its gas cloud is active.
                        this.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");

                        if ((controlTiempo > 0.5f) && (controlTiempo < 2.5f)) {
                            this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                            // Re-enables the collider that lanzarObjeto turned off. Growth is
                            // capped at radius 3 and limited to one 0.07 step per frame, and only
                            // after 0.005 s has built up; e.g. from radius 0.5 it takes 36 steps
                            // to pass 3.
                            if (this.gameObject.GetComponent<SphereCollider>().radius < 3
                                    && (controlVelocidadExpansion >= 0.005f)) {
                                this.gameObject.GetComponent<SphereCollider>().enabled = true;
                                this.gameObject.GetComponent<SphereCollider>().radius += 0.07f;
                                controlVelocidadExpansion = 0;
                            }
                            // detonarBombaGas makes the detonation sound and the playback of the
                            // child particles happen once per object.
                            if (!detonarBombaGas) {
                                this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1, 10, 500);
                                this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
                                foreach (var particle in this.gameObject.GetComponentsInChildren<ParticleSystem>()) {
                                    particle.Play();
                                }
                                detonarBombaGas = true;
                            }
                        }else if (controlTiempo > 2.5f) {
                            // Only the first ParticleSystem found on the object or its children is
                            // stopped; the whole object goes 0.1 s later.
                            this.gameObject.GetComponentInChildren<ParticleSystem>().Stop();
                            Destroy(this.gameObject, 0.1f);
                        }
                        this.collider.transform.Rotate(Vector3.up * Time.deltaTime);
                        break;
                    case tipoObjLanzado.Piedra:
                        break;
                    case tipoObjLanzado.Head:
                        break;
                }
            }

            //Pasa el objeto a estar en el suelo otra vez .. para poderse coger
            if (tratamientoPiedra) {
                // The rock waits 0.05 s after landing before EstadoPiedra returns it to its
                // on-ground state, then the flag is cleared so this happens once.
                controlTiempo += Time.deltaTime;
                if (controlTiempo > 0.05) {
                    this.gameObject.GetComponent<EstadoPiedra>().inicializarPiedraEnSuelo();
                    tratamientoPiedra = false;
                }
            }

            //Recupera la cabeza de reserva y destruye el objeto head lanzado
            if (tratamientoHead) {
                // Runs once, on the landing frame. It shows again every SkinnedMeshRenderer under
                // the owner whose Identidad id contains "Head", reattaches through StatePlayer,
                // plays the "Reactivated" clip and swaps the slots back, then hides the thrown
                // head and destroys it after 1 s. propietarioObjeto must already be set.
                Component[] components;
                components = this.propietarioObjeto.GetComponentsInChildren<Identidad>();
                for (int i = 0; i < components.Length; i++) {
                    Identidad id = (Identidad)components[i];
                    if (id.getId().Contains("Head")) {
                        components[i].gameObject.GetComponent<SkinnedMeshRenderer>().enabled = true;
                    }
                }
                this.propietarioObjeto.GetComponent<StatePlayer>().setAcoplar();
                this.propietarioObjeto.GetComponent<AnimationController>().setClipAnimacion("Reactivated");
                Metodos.switchSlotsSecundaryToPrimary(3); // La cabeza tiene la posición 3 en el array de item player
                this.gameObject.GetComponent<MeshRenderer>().enabled = false;
                this.gameObject.GetComponent<BoxCollider>().enabled = false;
                Destroy(this.gameObject,1.0f);
                tratamientoHead = false;
            }
        }

        //Método que lanza el objeto, y calcula una parábola entre dos puntos dados (origen y final).
        public void lanzarObjeto(float angulo, float velocidad, Vector3 iniPos, Vector3 endPos, tipoObjLanzado tipoObj) {
            // angulo goes straight into Mathf.Cos and Mathf.Sin, so it must be in radians;
            // velocidad is the launch speed Vo.
            this.anguloRad = angulo;
            this.Vo = velocidad;
            this.posFinal = endPos;
            this.posInic = iniPos;
            this.tipoObjeto = tipoObj;
            // Only x and z count here, so a height difference between start and end does not
            // change when the flight ends; the target height is reached only by the final snap.
            this.distancia = Vector3.Distance(new Vector2(iniPos.x, iniPos.z), new Vector2(endPos.x, endPos.z));
            this.alturaInicial = iniPos.y;
            // Starts one step into the arc so the first tick already moves off iniPos.
            t = velocidadMovimiento;
            x = Vo * Mathf.Cos(anguloRad) * t;
            y = alturaInicial + ((Vo * Mathf.Sin(anguloRad) * t) - (4.9f * Mathf.Pow(t, 2))); // fórmula vertical
            ejecutarTrayect = true;
            frameTranyectoria = 0;

            //Algunas variables necesarias de resetear para que el item no se mueva en cualquier parte
            this.transform.position = posInic;

            // A rock is marked as airborne and gets its BoxCollider turned on; a bomb's
            // SphereCollider stays off until the gas expansion turns it back on.
            if (tipoObj == tipoObjLanzado.Piedra) {
                this.gameObject.GetComponent<EstadoPiedra>().setEstado(estadoDeLaPiedra.enElAire);
                this.gameObject.GetComponent<BoxCollider>().enabled = true;
            }else if(tipoObj == tipoObjLanzado.BombaGas) {
                this.gameObject.GetComponent<SphereCollider>().enabled = false;
            }

        }

        /// <summary>
        /// Records who threw the object; the Head landing stage reads it to restore that
        /// character's head.
        /// </summary>
        public void setPropietarioObjeto(GameObject propi) {
            this.propietarioObjeto = propi;
        }

        public GameObject getPropietarioObjeto() {
            return this.propietarioObjeto;
        }
    }
}
