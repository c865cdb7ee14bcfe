/*
 * Keeps an enemy standing still and facing a player it has spotted, and can switch to shooting.
 * Reason checks whether the player is within half the vision angle and whether a raycast hits the
 * player first, skipping the Fuego layer and invisible players. It records which player tag was
 * seen. It fires StareFinished when the player is not seen, and SawPlayer when a full navmesh path
 * to the player exists. While the player is seen but unreachable, it adds up frame time and fires
 * ShootPlayer once more than one second has gathered. Act plays Idle, turns the enemy toward the
 * player's collider center and stops the agent.
 */
using UnityEngine;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA
{
    public class Stare2State : FSMState
    {
        /// <summary>
        /// Seconds gathered while the player is visible but unreachable; only the ShootPlayer
        /// branch resets it.
        /// </summary>
        private float controlTiempo;
        private NavMeshPath path;

        public Stare2State(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Staring;
            path = new NavMeshPath();
            controlTiempo = 0;
        }

        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {

            bool hayPlayer = false;

            //Comprobar si el player esta a la vista
            Bounds boundsP = player.gameObject.collider.bounds;
            Vector3 centroBoundsP = boundsP.center;
            Vector3 relPlayerPosition = centroBoundsP - npc.collider.bounds.center;

            // Example: with anguloVision 120, the player must be less than 60 degrees from
            // forward.
            if (Vector3.Angle(relPlayerPosition, npc.forward) < anguloVision * 0.5)
            {
                RaycastHit hit;
                // The mask leaves out the Fuego layer, so fire doesn't block the line of sight;
                // distanciaVision caps the range.
                if (Physics.Raycast(npc.collider.bounds.center, relPlayerPosition, out hit, distanciaVision, ~(1 << LayerMask.NameToLayer("Fuego"))))
                {
                    // Only a first hit tagged with this player's Identidad id counts; walls or
                    // other players in between block the view.
                    if (hit.collider.tag == player.GetComponent<Identidad>().getId())
                    {
                        if (hit.collider.gameObject.GetComponent<Assets.Code.Characters.StatePlayer>().getInvisible() == false)
                        {
                            // Tags Player1 to Player3 record ids 1 to 3; any other matching tag
                            // still sets hayPlayer.
                            if (hit.collider.tag == "Player1")
                            {
                                npc.GetComponent<NPCController>().setIdPlayerVisto(1);
                            }
                            if (hit.collider.tag == "Player2")
                            {
                                npc.GetComponent<NPCController>().setIdPlayerVisto(2);
                            }
                            if (hit.collider.tag == "Player3")
                            {
                                npc.GetComponent<NPCController>().setIdPlayerVisto(3);
                            }
                            hayPlayer = true;
                        }
                    }
                }
            }

            if (!hayPlayer)
            {
                npc.GetComponent<NPCController>().SetTransition(Transition.StareFinished);
            }
            else
            {
                if (hayCamino(player.position))
                    npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
                else
                {
                    // The timer is not reset when the player is lost or becomes reachable, so
                    // earlier time carries over: 0.6 s before and 0.5 s now exceed 1 and trigger a
                    // shot.
                    controlTiempo = controlTiempo + Time.deltaTime;
                    if (controlTiempo > 1)
                    {
                        npc.GetComponent<NPCController>().SetTransition(Transition.ShootPlayer);
                        controlTiempo = 0;
                    }
                }
            }

            return player;
        }

        public override void Act(Transform player, Transform npc)
        {
            if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Idle"))
            {
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Idle");
            }
            // cuando el enemigo me vea me mira y se para
            GameObject playerObj = player.gameObject;
            Bounds boundsP = playerObj.collider.bounds;
            Vector3 centroBoundsP = boundsP.center;
            Vector3 destPos = centroBoundsP;

            // Points from collider center to collider center, which includes any height
            // difference.
            npc.forward = destPos - npc.gameObject.collider.bounds.center;

            navEnemigo.Stop();


        }
        public void setCampoVision(int angulo, int distancia)
        {
            anguloVision = angulo;
            distanciaVision = distancia;
        }

        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }

        /// <summary>
        /// Returns false when the agent is disabled or the path is partial or invalid; it also sets
        /// stoppingDistance to 0.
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
    }
}
