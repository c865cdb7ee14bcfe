/*
 * Flies an enemy along a ballistic arc after a missile hit, then lays it down with 100 energy
 * removed. setPosInicial, setForwardMissile and setNavMeshAgent must be called before the first
 * Act. That first Act disables the agent, picks a landing point and launch speed in
 * inicializarParametrosTrayectoria, and saves the starting rotation. Later Acts move the enemy one
 * arc step at a time. Reason ends the flight once the arc's horizontal distance passes the landing
 * distance. It then plays the ground or water effect, poses the body and requests NoHealth.
 */
using UnityEngine;
using Assets.Code.Sonido;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA{
	public class ImpactMissileState : FSMState
    {
		private bool primeraVez;
		private bool caeEnAgua;
		private bool caeEnSubFloor;
		/// <summary>
		/// Launch speed returned by TiroParabolico for posInic, posFinal and anguloRad.
		/// </summary>
		private float Vo;
		private Vector3 posInic;
		private Vector3 posFinal;
		private GameObject posPlayer;
		private Vector3 origenKnockBack;
		private Vector3 forwardMissile;
		
		/// <summary>
		/// Accumulates frame time, so Act advances at most one step per call and only after 0.01 s
		/// has built up.
		/// </summary>
		private float controlVelocidadVuelo;
		private float velocidadMovimiento;
		
		/// <summary>
		/// Between calls, t is flight time, x the horizontal distance along the arc and y the
		/// absolute height, both for the next point. z is only scratch space for the projection in
		/// Act.
		/// </summary>
		private float t;
		private float x;
		private float y;
		private float z;
		private float anguloRad;
		private float alturaInicial;
		/// <summary>
		/// Horizontal x/z distance from posInic to posFinal; Reason ends the flight when x exceeds
		/// it.
		/// </summary>
		private float distancia;
		
		private Vector3 vectorForwardInicio;
		private Vector3 vectorUpInicio;
		private Quaternion quaterionInic;
		
		private GameObject efectoFinalKnockBack;
		private GameObject efectoEstelaKnockBack;
		private GameObject efectoGrietaKnockBack;
		private GameObject efectoSplashWater;

        public ImpactMissileState(Transform[] wp, GameObject npc)
        {
            waypoints = wp;
            stateID = FSMStateID.MissileImpacting;

			primeraVez = true;
			controlVelocidadVuelo = 0.0f;
			Vo = 0.0f;
			t = 0.0f;
			x = 0.0f;
			y = 0.0f;
			z = 0.0f;
			alturaInicial = 0.0f;
			distancia = 0.0f;
			
			velocidadMovimiento = 0.04f;
			anguloRad = 0.0f;
			
			caeEnAgua = false;
			
			Identidad[] listIdentidades;
			listIdentidades = npc.GetComponentsInChildren<Identidad>();
			
			// The last child with a matching id wins; an id with no match leaves its effect null.
			for(int i = 0; i < listIdentidades.Length; i++){
				if(listIdentidades[i].getId().Equals("EfectoFinalKnockBack")){
					efectoFinalKnockBack = listIdentidades[i].gameObject;
				}
				if(listIdentidades[i].getId().Equals("EfectoEstelaKnockBack")){
					efectoEstelaKnockBack = listIdentidades[i].gameObject;
				}
			}
			
			efectoGrietaKnockBack = npc.GetComponent<EfectosEnemy>().efectoGrieta;
			efectoSplashWater = npc.GetComponent<EfectosEnemy>().efectoSplashWater;
        }

		
		public override Transform Reason(Transform player, Transform npc,Transform[] tplayers){
			// Example: distancia 6 with Vo·cos(angle) 5 gives x = 5·t, so the flight ends once t
			// passes 1.2, after about 30 steps of 0.04.
			if(x > distancia){
				npc.GetComponent<StateEnemy>().quitarEnergia(100.0f);
				if(!caeEnAgua){
					npc.gameObject.GetComponent<ControlSonido>().configuracionSonido(1.0f,10,100);
					npc.gameObject.GetComponent<ControlSonido>().ejecutarAudio(1);
					
					GameObject efectKnockBack = GameObject.Instantiate(efectoFinalKnockBack) as GameObject;
					efectKnockBack.transform.position = npc.collider.bounds.center;
					efectKnockBack.GetComponent<ParticleSystem>().Play();
					GameObject.Destroy(efectKnockBack,3.0f);
				}else{
					GameObject efectSplash = GameObject.Instantiate(efectoSplashWater) as GameObject;
					efectSplash.transform.position = new Vector3(posFinal.x,posFinal.y+0.01f,posFinal.z);
					GameObject.Destroy(efectSplash,1.0f);
					npc.gameObject.GetComponent<ControlSonido>().configuracionSonido(1.0f,30,100);
					npc.GetComponent<ControlSonido>().ejecutarAudio(2);
				}
				
				// The pose starts from the rotation saved at launch. If that facing points along
				// the flight, the enemy faces the flight, is flipped 180° about its right axis and
				// is shifted 0.1 along its local down. Otherwise it faces back along the flight.
				npc.rotation = quaterionInic;
				float prodVec = Vector3.Dot(npc.transform.forward,forwardMissile);
				if(prodVec > 0.0f){
					npc.forward = forwardMissile;
					npc.RotateAround(npc.position, npc.right, 180.0f);
					npc.transform.Translate(Vector3.up*(-0.1f));
				}else{
					npc.forward = -1.0f*forwardMissile;
				}
				
				if(caeEnAgua){
					// In water the body is set 1 unit below the landing point.
					npc.position = posFinal + Vector3.up*(-1.0f); 
				}
				
				npc.GetComponent<NPCController>().SetTransition(Transition.NoHealth);
				
				// Rearms the launch setup for the next time this state is entered.
				primeraVez = true;
			}
			
			return player;
		}
	
        public override void Act(Transform player, Transform npc)
        {
			if(primeraVez){
				// The agent stays off for the whole flight; the position is set directly instead.
				navEnemigo.enabled = false;
				
				inicializarParametrosTrayectoria();
				
				vectorForwardInicio = npc.forward;
				vectorUpInicio = npc.up;
				quaterionInic = npc.transform.rotation;
				
				primeraVez = false;
			}else{
				controlVelocidadVuelo += Time.deltaTime;
				if(controlVelocidadVuelo < 0.01f)
					return;
				controlVelocidadVuelo = 0.0f;
				
				// Projects the horizontal distance x onto x/z offsets toward posFinal. z is
				// computed first because x is overwritten next.
				z = x*(posFinal.z-posInic.z)/distancia;
				x = x*(posFinal.x-posInic.x)/distancia;
				Vector3 movim = new Vector3(x,y,z);
				
				// Since alturaInicial equals posInic.y, the sum is the next arc point, so up
				// points from the current position toward it and tilts the body along its motion.
				npc.transform.up = movim + new Vector3(posInic.x,posInic.y-alturaInicial,posInic.z) - npc.position;
				
				// Traslado el enemigo
				movim -= npc.position;
				movim.x += posInic.x;
				movim.z += posInic.z;
				npc.position += movim;
				
				GameObject instEfectEstela = GameObject.Instantiate(efectoEstelaKnockBack) as GameObject;
				instEfectEstela.transform.position = npc.position;
				instEfectEstela.GetComponent<ParticleSystem>().Play();
				GameObject.Destroy(instEfectEstela,0.5f);
				
				
				//Calcular nuevo punto
				t += velocidadMovimiento;
				// Projectile motion with g = 9.8: y = h0 + Vo·sin(angle)·t − 4.9·t².
				x = Vo*Mathf.Cos(anguloRad)*t;
				y = alturaInicial + (Vo*Mathf.Sin(anguloRad)*t - (9.8f/2)*(Mathf.Pow(t,2)));
	
			}
        }
		
		
		
		/// <summary>
		/// If nothing lies within 5 units ahead, candidates are tried from 5.0 units out in steps
		/// of 0.1. Each is dropped onto the ground and kept only if the spot is level or water, Vo
		/// is a number and the arc is clear. A blocked line or an exhausted search gives a flat 0°
		/// shot. Finally it fixes Vo, distancia and the first arc point at t = 0.04.
		/// </summary>
		private void inicializarParametrosTrayectoria(){
			bool superficieCorrect;
			bool ultimoIntentoCorrect = false;
			int numItera = 0;
			bool hayColisionLinea = false;
			
			RaycastHit hit;
			
			float distanciaMax = 5.0f;
			float distActual = 0.0f;
			float angulo = 10.0f;
			anguloRad = angulo*Mathf.Deg2Rad;
			
			if(Physics.Raycast(posInic,forwardMissile,out hit,distanciaMax)){
				hayColisionLinea = true;
			}else{
				distActual = distanciaMax -0.1f;
			}
			
			if(!hayColisionLinea){
				do{
					numItera++;
					// From try 201 the angle rises 1° per try, reaching the 60° cap on try 250.
					// The candidate distance at try n is 4.9 + 0.1·n.
					if(numItera > 200){
						angulo += 1.0f;
						if(angulo >= 60.0f){
							angulo = 60.0f;
						}
						anguloRad = angulo*Mathf.Deg2Rad;
					}
					
					distActual += 0.1f;
					// forwardMissile is not normalized, so distActual counts multiples of its
					// horizontal length.
					posFinal = forwardMissile*distActual;
					posFinal += posInic;

					Vector3 posIni = new Vector3(posFinal.x,posFinal.y+5.0f,posFinal.z);

					superficieCorrect = false;
					if(superficieCorrecta(posIni)){
						// The ray is cast from 5 units above the candidate, so posFinal becomes
						// the surface point below it.
						if(Physics.Raycast(posIni,posFinal-posIni,out hit)){
							posFinal = hit.point;
							Vo = TiroParabolico.calcularVelocidadInicial(posInic,posFinal,anguloRad);
							if(!float.IsNaN(Vo)){
								superficieCorrect = trayectoriaParabolicaCorrecta(Vo,anguloRad,posInic,posFinal);
							}
						}
					}
					
					// After 600 tries the search stops and switches to the flat
					// fallback.
					if(numItera >= 600){
						ultimoIntentoCorrect = true;
					}
				}while(!superficieCorrect && !ultimoIntentoCorrect);
			}
			
			if(hayColisionLinea || ultimoIntentoCorrect){
				angulo = 0.0f;
				anguloRad = angulo*Mathf.Deg2Rad;
				// Fallback: aim from posPlayer's transform position at the first obstacle within 5
				// units, back off one unit along the normalized forward and drop onto the ground
				// below. With no obstacle, the landing point sits 0.1 from the start in x and z at
				// the same height.
				if(Physics.Raycast(posPlayer.transform.position,forwardMissile,out hit,distanciaMax)){
					posFinal = hit.point;
					posFinal -= forwardMissile.normalized;
					RaycastHit hit1;
					if(Physics.Raycast(posFinal,new Vector3(posFinal.x,posFinal.y-1.0f,posFinal.z)-posFinal,out hit1)){
						posFinal = hit1.point;
					}
				}else{
					posFinal.x = posInic.x + 0.1f;
					posFinal.y = posInic.y;
					posFinal.z = posInic.z + 0.1f;
				}
			}
			
			Vo = TiroParabolico.calcularVelocidadInicial(posInic,posFinal,anguloRad);
			// Only the horizontal separation counts, matching the x/z projection used in Act.
			distancia = Vector2.Distance(new Vector2(posInic.x,posInic.z),new Vector2(posFinal.x,posFinal.z));
			alturaInicial = posInic.y;
		
			t = velocidadMovimiento;
			x = Vo*Mathf.Cos(anguloRad)*t;
			y = alturaInicial + (Vo*Mathf.Sin(anguloRad)*t - (9.8f/2)*(Mathf.Pow(t,2)));
			controlVelocidadVuelo = 0.0f;
		}
		
		
		
		private bool superficieCorrecta(Vector3 p){
			// Reset for each candidate, so the flag reflects the last spot tested.
			caeEnAgua = false;
			Vector3 dest1,dest2,dest3,dest4,dest5,orig,direc;
			
			dest1 = Vector3.zero;
			dest2 = Vector3.zero;
			dest3 = Vector3.zero;
			dest4 = Vector3.zero;
			dest5 = Vector3.zero;
			
			orig = new Vector3(p.x,p.y,p.z);
			Vector3 a = new Vector3(p.x+0.5f,p.y,p.z+0.5f);
			Vector3 b = new Vector3(p.x+0.5f,p.y,p.z-0.5f);
			Vector3 c = new Vector3(p.x-0.5f,p.y,p.z+0.5f);
			Vector3 d = new Vector3(p.x-0.5f,p.y,p.z-0.5f);

			
			dest1 = new Vector3(p.x,p.y-1.0f,p.z);
			Vector3 a1 = new Vector3(p.x+0.5f,p.y-1.0f,p.z+0.5f);
			Vector3 b1 = new Vector3(p.x+0.5f,p.y-1.0f,p.z-0.5f);
			Vector3 c1 = new Vector3(p.x-0.5f,p.y-1.0f,p.z+0.5f);
			Vector3 d1 = new Vector3(p.x-0.5f,p.y-1.0f,p.z-0.5f);
			
			direc = dest1-orig;
			RaycastHit hit;
			// A centre ray landing on the Water layer accepts the spot without the flatness test.
			if(Physics.Raycast(orig,direc,out hit)){
				if(hit.collider.gameObject.layer == LayerMask.NameToLayer("Water")){
					caeEnAgua = true;
					return true;
				}
				dest1 = hit.point;
			}
			
			direc = a1-a;
			if(Physics.Raycast(a,direc,out hit)){
				dest2 = hit.point;
			}
			
			direc = b1-b;
			if(Physics.Raycast(b,direc,out hit)){
				dest3 = hit.point;
			}
			
			direc = c1-c;
			if(Physics.Raycast(c,direc,out hit)){
				dest4 = hit.point;
			}
			
			direc = d1-d;
			if(Physics.Raycast(d,direc,out hit)){
				dest5 = hit.point;
			}
			
			// The centre hit is compared with the first corner, and each corner with every other
			// corner. A gap over 0.1 rejects the spot. A corner ray that misses keeps height 0.
			if(Mathf.Abs(dest1.y - dest2.y) > 0.1f || 
				Mathf.Abs(dest2.y - dest3.y) > 0.1f ||
				Mathf.Abs(dest2.y - dest4.y) > 0.1f ||
				Mathf.Abs(dest2.y - dest5.y) > 0.1f ||
				Mathf.Abs(dest3.y - dest4.y) > 0.1f ||
				Mathf.Abs(dest3.y - dest5.y) > 0.1f ||
				Mathf.Abs(dest4.y - dest5.y) > 0.1f){
				return false;
			}else{
				return true;
			}
		}
		
		/// <summary>
		/// Samples the arc from t = 0.01 in steps of 0.08 and raycasts each segment between
		/// consecutive points; any hit rejects the trajectory. Sampling stops once the horizontal
		/// distance passes the landing distance.
		/// </summary>
		private bool trayectoriaParabolicaCorrecta(float VelocInic,float anguloRadianes,Vector3 posI,Vector3 posF){
			RaycastHit hit;
			bool correct = true;
			Vector3 act = posI;
			Vector3 antTrans = posI;
			Vector3 trans = posI;
			
			float t = 0.01f;
			float distPosIPosF = Vector2.Distance(new Vector2(posI.x,posI.z),new Vector2(posF.x,posF.z));
			float alturaInic = posI.y;
			float x = VelocInic*Mathf.Cos(anguloRadianes)*t;
			float y = alturaInic + (VelocInic*Mathf.Sin(anguloRadianes)*t - (9.8f/2)*(Mathf.Pow(t,2)));
			float z = 0.0f;
			while(x <= distPosIPosF && correct != false){
				
				z = x*(posF.z-posI.z)/distPosIPosF;
				x = x*(posF.x-posI.x)/distPosIPosF;
				trans = new Vector3(x,y,z);
				trans -= antTrans;
				trans.x += posI.x;
				trans.z += posI.z;
				// antTrans becomes the absolute arc point, built the same way Act builds it.
				antTrans += trans;
				// Skips zero-length segments, which give the raycast no direction.
				if(antTrans != act){
					if(Physics.Raycast(act,antTrans-act, out hit, Vector3.Magnitude(antTrans-act))){
						correct = false;
					}
				}
				
				act = antTrans;
				t += 0.08f; 
				x = VelocInic*Mathf.Cos(anguloRadianes)*t;
				y = alturaInic + (VelocInic*Mathf.Sin(anguloRadianes)*t - (9.8f/2)*(Mathf.Pow(t,2)));
			}
			return correct;
		}
		
		
		
		public void setNavMeshAgent(NavMeshAgent nv){
			navEnemigo = nv;
		}
		
		public void setPosInicial(GameObject pos){
			// The launch point is the collider's bounds centre; posPlayer keeps the object for the
			// fallback raycast from its transform position.
			posInic = pos.collider.bounds.center;
			posPlayer = pos;
		}
		
		public void setForwardMissile(Vector3 forw){
			// The vertical part is dropped so the flight and landing search stay horizontal; the
			// length is kept.
			forwardMissile = new Vector3(forw.x,0.0f,forw.z);
		}
    }
}
