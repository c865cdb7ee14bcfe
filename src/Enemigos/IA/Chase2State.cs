/*
 * Runs an enemy's chase. Each frame Reason looks for the nearest player the enemy can see, stores
 * where that player was last seen and picks the next transition. Act then walks the NavMeshAgent
 * toward that spot, turning in place along the first path segment before it moves. Act also stops
 * close to the player and waits in front of fire, gas or spike traps that are on, or that will
 * switch on before the enemy can cross them. hayCamino and obtenerDireccionPath both write the
 * shared path field, and primeraVez, cleared by Reason, tells Act whether to head for the given
 * player's current position or the last seen one.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Otros.Trampas;


namespace Assets.Code.Enemigos.IA {
	public class Chase2State : FSMState {
		Vector3 ultPosPlayerVisto;
		GameObject Bullet;
		bool municion=false;
		int tipoBullet;
		/// <summary>
		/// Seconds counted while a reachable player is in sight; once past 1 it triggers
		/// ShootPlayer and goes back to 0. It is not cleared when sight is lost, so time carries
		/// over between sightings.
		/// </summary>
		float controlTiempo=0;
		bool primeraVez=true;
		bool vamos=false;
		/// <summary>
		/// Reused by hayCamino, obtenerDireccionPath and Act's SetPath, so each path query
		/// overwrites the previous result.
		/// </summary>
		NavMeshPath path;
		bool esperaTrampa;

	
		public Chase2State(Transform[] wp)
		{
			waypoints = wp;
			stateID = FSMStateID.Chasing;
			path= new NavMeshPath();
			controlTiempo = 0;
			ultPosPlayerVisto = new Vector3 ();
			ultPosPlayerVisto.Set (0, -1000, 0);
	
		}
		
		
		public override  Transform Reason (Transform player, Transform npc,Transform[]  tplayers)
		{
			primeraVez = false;

			Transform playerVisto =null;
			bool frenteAPlayer1 = false;
			bool frenteAPlayer2=false;
			bool frenteAPlayer3=false;
			// Index 0 of tplayers is skipped and entries 1 to 3 are the players; the distance
			// lines below read all three, so the array needs at least four entries. Players with a
			// disabled NavMeshAgent or marked invisible can't be seen.
			for (int config=1; config<tplayers.Length;config++) {

				if(tplayers[config].gameObject.GetComponent<NavMeshAgent>().enabled && 
				   !tplayers[config].gameObject.GetComponent<StatePlayer>().getInvisible()){


					Bounds bounds = tplayers[config].gameObject.collider.bounds; 
					Vector3 direccion = bounds.center - npc.collider.bounds.center;
			
					// The player must be inside the cone: half the vision angle on each side, so
					// anguloVision 90 accepts players within 45 degrees of the enemy's forward.
					if (Vector3.Angle (direccion, npc.forward) < (System.Convert.ToDouble (anguloVision * 0.5))) { 
				
						Bounds bounds2 = npc.collider.bounds;
						RaycastHit hit; 
						// The mask covers every layer except Trampa and TransparentFX.
						if (Physics.Raycast (bounds2.center, direccion, out hit,distanciaVision, ~((1 << LayerMask.NameToLayer ("Trampa")) | (1 << LayerMask.NameToLayer("TransparentFX"))))) {
							if (hit.collider.tag.Equals ("Player1") && config==1) {
									frenteAPlayer1 = true;
						
							}
							if (hit.collider.tag.Equals ("Player2") && config==2) {
								
								frenteAPlayer2=true;
								
							}
							if (hit.collider.tag.Equals ("Player3") && config==3) {
								
								frenteAPlayer3=true;
								
							}
						}
					} 
			
				}
			}
			float distancia1 = Vector3.Distance (tplayers[1].position, npc.position);
			float distancia2 = Vector3.Distance (tplayers[2].position, npc.position);
			float distancia3 = Vector3.Distance (tplayers[3].position, npc.position);



			// A seen player wins if it is closer than each other seen player. Example: player 1
			// seen at 4 units, player 2 seen at 6 and player 3 unseen gives player 1.
			if(frenteAPlayer1 && ((distancia1<distancia2 || !frenteAPlayer2) &&  
			                      (distancia1<distancia3 || !frenteAPlayer3)) ){
				playerVisto= tplayers[1];
				((NPCController)npc.GetComponent("NPCController")).setIdPlayerVisto(1);
			}
			
			else if (frenteAPlayer2 && ((distancia2<distancia1 || !frenteAPlayer1) &&  
			                            (distancia2<distancia3 || !frenteAPlayer3)) ){
				playerVisto= tplayers[2];
				((NPCController)npc.GetComponent("NPCController")).setIdPlayerVisto(2);
			}
			else if (frenteAPlayer3 && ((distancia3<distancia1 || !frenteAPlayer1) &&  
			                            (distancia3<distancia2 || !frenteAPlayer2)) ){
				playerVisto= tplayers[3];
				((NPCController)npc.GetComponent("NPCController")).setIdPlayerVisto(3);
			}
				
		
		
			if (playerVisto != null) {
				ultPosPlayerVisto =  playerVisto.position;

				// A seen but unreachable player (partial or invalid path) sends the enemy to
				// staring and sets primeraVez again, so the next chase starts from the player's
				// live position.
				if(!hayCamino(playerVisto.position)){
					((NPCController)npc.GetComponent("NPCController")).SetTransition(Transition.Stared);
					primeraVez= true;
					return playerVisto;
				}
				else{
					controlTiempo +=Time.deltaTime;
					if (controlTiempo >1){
						((NPCController)npc.GetComponent("NPCController")).SetTransition (Transition.ShootPlayer);
						controlTiempo = 0;
					}
				}

			} else {
				double dist2 =Vector2.Distance(new Vector2(npc.transform.position.x, npc.transform.position.z), 
				                               new Vector2(destPos.x, destPos.z));
				

				// With no player seen, the chase ends when the enemy is within stoppingDistance
				// plus 0.2 of destPos, measured on x and z only, or when destPos can't be fully
				// reached.
				if (dist2 <= navEnemigo.stoppingDistance+0.2f || !hayCamino(destPos)) {
					navEnemigo.Stop();
					((NPCController)npc.GetComponent("NPCController")).SetTransition(Transition.ReachFinished);
					primeraVez= true;
				}
				else{
					RaycastHit hit;
					// A burning fire trap just ahead that is not under automatic control also ends
					// the chase.
					if(Physics.Raycast (npc.collider.bounds.center , npc.forward, out hit,2 , ~LayerMask.NameToLayer ("Trampa") & ~LayerMask.NameToLayer("TransparentFX"))){
					Identidad iden = hit.collider.gameObject.GetComponent<Identidad>();
						if(iden!=null && iden.getId().Equals("TrampaFuego")	&& 
						   hit.collider.gameObject.GetComponent<ControlTrampaFuego>().estaFuegoEncendido() && 
						   !hit.collider.gameObject.GetComponent<ControlTrampaFuego>().controlAutomatico)
						{
							navEnemigo.Stop();
							((NPCController)npc.GetComponent("NPCController")).SetTransition(Transition.ReachFinished);
							primeraVez= true;
						}
					}
				}
			}
			if (playerVisto != null) {
				return playerVisto;
			}

			return player;
		}
		
		
		public override void Act (Transform player, Transform npc)
		{
			esperaTrampa = false;
			RaycastHit hitForward;
			if(Physics.Raycast (npc.collider.bounds.center , npc.forward, out hitForward,1.6f , ~(LayerMask.NameToLayer ("Trampa")))){
				Identidad iden = hitForward.collider.gameObject.GetComponent<Identidad>();
				if(iden!=null && 
				   (iden.getId().Equals("TrampaFuego")	|| iden.getId().Equals("TrampaGas")|| iden.getId().Equals("TrampaPuas")) ){	
				// Traps are only checked 1.6 units ahead; while esperarPorTrampa asks to wait, the
				// enemy idles in place instead of moving.
				esperaTrampa=esperarPorTrampa(npc, iden.getId(), hitForward.collider.gameObject,hitForward.point);
				}

			}
			if (esperaTrampa) {
				if (!((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).animacionEjecutandose ("Idle")) {
					((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("Idle");
				}
				navEnemigo.Stop();

			}
			else{

				// Reason clears primeraVez each frame, so once it has run, the target is the last
				// seen position rather than the live player position.
				if (primeraVez) {
					destPos = player.position;
				}else{
					destPos= ultPosPlayerVisto;
				}
			

			
			
				// Within 5 units of the player the enemy stops, idles and turns to face it; Slerp
				// with 20 times deltaTime covers about a third of the remaining turn per frame at
				// 60 fps.
				if (Vector3.Distance(player.position, npc.position)<=5){
					Quaternion rotation = Quaternion.LookRotation(player.position - npc.position);
					npc.rotation = Quaternion.Slerp(npc.rotation, rotation, 20 * Time.deltaTime);	
					if (!((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).animacionEjecutandose ("Idle")) {
						((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("Idle");
					}
					destPos =npc.position;
					navEnemigo.Stop();
				}
				else{	
					NavMeshHit navHit;
					// Snaps the target to the nearest NavMesh point at any distance and on any
					// area, so an off-mesh position still gives a usable destination.
					if(NavMesh.SamplePosition(destPos, out navHit, Mathf.Infinity, -1)){
						destPos =navHit.position;
					}
					
					vamos =true;
					Vector3 path = obtenerDireccionPath(npc.position, destPos);
						
					// If the first path segment points more than 5 degrees away from the guard's
					// facing, this frame only rotates the guard and does not move it.
					if (path!=Vector3.zero && Vector3.Angle(new Vector3(path.x, 0, path.z), npc.forward)>5){
						// The guard rotates along the path.
						Quaternion rotation = Quaternion.LookRotation(new Vector3(path.x, 0, path.z));
						npc.rotation = Quaternion.Slerp(npc.rotation, rotation, 20 * Time.deltaTime);
						vamos =false;
					}
					
					// hayCamino also sets stoppingDistance to 0 and refreshes this.path as a side
					// effect.
					if (vamos  && hayCamino(destPos)){
						if (!((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).animacionEjecutandose ("Pursue")) {
							((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("Pursue");
						}
						navEnemigo.destination = destPos;

						navEnemigo.speed = 2.0f;
						if(!navEnemigo.hasPath){
							navEnemigo.ResetPath();
							navEnemigo.CalculatePath(destPos, this.path);
							navEnemigo.SetPath(this.path);						
						}
						navEnemigo.stoppingDistance =0f;
						// Against an invisible player the agent stops 2 units short.
						if(player.GetComponent<StatePlayer>().getInvisible()){
							navEnemigo.stoppingDistance = 2;
						}
					}
					else {
						if (!((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).animacionEjecutandose ("Idle")) {
							((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("Idle");
						}
						destPos =npc.position;
						navEnemigo.Stop();
					}
					
				}
			}
			
			
		}
		
		public void setNavMeshAgent(NavMeshAgent nv){
			navEnemigo = nv;
		}
		
		public void setCampoVision(int angulo, int distancia){
			anguloVision = angulo;
			distanciaVision = distancia;
		}
	
		public void setPosicionPlayer(Transform playerTransform){
			ultPosPlayerVisto = playerTransform.position;
		}


		/// <summary>
		/// Returns true only when the agent is enabled and the path is complete; a partial or
		/// invalid path or a disabled agent gives false. It also sets stoppingDistance to 0.
		/// </summary>
		private bool hayCamino(Vector3 destino){
			if (navEnemigo.enabled) {
				navEnemigo.stoppingDistance = 0;
			
				navEnemigo.CalculatePath (destino, path);
				if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid) {
					return false;
				} else {
					return true;
				}	
			} else {
				return false;
			}
		}
	
		/// <summary>
		/// Gives the vector from origen to the second path corner, the first turn after the start
		/// point. An incomplete path or a disabled agent gives Vector3.zero, which Act treats as no
		/// turn needed. The path itself starts from the agent's position, not from origen.
		/// </summary>
		public Vector3 obtenerDireccionPath(Vector3 origen, Vector3 destino){
			if (navEnemigo.enabled) {
				navEnemigo.CalculatePath (destino, path);
				if (path.status == NavMeshPathStatus.PathComplete && path.corners.Length > 0) {
					return path.corners [1] - origen;
				} else {
					return Vector3.zero;	
				}
			} else {
				return Vector3.zero;
			}
		}
	

		/// <summary>
		/// Waits if the trap is active now, or if it will switch on before the enemy gets there:
		/// the distance to the hit point plus a margin, divided by the agent speed. Example: 3
		/// units plus 1 at speed 2 takes 2 seconds, so an automatic fire trap igniting in 1.5
		/// seconds means wait. Spikes use a 0.9 margin and ignore controlAutomatico.
		/// </summary>
		private bool esperarPorTrampa(Transform npc,string iden, GameObject trampaObj, Vector3 posTrampa){
			bool esperar = false;
			if (iden.Equals("TrampaFuego")) {
				if(trampaObj.GetComponent<ControlTrampaFuego>().estaFuegoEncendido()) esperar=true;
				else{
		
					float distancia = Vector3.Distance(posTrampa, npc.collider.bounds.center)+1;
					if(trampaObj.GetComponent<ControlTrampaFuego>().tiempoProximoEncendido()	< distancia/navEnemigo.speed && 
					  trampaObj.GetComponent<ControlTrampaFuego>().controlAutomatico)  esperar=true;

				}
			}
				else if(iden.Equals("TrampaGas")){
					if(trampaObj.GetComponent<ControlTrampaGas>().estaGasEncendido()) esperar=true;
					else{
				
						float distancia = Vector3.Distance(posTrampa, npc.collider.bounds.center)+1;
						if(trampaObj.GetComponent<ControlTrampaGas>().tiempoProximoEncendido()	< distancia/navEnemigo.speed && 
						   trampaObj.GetComponent<ControlTrampaGas>().controlAutomatico)  esperar=true;
					}

				}
			else if( iden.Equals("TrampaPuas")){

				
				if(trampaObj.GetComponent<ControlTrampaPuas>().provocaDolor()){
					esperar=true;
				}
				else{

					float distancia = Vector3.Distance(posTrampa, npc.collider.bounds.center)+0.9f;
					if( trampaObj.GetComponent<ControlTrampaPuas>().tiempoProximoEncendido()<distancia/navEnemigo.speed) esperar=true;

				}
				}
			return esperar;
			}
		}
		

}
