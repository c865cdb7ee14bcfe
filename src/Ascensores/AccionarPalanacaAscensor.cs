/*
 * Lever that drives an elevator platform. Each pull starts the platform through
 * ControlPlataformas.accionarPlataforma, plays sound 0 on the ControlSonido component, and plays
 * one of two animations, alternating between them on successive pulls.
 */
using UnityEngine;

namespace Assets.Code.Ascensores {
	public class AccionarPalanacaAscensor : MonoBehaviour {

		public GameObject plataforma;
		public Transform posicionAccionPalanca;

		private int posicionPalanca;

		void Awake() {
			// Both lever clips play at double speed and once, so each pull shows one quick swing
			// that does not loop.
			gameObject.animation["accionarPalanca1"].speed = 2;
			gameObject.animation["accionarPalanca1"].wrapMode = WrapMode.Once;
			gameObject.animation["accionarPalanca2"].speed = 2;
			gameObject.animation["accionarPalanca2"].wrapMode = WrapMode.Once;
	    }

		
		// Use this for initialization
		void Start () {
			posicionPalanca = 1;
		}
		
		// Update is called once per frame
		void Update () {
		}



		public void accionarPalanca() {
			plataforma.GetComponentInChildren<ControlPlataformas>().accionarPlataforma();
			gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().configuracionSonido(1, 10, 500);
			gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().ejecutarAudio(0);

			// posicionPalanca flips between 1 and 2 on each call. Pulls therefore alternate the
			// two clips while the platform itself picks its direction.
			if(posicionPalanca == 1) {
				gameObject.animation.Play("accionarPalanca1");
				posicionPalanca = 2;
			} else {
				gameObject.animation.Play("accionarPalanca2");
				posicionPalanca = 1;
			}
		}
	} // FIN CLASE
} // FIN NAMESPACE
