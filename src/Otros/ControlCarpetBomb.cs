/*
 * A carpet bomb marker stays idle until ejecutarCarpetBomb spawns the explosion and stops the
 * ground mark. Update then times everything from that call. The explosion's sphere collider is
 * enabled only between 3.8 and 5.8 seconds, with one sound on the first frame and another when
 * that window opens. The 3D model goes at 1.5 s, the explosion at 8 s and this object at 10 s.
 */
using UnityEngine;
using Assets.Code.Sonido;

namespace Assets.Code.Otros{
	public class ControlCarpetBomb : MonoBehaviour {
	
		public GameObject efectoExplosionCarpetBomb;
		
		private GameObject explosion;
		private float tiempoControl;
		private GameObject modelo3DCarpetBomb;
		private ParticleSystem marcaSuelo;
		
		private bool explosionCarpetBomb;
		private bool controlSonido0;
		private bool controlSonido1;
		
		// Use this for initialization
		void Start () {
			tiempoControl = 0;
			explosionCarpetBomb = false;
			marcaSuelo = gameObject.GetComponentInChildren<ParticleSystem>();
			
			
			controlSonido0 = true;
			controlSonido1 = true;
		}
		
		// Update is called once per frame
		void Update () {
			
			if(explosionCarpetBomb){
			
				tiempoControl += Time.deltaTime;
				
				// Guards the explosion, which is destroyed at 8 s while this timer runs until 10.
				if(explosion != null){
					// Before 3.8 s the else branch runs, so sound 0 plays on the first frame after
					// triggering. Each flag lets its sound play only once, and after 5.8 s the
					// collider is switched off again.
					if(tiempoControl >= 3.8f && tiempoControl <= 5.8f){
						
						if(controlSonido1){
							gameObject.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 500f);
							gameObject.GetComponent<ControlSonido>().ejecutarAudio(1);

							controlSonido1 = false;
						}
						
						explosion.GetComponentInChildren<SphereCollider>().enabled = true;
					}
					else{
						
						if(controlSonido0){
							gameObject.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 500f);
							gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
		
							controlSonido0 = false;
						}

						explosion.GetComponentInChildren<SphereCollider>().enabled = false;
					}
				}
				
				if(tiempoControl >= 10){
					DestroyImmediate(gameObject);
				}
				
			}
			
		}
		
		public void ejecutarCarpetBomb(){
			explosionCarpetBomb = true;
			explosion = Instantiate (efectoExplosionCarpetBomb, gameObject.transform.position, Quaternion.identity) as GameObject;
			
			// marcaSuelo is found in Start, so this must be called after Start has run.
			marcaSuelo.Stop();
			
			Destroy(explosion, 8f);
			Destroy(modelo3DCarpetBomb, 1.5f);
			
		}
		
		public bool getCarpetBombActivo(){
			return explosionCarpetBomb;
		}
		
		public void setModelo3DCarpetbomb(GameObject obj){
			modelo3DCarpetBomb = obj;
		}
	}

}
