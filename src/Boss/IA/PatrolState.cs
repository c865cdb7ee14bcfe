using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Sonido;

namespace Assets.Code.Boss.IA
{
    /// <summary>
    /// Estado de patrulla de un enemigo.
    /// </summary>
    public class PatrolState:FSMState
    {
        //Tiempo de espera en un punto de patrulla.
        private float[] timeWaitPoint;
        //Puntos de patrulla cuando no le quedan enemigos a eliminar.
        private Transform[] listPointLost;
        //Estado del boss.
        private int estadoBoss;
        //Indice del punto de patrulla.
        private int indicePatrulla;
        //Indice del punto del listado de patrulla perdido.
        private int indicePatrullaLost;
        //Camino del nevMesh.
        private NavMeshPath path;
        //Booleano para ver si el nevMesh tiene un camino hasta el punto de destino.
        private bool caminoValido;
        //Tiempo de espera antes de ir está en un punto de patrulla.
        private float tiempoEspera;
        //Velocidad del enemigo en patrulla.
        private float speedPatrol;
        //Cuando el boss está en zona de patrulla.
        private bool enZonaPatrulla;
        //Cuando espera a que le lancen una trampa de fuego en la boca.
        private bool esperaTrampaFuego;
        //Cuando espera a que le lancen una trampa de fuego en la boca manual.
        private bool esperaTrampaFuegoManual;
        //Tiempo de espera de la trampa de fuego en la boca manual.
        private float tiempoEsperaTrampaFuegoManual;
        //Posicion hacia donde miraba el boss antes de detectar el player.
        private Vector3 forwardAnt;
        //Animación de intro del boss.
        private bool animacionBossIntro;
        //Sonido gruñido boss
        private bool habilitarSonido;
        //Sonido golpe bastón contra el suelo
        private bool habilitarSonido2;
        private bool habilitarSonido3;

        /// <summary>
        /// Constructor del estado de patrulla.
        /// Obtiene los puntos de patrulla e inicializa los valores del estado.
        /// </summary>
        /// <param name="wp">Puntos de patrulla.</param>
        public PatrolState(Transform[] wp)
        {
            //Lista de puntos a patrullar.
            this.waypoints = wp;
            //Establece el identificador del estado.
            stateID = FSMStateID.Patrolling;

            //Creación del camino del nevmesh.
            path = new NavMeshPath();

            //Inicializa el tiempo de espera en el punto de patrulla actual.
            tiempoEspera = 0f;
            caminoValido = true;
            enZonaPatrulla = true;

            indicePatrulla = 0; 
            indicePatrullaLost = 0;

            esperaTrampaFuegoManual = false;
            tiempoEsperaTrampaFuegoManual = 0f;

            //Animación del boss en estado patrulla.
            animacionBossIntro = true;

            //Sonido gruñido boss.
            habilitarSonido = true;
            //Sonido golpe bastón contra el suelo.
            habilitarSonido2 = true;
            habilitarSonido3 = true;
        }

        /// <summary>
        /// Comprueba si se ha visto algún player.
        /// Si se ha visto algún player establece la transición de paso al estado
        /// seguir player.
        /// </summary>
        /// <param name="player">El player que se ha visto.</param>
        /// <param name="npc">El NPC.</param>
        /// <param name="tplayers">La lista de players existentes en la partida.</param>
        /// <returns>El player detectado o el player actual.</returns>
        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            //Si el estado del boss es 1 (correcto).
            //Estado del boss (0->Intro,1->Correcto).
            if (estadoBoss == 1)
            {
                //Busca si algún player está a la vista.
                bool player1Vision=false;
                bool player2Vision=false;
                bool player3Vision=false;

                // Only slots 1 to 3 of tplayers are read here and in the vision loop, so slot 0 is
                // never treated as a player and the array needs at least four entries.
                if (tplayers[1].gameObject.GetComponent<StatePlayer>().getDeath() || tplayers[2].gameObject.GetComponent<StatePlayer>().getDeath() || tplayers[3].gameObject.GetComponent<StatePlayer>().getDeath())
                {
                    //El player muere el enemigo canta.
                    if (habilitarSonido)
                    {
                        // The growl plays once per state instance, since habilitarSonido is never
                        // set back to true in this class.
                        npc.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 100f);
                        npc.GetComponent<ControlSonido>().ejecutarAudio(4);
                        habilitarSonido = false;
                    }
                }
                //Busca si algún player está a la vista.
                for (int i = 1; i < tplayers.Length; i++)
                {
                    //El player no es invisible
                    if (!tplayers[i].gameObject.GetComponent<StatePlayer>().getInvisible())
                    {
                        
                            // The sight line is aimed at the centre of the player's collider,
                            // starting from the NPC's origenVisor rather than from its pivot.
                            Vector3 forv = tplayers[i].gameObject.collider.bounds.center - npc.gameObject.GetComponent<NPCController>().origenVisor.transform.position;
                            //El player i está antro del cono de visión del enemigo.
                            //Angulo de visión en donde se puede ver al player.
                            if (Vector3.Angle(forv, npc.forward) < anguloVision * 0.5)
                            {
                                RaycastHit hit;
                                //Si no hay obstáculos entre el enemigo y el player.
                                if (Physics.Raycast(npc.gameObject.GetComponent<NPCController>().origenVisor.transform.position, forv, out hit,
                                distanciaVision, ~(1 << LayerMask.NameToLayer("BossLayer"))))
                                {
                                    //El player 1 ha sido visto.
                                    if (hit.collider.tag == "Player1" && i == 1)
                                    {

                                        player1Vision = true;
                                    }
                                    //El player 2 ha sido visto.
                                    if (hit.collider.tag == "Player2" && i == 2)
                                    {

                                        player2Vision = true;
                                    }
                                    //El player 3 ha sido visto.
                                    if (hit.collider.tag == "Player3" && i == 3)
                                    {

                                        player3Vision = true;

                                    }

                                }

                            }
                        
                    }
                }

