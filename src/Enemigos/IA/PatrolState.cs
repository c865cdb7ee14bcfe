/*
 * Drives an enemy's patrol within the state machine: Reason looks for a visible player and, if it
 * finds one, requests the Noticed transition and returns that player, while Act moves the
 * NavMeshAgent between patrol points. Act halts in front of fire, gas or spike traps through
 * esperarPorTrampa and waits at each reached point. It falls back to the lost-point list whenever
 * no complete path to the current destination exists. hayCamino refills the one shared NavMeshPath
 * that later SetPath calls reuse. The setters must run before Act, which reads the agent, wait
 * times, lost points and patrol type.
 */
using UnityEngine;
using System;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Otros.Trampas;

namespace Assets.Code.Enemigos.IA
{
	public class PatrolState:FSMState 
	{
		//Array placed in the Inspector that conatin the value of time wait in each point patrol
		private float[] timeWaitPoint;
		/// <summary>
		/// Fallback destinations tried in order when no complete path to destPos exists; null
		/// entries are skipped.
		/// </summary>
		private Transform[] listPointLost;

		/// <summary>
		/// Index of the current patrol point; it also selects the wait time in timeWaitPoint.
		/// </summary>
		private int indicePatrulla;
		private int indicePatrullaLost;

		/// <summary>
		/// Shared by every hayCamino call, so whichever call ran last decides what SetPath and
		/// corners[1] use.
		/// </summary>
		private NavMeshPath path;

		/// <summary>
		/// False once the last hayCamino check found no complete path; Act then switches to
		/// searching listPointLost.
		/// </summary>
		private bool caminoValido;

		/// <summary>
		/// Seconds already spent idle at the reached point; reset to zero when the next point is
		/// chosen.
		/// </summary>
		private float tiempoEspera;

		private float speedPatrol;

		/// <summary>
		/// True for destinations from obtenerNuevoPuntoDestino, false for lost points, which get a
		/// fixed one-second wait instead of timeWaitPoint.
		/// </summary>
		private bool enZonaPatrulla;

		/// <summary>
		/// Recomputed at the start of every Act; true while the NPC must hold in front of a trap.
		/// </summary>
		private bool esperaTrampa;

		/// <summary>
		/// Seconds since the last retry of the path to destPos while stuck; the retry happens once
		/// this passes 2.
		/// </summary>
		private float tiempoSigValidacion;

		/// <summary>
		/// Seconds spent waiting at a manually controlled fire or gas trap; after 2 the NPC picks
		/// another point.
		/// </summary>
		private float tiempoEsperaTrampaFuegoManual;

		public PatrolState(Transform[] wp)
		{
				waypoints = wp;
				stateID = FSMStateID.Patrolling;
				//Anyadimos el posible Destino
				path = new NavMeshPath(); 
				//Inicializamos el tiempo de espera a 0
				tiempoEspera = 0.0f;
				caminoValido = true;
				enZonaPatrulla=true;
				indicePatrulla = 0;
				indicePatrullaLost = 0;
				tiempoSigValidacion = 0;
				tiempoEsperaTrampaFuegoManual = 0;
		}

