using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Otros;
using Assets.Code.Sonido;
using UnityEngine;

namespace Assets.Code.Ascensores {
	/// <summary>
	/// Elevator that moves plataforma between posicion1 (bottom) and posicion2 (top), easing in and
	/// out, and carries any player standing in its trigger.
	/// </summary>
	public class ControlPlataformas : MonoBehaviour {

		public bool automatico;

		private StateManager manager;

		public enum posicionAscensor {
			Arriba,
			Abajo
		}

		public posicionAscensor posicionInicial;

		public Transform posicion1;
		public Transform posicion2;

		public Transform plataforma;
		public GameObject limitePlataforma;
		public GameObject[] tVarandillasInferiores;


		private posicionAscensor ubicacionActual;
		private string accionActual; // "subiendo, bajando, parado" 

		private bool player1HaLllegado = false;
		private bool player2HaLllegado = false;
		private bool player3HaLllegado = false;


		private float distanciaTotal;
		private float distanciaAceleracion;
		private float velocidadActualAscensor;

		void Start () {
			manager = GameObject.Find("GameManager").GetComponent<StateManager>();
			ubicacionActual = posicionInicial;

			// The NavMeshObstacle on the limit and lower railings is enabled when the platform
			// starts at the bottom and disabled when it starts at the top.
			if(ubicacionActual == posicionAscensor.Abajo) {
				plataforma.transform.position = new Vector3(plataforma.position.x, posicion1.position.y, plataforma.position.z);

				limitePlataforma.GetComponent<NavMeshObstacle>().enabled = true;
				for(int i = 0 ; i < tVarandillasInferiores.Length ; i++) {

					tVarandillasInferiores[i].GetComponent<NavMeshObstacle>().enabled = true;
				}

			} else {
				plataforma.transform.position = new Vector3(plataforma.position.x, posicion2.position.y, plataforma.position.z);

				limitePlataforma.GetComponent<NavMeshObstacle>().enabled = false;
				for(int i = 0 ; i < tVarandillasInferiores.Length ; i++) {
					
					tVarandillasInferiores[i].GetComponent<NavMeshObstacle>().enabled = false;
				}
			}


			accionActual = "parado";

			distanciaTotal = Vector3.Distance(posicion1.position, posicion2.position);
			// Default acceleration zone is half the travel; accionarPlataforma recomputes it from
			// the current position before each trip.
			distanciaAceleracion = distanciaTotal*0.5f;
		}
		
