/*
 * Runs a short three-second look-around: Act rotates the enemy in place, left then right. Reason
 * either ends it with ReviewFinished or, when a visible player has a complete NavMesh path,
 * requests SawPlayer and returns that player. Unlike the full review it does not stop the agent,
 * and its own NavMeshPath serves only that reachability check.
 */
using UnityEngine;
using Assets.Code.Characters;

namespace Assets.Code.Enemigos.IA
{
	public class ReviewState : FSMState
	{
		private float tiempoTranscurridoReview;
		private bool primeraVez;
		//tiempo maximo que el enemigo esta llevando a cabo la RevisionCompleta
		private float tiempoMaxReview;
		
		private NavMeshPath path;
		
		public ReviewState(Transform[]wp) 
		{
				waypoints = wp;
				stateID = FSMStateID.Review;
				
				tiempoMaxReview = 3.0f;
				tiempoTranscurridoReview = 0.0f;
				primeraVez = true;
				
				//Anyadimos el posible Destino
				path = new NavMeshPath();
		}
		
		public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
		{
			// Act advances the timer; past 3 seconds the state finishes and resets without
			// checking sight.
			if (tiempoTranscurridoReview > tiempoMaxReview) 
			{
				npc.GetComponent<NPCController>().SetTransition(Transition.ReviewFinished);
				primeraVez = true;
				tiempoTranscurridoReview = 0.0f;
			}
			else
			{
				bool visto1 = false;
				bool visto2 = false;
				bool visto3 = false;
				// Sighting matches the other states: indices 1 to 3 only, an angle within half
				// anguloVision, a first hit with the matching tag within distanciaVision, and the
				// strictly closest seen player.
				for (int i = 1; i < tplayers.Length; i++) {
							
							
					if (tplayers [i].gameObject.GetComponent <NavMeshAgent> ().enabled && !tplayers [i].gameObject.GetComponent<StatePlayer> ().getInvisible ()) {
							
						Bounds bo = tplayers [i].gameObject.collider.bounds;
						Vector3 direction = bo.center - npc.collider.bounds.center;
						if (Vector3.Angle (direction, npc.forward) < anguloVision * 0.5) {
							RaycastHit hit;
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

				//comprobamos ademas que hay un camino viable hasta el jugador
				if (jugadorDestino != null && hayCamino(jugadorDestino.position)) {
					npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
					primeraVez = true;
					tiempoTranscurridoReview = 0.0f;
					return jugadorDestino;
				}

				return player;
			}
			return player;
		}
		
		public override void Act(Transform player, Transform npc)
		{
			if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Walk")) {
				npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("Walk");
			}
			if (primeraVez) 
			{
				tiempoTranscurridoReview = 0.0f;
				primeraVez = false;
			}
			
			tiempoTranscurridoReview += Time.deltaTime;
			
			int sentidoRotacion;
			//tercera parte de el tiempo hacia la izquierda, el resto hacia la derecha
			if (tiempoTranscurridoReview < tiempoMaxReview/3.0f) 
			{
				sentidoRotacion = -1;
			}
			else
			{
				sentidoRotacion = 1;
			}
			
			
			npc.transform.Rotate(Vector3.up*150*Time.deltaTime*sentidoRotacion); 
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
		/// Only a complete path counts, and a disabled agent gives false; the call also zeroes the
		/// agent's stoppingDistance.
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
	}
}
