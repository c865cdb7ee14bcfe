/*
 * Wraps the enemy's legacy Animation component and tracks the current and previous clip names.
 * Start sets wrap modes and speeds according to the enemy type from NPCController.
 * setClipAnimacion plays clips and records the history. Update watches for a finished "Hit" clip,
 * replays the clip that was running before it, and resumes the NavMeshAgent.
 */
using UnityEngine;
using Assets.Code.Enemigos.IA;

namespace Assets.Code.Enemigos
{
    public class AnimationEnemigosController : MonoBehaviour
    {

        string clipAnimacionAct;
        string clipAnimacionAnt;


        // Use this for initialization
        void Start()
        {
            // Both start as "Idle", so a Hit played before any other clip returns to Idle.
            clipAnimacionAct = "Idle";
            clipAnimacionAnt = "Idle";

            // Inicializar animaciones en para alcanzar los framerates especificados
            if (gameObject.GetComponent<NPCController>().TipoEnem == tipoEnemigo.Enemigo1)
            {
                // Enemy types other than these two get no setup and keep the clips' default wrap
                // modes and speeds.
                inicializarAnimacionesEnemigo1();
            }
            else if (gameObject.GetComponent<NPCController>().TipoEnem == tipoEnemigo.Enemigo2)
            {
                inicializarAnimacionesEnemigo2();
            }

        }

        // Actualizar animaciones
        void Update()
        {

            // While the agent is disabled, the Hit-to-previous-clip restore is skipped entirely.
            if (gameObject.GetComponent<NavMeshAgent>().enabled == false)
            {
                return;
            }

            // Bloqueando animaciones
            if (clipAnimacionAct.Equals("Hit") && !animation.IsPlaying("Hit"))
            {
                // Once the Hit clip has ended, the clip that was running before it replays. For
                // example, with current Hit and previous Walk, this call makes current Walk and
                // previous Hit.
                setClipAnimacion(clipAnimacionAnt);

                gameObject.GetComponent<NavMeshAgent>().Resume();
            }

        }

        public void setClipAnimacion(string anim)
        {
            // The previous name is updated only when the clip changes, so playing Walk twice in a
            // row keeps whatever preceded the first Walk.
            if (!clipAnimacionAct.Equals(anim))
            {
                clipAnimacionAnt = clipAnimacionAct;
            }
            clipAnimacionAct = anim;

            gameObject.animation.Play(anim);
        }

        public bool animacionEjecutandose(string anim)
        {
            return animation.IsPlaying(anim);
        }

        public float getFrameAnimacion(string animacion)
        {
            // Reads the named clip's normalizedTime, where 0 is the start and 1 is the end of one
            // pass. It requires a clip with that name.
            return animation[animacion].normalizedTime;
        }

        /// <summary>
        /// Every clip named here must exist on the Animation component, because indexing a missing
        /// clip gives null and setting its properties throws.
        /// </summary>
        private void inicializarAnimacionesEnemigo1()
        {
            //idle
            animation["Idle"].wrapMode = WrapMode.Loop;
            //cheese
            animation["Cheese"].wrapMode = WrapMode.Loop;
            //Walk
            animation["Walk"].wrapMode = WrapMode.Loop;
            // A speed of 3 plays the walk cycle at three times its authored rate.
            animation["Walk"].speed = 3f;
            //Run
            animation["Run"].wrapMode = WrapMode.Loop;
            animation["Run"].speed = 3f;
            //Attack
            animation["Attack"].wrapMode = WrapMode.Once;
            animation["Attack"].speed = 2f;
            //Hit
            animation["Hit"].wrapMode = WrapMode.Once;
            //Shock
            animation["Shock"].wrapMode = WrapMode.Once;
            //ShockMove
            animation["ShockMove"].wrapMode = WrapMode.Loop;
            animation["ShockMove"].speed = 2f;
            //Death
            animation["Die"].wrapMode = WrapMode.Once;
            //DeathFast
            animation["DieFast"].wrapMode = WrapMode.Once;
            // A speed of 100 makes the death clip finish almost immediately.
            animation["DieFast"].speed = 100f;
            //DeathMedium
            animation["DieMedium"].wrapMode = WrapMode.Once;
            animation["DieMedium"].speed = 2.5f;		
        }

        /// <summary>
        /// Differs from the first enemy type by adding a "Pursue" clip and using "Shoot" in place
        /// of "Attack".
        /// </summary>
        private void inicializarAnimacionesEnemigo2()
        {
            //idle
            animation["Idle"].wrapMode = WrapMode.Loop;
            //cheese
            animation["Cheese"].wrapMode = WrapMode.Loop;
            //Walk
            animation["Walk"].wrapMode = WrapMode.Loop;
            animation["Walk"].speed = 3f;
            //Pursue
            animation["Pursue"].wrapMode = WrapMode.Loop;
            animation["Pursue"].speed = 2.5f;
            //Run
            animation["Run"].wrapMode = WrapMode.Loop;
            animation["Run"].speed = 3f;
            //Attack
            animation["Shoot"].wrapMode = WrapMode.Once;
            animation["Shoot"].speed = 2f;
            //Hit
            animation["Hit"].wrapMode = WrapMode.Once;
            //Shock
            animation["Shock"].wrapMode = WrapMode.Once;
            //ShockMove
            animation["ShockMove"].wrapMode = WrapMode.Loop;
            animation["ShockMove"].speed = 2f;
            //Death
            animation["Die"].wrapMode = WrapMode.Once;
            //DeathFast
            animation["DieFast"].wrapMode = WrapMode.Once;
            animation["DieFast"].speed = 100f;
            //DeathMedium
            animation["DieMedium"].wrapMode = WrapMode.Once;
            animation["DieMedium"].speed = 2.5f;
        }

    }
}
