using UnityEngine;
using System.Collections.Generic;

namespace Assets.Code.Boss.IA
{
/// <summary>
/// Clase AdvancedFSM. Maquina de estados generica
/// </summary>
public class AdvancedFSM : FSM 
{
    //Estado que contiene un diccionario con todos los posibles estados para pasar de uno a otro
    private List<FSMState> fsmStates;

    //El estado que abstrae a la máquina de estados en el que se encuentra
    private FSMStateID currentStateID;

    //El estado en el que se encuentra la máquina de estados
    private FSMState currentState;

    /// <summary>
    /// Constructor AdvancedFSM.
    /// </summary>
    public AdvancedFSM()
    {
        fsmStates = new List<FSMState>();
    }

    public FSMStateID CurrentStateID { get { return currentStateID; } }
    public FSMState CurrentState { get { return currentState; } }

    public void AddFSMState(FSMState fsmState) {
        if (fsmState == null)
        {
            Debug.LogError("FSM ERROR: Null reference is not allowed");
            return;
        }

        // The first state added becomes the current state, so the order of AddFSMState calls
        // decides where the machine starts.
        if (fsmStates.Count == 0)
        {
            fsmStates.Add(fsmState);

            currentState = fsmState;
            currentStateID = fsmState.ID;

            return;
        }

        // State IDs must be unique; a second state with an ID already in the list is refused with
        // an error and not added.
        foreach (FSMState state in fsmStates)
        {
            if (state.ID == fsmState.ID)
            {
                Debug.LogError("FSM ERROR: Trying to add a state that was already inside the list");
                Debug.LogError("state.ID:"+state.ID);
                Debug.LogError("fsmState.ID:"+fsmState.ID);
                return;
            }
        }

        fsmStates.Add(fsmState);
    }

    public void DeleteState(FSMStateID fsmState)
    {
        if (fsmState == FSMStateID.None) {
            Debug.LogError("FSM ERROR: bull id is not allowed");
            return;
        }

        foreach (FSMState state in fsmStates)
        {
            if (state.ID == fsmState)
            {
                // Removing from the list inside the foreach works only because the method returns
                // right after the removal.
                fsmStates.Remove(state);
                return;
            }
        }

        Debug.LogError("FSM ERROR: The state passed was not on the list. Impossible to delete it");
    }

    public void PerformTransition(Transition trans)
    {
        if (trans == Transition.NullTransition)
        {
            Debug.LogError("FSM ERROR: Null transition is not allowed");
            return;
        }

        // This needs at least one added state, since currentState is set only by AddFSMState. A
        // transition the current state does not map returns None, and the machine stays where it
        // is.
        FSMStateID id = currentState.GetOutputState(trans);
        if (id == FSMStateID.None)
        {
            Debug.LogError("FSM ERROR: Current State does not have a target state for this transition");
            return;
        }

        currentStateID = id;

        foreach (FSMState state in fsmStates)
        {
            if (state.ID == currentStateID)
            {
                currentState = state;
                break;
            }
        }
    }
}
}