		/// <summary>
		/// Only indices 1 to 3 of tplayers are checked, and the distance lines need at least four
		/// entries. A player counts as seen when its agent is enabled and it is not invisible. Its
		/// centre must also lie within half the vision angle of npc.forward, and the first raycast
		/// hit within distanciaVision must carry the matching tag. A seen player is chosen only if
		/// strictly closer than every other seen player: seen player 1 at 4 units and seen player 3
		/// at 6 picks 1. Otherwise the seen id becomes 0 and player is returned unchanged.
		/// </summary>
		public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
		{
				bool visto1 = false;
				bool visto2 = false;
				bool visto3 = false;
				for (int i = 1; i < tplayers.Length; i++) {

						if (tplayers [i].gameObject.GetComponent <NavMeshAgent> ().enabled && !tplayers [i].gameObject.GetComponent<StatePlayer> ().getInvisible ()) {
								
								Bounds bo = tplayers [i].gameObject.collider.bounds;
								Vector3 direction = bo.center - npc.collider.bounds.center;
								if (Vector3.Angle (direction, npc.forward) < anguloVision * 0.5) {
										RaycastHit hit;
										// The mask covers every layer except Trampa and
										// TransparentFX; whatever the ray hits first must carry
										// the player's tag, so any closer collider in the mask
										// blocks sight.
										if (Physics.Raycast (npc.collider.bounds.center, direction, out hit, distanciaVision, ~((1 << LayerMask.NameToLayer ("Trampa")) | (1 << LayerMask.NameToLayer ("TransparentFX"))))) {
												//Comprobamos si el raycast ha colisionado con el personaje
												if (hit.collider.tag == "Player1" && i == 1) {
														visto1 = true;
												}
												if (hit.collider.tag == "Player2" && i == 2) {
														visto2 = true;
												}
												if (hit.collider.tag == "Player3" && i == 3) {
														visto3 = true;
												}
						
										}
								}
						}
				}

				float distancia1 = Vector3.Distance (tplayers [1].position, npc.position);
				float distancia2 = Vector3.Distance (tplayers [2].position, npc.position);
				float distancia3 = Vector3.Distance (tplayers [3].position, npc.position);
				Transform jugadorDestino = null;

				// Each block keeps its player only when it beats every other seen one, so two seen
				// players at exactly equal nearest distance leave jugadorDestino null.
				if (visto1) {
						if (distancia1 < distancia2 || !visto2) {
								if (distancia1 < distancia3 || !visto3) {
										jugadorDestino = tplayers [1];
										npc.GetComponent <NPCController> ().setIdPlayerVisto (1);
								}
						}
				}

				if (visto2) {
						if (distancia2 < distancia1 || !visto1) {
								if (distancia2 < distancia3 || !visto3) {
										jugadorDestino = tplayers [2];
										npc.GetComponent <NPCController> ().setIdPlayerVisto (2);
								}
						}
				}

				if (visto3) {
						if (distancia3 < distancia1 || !visto1) {
								if (distancia3 < distancia2 || !visto2) {
										jugadorDestino = tplayers [3];
										npc.GetComponent <NPCController> ().setIdPlayerVisto (3);
								}
						}
				}
		
				if (jugadorDestino != null) {
						npc.GetComponent<NPCController>().SetTransition(Transition.Noticed);
						return jugadorDestino;
				}
		  
				npc.GetComponent <NPCController> ().setIdPlayerVisto (0);
				return player;
		}
		
