using System.Collections.Generic;
using UnityEngine;
using Assets.Code.Boss.IA;

namespace Assets.Code.Enemigos.IA
{
	/// <summary>
	/// Maquina de estados de los enemigos, como la del boss pero sobre los FSMState, FSMStateID y
	/// Transition de los enemigos.
	/// </summary>
	public class AdvancedFSM : FSM
	{
		//Todos los estados entre los que puede pasar la maquina
		private List<FSMState> fsmStates = new List<FSMState>();

		//El estado en el que se encuentra la maquina de estados
		private FSMState currentState;

		public FSMState CurrentState { get { return currentState; } }

		public void AddFSMState(FSMState fsmState)
		{
			if (fsmState == null)
			{
				Debug.LogError("FSM ERROR: Null reference is not allowed");
				return;
			}

			// The first state added becomes the current state.
			if (fsmStates.Count == 0)
			{
				currentState = fsmState;
			}

			// State IDs must be unique; a repeated ID is refused with an error.
			foreach (FSMState state in fsmStates)
			{
				if (state.ID == fsmState.ID)
				{
					Debug.LogError("FSM ERROR: Trying to add a state that was already inside the list");
					return;
				}
			}

			fsmStates.Add(fsmState);
		}

		public void PerformTransition(Transition trans)
		{
			if (trans == Transition.NullTransition)
			{
				Debug.LogError("FSM ERROR: Null transition is not allowed");
				return;
			}

			// A transition the current state does not map returns None, and the machine stays
			// where it is.
			FSMStateID id = currentState.GetOutputState(trans);
			if (id == FSMStateID.None)
			{
				Debug.LogError("FSM ERROR: Current State does not have a target state for this transition");
				return;
			}

			foreach (FSMState state in fsmStates)
			{
				if (state.ID == id)
				{
					currentState = state;
					break;
				}
			}
		}
	}
}
