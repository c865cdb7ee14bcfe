/*
 * Moves an enemy hit by spikes along a parabolic arc and then ends it. The setters must supply the
 * agent, start object, spike position and spike forward before the first Act. That first Act picks
 * the landing point and launch speed, and later Act calls advance the arc one step each. Reason
 * watches the horizontal progress and, once it passes the landing distance, drains energy, plays
 * the landing effect and requests NoHealth.
 */
using UnityEngine;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA
{
	public class ImpactPuasState: FSMState
	{
		private bool primeraVez;
		/// <summary>
		/// Counts movement steps since the last trail effect; Act spawns a trail once it exceeds 1,
		/// so one appears every third step.
		/// </summary>
		private int contPosicionesTrayectoria;
		private bool caeEnAgua;
		private bool caeEnSubFloor;
		
		private float Vo; // Velocidad inicial peso
		private Vector3 posInic;
		private Vector3 posFinal;
		private GameObject posPlayer;
		
		private Vector3 origenKnockBack;

		private Vector3 forwardPuas;
		private Vector3 posicionPuas;
		
		// Controlmos la velocidad de cambio de posición para hacerlo mas lento
		private float controlVelocidadVuelo;
		
		private float velocidadMovimiento;
		
		//Calcular tiempo
		float t = 0f;
		//Calcular posición
		float x = 0f;
		float y = 0f;
		float z = 0f;
		
		//Calcular Angulo
		float anguloRad = 0f;
		
		private float alturaInicial;//Coordenada y 
		private float distancia; //Coordenada x
		private Vector3 vectorForwardInicio;
		private Vector3 vectorUpInicio;
		private Quaternion quaterionInic;
		/*Gameobjects de efectos*/
		private GameObject efectoFinalKnockBack;
		private GameObject efectoEstelaKnockBack;
		private GameObject efectoGrietaKnockBack;
		private GameObject efectoSplashWater;
		
		#region constructores

		public ImpactPuasState (Transform [] wp,GameObject npc){
			waypoints = wp;
			stateID = FSMStateID.PuasImpacting;

			primeraVez = true;
			controlVelocidadVuelo = 0f;
			Vo =0f;
			t = 0f;
			x = 0f;
			y = 0f;
			z = 0f;
			alturaInicial = 0f;//Coordenada y 
			distancia = 0f; //Coordenada x
			velocidadMovimiento = 0.04f;
			anguloRad = 0f;
			caeEnAgua = false;
			
			// Child objects with these Identidad ids serve as templates that Reason and Act clone
			// with Instantiate; with no matching child the field stays null.
			Identidad[] identidades= npc.GetComponentsInChildren<Identidad>();
			for (int i=0; i<identidades.Length; i++){
				if (identidades[i].getId().Equals("EfectoFinalKnockBack"))
					efectoFinalKnockBack= identidades[i].gameObject;
				if (identidades[i].getId().Equals("EfectoEstelaKnockBack"))
					efectoEstelaKnockBack= identidades[i].gameObject;
			}
			efectoGrietaKnockBack= npc.GetComponent<EfectosEnemy>().efectoGrieta;
			efectoSplashWater = npc.GetComponent<EfectosEnemy>().efectoSplashWater;
			

		}
		#endregion
		public override Transform Reason (Transform player, Transform npc, Transform[] tplayers)
		{
			// x holds the horizontal distance travelled, recomputed at the end of each Act step,
			// so this fires once the arc has passed the landing point in the XZ plane.
			if (x > distancia) {
				npc.GetComponent<StateEnemy> ().quitarEnergia (100f);
				// caso del enemigo caiendo al suelo impactado
				if (!caeEnAgua) {
					GameObject explosion = GameObject.Instantiate (efectoFinalKnockBack) as GameObject;
					
					explosion.transform.position = npc.collider.bounds.center;
					explosion.GetComponent<ParticleSystem> ().Play ();
					
					GameObject.Destroy (explosion, 3f);
					
				}
				// Caso contrario cae al agua
				else {
					GameObject splashWater = GameObject.Instantiate(efectoSplashWater) as GameObject;
					
					splashWater.transform.position = new Vector3(posFinal.x, posFinal.y+0.01f, posFinal.z);
					GameObject.Destroy (splashWater, 1f);
					
				}
				
				
				
				npc.GetComponent<NPCController> ().SetTransition (Transition.NoHealth);

				// Resetting primeraVez makes a later Act in this state recompute the trajectory
				// from scratch.
				primeraVez = true;
			}

			return player;
		}
			
		public override void Act (Transform player, Transform npc)
		{
			
			if (primeraVez) {
				inicializarParametros(npc);
				primeraVez=false;
				
			} else {
				
				if (!npc.GetComponent<AnimationEnemigosController> ().animacionEjecutandose ("DieMedium")) {
					npc.GetComponent<AnimationEnemigosController> ().setClipAnimacion ("DieMedium");
				}
				
				
				
				// Controlmos la velocidad de cambio de posición para hacerlo mas lento
				controlVelocidadVuelo += Time.deltaTime;
				// Elapsed time accumulates until it reaches 0.01 s, and resetting to zero drops
				// any excess, so at most one step runs per Act call.
				if (controlVelocidadVuelo < 0.01f) {
					return;
				} else {
					controlVelocidadVuelo = 0f;
					
					
					// Splits the horizontal distance x along the start-to-landing direction: with
					// posFinal minus posInic equal to (1.2,0,1.6), distancia is 2, and x=1 gives
					// z=0.8 and x=0.6. Z must come first because x is overwritten on the next
					// line.
					z = x * (posFinal.z - posInic.z) / distancia;
					x = x * (posFinal.x - posInic.x) / distancia;
					
					Vector3 mov = new Vector3 (x, y, z);
					
					// Subtracting the current position and adding the start XZ makes the += below
					// place the NPC at (posInic.x + x, y, posInic.z + z); y is already absolute.
					mov -= npc.position;
					mov.x = mov.x + posInic.x;
					mov.z = mov.z + posInic.z;
					
					npc.position += mov;
					
					if (contPosicionesTrayectoria > 1) {
						GameObject estela = GameObject.Instantiate (efectoEstelaKnockBack) as GameObject;
						estela.transform.position = npc.position;
						estela.GetComponent<ParticleSystem> ().Play ();
						
						GameObject.Destroy (estela, 0.5f);
						contPosicionesTrayectoria = 0;
					} else {
						contPosicionesTrayectoria ++;
					}
					
					t += velocidadMovimiento;
					
					// Projectile equations with half of 9.8 as gravity: x is the horizontal
					// distance along the arc and y the absolute height at time t.
					x = Vo * Mathf.Cos (anguloRad) * t;
					y = alturaInicial + (Vo * Mathf.Sin (anguloRad) * t - 4.9f * Mathf.Pow (t, 2));
					
				}
				
				
				
			}
		}
		
		
		public void setNavMeshAgent(NavMeshAgent nv){
			this.navEnemigo= nv;
		}
		
		public void setPosInicial(GameObject pos){
			this.posInic= pos.transform.position;
			posPlayer = pos;
		}

		
		public void setForwardPuas(Vector3 forw){
			this.forwardPuas= new Vector3(forw.x, 0f, forw.z);
		}
		
		public void setPosicionPuas(Vector3 pos){
			this.posicionPuas= pos;
		}


		
		private void inicializarParametros(Transform npc){
			navEnemigo.enabled= false;//Desactivo el agente NavMesh para que no calcule trayectorias
			contPosicionesTrayectoria = 0;
			// The landing target lies 1.6 units ahead of the spikes along their flattened forward,
			// then is snapped to the nearest NavMesh point in any area when one is found.
			posFinal= posicionPuas + forwardPuas*1.6f;

			NavMeshHit hit;
			if(NavMesh.SamplePosition(posFinal, out hit, Mathf.Infinity, -1))
				posFinal= hit.position;

			npc.forward= posInic- posFinal;
			anguloRad= 80f * Mathf.Deg2Rad;

			Vo = TiroParabolico.calcularVelocidadInicial (posInic, posFinal, anguloRad);
			distancia = Vector2.Distance (new Vector2 (posInic.x, posInic.z), new Vector2 (posFinal.x, posFinal.z));
			alturaInicial = posInic.y;//Coordenada "Y"
			
			t = velocidadMovimiento;
			
			x = Vo * Mathf.Cos (anguloRad) * t;
			y = alturaInicial + (Vo * Mathf.Sin (anguloRad) * t - 4.9f * Mathf.Pow (t, 2));
			
			controlVelocidadVuelo = 0f;
			
		}
		
	
	}
	
}
