/*
 * Runs a character's legacy Animation component as a small state machine keyed by clip name. Start
 * sets both the current and previous clip to "Idle", then sets wrap modes and speeds for that
 * character's clips according to its Identidad id. Each frame, while the NavMeshAgent is enabled,
 * Update returns from finished one-shot clips to the previous clip, and switches Walk or Run to an
 * idle clip once the agent has arrived or has no path. Other code changes clips through
 * setClipAnimacion, which records the clip being replaced so that a one-shot action can fall back
 * to it.
 */
using UnityEngine;
using Assets.Code.Otros;


namespace Assets.Code.Characters
{
    public class AnimationController : MonoBehaviour
    {
        /// <summary>
        /// Name of the clip most recently passed to setClipAnimacion. Update compares it with
        /// string literals, so it must match the clip names exactly.
        /// </summary>
        string clipAnimacionAct;
        /// <summary>
        /// Clip that was current before the last change to a different clip. Update plays it again
        /// when a one-shot clip ends.
        /// </summary>
        string clipAnimacionAnt;

        private void Start()
        {
            clipAnimacionAct = "Idle";
            clipAnimacionAnt = "Idle";

            // Only the ids "Player1", "Player2" and "Player3" get clip setup. Any other id leaves
            // the clips at their imported settings.
            if (gameObject.GetComponent<Identidad>().getId().Equals("Player1"))
                inicializarAnimacionesPlayer1();
            else if (gameObject.GetComponent<Identidad>().getId().Equals("Player2"))
                inicializarAnimacionesPlayer2();
            else if (gameObject.GetComponent<Identidad>().getId().Equals("Player3"))
                inicializarAnimacionesPlayer3();
        }

