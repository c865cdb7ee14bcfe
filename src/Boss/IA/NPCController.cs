using UnityEngine;
using System;
using Assets.Code.Otros;
using Assets.Code.Sonido;

namespace Assets.Code.Boss.IA
{
    /// <summary>
    /// Clase NPCController
    /// Controla la IA del boss.
    /// Incorpora los estados: patrullar, perseguir, atacar, recibir daño, desactivarse, aturdirse, protegerse y morir para darle el comportamiento final al NPC
    /// </summary>
    public class NPCController : AdvancedFSM
    {
        public tipoEnemigo TipoEnem;
        public float speedPatrol;
        public GameObject[] pointListPatrol;
        public float[] timeWaitPointPatrol;
        public Transform[] pointListEscape;
        public Transform[] pointListLost;
        public int anguloVision;
        public int distanciaVision;
        public TipoPatrulla tipPatrulla;
        public int tipoBullet;
        public GameObject Bullet;
        public GameObject origenShooter;         
        public GameObject origenVisor;
        public GameObject origenGolpeMazoVertical;

        private GameObject missileDetectadoBRINOTIX;
        private int idPlayerVisto;
        private int estadoBoss;
        //interacciones con el escenario
        private Transform puntoOrigenKnockBack;
        private Transform puntoOrigenCristal;
        private Transform transformMissile;
        
        private PatrolState patrol;
        private ChaseState chase;
        private Attack1State attack1;
        private Attack2State attack2;
        private Attack3State attack3;        
        private Attack4State attack4;
        private DeadState dead;
        private DesactivateState desactivate;
        private StunState stun;
        private ProtectState protect;
        private DamageState damage;



        /// <summary>
        /// Initialize NPCController
        /// </summary>
        protected override void Initialize()
        {
            elapsedTime = 0.0f;
            shootRate = 2.0f;
            GameObject playerObject = null;
            // The Player1, Player2 and Player3 tags must all exist in the scene.
            // FindGameObjectWithTag returns null otherwise, and reading .transform throws.
            playerObject = GameObject.FindGameObjectWithTag("Player1");
            playerTransform = playerObject.transform;
            // Players are stored at indices 1 to 3, matching their tag numbers, and index 0 is not
            // set here. tPlayerTransform needs at least four slots.
            tPlayerTransform[1] = GameObject.FindGameObjectWithTag("Player1").transform;
            tPlayerTransform[2] = GameObject.FindGameObjectWithTag("Player2").transform;
            tPlayerTransform[3] = GameObject.FindGameObjectWithTag("Player3").transform;

            if (!playerTransform)
                print("Player doesn't exist.. Please add one with Tag named 'Player'");

            // The first child of the boss becomes the bullet spawn point, so the child order in
            // the hierarchy matters.
            bulletSpawnPoint = gameObject.transform.GetChild(0).transform;

            idPlayerVisto = 0;

            // The states are built last. CurrentState exists only after this, and FSMFixedUpdate
            // depends on it.
            ConstructFSM();
        }

        
        /// <summary>
        /// Update FSM
        /// </summary>
        protected override void FSMUpdate()
        {
            // Time accumulates every frame here, while the decisions run in the fixed update.
            elapsedTime += Time.deltaTime;
        }

       
        /// <summary>
        /// We call the methods to know about the decisions of the AI
        /// </summary>
        protected override void FSMFixedUpdate()
        {
            // Reason runs first and may switch the state and the target player. Act then runs on
            // the new current state with the returned player, so a transition takes effect in the
            // same step.
            playerTransform = CurrentState.Reason(playerTransform, transform,tPlayerTransform);

            CurrentState.Act(playerTransform, transform);
        }

        
        /// <summary>
        /// Método partodo de FSM que nos permite cambiar de estado
        /// </summary>
        /// <param name="t">particular transición en la que se encuentra</param>
        public void SetTransition(Transition t)
        {
            PerformTransition(t);
        }


