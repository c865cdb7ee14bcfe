/*
 * Serves as the base for every boss state. It keeps a per-state table from transitions to target
 * state IDs, which AdvancedFSM reads through GetOutputState during PerformTransition. It also
 * holds shared patrol data and helpers that pick the next waypoint into destPos.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Assets.Code.Boss.IA
{
/// <summary>
/// Clase abstracta FSMState
/// </summary>
public abstract class FSMState {
    /// <summary>
    /// Holds at most one target per transition. A duplicate add keeps the first entry.
    /// </summary>
    protected Dictionary<Transition, FSMStateID> map = new Dictionary<Transition, FSMStateID>();
    protected FSMStateID stateID;

    public FSMStateID ID { get { return stateID; } }
    protected Vector3 destPos;
    protected Transform[] waypoints;
    protected int anguloVision;
    protected int distanciaVision;
    protected TipoPatrulla tipoPatrulla;
    protected int sentidoPatrulla;
    protected NavMeshAgent navEnemigo;


    public void AddTransition(Transition transition, FSMStateID id)
    {
        if (transition == Transition.NullTransition || id == FSMStateID.None)
        {
            Debug.LogWarning("FSMState : Null transition not allowed");
            return;
        }

        if (map.ContainsKey(transition))
        {
            Debug.LogWarning("FSMState ERROR: transition is already inside the map");
            return;
        }

        map.Add(transition, id);
    }

    public void DeleteTransition(Transition trans)
    {

        if (trans == Transition.NullTransition)
        {
            Debug.LogError("FSMState ERROR: NullTransition is not allowed");
            return;
        }

        if (map.ContainsKey(trans))
        {
            map.Remove(trans);
            return;
        }

        Debug.LogError("FSMState ERROR: Transition passed was not on this State´s List");
    }

    public FSMStateID GetOutputState(Transition trans)
    {
        if (trans == Transition.NullTransition)
        {
            Debug.LogError("FSMState ERROR: NullTransition is not allowed");
            // A result of None means no move, and PerformTransition then leaves the current state
            // as it is.
            return FSMStateID.None;
        }

        if (map.ContainsKey(trans))
        {
            return map[trans];
        }

        Debug.LogError("FSMState ERROR: " + trans + " Transition passed to the State was not on the list");
        return FSMStateID.None;
    }

    public abstract Transform Reason(Transform player, Transform npc, Transform[] t);
    public abstract void Act(Transform player, Transform npc);


    public void FindNextPointAleatorio() {
        int rndIndex=0;
        // The integer form of Range excludes its upper bound, so the index falls between 0 and
        // Length-1.
        rndIndex = UnityEngine.Random.Range(0,waypoints.Length);
        Vector3 _direction = Vector3.zero;
        destPos = waypoints[rndIndex].position + _direction;
    }

    public int FindNextPointSecuencia(int indice) {
        indice ++;
        // Wraps around the list: with 3 waypoints, index 2 becomes 3 and then resets to 0.
        if (indice > waypoints.Length - 1)
        {
            indice = 0;
        }
        destPos = waypoints[indice].position;
        return indice;
    }

    public int FindNextPointSecuenciaPatrullaInversa(int indice) {
        // Moves back and forth. With 4 waypoints and direction 1, index 3 becomes 4, so the
        // direction flips to -1 and the index becomes 2. From 0 with direction -1, the index goes
        // to 1 and the direction flips back to 1.
        indice += sentidoPatrulla;
        if (indice > waypoints.Length - 1)
        {
            sentidoPatrulla = -1;
            indice = waypoints.Length - 2;
        }
        if (indice < 0)
        {
            sentidoPatrulla = 1;
            indice = 1;
        }

        destPos = waypoints[indice].position;

        return indice;
    }

    protected bool IsInCurrentRange(Transform trans, Vector3 pos)
    {
        // The check is a 50-unit square on x and z, and height is ignored.
        float xPos = Mathf.Abs(pos.x - trans.position.x);
        float zPos = Mathf.Abs(pos.z - trans.position.z);
        if (xPos <= 50 && zPos <= 50)
            return true;
        return false;
    }
}
}
