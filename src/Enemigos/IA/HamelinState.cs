/*
 * Makes an enemy follow one designated player, copying that player's agent speed, until the
 * player's efectHamelin object is switched off. On every call, Reason clears the enemy's
 * exclamation effect and seen-player id. When the effect is off, it requests GetHamelinFinished
 * and resets the follow distance and stop flag for the next entry. Act chases, holds or releases
 * the enemy by its distance to the player, with a 1-unit band above distanciaMinimaPlayer.
 * setPlayerHamelin and setNavMeshAgent must be called first.
 */
using UnityEngine;

namespace Assets.Code.Enemigos.IA{
	public class HamelinState : FSMState
    {
		/// <summary>
		/// True while the enemy holds position; it is cleared only once the player is at least
		/// distanciaMinimaPlayer + 1 away.
		/// </summary>
		private bool parado;
		private NavMeshPath path;
		/// <summary>
		/// The default of -1 is below any distance, so the enemy keeps chasing until a path fails.
		/// </summary>
		private float distanciaMinimaPlayer;
		private Transform playerHamelin;

        public HamelinState(Transform[] wp)
        {
            waypoints = wp;
            stateID = FSMStateID.Hameling;

			parado = false;
			distanciaMinimaPlayer = -1.0f;
			path = new NavMeshPath();
        }

		public override Transform Reason(Transform player, Transform npc,Transform[] tplayers){
			// The passed player is replaced by the designated one, which is also the value
			// returned.
			player = playerHamelin;
			
			if(npc.GetComponent<EfectosEnemy>().efectoSignoExclamacion.activeSelf)
			{
				npc.GetComponent<EfectosEnemy>().efectoSignoExclamacion.SetActive(false);
			}
			
			npc.GetComponent<NPCController>().setIdPlayerVisto(0);
			
			if (!player.GetComponent<Code.Characters.ControlPersonaje>().efectHamelin.activeSelf) {
				npc.GetComponent<NPCController>().SetTransition(Transition.GetHamelinFinished);
				distanciaMinimaPlayer = -1.0f;
				parado = false;
			}
			
			return player;
		}
	
        public override void Act(Transform player, Transform npc)
        {
			player = playerHamelin;
			
			float distDestino = Vector3.Distance(player.position, npc.position);
			
			// Example with distanciaMinimaPlayer 3: the enemy chases while farther than 3. At 3 or
			// closer the second branch stops it, since the distance is under 4. It stays stopped
			// until the distance reaches 4, when the third branch clears parado so the next Act
			// chases again.
			if(distDestino > distanciaMinimaPlayer && !parado)
            {
				if(hayCamino(player.position) && player.GetComponent<NavMeshAgent>().enabled){
					// The clip follows the speed left from the previous call, because the speed is
					// overwritten from the player's agent just below.
					if(navEnemigo.speed == 2.1f){
						if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("ShockMove")) {
							npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("ShockMove");
						}
					}else{
						if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Run")) {
							npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("Run");
						}
                	}
					
					navEnemigo.speed = player.GetComponent<NavMeshAgent>().speed;
					navEnemigo.destination = player.position;
				}else{
					// A failed path also holds the enemy. If the player is at least
					// distanciaMinimaPlayer + 1 away, the third branch clears the flag and the
					// following Act retries.
					parado = true;
					navEnemigo.Stop();
					if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("Idle")) {
						npc.GetComponent<AnimationEnemigosController>().setClipAnimacion ("Idle");
					}
				}
			}else if(distDestino < distanciaMinimaPlayer + 1.0f)
			{
				parado = true;
                navEnemigo.Stop();
				if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Idle"))
                {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Idle");
                }
            }else if(distDestino >= distanciaMinimaPlayer + 1.0f)
			{
				parado = false;
                navEnemigo.Stop();
				if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Idle"))
                {
                    npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Idle");
                }	
			}
        }
		
		public void setNavMeshAgent(NavMeshAgent nv){
			navEnemigo = nv;
		}
		
		/// <summary>
		/// Returns true only for a complete path from an enabled agent; partial and invalid results
		/// count as no path. It zeroes stoppingDistance and leaves the result in path.
		/// </summary>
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
		
		public void setDistanciaMinimaPlayer(float dist){
			distanciaMinimaPlayer = dist;
		}
		
		public float getDistanciaMinimaPlayer(){
			return distanciaMinimaPlayer;
		}
		
		public void setPlayerHamelin(Transform p){
			playerHamelin = p;
		}
    }
}
