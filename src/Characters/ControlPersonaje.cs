/*
 * Runs one playable character each frame: navigation-mesh movement, walking up to tagged objects
 * and using them, shooting, parabolic jumps, rigidbody levitation, a detachable flying head, and
 * reactions to fences, traps and knockback. Public methods set action flags and parameters, and
 * Update and FixedUpdate advance each flagged action a step per frame, clearing the flag when it
 * ends. The identity string from Identidad decides which character may do what and how a target is
 * handled. The jump arc fields and the second arc set for knockback are shared, so a new jump or
 * knockback overwrites one in progress, and StatePlayer holds the energies, ammo and timers these
 * actions spend and regenerate.
 */
using System;
using UnityEngine;
using Assets.Code.Enemigos.IA;
using Assets.Code.Ascensores;
using Assets.Code.Puertas2;
using Assets.Code.Puertas;
using Assets.Code.Otros;
using Assets.Code.Otros.Trampas;
using Assets.Code.Otros.ControlHolograma;
using Assets.Code.VallasElectrificadas;
using Assets.Code.Tirolinas;
using Assets.Code.Sonido;
using Assets.Code.Boss.Gadgets;

namespace Assets.Code.Characters
{
		public class ControlPersonaje : MonoBehaviour
		{
				/// <summary>
				/// Layer mask for the near-vertical rays under the levitating body, under the
				/// flying head and under the right hand; a hit here counts as usable ground for the
				/// levitation landing preview.
				/// </summary>
				public LayerMask mask;
				/// <summary>
				/// Fallback mask for the levitation ray: a hit here still gives a point for the
				/// preview, but it is marked as not found, so no fly energy is spent and the point
				/// is not snapped to the navigation mesh.
				/// </summary>
				public LayerMask maskSub;
				/// <summary>
				/// Shown or hidden only through setProyectorPlayerSeleccinado; the super-run
				/// afterimage clone turns its own copy off.
				/// </summary>
				public GameObject proyectorPlayerSeleccinado;
				/// <summary>
				/// Marker under the character; Update tilts it to the ground normal each frame
				/// while active, jumps and knockbacks hide it, and landing shows it again only when
				/// playerSelected is true.
				/// </summary>
				public GameObject modelo3DBasePlayerSelected;
				/// <summary>
				/// Prefab for the move-destination marker; efectoParticulaDestino keeps at most one
				/// live instance of it in the next field.
				/// </summary>
				public GameObject efectoParticulaNavigationMesh;
				/// <summary>
				/// Live destination marker, destroyed immediately and replaced on every new marked
				/// move.
				/// </summary>
				private GameObject efectoParticulaNavigationMeshObj;
				public GameObject bulletTipo1;
				public GameObject bulletTipo2;
				public GameObject bulletMissile;
				public GameObject efectTeletransportacion;
				public GameObject efectHitEnemigo;
				public GameObject efectCampoCurativo;
				public GameObject efectCarpetBomb;
				public GameObject efectCamuflajeObj;
				/// <summary>
				/// Particle systems under efectCamuflajeObj, cached once in Start; hacerInvisible
				/// plays or stops every one of them, so it needs efectCamuflajeObj to have been
				/// assigned.
				/// </summary>
				private ParticleSystem[] tEfectCamuflaje;
				public ParticleSystem efectBurnPlayer;
				public ParticleSystem efectGasPlayer;
				public GameObject efectCampoHipnosis;
				public GameObject efectInicioSalto;
				public GameObject efectFinalSalto;
				public GameObject efectEstelaSalto;
				public GameObject efectRastroRun;
				public GameObject efectPisada;
				public GameObject efectEstelaGolpeTrampaFuego;
				public GameObject efectEstelaGolpeTrampaGas;
				public GameObject efectEstelaGolpeTrampaPuas;
				public GameObject efectEstelaPlayerKnockback;
				public GameObject efectHamelin;
				public GameObject efectHamelinNotasMusicales;
				public GameObject efectPunchGround;
				public GameObject efectPropulsorLevitacionRight;
				public GameObject efectPropulsorLevitacionLeft;
				public GameObject efectGolpeMazoBoss;
				/// <summary>
				/// Only index 0 is used: every body part named in hacerInvisible gets this same
				/// material while invisible.
				/// </summary>
				public Material[] materialInvisible;
				/// <summary>
				/// Restored by part name when leaving invisibility, using indices 0, 1 and 2, so
				/// the array must hold at least three materials.
				/// </summary>
				public Material[] materialNormal;
				/// <summary>
				/// Prefab placed by ponerCarpetBomb at the chosen point, paired with an area object
				/// made from efectCarpetBomb.
				/// </summary>
				public GameObject carpetBomb;
				
				/// <summary>
				/// Filled in Start from this object's NavMeshAgent; it is switched off during
				/// jumps, knockbacks, levitation, hiding and physics hits, and most movement
				/// methods check its enabled state first.
				/// </summary>
				[HideInInspector]
				public NavMeshAgent agenteNavegacion;
				
				/// <summary>
				/// Read when a jump or knockback lands, to decide whether to show the base marker
				/// again.
				/// </summary>
				private bool playerSelected = false;
				/// <summary>
				/// Non-null area means a carpet bomb was placed and is waiting for
				/// detonarCarpetBomb; quitarCarpetBomb clears both references.
				/// </summary>
				private GameObject areaCarpetBomb = null, carpetBombObj = null;
				/// <summary>
				/// Scratch path shared by hayCamino, sePuedeLlegarAlPuntoExacto, longitudPath,
				/// ponerCampoCurativo and ponerCarpetBomb; each call overwrites the previous
				/// result.
				/// </summary>
				private NavMeshPath path;
				/// <summary>
				/// Seconds since the last shot, compared against 0.3 in Update; disparar presets it
				/// to 0.3 and starting a super run clears it.
				/// </summary>
				private float controlTiempo = 0;
				/// <summary>
				/// Seconds since an electric fence hit began; recovery runs after 0.25 s in
				/// FixedUpdate.
				/// </summary>
				private float controlTiempoGolpeValla = 0;
				/// <summary>
				/// Seconds since a trap hit began; trail effects spawn below 0.12 s and recovery
				/// runs after 0.2 s.
				/// </summary>
				private float controlTiempoGolpeTrampa = 0;
				/// <summary>
				/// Delay counter before the burn particles stop, 0.25 s after
				/// accionApagarBurnPlayer is set.
				/// </summary>
				private float controlTiempoQuemado = 0;
				/// <summary>
				/// Delay counter before the gas particles stop, 0.2 s after accionApagarGasPlayer
				/// is set.
				/// </summary>
				private float controlTiempoGas = 0;		
				/// <summary>
				/// Frames since the last run-trail puff; walking with Player3 spawns one when it
				/// passes 10, running when it passes 5.
				/// </summary>
				private float contFrame = 0;
				/// <summary>
				/// Side of the next run-trail puff, flipped between 1 and -1 after each puff; the
				/// move methods reset it to 1.
				/// </summary>
				private int piePisada = 0;
				
				/// <summary>
				/// Frames since the last footprint, compared with the per-character threshold in
				/// instanciarHuella.
				/// </summary>
				private float contFrameHuella = 0;
				/// <summary>
				/// Frames since the last step sound, compared with the threshold plus an extra 8
				/// for Player3.
				/// </summary>
				private float contFrameSonidoHuella = 0;
				/// <summary>
				/// Side of the next footprint along the character's right axis, flipped between 1
				/// and -1.
				/// </summary>
				private int piePisadaHuella = 0;
				
				/// <summary>
				/// While true, Update plays the shooting animation and fires one bullet every 0.3
				/// s.
				/// </summary>
				private bool accionDisparar = false;
				/// <summary>
				/// Locked target set by disparar; when null the aim comes from the mouse ray
				/// instead.
				/// </summary>
				private Transform objetivoApuntado = null;
				/// <summary>
				/// Last aim point; if the mouse ray hits nothing it keeps its previous value for
				/// the next shot.
				/// </summary>
				private Vector3 objetivoDisparo;
				
				/// <summary>
				/// True while walking toward objDestino; Update runs the matching interaction on
				/// arrival and then clears it.
				/// </summary>
				private bool accionAproximacion = false;
				/// <summary>
				/// Object being approached; the approach block tolerates it being destroyed on the
				/// way.
				/// </summary>
				private GameObject objDestino;
				/// <summary>
				/// Set when a melee attack starts; Update resolves the hit during the attack window
				/// and then clears it.
				/// </summary>
				private bool accionAtacando = false;
				
				/// <summary>
				/// A value of 1 fires bulletTipo1 and spends gun 1 ammo; any other value fires
				/// bulletTipo2 and spends gun 2 ammo.
				/// </summary>
				private int tipoDisparo = 0;
				/// <summary>
				/// True during a group move; Update ends it to Idle within stopping distance of
				/// destinoGrupo.
				/// </summary>
				private bool moverGrupo = false;
				private Vector3 destinoGrupo;
				
				/// <summary>
				/// Each active frame drains StatePlayer's hypnosis time; at zero the field is
				/// switched off.
				/// </summary>
				private bool accionCampoHipnosis = false;
				/// <summary>
				/// Each active frame drains Hamelin time; while off, Player2 can regenerate it.
				/// </summary>
				private bool accionCampoHamelin = false;
				/// <summary>
				/// Each active frame drains disguise time; while off, Player2 can regenerate it.
				/// </summary>
				private bool accionDisfraz = false;
				/// <summary>
				/// While true, hacerInvisible does nothing.
				/// </summary>
				private bool personajeEscondido = false;
				
				/// <summary>
				/// Body levitation, advanced in FixedUpdate with rigidbody forces.
				/// </summary>
				private bool accionFlotarEnElAire = false;
				/// <summary>
				/// Flying-head control, advanced in FixedUpdate on headPlayerObj.
				/// </summary>
				private bool accionFlotarEnElAireHead = false;
				/// <summary>
				/// Set by a move at speed 25; each frame drains super-run energy and spawns an
				/// afterimage until the destination is reached or the energy runs out.
				/// </summary>
				private bool accionSuperRun = false;
				/// <summary>
				/// Set by ataquePunchGround; Update spawns the ground effect inside the punch
				/// animation window.
				/// </summary>
				private bool accionPunchGround = false;
				/// <summary>
				/// True during a plain move; Update plays walk or run effects and clears it on
				/// arrival or path loss.
				/// </summary>
				private bool accionMoverDestino= false;
				/// <summary>
				/// Fence-hit recovery pending in FixedUpdate; while true, further fence hits are
				/// ignored.
				/// </summary>
				private bool accionGolpeDeVallaElectrica = false;
				/// <summary>
				/// Trap-hit recovery pending in FixedUpdate; while true, further fire and gas trap
				/// hits are ignored.
				/// </summary>
				private bool accionGolpeTrampa = false;
				private bool accionQuemarPlayer = false;
				private bool accionApagarBurnPlayer = false;
				private bool accionApagarGasPlayer = false;
				/// <summary>
				/// Picks the trail prefab in FixedUpdate after a trap hit: 0 fire, 1 gas, 2 spikes.
				/// </summary>
				private byte tipoGolpe = 0;
				/// <summary>
				/// Position on the previous super-run frame; Vector3.zero means there is no sample
				/// yet, so the fence sweep is skipped once.
				/// </summary>
				private Vector3 posicionPlayerAnterior = Vector3.zero;
				
				/// <summary>
				/// Target height in world y for the levitating body or head; FixedUpdate pushes
				/// upward only while below it.
				/// </summary>
				private float distanciaSuelo;
				/// <summary>
				/// Horizontal goal for levitation; FixedUpdate steers toward its x and z and
				/// ignores its y.
				/// </summary>
				private Vector3 puntoDestinoEnElAire = Vector3.zero;
				public GameObject headPlayer;
				/// <summary>
				/// Instance spawned by controlHeadFlying case 0; the other cases of that method and
				/// the head block in FixedUpdate assume it exists.
				/// </summary>
				[HideInInspector]
				public GameObject headPlayerObj = null;
				/// <summary>
				/// Origin of the downward ray that places the ground-punch effect.
				/// </summary>
				public Transform posicionManoDerecha;
				/// <summary>
				/// Spawn point for missiles.
				/// </summary>
				public Transform posicionManoIzquierdaDisparo;
				public GameObject visorTrayectoriaLevitacion;
				public GameObject targetVisorTrayectoriaLevitacion;
				/// <summary>
				/// Landing preview for levitation; liberarEstadoLevitacion later reads its angle,
				/// speed and end points to turn levitation into a jump.
				/// </summary>
				private TiroParabolico trayectoriaLevitacion;
				
				/// <summary>
				/// Jump in progress, advanced in Update until the horizontal distance is covered.
				/// </summary>
				private bool accionSalto = false;
				/// <summary>
				/// Long jumps vary velocidadMovimiento: it slows on the way up and speeds up on the
				/// way down.
				/// </summary>
				private bool hayAceleracionEnSalto = false;
				
				/// <summary>
				/// Horizontal xz distance from jump start to end.
				/// </summary>
				private float distancia;
				/// <summary>
				/// Launch speed passed to saltar.
				/// </summary>
				private float Vo;
				/// <summary>
				/// Launch angle in radians passed to saltar.
				/// </summary>
				private float anguloRad;
				
				private Vector3 posFinal;
				private Vector3 posInic;
				private float alturaInicial;
				/// <summary>
				/// Time step added to t on each jump tick.
				/// </summary>
				private float velocidadMovimiento;
				/// <summary>
				/// Per-tick change to velocidadMovimiento on long jumps, sized so the step goes
				/// from max to min over half the distance.
				/// </summary>
				private float factorAceleracion;
				/// <summary>
				/// Lower and upper bounds for the per-tick time step of a jump.
				/// </summary>
				private float velocidadMin = 0.02f;
				private float velocidadMax = 0.04f;
				/// <summary>
				/// Half of distancia; below it the jump slows, above it the jump speeds up.
				/// </summary>
				private float distanciaMitad;
				/// <summary>
				/// Arc time parameter; x holds the horizontal distance along the arc, y the height,
				/// and z is scratch space for the z offset.
				/// </summary>
				private float t;
				private float x;
				private float y;
				private float z;
				/// <summary>
				/// Keeps the landing effect to a single spawn per jump.
				/// </summary>
				private bool efectoFinalSalto = false;
				/// <summary>
				/// Tick counter for jumps; the trail spawns on even ticks once t passes 0.5.
				/// </summary>
				private int frameTranyectoria = 0;
				/// <summary>
				/// Throttle accumulator shared by jumps and body levitation, so each advances at
				/// most once per 0.01 s.
				/// </summary>
				private float controlVelocidadSalto = 0;
				private GameObject piedra;
				
				private float angulo;
				private float vo;
				private Vector3 pos1;
				private Vector3 pos2;
				
				/// <summary>
				/// Marks a boss knockback, which costs 10 extra energy on landing.
				/// </summary>
				private bool knockbackMazoBoss = false;
				/// <summary>
				/// Throttle accumulator for the knockback arc, 0.01 s per step.
				/// </summary>
				private float controlVelocidadVuelo = 0;
				/// <summary>
				/// Knockback arc in progress, advanced in Update with the second set of arc fields.
				/// </summary>
				private bool accionGolpe_Volar = false;
				/// <summary>
				/// Amount added to t2 on each knockback tick.
				/// </summary>
				private float velocidadKnockBackPlayer = 0.04f;
				
				
				/// <summary>
				/// Second arc set for knockback, used the same way as t, x, y and z in a jump.
				/// </summary>
				private float t2;
				private float x2;
				private float y2;
				private float z2;
				private Vector3 posFinal2;
				private Vector3 posInic2;
				private float alturaInicial2;
				private float distancia2;
				private float Vo2;
				private float anguloRad2;
			
