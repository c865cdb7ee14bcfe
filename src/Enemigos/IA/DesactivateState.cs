/*
 * Keeps a shocked enemy stopped in the Shock animation, with no seen player, until more than
 * tiempoMaxReview (10) seconds have passed, then fires DesactivateFinished. Act counts the time,
 * Reason checks it, and reiniciarStat resets the count from outside.
 */
using UnityEngine;

namespace Assets.Code.Enemigos.IA {
	public class DesactivateState : FSMState
	{
	
		float tiempoTranscurridoReview;
		bool primeraVez;
		float tiempoMaxReview;
		
		public DesactivateState(Transform[] wp)
		{ 			
			waypoints = wp;
			stateID = FSMStateID.Desactivating;
			tiempoMaxReview = 10;
			tiempoTranscurridoReview= 0;
			primeraVez = true;
		}
	
		public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
		{	
		
			// Both the counter and primeraVez are reset here, so a later shock starts a fresh 10
			// seconds.
			if (tiempoTranscurridoReview>tiempoMaxReview) {
				((NPCController)npc.GetComponent("NPCController")).SetTransition(Transition.DesactivateFinished);
				tiempoTranscurridoReview =0;
				primeraVez = true;
			}
			
			return player;
		}
		
		public override void Act(Transform player, Transform npc)
		{	
			if(!((AnimationEnemigosController)npc.GetComponent("AnimationEnemigosController")).animacionEjecutandose("Shock")){
				((AnimationEnemigosController)npc.GetComponent("AnimationEnemigosController")).setClipAnimacion("Shock");
			}
			((NPCController)npc.GetComponent ("NPCController")).setIdPlayerVisto(0);
			
			
			if (primeraVez) {
				navEnemigo.Stop();
				tiempoTranscurridoReview = 0;	
				primeraVez = false;		
			}  
			
			navEnemigo.Stop();
			tiempoTranscurridoReview += Time.deltaTime;
			
		}	
		
		
		public void setNavMeshAgent(NavMeshAgent nv){
			navEnemigo = nv;
		}
	
		public void reiniciarStat(){
			primeraVez = true;
			tiempoTranscurridoReview = 0;
		}
		
	}

}
