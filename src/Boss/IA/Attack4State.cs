/*
 * Runs one horizontal mallet swing. Act holds the boss in place, starts the
 * "AtaqueHorizontalMedio" clip when none is playing and the target is alive, and turns on the
 * mallet's capsule collider only in a middle slice of that clip. Reason sends the SawPlayer
 * transition once the clip is no longer running.
 */
using Assets.Code.Boss.IA;
using UnityEngine;

namespace Assets.Code.Boss.IA
{
    public class Attack4State : FSMState
    {
        /// <summary>
        /// Makes the swing sound play once per swing: it is cleared when the sound fires and set
        /// again each time a new swing starts.
        /// </summary>
        private bool habilitarSonido;

        public Attack4State(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Attacking4;
            habilitarSonido = true;
        }

        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            //Al terminar el golpe horizontal volvemos a perseguir
            if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("AtaqueHorizontalMedio"))
            {
                npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
            }

            return player;
        }

        public override void Act(Transform player, Transform npc)
        {
            npc.GetComponent<EfectosEnemy>().activarHumoPies(false);
            // setNavMeshAgent must be called before the first Act, because the agent is used here
            // without a null check.
            navEnemigo.Stop();

            AnimationEnemigosController animacion = npc.GetComponent<AnimationEnemigosController>();
            CapsuleCollider colliderMazo = npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<CapsuleCollider>();

            if (!animacion.animacionEjecutandose("AtaqueHorizontalMedio"))
            {
                //Comienza el golpe si el player sigue vivo
                if (!player.GetComponent<Characters.StatePlayer>().getDeath())
                {
                    animacion.setClipAnimacion("AtaqueHorizontalMedio");
                    habilitarSonido = true;
                }
            }
            else
            {
                float frame = animacion.getFrameAnimacion("AtaqueHorizontalMedio");
                // The collider is on only while the frame value is between 0.4 and 0.55 inclusive.
                // A value of 0.3 or 0.6 turns it off, so hits can only land in that window.
                if (frame >= 0.4f && frame <= 0.55f)
                {
                    //El mazo solo golpea en el tramo central de la animación
                    colliderMazo.enabled = true;
                    if (habilitarSonido)
                    {
                        npc.GetComponent<Sonido.ControlSonido>().ejecutarAudio(2);
                        habilitarSonido = false;
                    }
                }
                else
                {
                    colliderMazo.enabled = false;
                }
            }
        }

        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }
    }
}