		// Update is called once per frame
		void Update () {
			// accionActual holds exactly "subiendo", "bajando" or "parado"; any other text leaves
			// the platform still.
			if(accionActual.Equals("subiendo")) {
				// TIENE QUE SUBIR HACIA ARRIBA
				// Comporbamos si estamos en la mitad, para acelerar o dessacelerar
				if(plataforma.position.y < posicion1.position.y + distanciaAceleracion) { 
					// Speed grows by 0.2 per frame, not per second, so acceleration depends on
					// frame rate; capped at 20 units per second.
					velocidadActualAscensor += 0.2f;
					if(velocidadActualAscensor > 20) {
						velocidadActualAscensor = 20;
					}
				} else if( plataforma.position.y > posicion2.position.y - distanciaAceleracion) { 
					velocidadActualAscensor -= 0.2f;
					// Speed never drops below 0.2, so the platform always reaches the end stop
					// instead of stalling short of it.
					if(velocidadActualAscensor <= 0.2f) {
						velocidadActualAscensor = 0.2f;
					}
				}
				// Movemos la plataforma hacia arriba
				plataforma.position += Vector3.up * velocidadActualAscensor * Time.deltaTime;


				// Preparamos a los personajes por si tienen que subir con la
				// plataforma
				preparacioPasajeros(0);


				// Comprobamos si se ha llegado arriba del todo
				if(plataforma.position.y >= posicion2.position.y) {
					// Snaps to posicion2 to remove overshoot; the full position is copied, so x
					// and z also jump to posicion2.
					plataforma.position = posicion2.position;

					accionActual = "parado";
					ubicacionActual = posicionAscensor.Arriba;

					preparacioPasajeros(1);

					// DESACTIVACION DEL OBSTACULO
					// desactivamos el obstaculo al llegar arriba
					limitePlataforma.GetComponent<NavMeshObstacle>().enabled = false;
				}

				/* DESACTIVAMOS EL OBSTACULO PARA LAS VARANDILLAS INFERIORES */ 
				for(int i = 0 ; i < tVarandillasInferiores.Length ; i++) {
					
					// Runs every frame while climbing, so the lower railings stop blocking
					// navigation as soon as the ascent begins.
					tVarandillasInferiores[i].GetComponent<NavMeshObstacle>().enabled = false;
				}
			}

			/* BAJANDO */ 
			if(accionActual.Equals("bajando")) {
				// TIENE QUE BAJAR HACIA ABAJO
				// Comporbamos si estamos en la mitad, para acelerar o dessacelerar
				if(plataforma.position.y > posicion2.position.y - distanciaAceleracion) { 
					velocidadActualAscensor += 0.2f;
					if(velocidadActualAscensor > 20) {
						velocidadActualAscensor = 20;
					}
				} else if( plataforma.position.y < posicion1.position.y + distanciaAceleracion) { 
					velocidadActualAscensor -= 0.2f;
					if(velocidadActualAscensor <= 0.2f) {
						velocidadActualAscensor = 0.2f;
					}
				}
				// Movemos la plataforma hacia abajo
				plataforma.position += -Vector3.up * velocidadActualAscensor * Time.deltaTime;
			






				// Preparamos a los personajes por si tienen que bajar con la
				// plataforma
				preparacioPasajeros(0);
				
				

				


				// Comprobamos si se ha llegado abajo del todo
				if(plataforma.position.y <= posicion1.position.y) {

					/* ACTIVAMOS EL OBSTACULO PARA LAS VARANDILLAS INFERIORES */
					for(int i = 0 ; i < tVarandillasInferiores.Length ; i++) {
						
						tVarandillasInferiores[i].GetComponent<NavMeshObstacle>().enabled = true;
					}

					// The full posicion1 position is copied, so x and z also snap to it, not only
					// y.
					plataforma.position = posicion1.position;

					accionActual = "parado";
					ubicacionActual = posicionAscensor.Abajo;

					// Passengers get their NavMeshAgent back only after the platform has stopped.
					preparacioPasajeros(1);
				}
			}

			

			/* CONTROL SONIDO*/ 
			if(accionActual.Equals("subiendo") || accionActual.Equals("bajando")) {
				// Reconfigures and requests sound 0 every moving frame; apagarAudio is called
				// every frame while stopped.
				gameObject.GetComponent<ControlSonido>().configuracionSonido(1, 10, 500);
				gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);

			} else {
				gameObject.GetComponent<ControlSonido>().apagarAudio(0);
			}


		} // FIN : Update



		public void accionarPlataforma() {
			// Every trip restarts from minimum speed, even when reversing mid-travel.
			velocidadActualAscensor = 0.2f;

			limitePlataforma.GetComponent<NavMeshObstacle>().enabled = true;

			// Estaba abajo || Se le acciona para bajar
			if((ubicacionActual == posicionAscensor.Abajo && accionActual.Equals("parado")) || accionActual.Equals("bajando")) {
				// La plataforma subirá

				distanciaTotal = Vector3.Distance(plataforma.position, posicion2.position);
				distanciaAceleracion = distanciaTotal*0.5f;
				
				// Adding the distance already travelled from posicion1 makes the threshold
				// measured from posicion1, as Update expects. Example: at 2 from the bottom with 8
				// left, the zone is 4+2=6, so it accelerates until y reaches posicion1.y+6, the
				// trip's midpoint.
				distanciaAceleracion += Vector3.Distance(plataforma.position, posicion1.position);
				accionActual = "subiendo";

			} else {
				distanciaTotal = Vector3.Distance(plataforma.position, posicion1.position);
				distanciaAceleracion = distanciaTotal*0.5f;
				
				// Mirror of the upward case: the threshold is measured from posicion2, matching
				// the descent test in Update.
				distanciaAceleracion += Vector3.Distance(plataforma.position, posicion2.position);
				accionActual = "bajando";

			}
		} // FIN : accionarPlataforma



