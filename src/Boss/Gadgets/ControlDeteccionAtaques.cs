/*
 * A trigger that reports missiles entering the boss's attack detection field to its parent
 * objects.
 */
using Assets.Code.Otros;
using UnityEngine;


namespace Assets.Code.Boss.Gadgets {
public class ControlDeteccionAtaques : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {
	
	}


	void OnTriggerStay(Collider other) {
		Identidad id = other.gameObject.GetComponent<Identidad>();
		if(id != null) {
			if(id.getId().Equals("Missile")) {
					// The message goes to this object and its ancestors. DontRequireReceiver
					// avoids an error when none of them handles it.
					gameObject.SendMessageUpwards("campoDeteccionVulnerado", other.gameObject , SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}



} // FIN: NAMESPCE 
