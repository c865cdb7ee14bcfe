/*
 * An energy ball on the boss that can be taken once per window opened by the boss's StateEnemy.
 * Taking it hides its mesh and collider, closes that window, and adds to the boss's stolen-ball
 * count.
 */
using Assets.Code.Audio;
using UnityEngine;


namespace Assets.Code.Boss.Gadgets {
	public class ControlBolaEnergiaBoss : MonoBehaviour {
		
		public GameObject meshBall;
		public Transform posicionInteraccion;
		public GameObject boss;

		public GameObject efectQuitarBola;

		private SkinnedMeshRenderer renderer;

		private bool sePuedeCoger;
		
		// Use this for initialization
		void Start () {
			renderer = meshBall.GetComponent<SkinnedMeshRenderer>();
			sePuedeCoger = true;
		}
		



		public void quitarBola() {
			// Nothing happens unless the boss currently allows a ball to be taken.
			if(boss.GetComponent<StateEnemy>().getPuedenCogerBolasEnergia()) {
				// instanciamos el efecto ya que no podemos activarlo ni desactivarlo
				// a nuestro gusto
				GameObject clon = Instantiate(efectQuitarBola) as GameObject;
				// The effect spawns one unit ahead of the interaction point and is destroyed after
				// one second.
				clon.transform.position = posicionInteraccion.position + posicionInteraccion.transform.forward*1;
				Destroy(clon, 1);

				renderer.enabled = false;
				gameObject.GetComponent<SphereCollider>().enabled = false;
				// Clearing the boss flag blocks other balls until the boss reopens the window.
				boss.GetComponent<StateEnemy>().setPuedenCogerBolasEnergia(false);
				boss.GetComponent<StateEnemy>().incNumeroDeBolasRobadas();
			}
		}
		
		public bool seHaQuitado() {
			// A hidden mesh is the only record that this ball was taken.
			return !renderer.enabled;
		}
		
		public void setAhoraSePuedeCoger(bool sePuede) {
			sePuedeCoger = sePuede;
		}
		
		public bool getAhoraSePuedeCoger() {
			return sePuedeCoger;
		}
		
	}
}
