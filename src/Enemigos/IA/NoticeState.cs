/*
 * Keeps an enemy that has spotted a player standing still and facing them while a timer runs, then
 * decides whether to chase or give up. Act shows the exclamation mark, stops the agent and adds
 * frame time. Reason re-checks line of sight on each call and, after 1 s for Enemigo1 or 0.5 s for
 * Enemigo2, fires SawPlayer only when the NavMesh has a complete path to the player.
 */
using UnityEngine;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA
{
	public class NoticeState: FSMState
	{
		NavMeshPath path;
	
		private float tiempoObservando;
		
		public NoticeState(Transform [] wp){
			waypoints = wp;
			stateID = FSMStateID.Noticing;
			path = new NavMeshPath();
			tiempoObservando =0f;
		}

		public override Transform Reason (Transform player, Transform npc, Transform[] tplayers)
		{
			bool visto = false;
				
				Vector3 direccionHaciaPlayer;
				RaycastHit hit;
				Vector3 orig;
				
				
				Bounds boundsEnemy = player.gameObject.collider.bounds;
				
				orig =  npc.collider.bounds.center;
				
				direccionHaciaPlayer = boundsEnemy.center - npc.collider.bounds.center;
				
				// The player counts as visible only inside a cone of half anguloVision on each
				// side of forward, and only if the first thing the ray hits within distanciaVision
				// carries that player's id as its tag and is not invisible.
				if (Vector3.Angle (direccionHaciaPlayer, npc.forward) < anguloVision * 0.5) {
					
					// The mask inverts the Trampa and TransparentFX bits, so rays pass through
					// those layers and can hit any other.
					if (Physics.Raycast (orig, direccionHaciaPlayer , out hit, distanciaVision, ~((1 << LayerMask.NameToLayer("Trampa")) | (1 << LayerMask.NameToLayer("TransparentFX"))))) {
						
						if (hit.collider.tag == player.GetComponent<Identidad>().getId() && !hit.collider.gameObject.GetComponent<Characters.StatePlayer>().getInvisible()){
							if (hit.collider.tag == "Player1"){
								npc.GetComponent<NPCController>().setIdPlayerVisto(1);
							}
							if (hit.collider.tag == "Player2"){
								npc.GetComponent<NPCController>().setIdPlayerVisto(2);
							}
							if (hit.collider.tag == "Player3"){
								npc.GetComponent<NPCController>().setIdPlayerVisto(3);
							}
							visto = true;
						}
						
					}
				}



			// Losing sight resets the timer and hides the mark before leaving, so a later return
			// to this state starts counting from zero.
			if (!visto) {
				
				
				
				tiempoObservando=0f;
				npc.GetComponent<EfectosEnemy> ().efectoSignoExclamacion.SetActive (false);
				npc.GetComponent<NPCController> ().SetTransition (Transition.NoticedFinished);
				
				
			} else if ((tiempoObservando >1f && npc.gameObject.GetComponent<NPCController>().TipoEnem==tipoEnemigo.Enemigo1)||
				(tiempoObservando >0.5f && npc.gameObject.GetComponent<NPCController>().TipoEnem==tipoEnemigo.Enemigo2)) {

						tiempoObservando =0f;
					// The timer is reset before the path check, so when no full path exists the
					// enemy stays in this state and retries after another full wait.
					if (hayCamino(player.position)) {

							npc.GetComponent<EfectosEnemy> ().efectoSignoExclamacion.SetActive (false);
							npc.GetComponent<NPCController> ().SetTransition (Transition.SawPlayer);
					}

				} 
			
			return player;
		}
			
		public override void Act (Transform player, Transform npc)
		{
			if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Idle")) {
				npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("Idle");
			}

			if (!npc.GetComponent<EfectosEnemy> ().efectoSignoExclamacion.activeSelf) {
				npc.GetComponent<EfectosEnemy> ().efectoSignoExclamacion.SetActive (true);
			}
			
			npc.forward = player.gameObject.collider.bounds.center - npc.gameObject.collider.bounds.center;
			
			
			navEnemigo.Stop ();
			tiempoObservando += Time.deltaTime;
		}
		
		public void setCampoVision(int angulo, int distancia){
			this.anguloVision= angulo;
			this.distanciaVision = distancia;
		}
		public void setNavMeshAgent(NavMeshAgent nv){
			this.navEnemigo= nv;
		}
		

		
		private bool hayCamino(Vector3 destino){
			// A disabled agent counts as no path; otherwise stoppingDistance is set to 0 as a side
			// effect, and partial or invalid paths are rejected.
			if (navEnemigo.enabled== true) {
				
				navEnemigo.stoppingDistance= 0f;
				navEnemigo.CalculatePath (destino, path);
				
				if (path.status == NavMeshPathStatus.PathInvalid || path.status == NavMeshPathStatus.PathPartial)
					return false;
				else
					return true;
			}
			else
					return false;
		}
		
	}
}
