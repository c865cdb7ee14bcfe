/*
 * Runs one enemy through a finite state machine built on AdvancedFSM. Initialize finds the three
 * players by tag and calls ConstructFSM, which creates each state object, gives it the shared
 * waypoint array, the NavMeshAgent and inspector settings, and registers which transition leads to
 * which state id. Each physics step, FSMFixedUpdate lets the current state reason, which may swap
 * the tracked player transform, and then act. Unity trigger callbacks read the touching object's
 * Identidad id, filter by the exact type of the current state and pass a numeric code to
 * recibeInteraccion. That method changes StateEnemy energy, hands data to the target state and
 * fires the transition. Public query methods let other code test the current state type.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Otros;

namespace Assets.Code.Enemigos.IA
{
	/// <summary>
	/// Holds one field per state so that the trigger handlers and recibeInteraccion can pass data
	/// to a state before its transition fires. Examples are hamelin, holograma, knockBack,
	/// impactMissile, impactPuas and damage.
	/// </summary>
	public class NPCController : AdvancedFSM
	{
		/// <summary>
		/// Chooses which variants get registered in ConstructFSM: Enemigo1 registers chase1 and
		/// stare1, and Enemigo2 registers chase2 and stare2.
		/// </summary>
		public tipoEnemigo TipoEnem;
		public float speedPatrol;
		/// <summary>
		/// ConstructFSM reads the transform of every entry, so each element must be assigned. The
		/// order is kept in the waypoint array that is shared by all states.
		/// </summary>
		public GameObject[] pointListPatrol;
		/// <summary>
		/// Handed to the patrol state unchanged, presumably one entry per patrol point in
		/// pointListPatrol.
		/// </summary>
		public float[]	timeWaitPointPatrol;
		/// <summary>
		/// Shared by the escape and burn states.
		/// </summary>
		public Transform[] pointListEscape;
		/// <summary>
		/// Shared by the patrol and escape states.
		/// </summary>
		public Transform[] pointListLost;
		/// <summary>
		/// A full cone angle in degrees. The hologram check in OnTriggerStay compares against half
		/// of it, so 90 allows targets up to 45 degrees either side of forward.
		/// </summary>
		public int anguloVision;
		/// <summary>
		/// Also used as the maximum raycast length in the hologram line-of-sight test.
		/// </summary>
		public int distanciaVision;
		public TipoPatrulla tipPatrulla;
		
		/// <summary>
		/// Passed with Bullet to chase1 and shoot, but not to chase2.
		/// </summary>
		public int tipoBullet;
		public GameObject Bullet;	
		
		//diferentes puntos de origen de los disparos de los enemigos
		public GameObject origenShooter;	
		
		/// <summary>
		/// Read and written only through setIdPlayerVisto and playerVisto. Initialize resets it to
		/// zero.
		/// </summary>
		private int idPlayerVisto = 0;
		/// <summary>
		/// Set from the Queso trigger while the enemy patrols, and exposed through getObjQueso.
		/// </summary>
		private GameObject objQueso;
		/// <summary>
		/// Cached in OnTriggerEnter just before recibeInteraccion(11) reads its position for the
		/// knockback state.
		/// </summary>
		private Transform puntoOrigenKnockBack;
		/// <summary>
		/// Cached in OnTriggerEnter just before recibeInteraccion(14) reads it, so case 14 needs a
		/// prior Cristal hit.
		/// </summary>
		private Transform puntoOrigenCristal;
		/// <summary>
		/// Cached just before recibeInteraccion(12) reads its forward vector.
		/// </summary>
		private Transform transformMissile;
		/// <summary>
		/// Cached in OnTriggerStay just before recibeInteraccion(15) reads its forward vector and
		/// position.
		/// </summary>
		private Transform transformTrampaPuas;
		
		/// <summary>
		/// Every state below is built in ConstructFSM. Only those passed to AddFSMState take part
		/// in the machine, so one chase variant and one stare variant per enemy type stay
		/// unregistered.
		/// </summary>
		private PatrolState patrol;
		private Chase1State chase1;
		private Chase2State chase2;
		private AttackState attack;
		private DeadState dead;
		private ReviewState review;
		private SmellState smell;
		private ReviewFullState reviewFull;
		private DesactivateState desactivate;
		private Stare1State stare1;
		private Stare2State stare2;
		private NoticeState notice;
		private HamelinState hamelin;
		private HologramaState holograma;
		private EscapeState escape;
		private BurnState burn;
		private DamageState damage;
		private ShootState shoot;
		private KnockBackState knockBack;
		private ImpactMissileState impactMissile;
		private ImpactPuasState impactPuas;
		
		/// <summary>
		/// Must finish before any FSMFixedUpdate, because ConstructFSM builds the states that
		/// CurrentState refers to.
		/// </summary>
		protected override void Initialize()
		{
			elapsedTime=0f;
			// Sets base-class timing fields. elapsedTime then grows by Time.deltaTime in
			// FSMUpdate.
			shootRate = 2.0f;
			//Get the target enemy(Player)
			GameObject objPlayer = null;
			// playerTransform starts as Player1. The current state's Reason may replace it on
			// later steps.
			objPlayer = GameObject.FindGameObjectWithTag("Player1");	
			playerTransform = objPlayer.transform;
			// The players are stored at indices 1 to 3, so index 0 is left untouched here. The
			// hypnosis and Hamelin code index this array with the player number, 1 to 3.
			tPlayerTransform[1] = GameObject.FindGameObjectWithTag("Player1").transform;
			tPlayerTransform[2] = GameObject.FindGameObjectWithTag("Player2").transform;
			tPlayerTransform[3] = GameObject.FindGameObjectWithTag("Player3").transform;
			
			if (!playerTransform) 
				print ("Player doesn't exist.. Please add one with Tag named 'Player'");
			
			//Get the turret head object
			bulletSpawnPoint = gameObject.transform.GetChild(0).transform; // Hardcoded to retrieve first child
			
			// Resets the seen-player id before the states are built.
			idPlayerVisto = 0;
			
			// Runs last, after the inspector arrays and player transforms are in place, because
			// the state setters read them.
			ConstructFSM();
		}
		
		protected override void FSMUpdate()
		{
			// Accumulates frame time only. Reasoning and acting happen in the fixed-step callback.
			elapsedTime += Time.deltaTime;
		}
		
		protected override void FSMFixedUpdate()
		{
			// Reason runs first and its returned transform overwrites playerTransform, so Act in
			// the same step works on the player that Reason chose.
			playerTransform = CurrentState.Reason(playerTransform,this.transform,tPlayerTransform);
			CurrentState.Act(playerTransform, this.transform);
		}
		
		/// <summary>
		/// The public entry point for states and other scripts to request a transition. It forwards
		/// to the base PerformTransition, which looks the transition up in the current state's
		/// table.
		/// </summary>
		public void SetTransition(Transition t) 
		{ 
			PerformTransition(t); 
		}
		
		/// <summary>
		/// Builds every state and then registers them. The #region below only configures; states
		/// enter the machine solely through the AddFSMState calls at the end.
		/// </summary>
		private void ConstructFSM()
		{
			//pass the points when the enemy have to Patrol
			Transform[] waypoints = new Transform[pointListPatrol.Length];
			// Copies the patrol GameObjects into a Transform array in the same order. A pool of 3
			// points gives waypoints[0..2].
			int i = 0;
			foreach(GameObject obj in pointListPatrol)
			{
				waypoints[i] = obj.transform;
				i++;
			}
			
			//estados
			#region Estados
			patrol = new PatrolState(waypoints);
			// patrol is the only state given the patrol wait times, lost points and speed.
			patrol.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			patrol.setCampoVision(anguloVision,distanciaVision);
			patrol.setTipoPatrulla(tipPatrulla);
			patrol.setTimeWaitPointPatrol(timeWaitPointPatrol);
			patrol.setPointListLost(pointListLost);
			patrol.setSpeedPatrol(speedPatrol);
			// Chasing is the target id for both enemy types. Which chase class answers to it
			// depends on TipoEnem in the registration below.
			patrol.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
			patrol.AddTransition(Transition.Noticed, FSMStateID.Noticing);
			patrol.AddTransition(Transition.SmellSomething, FSMStateID.Smelling);
			// NoHealth maps to Dead in every state table, because recibeInteraccion fires it
			// whenever energy is zero or below.
			patrol.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			patrol.AddTransition(Transition.Alerted, FSMStateID.ReviewFull);
			patrol.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			patrol.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			patrol.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			patrol.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			patrol.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			patrol.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			patrol.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			patrol.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			patrol.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			
			chase1 = new Chase1State(waypoints);
			chase1.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			chase1.setCampoVision(anguloVision,distanciaVision);
			// chase1 gets the bullet prefab, while chase2 instead gets a ShootPlayer route to the
			// Shooting state.
			chase1.setBullet(Bullet,tipoBullet);
			chase1.AddTransition(Transition.ReachPlayer, FSMStateID.Attacking);
			chase1.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			chase1.AddTransition(Transition.Stared, FSMStateID.Staring);
			chase1.AddTransition(Transition.ReachFinished, FSMStateID.Review);
			chase1.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			chase1.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			chase1.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			chase1.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			chase1.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			chase1.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			chase1.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			chase1.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			chase1.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			chase2 = new Chase2State(waypoints);
			chase2.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			chase2.setCampoVision(anguloVision,distanciaVision);
			chase2.AddTransition(Transition.ReachPlayer, FSMStateID.Attacking);
			chase2.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			chase2.AddTransition(Transition.Stared, FSMStateID.Staring);
			chase2.AddTransition(Transition.ReachFinished, FSMStateID.Review);
			chase2.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			chase2.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			chase2.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			chase2.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			chase2.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			chase2.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			chase2.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			chase2.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			chase2.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			// ShootPlayer exists only for the Enemigo2 chase and stare variants. ShootState's
			// exits lead back to Chasing, Escaping, impacts, Damaging or Dead.
			chase2.AddTransition(Transition.ShootPlayer, FSMStateID.Shooting);
			
			attack = new AttackState(waypoints);
			attack.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			// The attack state can return to Chasing on SawPlayer and otherwise leaves only
			// through the shared hazard and damage transitions.
			attack.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);

			attack.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			attack.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			attack.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			attack.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			attack.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			attack.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			attack.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			attack.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			attack.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			attack.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			// DeadState receives this GameObject. recibeInteraccion calls its tipoMuerte before
			// knockback, missile, spike and rock outcomes.
			dead = new DeadState(this.gameObject);
			dead.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			// Gives the dead state a mapping for the NoHealth that recibeInteraccion keeps firing
			// while energy stays at zero or below.
			dead.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			
			review = new ReviewState(waypoints);
			review.setCampoVision(anguloVision,distanciaVision);
			review.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			// Both review states return to Patrolling on ReviewFinished, and that closes the loop
			// patrol to chase to review to patrol.
			review.AddTransition(Transition.ReviewFinished, FSMStateID.Patrolling);
			review.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
			review.AddTransition(Transition.Alerted, FSMStateID.ReviewFull);
			review.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			review.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			review.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			review.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			review.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			review.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			review.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			review.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			review.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			review.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			smell = new SmellState(waypoints);
			smell.setCampoVision(anguloVision,distanciaVision);
			smell.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			smell.AddTransition(Transition.SmellFinished, FSMStateID.Patrolling);
			smell.AddTransition(Transition.Alerted, FSMStateID.ReviewFull);
			smell.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			smell.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			smell.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			smell.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			smell.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			smell.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			smell.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			smell.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			smell.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			smell.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			reviewFull = new ReviewFullState(waypoints);
			reviewFull.setCampoVision(anguloVision,distanciaVision);
			reviewFull.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			reviewFull.AddTransition(Transition.ReviewFinished, FSMStateID.Patrolling);
			reviewFull.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
			reviewFull.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			// reviewFull maps Alerted back to its own id. recibeInteraccion also calls
			// reviewFull.reiniciarStat when damage arrives in this state.
			reviewFull.AddTransition(Transition.Alerted, FSMStateID.ReviewFull);
			reviewFull.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			reviewFull.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			reviewFull.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			reviewFull.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			reviewFull.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			reviewFull.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			reviewFull.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			reviewFull.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			reviewFull.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			desactivate= new DesactivateState(waypoints);
			desactivate.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			desactivate.AddTransition(Transition.DesactivateFinished, FSMStateID.Patrolling);
			// The self mapping pairs with case 1 of recibeInteraccion, which calls
			// desactivate.reiniciarStat before firing Desactivated again.
			desactivate.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			// From here on, several states send Alerted to Desactivating rather than to
			// ReviewFull.
			desactivate.AddTransition(Transition.Alerted, FSMStateID.Desactivating);
			desactivate.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			desactivate.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			desactivate.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			desactivate.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			desactivate.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			desactivate.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			stare1 = new Stare1State(waypoints);
			stare1.setCampoVision(anguloVision,distanciaVision);
			stare1.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			stare1.AddTransition(Transition.StareFinished, FSMStateID.Patrolling);
			stare1.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
			stare1.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			stare1.AddTransition(Transition.Alerted, FSMStateID.Desactivating);
			stare1.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			stare1.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			stare1.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			stare1.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			stare1.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			stare1.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			stare1.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			stare1.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			stare1.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			stare2 = new Stare2State(waypoints);
			stare2.setCampoVision(anguloVision,distanciaVision);
			stare2.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			stare2.AddTransition(Transition.StareFinished, FSMStateID.Patrolling);
			stare2.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
			stare2.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			stare2.AddTransition(Transition.Alerted, FSMStateID.Desactivating);
			stare2.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			stare2.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			stare2.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			stare2.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			stare2.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			stare2.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			stare2.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			stare2.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			stare2.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			stare2.AddTransition(Transition.ShootPlayer, FSMStateID.Shooting);
			
			notice = new NoticeState(waypoints);
			notice.setCampoVision(anguloVision,distanciaVision);
			notice.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			notice.AddTransition(Transition.NoticedFinished, FSMStateID.Patrolling);
			notice.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
			notice.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			notice.AddTransition(Transition.Alerted, FSMStateID.Desactivating);
			notice.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			notice.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			notice.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			notice.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			notice.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			notice.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			notice.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			notice.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			notice.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			// Noticed maps back to Noticing, so a repeated notice keeps the state on the same id.
			notice.AddTransition(Transition.Noticed, FSMStateID.Noticing);
			
			hamelin = new HamelinState(waypoints);
			hamelin.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			// Leaving a Hamelin field is handled in OnTriggerExit, which fires GetHamelinFinished
			// and so lands in Desactivating.
			hamelin.AddTransition(Transition.GetHamelinFinished, FSMStateID.Desactivating);
			hamelin.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			hamelin.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			hamelin.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			hamelin.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			hamelin.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			hamelin.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			// HologramaState also receives this GameObject. OnTriggerStay gives it the hologram
			// transform and a fixed 1.8 minimum distance.
			holograma = new HologramaState(waypoints,this.gameObject);
			holograma.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			holograma.AddTransition(Transition.GetHologramaFinished, FSMStateID.Desactivating);
			holograma.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			holograma.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			holograma.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			holograma.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			holograma.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			holograma.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			escape = new EscapeState(waypoints);
			escape.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			escape.setListPointsEscape(pointListEscape);
			escape.setPointListLost(pointListLost);
			// After an escape the enemy goes to a full review instead of patrolling.
			escape.AddTransition(Transition.EscapeFinished, FSMStateID.ReviewFull);
			escape.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			escape.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			escape.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			escape.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			escape.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			escape.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			escape.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			// The burn table has no finish transition. It leaves only on knockback, missile,
			// spikes, NoHealth or Damaged.
			burn = new BurnState(waypoints,this.gameObject);
			burn.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			burn.setListPointsEscape(pointListEscape);
			burn.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			burn.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			burn.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			burn.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			burn.AddTransition(Transition.Damaged, FSMStateID.Damaging);
					
			// DamageState is told the state the enemy was in through setEstadoActual before
			// Damaged fires, and its wide table lets it return to most behaviours.
			damage = new DamageState(waypoints);
			damage.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			damage.AddTransition(Transition.Alerted, FSMStateID.ReviewFull);
			damage.AddTransition(Transition.ReachPlayer, FSMStateID.Attacking);
			damage.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
			damage.AddTransition(Transition.ReachFinished, FSMStateID.Review);
			damage.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			damage.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			damage.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			damage.AddTransition(Transition.GetHamelin, FSMStateID.Hameling);
			damage.AddTransition(Transition.GetHolograming, FSMStateID.Holograming);
			damage.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			damage.AddTransition(Transition.Stared, FSMStateID.Staring);
			damage.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			damage.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			damage.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			damage.AddTransition(Transition.Noticed, FSMStateID.Noticing);
			// From damage, ShootPlayer leads to Chasing rather than to Shooting.
			damage.AddTransition(Transition.ShootPlayer, FSMStateID.Chasing);
			damage.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			
			shoot = new ShootState(waypoints);
			shoot.setCampoVision(anguloVision,distanciaVision);
			shoot.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
			shoot.setBullet(Bullet,tipoBullet);
			// Shares the single origenShooter object with the shoot state.
			shoot.setOrigenDisparo(origenShooter); //establece los diferentes origenes de los disparos de los enemigos
			shoot.AddTransition(Transition.KnockBacked, FSMStateID.KnockBacking);
			shoot.AddTransition(Transition.MissileImpacted, FSMStateID.MissileImpacting);
			shoot.AddTransition(Transition.PuasImpacted, FSMStateID.PuasImpacting);
			shoot.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
			shoot.AddTransition(Transition.NeedEscape, FSMStateID.Escaping);
			shoot.AddTransition(Transition.Damaged, FSMStateID.Damaging);			
			shoot.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			
			// The three impact states receive the GameObject and get their impact data from
			// recibeInteraccion just before their transition fires.
			knockBack = new KnockBackState(waypoints, gameObject);
			knockBack.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());			
			knockBack.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			knockBack.AddTransition(Transition.Alerted, FSMStateID.Desactivating);
			knockBack.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			knockBack.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			knockBack.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			impactMissile = new ImpactMissileState(waypoints, gameObject);
			impactMissile.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());			
			impactMissile.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			impactMissile.AddTransition(Transition.Alerted, FSMStateID.Desactivating);
			impactMissile.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			impactMissile.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			impactMissile.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			
			impactPuas = new ImpactPuasState(waypoints, gameObject);
			impactPuas.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());			
			impactPuas.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
			impactPuas.AddTransition(Transition.Alerted, FSMStateID.Desactivating);
			impactPuas.AddTransition(Transition.NoHealth, FSMStateID.Dead);
			impactPuas.AddTransition(Transition.NeedEscapeBurn, FSMStateID.Burning);
			impactPuas.AddTransition(Transition.Damaged, FSMStateID.Damaging);
			#endregion
			
			// patrol is registered first. TipoEnem decides which of chase1 or chase2 and stare1 or
			// stare2 are added, and for any other value neither of a pair is added.
			AddFSMState(patrol);
			if(TipoEnem == tipoEnemigo.Enemigo1) AddFSMState(chase1);
			else if(TipoEnem == tipoEnemigo.Enemigo2) AddFSMState(chase2);
			AddFSMState(review);
			AddFSMState(reviewFull);
			AddFSMState(smell);
			AddFSMState(desactivate);
			if(TipoEnem == tipoEnemigo.Enemigo1) AddFSMState(stare1);
			else if(TipoEnem == tipoEnemigo.Enemigo2) AddFSMState(stare2);
			AddFSMState(notice);
			AddFSMState(hamelin);
			AddFSMState(holograma);
			AddFSMState(escape);
			AddFSMState(burn);
			AddFSMState(damage);
			AddFSMState(attack);
			AddFSMState(shoot);
			AddFSMState(knockBack);
			AddFSMState(impactMissile);
			AddFSMState(impactPuas);
			// dead is registered last, after every state that maps NoHealth to it.
			AddFSMState(dead);
		}
		
		/*----------------- INICIO DETECCION Y RAYCAST DE LOS ENEMIGOS -------------------------*/
		#region Detection and Raycast		
		
		private void OnTriggerEnter(Collider other) 
		{				
			// Objects without an Identidad component are ignored. Every branch below matches its
			// string id exactly.
			Identidad objInteraccion = other.gameObject.GetComponent<Identidad>();
			if(objInteraccion!=null){
				
				// A bullet counts only if it has an owner and that owner is not this enemy, so the
				// enemy's own shots do no harm. It goes through the shared damage path as code 0.
				if(objInteraccion.getId().Equals("Bullet")){
					if(other.gameObject.GetComponent<Bullet>().getPropietarioBullet()!=null&&
					   !other.gameObject.GetComponent<Bullet>().getPropietarioBullet().Equals(this.gameObject)){					
						recibeInteraccion(0);
					}
				}
				
				if(objInteraccion.getId().Equals("Rock")){
					// A rock only hurts while its state is enElAire, so resting rocks that are
					// touched do nothing.
					if(other.gameObject.GetComponent<EstadoPiedra>().getEstado()==estadoDeLaPiedra.enElAire){
						recibeInteraccion(7);
					}
				}				
				
				if(objInteraccion.getId().Equals("BulletTorreta")){
					// Turret shots set the enemy on fire only in these behaviour states. They are
					// ignored in Burn, Damage, Dead, Shoot, Escape-free impact states and others
					// not listed.
					if(CurrentState.GetType().Equals(typeof(PatrolState))||
						CurrentState.GetType().Equals(typeof(NoticeState))||				
						CurrentState.GetType().Equals(typeof(Chase1State))||
						CurrentState.GetType().Equals(typeof(Chase2State))||
						CurrentState.GetType().Equals(typeof(EscapeState))||
						CurrentState.GetType().Equals(typeof(AttackState))||
						CurrentState.GetType().Equals(typeof(ReviewState))||
						CurrentState.GetType().Equals(typeof(SmellState))||
						CurrentState.GetType().Equals(typeof(ReviewFullState))||
						CurrentState.GetType().Equals(typeof(DesactivateState))||
						CurrentState.GetType().Equals(typeof(HamelinState))||
						CurrentState.GetType().Equals(typeof(HologramaState))||
						CurrentState.GetType().Equals(typeof(Stare1State))||
						CurrentState.GetType().Equals(typeof(Stare2State)))
					{					
						recibeInteraccion(10);
					}
				}
				
				if(objInteraccion.getId().Equals("knockback")){
					// The transform is stored before the call so that case 11 can read its
					// position as the impact origin.
					puntoOrigenKnockBack = other.collider.transform;
					recibeInteraccion(11);
				}
				
				if(objInteraccion.getId().Equals("Missile")){
					transformMissile = other.collider.transform;
					recibeInteraccion(12);
				}
				
				if(objInteraccion.getId().Equals("Cristal")){
					// A crystal hits only while not at rest, according to getEnReposo.
					if(!other.collider.gameObject.GetComponent<ControlCristal>().getEnReposo()){
						puntoOrigenCristal = other.collider.transform;
						recibeInteraccion(14);
					}
				}			
			}
		}
		
		/// <summary>
		/// Runs every physics step while overlapping. Energy drains here, from BombaGas, CarpetBomb
		/// and TrampaGas, repeat each step for as long as the contact lasts.
		/// </summary>
		private void OnTriggerStay(Collider other) 
		{		
			Identidad objInteraccion = other.gameObject.GetComponent<Identidad>();			
			if(objInteraccion!=null){
				
				if(objInteraccion.getId().Equals("TrampaRatones")){ //CHEQUEO DE RATONES								
					// The mousetrap fires only when it is not already rotating and when the enemy
					// is within 0.5 units on the ground plane. For example, a trap at x 1, z 1 and
					// an enemy at x 1.3, z 1.3 are about 0.42 apart, so the trap fires.
					if(!other.gameObject.GetComponent<Item>().estaRotandoTrampa()){	
						Vector3 trampaRatonPos = other.gameObject.transform.position;
						if(Vector2.Distance(new Vector2(trampaRatonPos.x,other.gameObject.transform.position.z ),
								new Vector2(this.gameObject.transform.position.x, this.gameObject.transform.position.z))<.5f){
							// Plays the trap animation and applies code 6, which removes 100
							// energy.
							other.gameObject.animation.Play("AccionarTrampa");
							recibeInteraccion(6);		
						}				
					}
				}
				
				if(objInteraccion.getId().Equals("campoHipnosisPlayer1")||
				   objInteraccion.getId().Equals("campoHipnosisPlayer2")||
				   objInteraccion.getId().Equals("campoHipnosisPlayer3")){//CHEQUEO DE LOS PLAYERS
					
							// Maps the hypnosis field id to the player index in tPlayerTransform
							// and to the Identidad id expected on that player.
							int playerEncontrado = 0;
							string tagPlayer = string.Empty;
							if(objInteraccion.getId().Equals("campoHipnosisPlayer1")){
								playerEncontrado = 1;
								tagPlayer = "Player1";
							}
							else if(objInteraccion.getId().Equals("campoHipnosisPlayer2")){
								playerEncontrado = 2;
								tagPlayer = "Player2";
							}
							else if (objInteraccion.getId().Equals("campoHipnosisPlayer3")){
								playerEncontrado = 3;
								tagPlayer = "Player3";
							}
						
							// The two Vector3.up terms cancel, so this is simply player position
							// minus enemy position. Enemy (0,0,0) and player (3,0,4) give (3,0,4).
							Vector3 direction = tPlayerTransform[playerEncontrado].position+Vector3.up-(transform.position+Vector3.up);
							RaycastHit hit;
							// The ray has no length limit. Only the first collider hit counts, so
							// a wall between enemy and player blocks the hypnosis.
							if (Physics.Raycast (transform.position, direction, out hit)){
								if(hit.collider.gameObject.GetComponent<Identidad>()!=null&&hit.collider.gameObject.GetComponent<Identidad>().getId().Equals(tagPlayer)){
									// Code 1 fires Desactivated unless the enemy is under Hamelin.
									recibeInteraccion(1);							
								}
							}
				}
				
				if(objInteraccion.getId().Equals("Queso")){
					// Cheese is noticed only while patrolling. The object is stored first so the
					// smell state can fetch it through getObjQueso.
					if(CurrentState.GetType().Equals(typeof(PatrolState))){						
						setObjQueso(other.gameObject);
						recibeInteraccion(3);
					}
				}
				
				if(objInteraccion.getId().Equals("campoHamelinPlayer1")||
				   objInteraccion.getId().Equals("campoHamelinPlayer2")||
				   objInteraccion.getId().Equals("campoHamelinPlayer3")){
					// HamelinState is not in this list, so once the enemy is following, further
					// steps in the same field do not raise the follower count again.
					if(CurrentState.GetType().Equals(typeof(PatrolState))||
						CurrentState.GetType().Equals(typeof(Chase1State))||
						CurrentState.GetType().Equals(typeof(Chase2State))||						
						CurrentState.GetType().Equals(typeof(AttackState))||
						CurrentState.GetType().Equals(typeof(ReviewState))||
						CurrentState.GetType().Equals(typeof(SmellState))||
						CurrentState.GetType().Equals(typeof(ReviewFullState))||
						CurrentState.GetType().Equals(typeof(NoticeState))||
						CurrentState.GetType().Equals(typeof(Stare1State))||
						CurrentState.GetType().Equals(typeof(Stare2State)))
					{	
						Transform playerHamelin = null;
						if(objInteraccion.getId().Equals("campoHamelinPlayer1")){ playerHamelin = tPlayerTransform[1];}
						else if(objInteraccion.getId().Equals("campoHamelinPlayer2")){ playerHamelin = tPlayerTransform[2];}
						else if(objInteraccion.getId().Equals("campoHamelinPlayer3")){ playerHamelin = tPlayerTransform[3];}
						
						// Increments the player's follower count before reading it. The count then
						// sets how far this follower stays from the player.
						playerHamelin.gameObject.GetComponent<StatePlayer>().incNumSeguidoresHamelin();
						float numSeguidoresHamelin = playerHamelin.gameObject.GetComponent<StatePlayer>().getNumSeguidoresHamelin();
						// Float division before Ceil gives a ring of 1.8 units per three
						// followers: 1 to 3 followers give 1.8, 4 gives Ceil(1.33)=2 and so 3.6,
						// and 7 gives 5.4.
						hamelin.setDistanciaMinimaPlayer(Mathf.Ceil((numSeguidoresHamelin/3))*1.8f);
						hamelin.setPlayerHamelin(playerHamelin);
						recibeInteraccion(4);
					}
				}
				
				if(objInteraccion.getId().Equals("Holograma"))
				{
					if(CurrentState.GetType().Equals(typeof(PatrolState))||
						CurrentState.GetType().Equals(typeof(Chase1State))||
						CurrentState.GetType().Equals(typeof(Chase2State))||						
						CurrentState.GetType().Equals(typeof(AttackState))||
						CurrentState.GetType().Equals(typeof(ReviewState))||
						CurrentState.GetType().Equals(typeof(SmellState))||
						CurrentState.GetType().Equals(typeof(ReviewFullState))||
						CurrentState.GetType().Equals(typeof(Stare1State))||
						CurrentState.GetType().Equals(typeof(Stare2State)))
					{	
						// Direction from this enemy's collider centre to the hologram's bounds
						// centre. It is used for both the cone test and the raycast.
						Vector3 direction = other.bounds.center-gameObject.collider.bounds.center;
						// The vision cone is half of anguloVision on each side. With anguloVision
						// 120, a hologram 50 degrees off forward passes and one at 70 fails.
						if(Vector3.Angle(direction,gameObject.transform.forward)<anguloVision*.5){
							RaycastHit hit;
							// Line of sight is limited to distanciaVision, and the first hit must
							// itself be the hologram.
							if(Physics.Raycast(gameObject.collider.bounds.center,direction,out hit,(float)distanciaVision)){
								if(hit.collider.gameObject.GetComponent<Identidad>()!=null&&hit.collider.gameObject.GetComponent<Identidad>().getId().Equals("Holograma")){
									Transform playerHolograma  = other.gameObject.transform;
									holograma.setDistanciaMinimaPlayer(1.8f);
									holograma.setPlayerHolograma(playerHolograma);
									recibeInteraccion(9);
								}				
							}
						}
					}
				}
				
				if(objInteraccion.getId().Equals("BombaGas")){
					// Removes 2 energy per step inside the gas bubble. If that empties energy,
					// death is fired at once, without the escape code.
					this.gameObject.GetComponent<StateEnemy>().quitarEnergia(2);
					if(this.gameObject.GetComponent<StateEnemy>().getEnergia()<= 0){
						SetTransition(Transition.NoHealth);					
					}else{
						// Only states in this list trigger code 5 (NeedEscape), so an enemy
						// already escaping keeps receiving NeedEscape, which its table maps to
						// itself.
						if(CurrentState.GetType().Equals(typeof(PatrolState))||
							CurrentState.GetType().Equals(typeof(Chase1State))||
							CurrentState.GetType().Equals(typeof(NoticeState))||
							CurrentState.GetType().Equals(typeof(Chase2State))||
							CurrentState.GetType().Equals(typeof(EscapeState))||
							CurrentState.GetType().Equals(typeof(AttackState))||
							CurrentState.GetType().Equals(typeof(ReviewState))||
							CurrentState.GetType().Equals(typeof(SmellState))||
							CurrentState.GetType().Equals(typeof(ShootState))||
							CurrentState.GetType().Equals(typeof(ReviewFullState))||
							CurrentState.GetType().Equals(typeof(Stare1State))||
							CurrentState.GetType().Equals(typeof(Stare2State)))
						{	
							recibeInteraccion(5);	
						}
					}				
				}
				
				if(objInteraccion.getId().Equals("CarpetBomb")){
					// Code 8 removes 100 energy every step inside the bomb area unless the enemy
					// is already in DeadState.
					recibeInteraccion(8);
				}
				
				if(objInteraccion.getId().Equals("TrampaFuego")){ //CHEQUEO DE LA TRAMPA DE FUEGO
					// The fire trap acts only while estaFuegoEncendido is true. Code 13 then marks
					// the enemy as burning and moves it to Burning.
					if(other.gameObject.GetComponent<Otros.Trampas.ControlTrampaFuego>().estaFuegoEncendido()){
						if(
								CurrentState.GetType().Equals(typeof(PatrolState))||
								CurrentState.GetType().Equals(typeof(Chase1State))||
								CurrentState.GetType().Equals(typeof(Chase2State))||
								CurrentState.GetType().Equals(typeof(EscapeState))||
								CurrentState.GetType().Equals(typeof(AttackState))||
								CurrentState.GetType().Equals(typeof(ReviewState))||
								CurrentState.GetType().Equals(typeof(SmellState))||
								CurrentState.GetType().Equals(typeof(ReviewFullState))||
								CurrentState.GetType().Equals(typeof(DesactivateState))||
								CurrentState.GetType().Equals(typeof(HamelinState))||
								CurrentState.GetType().Equals(typeof(HologramaState))||
								CurrentState.GetType().Equals(typeof(Stare1State))||
								CurrentState.GetType().Equals(typeof(Stare2State)))
						{					
							recibeInteraccion(13);
						}
					}
				}
				
				if(objInteraccion.getId().Equals("TrampaGas")){ //CHEQUEO DE LA TRAMPA DE GAS
					// Unlike the fire trap list, BurnState is included, so a burning enemy still
					// loses 5 energy per step in active gas.
					if(other.gameObject.GetComponent<Otros.Trampas.ControlTrampaGas>().estaGasEncendido()){
						if(
								CurrentState.GetType().Equals(typeof(PatrolState))||
								CurrentState.GetType().Equals(typeof(Chase1State))||
								CurrentState.GetType().Equals(typeof(Chase2State))||
								CurrentState.GetType().Equals(typeof(EscapeState))||
								CurrentState.GetType().Equals(typeof(AttackState))||
								CurrentState.GetType().Equals(typeof(ReviewState))||
								CurrentState.GetType().Equals(typeof(SmellState))||
								CurrentState.GetType().Equals(typeof(ReviewFullState))||
								CurrentState.GetType().Equals(typeof(DesactivateState))||
								CurrentState.GetType().Equals(typeof(HamelinState))||
								CurrentState.GetType().Equals(typeof(HologramaState))||
								CurrentState.GetType().Equals(typeof(BurnState))||
								CurrentState.GetType().Equals(typeof(Stare1State))||
								CurrentState.GetType().Equals(typeof(Stare2State)))
						{					
							recibeInteraccion(16);
						}
					}
				}
				
				if(objInteraccion.getId().Equals("TrampaPuas")){//CHEQUEO DE LA TRAMPA DE PUAS
					// The spikes act only while provocaDolor is true. The trap transform is stored
					// so that case 15 can orient the impact.
					if(other.collider.gameObject.GetComponent<Otros.Trampas.ControlTrampaPuas>().provocaDolor()){
						transformTrampaPuas = other.collider.transform;						
						recibeInteraccion(15);						
					}
				}
			}		
		}
		
		/// <summary>
		/// Only Hamelin fields are handled on exit, and only when the enemy is currently following.
		/// </summary>
		private void OnTriggerExit(Collider other) 
		{		
			Identidad objInteraccion = other.gameObject.GetComponent<Identidad>();		
			if(objInteraccion!=null){
				if(objInteraccion.getId().Equals("campoHamelinPlayer1")||objInteraccion.getId().Equals("campoHamelinPlayer2")||objInteraccion.getId().Equals("campoHamelinPlayer3")){
					if(CurrentState.GetType().Equals(typeof(HamelinState))){
						SetTransition(Transition.GetHamelinFinished);
					}
				}
			}
		}
		
		/// <summary>
		/// Central dispatcher for every interaction code used above. Each case may prime a state,
		/// change energy or fire a transition. After any case, energy at zero or below fires
		/// NoHealth, so even a transition fired by the case can be followed at once by death.
		/// </summary>
		public void recibeInteraccion(int tipoInteraccion){
			switch (tipoInteraccion){
					case 1: //1 si es Falsificación Personalidad que cause Desactivación
						// Hypnosis is ignored while following a Hamelin player. Re-hypnosis during
						// desactivation first restarts desactivate's counters through
						// reiniciarStat.
						if(!CurrentState.GetType().Equals(typeof(HamelinState))){
							if(CurrentState.GetType().Equals(typeof(DesactivateState)))
								desactivate.reiniciarStat();
							
							SetTransition(Transition.Desactivated);
						}
					break;
					
					case 0://BALA PASIVA SI ES H5 EXPLOSIÓN O H4 FLASH
					case 2://O QUE CAUSE PERDIDA DE 10 DE ENERGIA
					// Damage during a full review restarts that review's counters first.
					if(CurrentState.GetType().Equals(typeof(ReviewFullState))){
						reviewFull.reiniciarStat();
					}
					// DamageState is told which state it came from so it can resume. The
					// transition is skipped if the enemy is already damaged or dead, but the 10
					// energy is still removed.
					if(!CurrentState.GetType().Equals(typeof(DamageState))
					&& !CurrentState.GetType().Equals(typeof(DeadState))){
						damage.setEstadoActual(CurrentState);
						SetTransition(Transition.Damaged);
					}					
					this.gameObject.GetComponent<StateEnemy>().quitarEnergia(10);
					break;
					
					case 3: // 3 si es Trampa Queso que Botas Sospechen
						SetTransition(Transition.SmellSomething);
					break;
					
					case 4:// 4 si es Hamelin
						SetTransition(Transition.GetHamelin);					
					break;
					
					case 5:// 5 si es Burbuja Gas Tóxico
						SetTransition(Transition.NeedEscape);														
					break;
					
					case 6://CASO TRAMPA DE RATONES
						// Drains 100 energy and relies on the check after the switch to fire
						// NoHealth when energy reaches zero.
						this.gameObject.GetComponent<StateEnemy>().quitarEnergia(100);	
					break;
					
					case 7://CASO PIEDRA PROYECTIL
						this.gameObject.GetComponent<StateEnemy>().quitarEnergia(100);	
						// tipoMuerte records a value on the dead state ahead of the NoHealth that
						// the final check fires if energy ran out.
						dead.tipoMuerte(1);
					break;
					
					case 8://CASO H2 BOMBA CAMINO
						// Without this guard the bomb's per-step drain would keep lowering energy
						// on an already dead enemy.
						if(!CurrentState.GetType().Equals(typeof(DeadState))){//para que no siga disolviendose el enemigo por la bomba si ya ha sido reducido a 0 de vida por la explosión
							this.gameObject.GetComponent<StateEnemy>().quitarEnergia(100);
						}
					break;
					
					case 9:
						SetTransition(Transition.GetHolograming);
					break;
					
					case 10://DISPARO TORRETA, TODO A 0 Y FUEGO
						// Marks StateEnemy as burning before moving to the Burning state. Case 13
						// follows the same two steps.
						this.gameObject.GetComponent<StateEnemy>().setBurning(true);
						SetTransition(Transition.NeedEscapeBurn);
					break;		
					
					case 11://RECIBE IMPACTO KNOCKBACK
						// Repeat knockback hits while already knocked back, or while dead, are
						// ignored. Otherwise the state gets the impact origin from the cached
						// trigger transform and the enemy's current position.
						if(!CurrentState.GetType().Equals(typeof(KnockBackState))
					    && !CurrentState.GetType().Equals(typeof(DeadState)))
						{
							knockBack.setPosOrigenIpacto(puntoOrigenKnockBack.position);
							knockBack.setPosInicial(this.gameObject);
							dead.tipoMuerte(2);
							SetTransition(Transition.KnockBacked);
						}
					break;
					
					case 12://RECIBE IMPACTO MISIL BEBOP
							// The missile's forward vector sets the push direction, and repeat
							// hits during the missile impact or death are ignored.
							if(!CurrentState.GetType().Equals(typeof(ImpactMissileState))
					    	&& !CurrentState.GetType().Equals(typeof(DeadState)))
							{
								impactMissile.setPosInicial(this.gameObject);
								impactMissile.setForwardMissile(transformMissile.forward);
								dead.tipoMuerte(3);
								SetTransition(Transition.MissileImpacted);
							}
					break;
					
					case 13://TRAMPA FUEGO DEL MAGO
						this.gameObject.GetComponent<StateEnemy>().setBurning(true);
						SetTransition(Transition.NeedEscapeBurn);						
					break;
					case 14://RECIBE IMPACTO CRISTAL BEBOP
						// The crystal reuses the knockback state, with the crystal's position as
						// the origin. Only an ongoing knockback blocks it.
						if(!CurrentState.GetType().Equals(typeof(KnockBackState)))
						{
							knockBack.setPosOrigenIpacto(puntoOrigenCristal.position);
							knockBack.setPosInicial(this.gameObject);
							dead.tipoMuerte(2);
							SetTransition(Transition.KnockBacked);
						}
					break;
					
					case 15://RECIBE TRAMPA PUAS
						// The spikes are ignored during any impact or knockback, and during death,
						// so overlapping hazards do not restart one another.
						if(!CurrentState.GetType().Equals(typeof(ImpactPuasState))
							&& !CurrentState.GetType().Equals(typeof(KnockBackState))
					   		&& !CurrentState.GetType().Equals(typeof(ImpactMissileState))
							&& !CurrentState.GetType().Equals(typeof(DeadState)))
					    {
							impactPuas.setPosInicial(this.gameObject);
							Vector3 directionCheckPuas;
							// The chosen direction never points along the enemy's facing. With
							// enemy forward (0,0,1) and trap forward (0,0,1), the dot is 1, so
							// (0,0,-1) is used. With trap forward (0,0,-1), the dot is -1 and the
							// trap forward is kept.
							if(Vector3.Dot(this.gameObject.transform.forward,transformTrampaPuas.forward)>0){
								directionCheckPuas = -1*transformTrampaPuas.forward;
							}else{
								directionCheckPuas = transformTrampaPuas.forward;
							}
							impactPuas.setForwardPuas(directionCheckPuas);
							impactPuas.setPosicionPuas(transformTrampaPuas.position);
							dead.tipoMuerte(3);
							SetTransition(Transition.PuasImpacted);
						}
					break;
						
					case 16://TRAMPA DE GAS
						// The gas trap only drains energy, 5 per trigger-stay step, and changes no
						// state unless energy runs out.
						this.gameObject.GetComponent<StateEnemy>().quitarEnergia(5);
					break;
			}
			
			// Runs after every code, even unknown ones, so any path that leaves energy at zero or
			// below ends in NoHealth.
			if(this.gameObject.GetComponent<StateEnemy>().getEnergia()<= 0){
					SetTransition(Transition.NoHealth);					
			}
		}
		
		/// <summary>
		/// Written by the Queso trigger just before SmellSomething fires.
		/// </summary>
		public void setObjQueso(GameObject obj){
			objQueso = obj;
		}
		
		public GameObject getObjQueso(){
			return objQueso;
		}
		
		#endregion
		/*----------------- FIN DE DETECCION Y RAYCAST DE LOS ENEMIGOS -------------------------*/
		
		
		public void setIdPlayerVisto(int id){
			// Only stores the id. Nothing in this class reads it except playerVisto.
			idPlayerVisto = id;
		}
		public int playerVisto(){
			return idPlayerVisto;
		}
		
		//FUNCIONES PARA LOS ESTADOS DEL ENEMIGO		
		
		public bool estaEnemigoEnSmellState(){
			if(CurrentState.GetType().Equals(typeof(SmellState)))
				return true;
			else
				return false;
		}
		
		public bool estaEnemigoEnEscapeState(){
			if(CurrentState.GetType().Equals(typeof(EscapeState)))
				return true;
			else
				return false;
		}
		
		public bool estaEnemigoEnDeadState(){
			if(CurrentState.GetType().Equals(typeof(DeadState)))
				return true;
			else
				return false;
		}
		
		public bool estaEnemigoEnHamelin()
		{
			if(CurrentState.GetType().Equals(typeof(HamelinState)))
					return true;
			else
					return false;
		}
		
		public bool estaEnemigoEnKnockBacking(){
			if(CurrentState.GetType().Equals(typeof(KnockBackState)))
				return true;
			else
				return false;
		}
		
		public bool estaEnemigoEnBurning(){
			if(CurrentState.GetType().Equals(typeof(BurnState)))
				return true;
			else
				return false;
		}
		
		public bool estaEnemigoEnImpactingMissileState(){
			if(CurrentState.GetType().Equals(typeof(ImpactMissileState)))
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// Same check as estaEnemigoEnDeadState, exposed under a second name.
		/// </summary>
		public bool estaEnemigoDeadState(){
			if(CurrentState.GetType().Equals(typeof(DeadState)))
				return true;
			else
				return false;
		}
		
		public bool estaEnemigoHologramState(){
			if(CurrentState.GetType().Equals(typeof(HologramaState)))
				return true;
			else
				return false;
		}
		

		
		/// <summary>
		/// Same check as estaEnemigoEnHamelin, exposed under a second name.
		/// </summary>
		public bool estaEnemigoHamelinState()
		{
			if(CurrentState.GetType().Equals(typeof(HamelinState)))
				return true;
			else
				return false;
		}
		
	}
}
