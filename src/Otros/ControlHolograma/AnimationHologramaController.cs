using UnityEngine;

namespace Assets.Code.Otros.ControlHolograma{
	/// <summary>
	/// Picks walk, run or idle clips for the hologram and returns to idle when its NavMeshAgent
	/// arrives.
	/// </summary>
	public class AnimationHologramaController : MonoBehaviour{
		private string clipAnimacionAct;
		private string clipAnimacionAnt;

		void Start (){
			
			clipAnimacionAct="Idle";
			clipAnimacionAnt="Idle";
			// Walk and run loop, so Update has to switch to idle on arrival.
			this.animation["Walk"].wrapMode= WrapMode.Loop;	
			this.animation["Walk"].speed=3f;
			this.animation["Run"].wrapMode= WrapMode.Loop;	
			this.animation["Run"].speed=2f;
		}
		
		void Update () {
		//Control animación Locomotion. Para que solo se ejecute una vez cuando se acabe,
		//y no repetirse
		if (clipAnimacionAct.Equals("Walk") || clipAnimacionAct.Equals("Run")){
				if (!gameObject.animation.IsPlaying("Idle")
					&& (this.gameObject.GetComponent<NavMeshAgent>()).enabled){
					// The agent has reached its target once its path is ready and it is within stopping distance.
					if (!this.gameObject.GetComponent<NavMeshAgent>().pathPending
						&& this.gameObject.GetComponent<NavMeshAgent>().remainingDistance<=this.gameObject.GetComponent<NavMeshAgent>().stoppingDistance){
						setClipAnimacion("Idle");
					}
				}
			}
		}
		
		
		public void setClipAnimacion( string  anim ){
			
			// The previous clip changes only on a real change, so replaying the same clip keeps
			// the earlier one.
			if (!clipAnimacionAct.Equals(anim)){
				clipAnimacionAnt=clipAnimacionAct;
			}
			
			clipAnimacionAct=anim;
			gameObject.animation.Play( anim);
			
			
		}

		
		
	}//FIN CLASE
}
