/*
 * Runs the boss's vertical mallet attack one physics tick at a time. Act starts the
 * "AtaqueVertical" clip and uses its normalized frame to switch on the mallet's collider, turn off
 * its effect on players and spawn a single impact effect. Reason runs just before Act on each
 * tick. Once the clip stops, Reason resets the mallet and the one-hit flag, then fires SawPlayer,
 * which the controller maps back to chasing.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Boss.Gadgets;

namespace Assets.Code.Boss.IA
{
    /// <summary>
    /// Clase Attack2State
    /// </summary>
    public class Attack2State : FSMState
    {
        /// <summary>
        /// Makes sure the impact effect, sound and impact flag fire only once per swing. Act sets
        /// it; Reason clears it when the clip ends.
        /// </summary>
        private bool efectoGolpeCreado;
        public Attack2State(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Attacking2;
            efectoGolpeCreado = false;
        }

        /// <summary>
        /// Reason
        /// </summary>
        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            //Las transiciones de salida
            if (!npc.GetComponent<AnimationEnemigosController>().
                animacionEjecutandose("AtaqueVertical"))
            {
                efectoGolpeCreado = false;
                // These resets put the mallet back into its idle setup, so the next attack that
                // uses it does not start with a stale collider or player flag.
                npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<ControlMazo>().setAfectarPlayers(true);
                npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<CapsuleCollider>().enabled = false;
                npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
            }
            return player;
        }
            

        public override void Act(Transform player, Transform npc)
        {
            //Activamos efectos de humo de pisadas
            npc.GetComponent<EfectosEnemy>().activarHumoPies(false);

            // Holds the boss still for the whole attack.
            navEnemigo.Stop();

            if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("AtaqueVertical"))
            {
                // A new swing starts only while the target player is alive, so a dead player
                // leaves the boss idle in this state.
                if (!player.GetComponent<StatePlayer>().getDeath())
                {
                    npc.GetComponent<AnimationEnemigosController>().
                        setClipAnimacion("AtaqueVertical");
                    
                }                
            }
            else {
                // The frame value is compared against fractions between 0 and 1. Past 0.46 the
                // mallet stops affecting players for the rest of the clip.
                if (npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueVertical") > 0.46f) {
                        npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<ControlMazo>().setAfectarPlayers(false);
                }
                // Hit window: at frame 0.50 the collider is on, and at 0.65 it is off.
                if (npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueVertical") >= 0.40f && 
                    npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueVertical") <= 0.60f)
                {
                    npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<CapsuleCollider>().enabled = true;
                    
                }
                else {
                    npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<CapsuleCollider>().enabled = false;
                }
                // The 0.51 to 0.55 slice lies inside the hit window. At 0.53, if no effect exists
                // yet, one is spawned at the mallet's impact origin and then removed after 3
                // seconds.
                if (npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueVertical") >= 0.51f &&
                    npc.GetComponent<AnimationEnemigosController>().
                    getFrameAnimacion("AtaqueVertical") <= 0.55f && !efectoGolpeCreado)
                {
                    efectoGolpeCreado = true;

                    npc.GetComponent<StateEnemy>().setImpactoGolpeMazoVertical(true);

                    //Activar efecto knockback de boss                    
                    GameObject effectKnockBack = UnityEngine.Object.Instantiate(npc.
                        GetComponent<EfectosEnemy>().efectoknockBackBoss) as GameObject;                    
                    effectKnockBack.transform.position = npc.GetComponent<NPCController>().origenGolpeMazoVertical.transform.position;                    
                    UnityEngine.Object.Destroy(effectKnockBack, 3f);

                    npc.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 20f, 100f);
                    npc.gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);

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
