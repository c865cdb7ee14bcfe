using UnityEngine ;

namespace Assets.Code.Boss.IA
{
	/// <summary>
	/// Boss transitions. Their numbering does not match the enemy Transition enum of the same name.
	/// </summary>
	public enum Transition  //Define las transiciones y reaccion entre estados
	{
		NullTransition,
		SawPlayer,
		Reach1Player,
		Reach2Player,
		Reach3Player,
		Reach4Player,
		ReachFinished,
		Desactivated,
		DesactivateFinished,
		Damaged,
		LostPlayer,
		NoHealth,
		Stuned,
		StunedFinished,
		Protected,
		ProtectFinished,
	} ;
}