                // Distances are measured for all three players whatever they can see, but only
                // those of seen players are used below.
                float d1 = Vector3.Distance(tplayers[1].position, npc.position);

                float d2 = Vector3.Distance(tplayers[2].position, npc.position);

                float d3 = Vector3.Distance(tplayers[3].position, npc.position);

                Transform playerDetected = null;
                //Si el player 1 es el visto y no han visto al player 2 ni al 3 o están más cerca del enemigo que estos.
                if ((player1Vision))
                {
                    // With ties, for example d1 == d2 and both players seen, neither block passes
                    // and no player is detected this frame.
                    if (d1 < d2 || !player2Vision)
                    {
                        if (d1 < d3 || !player3Vision)
                        {
                            playerDetected = tplayers[1];
                            npc.GetComponent<NPCController>().setIdPlayerVisto(1);
                        }
                    }
                }
                //Si el player 2 es el visto y no han visto al player 1 ni al 3 o están más cerca del enemigo que estos.
                if ((player2Vision))
                {
                    if (d2 < d1 || !player1Vision)
                    {
                        if (d2 < d3 || !player3Vision)
                        {
                            playerDetected = tplayers[2];
                            npc.GetComponent<NPCController>().setIdPlayerVisto(2);
                        }
                    }
                }
                //Si el player 3 es el visto y no han visto al player 1 ni al 2 o están más cerca del enemigo que estos.
                if ((player3Vision))
                {
                    if (d3 < d1 || !player1Vision)
                    {
                        if (d3 < d2 || !player2Vision)
                        {
                            playerDetected = tplayers[3];
                            npc.GetComponent<NPCController>().setIdPlayerVisto(3);
                        }
                    }
                }

