/*
 * A healing field restores energy to each player-tagged collider staying inside it at 1.7 per
 * second, and drains its owner's field energy by 3 per second. After 10 seconds it stops its
 * particles and projector and destroys itself one second later. setPlayerPropietario must be
 * called before the first Update, which reads the owner.
 */
using UnityEngine;
using Assets.Code.Characters;

namespace Assets.Code.Otros{
	public class ControlCampoCurativo : MonoBehaviour {
	
		private GameObject player;
		private float healthRegenBySecond;
		private float lifespan;
		private float t;
		
		private bool campoActivo;
		
		// Use this for initialization
		void Awake () {
			healthRegenBySecond = 1.7f;	
			lifespan = 10f;
		}
		
		void Start(){
			t = 0f;	
			campoActivo = true;
		}
		
		// Update is called once per frame
		void Update () {
			
			t += Time.deltaTime;
			
			// campoActivo makes the shutdown run once, so Destroy is not requested every frame.
			if(campoActivo && t > lifespan){
				
				if(gameObject.GetComponentInChildren<ParticleSystem>() != null){
					gameObject.GetComponentInChildren<ParticleSystem>().Stop();
				}
				if(gameObject.GetComponentInChildren<Projector>() != null){
					gameObject.GetComponentInChildren<Projector>().enabled = false;
				}

				Destroy(gameObject, 1f);
				campoActivo = false;
			}
			else{
				player.GetComponent<StatePlayer>().decEnergiaCampoCurativo(Time.deltaTime * 3f);
			}
			
		}
		
		void OnTriggerStay(Collider other){		
			
			if(!campoActivo) return;
			
			if(other.gameObject.tag == "Player1" || other.gameObject.tag == "Player2" || other.gameObject.tag == "Player3"){
				// Healing scales with frame time: at 1.7 per second, a 0.02 s frame restores
				// 0.034.
				other.gameObject.GetComponent<StatePlayer>().restaurarEnergia(Time.deltaTime * healthRegenBySecond);
			}
			
		}
		
		public void setPlayerPropietario(GameObject p){
			player = p;
		}
	}

}
