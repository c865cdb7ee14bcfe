using UnityEngine;

using Assets.Code.Otros;
using Assets.Code.Otros.Trampas;
using Assets.Code.Characters;

namespace Assets.Code.Enemigos.IA {
    /// <summary>
    /// Clase que realiza el comportamiento del NPC de Persecucion.
    /// El NPC cuando ha detectado un player el objetivo de esta clase
    /// es actualizar la posicion del NPC de manera que persiga al 
    /// personaje detectado.
    /// </summary>
    public class Chase1State : FSMState {

        #region Variables

		/// <summary>
		/// Starts far below the map at y -1000, meaning no hero has been seen yet.
		/// </summary>
		Vector3 ultPosPlayerVisto;
        GameObject Bullet;
        int tipoBullet;
        float controlTiempo;
        bool primeraVez;
        NavMeshPath path;

        bool esperaTrampa;

        int piePisada;
        int contFrame;
        int contFrameSonido;

        #endregion

        /// <summary>
        /// Constructor del estado de Persecucion.
        /// </summary>
        /// <param name="wp">Lista de rutas de patrulla</param>
		public Chase1State ( Transform[] wp )
        {
            waypoints = wp;
            stateID = FSMStateID.Chasing;
            path = new NavMeshPath();
            controlTiempo = 0.0f;
            ultPosPlayerVisto = new Vector3();
            // The value -1000 is a marker for no position, not a real place in the level.
            ultPosPlayerVisto.Set(0, -1000, 0);
            primeraVez = true;
            contFrame = 0;

            contFrameSonido = 0;

            piePisada = 1;
        }

