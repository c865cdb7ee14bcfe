/*
 * A projectile whose behaviour depends on the integer tipoBullet. Start sets the particles, mesh
 * visibility and sound for each type. Update moves types 1, 2, 4, 5 and 6 forward toward objetivo
 * until they overshoot it. OnTriggerEnter skips ignored objects and the shooter, damages
 * player-tagged targets, spawns a hit effect and removes the bullet. The shooter passes its own
 * object through propietarioBullet so the bullet never hits it. Type 6 is a missile: on impact it
 * hides itself, plays a sound and lingers, with trayectoriaMissileAcabada halting its movement.
 * Type 0 gets no movement in this class.
 */
using UnityEngine;
using System;
using Assets.Code.Sonido;
using Assets.Code.Characters;
using Assets.Code.Audio;
using Assets.Code.Enemigos;

namespace Assets.Code.Otros{
	public class Bullet : MonoBehaviour {

		/// <summary>
		/// Only 0, 1, 2, 4, 5 and 6 have branches; any other value falls through Start and Update
		/// without doing anything.
		/// </summary>
		public int tipoBullet;
		public GameObject efectHitBulletObj;
		public GameObject efectEstelaBullet;
		/// <summary>
		/// Point the bullet flies at; Update destroys the bullet as soon as a step takes it farther
		/// from this point.
		/// </summary>
		[HideInInspector]public Vector3 objetivo;

		private GameObject quienDisparaObj;
		/// <summary>
		/// Used only by type 6: cleared in Start and set on impact so Update stops moving and
		/// trailing the missile.
		/// </summary>
		private bool trayectoriaMissileAcabada;

		void Awake(){
			quienDisparaObj = null;
		}

		// Use this for initialization
		void Start () {
		
			// Type 1 plays its particles, hides the mesh and plays sound 0. Type 0 only stops the
			// particles.
			if(tipoBullet == 0){
				gameObject.GetComponentInChildren<ParticleSystem>().Stop();
			}
			else if(tipoBullet == 1){
				gameObject.GetComponentInChildren<ParticleSystem>().Play();
				gameObject.GetComponent<MeshRenderer> ().enabled = false;

				gameObject.GetComponent<AudioControllerBullet>().ejecutarSonido(0);
			}
			else if(tipoBullet == 2){

			}
			else if(tipoBullet == 4){ // bullet Spider
				
				gameObject.GetComponentInChildren<ParticleSystem>().Play();
				gameObject.GetComponent<MeshRenderer> ().enabled = false;
			}
			else if(tipoBullet == 5){ // bullet Cyclope
				gameObject.GetComponent<MeshRenderer> ().enabled = false;
			}
			else if(tipoBullet == 6){ // bullet Missile Cyclope
				trayectoriaMissileAcabada = false;
				gameObject.GetComponentInChildren<ParticleSystem>().Play();
				gameObject.GetComponent<MeshRenderer> ().enabled = true;
			}
		}
		
		// Update is called once per frame
		void Update () {
		
			if(tipoBullet == 1){
				// Overshoot test: the distance before the step is compared with the distance
				// after. For example, 0.4 units away at speed 30 with a 0.02 s frame, the 0.6 step
				// ends 0.2 units past the target, the distance grows, and the bullet is destroyed.
				// This relies on the bullet facing objetivo, because Translate moves along local
				// forward.
				float auxDist = Vector3.Distance(transform.position, objetivo);

				transform.Translate (Vector3.forward*30*Time.deltaTime);

				if(auxDist < Vector3.Distance(transform.position, objetivo))
					Destroy(gameObject);
		
			}
			else if(tipoBullet == 2){
				float auxDist = Vector3.Distance(transform.position, objetivo);

				transform.Translate (Vector3.forward*80*Time.deltaTime);

				if(auxDist < Vector3.Distance(transform.position, objetivo))
					Destroy(gameObject);
			}
			else if(tipoBullet == 4){ // bullet Spider

				float auxDist = Vector3.Distance(transform.position, objetivo);

				transform.Translate (Vector3.forward*70*Time.deltaTime);
			  
				if(auxDist < Vector3.Distance(transform.position, objetivo))
					Destroy(gameObject);
			}
			else if(tipoBullet == 5){ // bullet Cyclope

				// Each frame leaves a trail copy at the current position, and each copy lasts 0.5
				// s.
				GameObject auxObj = Instantiate(efectEstelaBullet, gameObject.transform.position, Quaternion.identity) as GameObject;
				Destroy(auxObj, 0.5f);

				float auxDist = Vector3.Distance(transform.position, objetivo);
				
				transform.Translate (Vector3.forward*40*Time.deltaTime);
				
				if(auxDist < Vector3.Distance(transform.position, objetivo))
					Destroy(gameObject);
			}
			else if(tipoBullet == 6){ // bullet Missile Cyclope

				if(!trayectoriaMissileAcabada){

					float auxDist = Vector3.Distance(transform.position, objetivo);

					// Spins at 600 degrees per second around its forward axis. The two trail
					// copies, offset by 0.75 of the y scale along up on each side, trace a twin
					// spiral: with localScale.y of 2, each sits 1.5 units off centre.
					transform.Rotate(Vector3.forward*Time.deltaTime*600);

					GameObject auxObj = Instantiate(efectEstelaBullet, gameObject.transform.position + 
					                                                   gameObject.transform.up*
					                                                   gameObject.transform.localScale.y*0.75f, Quaternion.identity) as GameObject;

					Destroy(auxObj, 0.5f);


					auxObj = Instantiate(efectEstelaBullet, gameObject.transform.position + 
					                                                   gameObject.transform.up*
					                                                   -gameObject.transform.localScale.y*0.75f, Quaternion.identity) as GameObject;
					
					Destroy(auxObj, 0.5f);

					transform.Translate (Vector3.forward*20*Time.deltaTime);

					if(auxDist < Vector3.Distance(transform.position, objetivo))
						Destroy(gameObject);
				}
			}

		}