                if (playerDetected != null)
                {
                    //Establece la transición, en este caso el estado patrulla pasa al estado de seguir.
                    npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
                    return playerDetected;
                }
                else
                {
                    // Clears the remembered target whenever nobody is seen, so an id from an
                    // earlier frame is not carried over.
                    npc.GetComponent<NPCController>().setIdPlayerVisto(0);
                }
            }
            // While estadoBoss is not 1 (during the intro), no transition is ever requested and
            // the incoming player is returned unchanged.
            return player;
        }

        /// <summary>
        /// Acciones a ejecutar en el estado de patrulla.
        /// Cuando se entra en el estado se establece que clip de animación
        /// se quiere reproducir, cuando está en el estado llega hasta el objetivo
        /// y cuando no se llega al objetivo se calcula un camino y se empieza
        /// a ir hacia el objetivo.
        /// </summary>
        /// <param name="player">El player que se ha visto.</param>
        /// <param name="npc">El NPC.</param>
        public override void Act(Transform player, Transform npc)
        {
            //Estado del boss (0->Intro,1->Correcto).
            if (estadoBoss == 1)
            {
                //Busca el angulo del enemigo con respecto el destino.
                Vector3 forg = npc.forward;
                // The direction keeps its height component, so destPos above or below the NPC also
                // widens the angle.
                Vector3 toOther = (destPos - npc.position).normalized;
                float angle = Vector3.Angle(forg, toOther);
                //Si el angulo es mayor de 5, se desactiva el humo de los pies
                //y en caso contrario se activa.
                if (angle > 5f)
                {
                    npc.GetComponent<EfectosEnemy>().activarHumoPies(false);
                }
                else
                {
                    npc.GetComponent<EfectosEnemy>().activarHumoPies(true);
                }

                
                //Obtiene la posición del enemigo en un vector2 sin la altura (solo x,z).
                Vector2 posActualSinAltura = new Vector2(npc.position.x, npc.position.z);
                //Obtiene la posición del destino del enemigo en un vector2 sin la altura (solo x,z).
                Vector2 posDestinoSinAltura = new Vector2(destPos.x, destPos.z);

                // Arrival is judged on the ground plane only, so a height difference between the
                // NPC and destPos never blocks it.
                float distance = Vector2.Distance(posActualSinAltura, posDestinoSinAltura);


                //Si el enemigo no está ejecutando la animación de Patrulla,
                //se debe ejecutar al estar el enemigo en este estado.
                if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Patrolling"))
                {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Patrolling");
                }
                
                // A new path is built only when the agent's destination differs from destPos,
                // which avoids recalculating the path every frame.
                if (navEnemigo.destination != destPos)
                {

                    //Primero establece la velocidad del enemigo.
                    navEnemigo.speed = speedPatrol;
                    //Después comprueba si hay camino disponible, y si es así
                    //lo guarda en la variable path.
                    caminoValido = hayCamino(destPos);
                    //Se asigna en el nevmesh el destino.
                    if (caminoValido)
                    {
                        navEnemigo.SetPath(path);
                    }
                    else
                    {
                        //Sin camino completo se pasa al siguiente punto de patrulla.
                        tiempoEspera = 0;
                        obtenerNuevoPuntoDestino();
                    }

                    navEnemigo.stoppingDistance = 0f;
                }


                // The 0.1 margin lets arrival count even though stoppingDistance was set to 0 just
                // above.
                if (distance <= navEnemigo.stoppingDistance+0.1f)
                {

                        // The wait uses timeWaitPoint[indicePatrulla] inside the patrol zone and 1
                        // second outside it. If the index is past the end of the array, the wait
                        // ends at once.
                        if (((enZonaPatrulla && timeWaitPoint.Length>indicePatrulla && tiempoEspera < timeWaitPoint[indicePatrulla])
                            || (!enZonaPatrulla && tiempoEspera<1)))
                        {

                            if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Patrolling"))
                            {
                                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Patrolling");
                            }

                            tiempoEspera += Time.deltaTime;
                        }
                        else
                        {
                            //Obtiene un nuevo punto de destino.
                            tiempoEspera = 0;
                            obtenerNuevoPuntoDestino();  
                            // Random.Range with ints leaves out the upper bound, so r is 0, 1 or 2
                            // and the growl plays about one time in three.
                            int r = Random.Range(0, 3);
                            if (r == 0)
                            {
                                npc.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 100f);
                                npc.GetComponent<ControlSonido>().ejecutarAudio(4);
                            }
                        }
                        
                }



            }
            else if (estadoBoss == 0)
            {
                //Si es la primera vez que accede al estado de animación intro establece el clip.
                if (animacionBossIntro)
                {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Intro");
                    animacionBossIntro = false;
                }
              
                //Cuando está en el frame 0.75 del estado de intro se reproduce el sonido del bastón contra el suelo.
                if (npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("Intro") > 0.75f && habilitarSonido2)
                {
                    npc.gameObject.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 100f);
                    npc.gameObject.GetComponent<ControlSonido>().ejecutarAudio(2);
                    habilitarSonido2 = false;
                }
              
                    if (npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("Intro") > 0.82f && habilitarSonido3)
                    {


                        // Stopping clip 2 first restarts the staff sound at 0.82 instead of
                        // letting it overlap the one started at 0.75.
                        npc.gameObject.GetComponent<ControlSonido>().apagarAudio(2); 


                        npc.gameObject.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 100f);
                        npc.gameObject.GetComponent<ControlSonido>().ejecutarAudio(2);



                      habilitarSonido3 = false;
                    }
                    
               


                }


            }

        /// <summary>
        /// Asigna el nevmesh.
        /// </summary>
        /// <param name="nv">Nevmesh</param>
        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }

        /// <summary>
        /// Establece el ángulo de visión y la distancia de visión del enemigo.
        /// </summary>
        /// <param name="angulo">Angulo de visión.</param>
        /// <param name="distancia">Distancia hasta donde puede ver el enemigo.</param>
        public void setCampoVision(int angulo, int distancia)
        {
            this.anguloVision = angulo;
            this.distanciaVision = distancia;
        }

        /// <summary>
        /// Establece el tipo de patrulla del enemigo.
        /// </summary>
        /// <param name="tip">Tipo de patrulla.</param>
        public void setTipoPatrulla(TipoPatrulla tip)
        {
            this.tipoPatrulla = tip;
            //Si el tipo de patrulla es según una secuencia de puntos, obtiene el
            //primer punto.
            if (tipoPatrulla == TipoPatrulla.Predeterminada)
            {
                // Passing -1 asks for the first point of the sequence, because no point has been
                // visited yet.
                indicePatrulla = FindNextPointSecuencia(-1);
               
            }else if (tipoPatrulla == TipoPatrulla.PredeterminadaInverso)
            {
                // The direction is reset to 1 before the first point is chosen, so an inverse
                // patrol always starts moving the same way.
                sentidoPatrulla = 1;
                indicePatrulla = FindNextPointSecuenciaPatrullaInversa(-1);
                
            }else
            {
                //En caso de ser aleatoria busca un punto en el navmesh aleatorio.
                FindNextPointAleatorio();
            }
        }

        /// <summary>
        /// Establece en cuanto tiempo debe pasar el enemigo en cada punto de patrulla.
        /// </summary>
        /// <param name="twp">Lista de tiempos de espera.</param>
        public void setTimeWaitPointPatrol(float[] twp)
        {
            timeWaitPoint = twp;
        }

        /// <summary>
        /// Asigna el listado de puntos de patrulla cuando no hay players.
        /// </summary>
        /// <param name="tpl">Puntos de patrulla.</param>
        public void setPointListLost(Transform[] tpl)
        {
            listPointLost = tpl;
        }

        /// <summary>
        /// Establece la velocidad del enemigo en patrulla.
        /// </summary>
        /// <param name="speed">Velocidad.</param>
        public void setSpeedPatrol(float speed)
        {
            speedPatrol = speed;
        }

        /// <summary>
        /// Establece obtiene el siguiente punto de patrulla según el modo de patrulla.
        /// </summary>
        private void obtenerNuevoPuntoDestino()
        {
            //si el tipo de patrulla es una secuencia establecida.
            if (tipoPatrulla == TipoPatrulla.Predeterminada)
            {
                //Busca el siguiente punto según la secuencia.
                indicePatrulla = FindNextPointSecuencia(indicePatrulla);
            }
            else if (tipoPatrulla == TipoPatrulla.PredeterminadaInverso)
            {
                //Busca el siguiente punto según la secuencia inversa.
                indicePatrulla = FindNextPointSecuenciaPatrullaInversa(indicePatrulla);
            }
            else if (tipoPatrulla == TipoPatrulla.Aleatoria)
            {
                //El siguiente punto es aleatorio.
                FindNextPointAleatorio();
            }else
            {
                // Any other patrol type always heads back to the first waypoint.
                destPos = waypoints[0].position;
            }

            //Normaliza la posición por si estuviera ligeramente fuera del navmesh.
            //Parámetros: posición, resultado, distancia máxima de búsqueda
            //y máscara de áreas (en este caso todas).
            NavMeshHit hit;
            // The nearest navmesh point within 10 units replaces destPos. When none is found,
            // destPos stays unchanged and enZonaPatrulla keeps its previous value.
            if (NavMesh.SamplePosition(destPos, out hit, 10f,-1))
            {
                destPos = hit.position;
                enZonaPatrulla = true;
            }
        }

        /// <summary>
        /// Comprueba si hay camino para llegar al destino dado.
        /// </summary>
        /// <param name="destino">Destino.</param>
        /// <returns>Valor booleano.</returns>
        private bool hayCamino(Vector3 destino)
        {
            //Si el nevmesh está activado busca el mejor camino hasta el destino.
            if (navEnemigo.enabled)
            {
                navEnemigo.stoppingDistance = 0;
                //1 parámetro posici final, 2 parametro path.
                navEnemigo.CalculatePath(destino, path);

                //parcial o inaccesible (no hay path ni parcial para ir al siguiente punto)
                if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                {
                    return false;
                }
                else
                    return true;
            }

            // A disabled agent is reported as having no path, and path keeps whatever it held
            // before.
            return false;
        }
        
        /// <summary>
        /// Establece el estado del boss (0->Intro, 1->Correcto).
        /// </summary>
        public void setEstadoBoss(int e)
        {
            estadoBoss = e;
        }
    }

}
