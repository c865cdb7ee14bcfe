/*
 * Handles a hit in a single Reason pass. It halts the agent and turns off foot smoke and a playing
 * flamethrower, then leaves at once with NoHealth, Desactivated or SawPlayer, depending on energy
 * and the number of stolen balls.
 */
using Assets.Code.Boss.IA;
using UnityEngine;

namespace Assets.Code.Boss.IA
{
    public class DamageState : FSMState
    {
        /// <summary>
        /// Makes the agent stop once per entry. Reason sets it back to true before returning, so
        /// the next entry stops the agent again.
        /// </summary>
        bool primeraVez;
        FSMState accionActual;
        float tiempoStunIdle;
        public DamageState(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Damaging;
            primeraVez = true;
        }

        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            if (primeraVez)
            {
                if (navEnemigo.enabled)
                {
                    navEnemigo.Stop();
                }
                primeraVez = false;
            }

            npc.GetComponent<EfectosEnemy>().activarHumoPies(false);

            if (npc.GetComponent<EfectosEnemy>().efectoLanzaLlamas.GetComponentInChildren<ParticleSystem>().isPlaying)
            {
                npc.GetComponent<EfectosEnemy>().efectoLanzaLlamas.GetComponentInChildren<ParticleSystem>().Stop();
            }

            if (npc.GetComponent<StateEnemy>().getEnergia() <= 0)
            {
                // With energy at zero or below, two or more stolen energy balls give NoHealth; one
                // stolen ball, for example, gives Desactivated instead.
                if (npc.GetComponent<StateEnemy>().getNumeroDeBolasRobadas() >= 2)
                {
                    npc.GetComponent<NPCController>().SetTransition(Transition.NoHealth);
                }
                else
                {
                    npc.GetComponent<NPCController>().SetTransition(Transition.Desactivated);
                }
            }
            else
            {
                // The agent is re-enabled before chasing resumes, since DeadState and
                // DesactivateState disable it.
                navEnemigo.enabled = true;
                npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
            }
            
            primeraVez = true;
            return player;
        }

        public override void Act(Transform player, Transform npc)
        {
            if (primeraVez)
            {
                if (navEnemigo.enabled)
                {
                    navEnemigo.Stop();
                }
                primeraVez = false;
            }
            
           
        }

        public void setEstadoActual(FSMState acc)
        {
            accionActual = acc;
        }

        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }
    }
}