				// Use this for initialization
				void Start () {
						// The agent and the shared path must exist before any public movement
						// method runs, since hayCamino and sePuedeLlegarAlPuntoExacto use both.
						agenteNavegacion = gameObject.GetComponent<NavMeshAgent> ();	
						path = new NavMeshPath ();	
						
						playerSelected = false;
						personajeEscondido = false;
						accionDisparar = false;
						accionAproximacion = false;
						accionAtacando = false;
						accionSalto = false;
						accionGolpe_Volar = false;
						accionCampoHipnosis = false;
						accionCampoHamelin = false;
						accionDisfraz = false;
						accionSuperRun = false;
						accionPunchGround = false;
						accionMoverDestino = false;
						accionQuemarPlayer = false;
						accionApagarBurnPlayer = false;
						accionApagarGasPlayer = false;
						accionGolpeDeVallaElectrica = false;
						accionGolpeTrampa = false;
						tipoGolpe = 0;
						hayAceleracionEnSalto = false;
						controlTiempo = 0;
						controlTiempoQuemado = 0;
						controlTiempoGas = 0;
						efectoFinalSalto = false;
						controlVelocidadSalto = 0;
						velocidadMin = 0.02f;
						velocidadMax = 0.04f;
						posicionPlayerAnterior = Vector3.zero;
						velocidadKnockBackPlayer = 0.04f;
						
						// Builds the preview from the visor and target objects; FixedUpdate
						// refreshes it on every levitation tick.
						trayectoriaLevitacion = new TiroParabolico(visorTrayectoriaLevitacion,targetVisorTrayectoriaLevitacion,targetVisorTrayectoriaLevitacion);
						areaCarpetBomb = null;
						carpetBombObj = null;
						knockbackMazoBoss = false;
						
						// The camouflage particles are cached only when the object is assigned;
						// otherwise tEfectCamuflaje stays null.
						if(efectCamuflajeObj != null)
						{
								tEfectCamuflaje = efectCamuflajeObj.GetComponentsInChildren<ParticleSystem>();	
						}
				}
		
				// Update is called once per frame
				void Update () {
						// Casts down from one unit above the marker and tilts it to the hit normal
						// on slopes under 45 degrees: a 30 degree ramp tilts it, a 50 degree wall
						// leaves it upright, and a miss resets it to world up.
						if (modelo3DBasePlayerSelected.activeSelf == true) {
								RaycastHit rch;
								if (Physics.Raycast (modelo3DBasePlayerSelected.transform.position + Vector3.up, Vector3.up * -1, out rch, Mathf.Infinity, ~LayerMask.NameToLayer ("Floor"))) {
										if (Vector3.Angle (rch.normal, Vector3.up) < 45) {					
												modelo3DBasePlayerSelected.transform.up = rch.normal;
										} else {
												modelo3DBasePlayerSelected.transform.up = Vector3.up;
										}
								} else {						
										modelo3DBasePlayerSelected.transform.up = Vector3.up;
								}
						}
			
						// A group move ends at the agent's stopping distance from destinoGrupo,
						// not at the exact point.
						if (moverGrupo && Vector3.Distance (gameObject.transform.position, destinoGrupo) <= agenteNavegacion.stoppingDistance) {
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
								moverGrupo = false;
						}
			
						// The blocks below run in a fixed order and several return early: firing
						// inside its 0.3 s cooldown, a lost move or approach path, and jump or
						// knockback throttling all skip the rest of this frame.
						if (accionDisparar) {
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Disparar");	
								// Cooldown: with 0.3 preset by disparar, the first shot fires on
								// the next frame, then again every 0.3 s.
								controlTiempo += Time.deltaTime;
								if (controlTiempo < 0.3f) {						
										return;
								}
								bool objetivoPropio = false;
								RaycastHit rch;
								// Without a locked target, the aim point is whatever the mouse ray
								// hits; a hit on an object with this character's own identity id
								// cancels the shot.
								if (objetivoApuntado == null) {
										if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out rch, Mathf.Infinity)) {
												objetivoDisparo = rch.point;
												if (rch.collider.GetComponent<Identidad> () != null && rch.collider.gameObject.GetComponent<Identidad> ().getId ().Equals (gameObject.GetComponent<Identidad> ().getId ())) {
														objetivoPropio = true;
												}
										} 
								} else {
										objetivoDisparo = objetivoApuntado.position;
								}
				
								// The character turns toward the mouse point on a horizontal plane
								// at its own feet, even when a target is locked.
								Plane plane = new Plane (Vector3.up, transform.position + new Vector3 (0, 0, 0));
								Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
								float rayDistance;
								if (plane.Raycast (ray, out rayDistance)) {
										this.transform.forward = ray.GetPoint (rayDistance) - this.transform.position;
								}
				
								if (!objetivoPropio) {
										GameObject obj = null;
										if (tipoDisparo == 1) {							
												// Bullets spawn 1.8 units ahead and 1 unit up, then
												// spend one round of the chosen gun.
												obj = Instantiate (bulletTipo1, transform.position + transform.forward.normalized * 1.8f + new Vector3 (0, 1, 0), Quaternion.identity) as GameObject;
												gameObject.GetComponent<StatePlayer> ().decNumMunitionGun1 ();
										} else {
												obj = Instantiate (bulletTipo2, transform.position + transform.forward.normalized * 1.8f + new Vector3 (0, 1, 0), Quaternion.identity) as GameObject;
												gameObject.GetComponent<StatePlayer> ().decNumMunitionGun2 ();
										}			
				
										Vector3 dir = objetivoDisparo - obj.transform.position;					
										obj.GetComponent<Bullet> ().propietarioBullet (transform.gameObject);
										obj.GetComponent<Bullet> ().tipoBullet = tipoDisparo;								
										obj.transform.forward = dir;
										// The bullet's goal is pushed 8 units past the aim point
										// along its flight direction, so it carries on beyond the
										// target.
										obj.GetComponent<Bullet> ().objetivo = objetivoDisparo + obj.transform.forward * 8;
										// The cooldown restarts only when a bullet was actually
										// fired.
										controlTiempo = 0;
								}
						}			
			
