/*
 * A gas trigger that drains energy from players standing inside it.
 */
using UnityEngine;

using Assets.Code.Otros;
using Assets.Code.Characters;

namespace Assets.Code.Boss.Gadgets {
public class ControlGas : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerStay(Collider other) {
		Identidad id = other.gameObject.GetComponent<Identidad>();
		if(id != null) {
			// Player2 is spared while invisible. The drain of 0.25 is applied per stay callback
			// and is not scaled by time.
			if(id.getId().Equals("Player1") || 
			   (id.getId().Equals("Player2") && !id.GetComponent<StatePlayer>().getInvisible()) ||
			   id.getId().Equals("Player3")) {
				other.GetComponent<StatePlayer>().quitarEnergia(0.25f);
			}
		}
	}
	}
}
