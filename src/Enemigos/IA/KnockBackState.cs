using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Sonido;

namespace Assets.Code.Enemigos.IA
{
	/// <summary>
	/// Blow knockback state: searches outward from the hit origin for a flat landing spot reachable
	/// by an unobstructed 75 degree arc, flies there tilted along the path, then plays landing
	/// effects and dies.
	/// </summary>
	public class KnockBackState: FSMState
	{

		private bool primeraVez;
		private bool caeEnAgua;
		private bool caeEnSubFloor;
		
		private float Vo; // Velocidad inicial peso
		private Vector3 posInic;
		private Vector3 posFinal;
		private GameObject objPlayer;

		private Vector3 origenKnockBack;

	
		// Controlmos la velocidad de cambio de posición para hacerlo mas lento
		private float controlVelocidadVuelo;
		
		private float velocidadMovimiento;
		
		//Calcular tiempo
		float t=0f;
		//Calcular posición
		float x=0f;
		float y=0f;
		float z=0f;
		
		//Calcular Angulo
		float anguloRad =0f;
		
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
		
		
		public KnockBackState (Transform [] wp,GameObject npc){
			waypoints = wp;
			stateID = FSMStateID.KnockBacking;

			primeraVez = true;
			controlVelocidadVuelo = 0f;
			Vo =0f;
			t=0f;
			x=0f;
			y=0f;
			z=0f;
			alturaInicial = 0f;//Coordenada y 
			distancia = 0f; //Coordenada x
			velocidadMovimiento = 0.035f;
			anguloRad = 0f;
			caeEnAgua = false;
			caeEnSubFloor = false;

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



		public override Transform Reason(Transform player, Transform npc, Transform [] tplayers)
		{

			// Landing: x holds horizontal distance travelled, so this fires once the arc passes
			// the target point.
			if (x > distancia) {
				npc.GetComponent<StateEnemy> ().quitarEnergia (100f);
				
				// casos en donde el enemigo cae a tierra firme
				if (!caeEnAgua) {
					
					// caso de que el enemigo cayera a la tierra normalmente
					if (!caeEnSubFloor) {
						// Sound index 1 is the ground impact and index 2 the water splash; both
						// are set up before they play.
						npc.gameObject.GetComponent<ControlSonido> ().configuracionSonido (1f, 10, 100f);
						npc.GetComponent<ControlSonido> ().ejecutarAudio (1);	
						
						GameObject efectoGrieta= GameObject.Instantiate(efectoGrietaKnockBack) as GameObject;
						efectoGrieta.transform.forward= -Vector3.up;
						efectoGrieta.transform.position = new Vector3(posFinal.x, posFinal.y+0.01f, posFinal.z);
						
						
						GameObject explosion = GameObject.Instantiate (efectoFinalKnockBack) as GameObject;
						
						explosion.transform.position = npc.collider.bounds.center;
						explosion.GetComponent<ParticleSystem> ().Play ();
						
						GameObject.Destroy (explosion, 3f);
					}
					
					
				}
					// caso contrario caerá al agua
				else {
					
					GameObject splashWater = GameObject.Instantiate(efectoSplashWater) as GameObject;
					
					splashWater.transform.position = new Vector3(posFinal.x, posFinal.y+0.01f, posFinal.z);
					GameObject.Destroy (splashWater, 1f);
					npc.gameObject.GetComponent<ControlSonido> ().configuracionSonido (1f, 30, 100f);
					npc.GetComponent<ControlSonido> ().ejecutarAudio (2);
					
				}
				
				// Restores the pre-flight rotation, undoing the per-step tilt, then flips the
				// enemy so it lies over on its back.
				npc.rotation= quaterionInic;
				
				npc.RotateAround(npc.position, npc.forward, 180f);
				npc.RotateAround(npc.position, npc.up, 180f);
				
				
				if (!caeEnAgua) {
					
					if (caeEnSubFloor) {
						// Landing on SubFloor hides the enemy instead of placing it.
						npc.gameObject.SetActive(false);
					}
					
					else {
						// Lifts the body by 0.6 of its collider height so it rests on the surface
						// rather than inside it.
						npc.position= posFinal+ Vector3.up* npc.collider.bounds.size.y*0.6f;
					}
					
				} else {
					// In water the body is sunk 1 unit below the surface.
					npc.position= posFinal+ Vector3.up*(-1f);
				}		
				
				
				
				npc.GetComponent<NPCController> ().SetTransition (Transition.NoHealth);
				
				primeraVez = true;
			}
			return player;
		}
		
			
		public override void Act (Transform player, Transform npc)
		{
			
			
			if (primeraVez) {
				// The NavMesh agent must be off, or it would keep pulling the enemy back onto its
				// path during the flight.
				navEnemigo.enabled= false;//Desactivo el agente NavMesh para que no calcule trayectorias

				inicializarParametrosTrayectoria(npc);
				vectorForwardInicio = npc.forward;
				vectorUpInicio= npc.up;
				
				quaterionInic= npc.transform.rotation;
				
				
				if (npc.GetComponent<EfectosEnemy> ().efectoSignoExclamacion.activeSelf)
					npc.GetComponent<EfectosEnemy> ().efectoSignoExclamacion.SetActive (false);
				
				primeraVez=false;
				
			} 
			else {
				
				// Controlmos la velocidad de cambio de posición para hacerlo mas lento
				controlVelocidadVuelo += Time.deltaTime;
				if (controlVelocidadVuelo < 0.01f) {
					return;
				}
				else {
					controlVelocidadVuelo = 0f;
					
					
					z = x * (posFinal.z - posInic.z) / distancia;
					x = x * (posFinal.x - posInic.x) / distancia;
					
					Vector3 mov = new Vector3 (x, y, z);
					
					// Tilts the body so its up axis points from its current position to the next
					// arc point, following the flight direction.
					npc.transform.up = mov + new Vector3 (posInic.x, posInic.y - alturaInicial, posInic.z) - npc.position;
					
					mov -= npc.position;
					mov.x = mov.x + posInic.x;
					mov.z = mov.z + posInic.z;
					
					npc.position += mov;
					
					
					
					
					// Unlike the spike state, a trail is spawned on every step.
					GameObject estela = GameObject.Instantiate (efectoEstelaKnockBack) as GameObject;
					estela.transform.position = npc.position;
					estela.GetComponent<ParticleSystem> ().Play ();
					
					GameObject.Destroy (estela, 0.5f);
					
					t += velocidadMovimiento;
					
					x = Vo * Mathf.Cos (anguloRad) * t;
					y = alturaInicial + (Vo * Mathf.Sin (anguloRad) * t - 4.9f * Mathf.Pow (t, 2));
					
				}
				
				
				
				
			}
		}
		
		
		/// <summary>
		/// Walks the target outward 0.1 units per try, starting 10 units past the hit origin along
		/// the origin-to-enemy direction, until the ground is flat and the arc is clear.
		/// </summary>
		private void inicializarParametrosTrayectoria(Transform enemigo){

			bool trayectoriaCorrecta= true;
			RaycastHit hit;
			int cont = 0;
			float incAlcance=10f;
			anguloRad = 75f * Mathf.Deg2Rad;
			Vector3 origenAux;
			
			
			do{

				cont++;
				incAlcance+=0.1f;
				// Keeps the point incAlcance from origenKnockBack along the push direction; adding
				// posInic back below makes it absolute. With the origin 2 units behind the enemy
				// and incAlcance 10.1, the target lands 8.1 units in front.
				posFinal=  Vector3.Normalize(posInic- origenKnockBack)*incAlcance - (posInic - origenKnockBack);
				posFinal+= posInic;
				
				// aumento en 6f la "y" inicial para hacer el raycasting mas alla de una cara de un objeto
				origenAux= new Vector3(posFinal.x, posFinal.y+6f, posFinal.z);
				trayectoriaCorrecta= false;
				
				
				// After 200 tries the trajectory check is skipped so the loop can end; the surface
				// check still has to pass.
				if (cont<=200) {
					
					
					// Casts down from 6 units above to land the target on the top face of whatever
					// is there.
					if (Physics.Raycast (origenAux, posFinal-origenAux, out hit, float.PositiveInfinity)) {
						posFinal= hit.point;
						
					
						float velocidadAux = TiroParabolico.calcularVelocidadInicial (posInic, posFinal, anguloRad);
						
						// si la velocidad calculada es correcta
						if (!float.IsNaN(velocidadAux)) {
							
							//comprobamos si colisiona con algo la trayectoria calculada
							trayectoriaCorrecta = trayectoriaParabolicaCorrecta(velocidadAux, anguloRad, posInic, posFinal);
							
							
						} 
						
					}
					
				} else {// si por algún motivo no se está calculando la trayectoria para no quedarnos en el bucle
					trayectoriaCorrecta= true;

					
				}
				
				
				
				//hasta que encontremos una superficie correcta y una trayectoria correcta del bullet
			} while (!superficieCorrecta(origenAux) || !trayectoriaCorrecta );		

			// Re-casts from the final sample point so posFinal sits on the surface even when the
			// loop ended through the 200-try cutoff.
			if (Physics.Raycast (origenAux, posFinal-origenAux, out hit, float.PositiveInfinity)) {
				posFinal= hit.point;
				
			}

			Vo = TiroParabolico.calcularVelocidadInicial (posInic, posFinal, anguloRad);
			distancia = Vector2.Distance (new Vector2 (posInic.x, posInic.z), new Vector2 (posFinal.x, posFinal.z));
			alturaInicial = posInic.y;//Coordenada "Y"
			
			t = velocidadMovimiento;
			
			x = Vo * Mathf.Cos (anguloRad) * t;
			y = alturaInicial + (Vo * Mathf.Sin (anguloRad) * t - 4.9f * Mathf.Pow (t, 2));
			
			controlVelocidadVuelo = 0f;
			
		}
		
		/// <summary>
		/// Samples the centre and four corners 0.5 units out in X and Z. Water is accepted at once.
		/// Otherwise the ground counts as flat only when the corner heights differ by no more than
		/// 0.1. Also sets caeEnAgua and caeEnSubFloor for the landing.
		/// </summary>
		private bool superficieCorrecta(Vector3 p){


			caeEnAgua = false;
			caeEnSubFloor = false;
			
			
			
			Vector3 cA1 = Vector3.zero;
			Vector3 cA2 = Vector3.zero;
			Vector3 cA3 = Vector3.zero;
			Vector3 cA4 = Vector3.zero;
			Vector3 cA5 = Vector3.zero;

			Vector3 pA1 = new Vector3 (p.x, p.y, p.z);
			Vector3 pA2 = new Vector3 (p.x + 0.5f, p.y, p.z + 0.5f);
			Vector3 pA3 = new Vector3 (p.x + 0.5f, p.y, p.z - 0.5f);
			Vector3 pA4 = new Vector3 (p.x - 0.5f, p.y, p.z + 0.5f);
			Vector3 pA5 = new Vector3 (p.x - 0.5f, p.y, p.z - 0.5f);

			Vector3 cB1 = new Vector3 (p.x, p.y - 1f, p.z);
			Vector3 cB2 = new Vector3 (p.x + 0.5f, p.y - 1f, p.z + 0.5f);
			Vector3 cB3 = new Vector3 (p.x + 0.5f, p.y - 1f, p.z - 0.5f);
			Vector3 cB4 = new Vector3 (p.x - 0.5f, p.y - 1f, p.z + 0.5f);
			Vector3 cB5 = new Vector3 (p.x - 0.5f, p.y - 1f, p.z - 0.5f);
			
			Vector3 dir = cB1 - pA1;
			RaycastHit hit;
			
			if (Physics.Raycast (pA1, dir, out hit, Mathf.Infinity)) {
				
				
				if (hit.collider.gameObject.layer == LayerMask.NameToLayer ("Water")) {
					caeEnAgua = true;
					return true;
				} else {
					if (hit.collider.gameObject.layer == LayerMask.NameToLayer ("SubFloor")) {
						caeEnSubFloor = true;
					}
				}
				
				cA1 = hit.point;
			}
			
			dir = cB2 - pA2;
			if (Physics.Raycast (pA2, dir, out hit, Mathf.Infinity)) {
				cA2 = hit.point;
			}
			
			dir = cB3 - pA3;
			if (Physics.Raycast (pA3, dir, out hit, Mathf.Infinity)) {
				cA3 = hit.point;
			}
			
			dir = cB4 - pA4;
			if (Physics.Raycast (pA4, dir, out hit, Mathf.Infinity)) {
				cA4 = hit.point;
			}
			
			dir = cB5 - pA5;
			if (Physics.Raycast (pA5, dir, out hit, Mathf.Infinity)) {
				cA5 = hit.point;
			}

			// A missed ray leaves its point at zero height, which usually fails this comparison.
			if (Mathf.Abs( cA1.y - cA2.y)>0.1f || 
			    Mathf.Abs( cA2.y - cA3.y)>0.1f ||
			    Mathf.Abs( cA2.y - cA4.y)>0.1f ||
			    Mathf.Abs( cA2.y - cA5.y)>0.1f ||
			    Mathf.Abs( cA3.y - cA4.y)>0.1f ||
			    Mathf.Abs( cA3.y - cA5.y)>0.1f ||
			    Mathf.Abs( cA4.y - cA5.y)>0.1f ) {
				return false;
			}
			else {
				return true;
			}
			
			
		}
		
		/// <summary>
		/// Simulates the arc in 0.1 s steps and rays between consecutive points; any hit other than
		/// objPlayer makes the path invalid.
		/// </summary>
		private bool trayectoriaParabolicaCorrecta(float VelocInic, float anguloRadianes, Vector3 posI, Vector3 posF){
			Vector3 posAnterior = posI; //Posición inicial
			Vector3 posActual = posI; //Posición Actual
			
			// Calcular tiempo
			float tiempo = 0.1f;
			
			//Calculamos la distancia sobre el plano XZ
			float distPlanoXZ = Vector2.Distance (new Vector2 (posI.x, posI.z), new Vector2 (posF.x, posF.z));
			float alturaInicial = posI.y;
			
			//calcular posición
			float x = VelocInic * Mathf.Cos (anguloRadianes) * tiempo;
			float y = alturaInicial + (VelocInic * Mathf.Sin (anguloRadianes) * tiempo - 4.9f * Mathf.Pow (tiempo, 2));
			float z = 0f;
			
			while (x <= distPlanoXZ ) {//Con que solo compruebe en el plano XZ vale, despues lo hago con la Y
				
				z = x*(posF.z - posI.z)/ distPlanoXZ;// calculo posición real en el eje Z
				x = x*(posF.x - posI.x)/ distPlanoXZ;// calculo posición real en el eje X
				posActual = new Vector3(x, y, z);
				// son las coordenadas en un espacio 0,0,0
				posActual -= posI;
				//cambiamos a las coordenadas del espacio de la escena
				posActual.x = posActual.x + posI.x;
				posActual.z = posActual.z + posI.z;
				
				// posActual now holds the real scene point on the arc.
				posActual +=  posI;
				
				// la segunda condición evita que el raycast se realice entre la posición inicial y el hald de la puerta
				// porque se quedaba atorado en el quad
				if (posActual != posAnterior) {
					RaycastHit hit;
				
					
					if (Physics.Raycast (posAnterior, posActual - posAnterior, out hit, (posActual - posAnterior).magnitude)) {
						
						if (!hit.collider.gameObject.Equals(this.objPlayer))
							return false;
						
					}
				}
				
				posAnterior = posActual;
				
				
				
				tiempo += 0.1f;
				
				
				x = VelocInic * Mathf.Cos(anguloRadianes) * tiempo;
				y = alturaInicial + (VelocInic * Mathf.Sin (anguloRadianes) * tiempo - 4.9f * Mathf.Pow (tiempo, 2));
				
			}

			return true;

		}


		public void setNavMeshAgent(NavMeshAgent nv){
			this.navEnemigo= nv;
		}

		public void setPosInicial(GameObject pos){
			// The arc starts at the collider centre of the given object; that object is also the
			// one hit the path check ignores.
			this.posInic= pos.collider.bounds.center;
			this.objPlayer= pos;
		}

		public void setPosOrigenIpacto(Vector3 pos){
			this.origenKnockBack= pos;
		}


		
		
	}
	
}
