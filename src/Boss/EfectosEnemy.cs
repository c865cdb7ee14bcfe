/*
 * Holds the boss's visual-effect objects and switches the gas areas and foot smoke on or off.
 * Start leaves gas area 1 active with its particles playing, deactivates gas area 2, and stops the
 * three smoke emitters. The public toggles play or stop only the particle systems that are not
 * already in the requested state.
 */
using UnityEngine;

namespace Assets.Code.Boss {
	public class EfectosEnemy : MonoBehaviour {

		public GameObject efectoLanzaLlamas;
		
		public GameObject efectoknockBackBoss;

		public GameObject controlDelMazo;

		public GameObject limitadorNavegacion;
		public GameObject campoDeteccionAtaques;

		public GameObject bolaEnergia1;
		public GameObject bolaEnergia2;
		public GameObject areaGas1;
		public GameObject areaGas2;

		public GameObject efectHumoCentral;
		public GameObject efectHumoPieIzquierdo;
		public GameObject efectHumoPieDerecho;
		public GameObject itemRegalo;
		public GameObject efectoGrieta;
		public GameObject efectoSplashWater;
		public GameObject efectoEstelaWater;
		public GameObject espirituEnemigo;
		public GameObject efectoDesaparicionEnemigo;
		public GameObject efectoPolvoDisparo;
		// Use this for initialization
		void Start () {
			// The area is activated before the particles are started. GetComponentsInChildren
			// skips inactive objects by default, so if the area were inactive it would find no
			// particle systems.
			areaGas1.SetActive(true);
			activarAreaGas1(true);
			areaGas2.SetActive(false);

			activarHumoPies(false);
		}

		public void activarAreaGas1(bool activar) {
			// Every particle system under the area is gathered on each call. Child emitters added
			// later are therefore also switched.
			ParticleSystem[] particulas = areaGas1.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < particulas.Length; i++) {
				if(activar) {
					// A system is played only if it is stopped, and stopped only if it is playing.
					// Repeated calls never restart a running effect.
					if(!particulas[i].isPlaying) {
						particulas[i].Play();
					}
				} else {
					if(particulas[i].isPlaying) {
						particulas[i].Stop();
					}
				}
			}
		}

		public void activarAreaGas2(bool activar) {
			ParticleSystem[] particulas = areaGas2.GetComponentsInChildren<ParticleSystem>();
			for (int i = 0; i < particulas.Length; i++) {
				if(activar) {
					if(!particulas[i].isPlaying) {
						particulas[i].Play();
					}
				} else {
					if(particulas[i].isPlaying) {
						particulas[i].Stop();
					}
				}
			}
		}

		public void activarHumoPies(bool activar) {
			// The same play-only-if-stopped and stop-only-if-playing rule applies to each of the
			// three smoke emitters on its own.
			if(activar) {
				if(!efectHumoCentral.GetComponent<ParticleSystem>().isPlaying) {
					efectHumoCentral.GetComponent<ParticleSystem>().Play();
				}
				if(!efectHumoPieIzquierdo.GetComponent<ParticleSystem>().isPlaying) {
					efectHumoPieIzquierdo.GetComponent<ParticleSystem>().Play();
				}
				if(!efectHumoPieDerecho.GetComponent<ParticleSystem>().isPlaying) {
					efectHumoPieDerecho.GetComponent<ParticleSystem>().Play();
				}
			} else {
				if(efectHumoCentral.GetComponent<ParticleSystem>().isPlaying) {
					efectHumoCentral.GetComponent<ParticleSystem>().Stop();
				}
				if(efectHumoPieIzquierdo.GetComponent<ParticleSystem>().isPlaying) {
					efectHumoPieIzquierdo.GetComponent<ParticleSystem>().Stop();
				}
				if(efectHumoPieDerecho.GetComponent<ParticleSystem>().isPlaying) {
					efectHumoPieDerecho.GetComponent<ParticleSystem>().Stop();
				}
			}
		}

	} // FIN CALSE
}
