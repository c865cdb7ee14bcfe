using UnityEngine;

namespace Assets.Code.Boss.Gadgets {
	public class ControlKnockBackBoss : MonoBehaviour {
		
		private float controlTiempo;
		
		// Use this for initialization
		void Start () {
			controlTiempo = 0;
		}
		
		// Update is called once per frame
		void Update () {
			// The knockback sphere hits only in its first 0.3 seconds, then stays off;
			// controlTiempo is never reset.
			controlTiempo += Time.deltaTime;
			if(controlTiempo > 0.3f) {
				gameObject.GetComponent<SphereCollider>().enabled = false;
			}
		}

	}
}
