using UnityEngine;

namespace Assets.Code.Boss.IA
{
    /// <summary>
    /// Stun state, stepping through situacionActualStun: 0 starts "toStun", 1 waits for it, 2 loops
    /// "stunIdle" for about 8 seconds, and 3 plays "stunToUp".
    /// </summary>
    public class StunState : FSMState
    {
        //Indica la primera vez que accede al estado.
        private bool primeraVez;

        //Tiempo que va mareado.
        private float tiempoMareado;

        //Situación en la que está en el estado actualmente (0->iniciando mareo, 1->sigue mareado, 2-> finalizando mareado).
        private int situacionActualStun;

        //tiempo que lleva ejecutando la parte justa del stun en la que está quieto esperando.
        private float tiempoStunIdle;

        public StunState(Transform[] wp)
        {
            this.waypoints = wp;
            stateID = FSMStateID.Stuning;
            primeraVez = true;
        }
        /// <summary>
        /// Comportamiento del enemigo.
        /// En este estado el enemigo está mareado y, cuando termina
        /// la animación de levantarse, pasa a otro estado.
        /// </summary>
        /// <param name="player">Player.</param>
        /// <param name="npc">Npc.</param>
        /// <param name="tplayers">Lista de players.</param>
        /// <returns>Player seguido.</returns>
        public override Transform Reason(Transform player, Transform npc,Transform[] tplayers)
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
                //Navmesh desactivado.
                navEnemigo.enabled = false;

                //Tiempo de quietud del mareo a 0.
                tiempoStunIdle = 0f;
                //El enemigo le da igual el player.
                npc.GetComponent<NPCController>().setActivarCampoDeteccion(false);

                // The mace collider is turned off so a stunned boss does no damage with it. It is
                // not turned back on in this class.
                npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<CapsuleCollider>().enabled = false;

                //Comienza a hacer la animación de estado mareado.
                situacionActualStun = 0;
                //Si el enemigo estaba apuntando a los players los olvida.
                npc.GetComponent<NPCController>().setIdPlayerVisto(0);
                
                primeraVez = false;
            }
            
            //El efecto de humo de las pies se desactiva.
            npc.GetComponent<EfectosEnemy>().activarHumoPies(false);

            //El estado es 3, es decir, la última animación, y ya ha acabado, de paso a otro estado.
            if (situacionActualStun == 3 && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("stunToUp"))
            {
                //Activa el navmesh.
                navEnemigo.enabled = true;
                primeraVez = true;
                npc.GetComponent<NPCController>().setActivarCampoDeteccion(true);
                npc.GetComponent<NPCController>().SetTransition(Transition.StunedFinished);
            }
           
                return player;
          
           

        }

        /// <summary>
        /// COmportamiento del enemigo.
        /// En este estado el enemigo está mareado y realiza animaciones
        /// durante su mareo.
        /// </summary>
        /// <param name="player">Player.</param>
        /// <param name="npc">Npc.</param>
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
                //Navmesh desactivado.
                navEnemigo.enabled = false;
                npc.GetComponent<NPCController>().setActivarCampoDeteccion(false);

                npc.GetComponent<EfectosEnemy>().controlDelMazo.GetComponent<CapsuleCollider>().enabled = false;
                //Tiempo de quietud del mareo a 0.
                tiempoStunIdle = 0f;
               
                //Comienza a hacer la animación de estado mareado.
                situacionActualStun = 0;
                //Si el enemigo estaba apuntando a los players los olvida.
                npc.GetComponent<NPCController>().setIdPlayerVisto(0);

                primeraVez = false;
            }

            


            //La primera animación del estado mareado.
            if (situacionActualStun == 0 && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("toStun"))
            {
                //Pasa a la siguiente animación.
                situacionActualStun = 1;
                //Emite el clip de animación.
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("toStun");
            }

            //La segunda animación del estado mareado.
            else if (situacionActualStun == 1 && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("toStun"))
            {
                //Pasa a la siguiente animación.
                situacionActualStun = 2;
                //se pone el tiempo a 0.
                tiempoStunIdle = 0f;
                //Emite el clip de animación. De quietud.
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("stunIdle");

                //la quietud del estado mareado está en 8 segundos.
            }else if (situacionActualStun == 2 && tiempoStunIdle <= 8)
            {
              
                //se incrementa el tiempo.
                tiempoStunIdle += Time.deltaTime;
                //Pero si no se realiza la animación (llega al tope, a los 8 segundos) vuelve
                //a realizarla para mantener el bicho mareado esos 8 segundos por si no le ha dado tiempo
                //la primera vez.
                if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("stunIdle"))
                {
                    //Emite el clip de animación.
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("stunIdle");
                }
                //Al acabar los 8 segundos de espera se empieza a despertar con la última animación
                //con el estado 3.
            }else if(situacionActualStun == 2 && tiempoStunIdle > 8)
            {
                //Paso la animación final.
                situacionActualStun = 3;
                //Se emite la última animación.
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("stunToUp");

            }
        }

        /// <summary>
        /// Asigna el nevmesh.
        /// </summary>
        /// <param name="nv">NavmeshAgent.</param>
        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }

        /// <summary>
        /// Reinicia el estado como que es la primera vez que se accede.
        /// Así el mareo durará lo mismo las veces que el enemigo se maree,
        /// ya que al estar en la misma instancia de objeto se reinician
        /// las variables por las de inicio de este método.
        /// </summary>
        public void reiniciarEstado()
        {
            // Only the flag is reset. The timers and the step are reset on the next first call to
            // Reason or Act.
            primeraVez = true;
        }

    }
}
