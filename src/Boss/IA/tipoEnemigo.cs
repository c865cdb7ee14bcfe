/*
 * Enemy kind for the boss namespace, numbered from zero in declaration order.
 */
using UnityEngine;

namespace Assets.Code.Boss.IA
{
	public enum tipoEnemigo
		{
			None,
			Enemigo1,
			Enemigo2,
		}
}