        /// <summary>
        /// Creación de la máquina de estados
        /// </summary>
        private void ConstructFSM()
        {
            // All states receive this same array. A null entry in pointListPatrol throws here.
            Transform[] waypoints = new Transform[pointListPatrol.Length];
            int i = 0;
            foreach (GameObject pointObject in pointListPatrol)
            {
                waypoints[i] = pointObject.transform;
                i++;
            }

            //Definimos el estado y lo incluimos en la aautomáta añadiendole la lista de kis posicioens de patrulla
            //y sus transisiones
            //PatrolState

            patrol = new PatrolState(waypoints);
            patrol.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            //Le pasamos el ángulo y distancia de visión
            patrol.setCampoVision(anguloVision, distanciaVision);
            //Le pasamos el tipo de patrulla
            patrol.setTipoPatrulla(tipPatrulla);
            //Le pasamos los tiempos de espera para cambiar de punto de patrulla
            patrol.setTimeWaitPointPatrol(timeWaitPointPatrol);
            //Le pasamos los puntos de perdida del enemigo
            patrol.setPointListLost(pointListLost);
            //Le pasamos la velocidad de patrulla
            patrol.setSpeedPatrol(speedPatrol);
            //Le pasamos el estado inicial del boss
            patrol.setEstadoBoss(-1);
            //Añadimos transiciones
            patrol.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
            // Every state except dead maps NoHealth, Desactivated, Stuned, Protected and Damaged.
            // This lets hits, crystals and missiles interrupt the boss from any state.
            patrol.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            patrol.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            patrol.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            patrol.AddTransition(Transition.Protected, FSMStateID.Protecting);
            patrol.AddTransition(Transition.Damaged, FSMStateID.Damaging);

            //ChaseState
            chase = new ChaseState(waypoints);
            chase.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            //Le pasamos el ángulo y distancia de visión
            chase.setCampoVision(anguloVision, distanciaVision);
            //Le pasamos las balas
            chase.setBullet(Bullet, tipoBullet);
            //Le pasamos la velocidad de patrulla
            chase.setSpeedPatrol(speedPatrol);
            // Chase chooses one of the four attacks through Reach1Player to Reach4Player.
            // ReachFinished sends it back to patrol.
            chase.AddTransition(Transition.Reach1Player, FSMStateID.Attacking1);
            chase.AddTransition(Transition.Reach2Player, FSMStateID.Attacking2);
            chase.AddTransition(Transition.Reach3Player, FSMStateID.Attacking3);
            chase.AddTransition(Transition.Reach4Player, FSMStateID.Attacking4);
            chase.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            chase.AddTransition(Transition.ReachFinished, FSMStateID.Patrolling);
            chase.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            chase.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            chase.AddTransition(Transition.Protected, FSMStateID.Protecting);
            chase.AddTransition(Transition.Damaged, FSMStateID.Damaging);

            //AttackState
            attack1 = new Attack1State(waypoints);
            attack1.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            // Each attack returns to chasing through SawPlayer once its animation ends.
            attack1.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
            attack1.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            attack1.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            attack1.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            attack1.AddTransition(Transition.Protected, FSMStateID.Protecting);
            attack1.AddTransition(Transition.Damaged, FSMStateID.Damaging);

            attack2 = new Attack2State(waypoints);
            attack2.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            attack2.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
            attack2.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            attack2.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            attack2.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            attack2.AddTransition(Transition.Protected, FSMStateID.Protecting);
            attack2.AddTransition(Transition.Damaged, FSMStateID.Damaging);

            attack3 = new Attack3State(waypoints);
            attack3.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            attack3.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
            attack3.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            attack3.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            attack3.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            attack3.AddTransition(Transition.Protected, FSMStateID.Protecting);
            attack3.AddTransition(Transition.Damaged, FSMStateID.Damaging);

            attack4 = new Attack4State(waypoints);
            attack4.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            attack4.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
            attack4.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            attack4.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            attack4.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            attack4.AddTransition(Transition.Protected, FSMStateID.Protecting);
            attack4.AddTransition(Transition.Damaged, FSMStateID.Damaging);

            //DamageState
            damage = new DamageState(waypoints);
            damage.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            // Damage can go straight into attack 1 or back to chasing. It has no route to patrol.
            damage.AddTransition(Transition.Reach1Player, FSMStateID.Attacking1);
            damage.AddTransition(Transition.SawPlayer, FSMStateID.Chasing);
            damage.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            // Damaged maps to the damage state itself, so repeated hits re-enter it without an
            // error.
            damage.AddTransition(Transition.Damaged, FSMStateID.Damaging);
            damage.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            damage.AddTransition(Transition.Protected, FSMStateID.Protecting);
            damage.AddTransition(Transition.NoHealth, FSMStateID.Dead);

            //DesactivateState
            desactivate = new DesactivateState(waypoints);
            desactivate.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            desactivate.AddTransition(Transition.DesactivateFinished, FSMStateID.Patrolling);
            // The self transition lets a repeated Desactivated trigger re-enter this state. Stun
            // and protect do the same with their own transitions.
            desactivate.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            desactivate.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            desactivate.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            desactivate.AddTransition(Transition.Protected, FSMStateID.Protecting);
            desactivate.AddTransition(Transition.Damaged, FSMStateID.Damaging);


            //StunState
            stun = new StunState(waypoints);
            stun.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());            
            // Stun, protect and deactivation each end back in patrolling.
            stun.AddTransition(Transition.StunedFinished, FSMStateID.Patrolling);
            stun.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            stun.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            stun.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            stun.AddTransition(Transition.Protected, FSMStateID.Protecting);
            stun.AddTransition(Transition.Damaged, FSMStateID.Damaging);