		/// <summary>
		/// Runs every frame. A short forward raycast first decides esperaTrampa, then one branch
		/// runs: a fixed guard standing at waypoints[0], a trap wait that stops the agent, or
		/// normal walking and waiting at points. An invalid path sends it to the lost-point search
		/// instead.
		/// </summary>
		public override void Act(Transform player, Transform npc)
		{
				esperaTrampa = false;
				Bounds range = npc.collider.bounds;
				RaycastHit hit;
				// Only colliders within 1.6 units straight ahead are examined for traps.
				if (Physics.Raycast (range.center, npc.forward, out hit, 1.6f, ~LayerMask.NameToLayer ("Trampa"))) {

						Identidad iden = hit.collider.gameObject.GetComponent<Identidad> ();
						if (iden != null) {
								//Si el enemigo ve una trampa de fuego o de gas o de puas se detiene hasta que la trampa no este encendida
								if (iden.getId ().Equals ("TrampaFuego") || iden.getId ().Equals ("TrampaGas") || iden.getId ().Equals ("TrampaPuas")) {
										esperaTrampa = esperarPorTrampa (npc, iden.getId (), hit.collider.gameObject, hit.point);
										if (esperaTrampa) {
												// && binds tighter than ||, so this reads as a
												// manual fire trap or a manual gas trap. Such traps
												// get a 2-second limit because esperarPorTrampa
												// waits on them only while they are active.
												if (iden.getId ().Equals ("TrampaFuego") && (!hit.collider.gameObject.GetComponent <ControlTrampaFuego> ().controlAutomatico) || iden.getId ().Equals ("TrampaGas") && (!hit.collider.gameObject.GetComponent <ControlTrampaGas> ().controlAutomatico)) {
														tiempoEsperaTrampaFuegoManual += Time.deltaTime;
														// After 2 accumulated seconds the NPC stops waiting
														// on this trap and chooses the next patrol point.
														if (tiempoEsperaTrampaFuegoManual >= 2) {
																tiempoEsperaTrampaFuegoManual = 0;
																obtenerNuevoPuntoDestino ();
																caminoValido = hayCamino (destPos);
																if (caminoValido) {

																		Bounds range2 = npc.collider.bounds;
																		// corners[1] is the first turn of the newly computed
																		// path, so this checks whether the new route also
																		// starts through a fire or gas trap within 1.8
																		// units; spike traps are not checked here.
																		if (Physics.Raycast (range2.center, path.corners [1] - npc.position, out hit, 1.8f, ~LayerMask.NameToLayer ("Trampa"))) {
								
																				Identidad iden2 = hit.collider.gameObject.GetComponent<Identidad> ();
																				//Si el enemigo ve una trampa de fuego o de gas o se detiene hasta que la trampa no este encendida
																				if (iden2 != null && (iden2.getId ().Equals ("TrampaFuego") || iden2.getId ().Equals ("TrampaGas"))) {
																						esperaTrampa = true;
																				}  
																				else {
																						esperaTrampa = false;
																				}
																		}
																		else {
																				esperaTrampa = false;
																		}
																}
														}
												}
										}
								}
						}
				}
				if (caminoValido) {
						// Measured on the XZ plane only, so a height difference between the NPC
						// and the sampled point does not prevent arrival.
						float distanciaFinal = Vector2.Distance (new Vector2 (npc.position.x, npc.position.z), new Vector2 (destPos.x, destPos.z));
						// A fixed guard that has reached waypoints[0] idles and turns toward that
						// waypoint's forward direction; Slerp with 10*deltaTime covers about a
						// tenth of the remaining angle per frame at 100 fps.
						if (tipoPatrulla==TipoPatrulla.Fija && Vector3.Distance (destPos, waypoints [0].position) < 0.1f && distanciaFinal <= 0.1f) {  

								if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Idle")) {
										npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("Idle");
								}
								Quaternion targetRotation = Quaternion.LookRotation (waypoints [0].transform.forward);
								npc.rotation = Quaternion.Slerp (npc.rotation, targetRotation, 10 * Time.deltaTime);
						
						}  
						else if (esperaTrampa) {
								if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Idle")) {
										npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("Idle");
								}
								navEnemigo.Stop ();
						}
						else {
								navEnemigo.Resume ();
								if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Walk")) {
										npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("Walk");
								}
								// Only a changed destPos triggers a fresh hayCamino and SetPath,
								// so the path is not recomputed every frame.
								if (navEnemigo.destination != destPos) {
										navEnemigo.speed = speedPatrol;
										caminoValido = hayCamino (destPos);
										navEnemigo.SetPath (path);
										navEnemigo.stoppingDistance = 0;
								}
								// Arrival means being within stoppingDistance plus 0.1 on the XZ
								// plane; hayCamino keeps stoppingDistance at 0.
								if (distanciaFinal <= navEnemigo.stoppingDistance + 0.1f) {

										// Patrol points wait timeWaitPoint[indicePatrulla]
										// seconds, or not at all when the array is too short for
										// the index; lost points wait 1 second. With a wait of 3,
										// about 3 seconds of deltaTime accumulate before
										// obtenerNuevoPuntoDestino is called.
										if (enZonaPatrulla && timeWaitPoint.Length > indicePatrulla && tiempoEspera < timeWaitPoint [indicePatrulla] || !enZonaPatrulla && tiempoEspera < 1.0f) {
												if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Idle")) {
														npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("Idle");
												}
												tiempoEspera += Time.deltaTime;
										} else {
												tiempoEspera = 0.0f;
												obtenerNuevoPuntoDestino ();
										}
								}
						} 
				} 
				else if(!caminoValido){
						// Takes the first lost point that is non-null, more than 0.2 units away
						// and reachable by a complete path. Each hayCamino call here overwrites
						// path, which the walking branch recomputes on a later frame because the
						// destination changed.
						indicePatrullaLost = 0;
						while (!caminoValido && indicePatrullaLost < listPointLost.Length) {

								if (listPointLost [indicePatrullaLost] != null && Vector3.Distance (listPointLost [indicePatrullaLost].position, npc.transform.position) > 0.2f && hayCamino (listPointLost [indicePatrullaLost].position)) {
										destPos = listPointLost [indicePatrullaLost].position;
										caminoValido = true;
										enZonaPatrulla = false;
								}
								indicePatrullaLost ++;
						}

						// With no reachable lost point the NPC idles and retries destPos every 2
						// seconds, while the lost list is rescanned every frame.
						if (!caminoValido) {
								tiempoSigValidacion += Time.deltaTime;
								if (tiempoSigValidacion > 2) {
										caminoValido = hayCamino (destPos);
										tiempoSigValidacion = 0;
								}
								if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Idle")) {
										npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("Idle");
								}
								navEnemigo.Stop ();
						}
				}
		}
		



		public void setNavMeshAgent(NavMeshAgent nv)
		{
				navEnemigo = nv;
		}
		
		public void setCampoVision (int angulo, int distancia){
				anguloVision = angulo;
				distanciaVision = distancia;
		}

		/// <summary>
		/// Sets tipoPatrulla and the starting index; the reverse type also sets sentidoPatrulla to
		/// +1. Any other type, Fija included, calls FindNextPointAleatorio.
		/// </summary>
		public void setTipoPatrulla(TipoPatrulla tip){
				tipoPatrulla = tip;
				if (tipoPatrulla == TipoPatrulla.Predeterminada) {
						indicePatrulla = FindNextPointSecuencia(-1);	
				} 
				else if (tipoPatrulla == TipoPatrulla.PredeterminadaInverso) {
						sentidoPatrulla = +1;
						indicePatrulla = FindNextPointSecuenciaPatrullaInversa(-1);
				} 
				else{
						FindNextPointAleatorio();
				}

		}

		public void setTimeWaitPointPatrol(float[] twp){
				timeWaitPoint = twp;
		}

		public void setPointListLost(Transform[] tpl){
				listPointLost = tpl;
		}

		public void setSpeedPatrol(float speed){
				speedPatrol = speed;
		}

		/// <summary>
		/// Chooses the next destination by patrol type, with Fija always returning to waypoints[0].
		/// It then snaps destPos to the NavMesh within 10 units across all areas. enZonaPatrulla
		/// becomes true only if that snap succeeds; otherwise its previous value stays.
		/// </summary>
		private void obtenerNuevoPuntoDestino(){
				if (tipoPatrulla == TipoPatrulla.Predeterminada) {
						indicePatrulla = FindNextPointSecuencia(indicePatrulla);	
				} 
				else if (tipoPatrulla == TipoPatrulla.PredeterminadaInverso) {
						indicePatrulla = FindNextPointSecuenciaPatrullaInversa(indicePatrulla);
				} 
				else if (tipoPatrulla == TipoPatrulla.Aleatoria) {
						FindNextPointAleatorio();
				} 
				else {
						destPos = waypoints [0].position;
				}
				
				NavMeshHit hit;
				
				if (NavMesh.SamplePosition(destPos, out hit, 10.0f, -1)){
						destPos = hit.position;
						enZonaPatrulla = true;
				}

		}

		/// <summary>
		/// Returns true only for a complete path; a partial or invalid path, or a disabled agent,
		/// gives false. It also zeroes the agent's stoppingDistance and overwrites the shared path.
		/// </summary>
		private bool hayCamino(Vector3 destino){
				if (navEnemigo.enabled) {
						navEnemigo.stoppingDistance = 0;
						navEnemigo.CalculatePath (destino, path);
				
						// is path valid?
						if (path.status == NavMeshPathStatus.PathInvalid || path.status == NavMeshPathStatus.PathPartial) {
								return false;
						} else {
								return true;
						}
				} else {
						return false;
				}
		}

		/// <summary>
		/// Holds the NPC while the trap is active, or when the trap will switch on sooner than the
		/// NPC could reach it at navEnemigo.speed. For fire and gas that look-ahead applies only to
		/// automatic traps, while spikes always use it. A hit point 3 units away plus 1 gives 4; at
		/// speed 2 that is 2 s, so a fire trap igniting in 1.5 s makes it wait. With speed 0 the
		/// quotient is infinite, so any finite ignition time causes a wait.
		/// </summary>
		private bool esperarPorTrampa(Transform npc, string iden, GameObject trampaObj, Vector3 posTrampa){
				bool espera = false;

				if (iden.Equals ("TrampaFuego")) {
						if (trampaObj.GetComponent <ControlTrampaFuego> ().estaFuegoEncendido ()) {
								espera = true;
						} 
						else {
								//calculmaos un tiempo a partir de la distancia que esta el enemigo
								float distTrampa = Vector3.Distance (posTrampa, npc.collider.bounds.center) + 1;
								//imaginandonos que la velocidad del personaje es el spped del nav mesh
								if (trampaObj.GetComponent <ControlTrampaFuego> ().tiempoProximoEncendido () < distTrampa / navEnemigo.speed  && trampaObj.GetComponent <ControlTrampaFuego> ().controlAutomatico) {
										//si el tiempo es menor de lo que llegaria el personaje a la trampa esperamos
										espera = true;
								}
						}


				} else if (iden.Equals ("TrampaGas")) {
						if (trampaObj.GetComponent <ControlTrampaGas> ().estaGasEncendido ()) {
								espera = true;
						} 
						else {
								//calculmaos un tiempo a partir de la distancia que esta el enemigo
								float distTrampa = Vector3.Distance (posTrampa, npc.collider.bounds.center) +1;
								//imaginandonos que la velocidad del personaje es el spped del nav mesh
								if (trampaObj.GetComponent <ControlTrampaGas> ().tiempoProximoEncendido () < distTrampa / navEnemigo.speed && trampaObj.GetComponent <ControlTrampaGas> ().controlAutomatico) {
										//si el tiempo es menor de lo que llegaria el personaje a la trampa esperamos
										espera = true;
								}
						}
				} 
				else if (iden.Equals ("TrampaPuas")) {
						if (trampaObj.GetComponent <ControlTrampaPuas> ().provocaDolor ()) {
								espera = true;
						} 
						else {
								//calculmaos un tiempo a partir de la distancia que esta el enemigo
								float distTrampa = Vector3.Distance (posTrampa, npc.collider.bounds.center) + 0.9f;
								//imaginandonos que la velocidad del personaje es el spped del nav mesh
								if (trampaObj.GetComponent <ControlTrampaPuas> ().tiempoProximoEncendido () < distTrampa / navEnemigo.speed) {
										//si el tiempo es menor de lo que llegaria el personaje a la trampa esperamos
										espera = true;
								}
						}
				}
				return espera;
		}
	}
}
