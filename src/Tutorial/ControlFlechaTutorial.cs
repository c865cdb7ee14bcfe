/*
 * Shows and hides one tutorial arrow. Start hides every MeshRenderer under the object and keeps
 * the one whose IdTipoFlecha matches tipoFlecha. Arrows therefore begin invisible until
 * mostrarFlecha is called, whether by this arrow's own action, by another arrow or by other code.
 * Each frame, tipoAccion picks one condition, on objetoInteraccion or on the tEnemigos array, that
 * calls ocultarFlecha. Hiding sets flechaEliminada for good, so mostrarFlecha does nothing
 * afterwards. Some actions show the arrows listed in tObjetoFlecha, which links one tutorial step
 * to the next.
 */
using UnityEngine;
using Assets.Code.Enemigos.IA;
using Assets.Code.Otros;
using Assets.Code.Tirolinas;
using Assets.Code.Puertas2;
using Assets.Code.Ascensores;
using Assets.Code.Characters;
using Assets.Code.Otros.Trampas;


namespace Assets.Code.Tutorial
{
    public class ControlFlechaTutorial : MonoBehaviour
    {
        public int idFlecha;
        public TipoFlecha tipoFlecha;
        public TipoAccion tipoAccion;
        public GameObject objetoInteraccion;
        /// <summary>
        /// These are the arrows that Accion16 and Accion17 show once this step is done; each one
        /// needs a ControlFlechaTutorial.
        /// </summary>
        public GameObject[] tObjetoFlecha;
        /// <summary>
        /// The enemies watched by the enemy-based actions. Accion18 switches them on, and Accion19
        /// uses only the first one.
        /// </summary>
        public GameObject[] tEnemigos;

        private bool flechaEliminada;
        /// <summary>
        /// The enemy actions recount this from zero every frame, so nothing carries over between
        /// frames.
        /// </summary>
        private byte numEnemigosMuertos;
        private bool enemigosActivados;
        private bool flechaVisible;

        /// <summary>
        /// A single slot for the renderer chosen in Start; it stays null if no child matches
        /// tipoFlecha.
        /// </summary>
        private MeshRenderer[] renderer = new MeshRenderer[1];

        // Use this for initialization
        void Start()
        {
            MeshRenderer[] r = gameObject.GetComponentsInChildren<MeshRenderer>();

            for (int i = 0; i < r.Length; i++)
            {
                // Every MeshRenderer found, including any on this object itself, must carry an
                // IdTipoFlecha. When several match, the last one found wins.
                if (r[i].gameObject.GetComponent<IdTipoFlecha>().tipo == tipoFlecha)
                {
                    renderer[0] = r[i];
                }

                // All renderers are switched off, the matching one included, so the arrow starts
                // hidden.
                r[i].enabled = false;
            }

            flechaEliminada = false;
            enemigosActivados = false;
            numEnemigosMuertos = 0;
            flechaVisible = false;
        }