            //ProtectState
            protect = new ProtectState(waypoints);
            protect.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            protect.AddTransition(Transition.ProtectFinished, FSMStateID.Patrolling);
            protect.AddTransition(Transition.Desactivated, FSMStateID.Desactivating);
            protect.AddTransition(Transition.NoHealth, FSMStateID.Dead);
            protect.AddTransition(Transition.Stuned, FSMStateID.Stuning);
            protect.AddTransition(Transition.Protected, FSMStateID.Protecting);
            protect.AddTransition(Transition.Damaged, FSMStateID.Damaging);

            //DeadState
            dead = new DeadState(gameObject);
            dead.setNavMeshAgent(gameObject.GetComponent<NavMeshAgent>());
            // Dead maps only NoHealth, to itself. Any other transition while dead logs an error
            // and the boss stays dead.
            dead.AddTransition(Transition.NoHealth, FSMStateID.Dead);

            // patrol is added first, so the boss starts out patrolling.
            AddFSMState(patrol);
            AddFSMState(chase);
            AddFSMState(attack1);
            AddFSMState(attack2);
            AddFSMState(attack3);
            AddFSMState(attack4);
            AddFSMState(damage);
            AddFSMState(desactivate);
            AddFSMState(dead);
            AddFSMState(stun);
            AddFSMState(protect);
        }

        /// <summary>
        /// Comprueba si el enemigo ha detectado algún tipo de interacción en el escenario
        /// </summary>
        /// <param name="other"></param>
        private void OnTriggerEnter(Collider other)
        {
            // Only objects carrying an Identidad component are considered.
            Identidad identidadObjetoColision = other.gameObject.GetComponent<Identidad>();
            if (identidadObjetoColision != null)
            {
                if (identidadObjetoColision.getId().Equals("knockback"))
                {
                    // A knockback only records its origin; it triggers no transition here.
                    puntoOrigenKnockBack = other.collider.transform;                    
                }
                if (identidadObjetoColision.getId().Equals("Missile"))
                {
                    transformMissile = other.collider.transform;
                    // A missile hit uses the same code 12 as a stolen-ball knockback.
                    recibeInteraccion(12);                    
                }
                // A crystal counts only while it is not at rest. Turning off its collider keeps
                // that same crystal from stunning the boss again.
                if (identidadObjetoColision.getId().Equals("Cristal") && 
                    !other.collider.gameObject.GetComponent<ControlCristal>().getEnReposo())
                {
                    puntoOrigenCristal = other.collider.transform;
                    other.collider.enabled = false;                    
                    recibeInteraccion(14);                
                }                                
            }
        }

