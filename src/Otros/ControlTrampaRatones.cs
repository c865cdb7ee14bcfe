/*
 * Jitters the trap by moving it 0.01×deltaTime up, then down, as mov flips sign each frame;
 * AccionarTrampa plays at triple speed.
 */
using UnityEngine;

namespace Assets.Code.Otros{
	public class ControlTrampaRatones : MonoBehaviour {
		
		private float mov;
		
		public ControlTrampaRatones(){}
		
		void Start () {
			mov=0.01f;
			this.gameObject.animation["AccionarTrampa"].speed=3f;
		}
		
		void Update () {
			this.gameObject.collider.transform.Translate(Vector3.up*Time.deltaTime*mov);
			mov*=-1;
			
			
		}
		
		
		
		
	}//Fin Clase

}
