using UnityEngine;

namespace Assets.Code.Audio {
	/// <summary>
	/// Plays bullet sounds by index into listaSonidos; indices other than 0 and 1 do nothing.
	/// </summary>
	public class AudioControllerBullet : MonoBehaviour {

		public GameObject sound;
		public AudioClip[] listaSonidos;

		void Start () {
		
		}

		public void ejecutarSonido(int idSonido) {
			/* NO INSTANCIAMOS UN CLON PARA EL AUDIO AlLGUNOS AUDIOS */ 
			if(idSonido == 0) {
				// Sound 0 reuses this object's AudioSource, so a new call cuts off the one
				// playing.
				gameObject.GetComponent<AudioSource>().clip = listaSonidos[idSonido];
				gameObject.GetComponent<AudioSource>().loop = false;		
				gameObject.GetComponent<AudioSource>().Play();
			}

			/* INSTANCIAMOS UN CLON PARA QUE REPRODUZCA EL SONIDO 
		 	* YA QUE PUEDE PROVOCAR ERROR SI NO LO HACEMOS Y CONCATENAMOS AUDIOS, 
		 	* NO PUDIENDO REPRODUCIR EL SONIDO DEL AUDIO QUE CONCATENAMOS 
		 	* */
			if(idSonido == 1) {
				GameObject clon = Instantiate(sound) as GameObject;
				clon.GetComponent<AudioSource>().clip = listaSonidos[idSonido];
				clon.GetComponent<AudioSource>().loop = false;		
				clon.GetComponent<AudioSource>().Play();

				// The clone lives one second, so clips longer than that are cut short.
				Destroy(clon, 1);
			}
		}
		
	}
}
