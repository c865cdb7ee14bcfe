/*
 * Drives the boss's pursuit. Reason picks the nearest of the players it can actually see, then
 * chooses an attack transition from horizontal distance, facing angle and height difference; if
 * nobody is seen and the boss has reached its last destination, it sends ReachFinished instead.
 * Act steers the NavMeshAgent toward the player Transform it receives, snaps that point onto the
 * navmesh, stops and turns in place on arrival, and only moves when a complete path exists. Reason
 * and Act share destPos and the path object. The agent, the vision values and the speed must be
 * set through the setters before use.
 */
using Assets.Code.Boss.IA;
using UnityEngine;

namespace Assets.Code.Boss.IA
{
    public class ChaseState : FSMState
    {
        private Vector3 ultPosPlayerVisto;
        private GameObject Bullet;
        private int tipoBullet;
        private float controlTiempo;
        /// <summary>
        /// Reused by hayCamino and by Act when the agent has no path, so each call overwrites the
        /// previous result.
        /// </summary>
        private UnityEngine.NavMeshPath path;
        /// <summary>
        /// Agent speed while chasing. It stays 0 until setSpeedPatrol is called.
        /// </summary>
        private float speedPatrol;

        public ChaseState(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Chasing;
            path = new UnityEngine.NavMeshPath();
            controlTiempo = 0f;

            ultPosPlayerVisto = new Vector3();
            ultPosPlayerVisto.Set(0f, -1000f, 0f);
        }


