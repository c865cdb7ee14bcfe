/*
 * Plays one shooting sequence: whichever of Reason or Act runs first on entry starts the Shoot
 * clip, turns the enemy toward the player and stops its agent. Act fires a single bullet during a
 * narrow window of the animation. Once the clip stops playing, Reason requests SawPlayer, resumes
 * the agent and clears the flags for the next shot. setBullet, setOrigenDisparo and
 * setNavMeshAgent must be called before use.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA
{
	public class ShootState : FSMState 
	{
		private bool primeraVez;

		private int tipoBullet;
		private GameObject Bullet;
		private GameObject origenDisparo;
		private bool yaHaDisparado;
		
		public ShootState(Transform[]wp) 
		{
				waypoints = wp;
				stateID = FSMStateID.Shooting;
				primeraVez = true;
				yaHaDisparado = false;
		}
		
		public override Transform Reason(Transform player, Transform npc, Transform[] tplayers)
		{
				// The target's tag sets the seen-player id to 1, 2 or 3; any other tag leaves it
				// unchanged.
				if ((player.gameObject.collider.tag == "Player1" )) {
						npc.GetComponent <NPCController> ().setIdPlayerVisto (1);
				}
				if ((player.gameObject.collider.tag == "Player2" )) {
						npc.GetComponent <NPCController> ().setIdPlayerVisto (2);
				}
				if ((player.gameObject.collider.tag == "Player3" )) {
						npc.GetComponent <NPCController> ().setIdPlayerVisto (3);
				}

				if (primeraVez) 
				{
						npc.GetComponent <AnimationEnemigosController>().setClipAnimacion ("Shoot");
						npc.transform.forward = player.transform.position - npc.transform.position;
						navEnemigo.Stop();
						primeraVez = false;
				}	
				
				// The end of the Shoot clip is the only exit, and it resets primeraVez and
				// yaHaDisparado so re-entry plays the clip and fires again.
				if (!npc.GetComponent<AnimationEnemigosController>().animacionEjecutandose("Shoot"))
				{
						npc.GetComponent<NPCController>().SetTransition(Transition.SawPlayer);
						primeraVez = true;
						yaHaDisparado = false;
						navEnemigo.Resume();
				}
				return player;
		}
		
		public override void Act(Transform player, Transform npc)
		{

				if (primeraVez) 
				{
						npc.GetComponent <AnimationEnemigosController>().setClipAnimacion ("Shoot");
						npc.transform.forward = player.transform.position - npc.transform.position;
						navEnemigo.Stop();
						primeraVez = false;
				}	
				
				//disparamos cuando la aniamcion esta en el frame correcto
				if (npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("Shoot")>=0.34f && npc.GetComponent<AnimationEnemigosController>().getFrameAnimacion("Shoot")<=0.37f)
				{	
						disparar(tipoBullet, npc, player.gameObject.collider.bounds.center);
						npc.GetComponent <Assets.Code.Sonido.ControlSonido> ().configuracionSonido (1.0f, 20, 10);
						npc.GetComponent <Assets.Code.Sonido.ControlSonido> ().ejecutarAudio (0);
				}


		}

		public void setCampoVision (int angulo, int distancia){
				anguloVision = angulo;
				distanciaVision = distancia;
		}

		public void setNavMeshAgent(NavMeshAgent nv)
		{
				navEnemigo = nv;
		}

		public void setBullet(GameObject b, int t){
				Bullet = b;
				tipoBullet = t;
		}

		public void setOrigenDisparo(GameObject o){
				origenDisparo = o;
		}

		/// <summary>
		/// Spawns a dust effect at the muzzle pointing along the shot and destroyed after 2
		/// seconds, then a bullet owned by npc, whose body turns toward the target on the
		/// horizontal plane only. Because transform.forward is a unit vector, objetivo lies 8 units
		/// past the target along the shot; a target 5 units from the muzzle gives an aim point 13
		/// units away.
		/// </summary>
		private void disparar(int tipo, Transform npc, Vector3 destino){
			if (yaHaDisparado) { 
				return;
			}
			Vector3 to = (destino - origenDisparo.transform.position);
			GameObject efectoPolvo = Object.Instantiate(npc.GetComponent<EfectosEnemy>().efectoPolvoDisparo) as GameObject;
			efectoPolvo.transform.up = to;
			efectoPolvo.transform.position = origenDisparo.transform.position;
			Object.Destroy (efectoPolvo, 2f);
			GameObject balaObj = Object.Instantiate (Bullet, origenDisparo.transform.position, Quaternion.identity) as GameObject;
			npc.forward = new Vector3 (destino.x, 0, destino.z) - new Vector3 (npc.position.x, 0, npc.position.z);
			balaObj.GetComponent <Bullet> ().propietarioBullet (npc.gameObject);
			balaObj.GetComponent<Bullet> ().tipoBullet = tipo;
			balaObj.transform.forward = destino-origenDisparo.transform.position;
			balaObj.GetComponent<Bullet> ().objetivo = destino + balaObj.transform.forward*8; //me aseguro de que la bala llega lejos
			yaHaDisparado = true;
		}
		
	}
}
