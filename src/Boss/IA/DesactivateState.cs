/*
 * Runs the boss's seated stun. The first call of Reason or Act disables the agent, enables the
 * NavMeshObstacle on limitadorNavegacion, turns off detection, swaps gas area 1 for area 2 and
 * resets the stage. Act then steps through "stunToDown", then "downIdle" for about twelve seconds
 * with the energy balls' colliders open, then "downToUp". Once that last clip ends, Reason
 * restores energy, navigation, detection and gas area 1 and leaves with DesactivateFinished.
 */
using Assets.Code.Boss.IA;
using UnityEngine;

namespace Assets.Code.Boss.IA
{
    public class DesactivateState : FSMState
    {
        /// <summary>
        /// The setup block appears in both Reason and Act, so whichever runs first on entry does
        /// it. It is set back to true on exit, so the next entry repeats the setup.
        /// </summary>
        bool primeraVez;
        /// <summary>
        /// Seconds spent seated in stage 2, compared against 12.
        /// </summary>
        float tiempoSentado;
        /// <summary>
        /// Stage value: 0 before the sit-down clip starts, 1 while "stunToDown" plays, 2 seated in
        /// "downIdle", 3 standing up with "downToUp".
        /// </summary>
        int situacionActualDesactivated;
        bool habilitarSonido;
        public DesactivateState(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Desactivating;
            primeraVez = true;
            habilitarSonido = true;
        }
        

        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            if (primeraVez)
            {
                if (navEnemigo.enabled)
                {
                    navEnemigo.Stop();
                }
                // Disabling the agent and enabling the obstacle go together, and the exit block
                // below reverses both.
                navEnemigo.enabled = false;
                npc.GetComponent<EfectosEnemy>().limitadorNavegacion.GetComponent<UnityEngine.NavMeshObstacle>().enabled = true;
                npc.GetComponent<NPCController>().setActivarCampoDeteccion(false);
                npc.GetComponent<EfectosEnemy>().activarAreaGas1(false);
                npc.GetComponent<EfectosEnemy>().areaGas2.SetActive(true);
                npc.GetComponent<EfectosEnemy>().areaGas2.GetComponentInChildren<ParticleSystem>().Play();

                primeraVez = false;
                habilitarSonido = true;
                
                tiempoSentado = 0f;
                situacionActualDesactivated = 0;

                //Restablecemos los valores tanto en cargado de energia y sincro
                npc.GetComponent<NPCController>().setIdPlayerVisto(0);
            }

            npc.GetComponent<EfectosEnemy>().activarHumoPies(false);

            // Stage 3 is set by Act, so this exit fires only after "downToUp" has finished.
            if (situacionActualDesactivated == 3 && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("downToUp"))
            {
                //restablecemos la energia a las bolas
                npc.GetComponent<StateEnemy>().setPuedenCogerBolasEnergia(true);
                // Energy returns to 100 and the balls can be taken again, before the agent is
                // re-enabled and the transition is sent.
                npc.GetComponent<StateEnemy>().restaurarEnergia(100f);
                npc.GetComponent<EfectosEnemy>().limitadorNavegacion.GetComponent<UnityEngine.NavMeshObstacle>().enabled = false;
                npc.GetComponent<NPCController>().setActivarCampoDeteccion(true);

                npc.GetComponent<EfectosEnemy>().activarAreaGas1(true);
                npc.GetComponent<EfectosEnemy>().areaGas2.SetActive(false);

                navEnemigo.enabled = true;

                primeraVez = true;
                npc.GetComponent<NPCController>().SetTransition(Transition.DesactivateFinished);
            }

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
                navEnemigo.enabled = false;
                npc.GetComponent<EfectosEnemy>().limitadorNavegacion.GetComponent<UnityEngine.NavMeshObstacle>().enabled = true;
                npc.GetComponent<NPCController>().setActivarCampoDeteccion(false);