        public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
        {
            //tplayers[1] es el jugador 1 (Mujer (Knight)), tplayers[2] es el jugador 2 (Dama (Medi)), tplayers[3] es el jugador 3 (Pelirrojo (Sniper))
            Transform playerVisto = null;
            bool visto1 = false;
            bool visto2 = false;
            bool visto3 = false;

            //Comprobamos los tres campos de visión individuales de los tres personajes
            for (int i = 1; i < tplayers.Length; ++i)
            {
               
                // Index 0 is skipped. A player marked invisible can never be seen, wherever it
                // stands.
                if (!tplayers[i].gameObject.GetComponent<Characters.StatePlayer>().getInvisible())
                {
                    // Aims from the boss's origenVisor point at the centre of the player's
                    // collider bounds rather than its pivot.
                    Vector3 dirToTarget = (tplayers[i].gameObject.collider.bounds.center - npc.gameObject.GetComponent<NPCController>().origenVisor.transform.position);
                    // anguloVision is the full cone width: with 90, the player must lie within 45
                    // degrees of npc.forward. The angle is measured in 3D, so height difference
                    // counts too.
                    if (Vector3.Angle(dirToTarget, npc.forward) < anguloVision * 0.5)
                    {
                        RaycastHit hit;
                        // The ray ignores BossLayer, so the boss's own colliders don't block it,
                        // and it stops at distanciaVision. The first collider hit must carry the
                        // tag matching this index, so a wall or another player in between blocks
                        // the sighting.
                        if (Physics.Raycast(npc.gameObject.GetComponent<NPCController>().origenVisor.transform.position, dirToTarget, out hit, distanciaVision, ~(1 << LayerMask.NameToLayer("BossLayer"))))
                        {
                            if (hit.collider.tag == "Player1" && i == 1)
                            {
                                visto1 = true;
                            }
                            if (hit.collider.tag == "Player2" && i == 2)
                            {
                                visto2 = true;
                            }
                            if (hit.collider.tag == "Player3" && i == 3)
                            {
                                visto3 = true;
                            }
                        }
                    }
                }
            }

            // Indexes 1 to 3 are read directly here, so tplayers must hold at least four entries.
            float dist1 = Vector3.Distance(tplayers[1].position, npc.position);
            float dist2 = Vector3.Distance(tplayers[2].position, npc.position);
            // A seen player wins only if it is strictly nearer than every other seen player. For
            // example, with players 1 and 3 seen at 8 and 4 units, player 1 loses to player 3, and
            // player 3 is chosen with id 3.
            float dist3 = Vector3.Distance(tplayers[3].position, npc.position);

            //Comparamos las distancias para saber el personaje más cercano al boss
            if (visto1 && (dist1 < dist2 || !visto2) && (dist1 < dist3 || !visto3))
            {
                playerVisto = tplayers[1];
                // The chosen index is also passed to NPCController. Further down, 0 is written
                // there when nobody is seen.
                npc.GetComponent<NPCController>().setIdPlayerVisto(1);
            }
            else if (visto2 && (dist2 < dist1 || !visto1) && (dist2 < dist3 || !visto3))
            {
                playerVisto = tplayers[2];
                npc.GetComponent<NPCController>().setIdPlayerVisto(2);
            }
            else if (visto3 && (dist3 < dist1 || !visto1) && (dist3 < dist2 || !visto2))
            {
                playerVisto = tplayers[3];
                npc.GetComponent<NPCController>().setIdPlayerVisto(3);
            }
            
            //Comprobamos si el player esta visto o no
            if (playerVisto != null)
            {
                // Distance on the ground plane only, because Y is zeroed: a player directly above
                // the boss counts as 0 units away.
                float distanciaPlayer = Vector3.Distance(new Vector3(playerVisto.position.x, 0f, playerVisto.position.z), new Vector3(npc.position.x, 0f, npc.position.z));
                bool mismoPiso = true;
                // mismoPiso becomes false when the heights differ by less than 0.5. So the
                // !mismoPiso branch below handles players at roughly the boss's level, and the
                // else branch handles players at least 0.5 above or below.
                if (Mathf.Abs(playerVisto.position.y - npc.position.y) < 0.5f)
                {
                    mismoPiso = false;
                }
                Vector2 dirToPlayer = new Vector2(playerVisto.position.x, playerVisto.position.z) - new Vector2(npc.position.x, npc.position.z);
                // Facing error in the XZ plane, in degrees from 0 to 180. Every attack test below
                // uses it.
                float angleBetwen = Vector2.Angle(new Vector2(npc.forward.x, npc.forward.z), dirToPlayer);

                //Opción false y para los ataques
                if (!mismoPiso)
                {
                    // Beyond 5.5 units only the flamethrower is considered, and only if the boss
                    // is aimed within 10 degrees and ControlLanzaLlamas reports getPreparado.
                    // Otherwise no transition is sent and the chase continues.
                    if (distanciaPlayer > 5.5f)
                    {
                        //Lanzallamas y ataque largo
                        if (angleBetwen < 10f && npc.GetComponent<EfectosEnemy>().efectoLanzaLlamas.GetComponent<Boss.Gadgets.ControlLanzaLlamas>().getPreparado())
                        {
                            npc.GetComponent<NPCController>().SetTransition(Transition.Reach1Player);
                            return playerVisto;
                        }
                    }
                    else
                    {
                        //2, 3 o 4
                        //Mazo con ondas o con llamas si puede y mirada enfadado
                        if (angleBetwen < 10f)
                        {
                            bool mazoVibr = true;
                            //Comprobamos que se pueda realizar como ataque 2 o 3
                            RaycastHit hitAtaque23;
                            // Casts straight down from origenGolpeMazoVertical. If the ground hit
                            // is more than 0.5 below that point, mazoVibr is cleared; a ray that
                            // hits nothing leaves it true.
                            if (Physics.Raycast(npc.gameObject.GetComponent<NPCController>().origenGolpeMazoVertical.transform.position, npc.gameObject.GetComponent<NPCController>().origenGolpeMazoVertical.transform.up * -1, out hitAtaque23))
                            {
                                if (Mathf.Abs(hitAtaque23.point.y - npc.gameObject.GetComponent<NPCController>().origenGolpeMazoVertical.transform.position.y) > 0.5f)
                                {
                                    mazoVibr = false;
                                }
                            }

                            //Realizamos o el ataque 2 o el ataque 3, o directamente el ataque 3
                            if (Random.Range(0, 2) == 0)
                            {
                                // Random.Range(0, 2) on ints returns 0 or 1. With mazoVibr true,
                                // Reach2Player and Reach3Player each have a 50% chance; with it
                                // false, Reach3Player is always chosen. Each return skips the
                                // no-target handling below.
                                if (mazoVibr)
                                {
                                    npc.GetComponent<NPCController>().SetTransition(Transition.Reach2Player);
                                    return playerVisto;
                                }
                                else
                                {
                                    npc.GetComponent<NPCController>().SetTransition(Transition.Reach3Player);
                                    return playerVisto;
                                }
                            }
                            else
                            {
                                npc.GetComponent<NPCController>().SetTransition(Transition.Reach3Player);
                                return playerVisto;
                            }

                        }
                    }
                    
                }
                else
                {
                    //1 
                    //Ataque corto para el mismo piso (mujer, dama) y mirada alegre
                    if (distanciaPlayer < 7f && angleBetwen < 5f)
                    {
                        //El player esta por encima del boss
                        if (playerVisto.position.y > npc.position.y)
                        {
                            // A player at least 0.5 higher, within 7 units and 5 degrees, gets
                            // Reach4Player or Reach1Player with equal odds. A player lower by the
                            // same margin always gets Reach1Player.
                            if (Random.Range(0, 2) == 0)
                            {
                                npc.GetComponent<NPCController>().SetTransition(Transition.Reach4Player);
                                return playerVisto;
                            }
                            else
                            {
                                npc.GetComponent<NPCController>().SetTransition(Transition.Reach1Player);
                                return playerVisto;
                            }
                        }
                        else
                        {
                            npc.GetComponent<NPCController>().SetTransition(Transition.Reach1Player);
                            return playerVisto;
                        }
                        
                    } 
                }
            }
            else
            {
                //No hay player forzado
                npc.GetComponent<NPCController>().setIdPlayerVisto(0);
                // With no target, destPos still holds the point Act last steered to, so getting
                // within 0.1 units of it ends the chase with ReachFinished.
                if (Vector3.Distance(npc.transform.position, destPos) < 0.1f)
                {
                    //esta en la posición forzada a patrullar, vete al siguiente estado
                    npc.GetComponent<NPCController>().SetTransition(Transition.ReachFinished);
                }
            }

            if (playerVisto != null)
            {
                return playerVisto;
            }
            else
            {
                // With nobody seen, the incoming player is returned unchanged.
                return player;
            }

        }

