/*
 * Drives an enemy toward a cheese object held by its NPCController, has it eat there, and then
 * ends the state. Reason watches the eating timer and ends the state with SmellFinished once the
 * enemy has eaten for more than 8 seconds or the cheese is gone, destroying any cheese that is
 * left. Act handles movement. A short forward raycast looks for fire, gas or spike traps, and the
 * agent stops while esperarPorTrampa judges one dangerous. Otherwise Act rechecks reachability
 * about every 0.2 seconds. It idles and turns when the cheese can't be reached, eats within 1.25
 * units and walks otherwise. Reason and Act share primeraVez so that whichever runs first after
 * entry resets the timers.
 */
using UnityEngine;
using Assets.Code.Otros.Trampas;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA
{
    public class SmellState : FSMState
    {
        /// <summary>
        /// True on construction and after each finish, so the first Reason or Act call on the next
        /// entry zeroes the eating timer.
        /// </summary>
        private bool primeraVez;
        /// <summary>
        /// Seconds spent eating; it only grows in the in-range branch of Act.
        /// </summary>
        private float tiempoComiendo;
        private NavMeshPath path;
        private bool esperaTrampa;
        private bool puedoLlegar;
        /// <summary>
        /// Starts at 0.2 so that the first Act frame pushes it past the threshold and checks the
        /// path at once.
        /// </summary>
        private float tiempoProximaValidacion;

        public SmellState(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Smelling;
            path = new NavMeshPath();
            primeraVez = true;
            puedoLlegar = false;
            tiempoProximaValidacion = 0.2f;
        }

        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            if (primeraVez)
            {
                tiempoComiendo = 0;
                primeraVez = false;
                tiempoProximaValidacion = 0.2f;
            }

            GameObject objQueso = npc.GetComponent<NPCController>().getObjQueso();
            // The cheese may also disappear by other means; a null cheese ends the state just like
            // a finished meal does.
            if (tiempoComiendo > 8 || objQueso == null)
            {
                // DestroyImmediate removes the cheese within this call, before the controller's
                // reference is cleared below.
                if (objQueso != null)
                    MonoBehaviour.DestroyImmediate(objQueso);
                // Reset so the next time the state is entered, the eating timer starts again from
                // zero.
                primeraVez = true;
                npc.GetComponent<NPCController>().setObjQueso(null);
                npc.GetComponent<NPCController>().SetTransition(Transition.SmellFinished);

            }

            return player;
        }

        public override void Act(Transform player, Transform npc)
        {
            GameObject objQueso = npc.GetComponent<NPCController>().getObjQueso();
            // With no cheese there is nothing to do; Reason performs the transition.
            if (objQueso == null)
                return;

            if (primeraVez)
            {
                tiempoComiendo = 0;
                primeraVez = false;
                tiempoProximaValidacion = 0.2f;
            }
            // Cleared every frame, so the enemy resumes moving as soon as no dangerous trap is
            // ahead.
            esperaTrampa = false;
            RaycastHit hit;
            // The ray starts at the collider's center and reaches 1.6 units forward, so only a
            // trap directly ahead is considered.
            if(Physics.Raycast(npc.collider.bounds.center, npc.forward, out hit, 1.6f, ~ LayerMask.NameToLayer("Trampa")))
            {
                Identidad id = hit.collider.gameObject.GetComponent<Identidad>();
                if (id != null)
                {
                    // Only these three ids count as traps; any other Identidad lets the enemy keep
                    // moving.
                    if (id.getId().Equals("TrampaFuego") || id.getId().Equals("TrampaGas") || id.getId().Equals("TrampaPuas"))
                    {
                        esperaTrampa = esperarPorTrampa(npc, id.getId(), hit.collider.gameObject, hit.point);
                    }
                }
            }     

            if (esperaTrampa)
            {
                if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Idle"))
                {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Idle");
                }
                navEnemigo.Stop();
            }
            else
            {
                // This speed is also the divisor esperarPorTrampa uses to estimate the time to
                // cross a trap.
                navEnemigo.speed = 3f;
                destPos = objQueso.transform.position;

                tiempoProximaValidacion = tiempoProximaValidacion + Time.deltaTime;
                // CalculatePath runs about every 0.2 seconds, and puedoLlegar keeps the last
                // result in between.
                if (tiempoProximaValidacion > 0.2f)
                {
                    puedoLlegar = hayCamino(destPos);
                    tiempoProximaValidacion = 0;
                }

                if (!puedoLlegar)
                {
                    Quaternion rotacion = Quaternion.LookRotation(destPos - npc.position);
                    // Slerp with factor 10*deltaTime covers a fraction of the remaining angle each
                    // frame; at 60 fps that is about 0.17.
                    npc.rotation = Quaternion.Slerp(npc.rotation, rotacion, 10 * Time.deltaTime);
                    if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Idle"))
                    {
                        npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Idle");
                    }
                    
                    navEnemigo.Stop();
                }
                else if (Vector3.Distance(npc.position, destPos) <= 1.25f)
                {
                    // Faces the cheese directly and stops, so eating time only gathers while
                    // within 1.25 units with a reachable path and no trap ahead.
                    npc.transform.forward = destPos - npc.position;
                    if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Cheese"))
                    {
                        npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Cheese");
                    }
                    navEnemigo.Stop();

                    tiempoComiendo += Time.deltaTime;
              
                }
                else
                {
                    if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Walk"))
                    {
                        npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Walk");
                    }
                    // Setting the destination every frame lets the agent follow the cheese if it
                    // moves.
                    navEnemigo.destination = destPos;
                }
            }
        }

        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }

        public void setCampoVision(int angulo, int distancia)
        {
            anguloVision = angulo;
            distanciaVision = distancia;
        }

        /// <summary>
        /// Returns false when the agent is disabled or the path is partial or invalid. It also sets
        /// stoppingDistance to 0 and reuses the shared path object.
        /// </summary>
        private bool hayCamino(Vector3 destino)
        {
            if (navEnemigo.enabled == false)
                return false;

            navEnemigo.stoppingDistance = 0;
            navEnemigo.CalculatePath(destino, path);
            if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                return false;
            return true;                 
        }

        /// <summary>
        /// Fire and gas traps cause a wait if they are lit. If they are off, the code estimates the
        /// crossing time as the distance from the collider center to the hit point plus 1, divided
        /// by speed. It waits if the trap's next ignition comes sooner and the trap is under
        /// automatic control. Example: a distance of 1.0 gives 2.0 / 3 ≈ 0.67 s, so an ignition due
        /// in 0.5 s makes the enemy wait.
        /// </summary>
        private bool esperarPorTrampa(Transform npc, string iden, GameObject trampaObj, Vector3 posTrampa)
        {
            bool esperar = false;

            if (iden.Equals("TrampaFuego"))
            {
                if (trampaObj.GetComponent<ControlTrampaFuego>().estaFuegoEncendido())
                {
                    esperar = true;
                }
                else
                {
                    float distancia = Vector3.Distance(posTrampa, npc.collider.bounds.center) + 1;
                    float tiempoTrampa = trampaObj.GetComponent<ControlTrampaFuego>().tiempoProximoEncendido();
                    if ( tiempoTrampa < distancia / navEnemigo.speed && trampaObj.GetComponent<ControlTrampaFuego>().controlAutomatico)
                        esperar = true;
                }
            }
            else if (iden.Equals("TrampaGas"))
            {
                if (trampaObj.GetComponent<ControlTrampaGas>().estaGasEncendido())
                {
                    esperar = true;
                }
                else
                {
                    float distancia = Vector3.Distance(posTrampa, npc.collider.bounds.center) + 1;
                    float tiempoTrampa = trampaObj.GetComponent<ControlTrampaGas>().tiempoProximoEncendido();
                    if (tiempoTrampa < distancia / navEnemigo.speed && trampaObj.GetComponent<ControlTrampaGas>().controlAutomatico)
                        esperar = true;
                }
            }
            else if (iden.Equals("TrampaPuas"))
            {
                // Spikes use a margin of 0.9 instead of 1 and skip the controlAutomatico check.
                if (trampaObj.GetComponent<ControlTrampaPuas>().provocaDolor())
                {
                    esperar = true;
                }
                else
                {
                    float distancia = Vector3.Distance(posTrampa, npc.collider.bounds.center) + 0.9f;
                    float tiempoTrampa = trampaObj.GetComponent<ControlTrampaPuas>().tiempoProximoEncendido();
                    if ( tiempoTrampa < distancia / navEnemigo.speed)
                        esperar = true;
                }
            }

            return esperar;
        }
    }
}