        /// <summary>
        /// Realiza la revision de las condiciones del estado y las transiciones 
        /// posibles al finalizar este estado.
        /// </summary>
        /// <param name="player">Personaje</param>
        /// <param name="npc">Enemigo</param>
        /// <param name="tplayers">Lista de personajes</param>
        /// <returns>Personaje. De momento nada mas</returns>
		public override Transform Reason ( Transform player, Transform npc, Transform[] tplayers )
        {
            
            // Cleared on every Reason call, so Act chases the live hero position only on the first
            // frame after entering this state. After that it uses the last seen position.
            primeraVez = false;
            Transform playerSelecionado = null;
            bool p1 = false;
            bool p2 = false;
            bool p3 = false;

            //Compruebo la vision de los personajes
            for( int i = 1; i < tplayers.Length; i++ ) {

                // A hero whose NavMeshAgent is disabled, or who is invisible, is never spotted.
                if( tplayers[i].gameObject.GetComponent<NavMeshAgent>().enabled
                    && !tplayers[i].gameObject.GetComponent<StatePlayer>().getInvisible() ) {

                    Bounds bounds = tplayers[ i ].gameObject.collider.bounds;

                    Vector3 direction = ( bounds.center - npc.collider.bounds.center );

                    // Half the angle is used on each side of forward. For example, a vision angle
                    // of 90 allows 45 degrees either way.
                    if ( Vector3.Angle( direction, npc.forward ) < anguloVision * 0.5 ) {
                        Bounds npcBounds = npc.collider.bounds;

                        RaycastHit hit;
                        if ( Physics.Raycast( npcBounds.center, direction, out hit, distanciaVision, ~( 1 << LayerMask.NameToLayer( "Trampa" ) ) ) ) {
                            // A hero counts as seen only if the ray's first hit carries that
                            // hero's tag, so walls or other heroes in between block sight.
                            if ( hit.collider.tag == "Player1" && i == 1 ) {
                                p1 = true;
                            }
                            if ( hit.collider.tag == "Player2" && i == 2 ) {
                                p2 = true;
                            }
                            if ( hit.collider.tag == "Player3" && i == 3 ) {
                                p3 = true;
                            }
                        }
                    }
                }
            }

            //Controlo si ha visto los players
            
            float distanciaPlayerKnight = Vector3.Distance( tplayers[1].position, npc.position );
            
            // Distances are taken for all three heroes, seen or not. The tests below only compare
            // them against heroes that were seen.
            float distanciaPlayerWizard = Vector3.Distance( tplayers[2].position, npc.position );
            
            float distanciaPlayerWarrior = Vector3.Distance( tplayers[3].position, npc.position );

            //Player 1 (KNIGHT) visto
            if ( p1 && ( distanciaPlayerKnight < distanciaPlayerWizard || !p2 ) && ( distanciaPlayerKnight < distanciaPlayerWarrior || !p3 ) ) {
                // The nearest seen hero wins. On an exact tie in distance, none of the three
                // conditions holds and no hero is selected this frame.
                playerSelecionado = tplayers[ 1 ];
                npc.GetComponent<NPCController>().setIdPlayerVisto( 1 );
            }
            //Player 2 (WIZARD) visto
            else if ( p2 && ( distanciaPlayerWizard < distanciaPlayerKnight || !p1 ) && ( distanciaPlayerWizard < distanciaPlayerWarrior || !p3 ) ) {
                playerSelecionado = tplayers[ 2 ];
                npc.GetComponent<NPCController>().setIdPlayerVisto( 2 );
            }
            //Player 3 (WARRIOR) visto
            else if ( p3 && ( distanciaPlayerWarrior < distanciaPlayerKnight || !p1 ) && ( distanciaPlayerWarrior < distanciaPlayerWizard || !p2 ) ) {
                playerSelecionado = tplayers[3];
                npc.GetComponent<NPCController>().setIdPlayerVisto( 3 );
            }

            //Siempre y cuando se ha seleccionado un player para realizar la caza
            if ( playerSelecionado != null ) {

                //Si el player seleccionado esta a 1.5 metros o menos realiza el cambio de estado
                //a AttackState
                if( Vector3.Distance( playerSelecionado.position, npc.position ) <= 1.5f ) {
                    // Uses the same 1.5 range as AttackState, so both states agree on where
                    // attacking begins.
                    npc.GetComponent<NPCController>().SetTransition( Transition.ReachPlayer );
                    primeraVez = true;
                    // Resets primeraVez so that the next time this state is entered, the first Act
                    // goes straight to the hero's live position.
                    return playerSelecionado;
                }

                //Actualizo la posicion ultima vista del personaje
                ultPosPlayerVisto = playerSelecionado.position;
                
                //Compruebo que no hay camino hasta la posicion donde esta el player
                if ( !hayCamino( playerSelecionado.position ) ) {
                    // When the hero is seen but unreachable, the enemy leaves the chase instead of
                    // pushing against the edge of the navmesh.
                    npc.GetComponent<NPCController>().SetTransition( Transition.Stared );
                    primeraVez = true;
                    return playerSelecionado;
                }

            } else {
                
                // An id of 0 means no hero is currently seen.
                npc.GetComponent<NPCController>().setIdPlayerVisto( 0 );

                //Compruebo si la distancia es la requerida para el estado de PatrollState
                float distDestino = Vector2.Distance(
                    new Vector2( npc.transform.position.x, npc.transform.position.z ),
                    new Vector2( destPos.x, destPos.z ) );

                // Without sight, the enemy gives up once it reaches the last known spot
                // (horizontal distance, stopping distance plus 0.2) or once that spot has no full
                // path.
                if ( distDestino <= navEnemigo.stoppingDistance + 0.2f || !hayCamino( destPos ) ) {
                    //Se cambia de estado a PatrollState si no hay camino
                    npc.GetComponent<NPCController>().SetTransition( Transition.ReachFinished );
                    primeraVez = true;
                }
                else {
                    RaycastHit enemy;
                    // The bitwise NOT turns the layer value into a mask used to filter the ray.
                    int trampaLayer = ~LayerMask.NameToLayer("Trampa");
                    if (Physics.Raycast(npc.collider.bounds.center, npc.forward, out enemy, 2f, trampaLayer))
                    {
                        Identidad iden = enemy.collider.gameObject.GetComponent<Identidad>();
                        if (iden != null && iden.getId().Equals("TrampaFuego"))
                        {
                            // Only traps that are burning and not on an automatic cycle end the
                            // chase. Automatic traps are handled by waiting in Act.
                            if (enemy.collider.gameObject.GetComponent<ControlTrampaFuego>().estaFuegoEncendido() && !enemy.collider.gameObject.GetComponent<ControlTrampaFuego>().controlAutomatico)
                            {
                                npc.GetComponent<NPCController>().SetTransition(Transition.ReachFinished);
                                primeraVez = true;
                            }
                        }
                        else if (iden != null && iden.getId().Equals("TrampaGas"))
                        {
                            if (enemy.collider.gameObject.GetComponent<ControlTrampaGas>().estaGasEncendido() && !enemy.collider.gameObject.GetComponent<ControlTrampaGas>().controlAutomatico)
                            {
                                npc.GetComponent<NPCController>().SetTransition(Transition.ReachFinished);
                                primeraVez = true;
                            }
                        }
                    }
                }

            }
            if ( playerSelecionado != null ) {
                return playerSelecionado;
            } else {
                return player;
            }
        }

