using UnityEngine;

namespace Assets.Code.Boss.IA
{
    /// <summary>
    /// Shield state: the boss stops moving, drops its target, plays "Proteccion" and faces an
    /// incoming missile until the clip ends.
    /// </summary>
    public class ProtectState : FSMState
    {
        //Indica la primera vez que accede al estado.
        private bool primeraVez;

        //Missile detectado.
        private GameObject missileDetectado;

        //Distancia del misilte al boss.
        private float distanciMissileBoss;

        /// <summary>
        /// Constructor del estado de proteccion.
        /// </summary>
        /// <param name="wp">Puntos del NPC.</param>
        public ProtectState(Transform[] wp)
        {
            this.waypoints = wp;
            stateID = FSMStateID.Protecting;
            primeraVez = true;
        }

        /// <summary>
        /// COmportamiento del enemigo en el estado de proteccion.
        /// Cuando termina la animación de protección pasa al siguiente estado.
        /// </summary>
        /// <param name="player">Player.</param>
        /// <param name="npc">NPC.</param>
        /// <param name="tplayers">Lista de players.</param>
        /// <returns>Player visto.</returns>
        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {

            //Primera vez que accede al estado.
            if (primeraVez)
            {

                //Si el navmessh está activado lo para.
                if (navEnemigo.enabled)
                {
                    //Navmesh para.
                    navEnemigo.Stop();
                }
                //Si el enemigo estaba apuntando a los players los olvida.
                npc.GetComponent<NPCController>().setIdPlayerVisto(0);

                //El efecto de humo de las pies se desactiva.
                npc.GetComponent<EfectosEnemy>().activarHumoPies(false);
                // primeraVez is reset to true on every exit, so the setup runs again each time the
                // state is entered. Reason and Act both do the setup, so whichever runs first does
                // it.
                primeraVez = false;
            }

            //Si no ha detectado ningún missil y ha acabado la animación pasa al siguiente estado.
            if (missileDetectado == null && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Proteccion"))
            {

                primeraVez = true;
                npc.GetComponent<NPCController>().SetTransition(Transition.ProtectFinished);
            }
            else if (npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("Proteccion") >= 0.99f)
            {
                //Cuando la animación llega al frame 0.99 pasa de estado.
                primeraVez = true;
                npc.GetComponent<NPCController>().SetTransition(Transition.ProtectFinished);
            }
            // This state never changes the target, so the incoming player is always returned.
            return player;
        }

        /// <summary>
        /// Comportamiento del enemigo en el estado de proteccion.
        /// Realiza la animación de protección, cuando detecta un misil lo mira,
        /// y cuando ya no hay misil o han impactado contra el boss pasa a otro estado.
        /// La animación se acelera cuando se pone la mano delante y después
        /// se ralentiza mientras se queda con la mano delante
        /// y aún no ha terminado la animación.
        /// </summary>
        /// <param name="player">Player.</param>
        /// <param name="npc">NPC.</param>
        public override void Act(Transform player, Transform npc)
        {
            //Primera vez que accede al estado.
            if (primeraVez)
            {
                //Si el navmessh está activado lo para.
                if (navEnemigo.enabled)
                {
                    //Navmesh para.
                    navEnemigo.Stop();
                }
                //Si el enemigo estaba apuntando a los players los olvida.
                npc.GetComponent<NPCController>().setIdPlayerVisto(0);
                //El efecto de humo de las pies se desactiva.
                npc.GetComponent<EfectosEnemy>().activarHumoPies(false);
                primeraVez = false;
            }

            //Se ha detectado un misil
            if (missileDetectado != null)
            {
                //Calcula la distancia entre el bos y el misil.
                distanciMissileBoss = Vector3.Distance(missileDetectado.transform.position,npc.position);

                //El misil no ha entrado en la zona de protección.
                if (distanciMissileBoss >= 8)
                {
                    // Until the missile is within 8 units, the whole animation and speed logic is
                    // skipped, so the shield is not raised early.
                    return;
                }
            }



            if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Proteccion"))
            {
                //Si no se reproduce la animación la reproduce
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Proteccion");
            }
            else if (npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("Proteccion")<=0.6)
            {
                //Si la animación va por debajo del 0.6 lo más probable es que el boss esté recibiendo un 
                //misil y quiera realizar la animación inmediatamente.
                npc.GetComponent<AnimationEnemigosController>().animation["Proteccion"].speed = 4f;
                

            }
            else
            {
                //Si la animación va por encima del 0.6 se hace más lenta para esperar a que llegue el misil
                //o dejar de hacer animación que se ha acabado el tiempo.
                npc.GetComponent<AnimationEnemigosController>().animation["Proteccion"].speed = 0.4f;


            }
            //Si está emitiendo el fuego por la boca, deja de emitirlo.
            if (npc.GetComponent<EfectosEnemy>().efectoLanzaLlamas.GetComponentInChildren<ParticleSystem>().isPlaying)
            {
                // The flame effect is stopped because the boss cannot breathe fire while
                // shielding.
                npc.GetComponent<EfectosEnemy>().efectoLanzaLlamas.GetComponentInChildren<ParticleSystem>().Stop();
            }

        }

        /// <summary>
        /// Establece el nevmesh.
        /// </summary>
        /// <param name="nv">NavmeshAgent.</param>
        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }


        public void setMissile(GameObject m)
        {
            // Passing null means no missile is being tracked, and the state then ends as soon as
            // the clip finishes.
            missileDetectado = m;
        }
    }
}