        public override void Act(Transform player, Transform npc)
        {
            // Reads destPos from the previous frame, before it is updated below. Foot smoke shows
            // only while the boss faces within 5 degrees of where it was heading.
            float ang = Vector3.Angle(npc.forward, (destPos - npc.position).normalized);
            if (ang > 5.0)
            {
                npc.GetComponent<EfectosEnemy>().activarHumoPies(false);
            }
            else
            {
                npc.GetComponent<EfectosEnemy>().activarHumoPies(true);
            }

            if(!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Patrolling"))
            {
                npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Patrolling");
            }

            destPos = player.position;

            //LIMITAMOS DEL BOSS
            //ASEGURAMOS QUE EL BOSS SOLO PUEDE ANDAR POR EL SUELO NO MUROS


            //ASEGURAMOS QUE EL BOSS PUEDE LLEGAR A DONDE ESTA EL PLAYER VISTO
            //CORREGIMOS EN CASO DE ERROR PARA QUE LLEGE AL PUNTO MAS CERCANO

            UnityEngine.NavMeshHit hit;

            // With an infinite radius, the target snaps to the nearest navmesh point in any area
            // except FloorTop. A spot the boss can't stand on, such as a wall, becomes the closest
            // walkable one.
            if(UnityEngine.NavMesh.SamplePosition(destPos, out hit, Mathf.Infinity, ~(1 << UnityEngine.NavMesh.GetNavMeshLayerFromName("FloorTop"))))
            {
                destPos = hit.position;
            }

            Debug.DrawLine(npc.gameObject.GetComponent<NPCController>().origenVisor.transform.position, destPos);

            navEnemigo.destination = destPos;
            // On arrival within 0.1 units the agent stops, and the boss turns toward the player by
            // about 2×deltaTime of the remaining rotation each frame, for example 0.033 at 60 fps.
            if (Vector3.Distance(npc.transform.position, destPos) < 0.1f)
            {
                navEnemigo.Stop();
                //look at (MIRADA A)
                Quaternion lookRot = Quaternion.LookRotation((player.position - npc.position));
                npc.rotation = Quaternion.Slerp(npc.rotation, lookRot, 2f * Time.deltaTime);
            }
            else if (hayCamino(destPos))
            {
                // The boss moves only when hayCamino finds a complete path. A partial or invalid
                // path, or a disabled agent, falls through to the Stop below.
                navEnemigo.speed = speedPatrol;
                // A path is computed and assigned only when the agent has none. Otherwise the
                // destination set above updates the route.
                if (!navEnemigo.hasPath)
                {
                    navEnemigo.ResetPath();
                    navEnemigo.CalculatePath(destPos, path);
                    navEnemigo.SetPath(path);
                }
                                
                navEnemigo.stoppingDistance = 0f;
                // Against an invisible player the agent halts 2 units short of the point instead
                // of reaching it exactly.
                if (player.GetComponent<Characters.StatePlayer>().getInvisible())
                {
                    navEnemigo.stoppingDistance = 2f;
                }
               
            }
            else
            {
                navEnemigo.Stop();
            }
        }

        public void setNavMeshAgent(NavMeshAgent nv)
        {
            navEnemigo = nv;
        }

        /// <summary>
        /// angulo is the full cone width in degrees and distancia is the ray length. Reason reads
        /// both, so this must be called before the first Reason.
        /// </summary>
        public void setCampoVision(int angulo, int distancia)
        {
            anguloVision = angulo;
            distanciaVision = distancia;
        }

        public void setPosicionPlayer(Transform playerTransform)
        {
            ultPosPlayerVisto = playerTransform.position;
        }

        /// <summary>
        /// Resets stoppingDistance to 0 and overwrites the shared path. Act sets the stopping
        /// distance again after calling this, so that order must be kept.
        /// </summary>
        private bool hayCamino(Vector3 destino)
        {
            if (navEnemigo.enabled)
            {
                navEnemigo.stoppingDistance = 0f;
                navEnemigo.CalculatePath(destino, path);
                if (path.status == UnityEngine.NavMeshPathStatus.PathInvalid || path.status == UnityEngine.NavMeshPathStatus.PathPartial)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        public void setBullet(GameObject b, int t)
        {
            Bullet = b;
            tipoBullet = t;
        }

        public void setSpeedPatrol(float speed)
        {
            speedPatrol = speed;
        }
    }
}