        /// <summary>
        /// Metodo de ejecucion del estado de Persecucion.
        /// La unica accion que se realiza es la actualizacion de la posicion del
        /// NPC marcando la posicion del personaje visto.
        /// </summary>
        /// <param name="player">Personaje</param>
        /// <param name="npc">Enemigo</param>
		public override void Act ( Transform player, Transform npc )
        {

            // Reset on every frame, so the enemy waits only while a trap is actually detected
            // ahead.
            esperaTrampa = false;
            RaycastHit enemy;
            int trampaLayer = ~LayerMask.NameToLayer("Trampa");
            // Looks 1.8 ahead for a trap, which is shorter than the 2.0 used in Reason.
            if (Physics.Raycast(npc.collider.bounds.center, npc.forward, out enemy, 1.8f, trampaLayer))
            {
                Identidad iden = enemy.collider.gameObject.GetComponent<Identidad>();
                if (iden != null)
                {
                    if (iden.getId().Equals("TrampaFuego") || iden.getId().Equals("TrampaGas") || iden.getId().Equals("TrampaPuas")) {
                        esperaTrampa = this.esperarPorTrampa(npc, iden.getId(), enemy.collider.gameObject, enemy.point);
                    }
                }

            }

            if (esperaTrampa) {
                if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Idle")) {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Idle");
                }
                // The agent is stopped in front of the trap instead of being sent through it.
                navEnemigo.Stop();
            }
            else {
                if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Run")) {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Run");
                }

                //Generar rastro de las pisadas del enemigo
                if ( contFrame > 5 ) {
                    float posibleEspacio = 0.1f;
                    //Generacion de rastro de las pisadas del enemigo
                    if ( npc.GetComponent<EfectosEnemy>().efectoRastroRun != null ) {

                        GameObject goHuella = Object.Instantiate( npc.GetComponent<EfectosEnemy>().efectoRastroRun,
                                npc.position + ( Vector3.up * 0.1f ) +
                                ( Vector3.right * posibleEspacio * piePisada ),
                                Quaternion.identity ) as GameObject;
                        goHuella.GetComponent<ParticleSystem>().Play();
                        // Each footprint removes itself after half a second, so prints do not pile
                        // up.
                        Object.Destroy( goHuella, 0.5f );
                        contFrame = 0;
                        // Switches the footprint to the other side of the body for the next step.
                        piePisada *= -1;

                    }
                }
                else {
                    contFrame++;
                }

                //Seleccion de la posicion de destino
                if ( primeraVez ) {
                    // Chases the live position only on the first frame. After that it goes to the
                    // last seen position, set by Reason only while a hero is in sight.
                    destPos = player.position;
                }
                else {
                    destPos = ultPosPlayerVisto;
                }

                //Compruebo que el destino(player) esta dentro del NavMesh
                NavMeshHit hit;
                // Snaps the target onto the navmesh at any distance. If no navmesh exists at all,
                // the original point is kept.
                if( NavMesh.SamplePosition( destPos, out hit, float.PositiveInfinity, -1 ) ) {
                    destPos = hit.position;
                }

                //Establece la posicion del player a perseguir
                navEnemigo.destination = destPos;

                //Se comprueba si existe el camino hasta el destino
                if( hayCamino( destPos ) ) {

                    // Chase speed is 6. The trap timing in esperarPorTrampa divides by this speed,
                    // so changing it changes when enemies wait.
                    navEnemigo.speed = 6f;
                    //Habilita que todas las trayectorias se vuelvan a recalcular y afectar movimiento fluido
                    if( !navEnemigo.hasPath ) {
                        //Inicia de nuevo el movimiento para recalcula la trayectoria
                        navEnemigo.ResetPath();
                        navEnemigo.CalculatePath( destPos, path );
                        navEnemigo.SetPath( path );
                    }

                    navEnemigo.stoppingDistance = 0f;

                    if( player.GetComponent<StatePlayer>().getInvisible() ) {
                        // Keeps a 2 unit gap from an invisible hero.
                        navEnemigo.stoppingDistance = 2f;
                    }
                }
                else {
                    navEnemigo.Stop();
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
        /// Establece los parametros de campo de vision del
        /// enemigo.
        /// </summary>
        /// <param name="angulo">Angulo de vision</param>
        /// <param name="distancia">Distancia de vision</param>
		public void setCampoVision ( int angulo, int distancia ) {
            anguloVision = angulo;
            distanciaVision = distancia;
        }

        /// <summary>
        /// Establece la ultima posicion conocida del player por
        /// parte del NPC.
        /// </summary>
        /// <param name="playerTransform">Transform del player</param>
		public void setPosicionPlayer ( Transform playerTransform ) {
            ultPosPlayerVisto = playerTransform.position;
        }

        /// <summary>
        /// Metodo que comprueba si existe un camino desde la posicion actual
        /// del enemigo hasta el punto de referencia <code>destino<code>
        /// </summary>
        /// <param name="destino">punto de referencia a comprobar la presencia de camino</param>
        /// <returns>True si existe el camino; False si no existe el camino</returns>
		private bool hayCamino ( Vector3 destino ) {

            //Compruebo el NavMeshAgent esta activo para compurebar la existencia de camino
            if( navEnemigo.enabled ) {
                // Also resets stopping distance to 0, so any later value must be set after this
                // call, as is done in Act.
                navEnemigo.stoppingDistance = 0f;
                navEnemigo.CalculatePath( destino, path );
                // A partial path counts as no path, so a target reachable only part of the way is
                // treated as unreachable.
                if ( path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid ) {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Establece el proyectil y su tipo.
        /// </summary>
        /// <param name="b">Proyectil</param>
        /// <param name="t">Tipo de proyectil</param>
		public void setBullet ( GameObject b, int t ) {
            Bullet = b;
            tipoBullet = t;
        }

        /// <summary>
        /// Returns true when the enemy should wait at the trap. That is the case if the trap is
        /// active now, or if it will reactivate before the enemy can cross it.
        /// </summary>
        private bool esperarPorTrampa(Transform npc, string iden, GameObject trampaObj, Vector3 posTrampa)
        {
            bool accion = false;
            if (iden.Equals("TrampaFuego"))
            {
                if (trampaObj.GetComponent<ControlTrampaFuego>().estaFuegoEncendido())
                {
                    accion = true;
                }
                else
                {
                    // Crossing time is (distance to the hit point + 1) / speed. For example, 2 + 1
                    // = 3 at speed 6 gives 0.5 seconds, so the enemy waits if the fire relights
                    // sooner than that.
                    float distance = Vector3.Distance(posTrampa, npc.collider.bounds.center) + 1;
                    //proxima reaparicion es menor que el tiempo estimado para cruzar
                    if (trampaObj.GetComponent<ControlTrampaFuego>().tiempoProximoEncendido() < distance / navEnemigo.speed && trampaObj.GetComponent<ControlTrampaFuego>().controlAutomatico)
                    {
                        accion = true;
                    }
                }
            }
            else if (iden.Equals("TrampaGas"))
            {
                if (trampaObj.GetComponent<ControlTrampaGas>().estaGasEncendido())
                {
                    accion = true;
                }
                else
                {
                    float distance = Vector3.Distance(posTrampa, npc.collider.bounds.center) + 1;
                    //proxima reaparicion es menor que el tiempo estimado para cruzar
                    if (trampaObj.GetComponent<ControlTrampaGas>().tiempoProximoEncendido() < distance / navEnemigo.speed && trampaObj.GetComponent<ControlTrampaGas>().controlAutomatico)
                    {
                        accion = true;
                    }
                }
            }
            else if (iden.Equals("TrampaPuas"))
            {
                // Spike traps are waited on whether or not they run on an automatic cycle.
                if (trampaObj.GetComponent<ControlTrampaPuas>().provocaDolor()) {
                    accion = true;
                } else {
                    float distance = Vector3.Distance(posTrampa, npc.collider.bounds.center) + 1;
                    //proxima reaparicion es menor que el tiempo estimado para cruzar
                    if (trampaObj.GetComponent<ControlTrampaPuas>().tiempoProximoEncendido() < distance / navEnemigo.speed) {
                        accion = true;
                    }
                }
            }

            return accion;
        }
    }

}