        /// <summary>
        /// Establece el estado en el que se encuentra el boss
        /// </summary>
        /// <param name="e">estado del boss</param>
        public void setEstadoInicialBoss(int e) {
            // Writes the boss state value held by the patrol state, which starts at -1.
            patrol.setEstadoBoss(e);
        }

        /// <summary>
        /// Revisor del campo de detección de proyectiles.
        /// Si algún proyectil lo pasa que ejecute la interacción
        /// </summary>
        /// <param name="missile">Missile que ha pasado por el campo de detección</param>
        private void campoDeteccionVulnerado(GameObject missile) {
            // The missile is stored before the call because case 15 reads it.
            missileDetectadoBRINOTIX = missile;
            recibeInteraccion(15); //Código de interacción de proyectiles
        }

        /// <summary>
        /// Este método permite que el enemigo inicie una transición si le llega el mensaje de que ha
        /// sido alcanzado por alguna bola
        /// </summary>
        /// <param name="tipoInteraccion">Código que indica el tipo de interacción</param>
        public void recibeInteraccion(int tipoInteraccion)
        {
            // Codes other than 12, 14 and 15 do nothing.
            switch (tipoInteraccion)
            {
                // Hits are ignored while the boss is protecting or deactivated.
                case 12://Knockback de las robadas por los jugadores
                    if (!CurrentState.GetType().Equals(typeof(ProtectState)) && 
                        !CurrentState.GetType().Equals(typeof(DesactivateState)))
                    {
                        // With two or more stolen balls a hit kills the boss. Otherwise it takes
                        // damage and loses 100 energy.
                        if (base.gameObject.GetComponent<StateEnemy>().getNumeroDeBolasRobadas() >= 2) {
                            base.gameObject.GetComponent<NPCController>().SetTransition(Transition.NoHealth);
                        }
                        else
                        {
                            // The state to return to is saved only when not already in damage.
                            // Chained hits therefore keep the original state instead of saving
                            // DamageState itself.
                            if (!CurrentState.GetType().Equals(typeof(DamageState)))
                            {
                                damage.setEstadoActual(CurrentState);
                            }
                            SetTransition(Transition.Damaged);
                            base.gameObject.GetComponent<StateEnemy>().quitarEnergia(100);
                        }
                    }
                    break;
                case 14://Knockback colateral en el cristal
                    // Stun is reset before the transition, so a new crystal restarts a stun
                    // already under way.
                    stun.reiniciarEstado();
                    SetTransition(Transition.Stuned);                    
                    break;
                case 15:
                    // The missile is handed to protect before the transition, so it is set when
                    // the state first acts.
                    protect.setMissile(missileDetectadoBRINOTIX);
                    SetTransition(Transition.Protected);
                    break;
            }
        }


        #region Custom Bandit Defined Functions
        public void setActivarCampoDeteccion(bool a) {
            // Turns the sphere collider of the attack detection field on or off.
            base.gameObject.GetComponent<EfectosEnemy>().campoDeteccionAtaques.GetComponent<SphereCollider>().enabled = 
                a;
        }

        public void setIdPlayerVisto(int id)
        {
            idPlayerVisto = id;
        }
        
        public int playerVisto()
        {
            return idPlayerVisto;
        }

        /// <summary>
        /// Establece el estado en el que se encuentra el boss
        /// </summary>
        /// <param name="e">estado del boss</param>
        public void setEstadoBoss(int e)
        {
            // Same effect as setEstadoInicialBoss: both write the patrol state's boss state value.
            patrol.setEstadoBoss(e);
        }
        #endregion
    }
}
