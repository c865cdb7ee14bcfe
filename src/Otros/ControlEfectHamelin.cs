/*
 * Spins this object slowly about its up axis and keeps its first sound playing while active.
 * activarEfectHamelin shows or hides the whole effect.
 */
using Assets.Code.Sonido;
using UnityEngine;

namespace Assets.Code.Otros{
	public class ControlEfectHamelin : MonoBehaviour {
		
		public ControlEfectHamelin(){}
		
		void Start () {
		}
		void Update () {
			if (this.gameObject.activeSelf){
				// Rotates by deltaTime degrees, which is one degree per second.
				this.gameObject.collider.transform.Rotate(Vector3.up * Time.deltaTime);
				this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1f,10f,500f);
				this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
			}else{//Apago el sonido
				this.gameObject.GetComponent<ControlSonido>().apagarAudio(0);
			}
		}
		
		public void activarEfectHamelin(bool activar){
			this.gameObject.SetActive(activar);
		}
	}//Fin Clase
}
