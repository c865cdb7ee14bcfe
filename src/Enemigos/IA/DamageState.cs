/*
 * Holds an enemy in its Hit reaction. It plays the Hit animation and stops the NavMeshAgent, and
 * once the animation has ended it fires a transition chosen from the state stored by
 * setEstadoActual, then resumes the agent. Reason and Act share primeraVez, so whichever runs
 * first starts the reaction only once. Reason sets primeraVez back to true when it leaves, so the
 * next hit starts over.
 */
using UnityEngine;

namespace Assets.Code.Enemigos.IA {
	public class DamageState : FSMState
	{

		bool primeraVez;
		/// <summary>
		/// The state that was running when damage was taken. It must be set through setEstadoActual
		/// before the Hit animation ends, since Reason reads its type at that point.
		/// </summary>
		FSMState accionActual;

		public DamageState(Transform[] wp)
		{ 			
			waypoints = wp;
			stateID = FSMStateID.Damaging;
			primeraVez = true;
		}

		public override Transform Reason (Transform player, Transform npc, Transform[] tplayers)
		{
						// Reason also hides the exclamation effect when it starts the reaction;
						// Act does not, so the effect is hidden only if Reason runs first.
						if (primeraVez) {
							((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("Hit");
							((EfectosEnemy)npc.GetComponent("EfectosEnemy")).efectoSignoExclamacion.SetActive(false);
							navEnemigo.Stop();
							primeraVez=false;
						}
						if (!((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).animacionEjecutandose ("Hit")) {
								// Maps the interrupted state back to the transition that returns
								// to it. For example, PatrolState, ReviewFullState and SmellState
								// give Alerted, and Chase1State, Chase2State and ShootState give
								// SawPlayer. A type not in this chain fires no transition, though
								// the agent is still resumed.
								if (accionActual.GetType ().Equals (typeof(PatrolState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.Alerted);
								} else if (accionActual.GetType ().Equals (typeof(AttackState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.ReachPlayer);
								} else if (accionActual.GetType ().Equals (typeof(Chase1State)) || accionActual.GetType ().Equals (typeof(Chase2State))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.SawPlayer);
								} else if (accionActual.GetType ().Equals (typeof(DeadState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.NoHealth);
								} else if (accionActual.GetType ().Equals (typeof(ReviewState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.ReachFinished);
								} else if (accionActual.GetType ().Equals (typeof(ReviewFullState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.Alerted);
								} else if (accionActual.GetType ().Equals (typeof(SmellState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.Alerted);
								} else if (accionActual.GetType ().Equals (typeof(DesactivateState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.Desactivated);
								} else if (accionActual.GetType ().Equals (typeof(EscapeState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.NeedEscape);
								} else if (accionActual.GetType ().Equals (typeof(Stare1State))  || accionActual.GetType ().Equals (typeof(Stare2State))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.Stared);
								} else if (accionActual.GetType ().Equals (typeof(HamelinState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.GetHamelin);
								} else if (accionActual.GetType ().Equals (typeof(HologramaState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.GetHolograming);
								}else if (accionActual.GetType ().Equals (typeof(BurnState))) {
										((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.NeedEscapeBurn);
								}else if (accionActual.GetType ().Equals (typeof(ShootState))) {
									((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.SawPlayer);
								}else if (accionActual.GetType ().Equals (typeof(NoticeState))) {
									((NPCController)npc.GetComponent ("NPCController")).SetTransition (Transition.Noticed);
								}
								// Resume undoes the Stop from the first frame, and setting
								// primeraVez to true lets the next entry replay Hit.
								navEnemigo.Resume();
								primeraVez =true;
						}
			
						return player;
		}

		public override void Act (Transform player, Transform npc)
		{
						if (primeraVez) {
								((AnimationEnemigosController)npc.GetComponent ("AnimationEnemigosController")).setClipAnimacion ("Hit");
								navEnemigo.Stop();
								primeraVez = false;
						}


		}

		public void setEstadoActual(FSMState acc){
			accionActual = acc;
		}


		public void setNavMeshAgent(NavMeshAgent nv){
			navEnemigo = nv;
		}

	}
}