        // Update is called once per frame
        void Update()
        {
            // Only the branch matching tipoAccion runs, and objetoInteraccion must carry the
            // component that branch reads.
            if (tipoAccion == TipoAccion.Accion1)
            {
                if (objetoInteraccion.GetComponent<ControlEscondite>().getEstaPlayer1())
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion2)
            {
                // Hidden once the chest reports that it is open.
                if (objetoInteraccion.GetComponent<ControlCofre>().getEstaCofreAbierto())
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion3)
            {
                // Hidden once the zip line has been activated, which ControlTirolina keeps
                // reporting from its first ride onward.
                if (objetoInteraccion.GetComponent<ControlTirolina>().getTirolinaAccionada())
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion4)
            {
                // Hidden as soon as any active enemy is in the smell or escape state. Otherwise
                // the loop counts enemies that are dead, burning or have a disabled NPCController.
                // Example: three enemies, one disabled and two dead, give 3 >= 3, which hides the
                // arrow. An empty tEnemigos gives 0 >= 0 and hides it on the first frame.
                numEnemigosMuertos = 0;

                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    if (tEnemigos[i].GetComponent<NPCController>().enabled)
                    {
                        if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnSmellState() || tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnEscapeState())
                        {
                            ocultarFlecha();
                        }
                        else if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnDeadState() || tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnBurning())
                        {
                            numEnemigosMuertos++;
                        }
                    }
                    else
                    {
                        numEnemigosMuertos++;
                    }
                }
                if (numEnemigosMuertos >= tEnemigos.Length)
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion5)
            {
                // Counts the same way as Accion4, but here it is an active enemy being knocked
                // back that hides the arrow.
                numEnemigosMuertos = 0;

                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    if (tEnemigos[i].GetComponent<NPCController>().enabled)
                    {
                        if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnKnockBacking())
                        {
                            ocultarFlecha();
                        }
                        else if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnDeadState() || tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnBurning())
                        {
                            numEnemigosMuertos++;
                        }
                    }
                    else
                    {
                        numEnemigosMuertos++;
                    }

                }
                if (numEnemigosMuertos >= tEnemigos.Length)
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion6)
            {
                // Counts the same way, triggered by an enemy in the missile impact state.
                numEnemigosMuertos = 0;

                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    if (tEnemigos[i].GetComponent<NPCController>().enabled)
                    {
                        if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnImpactingMissileState())
                        {
                            ocultarFlecha();
                        }
                        else if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnDeadState() || tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnBurning())
                        {
                            numEnemigosMuertos++;
                        }
                    }
                    else
                    {
                        numEnemigosMuertos++;
                    }
                }
                if (numEnemigosMuertos >= tEnemigos.Length)
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion7)
            {
                // Hidden as soon as the crystal is no longer at rest.
                if (!objetoInteraccion.GetComponent<ControlCristal>().getEnReposo())
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion8)
            {
                // Here a burning enemy hides the arrow instead of being counted, so only dead
                // enemies or disabled controllers add to the count.
                numEnemigosMuertos = 0;

                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    if (tEnemigos[i].GetComponent<NPCController>().enabled)
                    {
                        if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnBurning())
                        {
                            ocultarFlecha();
                        }
                        else if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnDeadState())
                        {
                            numEnemigosMuertos++;
                        }
                    }
                    else
                    {
                        numEnemigosMuertos++;
                    }

                }
                if (numEnemigosMuertos >= tEnemigos.Length)
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion9)
            {
                // Hidden once the stone's state becomes encimaDelPlayer.
                if (objetoInteraccion.GetComponent<EstadoPiedra>().getEstado() == estadoDeLaPiedra.encimaDelPlayer)
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion10)
            {
                // An active enemy for which estaEnemigoDeadState is true hides the arrow.
                // Otherwise only estaEnemigoEnDeadState or a disabled controller is counted, and
                // burning enemies are not counted.
                numEnemigosMuertos = 0;

                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    if (tEnemigos[i].GetComponent<NPCController>().enabled)
                    {
                        if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoDeadState())
                        {
                            ocultarFlecha();
                        }
                        else if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnDeadState())
                        {
                            numEnemigosMuertos++;
                        }
                    }
                    else
                    {
                        numEnemigosMuertos++;
                    }

                }
                if (numEnemigosMuertos >= tEnemigos.Length)
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion11)
            {
                // Counts the same way as Accion4, triggered by an enemy in the hologram state.
                numEnemigosMuertos = 0;

                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    if (tEnemigos[i].GetComponent<NPCController>().enabled)
                    {
                        if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoHologramState())
                        {
                            ocultarFlecha();
                        }
                        else if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnDeadState() || tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnBurning())
                        {
                            numEnemigosMuertos++;
                        }
                    }
                    else
                    {
                        numEnemigosMuertos++;
                    }

                }
                if (numEnemigosMuertos >= tEnemigos.Length)
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion12)
            {
                // Hidden once the door reports that it has been activated.
                if (objetoInteraccion.GetComponent<InteraccionPuerta2>().estaPuertaAccionada())
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion13)
            {
                // The platform's action is compared as text, and only the exact string "bajando"
                // hides the arrow.
                if (objetoInteraccion.GetComponent<ControlPlataformas>().getAccionActual().Equals("bajando"))
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion14)
            {
                // The show check runs before the hide check. The arrow therefore appears while the
                // platform is at Abajo and is hidden for good once it reports "subiendo";
                // returning to Abajo later does not show it again.
                if (objetoInteraccion.GetComponent<ControlPlataformas>().getUbicacionActual() == ControlPlataformas.posicionAscensor.Abajo)
                {
                    mostrarFlecha();
                }

                if (objetoInteraccion.GetComponent<ControlPlataformas>().getAccionActual().Equals("subiendo"))
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion15)
            {
                // Hidden once the spike trap is no longer activated.
                if (!objetoInteraccion.GetComponent<ControlTrampaPuas>().getActivada())
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion16)
            {
                // When the fire trap goes out, this arrow hides and each arrow in tObjetoFlecha is
                // shown. This repeats on every later frame, but arrows that were already hidden
                // stay hidden.
                if (!objetoInteraccion.GetComponent<ControlTrampaFuego>().estaFuegoEncendido())
                {
                    ocultarFlecha();

                    for (int i = 0; i < tObjetoFlecha.Length; i++)
                    {
                        tObjetoFlecha[i].GetComponent<ControlFlechaTutorial>().mostrarFlecha();
                    }
                }
            }
            else if (tipoAccion == TipoAccion.Accion17)
            {
                // The same hand-over as Accion16, triggered when the gas trap is off.
                if (!objetoInteraccion.GetComponent<ControlTrampaGas>().estaGasEncendido())
                {
                    ocultarFlecha();

                    for (int i = 0; i < tObjetoFlecha.Length; i++)
                    {
                        tObjetoFlecha[i].GetComponent<ControlFlechaTutorial>().mostrarFlecha();
                    }
                }
            }
            else if (tipoAccion == TipoAccion.Accion18)
            {
                // Nothing in this branch hides the arrow, so only an outside call to ocultarFlecha
                // can set flechaEliminada. After that, every enemy's BoxCollider and NPCController
                // is switched on once, guarded by enemigosActivados.
                if (flechaEliminada && enemigosActivados == false)
                {
                    for (int i = 0; i < tEnemigos.Length; i++)
                    {
                        tEnemigos[i].GetComponent<BoxCollider>().enabled = true;
                        tEnemigos[i].GetComponent<NPCController>().enabled = true;
                        enemigosActivados = true;
                    }
                }
            }
            else if (tipoAccion == TipoAccion.Accion19)
            {
                // Visible only while the first enemy is within 0.3 units of the arrow. The first
                // time that enemy moves away, the arrow is hidden, and because it is then marked
                // eliminated it never shows again.
                if (Vector3.Distance(tEnemigos[0].transform.position, gameObject.transform.position) < 0.3f)
                {
                    mostrarFlecha();
                }
                else if(estaFlechaVisible())
                {
                    ocultarFlecha();
                }
            }
            else if (tipoAccion == TipoAccion.Accion20)
            {
                // Counts the same way as Accion4, triggered by an enemy in the Hamelin state.
                numEnemigosMuertos = 0;

                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    if (tEnemigos[i].GetComponent<NPCController>().enabled)
                    {

                        if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoHamelinState())
                        {
                            ocultarFlecha();
                        }
                        else if (tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnDeadState() || tEnemigos[i].GetComponent<NPCController>().estaEnemigoEnBurning())
                        {
                            numEnemigosMuertos++;
                        }
                    }
                    else
                    {
                        numEnemigosMuertos++;
                    }

                }
                if (numEnemigosMuertos >= tEnemigos.Length)
                {
                    ocultarFlecha();
                }
            }
            
        }

        public void mostrarFlecha()
        {
            // Refused once the arrow has been hidden, which is what makes hiding permanent.
            if (!flechaEliminada)
            {
                // The array has one slot, so the loop runs once and sets slot 0.
                for (int i = 0; i < renderer.Length; i++)
                {
                    renderer[0].enabled = true;
                    flechaVisible = true;
                }
            }
        }

        public void ocultarFlecha()
        {
            for (int i = 0; i < renderer.Length; i++)
            {
                renderer[0].enabled = false;
                flechaVisible = false;
            }
            // Set even if the renderer was already off, so calling this on an arrow that was never
            // shown still keeps it from appearing later.
            flechaEliminada = true;
        }

        public bool estaFlechaVisible()
        {
            return flechaVisible;
        }
    }
}
