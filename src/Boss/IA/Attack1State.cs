using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Boss.Gadgets;

namespace Assets.Code.Boss.IA
{
    /// <summary>
    /// Clase Attack1State
    /// </summary>
    public class Attack1State : FSMState
    {
        public Attack1State(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Attacking1;
        }

        /// <summary>
        /// Reason
        /// </summary>
        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            //Las transiciones de salida
            if (!npc.GetComponent<AnimationEnemigosController>().
                    animacionEjecutandose("AtaqueFuego"))
            {
                // This relies on Act having started the clip right after the transition into this
                // state. Without that, the boss would return to chasing at once.
                npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
            }
            return player;
        }
        public override void Act(Transform player, Transform npc)
        {
            //Activamos efectos de humo de pisadas
            npc.GetComponent<EfectosEnemy>().activarHumoPies(false);

            // The agent is stopped on every step so the boss stands still while attacking.
            navEnemigo.Stop();

            if (!npc.GetComponent<AnimationEnemigosController>().
                    animacionEjecutandose("AtaqueFuego"))
            {
                // No new attack starts on a dead player, so the next Reason goes back to chasing.
                if (!player.GetComponent<StatePlayer>().getDeath())
                {
                    npc.GetComponent<AnimationEnemigosController>().
                        setClipAnimacion("AtaqueFuego");
                }
            }
            else {
                // The flame and its sound stay on between 0.40 and 0.75 of the clip, as read by
                // getFrameAnimacion. Both calls repeat on every step inside that window.
                if (npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueFuego") >= 0.40f && 
                    npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueFuego") <= 0.75f)
                {
                    //Activamos el efecto del lanzallamas
                    npc.GetComponent<EfectosEnemy>().efectoLanzaLlamas.GetComponent<ControlLanzaLlamas>().encenderFuego();
                    npc.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f,20f,100f);
                    npc.GetComponent<Sonido.ControlSonido>().ejecutarAudio(3);
                }
                else {
                    // Outside the window the flame is put out and marked not ready on every step,
                    // keeping the particle effect in a known state.
                    npc.GetComponent<EfectosEnemy>().efectoLanzaLlamas.GetComponent<ControlLanzaLlamas>().apagarFuego();
                    //Para tener controlado el estado del efecto de partículas
                    npc.GetComponent<EfectosEnemy>().efectoLanzaLlamas.GetComponent<ControlLanzaLlamas>().setPreparado(false);
                    npc.GetComponent<Sonido.ControlSonido>().apagarAudio(3);
                    
                }
            }
        }

        /// <summary>
        /// Establece el nav-mesh para el boss. La asociación en tiempo de ejcución
        /// no funciona, de esto queda registro en: documento de Google
        /// </summary>
        /// <param name="nv">boss-navemeshagent</param>
        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }
    }
}
