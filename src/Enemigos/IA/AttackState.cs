using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Characters;
using Assets.Code.Otros.Trampas;
using Assets.Code.Sonido;

namespace Assets.Code.Enemigos.IA
{
    /// <summary>
    /// Representa el comportamiento del enemigo cuando esta atacando
    /// al personaje.
    /// </summary>
    public class AttackState : FSMState
    {
        /// <summary>
        /// Gates the hit so it lands once per attack swing. It is cleared after the first frame
        /// inside the hit window and set again on the first frame outside it.
        /// </summary>
        bool lanzaActiva;
        /// <summary>
        /// Set when an attack clip starts and cleared once the swing sound plays, so the sound
        /// fires once per swing.
        /// </summary>
        bool habilitarSonido;

		public AttackState ( Transform[] wp ) {
            waypoints = wp;
            stateID = FSMStateID.Attacking;
            lanzaActiva = true;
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
            // Records which hero this enemy is engaging, by collider tag. Any other tag leaves the
            // previous id in place.
            if( player.gameObject.collider.tag.Equals( "Player1" ) ) {
                npc.GetComponent<NPCController>().setIdPlayerVisto( 1 );
            }
            else if( player.gameObject.collider.tag.Equals( "Player2" ) ) {
                npc.GetComponent<NPCController>().setIdPlayerVisto( 2 );
            }
            else if (player.gameObject.collider.tag.Equals("Player3")) {
                npc.GetComponent<NPCController>().setIdPlayerVisto( 3 );
            }

            //Distancia entre el personaje y el enemigo
            float dist = Vector3.Distance( npc.position, player.position );
            
            //Comprueba si la distancia es mayor de 1.5 metros y que no esta ejecutando
            //la animacion de Ataque. Si la distancia entre Player y NPC es superior a 1.5 metros,
            //el estado del enemigo se cambia al estado de que ha visto al player
            if( dist > 1.5f 
                && !npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose( "Attack" ) ) {
                // Leaves the attack only when the hero is beyond 1.5 and no swing is in progress,
                // so an attack already started always finishes.
                npc.GetComponent<NPCController>().SetTransition( Transition.SawPlayer );
            }

            return player;
        }

