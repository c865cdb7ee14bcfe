/*
 * Events that move an enemy's state machine between its FSMStateID states. They are numbered from
 * zero in declaration order, so inserting or reordering entries changes the stored number of each
 * later value.
 */
using UnityEngine ;

namespace Assets.Code.Enemigos.IA
{
	public enum Transition  //Define las transiciones y reaccion entre estados
	{
		NullTransition,
		SawPlayer,
		ReachPlayer,
		ReachFinished,
		ReviewFinished,
		SmellSomething,
		SmellFinished,
		Alerted,
		Desactivated,
		DesactivateFinished,
		Stared,
		StareFinished,
		Noticed,
		NoticedFinished,
		GetHamelin,
		GetHamelinFinished,
		GetHolograming,
		GetHologramaFinished,
		NeedEscape,
		EscapeFinished,
		NeedEscapeBurn,
		Damaged,
		ShootPlayer,
		KnockBacked,
		MissileImpacted,
		PuasImpacted,
		LostPlayer,
		NoHealth,
	} ;
}
