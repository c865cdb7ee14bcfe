/*
 * Enemy kind for the enemy namespace, numbered from zero in declaration order.
 */
using UnityEngine;

namespace Assets.Code.Enemigos.IA
{
	public enum tipoEnemigo
		{
			None,
			Enemigo1,
			Enemigo2,
		}
}
