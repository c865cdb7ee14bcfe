/*
 * Plays an enemy's death once and then removes the enemy. The first Act call picks the death
 * animation from formaDeMorir (set by tipoMuerte), turns off the collider and agent, and works out
 * causaMuerte from what lies under the enemy. Later calls stop the burn effect and, over water,
 * make the body drift around the hit object. After two seconds of an ordinary death they spawn the
 * spirit, the vanish effect and the gift item, then deactivate the enemy. Reason fires no
 * transition.
 */
using UnityEngine;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA {
	public class DeadState : FSMState
	{

		bool yaHaMuerto;
		GameObject objImpacto;
		bool espirituLiberado;
		float controlTiempoAparicionEspiritu;
		int formaDeMorir;
		int causaMuerte;
		GameObject efectoBurn;
		GameObject efectoLove;

		GameObject efectoEstelaWaterObj;

	
		public DeadState(GameObject npc)
		{
			
			stateID = FSMStateID.Dead;
			yaHaMuerto = false;
			formaDeMorir = 0;
			espirituLiberado=false;
			controlTiempoAparicionEspiritu = 0;
			// Finds the burn and love effects among the children by their Identidad id; with
			// duplicate ids the last match is kept.
			Identidad[] listaIden = npc.GetComponentsInChildren<Identidad> ();
			for(int i=0;i<listaIden.Length;i++){
								if (listaIden [i].getId ().Equals ("EfectoBurn")) {
										efectoBurn = listaIden [i].gameObject;
								}
								if (listaIden [i].getId ().Equals ("EfectoLove")) {
										efectoLove = listaIden [i].gameObject;
								}
						}
		}
		
		public override Transform Reason (Transform player, Transform npc,Transform[]  tplayers)
		{

				
		
		
			return player;
		}
					
		public override void Act (Transform player, Transform npc)
		{
			if (!yaHaMuerto) {
						((NPCController)npc.GetComponent ("NPCController")).setIdPlayerVisto(0);
						if (formaDeMorir == 0) {
								((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("Die");
						} else if (formaDeMorir == 1) {
								((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("DieFast");
						} else if (formaDeMorir == 2) {
								((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("Walk");
						} else if (formaDeMorir == 3) {
								((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("DieFast");
						}

						// The box collider is turned off before objectoDondeImpacta casts down
						// through the enemy, so the ray is not stopped by the enemy's own box.
						npc.GetComponent<BoxCollider>().enabled =false;
			
						if (efectoLove.GetComponent<ParticleSystem> ().isPlaying) {
								efectoLove.GetComponentInChildren<ParticleSystem> ().Stop ();
						}
						if (navEnemigo.enabled) {
								navEnemigo.Stop ();
								navEnemigo.enabled = false;
						}
			
						if (((EfectosEnemy)npc.GetComponent("EfectosEnemy")).efectoSignoExclamacion.activeSelf) {
							((EfectosEnemy)npc.GetComponent("EfectosEnemy")).efectoSignoExclamacion.SetActive(false);
						}

						objImpacto = objectoDondeImpacta (npc);
						// causaMuerte is 0 for forms 0 and 1, and for form 3 off water. It is 2
						// for form 2 or 3 over an object on the Water layer, and 1 for form 2
						// anywhere else.
						if (formaDeMorir == 0 || formaDeMorir == 1) {
								causaMuerte = 0;
						} else if (formaDeMorir == 2 && objImpacto.layer == LayerMask.NameToLayer ("Water")) {
								causaMuerte = 2;
						} else if (formaDeMorir == 2 && objImpacto.layer != LayerMask.NameToLayer ("Water")) {
								causaMuerte = 1;
						} else if (formaDeMorir == 3 && objImpacto.layer == LayerMask.NameToLayer ("Water")) {
								causaMuerte = 2;
						} else if (formaDeMorir == 3 && objImpacto.layer != LayerMask.NameToLayer ("Water")) {
								causaMuerte = 0;
						}
						yaHaMuerto = true;
				
				} else {
						// For form 0 the burn effect keeps running until getFrameAnimacion reports
						// 0.4 for Die or the clip has stopped; the other forms stop it at once.
						if (formaDeMorir == 0) {
								if (((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).getFrameAnimacion ("Die") >= 0.4f || 
										!((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).animacionEjecutandose ("Die")) {
										if (efectoBurn.GetComponent<ParticleSystem> ().isPlaying) {
												efectoBurn.GetComponent<ParticleSystem> ().Stop ();
										}
								}
						} else {
								if (efectoBurn.GetComponent<ParticleSystem> ().isPlaying) {
										efectoBurn.GetComponent<ParticleSystem> ().Stop ();
								}

						}
						// Over water, a short-lived trail is spawned every frame (each destroyed
						// after 0.5 s) while the upright body circles the hit object at 20 degrees
						// per second.
						if (causaMuerte == 2) {
								efectoEstelaWaterObj = Object.Instantiate (((EfectosEnemy)npc.GetComponent("EfectosEnemy")).efectoEstelaWater, npc.position + Vector3.up * 1.2f, Quaternion.identity)as GameObject;
								Object.Destroy (efectoEstelaWaterObj, 0.5f);
								npc.transform.up =Vector3.up;
								npc.RotateAround (objImpacto.transform.position, Vector3.up, Time.deltaTime * 20);
						}
						// Only causaMuerte 0 advances the timer, so the spirit and deactivation
						// below run only after more than two seconds of such a death.
						if (!espirituLiberado && causaMuerte == 0) {
								controlTiempoAparicionEspiritu += Time.deltaTime;
						}
						if (!espirituLiberado && controlTiempoAparicionEspiritu > 2) {
								bool inverso = false;
								// An upside-down body (up.y below 0) gets the spirit rotated 180
								// degrees about x and moved 0.5 forward instead of 0.5 back.
								if (npc.up.y < 0) {
										inverso = true;
								}
								if (causaMuerte != 1) {
										Quaternion quaternionRotation;
										if (inverso) {

												Vector3 rotation = new Vector3 (180 + npc.rotation.eulerAngles.x, npc.rotation.eulerAngles.y, npc.rotation.eulerAngles.z);
												quaternionRotation = Quaternion.Euler (rotation);	
										} else {
												quaternionRotation = npc.transform.rotation;
										}
										GameObject espirituObject = Object.Instantiate (((EfectosEnemy)npc.gameObject.GetComponent("EfectosEnemy")).espirituEnemigo, npc.position, quaternionRotation)as GameObject;
										if (inverso) {
												espirituObject.transform.Translate (Vector3.forward * 0.5f);
										} else {
												espirituObject.transform.Translate (Vector3.forward * -0.5f);
										}
										GameObject efectoDesEnemigoObj = Object.Instantiate (((EfectosEnemy)npc.gameObject.GetComponent("EfectosEnemy")).efectoDesaparicionEnemigo, npc.position, quaternionRotation) as GameObject;
										if (inverso) {
												efectoDesEnemigoObj.transform.Translate (Vector3.forward * 0.5f);
										} else {
												efectoDesEnemigoObj.transform.Translate (Vector3.forward * -0.5f);
										}
										Object.Destroy (efectoDesEnemigoObj, 2);
										instanciarRegalo (((EfectosEnemy)npc.gameObject.GetComponent("EfectosEnemy")).itemRegalo, npc);
										espirituLiberado = true;
								}
								((NPCController)npc.GetComponent ("NPCController")).enabled = false;	
								// Turning off the controller and the GameObject stops the code
								// that drives this state and hides the enemy.
								npc.gameObject.SetActive (false);
										
						}
			
				}
		}
		
		public void setNavMeshAgent(NavMeshAgent nv){
			navEnemigo = nv;
		}
		
		public void tipoMuerte(int t){
			formaDeMorir = t;
		}

		/// <summary>
		/// Casts from 2 units above the position straight down with no length limit, and returns
		/// the first object hit or null when nothing is below.
		/// </summary>
		private GameObject objectoDondeImpacta(Transform pos){
			GameObject objeto =null;
			Vector3 origen = new Vector3 (pos.position.x, pos.position.y + 2f, pos.position.z);
			Vector3 direccion = pos.position - origen;
			
			RaycastHit hit; 
			if (Physics.Raycast (origen, direccion, out hit)) {
				objeto =hit.collider.gameObject;
			}
			return objeto;
			
		}

		/// <summary>
		/// Drops the gift only if item is set and the ground under the enemy is not Water or
		/// SubFloor. It moves the enemy's own transform 0.5 back and onto the NavMesh within 10
		/// units, then spawns the item there.
		/// </summary>
		private void instanciarRegalo(GameObject item, Transform posicion){
			if (item != null) {
				Vector3 origen = new Vector3 (posicion.position.x, posicion.position.y + 0.1f, posicion.position.z);
				Vector3 direccion = posicion.position - origen;
			
				RaycastHit hit; 
				if (Physics.Raycast (origen, direccion, out hit)&&
				    hit.collider.gameObject.layer!= LayerMask.NameToLayer ("Water")&&
				    hit.collider.gameObject.layer != LayerMask.NameToLayer ("SubFloor")) {
						
						posicion.Translate(Vector3.forward*-0.5f);
						
						NavMeshHit navHit;
						if(NavMesh.SamplePosition(posicion.position, out navHit, 10, -1)){
							posicion.position =navHit.position;
						}
						
						Object.Instantiate (item, posicion.position, Quaternion.identity);
				}
			} 
		}

	}
}