        private void Update()
        {
            // While the agent is disabled, none of the handling below runs, so a finished one-shot
            // clip stays recorded as current until the agent is enabled again.
            if (gameObject.GetComponent<NavMeshAgent>().enabled)
            {
                // When Stun has finished, the previous clip is restored and the agent is told to
                // resume moving.
                if (clipAnimacionAct.Equals("Stun") && !animation.IsPlaying("Stun"))
                {
                    setClipAnimacion(clipAnimacionAnt);
                    gameObject.GetComponent<NavMeshAgent>().Resume();
                }
                // The agent is stopped on every frame that Damage is still playing, and resumed
                // once it ends.
                if (clipAnimacionAct.Equals("Damage"))
                {
                    if (!animation.IsPlaying("Damage"))
                    {
                        // When the clip before Damage was "Jump 4", nothing is replayed. The
                        // current clip stays "Damage", so Resume is called again on each later
                        // frame until another clip is set.
                        if (!clipAnimacionAnt.Equals("Jump 4"))
                        {
                            setClipAnimacion(clipAnimacionAnt);
                        }
                        gameObject.GetComponent<NavMeshAgent>().Resume();
                    }
                    else
                    {
                        gameObject.GetComponent<NavMeshAgent>().Stop();
                    }

                }
                // Each one-shot action falls back once it stops playing. For example, Walk then
                // Attack gives current=Attack and previous=Walk. When Attack ends,
                // setClipAnimacion("Walk") makes current=Walk and previous=Attack.
                if (clipAnimacionAct.Equals("Attack") && !animation.IsPlaying("Attack"))
                    setClipAnimacion(clipAnimacionAnt);
                if (clipAnimacionAct.Equals("Disparar") && !animation.IsPlaying("Disparar"))
                    setClipAnimacion(clipAnimacionAnt);
                if (clipAnimacionAct.Equals("Jump 4") && !animation.IsPlaying("Jump 4"))
                    setClipAnimacion(clipAnimacionAnt);
                if (clipAnimacionAct.Equals("throw") && !animation.IsPlaying("throw"))
                    setClipAnimacion(clipAnimacionAnt);
                if (clipAnimacionAct.Equals("Carpet2") && !animation.IsPlaying("Carpet2"))
                    setClipAnimacion(clipAnimacionAnt);
                if (clipAnimacionAct.Equals("Interactuar") && !animation.IsPlaying("Interactuar"))
                    setClipAnimacion(clipAnimacionAnt);

                if (clipAnimacionAct.Equals("Walk") || clipAnimacionAct.Equals("Run"))
                {
                    // Walk and Run are only checked while Idle is not actually playing.
                    if (!(gameObject.animation.IsPlaying("Idle"))){//Y SI LLEGA AL FINAL 
                        // Player3 counts as arrived within 0.1 units of the destination. The other
                        // characters require a remaining distance of 0 or less.
                        if (gameObject.GetComponent<Identidad>().getId().Equals("Player3") ){

                            if (gameObject.GetComponent<NavMeshAgent>().remainingDistance <= 0.1f)
                            {
                                setClipAnimacion("Idle"); //CAMBIAR A OTRO ESTADO
                            }
                            // Both this check and the one above can fire in the same frame. The
                            // second call passes the same name, so the previous clip is not
                            // overwritten with Idle.
                            if (!gameObject.GetComponent<NavMeshAgent>().hasPath)
                            {
                                setClipAnimacion("Idle");
                            }
                        }
                        else if (gameObject.GetComponent<Identidad>().getId().Equals("Player2"))
                        {
                            if (gameObject.GetComponent<NavMeshAgent>().remainingDistance <= 0f)
                            {
                                // Player2 rests in IdleHamelin instead of Idle while StatePlayer
                                // reports that Hamelin is running.
                                if (gameObject.GetComponent<StatePlayer>().getEstaEjecutandoHamelin())
                                {
                                    setClipAnimacion("IdleHamelin");
                                }
                                else
                                {
                                    setClipAnimacion("Idle");
                                }
                            }
                            if (!gameObject.GetComponent<NavMeshAgent>().hasPath)
                            {
                                if (gameObject.GetComponent<StatePlayer>().getEstaEjecutandoHamelin())
                                {
                                    setClipAnimacion("IdleHamelin");
                                }
                                else
                                {
                                    setClipAnimacion("Idle");
                                }
                            }
                        }
                        else
                        {
                            if (gameObject.GetComponent<NavMeshAgent>().remainingDistance <= 0f)
                            {
                                setClipAnimacion("Idle");
                            }
                            if (!gameObject.GetComponent<NavMeshAgent>().hasPath)
                            {
                                setClipAnimacion("Idle");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The previous clip changes only when the new name differs from the current one, so
        /// playing the current clip again keeps the older fallback. For example, current=Attack and
        /// previous=Walk, then Attack again, leaves previous=Walk. Play is called every time
        /// regardless.
        /// </summary>
        public void setClipAnimacion(string anim)
        {
            if (!clipAnimacionAct.Equals(anim))
            {
                clipAnimacionAnt = clipAnimacionAct;
            }
            clipAnimacionAct = anim;
            gameObject.animation.Play(anim);
        }
        /// <summary>
        /// Replaces the fallback clip without playing anything. The next finished one-shot clip
        /// returns to this name.
        /// </summary>
        public void setClipAnimacionAnt(string anim)
        {
            clipAnimacionAnt = anim;
        }
        public bool animacionEjecutandose(string anim)
        {
           return animation.IsPlaying(anim);
        }


        /// <summary>
        /// Returns the clip's normalized playback position, where 1 marks the end of one pass, or 0
        /// when no clip has that name.
        /// </summary>
        public float getFrameAnimacion(string animacion)
        {
            if (animation[animacion] != null)
                return animation[animacion].normalizedTime;
            return 0;

        }
        /// <summary>
        /// Setting time to the clip's length puts its state at the last frame.
        /// </summary>
        public void setFinalAnimacion(string animacion)
        {
            animation[animacion].time = animation[animacion].length;

        }
        /// <summary>
        /// Loop clips repeat until another clip is played. Once clips stop at their end, which is
        /// what the IsPlaying checks in Update detect. Speed scales the playback rate, so Walk at 3
        /// plays three times faster than authored.
        /// </summary>
        void inicializarAnimacionesPlayer1()
        {
            animation["Idle"].wrapMode = WrapMode.Loop;
            animation["Idle1"].wrapMode = WrapMode.Loop;
            animation["Walk"].wrapMode = WrapMode.Loop;
            animation["Walk"].speed = 3;
            animation["Run"].wrapMode = WrapMode.Loop;
            animation["Run"].speed = 4;
            animation["Stun"].wrapMode = WrapMode.Once;
            animation["Stun"].speed = 1;
            animation["Saltando"].wrapMode = WrapMode.Once;
            animation["Saltando"].speed = 1;
            animation["Run 1"].wrapMode = WrapMode.Loop;
            animation["Run 1"].speed = 5;
            animation["Attack"].wrapMode = WrapMode.Once;
            animation["Attack"].speed = 1;
            animation["Disparar"].wrapMode = WrapMode.Once;
            animation["Disparar"].speed = 2;
            animation["Damage"].wrapMode = WrapMode.Once;
            animation["Dead"].wrapMode = WrapMode.Once;
            animation["Jump 2"].wrapMode=WrapMode.Once;
            animation["Jump 4"].wrapMode = WrapMode.Once;
            animation["Jump 4"].speed = 2;

            animation["Tirolina"].wrapMode = WrapMode.Loop;
            animation["Tirolina"].speed = 1;

            animation["aim2idle"].wrapMode = WrapMode.Once;
            animation["aim2idle"].speed = 1;
            animation["idle2aim"].wrapMode = WrapMode.Once;
            animation["idle2aim"].speed = 0.6f;



            animation["throw"].wrapMode = WrapMode.Once;
            animation["throw"].speed = 2.5f;
            animation["Interactuar"].wrapMode = WrapMode.Once;
            animation["Interactuar"].speed = 1;

        }
        /// <summary>
        /// This set includes IdleHamelin and Carpet2, which Update uses for Player2's idle state
        /// and one-shot fallback.
        /// </summary>
        void inicializarAnimacionesPlayer2()
        {
            animation["Idle"].wrapMode = WrapMode.Loop;
            animation["IdleHamelin"].wrapMode = WrapMode.Loop;
            animation["Walk"].wrapMode = WrapMode.Loop;
            animation["Walk"].speed = 3.8f;
            animation["Run"].wrapMode = WrapMode.Loop;
            animation["Run"].speed = 3.5f;



            animation["Attack"].wrapMode = WrapMode.Once;
            animation["Attack"].speed = 1;

            animation["Activar"].wrapMode = WrapMode.Once;
            animation["Activar"].speed = 2;

            animation["Carpet1"].wrapMode = WrapMode.Once;
            animation["Carpet1"].speed = 3;

            animation["Carpet2"].wrapMode = WrapMode.Once;

            
            animation["Invisible"].wrapMode = WrapMode.Once;
            animation["Invisible"].speed = 1;


            
            animation["Damage"].wrapMode = WrapMode.Once;
            animation["Dead"].wrapMode = WrapMode.Once;
            animation["Interactuar"].wrapMode = WrapMode.Once;
            animation["Interactuar"].speed = 2.5f; 

        }
        /// <summary>
        /// Player3's set of clips differs from the others. Only the names Update checks by literal
        /// take part in the automatic fallback.
        /// </summary>
        void inicializarAnimacionesPlayer3()
        {
            animation["Idle"].wrapMode = WrapMode.Loop;

            animation["Walk"].wrapMode = WrapMode.Loop;
            animation["Walk"].speed = 2.2f;

            animation["Run"].wrapMode = WrapMode.Loop;
            animation["Run"].speed = 2.2f;

            animation["PunchGround"].wrapMode = WrapMode.Once;

            animation["Desactiving"].wrapMode = WrapMode.Once;

            animation["DesactivatedIdle"].wrapMode = WrapMode.Loop;

            animation["Damage"].wrapMode = WrapMode.Once;
            animation["Damage"].speed = 2;

            animation["Reactivated"].wrapMode = WrapMode.Once;


            animation["Idle1"].wrapMode = WrapMode.Loop;
            animation["Dead"].wrapMode = WrapMode.Once;

            animation["Jump 4"].wrapMode = WrapMode.Once;
            animation["Jump 2"].wrapMode = WrapMode.Once;

            animation["Attack"].wrapMode = WrapMode.Once;

            animation["Despegar"].wrapMode = WrapMode.Loop;

            animation["Aterrizar"].wrapMode = WrapMode.Once;

            animation["Aiming"].wrapMode = WrapMode.Once;



            animation["AimingInverso"].wrapMode = WrapMode.Once;
            // A negative speed plays the clip backwards, so AimingInverso runs Aiming's motion in
            // reverse.
            animation["AimingInverso"].speed = -1;

            animation["Charging"].wrapMode = WrapMode.Loop;

            animation["Disparo"].wrapMode = WrapMode.Once;
            animation["Disparo"].speed = 2;

            animation["AguantarPiedra2"].wrapMode = WrapMode.Once;
            // A speed of 0 holds AguantarPiedra2 frozen on whatever frame it is at.
            animation["AguantarPiedra2"].speed = 0;

            animation["TirarPiedra2"].wrapMode = WrapMode.Once;
            // TirarPiedra2 plays slightly faster than authored, at 1.1 times its normal rate.
            animation["TirarPiedra2"].speed = 1.10f;

            animation["Interactuar"].wrapMode = WrapMode.Once;
            // Player3's Interactuar plays at double speed. Update returns it to the previous clip
            // when it finishes.
            animation["Interactuar"].speed = 2;

        }
    }
}
