using System.Collections.Generic;
using UnityEngine;

namespace Assets.Code.Enemigos.IA
{
    /// <summary>
    /// Base for enemy AI states: a table from transitions to next states plus shared patrol
    /// helpers. Subclasses fill waypoints, sentidoPatrulla and the vision fields.
    /// </summary>
    public abstract class FSMState
    {
        protected Dictionary<Transition, FSMStateID> map = new Dictionary<Transition, FSMStateID>();

    	//Estado principal del enemigo
    	protected FSMStateID stateID;
	 		
    	//Lugar al que hay que moverse dentro del patrullaje
    	protected Vector3 destPos;
	 			
    	//Puntos que determinan la zona de patrullaje
    	protected Transform[] waypoints;
	 		
    	//Angulo de vision del enemigo
    	protected int anguloVision;
	 		
    	//Rango/Distancia de vision del enemigo
        protected int distanciaVision;
	 		
	 	//Tipo de patrulla
	 	protected TipoPatrulla tipoPatrulla;
	 		
	 	//Sentido que sigue este enemigo en la patrulla
    	protected int sentidoPatrulla;

        //NavMesh del enemigo
		protected UnityEngine.NavMeshAgent navEnemigo;

        public FSMStateID ID { get { return stateID; } }

        protected FSMState() { }

        public abstract Transform Reason(Transform player, Transform npc, Transform[] t);

        public abstract void Act(Transform player, Transform npc);

        //Metodos
        public void AddTransition(Transition transition, FSMStateID id)
        {
            // NullTransition and None are rejected so that None can mean "no match" in
            // GetOutputState.
            if (transition == Transition.NullTransition || id == FSMStateID.None)
            {
                Debug.LogWarning("FSMState : Null transition not allowed");
                return;
            }

            // Each transition maps to one state. A repeated add is ignored and the first target is
            // kept.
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
                return FSMStateID.None;
            }

            if (map.ContainsKey(trans))
            {
                return map[trans];
            }
            // Unknown transitions log an error and return None instead of throwing.
            Debug.LogError("FSMState ERROR: " + trans + " Transition passed to the State was not on the list");
            return FSMStateID.None;
        }

        // Mueve el enemigo por los puntos de patrulla establecidos
        public void FindNextPointAleatorio()
        {
            //Escoge el siguiente punto de forma aleatoria dentro del rango de puntos
            int rndIndex = Random.Range(0, waypoints.Length);
            Vector3 rndPosition = Vector3.zero;
            // The index runs from 0 to Length-1 because the int max is exclusive, and it can
            // repeat the current point. waypoints must not be empty.
            destPos = waypoints[rndIndex].position + rndPosition;
        }
        public int FindNextPointSecuencia(int indice)
        {
            // Wraps to 0 after the last point: with 4 points, index 3 becomes 0.
            indice++;

            // Ajustar el indice dentro de los límites
            if (indice > (waypoints.Length - 1))
            {
                indice = 0;
            }

            destPos = waypoints[indice].position;

            return indice;
        }
        /// <summary>
        /// Ping-pong through the points: with 4 points and direction 1, indices run
        /// 0,1,2,3,2,1,0,1. sentidoPatrulla must be 1 or -1, and at least 2 points are needed or
        /// the bounce index falls outside the array.
        /// </summary>
        public int FindNextPointSecuenciaPatrullaInversa(int indice)
        {

            //Pasar al siguiente punto según el sentido adecuado
            indice += sentidoPatrulla;

            // Ajustar el índice y cambiar el sentido de patrulla
            if (indice > (waypoints.Length - 1))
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

        /// <summary>
        /// Square check on x and z only, ignoring height. Within 50 units on both axes passes, so a
        /// corner up to about 70.7 units away still counts.
        /// </summary>
        protected bool IsInCurrentRange(Transform trans, Vector3 pos)
        {
            float xPos = Mathf.Abs(pos.x - trans.position.x);
            float zPos = Mathf.Abs(pos.z - trans.position.z);

            if (xPos <= 50 && zPos <= 50)
            {
                return true;
            }

            return false;
        }
    }
}
