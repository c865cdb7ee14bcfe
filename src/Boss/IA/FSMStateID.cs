/*
 * States of the boss state machine; this enum is separate from the enemies' enum of the same name
 * in Assets.Code.Enemigos.IA.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Enemigos.IA;
using Assets.Code.Sonido;

namespace Assets.Code.Boss.IA
{
	public enum FSMStateID   //Los estados disponibles en el FSM
		{
			None,
			Patrolling,
			Chasing,
			Desactivating,
			Damaging,
			Attacking1,
			Attacking2,
			Attacking3,
			Attacking4,
			Dead,
			Stuning,
			Protecting,
		}
}
