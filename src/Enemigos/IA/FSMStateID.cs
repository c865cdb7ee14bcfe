/*
 * States of the enemy state machine, separate from the boss enum of the same name. Values number
 * from zero in declaration order, so inserting entries shifts the later ones.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Enemigos.IA;
using Assets.Code.Sonido;

namespace Assets.Code.Enemigos.IA
{
	public enum FSMStateID   //Los estados disponibles en el FSM
		{
			None,
			Patrolling,
			Chasing,
			Review,
			ReviewFull,
			Smelling,
			Desactivating,
			Staring,
			Noticing,
			Hameling,
			Holograming,
			Escaping,
			Burning,
			Damaging,
			Shooting,
			KnockBacking,
			MissileImpacting,
			PuasImpacting,
			Attacking,
			Dead
		}
}
