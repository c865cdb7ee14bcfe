/*
 * Runs a destructible crystal. A hit by a Missile, Cristal, Mazo or Bullet object plays the
 * explosion, widens the trigger sphere, and after 0.3 s disables the collider. The crystal can
 * later restore itself. getEnReposo reports whether it is intact and can be hit again.
 */
using Assets.Code.Sonido;
using UnityEngine;
using System;

namespace Assets.Code.Otros{
	public class ControlCristal : MonoBehaviour {
		public float tiempoRegeneracion;
		
		public GameObject efectExplosionCristal;
		public GameObject efectRegenerarCristal;
		
		private float controlTiempo;
		private bool accionExplotar;
		private bool accionRegenerar;
		private bool enResposo;
		
		public ControlCristal(){}
		
		void Start () {
			controlTiempo=0f;
			accionExplotar=false;
			accionRegenerar=false;
			enResposo=true;
		}
		
		void Update () {
			
			
			if (accionExplotar){
				//Efecto de explosion
				this.gameObject.transform.Rotate(Vector3.up * 0.00001f);
				controlTiempo+=Time.deltaTime;
				// For 0.3 s after a hit the sphere keeps radius 4. It then shrinks back to 0.5 and
				// the collider turns off, so the broken crystal takes no further hits.
				if (controlTiempo>0.3f){
					this.gameObject.GetComponent<SphereCollider>().radius=0.5f;
					(this.gameObject.GetComponent<SphereCollider>()).enabled=false;
					accionExplotar=false;
					// A negative tiempoRegeneracion keeps the crystal broken for good. Any other
					// value only enables regeneration, which waits for the Explosion animation to
					// end rather than for a duration.
					if (tiempoRegeneracion>=0){
						accionRegenerar=true;
						controlTiempo=0f;
					}
				}
			}
			
			if (accionRegenerar){
				controlTiempo+=Time.deltaTime;
				if (!this.gameObject.GetComponent<Animation>().IsPlaying("Explosion")){
					
					this.gameObject.GetComponent<SphereCollider>().radius=0.5f;
					(this.gameObject.GetComponent<SphereCollider>()).enabled=true;
					accionRegenerar=false;
					enResposo=true;
					
					GameObject efectoRegenerar =Instantiate(efectRegenerarCristal) as GameObject;
					efectoRegenerar.transform.position =
						this.gameObject.transform.position;
					Destroy(efectoRegenerar,3f);
					
				}
			}
			
			
		}//Fin update
		
		
		
		void OnTriggerEnter(Collider other){
			
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if (id!=null){
				// Objects with other ids, or without an Identidad, have no effect.
				if (id.getId().Equals("Missile") || id.getId().Equals("Cristal")
					||id.getId().Equals("Mazo") || id.getId().Equals("Bullet")){
					
					
					this.gameObject.GetComponent<Animation>().Play("Explosion");
					
					this.gameObject.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f,100f,500f);
					this.gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);
					
					//Amplio el radio del SphereCollider a 4
					this.gameObject.GetComponent<SphereCollider>().radius=4;
					controlTiempo=0f;
					accionExplotar=true;
					enResposo=false;
					
					
					
					GameObject efectoExplosion =Instantiate(efectExplosionCristal) as GameObject;
					efectoExplosion.transform.position =
						this.gameObject.transform.position;
					Destroy(efectoExplosion,3f);
					
				}
			}
			
			
			
		}//Fin ontrigger
		
		//SETTERS GETTERS
		public bool getEnReposo(){ return enResposo; }
		
		
		
	}//Fin Clase

}
