/*
 * Makes an enemy follow a designated holographic player while a love particle effect plays, ending
 * when that player reference becomes null. Reason detects the null player, stops the particles,
 * requests GetHologramaFinished and resets the follow distance and stop flag. Act keeps the effect
 * playing and chases, holds or releases the enemy by distance. The hold has a 1-unit band above
 * distanciaMinimaPlayer, and a path failure also causes a hold. The enemy copies the player's
 * agent speed and picks Walk or Run from it. setPlayerHolograma and setNavMeshAgent must be called
 * before Act.
 */
using UnityEngine;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA{
	public class HologramaState : FSMState
    {
		private bool parado;
		private NavMeshPath path;
		/// <summary>
		/// The default of -1 is below any distance, so with no value set the enemy chases until a
		/// path fails.
		/// </summary>
		private float distanciaMinimaPlayer;
		private Transform playerHolograma;
		private GameObject efectoLove;

        public HologramaState(Transform[] wp, GameObject npc)
        {
            waypoints = wp;
            stateID = FSMStateID.Holograming;

			parado = false;
			distanciaMinimaPlayer = -1.0f;
			path = new NavMeshPath();
			
			Identidad[] listIdentidades;
			// Scans all children for an Identidad with id EfectoLove. If several match, the last
			// one wins; if none do, efectoLove stays null.
			listIdentidades = npc.GetComponentsInChildren<Identidad>();
			
			for(int i = 0; i < listIdentidades.Length; i++){
			if(listIdentidades[i].getId().Equals("EfectoLove")){
					efectoLove = listIdentidades[i].gameObject;
				}
			}
        }

		public override Transform Reason(Transform player, Transform npc,Transform[] tplayers){
			player = playerHolograma;
			
			// Resetting the distance and flag here means the next entry starts chasing again.
			if(player == null){
				if(efectoLove.GetComponent<ParticleSystem>().isPlaying){
					efectoLove.GetComponent<ParticleSystem>().Stop();
				}
				
				npc.GetComponent<NPCController>().SetTransition(Transition.GetHologramaFinished);
				distanciaMinimaPlayer = -1.0f;
				parado = false;
			}
			
			return player;
		}
	
        public override void Act(Transform player, Transform npc)
        {
			player = playerHolograma;

			// Restarted on any Act where it has stopped, so the effect keeps running while the
			// state lasts.
			if(!efectoLove.GetComponent<ParticleSystem>().isPlaying){
				efectoLove.GetComponent<ParticleSystem>().Play();
			}
			
			float distDestino = Vector3.Distance(player.position, npc.position);
			
			// Example with distanciaMinimaPlayer 2: the enemy chases while farther than 2 and
			// stops at 2 or closer. It stays stopped under 3, and at 3 or more parado is cleared
			// so the next Act resumes the chase.
			if(distDestino > distanciaMinimaPlayer && !parado)
            {
				if(hayCamino(player.position) && player.GetComponent<NavMeshAgent>().enabled){
					// Walk when the speed copied on the previous call is exactly 3.0, otherwise
					// Run; the speed is only updated afterwards.
					if(navEnemigo.speed == 3.0f)
	                {
	                    if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Walk"))
	                    {
	                        npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Walk");
	                    }
	                }
	                else
	                {
	                    if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Run"))
	                    {
	                        npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Run");
	                    }
                	}
					
					// The destination is refreshed to the player's current position on every call.
					navEnemigo.speed = player.GetComponent<NavMeshAgent>().speed;
					navEnemigo.destination = player.position;
				}else{
					// A failed path holds the enemy. The third branch clears the flag again once
					// the player is at least distanciaMinimaPlayer + 1 away.
					parado = true;
					navEnemigo.Stop();
					if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Idle"))
                    {
                        npc.GetComponent<AnimationEnemigosController>().setClipAnimacion("Idle");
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
		/// Returns true only for a complete path from an enabled agent. It zeroes stoppingDistance
		/// and leaves the result in path.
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
		
		public void setPlayerHolograma(Transform p){
			playerHolograma = p;
		}
    }
}