                npc.GetComponent<EfectosEnemy>().activarAreaGas1(false);
                npc.GetComponent<EfectosEnemy>().areaGas2.SetActive(true);
                npc.GetComponent<EfectosEnemy>().areaGas2.GetComponentInChildren<ParticleSystem>().Play();

                primeraVez = false;
                habilitarSonido = true;

                tiempoSentado = 0f;
                situacionActualDesactivated = 0;

                //Restablecemos los valores tanto en cargado de energia y sincro
                npc.GetComponent<NPCController>().setIdPlayerVisto(0);
            }
            
            // Stage 0 starts "stunToDown". Stage 1 then waits for that clip to stop before moving
            // on.
            if(situacionActualDesactivated == 0 && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("stunToDown"))
            {
                //Entramos en el estado desactivado y comienza el movimiento de sentado
                situacionActualDesactivated = 1;
                npc.GetComponent<StateEnemy>().setEstaDesactivado(true);
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("stunToDown");
            }
            else if (situacionActualDesactivated == 1 && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("stunToDown"))
            {
                //Ha acabado de bajar, comienza el estado inactivo
                npc.GetComponent<StateEnemy>().setEstaDesactivado(true);
                situacionActualDesactivated = 2;
                tiempoSentado = 0f;
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("downIdle");
            }
            else if(situacionActualDesactivated == 2 && tiempoSentado <= 12f)
            {
                // The timer grows by deltaTime each frame, and the test runs before the addition.
                // At a steady 0.02 s per frame the value goes 11.98, 12.00, 12.02, and the
                // stand-up starts on the next frame, after about 12 seconds.
                npc.GetComponent<StateEnemy>().setEstaDesactivado(true);
                tiempoSentado += Time.deltaTime;

                // Only balls whose seHaQuitado is false get their SphereCollider enabled. The
                // stand-up branch disables them again under the same test, so balls already
                // removed are left alone.
                if (!npc.GetComponent<EfectosEnemy>().bolaEnergia1.GetComponent<Boss.Gadgets.ControlBolaEnergiaBoss>().seHaQuitado())
                {
                    npc.GetComponent<EfectosEnemy>().bolaEnergia1.GetComponent<SphereCollider>().enabled = true;
                }

                if (!npc.GetComponent<EfectosEnemy>().bolaEnergia2.GetComponent<Boss.Gadgets.ControlBolaEnergiaBoss>().seHaQuitado())
                {
                    npc.GetComponent<EfectosEnemy>().bolaEnergia2.GetComponent<SphereCollider>().enabled = true;
                }
                //Sigue desactivado
                if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("downIdle"))
                {
                    // Restarts "downIdle" whenever it stops, so the seated pose holds for the
                    // whole wait.
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("downIdle");
                }
            }
            else if(situacionActualDesactivated == 2 && tiempoSentado > 12f)
            {
                if (!npc.GetComponent<EfectosEnemy>().bolaEnergia1.GetComponent<Boss.Gadgets.ControlBolaEnergiaBoss>().seHaQuitado())
                {
                    npc.GetComponent<EfectosEnemy>().bolaEnergia1.GetComponent<SphereCollider>().enabled = false;
                }

                if (!npc.GetComponent<EfectosEnemy>().bolaEnergia2.GetComponent<Boss.Gadgets.ControlBolaEnergiaBoss>().seHaQuitado())
                {
                    npc.GetComponent<EfectosEnemy>().bolaEnergia2.GetComponent<SphereCollider>().enabled = false;
                }

                //Comienza el estado de levantado
                npc.GetComponent<StateEnemy>().setEstaDesactivado(false);
                situacionActualDesactivated = 3;
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("downToUp");
            }

            // One sound near the end of "stunToDown", above 0.95. habilitarSonido keeps it from
            // repeating on later frames.
            if (situacionActualDesactivated == 1 && npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("stunToDown") > 0.95f && habilitarSonido)
            {
                npc.gameObject.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 40f, 100f);
                npc.gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(1);
                habilitarSonido = false;
            }

        }

        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }
    }
}
