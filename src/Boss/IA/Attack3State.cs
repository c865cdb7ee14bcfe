/*
 * Runs the boss's low horizontal mallet attack. Act stops the navigation agent and, if the player
 * is alive, starts the "AtaqueHorizontalBajo" clip. While the clip plays, the mallet collider is
 * on only between frames 0.40 and 0.55, and the swing sound plays once per swing. Reason fires
 * SawPlayer when the clip is no longer playing.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Boss.Gadgets;

namespace Assets.Code.Boss.IA
{
    /// <summary>
    /// Clase Attack3State
    /// </summary>
    public class Attack3State : FSMState
    {
        /// <summary>
        /// Lets the swing sound play only once. Act clears it after playing audio 2 and sets it
        /// again whenever a new clip starts.
        /// </summary>
        private bool habilitarSonido;
        public Attack3State(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Attacking3;
            habilitarSonido = true;
        }

        /// <summary>
        /// Reason
        /// </summary>
        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            //Las transiciones de salida
            if (!npc.GetComponent<AnimationEnemigosController>().
                animacionEjecutandose("AtaqueHorizontalBajo"))
            {
                // Sends the boss back to chasing, using the transition the controller registers
                // for this state.
                npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
            }
            return player;
        }


        public override void Act(Transform player, Transform npc)
        {
            //Activamos efectos de humo de pisadas
            npc.GetComponent<EfectosEnemy>().activarHumoPies(false);

            navEnemigo.Stop();

            if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("AtaqueHorizontalBajo"))
            {
                if (!player.GetComponent<StatePlayer>().getDeath())
                {
                    npc.GetComponent<AnimationEnemigosController>().
                        setClipAnimacion("AtaqueHorizontalBajo");
                    // Re-arms the sound for the swing that is just starting.
                    habilitarSonido = true;
                }
            }
            else {
                // At frame 0.45 the collider turns on and the sound may play. At 0.60 the collider
                // turns off.
                if (npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueHorizontalBajo") >= 0.40f &&
                    npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueHorizontalBajo") <= 0.55f)
                {
                    npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<CapsuleCollider>().enabled = true;
                    // Without this guard, the sound would restart on every tick that falls inside
                    // the window.
                    if (habilitarSonido)
                    {
                        npc.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 20f, 100f);
                        npc.GetComponent<Sonido.ControlSonido>().
                            ejecutarAudio(2);
                        habilitarSonido = false;
                    }                    
                    
                }
                else
                {
                    npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<CapsuleCollider>().enabled = false;                    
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
