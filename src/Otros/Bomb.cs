/*
 * A falling, spinning bomb plays its trail particles from creation and explodes on its first
 * trigger contact with anything not on its ignore list. When it explodes, it hides its mesh, swaps
 * the trail for explosion particles, damages enemies within 1.5 units and destroys itself one
 * second later. The pararBomba flag is shared by Update and OnTriggerEnter: once set, the bomb
 * stops moving and ignores further triggers. An enemy is damaged only if a line cast from the bomb
 * to just above the enemy's bounds reaches it unblocked.
 */
using UnityEngine;
using System;
using Assets.Code.Sonido;
using Assets.Code.Characters;
using Assets.Code.Enemigos;

namespace Assets.Code.Otros{
	public class Bomb : MonoBehaviour {
	
		private bool pararBomba;


		/// <summary>
		/// Runs before Start, so the trail plays as soon as the bomb exists.
		/// GetComponentsInChildren also includes this object, and only particle systems whose
		/// Identidad id is "estelaBomba" are started.
		/// </summary>
		void Awake(){
			Component[] particulas = gameObject.GetComponentsInChildren<ParticleSystem>();
			
			foreach(Component efecto in particulas){
				
				GameObject auxObj = efecto.gameObject;
				
				Identidad auxIde = auxObj.GetComponent<Identidad>();
				
				if(auxIde != null && auxIde.getId().Equals("estelaBomba")){
					ParticleSystem aux = (ParticleSystem)efecto;
					aux.Play();
				}
			}
		}



		// Use this for initialization
		void Start () {
			// Clears the flag so the bomb moves from its first frame; Awake does not touch it.
			pararBomba = false;
		}
		
		// Update is called once per frame
		void Update () {

			if(!pararBomba){
				// Translate and Rotate both work in local space, and the spin is around local up,
				// so the downward axis stays fixed. At 10 units per second, a 0.02 s frame drops
				// the bomb 0.2 units.
				transform.Translate (Vector3.up * Time.deltaTime * -10f);
			
				transform.Rotate (Vector3.up * 100 * Time.deltaTime);
			}
		
		}

		void OnTriggerEnter(Collider other){
		
			if(pararBomba){
				return;
			}

			// A collider with no Identidad skips every exclusion below and always detonates the
			// bomb.
			Identidad identidad = other.gameObject.GetComponent<Identidad>();
						
			if(identidad != null){
					
				// Each matching id returns without exploding, so the bomb passes through these
				// objects and trigger volumes.
				if(identidad.getId().Equals("Bomb1")){
					return;
				}
					
				if(identidad.getId().Equals("Queso")){
					return;	
				}

				if(identidad.getId().Equals("BombaGas")){
					return;
				}

				if(identidad.getId().Equals("campoHipnosisPlayer1")){
					return;
				}
				if(identidad.getId().Equals("campoHipnosisPlayer2")){
					return;
				}
				if(identidad.getId().Equals("campoHipnosisPlayer3")){
					return;
				}

				if(identidad.getId().Equals("campoHamelinPlayer2")){
					return;
				}
				if(identidad.getId().Equals("campoHamelinPlayer3")){
					return;
				}

				if(identidad.getId().Equals("Holograma")){
					return;
				}

				if(identidad.getId().Equals("ControlPuertaAutomatica")){
					return;
				}

				if(identidad.getId().Equals("TrampaRatones")){
					return;
				}

				if(identidad.getId().Equals("TrampaFuego")){
					return;
				}

				if(identidad.getId().Equals("TrampaGas")){
					return;
				}

				if(identidad.getId().Equals("TrampaPuas")){
					return;
				}

				if(identidad.getId().Equals("PlataformaFinal")){
					return;
				}

				if(identidad.getId().Equals("AreaDeteccionBoss")){
					return;
				}

				if(identidad.getId().Equals("Plataforma")){
					return;
				}

				if(identidad.getId().Equals("Tirolina")){
					return;
				}

				if(identidad.getId().Equals("ControlIslaTutorial")){
					return;
				}

				// Player tags are checked only inside the Identidad branch, so they exempt only
				// objects that carry an Identidad.
				if(other.gameObject.tag == "Player1" || other.gameObject.tag == "Player2" || other.gameObject.tag == "Player3"){
					return;
				}
			}
		 
			
			
			// Hiding the mesh instead of destroying keeps the object alive, so the child explosion
			// particles can play during the one-second delay.
			gameObject.GetComponent<MeshRenderer> ().enabled = false;


			Component[] particulas = gameObject.GetComponentsInChildren<ParticleSystem>();
			
			foreach(Component efecto in particulas){

				GameObject auxObj = efecto.gameObject;
				
				Identidad auxIde = auxObj.GetComponent<Identidad>();
				
				if(auxIde != null){
					if(auxIde.getId().Equals("estelaBomba")){
						ParticleSystem aux = (ParticleSystem)efecto;
						aux.Stop();
					}

					if(auxIde.getId().Equals("explosionBomba")){
						ParticleSystem aux = (ParticleSystem)efecto;
						aux.Play();
					}
				}
			}
	

			// Once set, OnTriggerEnter returns straight away during the one-second delay
			// before Destroy, so damage is dealt only once.
			pararBomba = true;
			// Damage is applied at the moment of contact, centred on where the bomb is now.
			ExplosionDamage(gameObject.transform.position, 1.5f);
			Destroy(gameObject, 1f);

		}
			
		void ExplosionDamage(Vector3 center, float radius) {
							
			// OverlapSphere returns every collider touching the 1.5-unit sphere; only those with
			// id "Enemigo" go on to the line-of-sight test.
			Collider[] hitColliders = Physics.OverlapSphere(center, radius);
		
			for (int i = 0; i < hitColliders.Length; i++) {

				if(hitColliders[i].gameObject.GetComponent<Identidad>() != null && 
				   hitColliders[i].gameObject.GetComponent<Identidad>().getId().Equals("Enemigo")){
		
					RaycastHit hit;
					Vector3 origen, final;
					
					origen = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 
					                     gameObject.transform.position.z);

					// The target point is the top corner of the enemy's bounds raised 1.5 units.
					// For example, a bounds max of (3,2,5) gives (3,3.5,5).
					final = new Vector3(hitColliders[i].bounds.max.x, hitColliders[i].bounds.max.y + 1.5f, 
				                                 hitColliders[i].bounds.max.z);

					
					// Damage only lands when nothing other than the target itself is in between.
					if(!Physics.Linecast(origen, final, out hit) || hit.collider == hitColliders[i]){
						// SendMessage calls recibeInteraccion on every script of that enemy
						// object; DontRequireReceiver means an enemy without that method is
						// skipped silently.
						hitColliders[i].SendMessage("recibeInteraccion", (int)tipoEnemyInteraction.Bomb, SendMessageOptions.DontRequireReceiver);
					}

				}

			}
			
		}

	}

}
