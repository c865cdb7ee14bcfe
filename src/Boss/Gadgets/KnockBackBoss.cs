/*
 * A trigger that knocks back any player entering it, pushing away from this object's own position.
 */
using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Characters;

namespace Assets.Code.Boss.Gadgets {
	public class KnockBackBoss : MonoBehaviour {
		
		
		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		
		void OnTriggerEnter(Collider other) {
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if(id != null) {
				if(id.getId().Equals("Player1") || id.getId().Equals("Player2") || id.getId().Equals("Player3")) {
					// The push uses mode 1 and is centered on this trigger, unlike the mace, which
					// uses mode 0 and the boss position.
					other.gameObject.GetComponent<ControlPersonaje>().ejecutarKnockBackPlayer(gameObject.transform.position, 1);
				}
			}
		}
	}
}
