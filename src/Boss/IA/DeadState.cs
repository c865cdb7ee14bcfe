/*
 * Plays the boss's death in two stages. The first Act stops and disables the agent, clears the
 * seen player and starts "preDeath"; when that clip ends, "Death" starts, and each clip plays its
 * sound once near its end. Every Act also marks the boss deactivated and shuts off the foot smoke,
 * both gas areas and their mesh colliders. Reason marks the boss dead once "Death" stops running.
 */
using Assets.Code.Boss.IA;
using UnityEngine;

namespace Assets.Code.Boss.IA
{
    public class DeadState : FSMState
    {
        bool primeraVez;
        bool haMuerto;
        /// <summary>
        /// Stage value: -1 before the first Act, 0 while "preDeath" runs, 1 from the start of
        /// "Death". Reason does nothing until it is 1.
        /// </summary>
        int estadoDeath;
        /// <summary>
        /// Re-armed when each stage starts, so each clip gets exactly one sound.
        /// </summary>
        bool habilitarSonido;
        public DeadState(GameObject npc)
        {
            stateID = FSMStateID.Dead;
            primeraVez = true;
            haMuerto = false;
            estadoDeath = -1;
            habilitarSonido = true;
        }

        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            if (estadoDeath == 1 && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Death"))
            {
                npc.GetComponent<StateEnemy>().setEstaMuerto(true);
            }

            return player;
        }

        public override void Act(Transform player, Transform npc)
        {
            // setNavMeshAgent must be called before this, because the agent is read without a
            // check.
            if (primeraVez)
            {
                if (navEnemigo.enabled)
                {
                    navEnemigo.Stop();
                }
                navEnemigo.enabled = false;
                primeraVez = false;

                npc.GetComponent<NPCController>().setIdPlayerVisto(0);

                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("preDeath");
                npc.GetComponent<StateEnemy>().setEstaMuriendo(true);
                habilitarSonido = true;
                estadoDeath = 0;
            }

            // This check runs before the sound checks, so in the frame the stage becomes 1 the
            // sound test already reads the "Death" clip.
            if (estadoDeath == 0 && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("preDeath"))
            {
                //Ha acabado la animacionPreDeath
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Death");
                npc.GetComponent<StateEnemy>().setEstaMuerto(true);
                estadoDeath = 1;
                habilitarSonido = true;
            }

            // Sound thresholds are above 0.94 of "preDeath" and above 0.88 of "Death".
            // configuracionSonido(1, 40, 100) is applied before audio 1 each time.
            if (estadoDeath == 0 && npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("preDeath") > 0.94f)
            {
                //sonido
                if (habilitarSonido)
                {
                    npc.gameObject.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 40f, 100f);
                    npc.gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(1);
                    habilitarSonido = false;
                }
                

            }
            else if (estadoDeath == 1 && npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("Death") > 0.88f)
            {
                //sonido
                if (habilitarSonido)
                {
                    npc.gameObject.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 40f, 100f);
                    npc.gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(1);
                    habilitarSonido = false;
                }
            }

            // Runs on every Act, not just the first, so these effects stay off for the whole
            // death.
            npc.GetComponent<StateEnemy>().setEstaDesactivado(true);
            npc.GetComponent<EfectosEnemy>().activarHumoPies(false);
            npc.GetComponent<EfectosEnemy>().activarAreaGas1(false);
            npc.GetComponent<EfectosEnemy>().activarAreaGas2(false);
            npc.GetComponent<EfectosEnemy>().areaGas1.GetComponent<MeshCollider>().enabled = false;
            npc.GetComponent<EfectosEnemy>().areaGas2.GetComponent<MeshCollider>().enabled = false;

        }

        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }
    }
}