						if (accionSuperRun) {
								// Super run lasts while the agent is enabled and more than 0.1
								// from its destination; each frame spawns an afterimage, sweeps
								// for fences and drains 5 energy per second.
								if (gameObject.GetComponent<NavMeshAgent> ().enabled == true &&
										Vector3.Distance (gameObject.transform.position, agenteNavegacion.destination) > 0.1f) {
										crearEstelaSuperRun ();	
										controlSuperRunVallasElectricas ();
										gameObject.GetComponent<StatePlayer> ().decEnergiaSuperRun (Time.deltaTime * 5f);
										// With no energy left, the item slot is toggled, the agent
										// stops, and the same move restarts at speed 7, which
										// picks the Run animation; the flag is cleared after the
										// restart.
										if (gameObject.GetComponent<StatePlayer> ().getEnergiaSuperRun () <= 0f) {
												int numSlot = gameObject.GetComponent<StatePlayer> ().slotSeleccionado ();
												gameObject.GetComponent<StatePlayer> ().cambiarEstadoItem (numSlot);
												gameObject.GetComponent<NavMeshAgent> ().Stop ();
												if (accionAproximacion) {
														aproximacion (objDestino, 7f);
												} else {
														moverDestino (gameObject.GetComponent<NavMeshAgent> ().destination, Vector3.zero, 7f, false);
												}
												accionSuperRun = false;
										} else {
												if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Run 1") == false) {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run 1");
												}
										}
								} else {
										// Arriving or losing the agent ends super run without any
										// slot change.
										accionSuperRun = false;
								}
						}
			
						if (accionMoverDestino) {
								// A disabled agent or a lost path stops the move and returns,
								// skipping every later block this frame.
								if (gameObject.GetComponent<NavMeshAgent> ().enabled == false || gameObject.GetComponent<NavMeshAgent> ().hasPath == false) {					
										if (agenteNavegacion.enabled) {
												agenteNavegacion.Stop ();
										}
										accionMoverDestino = false;
										return;
								}
								// The move stays active while farther than stopping distance plus
								// 0.1.
								if (Vector3.Distance (gameObject.transform.position, agenteNavegacion.destination) > 0.1f + agenteNavegacion.stoppingDistance) {				
										// While Damage plays the agent is not resumed, so a hit
										// pauses movement.
										if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Damage") == false) {
												agenteNavegacion.Resume ();
												// Walk and run are chosen by exact float equality
												// with these literals, so speeds must come from the
												// same literals the move methods use.
												if (agenteNavegacion.speed == 2.8f || agenteNavegacion.speed == 2.1f || agenteNavegacion.speed == 1.9f) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Walk") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Walk");	
														}
														// Player3 also leaves a run trail while walking,
														// every 11 frames because contFrame must exceed 10,
														// offset 0.4 to alternating sides along world x.
														if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
																if (contFrame > 10) {
																		float desfase = 0.4f;
																		GameObject efRun = Instantiate (efectRastroRun, transform.position + Vector3.up * 0.1f + Vector3.right * desfase * piePisada, Quaternion.identity) as GameObject;
																		efRun.GetComponent<ParticleSystem> ().Play ();
																		Destroy (efRun, 0.5f);
																		contFrame = 0;
																		piePisada *= -1;
																} else {						
																		contFrame++;						
																}
														}
							
														// Type 0 footprints: prints only, no step sound.
														instanciarHuella (0);	
												} else {
														if (agenteNavegacion.speed == 7f || agenteNavegacion.speed == 5.8f || agenteNavegacion.speed == 5f) {
																if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Run") == false) {
																		gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run");
																}
																// Running leaves a puff every 6 frames, offset 0.1
																// sideways, or 0.4 for Player3.
																if (contFrame > 5) {															
																		float desfase = 0.1f;
																		if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
																				desfase = 0.4f;
																		}
																		GameObject efRun = Instantiate (efectRastroRun, transform.position + Vector3.up * 0.1f + Vector3.right * desfase * piePisada, Quaternion.identity) as GameObject;
																		efRun.GetComponent<ParticleSystem> ().Play ();
																		Destroy (efRun, 0.5f);
																		contFrame = 0;
																		piePisada *= -1;
																} else {					
																		contFrame++;						
																}
							
																// Type 1 footprints also play the step sound.
																instanciarHuella (1);					
														}
							
														// Speed 25 is super run and keeps the Run 1 clip
														// playing.
														if (agenteNavegacion.speed == 25f) {
																if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Run 1") == false) {
																		gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run 1");
																}
														}
												}
										}
								} else {
										// Arrival only clears the flag; the animation is left for
										// other code to change.
										accionMoverDestino = false;
								}
						}
			
						if (accionAproximacion) {
								// The approach ends when the agent is disabled, or when it has no
								// path while still more than 0.1 from its destination.
								if (gameObject.GetComponent<NavMeshAgent> ().enabled == false || (!gameObject.GetComponent<NavMeshAgent> ().hasPath && Vector3.Distance (gameObject.transform.position, agenteNavegacion.destination) > 0.1f)) {					
										if (agenteNavegacion.enabled) {
												agenteNavegacion.Stop ();
										}
										accionAproximacion = false;
										return;
								}
								string idDestino = string.Empty;
								if (objDestino != null) {
										idDestino = objDestino.GetComponent<Identidad> ().getId ();
								} else {
										agenteNavegacion.stoppingDistance = 0f;
										idDestino = "GameObjectDestroyed";
								}				
								bool finPath = false;
								// Targets with their own interaction point finish within 0.1 of
								// that point; all other targets finish on horizontal distance to
								// the object, for example an enemy 1.0 away with the 1.1 stopping
								// distance set by aproximacion.
								if (idDestino.Equals ("PalancaPuerta") || idDestino.Equals ("PalancaVallaElectrica") || idDestino.Equals ("PalancaTrampaFuego") || idDestino.Equals ("PalancaTrampaGas") || idDestino.Equals ("PalancaTrampaPuas") || idDestino.Equals ("PalancaPuente") || idDestino.Equals ("PalancaAscensor") || idDestino.Equals ("Cofre") || idDestino.Equals ("Rock") || idDestino.Equals ("Escondite") || idDestino.Equals ("Cerradura") || idDestino.Equals ("Tirolina") || idDestino.Equals ("BolaEnergiaBoss")) {
										if (Vector3.Distance (gameObject.transform.position, agenteNavegacion.destination) <= 0.1f) {
												finPath = true;
										}					
								} else if (idDestino.Equals ("GameObjectDestroyed")) {
										if (Vector3.Distance (gameObject.transform.position, agenteNavegacion.destination) <= 0.1f) {
												finPath = true;
										}					
								} else {
										if (Vector2.Distance (new Vector2 (gameObject.transform.position.x, gameObject.transform.position.z), new Vector2 (objDestino.transform.position.x, objDestino.transform.position.z)) <= agenteNavegacion.stoppingDistance) {
												finPath = true;
										}
								}			
				
								// On arrival, plain movement stops and the character faces the
								// target, except on a zipline, which sets its own facing.
								if (finPath) {
										accionMoverDestino = false;
										if (objDestino != null && !idDestino.Equals ("Tirolina")) {
												gameObject.transform.forward = objDestino.transform.position - gameObject.transform.position;
										}
										// Attack starts only if it is not already playing;
										// accionAtacando hands the hit over to the attack block
										// below.
										if (idDestino.Equals ("Enemigo")) { 
												if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Attack") == false) {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Attack");
														accionAtacando = true;
												}
										} else if (idDestino.Equals ("Cofre")) {
												if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
												}
												// The chest is opened on every arrival; only the
												// animation depends on whether it is already
												// playing.
												objDestino.GetComponent<ControlCofre> ().abrirCofre ();
												accionAtacando = false;
										} else if (idDestino.Equals ("Cerradura")) {
												// Only Player2 works locks, and only with a key when
												// the door needs one.
												if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player2")) {
														if ((objDestino.GetComponent<InteraccionPuerta2> ().necesitaLlave && gameObject.GetComponent<StatePlayer> ().getKey ()) || !objDestino.GetComponent<InteraccionPuerta2> ().necesitaLlave) {
																objDestino.GetComponent<InteraccionPuerta2> ().accionarPuerta ();
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Activar");
														}
												}
												accionAtacando = false;
										} else if (idDestino.Equals ("PalancaAscensor")) {
												if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
												}
												objDestino.GetComponent<AccionarPalanacaAscensor> ().accionarPalanca ();
												accionAtacando = false;
										} else if (idDestino.Equals ("PalancaPuerta")) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												objDestino.GetComponent<InteraccionPuerta> ().accionarPuerta ();					
												accionAtacando = false;
										} else if (idDestino.Equals ("PalancaPuente")) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												objDestino.GetComponent<Puentes.InteraccionPuente> ().accionarPuente ();					
												accionAtacando = false;
										} else if (idDestino.Equals ("PalancaVallaElectrica")) {
												// Player3 plays the interact clip at fence levers;
												// other characters just go idle, and the lever is
												// pulled either way.
												if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
														}
												} else {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												}					
												objDestino.GetComponent<AccionarPalanacaVallasElectricas> ().accionarPalanca ();					
												accionAtacando = false;
										} else if (idDestino.Equals ("PalancaTrampaFuego")) {
												if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
												}
												objDestino.GetComponent<AccionarPalancaTrampaFuego> ().accionarPalanca ();
												accionAtacando = false;
										} else if (idDestino.Equals ("PalancaTrampaGas")) {
												if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
												}
												objDestino.GetComponent<AccionarPalancaTrampaGas> ().accionarPalanca ();
												accionAtacando = false;
										} else if (idDestino.Equals ("PalancaTrampaPuas")) {
												if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
												}
												objDestino.GetComponent<AccionarPalancaTrampaPuas> ().accionarPalanca ();
												accionAtacando = false;
										} else if (idDestino.Equals ("Escondite")) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												// Hiding needs a character other than Player2 and
												// Player3 and a hiding spot that accepts entry; the
												// spot then records the character and its count goes
												// up by one.
												if (!gameObject.GetComponent<Identidad> ().getId ().Equals ("Player2") && !gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3") && objDestino.GetComponent<ControlEscondite> ().sePuedeEntrar () == true) {
														objDestino.GetComponent<Animation> ().Play ("AgitarBarril");
														esconderPersonaje (objDestino.transform, true);
														if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player1")) {
																objDestino.GetComponent<ControlEscondite> ().setEstaPlayer1 (true);
														} else if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player2")) {
																objDestino.GetComponent<ControlEscondite> ().setEstaPlayer2 (true);
														} else if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
																objDestino.GetComponent<ControlEscondite> ().setEstaPlayer3 (true);
														}
														objDestino.GetComponent<ControlEscondite> ().incNumPersonajes ();
												}
												accionAtacando = false;
										} else if (idDestino.Equals ("Tirolina")) {
												// Only characters other than Player2 and Player3
												// ride ziplines; the zipline receives the player
												// before it is set going.
												if (!gameObject.GetComponent<Identidad> ().getId ().Equals ("Player2") && !gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
														objDestino.GetComponent<ControlTirolina> ().prepararPlayer (gameObject);
														objDestino.GetComponent<ControlTirolina> ().accionarTirolina ();
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Tirolina");
												}
												accionAtacando = false;
										} else if (idDestino.Equals ("ItemBottle")) {
												// The interact clip plays only when energy is below
												// 100; recogerBottle is called regardless.
												if (gameObject.GetComponent<StatePlayer> ().getEnergia () < 100) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
														} else {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");	
														}
												} else {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");	
												}
												objDestino.GetComponent<Item> ().recogerBottle (gameObject);				
												accionAtacando = false;
										} else if (idDestino.Equals ("ItemKeyCard")) {
												objDestino.GetComponent<Item> ().recogerKeyCard (gameObject);
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												accionAtacando = false;
										} else if (idDestino.Equals ("ItemMunition1")) {
												if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
														}
												} else {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												}
												objDestino.GetComponent<Item> ().recogerMunicionGun1 (gameObject);				
												accionAtacando = false;
										} else if (idDestino.Equals ("ItemMunition2")) {
												if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
														}
												} else {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												}
												objDestino.GetComponent<Item> ().recogerMunicionGun2 (gameObject);					
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												accionAtacando = false;
										} else if (idDestino.Equals ("ItemTorreta")) {
												if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
														}
												} else {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												}
												objDestino.GetComponent<Item> ().recogerTorreta (gameObject);				
												accionAtacando = false;
										} else if (idDestino.Equals ("ItemBombGas")) {
												// Only Player1 holding fewer than 5 gas bombs plays
												// the interact clip; the item call happens for
												// anyone.
												if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player1") && gameObject.GetComponent<StatePlayer> ().getNumeroBombGas () < 5) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
														}
												} else {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												}					
												objDestino.GetComponent<Item> ().recogerBombaGas (gameObject);					
												accionAtacando = false;
										} else if (idDestino.Equals ("TrampaRatones")) {
												objDestino.GetComponent<Item> ().recogerCepo (gameObject);
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												accionAtacando = false;
										} else if (idDestino.Equals ("Queso")) {
												if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player1") && gameObject.GetComponent<StatePlayer> ().getNumeroQuesos () < 5) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
														}
												} else {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												}
												objDestino.GetComponent<Item> ().recogerQueso (gameObject);
												accionAtacando = false;
										} else if (idDestino.Equals ("ItemDisfraz")) {
												objDestino.GetComponent<Item> ().recogerDisfraz (gameObject);
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												accionAtacando = false;
										} else if (idDestino.Equals ("ItemCarpetBomb")) {
												// ponerCarpetBomb turns rotation off on a placed
												// bomb, so picking up a non-rotating one with fewer
												// than 5 held clears any pending area first.
												if (objDestino.GetComponent<Item> ().estaRotandoCarpetBomb () == false &&
														gameObject.GetComponent<StatePlayer> ().getNumCarpetBombs () < 5) {
														quitarCarpetBomb ();
												}						
												if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player2") && gameObject.GetComponent<StatePlayer> ().getNumeroBombGas () < 5) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Interactuar") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Interactuar");
														}
												} else {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												}					
												objDestino.GetComponent<Item> ().recogerCarpetBomb (gameObject);
												accionAtacando = false;
										} else if (idDestino.Equals ("Rock")) {
												objDestino.GetComponent<Item> ().recogerPiedra (gameObject);
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												accionAtacando = false;
										} else if (idDestino.Equals ("BolaEnergiaBoss")) {
												// Only Player2 removes the boss energy ball and
												// plays its sound; others just go idle.
												if(gameObject.GetComponent<Identidad>().getId().Equals("Player2"))
												{
													objDestino.GetComponent<ControlBolaEnergiaBoss>().quitarBola();
													gameObject.GetComponent<ControlSonido>().ejecutarAudio(1);
												}
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												accionAtacando = false;
										} else {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
												accionAtacando = false;
										}
										// Every interaction ends the approach, so a target is used
										// once per approach call.
										accionAproximacion = false;
								} else {				
										// Still walking: same walk, run and footprint handling as
										// the plain move block.
										if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Damage") == false) {
												agenteNavegacion.Resume ();
												if (agenteNavegacion.speed == 2.8f || agenteNavegacion.speed == 2.1f || agenteNavegacion.speed == 1.9f) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Walk") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Walk");		
														}
														if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
																if (contFrame > 10) {
																		float desfase = 0.4f;
																		GameObject efRun = Instantiate (efectRastroRun, transform.position + Vector3.up * 0.1f + Vector3.right * desfase * piePisada, Quaternion.identity) as GameObject;
																		efRun.GetComponent<ParticleSystem> ().Play ();
																		Destroy (efRun, 0.5f);
																		contFrame = 0;
																		piePisada *= -1;
																} else {						
																		contFrame++;						
																}
														}
							
														instanciarHuella (0);	
												} else if (agenteNavegacion.speed == 7f || agenteNavegacion.speed == 5.8f || agenteNavegacion.speed == 5f) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Run") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run");
														}
														if (contFrame > 5) {															
																float desfase = 0.1f;
																if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
																		desfase = 0.4f;
																}
																GameObject efRun = Instantiate (efectRastroRun, transform.position + Vector3.up * 0.1f + Vector3.right * desfase * piePisada, Quaternion.identity) as GameObject;
																efRun.GetComponent<ParticleSystem> ().Play ();
																Destroy (efRun, 0.5f);
																contFrame = 0;
																piePisada *= -1;
														} else {					
																contFrame++;						
														}
							
														instanciarHuella (1);
												}
						
												if (agenteNavegacion.speed == 25f) {
														if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Run 1") == false) {
																gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run 1");
														}
												}
										}
								}
						}
			
						if (accionAtacando) {
							
								// Player3 uses the ground punch instead of melee;
								// ataquePunchGround runs every frame until the punch block clears
								// accionAtacando.
								if(gameObject.GetComponent<Identidad>().getId().Equals("Player3"))
								{
										ataquePunchGround();		
								}
								else
								{
										// The hit lands only while the Attack frame value is
										// between 0.5 and 0.55, and only on a target still within
										// 1.1 units; the flag stays set until a frame falls in
										// that window.
										if (gameObject.GetComponent<AnimationController> ().getFrameAnimacion ("Attack") >= 0.5f && gameObject.GetComponent<AnimationController> ().getFrameAnimacion ("Attack") <= 0.55f) {
												if (objDestino != null && Vector3.Distance (gameObject.transform.position, objDestino.transform.position) <= 1.1f) {
														objDestino.GetComponent<Enemigos.IA.NPCController> ().recibeInteraccion (2);
														generarEfectoHitEnemigo (objDestino);
														gameObject.GetComponent<Assets.Code.Sonido.ControlSonido> ().configuracionSonido (1f, 10f, 100f);
														gameObject.GetComponent<Assets.Code.Sonido.ControlSonido> ().ejecutarAudio (9);
												}
												accionAtacando = false;
										}
								}								
						}
						
						// The ground effect spawns while the PunchGround frame value is between
						// 0.34 and 0.36, and that clears both the punch and attack flags.
						if (accionPunchGround) {
								if (gameObject.GetComponent<AnimationController> ().getFrameAnimacion ("PunchGround") >= 0.34f && gameObject.GetComponent<AnimationController> ().getFrameAnimacion ("PunchGround") <= 0.36f) {
										generarEfectoPunchGround ();
										accionAtacando = false;
										accionPunchGround = false;
								}
						}
						
			
						if (accionCampoHipnosis) {
								// Hypnosis time drains in seconds; at zero the slot is toggled and
								// the field turned off.
								gameObject.GetComponent<StatePlayer> ().decTiempoDisponibleHipnosis (Time.deltaTime);
								if (gameObject.GetComponent<StatePlayer> ().getTiempoDisponibleHipnosis () <= 0) {
										int numSlot = gameObject.GetComponent<StatePlayer> ().slotSeleccionado ();
										gameObject.GetComponent<StatePlayer> ().cambiarEstadoItem (numSlot);
										campoHipnosis (false);
										accionCampoHipnosis = false;
								}
						}
			
						if (accionCampoHamelin) {
								// Hamelin drains the same way; while it is off, Player2 regains
								// 0.4 s per second up to 30, so going from 0 to 30 takes 75 s.
								gameObject.GetComponent<StatePlayer> ().decTiempoDisponibleHamelin (Time.deltaTime);
								if (gameObject.GetComponent<StatePlayer> ().getTiempoDisponibleHamelin () <= 0) {
										int numSlot = gameObject.GetComponent<StatePlayer> ().slotSeleccionado ();
										gameObject.GetComponent<StatePlayer> ().cambiarEstadoItem (numSlot);
										efectoHamelin (false);
										accionCampoHamelin = false;
								}
						} else if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player2") && gameObject.GetComponent<StatePlayer> ().getPuedeRegenerarHamelin () && gameObject.GetComponent<StatePlayer> ().getTiempoDisponibleHamelin () < 30) {
								gameObject.GetComponent<StatePlayer> ().incTiempoDisponibleHamelin (Time.deltaTime * 0.4f);
						}	
			
						if (accionDisfraz) {		
								// Disguise drains the same way; at zero invisibility ends through
								// hacerInvisible.
								gameObject.GetComponent<StatePlayer> ().decTiempoDisponibleDisfraz (Time.deltaTime);
								if (gameObject.GetComponent<StatePlayer> ().getTiempoDisponibleDisfraz () <= 0) {
										int numSlot = gameObject.GetComponent<StatePlayer> ().slotSeleccionado ();
										gameObject.GetComponent<StatePlayer> ().cambiarEstadoItem (numSlot);
										hacerInvisible (false);
										accionDisfraz = false;
								}			
						} else if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player2") && gameObject.GetComponent<StatePlayer> ().getTiempoDisponibleDisfraz () < 30 && gameObject.GetComponent<StatePlayer> ().getPuedeRegenerarInvisible ()) {
								// Player2 regains disguise time at 0.4 per second up to 30 when
								// StatePlayer allows it.
								gameObject.GetComponent<StatePlayer> ().incTiempoDisponibleDisfraz (Time.deltaTime * 0.4f);
						}
			
			
						if (accionSalto) {
								if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Saltando") == false) {
										gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Saltando");	
								}
				
								controlVelocidadSalto += Time.deltaTime;
								// Jumps advance at most once per 0.01 s; a shorter frame returns
								// and skips the rest of Update.
								if (controlVelocidadSalto < 0.01) {
										return;
								}
								controlVelocidadSalto = 0;
				
				
								// Turns arc distance x into world x and z along the start-to-end
								// line; z is computed before x is overwritten. With distance 10, a
								// (6, 8) offset and x 5, the new position is start plus (3, y, 4).
								z = x * (posFinal.z - posInic.z) / (distancia);
								x = x * (posFinal.x - posInic.x) / (distancia);						
								Vector3 desfase = new Vector3 (x, y, z);
								desfase -= transform.position;
								desfase.x = desfase.x + posInic.x;
								desfase.z = desfase.z + posInic.z;
								transform.position += desfase;
								
				
								frameTranyectoria++;
								// A trail spawns every second tick once t passes 0.5, facing
								// backward.
								if (frameTranyectoria % 2 == 0 && t > 0.5f) {
										GameObject efEstela = Instantiate (efectEstelaSalto, transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
										efEstela.transform.forward = -1 * transform.forward;
										efEstela.GetComponent<ParticleSystem> ().Play ();
										Destroy (efEstela, 0.5f);
								}
								
								// Projectile motion with half of 9.8 gravity: for Vo 10, 45
								// degrees and t 0.5, x is about 3.54 and y is the start height
								// plus 3.54 minus 1.225.
								t += velocidadMovimiento;
								x = Vo * Mathf.Cos (anguloRad) * t;
								y = alturaInicial + (Vo * Mathf.Sin (anguloRad) * t - 4.9f * Mathf.Pow (t, 2));
				
								// The landing effect spawns once, at the end point, aligned to the
								// ground normal found by a downward ray.
								if (x > distancia) {
										if (efectoFinalSalto == false) {
												GameObject efImp = Instantiate (efectFinalSalto, posFinal + Vector3.up * 0.1f, Quaternion.identity) as GameObject;
												RaycastHit rch;
												if (Physics.Raycast (posFinal + Vector3.up, Vector3.up * -1, out rch)) {
														efImp.transform.up = rch.normal;
												}
												efImp.GetComponentInChildren<ParticleSystem> ().Play ();
												Destroy (efImp, 1.5f);
												efectoFinalSalto = true;						
										}					
								}			
				
								// Landing snaps to posFinal, re-enables the agent, plays Aterrizar
								// for Player3 or Jump 4 for others, and shows the base marker
								// again if selected.
								if (x > distancia) {
										gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);
										
										gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
										if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Aterrizar");									
										} else {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Jump 4");
										}					
										accionSalto = false;
										transform.position = posFinal;
										agenteNavegacion.enabled = true;
										if (playerSelected) {				
												setModelo3DBaseSelected (true);
										}
								}			
				
								// Long jumps shrink the time step by factorAceleracion per tick
								// down to velocidadMin before halfway, then grow it back up to
								// velocidadMax.
								if (hayAceleracionEnSalto) {
										if (x < distanciaMitad) {					
												velocidadMovimiento -= factorAceleracion;
												if (velocidadMovimiento <= velocidadMin) {
														velocidadMovimiento = velocidadMin;
												}
										} else {						
												velocidadMovimiento += factorAceleracion;
												if (velocidadMovimiento >= velocidadMax) {
														velocidadMovimiento = velocidadMax;
												}
										}
								}
						} else if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player1") && gameObject.GetComponent<StatePlayer> ().getDistanciaSalto () < 200 && gameObject.GetComponent<StatePlayer> ().getPuedeRegenerarSalto ()) {
								// Player1 regains jump distance at a quarter unit per second, up
								// to 200, when allowed.
								gameObject.GetComponent<StatePlayer> ().incDistanciaSalto (Time.deltaTime / 4);
						}
			
			
						if (accionGolpe_Volar) {
								// The knockback follows the same arc mapping as a jump with the
								// second field set, throttled to one step per 0.01 s, with a
								// backward trail on every step.
								if (x2 < distancia2) {				
										if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Stun") == false) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Stun");	
										}					
									
										controlVelocidadVuelo += Time.deltaTime;
										if (controlVelocidadVuelo < 0.01f) {
												return;
										}
										controlVelocidadVuelo = 0;
									
					
										z2 = x2 * (posFinal2.z - posInic2.z) / (distancia2);
										x2 = x2 * (posFinal2.x - posInic2.x) / (distancia2);						
										Vector3 desfase = new Vector3 (x2, y2, z2);
										desfase -= gameObject.transform.position;
										desfase.x = desfase.x + posInic2.x;
										desfase.z = desfase.z + posInic2.z;
										gameObject.transform.position += desfase;
										
					
										GameObject efEstela = Instantiate (efectEstelaPlayerKnockback, transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
										efEstela.transform.forward = -1 * transform.forward;
										efEstela.GetComponent<ParticleSystem> ().Play ();
										Destroy (efEstela, 0.5f);		
								
										t2 += velocidadKnockBackPlayer;
										x2 = Vo2 * Mathf.Cos (anguloRad2) * t2;
										y2 = alturaInicial2 + (Vo2 * Mathf.Sin (anguloRad2) * t2 - 4.9f * Mathf.Pow (t2, 2));
								} else {
										// Landing snaps to posFinal2, costs 10 energy for a boss
										// knockback, clears any jump, re-enables the agent and
										// plays the impact effect with its sound.
										gameObject.transform.position = posFinal2;
										accionGolpe_Volar = false;
										if (knockbackMazoBoss) {
												gameObject.GetComponent<StatePlayer> ().quitarEnergia (10);
												knockbackMazoBoss = false;
										}
														
										accionSalto = false;
										agenteNavegacion.enabled = true;
										if (playerSelected) {				
												setModelo3DBaseSelected (true);
										}
						
										GameObject efImpactoPropio = Instantiate (efectFinalSalto, gameObject.transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
										RaycastHit rch;
										if (Physics.Raycast (gameObject.transform.position + Vector3.up, Vector3.up * -1, out rch, Mathf.Infinity)) {
												efImpactoPropio.transform.up = rch.normal;
										}
										efImpactoPropio.GetComponentInChildren<ParticleSystem> ().Play ();
										Destroy (efImpactoPropio, 1.5f);
										efImpactoPropio.gameObject.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 20f, 100f);
										efImpactoPropio.gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);
								}
						} 
			
						if (accionApagarBurnPlayer) {
								// The burn particles stop 0.25 s after the stop was requested.
								controlTiempoQuemado += Time.deltaTime;
								if (controlTiempoQuemado > 0.25f) {
										efectBurnPlayer.Stop ();					
										controlTiempoQuemado = 0f;
										accionApagarBurnPlayer = false;
								}
						}
			
						if (accionApagarGasPlayer) {
								// The gas particles stop 0.2 s after the stop was requested.
								controlTiempoGas += Time.deltaTime;
								if (controlTiempoGas > 0.2f) {
										efectGasPlayer.Stop ();					
										controlTiempoGas = 0f;
										accionApagarGasPlayer = false;
								}
						}
						
						// Player3 regains hologram time at 0.4 per second up to 10 when attached,
						// or when detached with no hologram out; the || short-circuits, so the
						// head is read only while detached.
						if(gameObject.GetComponent<Identidad>().getId().Equals("Player3") && gameObject.GetComponent<StatePlayer> ().getPuedeRegenerarHolograma()){
								if (gameObject.GetComponent<StatePlayer> ().getAcoplado() || !gameObject.GetComponent<StatePlayer> ().getAcoplado() && 
										!gameObject.GetComponent<ControlPersonaje> ().getHead ().GetComponent<Holograma> ().estaHologramaInstanciado()){
						
										if(gameObject.GetComponent<StatePlayer> ().getTiempoDisponibleHolograma() < 10){
												gameObject.GetComponent<StatePlayer> ().incTiempoDisponibleHolograma (Time.deltaTime * 0.4f);
										}
										
								}							
						}
				}
		
				void FixedUpdate () {
						// Fence-hit recovery: after 0.25 s the collider, kinematic body, zero drag
						// and agent come back.
						if (accionGolpeDeVallaElectrica) {
								controlTiempoGolpeValla += Time.fixedDeltaTime;
								if (controlTiempoGolpeValla > 0.25f) {
										gameObject.GetComponent<BoxCollider> ().enabled = true;
										gameObject.GetComponent<Rigidbody> ().isKinematic = true;
										gameObject.GetComponent<Rigidbody> ().drag = 0f;								
										gameObject.GetComponent<Rigidbody> ().rigidbody.freezeRotation = false;
										gameObject.GetComponent<NavMeshAgent> ().enabled = true;
										accionGolpeDeVallaElectrica = false;
								}
						}
			
			
						// Trap-hit recovery after 0.2 s; for the first 0.12 s a trail picked by
						// tipoGolpe spawns every physics step.
						if (accionGolpeTrampa) {
								controlTiempoGolpeTrampa += Time.fixedDeltaTime;
								if (controlTiempoGolpeTrampa > 0.2f) {
										gameObject.GetComponent<BoxCollider> ().enabled = true;
										gameObject.GetComponent<Rigidbody> ().isKinematic = true;
										gameObject.GetComponent<Rigidbody> ().drag = 0f;								
										gameObject.GetComponent<Rigidbody> ().rigidbody.freezeRotation = false;
										gameObject.GetComponent<NavMeshAgent> ().enabled = true;
										accionGolpeTrampa = false;
								} else {
										if (controlTiempoGolpeTrampa < 0.12f) {				
												GameObject efEstela = null;
												if (tipoGolpe == 0) {
														efEstela = Instantiate (efectEstelaGolpeTrampaFuego, transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
												}
												if (tipoGolpe == 1) {
														efEstela = Instantiate (efectEstelaGolpeTrampaGas, transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
												}
												if (tipoGolpe == 2) {
														efEstela = Instantiate (efectEstelaGolpeTrampaPuas, transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
												}
												Destroy (efEstela, 0.5f);
										}				
								}
						}
			
			
						if (accionFlotarEnElAireHead) {
								// Spring-like lift: the head is pushed up by 2.5 times its depth
								// below the target height, for example 2 units low gives a force
								// of 5.
								if (headPlayerObj.transform.position.y < distanciaSuelo) {
										float dif = Mathf.Abs (distanciaSuelo - headPlayerObj.transform.position.y);
										headPlayerObj.GetComponent<Rigidbody> ().AddForce (Vector3.up * dif * 2.5f);
								}					
				
								bool realizarMovimiento = true;
								float dstanciaPlayerHead = Vector3.Distance (gameObject.transform.position, headPlayerObj.transform.position);
								// Leash: when the head is more than 20 units from the body and the
								// goal is farther from the body still, the head is pulled
								// horizontally back with force (distance minus 20) times 0.5, for
								// example 24 gives 2, and steering is skipped.
								if (dstanciaPlayerHead > 20.0f) {
										float dstanciaDestinoPlayer = Vector3.Distance (gameObject.transform.position, puntoDestinoEnElAire);
										if (dstanciaDestinoPlayer > dstanciaPlayerHead) {
												Vector3 dir = new Vector3 (gameObject.transform.position.x, 0, gameObject.transform.position.z) - new Vector3 (headPlayerObj.transform.position.x, 0, headPlayerObj.transform.position.z);
												headPlayerObj.GetComponent<Rigidbody> ().AddForce (dir.normalized * (dstanciaPlayerHead - 20.0f) * 0.5f);
												realizarMovimiento = false;
										}
								}
								// Without a hologram out, the propulsor effect switches to the
								// second one beyond 21 units.
								if (!headPlayerObj.GetComponent<Holograma> ().estaHologramaInstanciado ()) {
										if (dstanciaPlayerHead > 21) {
												headPlayerObj.GetComponent<ControlEstadoHead> ().apagarEfectoPropulsor (1);
												headPlayerObj.GetComponent<ControlEstadoHead> ().encenderEfectoPropulsor2 ();
										} else {
												headPlayerObj.GetComponent<ControlEstadoHead> ().encenderEfectoPropulsor ();
												headPlayerObj.GetComponent<ControlEstadoHead> ().apagarEfectoPropulsor2 (1);
										}
								}
				
				
				
								if (realizarMovimiento == false) {
										return;
								}
				
								float disPositionHeadPlayer = Vector2.Distance (new Vector2 (headPlayerObj.transform.position.x, headPlayerObj.transform.position.z), new Vector2 (puntoDestinoEnElAire.x, puntoDestinoEnElAire.z));
								// Steering: more than 1 unit from the goal, the head turns toward
								// it and is pushed forward by 0.8 times the horizontal distance.
								if (disPositionHeadPlayer > 1) {
										Quaternion targetRotation = Quaternion.LookRotation (new Vector3 (puntoDestinoEnElAire.x, 0, puntoDestinoEnElAire.z) - new Vector3 (headPlayerObj.transform.position.x, 0, headPlayerObj.transform.position.z));
										headPlayerObj.transform.rotation = Quaternion.Slerp (headPlayerObj.transform.rotation, targetRotation, Time.deltaTime * 20.0f);
										headPlayerObj.GetComponent<Rigidbody> ().AddForce (headPlayerObj.transform.forward * disPositionHeadPlayer * 0.8f);
								}
						}
						if (accionFlotarEnElAire) {
								if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Despegar") == false) {
										gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Despegar");	
								}
								if (efectPropulsorLevitacionLeft.GetComponent<ParticleSystem> ().isPlaying == false) {
										efectPropulsorLevitacionLeft.GetComponent<ParticleSystem> ().Play ();
								}
								if (efectPropulsorLevitacionRight.GetComponent<ParticleSystem> ().isPlaying == false) {
										efectPropulsorLevitacionRight.GetComponent<ParticleSystem> ().Play ();
								}
			
								// Uses the same 0.01 s throttle counter as jumps.
								controlVelocidadSalto += Time.deltaTime;
								if (controlVelocidadSalto < 0.01) {
										return;
								}
								controlVelocidadSalto = 0;

								// Body lift uses gain 5, twice the head's, and steering below uses
								// gain 0.4.
								if (gameObject.transform.position.y < distanciaSuelo) {
										float dif = Mathf.Abs (distanciaSuelo - gameObject.transform.position.y);
										gameObject.GetComponent<Rigidbody> ().AddForce (Vector3.up * dif * 5.0f);
								}

								float disPositionPlayer = Vector2.Distance (new Vector2 (gameObject.transform.position.x, gameObject.transform.position.z), new Vector2 (puntoDestinoEnElAire.x, puntoDestinoEnElAire.z));
								if (disPositionPlayer > 1) {																	
										Quaternion targetRotation = Quaternion.LookRotation (new Vector3 (puntoDestinoEnElAire.x, 0, puntoDestinoEnElAire.z) - new Vector3 (gameObject.transform.position.x, 0, gameObject.transform.position.z));
										gameObject.transform.rotation = Quaternion.Slerp (gameObject.transform.rotation, targetRotation, Time.deltaTime * 20.0f);
										gameObject.GetComponent<Rigidbody> ().AddForce (gameObject.transform.forward * disPositionPlayer * 0.4f);
								}
			
								// The nearly vertical ray is slightly offset in x; a mask hit
								// gives a valid landing, a maskSub hit gives a point marked as not
								// found.
								Vector3 ptoExacto = Vector3.zero;
								Vector3 playerPos = gameObject.transform.position;
								Vector3 playerPosSuelo = new Vector3 (playerPos.x + 0.01f, 0, playerPos.z);
								Vector3 dirRayo = playerPosSuelo - playerPos;
								bool puntoEncontrado = false;
								RaycastHit rch;
								if (Physics.Raycast (playerPos, dirRayo, out rch, Mathf.Infinity, mask)) {
										ptoExacto = rch.point;					
										puntoEncontrado = true;					
								} else if (Physics.Raycast (playerPos, dirRayo, out rch, Mathf.Infinity, maskSub)) {
										ptoExacto = rch.point;	
										puntoEncontrado = false;
								}						
								NavMeshHit destinoMasCercano;
								// Valid landing points snap to the nearest navigation mesh
								// position before the preview is drawn.
								if (puntoEncontrado && NavMesh.SamplePosition (ptoExacto, out destinoMasCercano, Mathf.Infinity, -1)) {
										ptoExacto = destinoMasCercano.position;	
								}										
								trayectoriaLevitacion.setTipoTiroParabolico (tipoTiroParabolico.Levitacion);
								trayectoriaLevitacion.setMostrarTrayectoria (playerPos, ptoExacto, puntoEncontrado);
								
								// Fly energy drains 5 per second only over valid ground; when it
								// runs out, levitation ends as a jump to the previewed point and
								// the item slot is toggled.
								if (puntoEncontrado) {											
										gameObject.GetComponent<StatePlayer> ().decEnergiaFly (Time.deltaTime * 5f);
										if (gameObject.GetComponent<StatePlayer> ().getEnergiaFly () <= 0f) {
												liberarEstadoLevitacion ();
												int numSlot = gameObject.GetComponent<StatePlayer> ().slotSeleccionado ();
												gameObject.GetComponent<StatePlayer> ().cambiarEstadoItem (numSlot);
										}					
								}				
						}
				}
		
		
				/// <summary>
				/// Starts a plain move; a dead character, a disabled agent, a partial or invalid
				/// path, or a path ending more than 0.2 from the destination all leave the
				/// character where it is, though any approach is cancelled first.
				/// </summary>
				public void moverDestino (Vector3 destino, Vector3 rotacionDestino, float velocidad, bool mostrarTarget)
				{			
			
						accionAproximacion = false;
						if (gameObject.GetComponent<StatePlayer> ().getDeath ()) {
								return;
						}
						if (gameObject.GetComponent<NavMeshAgent> ().enabled) {								
								if (!hayCamino (destino) || !sePuedeLlegarAlPuntoExacto(destino)) {
										return;
								}
								// The destination marker is optional here; moverEnGrupo always
								// shows it.
								if (mostrarTarget) {
										efectoDeParticulaDestino (destino, rotacionDestino);
								}
								
												
								// Counters reset so trails and footprints start fresh on the first
								// side.
								accionMoverDestino = true;
								contFrame = 0;			
								piePisada = 1;
								contFrameHuella = 0;
								contFrameSonidoHuella = 0;
								piePisadaHuella = 1;
								// Plain moves aim for the exact point.
								agenteNavegacion.stoppingDistance = 0f;
								agenteNavegacion.speed = velocidad;
								agenteNavegacion.destination = destino;

								// The speed literal picks the clip: walk speeds, run speeds, or
								// 25, which also starts super run with a fresh fence sweep and
								// cooldown.
								if (velocidad == 2.8f || velocidad == 2.1f || velocidad == 1.9f) {
										gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Walk");
								} else if (velocidad == 7f || velocidad == 5.8f || velocidad == 5f) {
										gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run");
								} else {
										if (velocidad == 25f) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run 1");
												accionSuperRun = true;
												posicionPlayerAnterior = Vector3.zero;
												controlTiempo = 0;
										}
								}
						}
				}
		
		
		
				/// <summary>
				/// Group move: same checks as moverDestino, but it keeps the agent's current
				/// stopping distance, and a failed check sends the character to Idle with the agent
				/// stopped.
				/// </summary>
				public void moverEnGrupo (Vector3 destino, Vector3 rotacionDestino, float velocidad)
				{
						accionAproximacion = false;
						if (gameObject.GetComponent<StatePlayer> ().getDeath ()) {
								return;
						}
						if (gameObject.GetComponent<NavMeshAgent> ().enabled) {
								// sePuedeLlegarAlPuntoExacto sets stopping distance to 0, so the
								// value is saved here and restored once the checks pass.
								float stopDistance = agenteNavegacion.stoppingDistance;
								if (!hayCamino (destino) || !sePuedeLlegarAlPuntoExacto(destino)) {
										gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.Stop ();
										setAccionMoverDestino (false);
										return;
								}
								efectoDeParticulaDestino (destino, rotacionDestino);
				
								accionMoverDestino = true;
								contFrame = 0;			
								piePisada = 1;
								contFrameHuella = 0;
								contFrameSonidoHuella = 0;
								piePisadaHuella = 1;
								agenteNavegacion.stoppingDistance = stopDistance;
								agenteNavegacion.speed = velocidad;
								agenteNavegacion.destination = destino;
								// Update ends the group move within stopping distance of this
								// point.
								moverGrupo = true;
								destinoGrupo = destino;
								if (velocidad == 2.8f || velocidad == 2.1f || velocidad == 1.9f) {
										gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Walk");
								} else {
										if (velocidad == 7f || velocidad == 5.8f || velocidad == 5f) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run");
										}
								}
						}
				}
		
				/// <summary>
				/// Sends the character to a target object; an interaction point with zero stopping
				/// distance is used where the target has one, otherwise the character stops 1.1
				/// from the object. It does nothing if the agent is disabled.
				/// </summary>
				public void aproximacion (GameObject objTarget, float velocidad)
				{			
						if (gameObject.GetComponent<NavMeshAgent> ().enabled) {						
								accionAproximacion = true;
								contFrame = 0;			
								piePisada = 1;
								contFrameHuella = 0;
								contFrameSonidoHuella = 0;
								piePisadaHuella = 1;
								objDestino = objTarget;
								agenteNavegacion.speed = velocidad;
								// Marks targets whose destination is an interaction point rather
								// than the object itself.
								bool accionTargetSq = false;
								if (objTarget.GetComponent<Identidad> ().getId ().Equals ("Cofre")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<ControlCofre> ().puntoApertura.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("Cerradura")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<InteraccionPuerta2> ().posicionPonerLlave.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("PalancaAscensor")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<AccionarPalanacaAscensor> ().posicionAccionPalanca.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("PalancaVallaElectrica")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<AccionarPalanacaVallasElectricas> ().posicionAccionPalanca.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("PalancaTrampaFuego")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<AccionarPalancaTrampaFuego> ().posicionAccionPalanca.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("PalancaTrampaGas")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<AccionarPalancaTrampaGas> ().posicionAccionPalanca.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("PalancaTrampaPuas")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<AccionarPalancaTrampaPuas> ().posicionAccionPalanca.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("PalancaPuerta")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<InteraccionPuerta> ().posicionAccionPalanca.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("PalancaPuente")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<Puentes.InteraccionPuente> ().posicionAccionPalanca.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("Escondite")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<ControlEscondite> ().posicionEntradaBarril.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("Tirolina")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<ControlTirolina> ().posicionSubirEnTirolina.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("BolaEnergiaBoss")) {
										agenteNavegacion.stoppingDistance = 0f;
										agenteNavegacion.destination = objDestino.GetComponent<ControlBolaEnergiaBoss> ().posicionInteraccion.position;
										accionTargetSq = true;
								} else if (objTarget.GetComponent<Identidad> ().getId ().Equals ("Rock")) {
										agenteNavegacion.stoppingDistance = 0f;
										NavMeshHit nmh;
										if (NavMesh.FindClosestEdge (objDestino.transform.position, out nmh, NavMesh.AllAreas)) {
												agenteNavegacion.destination = nmh.position;
										}
								} else {				
										agenteNavegacion.stoppingDistance = 1.1f;					
										agenteNavegacion.destination = objDestino.transform.position;
								}			
				
								// Only path completeness is checked here, not the exact end point.
								if (hayCamino (agenteNavegacion.destination) == false) {
										agenteNavegacion.Stop ();
										setAccionMoverDestino (false);
										accionAproximacion = false;
										return;
								}
				
								Vector3 pto;
								// Decides which point the distance test compares against, to
								// choose the starting clip; when already within stopping distance
								// no clip is set.
								if (accionTargetSq) {
										pto = agenteNavegacion.destination;
								} else {
										pto = objDestino.transform.position;
								}
				
								if (Vector3.Distance (gameObject.transform.position, pto) > agenteNavegacion.stoppingDistance) {
										if (velocidad == 2.8f || velocidad == 2.1f || velocidad == 1.9f) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Walk");
										} else if (velocidad == 7f || velocidad == 5.8f || velocidad == 5f) {
												gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run");
										} else {
												if (velocidad == 25f) {
														gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Run 1");
														accionSuperRun = true;
														posicionPlayerAnterior = Vector3.zero;
														controlTiempo = 0;
												}
										}
								}
						}				
				}
		
				
				/// <summary>
				/// Moves instantly to a reachable destination, costing 20 teleport energy; the same
				/// path checks as moverDestino apply.
				/// </summary>
				public void teleTransportar (Vector3 destino)
				{
						accionAproximacion = false;
						if (gameObject.GetComponent<StatePlayer> ().getDeath ()) {
								return;
						}
						if (!hayCamino (destino) || !sePuedeLlegarAlPuntoExacto(destino)) {
								return;
						}
						GameObject efTeleTransportacion = Instantiate (efectTeletransportacion) as GameObject;
						efTeleTransportacion.transform.position = this.transform.position;
						Destroy (efTeleTransportacion, 1);
			
						Vector3 dir = destino - gameObject.transform.position;
						gameObject.transform.forward = dir;
						// The agent is disabled around the move so it does not hold the transform
						// at its old place, then re-enabled on the new spot with that spot as
						// destination.
						agenteNavegacion.enabled = false;
						gameObject.transform.position = destino;
						agenteNavegacion.enabled = true;
						agenteNavegacion.destination = destino;
						gameObject.GetComponent<StatePlayer> ().decEnergiaTeletransportacion (20);
				}
		
		
				/// <summary>
				/// Turns firing on or off and locks onto an object's transform, or onto the mouse
				/// when none is given; the preset 0.3 lets the first shot fire on the next Update.
				/// </summary>
				public void disparar (bool habilitar, int tipo, GameObject objetivo)
				{
			
						if (objetivo != null) {
								objetivoApuntado = objetivo.transform;
						} else {
								objetivoApuntado = null;
						}
			
						accionAproximacion = false;
						controlTiempo = 0.3f;
						accionDisparar = habilitar;
						tipoDisparo = tipo;
				}
		
				/// <summary>
				/// Fires one missile per Disparo animation: while that clip plays, further calls do
				/// nothing.
				/// </summary>
				public void dispararMissile (Vector3 objetivo)
				{
			
						accionMoverDestino = false;
						if (gameObject.GetComponent<AnimationController> ().animacionEjecutandose ("Disparo") == false) {
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Disparo");
								gameObject.GetComponent<Sonido.ControlSonido>().apagarAudio(0);
								gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);
				
								// The missile spawns at the left hand, spends one missile round
								// and is tagged with bullet type 6; its goal is pushed 8 units
								// past the aim point.
								GameObject obj = Instantiate (bulletMissile, posicionManoIzquierdaDisparo.position, Quaternion.identity) as GameObject;				
								gameObject.GetComponent<StatePlayer> ().decNumMunitionMissile ();
				
								Vector3 dir = objetivo - obj.transform.position;					
								obj.GetComponent<Bullet> ().propietarioBullet (transform.gameObject);
								obj.GetComponent<Bullet> ().tipoBullet = 6;								
								obj.transform.forward = dir;
								obj.GetComponent<Bullet> ().objetivo = objetivo + obj.transform.forward * 8;
						}
				}
		
				/// <summary>
				/// Starts a parabolic jump: the angle is in radians, and the agent stays disabled
				/// until Update lands the jump at endPos.
				/// </summary>
				public void saltar (float angulo, float velocidad, Vector3 iniPos, Vector3 endPos)
				{
						agenteNavegacion.enabled = false;
						anguloRad = angulo;
						Vo = velocidad;				
						posFinal = endPos;						
						posInic = iniPos;
						
						// The Vector2 points are converted to Vector3 with z 0, so this is the
						// horizontal xz distance.
						distancia = Vector3.Distance (
														new Vector2 (iniPos.x, iniPos.z),
														new Vector2 (endPos.x, endPos.z));
						alturaInicial = iniPos.y;			
			
						velocidadMovimiento = velocidadMax;
						distanciaMitad = distancia * 0.5f;
						// The step changes from max to min over half the distance: with 0.02 to
						// 0.04 and a 10 unit jump, the factor is 0.004 per tick.
						factorAceleracion = (velocidadMax - velocidadMin) / distanciaMitad;
			
						// The first sample sits one step into the arc, so the first Update tick
						// moves the character straight away.
						t = velocidadMovimiento;
						x = Vo * Mathf.Cos (anguloRad) * t;
						y = alturaInicial + (Vo * Mathf.Sin (anguloRad) * t - 4.9f * Mathf.Pow (t, 2));
			
						accionSalto = true;
						efectoFinalSalto = false;
						frameTranyectoria = 0;
						controlVelocidadSalto = 0;
		
						setModelo3DBaseSelected (false);
			
						hayAceleracionEnSalto = false;
						// Long jumps, over 8 units or over 4 units at more than 75 degrees, get
						// the sound, the start effect and the speed change; 6 units at 80 degrees
						// qualifies, 6 units at 60 does not.
						if (distancia > 8 || (distancia > 4f && angulo * Mathf.Rad2Deg > 75f)) {
								gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(1);
								hayAceleracionEnSalto = true;
								GameObject efInicio = Instantiate (efectInicioSalto, posInic, Quaternion.identity) as GameObject;
								efInicio.GetComponentInChildren<ParticleSystem> ().Play ();
								Destroy (efInicio, 2);
						}
				}
		
				/// <summary>
				/// Lets other code test whether a jump arc is still running.
				/// </summary>
				public bool estaSaltando ()
				{
						return accionSalto;
				}
		
				public bool estaAccionGolpe_Volar ()
				{
						return accionGolpe_Volar;
				}
		
				/// <summary>
				/// Levitation steps chosen by estado: 0 starts hovering in place, 1 shifts the
				/// target height, 2 sets the horizontal goal, 3 stops. Case 3 leaves the agent
				/// disabled; liberarEstadoLevitacion follows it with a jump that re-enables the
				/// agent on landing.
				/// </summary>
				public void flotarEnElAire (int estado, float dist, Vector3 p)
				{
						switch (estado) {
						case 0:
								gameObject.GetComponent<StatePlayer> ().setLevitando (true);
								distanciaSuelo = dist;			
								gameObject.GetComponent<NavMeshAgent> ().enabled = false;
								// The body becomes a dynamic rigidbody with drag 0.7, frozen
								// rotation and interpolation, so FixedUpdate can steer it with
								// forces.
								gameObject.GetComponent<Rigidbody> ().isKinematic = false;
								gameObject.GetComponent<Rigidbody> ().drag = 0.7f;				
								gameObject.GetComponent<Rigidbody> ().rigidbody.freezeRotation = true;
								gameObject.GetComponent<Rigidbody> ().rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
								// The goal starts at the current spot, so the body hovers until
								// case 2 sets a goal.
								puntoDestinoEnElAire = gameObject.transform.position;
								accionFlotarEnElAire = true;
								break;
						
						case 1:		
								// The height is kept at least 5 above the ground found below; with
								// ground at 2 and a request of 4 it becomes 7, and if the ray
								// misses, the floor of that clamp is 5.
								distanciaSuelo += dist;
								Vector3 ptoExacto = Vector3.zero;
								Vector3 playerPos = gameObject.transform.position;
								Vector3 playerPosSuelo = new Vector3 (playerPos.x + 0.01f, 0, playerPos.z);
								Vector3 dirRayo = playerPosSuelo - playerPos;
								RaycastHit rch;
								if (Physics.Raycast (playerPos, dirRayo, out rch, Mathf.Infinity, mask)) {
										ptoExacto = rch.point;					
								}
								if (distanciaSuelo < (ptoExacto.y + 5.0f)) {
										distanciaSuelo = ptoExacto.y + 5.0f;
								}
								puntoDestinoEnElAire = gameObject.transform.position;
								break;
						
						case 2:
								puntoDestinoEnElAire = p;
								break;
						
						case 3:
								efectPropulsorLevitacionLeft.GetComponent<ParticleSystem> ().Stop();
								efectPropulsorLevitacionRight.GetComponent<ParticleSystem> ().Stop();
								gameObject.GetComponent<StatePlayer> ().setLevitando (false);						
								// Restores the kinematic, undamped body without interpolation.
								gameObject.GetComponent<Rigidbody> ().isKinematic = true;
								gameObject.GetComponent<Rigidbody> ().drag = 0f;								
								gameObject.GetComponent<Rigidbody> ().rigidbody.freezeRotation = false;	
								gameObject.GetComponent<Rigidbody> ().rigidbody.interpolation = RigidbodyInterpolation.None;
								accionFlotarEnElAire = false;
								break;
						
						}
				}
		
				/// <summary>
				/// Head control steps chosen by estado: 0 detaches and spawns the head, 1 shifts
				/// its target height, 4 sets it outright, 2 sets the horizontal goal, 3 throws the
				/// head back to the body.
				/// </summary>
				public void controlHeadFlying (int estado, float dist, Vector3 p)
				{
						switch (estado) {
						// Stops movement, plays the detach clip and sound, and marks StatePlayer
						// as detached.
						case 0:if (gameObject.GetComponent<NavMeshAgent> ().enabled) {
										gameObject.GetComponent<NavMeshAgent> ().Stop ();
								}
								accionMoverDestino = false;				
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Desactiving");
								gameObject.GetComponent<Sonido.ControlSonido> ().configuracionSonido (1f, 10f, 100f);
								gameObject.GetComponent<Sonido.ControlSonido> ().ejecutarAudio (9);
								gameObject.GetComponent<StatePlayer> ().setDesacoplar ();
								// Each child whose identity id contains Head has its mesh hidden
								// and gets a flying head spawned half a unit above it;
								// headPlayerObj keeps the last one spawned.
								Component[] partes = gameObject.GetComponentsInChildren (typeof(Identidad));			
								for (int i = 0; i < partes.Length; i++) {
										Identidad p2 = (Identidad)partes [i];
										if (p2.getId ().Contains ("Head")) {
												partes [i].gameObject.GetComponent<SkinnedMeshRenderer> ().enabled = false;				
												headPlayerObj = Instantiate (headPlayer, partes [i].gameObject.transform.position + Vector3.up * 0.5f, partes [i].gameObject.transform.rotation) as GameObject;
												headPlayerObj.GetComponent<ControlEstadoHead> ().encenderEfectoPropulsor ();										
												headPlayerObj.GetComponent<controlObjetoLanzado>().setPropietarioObjeto(gameObject);
										}
								}											
								distanciaSuelo = dist;
								puntoDestinoEnElAire = headPlayerObj.transform.position;		
								// Switches the item slots to the secondary set before head control
								// starts.
								Metodos.switchSlotsSecundaryToPrimary (3);
								accionFlotarEnElAireHead = true;
								break;
						
						case 1:
								float deltaH = headPlayerObj.transform.position.y - gameObject.transform.position.y;
								// Height changes are refused once the head is more than 8 above
								// the body when raising, or more than 8 below when lowering.
								if (dist > 0 && deltaH > 8) {
										dist = 0;
								}
								if (dist < 0 && deltaH < -8) {
										dist = 0;
								}
								distanciaSuelo += dist;
				
							
								// The same 5 unit minimum above the ground under the head applies
								// as for body levitation.
								Vector3 ptoExacto = Vector3.zero;
								Vector3 headPos = headPlayerObj.transform.position;
								Vector3 headPosSuelo = new Vector3 (headPos.x + 0.01f, 0, headPos.z);
								Vector3 dirRayo = headPosSuelo - headPos;
								RaycastHit rch;
								if (Physics.Raycast (headPos, dirRayo, out rch, Mathf.Infinity, mask)) {
										ptoExacto = rch.point;					
								}				
								if (distanciaSuelo < (ptoExacto.y + 5.0f)) {
										distanciaSuelo = ptoExacto.y + 5.0f;
								}								
								puntoDestinoEnElAire = headPlayerObj.transform.position;
								break;
						
						// Sets an absolute target height, still clamped to 5 above the ground
						// under the head.
						case 4:
								distanciaSuelo = dist;
								Vector3 ptExacto = Vector3.zero;
								Vector3 headPosition = headPlayerObj.transform.position;
								Vector3 hedaPosSuelo = new Vector3 (headPosition.x + 0.01f, 0, headPosition.z);
								Vector3 dirRayo2 = hedaPosSuelo - headPosition;
								RaycastHit rch2;
								if (Physics.Raycast (headPosition, dirRayo2, out rch2, Mathf.Infinity, mask)) {
										ptExacto = rch2.point;						
								}			
								if (distanciaSuelo < (ptExacto.y + 5.0f)) {
										distanciaSuelo = ptExacto.y + 5.0f;
								}
								puntoDestinoEnElAire = headPlayerObj.transform.position;
								break;
						
						case 2:
								puntoDestinoEnElAire = p;
								break;
			
						case 3:				
								Vector3 destino = new Vector3 (this.transform.position.x, this.transform.position.y + 0.5f, this.transform.position.z);
								// Elevation angle from head to a point half a unit above the body.
								float angle = Vector3.Angle (destino - headPlayerObj.transform.position, new Vector3 (destino.x, 0, destino.z) - new Vector3 (headPlayerObj.transform.position.x, 0, headPlayerObj.transform.position.z));
								float angleYp = 0;
								// A body at or below the head gets a 60 degree throw; otherwise
								// the elevation plus 30 is used, capped at 89, so a 40 degree
								// climb throws at 70.
								if (destino.y <= headPlayerObj.transform.position.y) {
										angleYp = 60;
								} else {
										angleYp = angle + 30;
										if (angleYp > 90) {
												angleYp = 89;
										}
								}				
								float anguloEnRad = angleYp * Mathf.Deg2Rad;
								float vel = TiroParabolico.calcularVelocidadInicial (headPlayerObj.transform.position, destino, anguloEnRad);
								// If no launch speed fits the angle, the call returns and the head
								// stays airborne.
								if (float.IsNaN (vel)) {
										return;
								}
								headPlayerObj.GetComponent<ControlEstadoHead> ().apagarEfectoPropulsor (0);
								headPlayerObj.GetComponent<ControlEstadoHead> ().apagarEfectoPropulsor2 (0);
								headPlayerObj.GetComponent<ControlEstadoHead> ().apagarEfectoHolograma (0);
								// The effects are switched off and the head is thrown along a
								// parabola as a Head object; head control ends here.
								headPlayerObj.GetComponent<controlObjetoLanzado> ().lanzarObjeto (anguloEnRad, vel, headPlayerObj.transform.position, destino, tipoObjLanzado.Head);
								accionFlotarEnElAireHead = false;						
								break;
			
						}
			
			
				}
		
				/// <summary>
				/// Null until controlHeadFlying case 0 has spawned a head.
				/// </summary>
				public GameObject getHead ()
				{
						return headPlayerObj;
				}
		
				/// <summary>
				/// The hit effect spawns 0.2 above the hurt object and is removed after 1 s.
				/// </summary>
				private void generarEfectoHitEnemigo (GameObject objetoHerido)
				{
						GameObject efectHit = Instantiate (efectHitEnemigo, objetoHerido.transform.position + Vector3.up * 0.2f, Quaternion.identity) as GameObject;
						Destroy (efectHit, 1);		
				}
		
				/// <summary>
				/// Same hit effect at this character's position, also removed after 1 s.
				/// </summary>
				public void generarEfectoHitPlayer ()
				{					
						GameObject efectHit = Instantiate (efectHitEnemigo, gameObject.transform.position, Quaternion.identity) as GameObject;
						Destroy (efectHit, 1);
				}
		
				/// <summary>
				/// Hiding turns off every skinned renderer, the agent and the collider, and moves
				/// the character onto the hiding transform.
				/// </summary>
				public void esconderPersonaje (Transform escondite, bool esconder)
				{
						personajeEscondido = esconder;
						if (esconder == true) {
								gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(3);
								Component[] partes = gameObject.GetComponentsInChildren (typeof(SkinnedMeshRenderer));
								foreach (SkinnedMeshRenderer sk in partes) {				
										sk.enabled = false;
								}
								gameObject.GetComponent<NavMeshAgent> ().enabled = false;
								gameObject.GetComponent<BoxCollider> ().enabled = false;
								gameObject.GetComponent<StatePlayer> ().setEscondido (true);
								gameObject.transform.position = escondite.position;				
						} else {
								// Leaving needs escondite to carry ControlEscondite, since the
								// character comes back out at its barrel entry point.
								Component[] partes = gameObject.GetComponentsInChildren (typeof(SkinnedMeshRenderer));
								foreach (SkinnedMeshRenderer sk in partes) {				
										sk.enabled = true;
								}		
								gameObject.transform.position = escondite.gameObject.GetComponent<ControlEscondite> ().posicionEntradaBarril.position;
								gameObject.GetComponent<NavMeshAgent> ().enabled = true;
								gameObject.GetComponent<BoxCollider> ().enabled = true;
								gameObject.GetComponent<StatePlayer> ().setEscondido (false);
						}			
				}
		
				/// <summary>
				/// Swaps the body parts' materials and camouflage particles; nothing happens while
				/// hidden.
				/// </summary>
				public void hacerInvisible (bool invisible)
				{			
						if (personajeEscondido) {
								return;
						}

						// && binds tighter than ||, so the call returns when the requested state
						// already matches StatePlayer's.
						if (invisible == false && gameObject.GetComponent<StatePlayer> ().getInvisible () == false ||
								invisible == true && gameObject.GetComponent<StatePlayer> ().getInvisible () == true) {
								return;
						}				
			
						gameObject.GetComponent<StatePlayer> ().setInvisible (invisible);		
			
						SkinnedMeshRenderer[] partes = gameObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
						if (invisible) {					
								efectCamuflajeObj.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 10f, 500f);	
								efectCamuflajeObj.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);				
								for (int i = 0; i < tEfectCamuflaje.Length; i++) {
										tEfectCamuflaje [i].Play ();
								}
								// Only parts with these exact names change material; every one
								// gets invisible material 0.
								for (int i = 0; i < partes.Length; i++) {
										if (partes [i].name.Equals ("Vykos_B_Metal")) {
												partes [i].material = materialInvisible [0];
										}
										if (partes [i].name.Equals ("Vykos_B_Org")) {
												partes [i].material = materialInvisible [0];
										}
										if (partes [i].name.Equals ("Vykos_Hat")) {
												partes [i].material = materialInvisible [0];
										}
										if (partes [i].name.Equals ("Vykos_Head")) {
												partes [i].material = materialInvisible [0];
										}
								}
								// Update drains disguise time while this flag is set.
								accionDisfraz = true;
						} else {
								efectCamuflajeObj.GetComponent<Sonido.ControlSonido>().apagarAudio(0);				
								for (int i = 0; i < tEfectCamuflaje.Length; i++) {
										tEfectCamuflaje [i].Stop ();
								}
				
								// Normal materials go back by name: index 0, then 1, and 2 for the
								// last two parts.
								for (int i = 0; i < partes.Length; i++) {
										if (partes [i].name.Equals ("Vykos_B_Metal")) {
												partes [i].material = materialNormal [0];
										}
										if (partes [i].name.Equals ("Vykos_B_Org")) {
												partes [i].material = materialNormal [1];
										}
										if (partes [i].name.Equals ("Vykos_Hat")) {
												partes [i].material = materialNormal [2];
										}
										if (partes [i].name.Equals ("Vykos_Head")) {
												partes [i].material = materialNormal [2];
										}
								}
								accionDisfraz = false;
						}
			
				}
		
				/// <summary>
				/// Starting the burn is immediate; stopping is delayed 0.25 s through Update.
				/// </summary>
				public void quemarPlayer (bool quemar)
				{
						if (quemar) {
								efectBurnPlayer.Play ();		
						} else {
								accionApagarBurnPlayer = true;
						}
				}
		
				/// <summary>
				/// Hypnosis time drains in Update while the flag is on; this call does not check
				/// the remaining time.
				/// </summary>
				public void campoHipnosis (bool generar)
				{
						accionCampoHipnosis = generar;
						if (generar) {
								efectCampoHipnosis.SetActive (true);
						} else {
								efectCampoHipnosis.SetActive (false);
						}
				}
		
				public void efectoHamelin (bool activar)
				{
						// Repeated calls with the same state are ignored, so the animation and
						// StatePlayer change only on a real toggle.
						if (activar == accionCampoHamelin) {
								return;
						}
						efectHamelin.SetActive (activar);		
						accionCampoHamelin = activar;
						gameObject.GetComponent<StatePlayer> ().setEstaEjecutandoHamelin (activar);
						if (activar) {
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("IdleHamelin");
						} else {
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");
						}						
				}
		
				/// <summary>
				/// Drops a healing field at a point the agent can fully reach; partial or invalid
				/// paths and a dead character leave nothing.
				/// </summary>
				public void ponerCampoCurativo (Vector3 destino)
				{
						accionAproximacion = false;
						if (gameObject.GetComponent<StatePlayer> ().getDeath ()) {
								return;
						}		
						agenteNavegacion.CalculatePath (destino, path);
						if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid) {
								return;
						}		
			
						// The field is told its owner before it is placed.
						GameObject campoCurativo = Instantiate (efectCampoCurativo) as GameObject;
						campoCurativo.GetComponent<ControlCampoCurativo> ().setPlayerPropietario (gameObject);
						campoCurativo.transform.position = destino;
				}
		
				/// <summary>
				/// Places a carpet bomb model and its area at a fully reachable point, links them,
				/// plays Carpet1 and marks the bomb ready to detonate.
				/// </summary>
				public void ponerCarpetBomb (Vector3 destino, Quaternion rot)
				{
						accionAproximacion = false;
						if (gameObject.GetComponent<StatePlayer> ().getDeath ()) {
								return;
						}		
						agenteNavegacion.CalculatePath (destino, path);
						if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid) {
								return;
						}
						gameObject.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 10f, 500f);
						gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);

						carpetBombObj = Instantiate (carpetBomb, destino, rot) as GameObject;
						carpetBombObj.GetComponent<Item> ().setRotarCarpetBomb (false);	
						areaCarpetBomb = Instantiate (efectCarpetBomb) as GameObject;
						areaCarpetBomb.transform.position = destino;
						// The area controller gets the model, so detonation can act on both.
						areaCarpetBomb.GetComponent<ControlCarpetBomb> ().setModelo3DCarpetbomb (carpetBombObj);				
						gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Carpet1");

						// One bomb is taken from the count as it is placed.
						gameObject.GetComponent<StatePlayer> ().prepararDetonacionCarpetBomb (true);
						gameObject.GetComponent<StatePlayer> ().decNumeroCarpetBombs ();			
				}
		
				/// <summary>
				/// Only the area object is destroyed here; the model reference is cleared without
				/// destroying it.
				/// </summary>
				public void quitarCarpetBomb ()
				{
						Destroy (areaCarpetBomb);
						areaCarpetBomb = null;		
						carpetBombObj = null;
						gameObject.GetComponent<StatePlayer> ().prepararDetonacionCarpetBomb (false);			
				}
		
				/// <summary>
				/// A non-null result means a bomb is placed and waiting.
				/// </summary>
				public GameObject getCarpetBombPreparadaParaDetonar ()
				{
						return areaCarpetBomb;
				}
		
				/// <summary>
				/// With a placed bomb it triggers the area, stops movement and plays Carpet2; the
				/// ready flag is cleared either way.
				/// </summary>
				public void detonarCarpetBomb ()
				{
						if (areaCarpetBomb != null) {
								areaCarpetBomb.GetComponent<ControlCarpetBomb> ().ejecutarCarpetBomb ();
								if (agenteNavegacion.enabled) {
										agenteNavegacion.Stop ();
										setAccionMoverDestino (false);
								}
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Idle");					
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Carpet2");
						}				
						gameObject.GetComponent<StatePlayer> ().prepararDetonacionCarpetBomb (false);
				}
		
		
				/// <summary>
				/// Turns levitation into a jump to the previewed landing point.
				/// </summary>
				public void liberarEstadoLevitacion ()
				{
						// The preview values are read before levitation stops and the jump begins,
						// then the preview is destroyed.
						float anguloInicial = getTrayectoriaLevitacion ().anguloInicial ();
						float velocidadInicial = getTrayectoriaLevitacion ().velocidadInicial ();
						Vector3 origen = getTrayectoriaLevitacion ().posIni ();
						Vector3 posFinal = getTrayectoriaLevitacion ().posEnd ();
						flotarEnElAire (3, 0f, Vector3.zero);
						saltar (anguloInicial, velocidadInicial, origen, posFinal);
						getTrayectoriaLevitacion ().destruirEfectoTrayectoria ();
				}
			
			
				/// <summary>
				/// Called every frame by the attack block for Player3; it stops movement and the
				/// approach, then sets the punch clip.
				/// </summary>
				public void ataquePunchGround ()
				{
						if (gameObject.GetComponent<NavMeshAgent> ().enabled)
						{
								gameObject.GetComponent<NavMeshAgent> ().Stop ();
								setAccionMoverDestino (false);
								setAccionAproximacion (false);
						}
						
						gameObject.GetComponent<AnimationController> ().setClipAnimacion ("PunchGround");
				
						accionPunchGround = true;
				}
				
				/// <summary>
				/// Places the ground-punch effect on the ground below the right hand, 0.1 above the
				/// hit, or at the character when the ray misses.
				/// </summary>
				private void generarEfectoPunchGround ()
				{
						bool ptoColision = false;
						Vector3 pto = Vector3.zero;
						Vector3 mPos = posicionManoDerecha.position;
						Vector3 mPosSuelo = new Vector3 (mPos.x, -10, mPos.z);
						Vector3 dirRayo = mPosSuelo - mPos;
						RaycastHit rch;
						if (Physics.Raycast (mPos, dirRayo , out rch, Mathf.Infinity, mask)) {
								pto = rch.point;
								pto.y = pto.y + 0.1f;
								ptoColision = true;
						}						
						
						Vector3 puntoEfecto = Vector3.zero;
						if (ptoColision) {
								puntoEfecto = pto;
						} else {
								puntoEfecto = gameObject.transform.position;
						}
						
						GameObject efectPunch = Instantiate (efectPunchGround) as GameObject;
		
						RaycastHit hit;
						Vector3 posicionEfecto = new Vector3 (puntoEfecto.x, puntoEfecto.y + 1f, puntoEfecto.z);
						if (Physics.Raycast (posicionEfecto, -transform.up, out hit)) {
								// The effect's forward is projected onto the ground plane: with
								// any component at or above 0.1 it faces that way with the normal
								// as up; when every component is at or below 0.1, the later check
								// resets rotation to identity.
								Vector3 dir = efectPunch.transform.forward - (Vector3.Dot (efectPunch.transform.forward, hit.normal) * hit.normal);
								if (dir.x >= 0.1f || dir.y >= 0.1 || dir.z >= 0.1f) {
										Quaternion rot = Quaternion.LookRotation (dir, hit.normal);
										efectPunch.transform.rotation = rot;
								}
								if (dir.x <= 0.1f && dir.y <= 0.1f && dir.z <= 0.1) {
										efectPunch.transform.rotation = Quaternion.Euler (0, 0, 0);
								}
						}
						
						// The effect is positioned, plays its sound and is removed after 3 s.
						efectPunch.transform.position = puntoEfecto;
						efectPunch.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 10f, 100f);
						efectPunch.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);
						Destroy(efectPunch, 3);			
				}

				/// <summary>
				/// Returns true only for a complete path; a disabled agent gives false. It
				/// overwrites the shared path and leaves stopping distance as it was.
				/// </summary>
				public bool hayCamino (Vector3 destino)
				{
						float tempStopDistance = agenteNavegacion.stoppingDistance;	
						if (agenteNavegacion.enabled) {
								agenteNavegacion.CalculatePath (destino, path);
								agenteNavegacion.stoppingDistance = 0f;
								agenteNavegacion.stoppingDistance = tempStopDistance;
								if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid) {
										return false;
								} else {
										return true;
								}
						}
						return false;
				}
				
				/// <summary>
				/// Returns false when the path has no corners or ends more than 0.2 from the
				/// destination, for example 0.3 short; a disabled agent returns true.
				/// </summary>
				public bool sePuedeLlegarAlPuntoExacto(Vector3 destino)
				{
						if (gameObject.GetComponent<NavMeshAgent> ().enabled) {
								// Stopping distance is left at 0 after this call, which is why
								// moverEnGrupo saves and restores it.
								agenteNavegacion.stoppingDistance = 0f;
								agenteNavegacion.CalculatePath (destino, path);
								if (path.corners.Length > 0) {
										if(Vector3.Distance(path.corners[path.corners.Length - 1] ,destino) > 0.2f)
										{
												return false;
										}	
								}
								else
								{
										return false;	
								}
						}
						
						return true;
				}
				
				/// <summary>
				/// Sums the lengths between corners; zero or one corner gives 0.
				/// </summary>
				public float longitudPath(Vector3 destino)
				{
						float distanciaTotal = 0;
						if (gameObject.GetComponent<NavMeshAgent> ().enabled) {
								agenteNavegacion.CalculatePath (destino, path);								
								for (int ptoUno = 0; ptoUno < path.corners.Length - 1; ptoUno++) {
										distanciaTotal += Vector3.Distance (path.corners [ptoUno], path.corners [ptoUno + 1]);
								}
						}
						else
						{
								// A disabled agent reports a huge length, so comparisons treat
								// this character as very far away.
								distanciaTotal = 1E14f;
						}
						return distanciaTotal;
				}

				/// <summary>
				/// Keeps a single destination marker: the old one is destroyed immediately, and the
				/// new one is aligned to the surface normal from a ray cast down from 0.5 above.
				/// </summary>
				private void efectoDeParticulaDestino (Vector3 pos, Vector3 rotation)
				{
						if (efectoParticulaNavigationMeshObj != null) {
								DestroyImmediate (efectoParticulaNavigationMeshObj);
						}

						efectoParticulaNavigationMeshObj = Instantiate (efectoParticulaNavigationMesh) as GameObject;
						pos.Set (pos.x, pos.y,pos.z);
						
						RaycastHit rch;
						Vector3 posicionEfecto = new Vector3 (pos.x, pos.y + 0.5f, pos.z);
						if (Physics.Raycast (posicionEfecto, -Vector3.up, out rch)) {
								efectoParticulaNavigationMeshObj.transform.up = rch.normal;
						}
						
						
						efectoParticulaNavigationMeshObj.SetActive (true);
						efectoParticulaNavigationMeshObj.transform.position = pos;
						ParticleSystem[] sps = efectoParticulaNavigationMeshObj.GetComponentsInChildren<ParticleSystem> ();
						// Particles are cleared and then replayed so the marker restarts from the
						// beginning.
						for (int i = 0; i < sps.Length; i++) {
								sps [i].Clear ();
						}
						
						for (int i = 0; i < sps.Length; i++) {
								sps [i].Play ();
						}
				}

				public TiroParabolico getTrayectoriaLevitacion ()
				{
						return trayectoriaLevitacion;
				}
		
				/// <summary>
				/// Leaves a frozen copy of the whole character as a super-run afterimage: its
				/// movement, animation, state and this controller are disabled, and EfectosPlayer
				/// fades it.
				/// </summary>
				private void crearEstelaSuperRun ()
				{
						GameObject estelaSuperRun = Instantiate (gameObject) as GameObject;
						// With its tag cleared, tag lookups no longer match the clone.
						estelaSuperRun.tag = "Untagged";
						estelaSuperRun.GetComponent<Animation> ().enabled = false;
						estelaSuperRun.GetComponent<AnimationController> ().enabled = false;
						estelaSuperRun.GetComponent<StatePlayer> ().enabled = false;
						estelaSuperRun.GetComponent<NavMeshAgent> ().enabled = false;
						estelaSuperRun.GetComponent<BoxCollider> ().enabled = false;
						estelaSuperRun.GetComponent<ControlPersonaje> ().setProyectorPlayerSeleccinado (false);
						estelaSuperRun.GetComponent<ControlPersonaje> ().enabled = false;
						estelaSuperRun.GetComponent<EfectosPlayer> ().enabled = true;
						estelaSuperRun.GetComponent<EfectosPlayer> ().setEfectoDifunarSuperRun (true);
				}
		
				/// <summary>
				/// Casts ahead for the distance moved since last frame, for example 0.4 units, and
				/// if that ray meets a fence, puts the character back where it was and applies a
				/// backward fence hit.
				/// </summary>
				private void controlSuperRunVallasElectricas ()
				{
						float distanciaAux = 0;
						// The first frame after a super run starts has no previous sample, so it
						// only records the position.
						if (posicionPlayerAnterior != Vector3.zero) {
								float aux = Vector3.Magnitude (gameObject.transform.position - posicionPlayerAnterior);
								distanciaAux = aux;
								RaycastHit rch;									
								if (aux > 0) {
										if (Physics.Raycast (gameObject.transform.position, gameObject.transform.forward, out rch, distanciaAux))
										{
												Identidad id1 = rch.collider.gameObject.GetComponent<Identidad> ();
												if (id1 != null) {
														if (id1.getId ().Equals ("VallaElectrica")) {
																gameObject.GetComponent<NavMeshAgent> ().Stop ();
																gameObject.transform.position = posicionPlayerAnterior;
																golpeadoPorVallaElectrica (-1);
														}
												}
										}				
								}							
						}					
						posicionPlayerAnterior = gameObject.transform.position;							
				}
		
				/// <summary>
				/// Pushes the character away from an electric fence as a physics body and costs 2
				/// energy; the energy cost applies even when the agent is already off.
				/// </summary>
				public void golpeadoPorVallaElectrica (int ladoValla)
				{
						// Repeat hits during recovery are ignored, including the energy cost.
						if (accionGolpeDeVallaElectrica) {
								return;
						}
						if (gameObject.GetComponent<NavMeshAgent> ().enabled) {
								gameObject.GetComponent<NavMeshAgent> ().Stop ();
				
								gameObject.GetComponent<BoxCollider> ().enabled = false;
								gameObject.GetComponent<NavMeshAgent> ().enabled = false;
								gameObject.GetComponent<Rigidbody> ().isKinematic = false;									
								gameObject.GetComponent<Rigidbody> ().rigidbody.freezeRotation = true;					
								gameObject.GetComponent<Rigidbody> ().drag = 0.7f;				
				
								// ladoValla picks the push direction along forward; the super-run
								// sweep passes -1 to push backward.
								gameObject.GetComponent<Rigidbody> ().AddForce (ladoValla * gameObject.transform.forward * 400);
				
								gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Damage");
								accionGolpeDeVallaElectrica = true;
								controlTiempoGolpeValla = 0;				
						}		
						gameObject.GetComponent<StatePlayer> ().quitarEnergia (2);
				}
		
		
				/// <summary>
				/// A fire trap hit pushes the character with 400 times the given direction, plays
				/// Damage and burn effects, and costs 5 energy.
				/// </summary>
				public void golpeadoPorTrampaFuego (Vector3 direccionFuerza)
				{
						if (accionGolpeTrampa) {
								return;
						}
						// The physics push and trail happen only when the agent was enabled; the
						// animation, effects and energy cost apply either way.
						if (gameObject.GetComponent<NavMeshAgent> ().enabled) {
								gameObject.GetComponent<NavMeshAgent> ().Stop ();
				
								gameObject.GetComponent<NavMeshAgent> ().enabled = false;
								gameObject.GetComponent<BoxCollider> ().enabled = false;
								gameObject.GetComponent<Rigidbody> ().isKinematic = false;									
								gameObject.GetComponent<Rigidbody> ().rigidbody.freezeRotation = true;					
								gameObject.GetComponent<Rigidbody> ().drag = 0.7f;				
								
								gameObject.GetComponent<Rigidbody> ().AddForce (direccionFuerza * 400);	 
				
								accionGolpeTrampa = true;
								controlTiempoGolpeTrampa = 0;
								tipoGolpe = 0;
						}
						
						gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Damage");
						
						efectBurnPlayer.Play ();
						efectBurnPlayer.GetComponent<ControlSonido>().configuracionSonido(1f, 10f, 10f);
						efectBurnPlayer.GetComponent<ControlSonido>().ejecutarAudio(0);
						
						// Update stops the burn particles 0.25 s later.
						accionApagarBurnPlayer = true;
						gameObject.GetComponent<StatePlayer> ().quitarEnergia (5);
				}
		
		
				/// <summary>
				/// Same as the fire trap, with the gas trail and gas effect; Update stops the gas
				/// particles 0.2 s later.
				/// </summary>
				public void golpeadoPorTrampaGas (Vector3 direccionFuerza)
				{
						if (accionGolpeTrampa) {
								return;
						}
						if (gameObject.GetComponent<NavMeshAgent> ().enabled) {
								gameObject.GetComponent<NavMeshAgent> ().Stop ();
				
								gameObject.GetComponent<NavMeshAgent> ().enabled = false;
								gameObject.GetComponent<BoxCollider> ().enabled = false;
								gameObject.GetComponent<Rigidbody> ().isKinematic = false;									
								gameObject.GetComponent<Rigidbody> ().rigidbody.freezeRotation = true;					
								gameObject.GetComponent<Rigidbody> ().drag = 0.7f;				
								
								gameObject.GetComponent<Rigidbody> ().AddForce (direccionFuerza * 400);	 
				
								accionGolpeTrampa = true;
								controlTiempoGolpeTrampa = 0;
								tipoGolpe = 1;
						}
						gameObject.GetComponent<AnimationController> ().setClipAnimacion ("Damage");
								
						efectGasPlayer.Play ();
						efectGasPlayer.GetComponent<ControlSonido>().configuracionSonido(1f, 10f, 10f);
						efectGasPlayer.GetComponent<ControlSonido>().ejecutarAudio(0);
						
						accionApagarGasPlayer = true;
						gameObject.GetComponent<StatePlayer> ().quitarEnergia (5);
				}
		
		
				/// <summary>
				/// Spike traps throw the character along a knockback arc instead of a physics push.
				/// </summary>
				public void golpeadoPorTrampaPuas (Vector3 posicion, Vector3 direccionFuerza)
				{				
						ejecutarSaltoGoplePuas (posicion, direccionFuerza);		
				}
		

				/// <summary>
				/// The setters and getters below only read or write the flags that Update acts on.
				/// </summary>
				public void setProyectorPlayerSeleccinado (bool activo)
				{
						proyectorPlayerSeleccinado.SetActive (activo);
				}
		
				public void setModelo3DBaseSelected (bool activo)
				{
						modelo3DBasePlayerSelected.SetActive (activo);
				}
		
				public void setPlayerSelected (bool s)
				{
						playerSelected = s;
				}
		
				public bool getPlayerSelected ()
				{
						return playerSelected;
				}
		
				public void setAccionMoverDestino (bool accDest)
				{
						accionMoverDestino = accDest;
				}

				public void setAccionMoverEnGrupo (bool acc)
				{
						moverGrupo = acc;
				}
		
				public void setAccionAproximacion (bool accAprox)
				{
						accionAproximacion = accAprox;
				}
		
				public bool getAccionMoverDestino ()
				{
						return accionMoverDestino;
				}
		
				public bool getAccionMoverEnGrupo ()
				{
						return moverGrupo;
				}
		
				public bool getAccionAproximacion ()
				{
						return accionAproximacion;
				}
		
				/// <summary>
				/// Throws the character along an 80 degree arc, landing 1.5 units along the
				/// direction from posicionOrigen; any jump is cancelled and 10 energy is taken at
				/// the start.
				/// </summary>
				public void ejecutarSaltoGoplePuas (Vector3 posicionOrigen, Vector3 direccion)
				{
						accionSalto = false;			
						efectoFinalSalto = false;
						accionGolpe_Volar = true;
				
						gameObject.GetComponent<StatePlayer> ().quitarEnergia (10);
				
						anguloRad2 = 80 * Mathf.Deg2Rad;
				
						posInic2 = gameObject.transform.position;
						posFinal2 = posicionOrigen + direccion * 1.5f;
	
						// The launch speed comes from TiroParabolico for the fixed angle and the
						// two end points.
						Vo2 = TiroParabolico.calcularVelocidadInicial (posInic2, posFinal2, anguloRad2);
						distancia2 = Vector2.Distance (
														new Vector2 (posInic2.x, posInic2.z),
														new Vector2 (posFinal2.x, posFinal2.z));
						alturaInicial2 = posInic2.y;
						// The first sample sits one step in, as in saltar.
						t2 = velocidadKnockBackPlayer;
						x2 = Vo2 * Mathf.Cos (anguloRad2) * t2;
						y2 = alturaInicial2 + (Vo2 * Mathf.Sin (anguloRad2) * t2 - 4.9f * Mathf.Pow (t2, 2));			
						controlVelocidadVuelo = 0;	
			
						// The agent stays off until Update lands the arc.
						agenteNavegacion.enabled = false;
						setModelo3DBaseSelected (false);
				}
		
		
				/// <summary>
				/// Spawns alternating footprints and, for type 1, step sounds, each on its own
				/// frame counter.
				/// </summary>
				public void instanciarHuella (int tipo)
				{
						int fps;
						// Frame thresholds: type 0 uses 10 for Player3, 6 for Player2 and 5 for
						// others; type 1 uses 10 for Player3 and 5 for others.
						if (tipo == 0) {
								if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
										fps = 10;
								} else if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player2")) {
										fps = 6;
								} else {
										fps = 5;
								}
						} else {
								if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
										fps = 10;
								} else {
										fps = 5;
								}
						}
			
			
						int cambiador = 0;
						if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
								cambiador = 8;
						}
			
						// A counter fires once it exceeds its threshold, so the sound comes every
						// threshold plus 2 calls: every 7th call for Player1 running, every 20th
						// for Player3.
						if (contFrameSonidoHuella > fps + cambiador) {
								contFrameSonidoHuella = 0;
								if (tipo == 1) {
										float distMax = 5;
										// In the scene named Scene2, the step sound carries 10
										// units farther.
										if (Application.loadedLevelName == "Scene2") {
												distMax += 10;
										}
										gameObject.GetComponent<ControlSonido>().configuracionSonido(1f, distMax, 500f);
										gameObject.GetComponent<ControlSonido>().ejecutarAudio(2);		
								}
						} else {
								contFrameSonidoHuella++;
						}
			
						// Footprints come every threshold plus 2 calls, offset 0.15 along the
						// character's right axis, or 0.35 for Player3, on alternating sides.
						if (contFrameHuella > fps) {
								float desfase = 0.15f;
								if (gameObject.GetComponent<Identidad> ().getId ().Equals ("Player3")) {
										desfase = 0.35f;
								}
								GameObject huella = Instantiate (efectPisada, transform.position + gameObject.transform.right * desfase * piePisadaHuella, Quaternion.identity) as GameObject;				
				
								RaycastHit rch;
								Vector3 posicionEfecto = huella.transform.position;
								// The print is dropped onto the ground 0.01 above the hit and
								// aligned with the surface normal.
								if (Physics.Raycast (new Vector3 (posicionEfecto.x, huella.transform.position.y + 0.5f, huella.transform.position.z), -Vector3.up, out rch)) {
										huella.transform.position = new Vector3 (huella.transform.position.x, rch.point.y + 0.01f, huella.transform.position.z);									
										huella.transform.up = rch.normal;						
				
										// The angle between print and character forward gets its
										// sign from the x of the rotated vector, and the print is
										// turned by that angle plus 180 degrees.
										float angle = Vector3.Angle (huella.transform.forward, gameObject.transform.forward);
										Vector3 angle1 = Vector3.RotateTowards (huella.transform.forward, gameObject.transform.forward, 100, 100);
										if (angle1.x < 0) {
												angle *= -1;
										}				
										huella.transform.Rotate (new Vector3 (huella.transform.rotation.x, huella.transform.rotation.y + angle + 180, huella.transform.rotation.z));
								}
								contFrameHuella = 0;
								piePisadaHuella *= -1;
						} else {
								contFrameHuella++;
						}				
				}
		
				/// <summary>
				/// Boss knockback: cancels any jump, plays the impact effect and sound for type 0,
				/// plans a safe landing and launches the arc; knockbackMazoBoss adds 10 energy cost
				/// on landing.
				/// </summary>
				public void ejecutarKnockBackPlayer (Vector3 origen, int tipo)
				{
						accionSalto = false;			
						efectoFinalSalto = false;
						accionGolpe_Volar = true;						
						knockbackMazoBoss = true;			
			
						if (tipo == 0) {
								GameObject efImpacto = Instantiate (efectGolpeMazoBoss, gameObject.transform.position + Vector3.up * 0.5f, Quaternion.identity) as GameObject;
								Destroy (efImpacto, 1);
								gameObject.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 20f, 100f);
								gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(7);
						}
			
						inicializarParametrosTrayectoria (origen, tipo);
			
						agenteNavegacion.enabled = false;
						setModelo3DBaseSelected (false);
				}
		
				/// <summary>
				/// Searches for a flat, clear landing spot away from origen and sets the second arc
				/// set to reach it.
				/// </summary>
				private void inicializarParametrosTrayectoria (Vector3 origen, int tipoTrayectoria)
				{
						bool recalcularTrayectoria = true;
						RaycastHit rch = new RaycastHit ();
						int contadorIteraciones = 0;			
				
						posInic2 = gameObject.transform.position;
						float distanciaExpulsion = 0;
						// Type 0 throws 8 units at 30 degrees, steepened to 70 degrees when
						// something lies within 10 units in the push direction; other types throw
						// 10 units at 80 degrees.
						if (tipoTrayectoria == 0) {
								distanciaExpulsion = 8;
								anguloRad2 = 30 * Mathf.Deg2Rad;							
								if (Physics.Raycast (gameObject.collider.bounds.center, new Vector3 (posInic2.x, 0, posInic2.z) - new Vector3 (origen.x, 0, origen.z), out rch, 10)) {
										distanciaExpulsion = 8;									
										anguloRad2 = 70 * Mathf.Deg2Rad;							
								}
						} else {
								distanciaExpulsion = 10;
								anguloRad2 = 80 * Mathf.Deg2Rad;
						}
				
						Vector3 posAux;
						Vector3 direccion;
						// Each try pushes 0.1 farther away from origen horizontally: 8.0, then
						// 8.1, 8.2, and so on.
						do {
								contadorIteraciones++;	
								direccion = Vector3.Normalize (new Vector3 (posInic2.x, 0, posInic2.z) - new Vector3 (origen.x, 0, origen.z)) * distanciaExpulsion;						
								posFinal2 = new Vector3 (direccion.x, gameObject.transform.position.y, direccion.z);					
								posFinal2 += posInic2;
								// Each candidate is found by a ray straight down from 4 above it,
								// then snapped to the navigation mesh.
								posAux = new Vector3 (posFinal2.x, posFinal2.y + 4, posFinal2.z);
								distanciaExpulsion += 0.1f;
								recalcularTrayectoria = false;
								if (contadorIteraciones <= 200) {							
										if (Physics.Raycast (posAux, posFinal2 - posAux, out rch, Mathf.Infinity)) {
												posFinal2 = rch.point;
												NavMeshHit puntoNavMesh;
												if (NavMesh.SamplePosition (posFinal2, out puntoNavMesh, Mathf.Infinity, NavMesh.AllAreas)) {
														posFinal2 = puntoNavMesh.position;
												}	
												// A candidate passes only if a launch speed exists
												// and the sampled arc hits nothing but the
												// character.
												float velIni = TiroParabolico.calcularVelocidadInicial (posInic2, posFinal2, anguloRad2);
												if (!float.IsNaN (velIni)) {
														recalcularTrayectoria = trayectoriaParabolicaCorrecta (velIni, anguloRad2, posInic2, posFinal2);
												}																							 			
										} 
								} else {
										recalcularTrayectoria = true;
								}
								// Landing on the SubFloor layer also skips the arc test.
								if (rch.collider != null && rch.collider.gameObject.layer == LayerMask.NameToLayer ("SubFloor")) {
										recalcularTrayectoria = true;
								}
						} while(!superficieCorrecta (posAux) || !recalcularTrayectoria);		
						
						// The chosen spot is projected and snapped again; if more than 200 tries
						// were needed, the throw uses 80 degrees.
						RaycastHit rch2;
						if (Physics.Raycast (posAux, posFinal2 - posAux, out rch2, Mathf.Infinity)) {
								posFinal2 = rch2.point;
								NavMeshHit puntoNavMesh2;
								if (NavMesh.SamplePosition (posFinal2, out puntoNavMesh2, Mathf.Infinity, NavMesh.AllAreas)) {
										posFinal2 = puntoNavMesh2.position;
										if (contadorIteraciones > 200) {
												anguloRad2 = 80 * Mathf.Deg2Rad;							
										}
								}
						}			
									
						// Launch speed, horizontal distance and the first sample are set here as
						// in saltar.
						Vo2 = TiroParabolico.calcularVelocidadInicial (posInic2, posFinal2, anguloRad2);
						distancia2 = Vector2.Distance (
													new Vector2 (posInic2.x, posInic2.z),
													new Vector2 (posFinal2.x, posFinal2.z));
						alturaInicial2 = posInic2.y;
						t2 = velocidadKnockBackPlayer;
						x2 = Vo2 * Mathf.Cos (anguloRad2) * t2;
						y2 = alturaInicial2 + (Vo2 * Mathf.Sin (anguloRad2) * t2 - 4.9f * Mathf.Pow (t2, 2));			
						controlVelocidadVuelo = 0;				
				}
		
				/// <summary>
				/// Casts five rays downward, from p and from four points offset 0.5 in x and z, and
				/// rejects the spot if the listed pairs of hit heights differ by more than 0.1; for
				/// example, hits at 1.0 and 1.3 fail. A missed ray leaves that height at 0.
				/// </summary>
				private bool superficieCorrecta (Vector3 p)
				{
						Vector3 lPNE = Vector3.zero;
						Vector3 lPNO = Vector3.zero;
						Vector3 lPSE = Vector3.zero;
						Vector3 lPSO = Vector3.zero;
						Vector3 c2 = Vector3.zero;
				
						Vector3 lPNECol = new Vector3 (p.x, p.y, p.z);
						Vector3 lPNOCol = new Vector3 (p.x + 0.5f, p.y, p.z + 0.5f);
						Vector3 lPSECol = new Vector3 (p.x + 0.5f, p.y, p.z - 0.5f);
						Vector3 lPSOCol = new Vector3 (p.x - 0.5f, p.y, p.z + 0.5f);
						Vector3 lPCOCol = new Vector3 (p.x - 0.5f, p.y, p.z - 0.5f);
			
						Vector3 lPNEColSuelo = new Vector3 (p.x, p.y - 1, p.z);
						Vector3 lPNOColSuelo = new Vector3 (p.x + 0.5f, p.y - 1, p.z + 0.5f);
						Vector3 lPSEColSuelo = new Vector3 (p.x + 0.5f, p.y - 1, p.z - 0.5f);
						Vector3 lPSOColSuelo = new Vector3 (p.x - 0.5f, p.y - 1, p.z + 0.5f);
						Vector3 lPCOColSuelo = new Vector3 (p.x - 0.5f, p.y - 1, p.z - 0.5f);
			
						Vector3 dirRayo; 
						RaycastHit rch;
						dirRayo = lPNEColSuelo - lPNECol;
						if (Physics.Raycast (lPNECol, dirRayo, out rch, Mathf.Infinity)) {
								lPNE = rch.point;
						}
						dirRayo = lPNOColSuelo - lPNOCol;
						if (Physics.Raycast (lPNOCol, dirRayo, out rch, Mathf.Infinity)) {
								lPNO = rch.point;
						}
						dirRayo = lPSEColSuelo - lPSECol;
						if (Physics.Raycast (lPSECol, dirRayo, out rch, Mathf.Infinity)) {
								lPSE = rch.point;
						}
						dirRayo = lPSOColSuelo - lPSOCol;
						if (Physics.Raycast (lPSOCol, dirRayo, out rch, Mathf.Infinity)) {
								lPSO = rch.point;
						}													
						dirRayo = lPCOColSuelo - lPCOCol;
						if (Physics.Raycast (lPCOCol, dirRayo, out rch, Mathf.Infinity)) {
								c2 = rch.point;
						}
			
						if (Mathf.Abs (lPNE.y - lPNO.y) > 0.1f ||
								Mathf.Abs (lPNO.y - lPSE.y) > 0.1f ||
								Mathf.Abs (lPNO.y - lPSO.y) > 0.1f ||
								Mathf.Abs (lPNO.y - c2.y) > 0.1f ||
								Mathf.Abs (lPSE.y - lPSO.y) > 0.1f ||
								Mathf.Abs (lPSE.y - c2.y) > 0.1f ||
								Mathf.Abs (lPSO.y - c2.y) > 0.1f) {
								return false;
						}
						return true;
				}
		
				/// <summary>
				/// Steps the arc every 0.1 time units, maps each sample to world space as the jump
				/// does, and casts from the previous sample to the next; any hit other than the
				/// character fails. The local distance and height shadow the fields, which stay
				/// untouched.
				/// </summary>
				private bool trayectoriaParabolicaCorrecta (float VelocInic, float anguloRadianes, Vector3 posI, Vector3 posF)
				{
						Vector3 posFn = posI;
						Vector3 origen = posI;
						Vector3 posIAux = posI;
						float tAux = 0.1f;		
						// For Vo 10 at 30 degrees, the first sample is 0.866 along and the start
						// height plus 0.451 up.
						float distancia2 = Vector2.Distance (new Vector2 (posI.x, posI.z), new Vector2 (posF.x, posF.z));
						float alturaInicial2 = posI.y;		
						float aux = VelocInic * Mathf.Cos (anguloRadianes) * tAux;
						float aux2 = alturaInicial2 + (VelocInic * Mathf.Sin (anguloRadianes) * tAux - 4.9f * Mathf.Pow (tAux, 2));
						float auxZ = 0;
						// Sampling stops once the horizontal distance is reached, and the arc is
						// then accepted.
						while (aux < distancia2) { 
								auxZ = aux * (posF.z - posI.z) / (distancia2);
								aux = aux * (posF.x - posI.x) / (distancia2);						
								posFn = new Vector3 (aux, aux2, auxZ);
								posFn -= posIAux;
								posFn.x = posFn.x + posI.x;
								posFn.z = posFn.z + posI.z;
								posIAux += posFn;
								RaycastHit rch;
								// The first sample can equal the start, so no ray is cast for it.
								if (posIAux != origen) {
										if (Physics.Raycast (origen, posIAux - origen, out rch, Vector3.Magnitude (posIAux - origen))) {
												// Si la trayectoria colisiona con algo que no sea el propio player
												if (!rch.collider.gameObject.Equals (gameObject)) {				
														return false;
												}
										}
								}
								origen = posIAux;
								// Each later ray starts from the current sample.
								tAux += 0.1f;					
								aux = VelocInic * Mathf.Cos (anguloRadianes) * tAux;
								aux2 = alturaInicial2 + (VelocInic * Mathf.Sin (anguloRadianes) * tAux - 4.9f * Mathf.Pow (tAux, 2));
						}
						return true;
				}
		}
}
