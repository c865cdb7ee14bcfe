/*
 * The boss mace's hit trigger. It knocks back any player it touches, pushing away from the boss's
 * position, while hits are enabled.
 */
using UnityEngine;

using Assets.Code.Characters;
using Assets.Code.Otros;

namespace Assets.Code.Boss.Gadgets {
	public class ControlMazo : MonoBehaviour {

		public Transform posicionBoss;

		private bool afectaPlayers;
		// Use this for initialization
		void Start () {
			afectaPlayers = true;
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		void OnTriggerEnter(Collider other) {
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if(id != null) {
				if(id.getId().Equals("Player1") || id.getId().Equals("Player2") || id.getId().Equals("Player3")) {
					// setAfectarPlayers can switch hits off. Knockback then uses the boss position
					// and mode 0.
					if(afectaPlayers) {
						other.gameObject.GetComponent<ControlPersonaje>().ejecutarKnockBackPlayer(posicionBoss.position, 0);
					}
				}
			}
		}
		
		public void setAfectarPlayers(bool a) {
			afectaPlayers = a;
		}
	}
}
