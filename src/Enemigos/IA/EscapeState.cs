/*
 * Makes an enemy run to a randomly chosen escape point over the nav mesh. If that point has no
 * complete path, the enemy heads for the first reachable fallback point instead, and if there is
 * none it stops and plays Cheese. Act picks the destination once per entry, guarded by primeraVez.
 * Reason ends the state within 0.1 of the destination and rearms that flag. The three setters must
 * run before the first Act, since their fields are read there.
 */
using UnityEngine;

namespace Assets.Code.Enemigos.IA{
	public class EscapeState : FSMState
    {
		private Transform[] listPointLost;
		private int indicePatrulla;
		/// <summary>
		/// Shared buffer: every hayCamino call overwrites it, so it always holds the path computed
		/// last.
		/// </summary>
		private NavMeshPath path;
		private bool primeraVez;
		private Transform[] waypointsEscape;
        
        public EscapeState(Transform[] wp)
        {
            waypoints = wp;
            
            stateID = FSMStateID.Escaping;

			path = new NavMeshPath();
			primeraVez = true;
        }

      
		public override Transform Reason(Transform player, Transform npc,Transform[] tplayers){
			
			if (Vector3.Distance (npc.position, destPos) < 0.1f) {
				npc.GetComponent<NPCController>().SetTransition(Transition.EscapeFinished);
				primeraVez = true;
			}
			
			return player;
		}
	
        public override void Act(Transform player, Transform npc)
        {
			if (primeraVez) {
				if(npc.GetComponent<EfectosEnemy> ().efectoSignoExclamacion.activeSelf)
				{
					npc.GetComponent<EfectosEnemy> ().efectoSignoExclamacion.SetActive(false);
				}
				// The random index spans the whole array, so waypointsEscape must be non-empty.
				destPos  = waypointsEscape [Random.Range (0, waypointsEscape.Length)].transform.position;
				npc.GetComponent<NPCController>().setIdPlayerVisto(0);
				primeraVez = false;
			}
			
			NavMeshHit hit;
			// With an infinite radius the destination is moved onto the nearest nav mesh spot; if
			// sampling fails, destPos is kept unchanged.
			if(NavMesh.SamplePosition(destPos,out hit,Mathf.Infinity,NavMesh.AllAreas)){
				destPos = hit.position;
			}
			
			if(hayCamino(destPos)){
				if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Run")) {
					npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion("Run");
				}
				navEnemigo.speed = 6.0f;
				// path is valid for destPos here because hayCamino filled it just above.
				navEnemigo.SetPath(path);
				navEnemigo.stoppingDistance = 0.0f;
			}else{
				//Busco en la lista de puntos perdidos el primer camino correcto
				
				bool encontradoCamino = false;
				int indicePointLost;
				// The loop stops at the first non-null point with a complete path. Its increment
				// still runs once after the match, hence indicePointLost-1 below.
				for(indicePointLost=0;!encontradoCamino && indicePointLost<listPointLost.Length;indicePointLost++){
					if(listPointLost[indicePointLost] != null){
						if(hayCamino(listPointLost[indicePointLost].position)){
							encontradoCamino = true;
						}
					}
				}
				
				if(encontradoCamino){
					// Only retargets. The agent gets no path this call; the next Act re-samples
					// and re-checks this new destination.
					destPos = listPointLost[indicePointLost-1].position;
				}else{
					if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Cheese")) {
						npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion("Cheese");
					}
					navEnemigo.Stop();
				}
			}	
        }
		
		public void setListPointsEscape(Transform[] wpe){
			waypointsEscape = wpe;
		}
		
		public void setNavMeshAgent(NavMeshAgent nv){
			navEnemigo = nv;
		}
		
		public void setPointListLost(Transform[] tpl){
			listPointLost = tpl;
		}
		
		private bool hayCamino(Vector3 destino){
			if(navEnemigo.enabled){
				navEnemigo.stoppingDistance = 0.0f;
				navEnemigo.CalculatePath(destino,path);
				if(path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid){
					return false;
				}else{
					return true;
				}
			}else{
				return false;
			}
		}
    }
}
