using UnityEngine;
using Assets.Code.Data;

namespace Assets.Code.Interfaces
{
	/// <summary>
	/// Contract for states run by the state manager, with per-frame logic kept separate from GUI
	/// drawing.
	/// </summary>
	public interface IStateBase {
		
		//Metodo ejecutado en el Update del statemanager
		void StateUpdate();
		
		void ShowIt(); //Nuevo metodo del Render del GUI
	}
}