		void OnTriggerEnter(Collider other){
						
			// Without an Identidad, every exclusion below is skipped, including the owner check.
			Identidad identidad = other.gameObject.GetComponent<Identidad>();

			
			if(identidad != null){
				
				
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
				
				// Spider bullets also pass through Canyon, anything with a player id and any enemy
				// already burning. The last check reads StateEnemy from the struck collider.
				if(tipoBullet == 4){
					
					if(identidad.getId().Equals("Canyon")){
						return;
					}
					
					if(identidad.getId().Equals("Player1") || identidad.getId().Equals("Player2") || identidad.getId().Equals("Player3") || identidad.getId().Equals("Player3Head")){
						return;
					}
					
					if(identidad.getId().Equals("Enemigo") && other.GetComponent<StateEnemy>().isBurning()){
						return;
					}
				}
				
				
				// Reads the owner through the Bullet component on this object, so the shooter is
				// never hit by its own bullet.
				if(gameObject.GetComponent<Bullet>().getPropietarioBullet() != null &&
				   gameObject.GetComponent<Bullet>().getPropietarioBullet().Equals(other.gameObject)){
					return;
				}	
			}
			
						
			// Player damage: 10 for types 0, 1 and 5, 2 for type 2. Types 4 and 6 deal none here
			// but still play the Damage clip and stop the player's agent.
			if(other.gameObject.tag == "Player1" || other.gameObject.tag == "Player2" || other.gameObject.tag == "Player3"){
				
				if(tipoBullet == 0){
					other.gameObject.GetComponent<StatePlayer>().quitarEnergia(10);

				}
				else if(tipoBullet == 1){
					other.gameObject.GetComponent<StatePlayer>().quitarEnergia(10);
				}
				else if(tipoBullet == 2){
					other.gameObject.GetComponent<StatePlayer>().quitarEnergia(2);
				}
				else if(tipoBullet == 5){
					other.gameObject.GetComponent<StatePlayer>().quitarEnergia(10);
				}

				other.gameObject.GetComponent<AnimationController>().setClipAnimacion("Damage");

				if(other.gameObject.GetComponent<NavMeshAgent>().enabled){
					other.gameObject.GetComponent<NavMeshAgent>().Stop();
				}
			}
		
			
			
			// Type 0 puts the effect on the struck object, facing its way. Other types place it at
			// the bullet facing backwards, and the later 1.5-unit forward shift pushes it back
			// along the path. The effect lives for 1 s.
			GameObject auxObj = Instantiate(efectHitBulletObj) as GameObject;

			if(tipoBullet == 0){
				auxObj.transform.position = other.transform.position;
				auxObj.transform.forward = other.transform.forward;
			}
			else if(tipoBullet == 1){
				auxObj.transform.position = transform.position;
				auxObj.transform.forward = transform.forward * -1f;
			}
			else if(tipoBullet == 2){
				auxObj.transform.position = transform.position;
				auxObj.transform.forward = transform.forward * -1f;
			}
			else if(tipoBullet == 4){
				auxObj.transform.position = transform.position;
				auxObj.transform.forward = transform.forward * -1f;
			}
			else if(tipoBullet == 5){
				auxObj.transform.position = transform.position;
				auxObj.transform.forward = transform.forward * -1f;
			}
			else if(tipoBullet == 6){
				auxObj.transform.position = transform.position;
				auxObj.transform.forward = transform.forward * -1f;
			}

			auxObj.transform.Translate(Vector3.forward*1.5f);

			Destroy(auxObj, 1);



			if(tipoBullet != 6){
				Destroy(gameObject);
			}
			else{
				// The missile survives 1.5 s so its impact sound can play. Disabling the collider
				// prevents repeat hits, and the flag freezes Update.
				gameObject.GetComponent<CapsuleCollider>().enabled = false;
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				gameObject.GetComponentInChildren<ParticleSystem>().Stop();

				gameObject.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 500f);
				gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);

				trayectoriaMissileAcabada = true;
				Destroy(gameObject, 1.5f);
			}


		}
	
		/// <summary>
		/// Instantiate runs Awake immediately, so calling this right after spawning keeps the owner
		/// instead of it being reset to null.
		/// </summary>
		public void propietarioBullet(GameObject p){			
			quienDisparaObj = p;
		}		
		
		public GameObject getPropietarioBullet(){
			return quienDisparaObj;
		}	
	
	}

}