        /// <summary>
        /// Metodo de ejecucion del estado de ataque
        ///. Comprueba la distancia entre el personaje y el enemigo. Se comprueba tres casos:
        /// <ul>
        ///     <li>Si la distancia es menor de 1.5 metros y no se esta realizando la animacion de Ataque,
        ///         el enemigo se orienta hacia el personaje e inicia la animacion de Ataque.</li>
        /// </ul> 
        /// <ul>
        ///     <li>Si la distancia es menor de 1.5 metros y se esta realizando ataque y se cumple un tiempo dentro de la animacion,
        ///         se realiza la descuento de energia del personaje y generacion del efecto de Hit del personaje.</li>
        /// </ul>
        /// <ul>
        ///     <li>Si la distancia es superior 1.5 metros y no se esta realizando la animacion de Ataque, se cambia
        ///  la variable de destino(destPos) y el destino del navmesh del enemigo.</li>
        /// </ul>
        /// </summary>
        /// <param name="player">Personaje</param>
        /// <param name="npc">Enemigo</param>
		public override void Act ( Transform player, Transform npc ) {

            // This 1.5 threshold must match the one in Reason and in Chase1State.Reason. If they
            // differ, the enemy can swap between chasing and attacking on every frame.
            if( Vector3.Distance( player.position, npc.position ) <= 1.5f ) {

                // Stops the agent so the enemy does not slide into the hero while attacking.
                navEnemigo.Stop();
                
                if( !npc.GetComponent<AnimationEnemigosController>()
                    .animacionEjecutandose( "Attack" ) ) {
                    // Turns to face the hero only between swings, so the facing is fixed for the
                    // whole attack.
                    Quaternion rot = Quaternion.LookRotation( player.position - npc.position );

                    // Slerp's t is clamped to 1. Whenever deltaTime is at least 0.001, this snaps
                    // straight to the target rotation instead of turning smoothly.
                    npc.rotation = Quaternion.Slerp( npc.rotation, rot
                        , Time.deltaTime * 1000f );

                    // A hero reported as dead is not attacked. The enemy stays in place facing it.
                    if( !player.GetComponent<StatePlayer>().getDeath() ) {
                        
                        npc.GetComponent<AnimationEnemigosController>().
                            setClipAnimacion( "Attack" );

                        habilitarSonido = true;
                    }
                }
                else {

                    // The swing sound plays once, from 0.46 of the clip onward.
                    if( npc.GetComponent<AnimationEnemigosController>()
                        .getFrameAnimacion( "Attack" ) >= 0.46f
                        && habilitarSonido) {
                        npc.GetComponent<ControlSonido>().configuracionSonido( 1f, 10f, 100f );
                        npc.GetComponent<ControlSonido>().ejecutarAudio( 3 );
                        habilitarSonido = false;
                    }

                    // The hit window is 0.53 to 0.56 of the clip. At low frame rates a single
                    // frame can skip the whole window, and then the swing does no damage.
                    if( npc.GetComponent<AnimationEnemigosController>()
                        .getFrameAnimacion( "Attack" ) >= 0.53f
                        && npc.GetComponent<AnimationEnemigosController>()
                        .getFrameAnimacion( "Attack" ) <= 0.56f ) {
                        
                        // The damage animation is skipped for a hero that has died. For Player3 it
                        // is also skipped while PunchGround plays, so that move is not
                        // interrupted.
                        if( !player.gameObject.GetComponent<StatePlayer>().getHaMuerto() ) {
                            if( !player.GetComponent<Identidad>().getId().Equals( "Player3" ) ||
                                player.GetComponent<Identidad>().getId().Equals( "Player3" ) &&
                                !player.gameObject.GetComponent<AnimationController>().
                                    animacionEjecutandose( "PunchGround" ) ) {
                                player.GetComponent<AnimationController>()
                                    .setClipAnimacion( "Damage" );
                            }
                        }

                        // Takes 10 energy and shows the hit effect once per window. Without this
                        // flag, every frame inside the window would hit again.
                        if( lanzaActiva ) {
                            //Descuento la energia de ataque del enemigo
                            player.GetComponent<StatePlayer>().quitarEnergia( 
                                10f );

                            //Lanzar particulas Hit player
                            player.GetComponent<ControlPersonaje>().generarEfectoHitPlayer();

                            lanzaActiva = false;
                        }

                    }
                    else {
                        // Re-arms the hit for the next swing as soon as the clip is outside the
                        // window.
                        lanzaActiva = true;
                    }

                }
                
            }
            else {

                // While out of range, the enemy only retargets between swings. During a swing it
                // keeps its place and only lets the swing sound play.
                if( !npc.GetComponent<AnimationEnemigosController>()
                    .animacionEjecutandose( "Attack" ) ) {
                    destPos = player.transform.position;
                    navEnemigo.destination = player.transform.position;
                    // A stopping distance of zero makes the agent close in until the 1.5 range is
                    // reached again.
                    navEnemigo.stoppingDistance = 0f;
                }
                else if (npc.GetComponent<AnimationEnemigosController>()
                        .getFrameAnimacion("Attack") >= 0.46f
                    && habilitarSonido) {
                    // Repeats the sound check from the in-range branch, so a swing that started in
                    // range still sounds if the hero steps away.
                    npc.GetComponent<ControlSonido>().configuracionSonido(1f, 10f, 100f);
                    npc.GetComponent<ControlSonido>().ejecutarAudio(3);
                    habilitarSonido = false;
                }

            }           
            
        }

        /// <summary>
        /// Establece el NavMeshAgent del enemigo
        /// </summary>
        /// <param name="nv">NavMeshAgent</param>
		public void setNavMeshAgent ( NavMeshAgent nv ) {
            navEnemigo = nv;
        }

        /// <summary>
        /// Genera la estela en la lanza del enemigo mientras este atacando.
        /// Produce un efecto del movimiento de la lanza en alta velocidad.
        /// </summary>
        /// <param name="enemigo">Enemigo</param>
        private void crearEstelaLanza( GameObject enemigo ) {

            //Copia del enemigo para provocar la estela de la lanza
            GameObject newGO = Object.Instantiate( enemigo ) as GameObject;

            // The copy is tagged Untagged so searches by tag do not treat it as a real enemy.
            newGO.transform.position = enemigo.transform.position;
            newGO.tag = "Untagged";

            //Desactivar las todas las funcionalidades del enemigo para que solo queda la parte
            //de generar la estela de lanza
            newGO.GetComponent<Animation>().enabled = false;
            // Every behaviour on the copy is turned off except the trail, so it cannot move,
            // collide or act like an enemy.
            newGO.GetComponent<AnimationEnemigosController>().enabled = false;
            newGO.GetComponent<StateEnemy>().enabled = false;
            newGO.GetComponent<NavMeshAgent>().enabled = false;
            newGO.GetComponent<BoxCollider>().enabled = false;
            newGO.GetComponent<NPCController>().enabled = false;

            //Activar el proceso de generar estela
            newGO.GetComponent<EfectoTrailLanza>().enabled = true;
            newGO.GetComponent<EfectoTrailLanza>().setEfectoDifunarLanza( true );

        }

    }

}
