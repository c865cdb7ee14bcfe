using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA
{
    /// <summary>
    /// Representa el funcionamiento cuando el enemigo ha sido quemado
    /// por el personaje. Este estado implementa un decremento de energia progresivo
    /// en el enemigo. El enemigo cambia de comportamiento y huye de manera
    /// aleatoria por el escenario.
    /// </summary>
    public class BurnState : FSMState
    {

        int indicePatrulla;
        NavMeshPath path;
        bool primeraVez;

        Transform[] waypointsEscape;

        float controlTiempo;

        GameObject efectoBurn;
        GameObject efectoLove;

        bool irPuntoEscape;
        float cantidadEnergia;

        public BurnState( Transform[] wp, GameObject npc ) {
            
            waypoints = wp;
            stateID = FSMStateID.Burning;
            path = new NavMeshPath();
            primeraVez = true;
            controlTiempo = 0f;

            irPuntoEscape = true;

            cantidadEnergia = 5f;

            foreach( Identidad iden in npc.GetComponentsInChildren<Identidad>() ) {
                if( iden.getId().Equals( "EfectoBurn" ) ) {
                    this.efectoBurn = iden.gameObject;
                }
                if( iden.getId().Equals( "EfectoLove" ) ) {
                    this.efectoLove = iden.gameObject;
                }
            }
        }

        /// <summary>
        /// Realiza la revision de las condiciones del estado y las transiciones 
        /// posibles al finalizar este estado.
        /// </summary>
        /// <param name="player">Personaje</param>
        /// <param name="npc">Enemigo</param>
        /// <param name="tplayers">Lista de personajes</param>
        /// <returns>Personaje. De momento nada mas</returns>
		public override Transform Reason ( Transform player, Transform npc, Transform[] tplayers ) {

            //Controlo el quitar energia al enemigo
            if ( controlTiempo > 0.25f ) {
                npc.gameObject.GetComponent<StateEnemy>().quitarEnergia( cantidadEnergia );
                controlTiempo = 0;
            }
            else {
                controlTiempo += Time.deltaTime;
            }
            
            //Compruebo si se ha quedado sin energia el enemigo para cambiar de
            //estado de (burn) a (flee)
            if( npc.gameObject.GetComponent<StateEnemy>().getEnergia() <= 0f ) {
                npc.GetComponent<NPCController>().SetTransition( Transition.NoHealth );
            }

            return player;
        }

        /// <summary>
        /// Metodo de ejecucion del estado para el enemigo.
        /// Se realiza el calculo de la posicion del destino despues el 
        /// control de si el camino esta obstruido por algun obstaculo.
        /// </summary>
        /// <param name="player">Personaje</param>
        /// <param name="npc">Enemigo</param>
		public override void Act ( Transform player, Transform npc ) {

            //Si existen las particulas de Niebla(efecto de amor) las para
            if( efectoLove.GetComponent<ParticleSystem>().isPlaying ) {
                efectoLove.GetComponent<ParticleSystem>().Stop();
            }

            //Provoco la emision de las particulas de Burn
            if( !efectoBurn.GetComponent<ParticleSystem>().isPlaying ) {
                efectoBurn.GetComponent<ParticleSystem>().Play();
            }

            npc.GetComponent<NPCController>().setIdPlayerVisto( 0 );
            
            //Comprueba si es la primera vez que esta activo el estado que calcula
            //la posicion en el escenario para la huida del enemigo.
            if( primeraVez ) {

                //Desactivar el signo de Exclamacion 3d
                if ( npc.GetComponent<EfectosEnemy>().efectoSignoExclamacion.activeSelf ) {
                    npc.GetComponent<EfectosEnemy>().efectoSignoExclamacion.SetActive( false );
                }

                //La primera vez coge una posicion de escape de manera aleatoria
                
                //Actualiza la posicion de destino
                destPos = waypointsEscape[ Random.Range( 0
                    , waypointsEscape.Length ) ].transform.position;

                //Desactivo la seleccion aleatoria
                primeraVez = false;

            } else {
                //Compruebo si el enemigo ha llegado a la posicion de destino
                if ( Vector3.Distance( npc.position, destPos ) < 0.1f ) {

                    if ( irPuntoEscape ) {
                        destPos = waypoints[0].position;
                        irPuntoEscape = false;
                    }
                    else {
                        destPos = waypointsEscape[ Random.Range( 0
                                    , waypointsEscape.Length ) ].transform.position;
                        irPuntoEscape = true;
                    }

                }
            }
            
            //Compruebo que la posici de destino dentro de la mesh
            NavMeshHit hit;
            if ( NavMesh.SamplePosition( destPos, out hit, float.PositiveInfinity, -1 ) ) {
                destPos = hit.position;
            }
            
            //Compruebo que hay camino hasta el destino
            if ( hayCamino( destPos ) ) {
                if ( !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose( "Run" ) ) {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion( "Run" );
                }
                //Cambio la velocidad de huida del enemigo
                navEnemigo.speed = 6f;
                //Asigno la nueva posicion de destino
                navEnemigo.destination = destPos;
                navEnemigo.stoppingDistance = 0f;
                cantidadEnergia = 5f;
            }
            else {
                if ( !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose( "Idle" ) ) {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion( "Idle" );
                }
                navEnemigo.Stop(); //El enemigo se para
                cantidadEnergia = 50f;
            }

        }

        /// <summary>
        /// Establece la lista de puntos de escape en el escenario disponibles.
        /// </summary>
        /// <param name="wpe">Lista de puntos de escape en el escenario.</param>
		public void setListPointsEscape ( Transform[] wpe ) {
            waypointsEscape = wpe;
        }

        /// <summary>
        /// Establece el NavMeshAgent del enemigo
        /// </summary>
        /// <param name="nv">NavMeshAgent</param>
		public void setNavMeshAgent ( NavMeshAgent nv ) {
            navEnemigo = nv;
        }

        /// <summary>
        /// Metodo que comprueba si existe un camino desde la posicion actual
        /// del enemigo hasta el punto de referencia <code>destino<code>
        /// </summary>
        /// <param name="destino">punto de referencia a comprobar la presencia de camino</param>
        /// <returns>True si existe el camino; False si no existe el camino</returns>
        private bool hayCamino( Vector3 destino ) {

            //Compruebo el NavMeshAgent esta activo para compurebar la existencia de camino
            if( navEnemigo.enabled ) {
                navEnemigo.stoppingDistance = 0f;
                navEnemigo.CalculatePath( destino, path );
                if ( path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid ) {
                    return false;
                }

                return true;
            }

            return false;
        }

    }

}