		/// <summary>
		/// tipoPreparacion 0 pins flagged players 0.3 above the platform with navigation off and
		/// Idle playing; 1 re-enables their NavMeshAgent. Other values do nothing.
		/// </summary>
		private void preparacioPasajeros(int tipoPreparacion) {
			// PARA ANTES DE EMPEZAR EL ASCENSO 
			switch(tipoPreparacion) {
				case 0:
					if(player1HaLllegado) {
						// Player1 gets localPosition from world coordinates, unlike players 2 and
						// 3; with a parent these differ.
						manager.gameDataRef.player1.transform.localPosition = new Vector3(manager.gameDataRef.player1.transform.position.x,
						                                                                  plataforma.position.y + 0.3f,
						                                                                  manager.gameDataRef.player1.transform.position.z);
						// The agent is disabled so it does not pull the player back onto the
						// NavMesh while the platform moves them.
						manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
						if(!manager.gameDataRef.player1.GetComponent<AnimationController>().animacionEjecutandose("Idle")) {
							manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
						}
					
					}
					if(player2HaLllegado) {
						manager.gameDataRef.player2.transform.position = new Vector3(manager.gameDataRef.player2.transform.position.x,
						                                                             plataforma.position.y + 0.3f,
						                                                             manager.gameDataRef.player2.transform.position.z);
						manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
						if(!manager.gameDataRef.player2.GetComponent<AnimationController>().animacionEjecutandose("Idle")) {
							manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Idle");
						}
					}
					if(player3HaLllegado) {
						manager.gameDataRef.player3.transform.position = new Vector3(manager.gameDataRef.player3.transform.position.x,
						                                                             plataforma.position.y + 0.3f,
						                                                             manager.gameDataRef.player3.transform.position.z);
						manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
						if(!manager.gameDataRef.player3.GetComponent<AnimationController>().animacionEjecutandose("Idle")) {
							manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Idle");
						}
					}
				    break;
					
				// PARA NADA MÁS FINALIZAR EL ASCENSO 
				case 1:
					if(player1HaLllegado) {
						manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
					}
					if(player2HaLllegado) {
						manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
					}
					if(player3HaLllegado) {
						manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;
					}
				break;

				default:
				break;
			}
		} // FIN : preparacioPasajeros()








		/*
		 * AccionarAscensor automático
		 */ 
		void OnTriggerEnter(Collider other) {
			// BASTA CON QUE UN PLAYER ESTÉ COLOCADO
			// SOBRE LA PLATAFORMA PARA QUE ESTA SE ACCIONE
			// DE FORMA AUTOMÁTICA 
			if(!automatico) {
				// Manual platforms ignore entering players; OnTriggerStay and OnTriggerExit still
				// update the flags.
				return;
			}

			Identidad id = other.gameObject.GetComponent<Identidad>();
			if(id != null) {
				if(id.getId().Equals("Player1")) {
					player1HaLllegado = true;
				}
				if(id.getId().Equals("Player2")) {
					player2HaLllegado = true;
				}
				if(id.getId().Equals("Player3")) {
					player3HaLllegado = true;
				}

				// Any flagged player, including one flagged earlier, triggers the trip, but
				// only while the platform is stopped.
				if((player1HaLllegado || player2HaLllegado || player3HaLllegado) && accionActual.Equals("parado")) {
					accionarPlataforma();
				}
			}
		} // FIN : OnTriggerEnter



		/// <summary>
		/// Keeps the flags set for players already inside, so they are carried even if they were in
		/// the trigger before the platform was called.
		/// </summary>
		void OnTriggerStay(Collider other) {
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if(id != null) {
				if(id.getId().Equals("Player1")) {
					player1HaLllegado = true;
				}
				if(id.getId().Equals("Player2")) {
					player2HaLllegado = true;
				}
				if(id.getId().Equals("Player3")) {
					player3HaLllegado = true;
				}
			}
		} // FIN : OnTriggerStay



		void OnTriggerExit(Collider other) {
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if(id != null) {
				if(id.getId().Equals("Player1")) {
					player1HaLllegado = false;
				}
				if(id.getId().Equals("Player2")) {
					player2HaLllegado = false;
				}
				if(id.getId().Equals("Player3")) {
					player3HaLllegado = false;
				}
			}
		} // FIN : OnTriggerExit








		/*
		 * GETTERS & SETTERS
		 */
		public string getAccionActual() {
			return accionActual;
		} 

		public posicionAscensor getUbicacionActual() {
			return ubicacionActual;
		}
	} // FIN CLASE
} // FIN NAMESPACE
