using UnityEngine;

namespace Assets.Code.Boss.IA
{
	/// <summary>
	/// Same members as the enemy TipoPatrulla, but a separate type with no conversion between them.
	/// </summary>
	public enum TipoPatrulla
	{
		
		None,
		Predeterminada,            //Seguimiento de la malla de navegacion predeterminada
		PredeterminadaInverso,     //Seguimiento de la malla de navegacion predeterminada en sentido contrario
		Aleatoria,                 //Deambular aleatoriamente dentro de la isla
		Fija,                      //Permanece el enemigo en un punto jugando con la camara
		
	}
}
