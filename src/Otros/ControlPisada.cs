/*
 * Fades the attached mesh by 0.25 alpha every 0.6 seconds and destroys the object on the third
 * step, about 1.8 seconds after Start.
 */
using UnityEngine;

namespace Assets.Code.Otros
{
	public class ControlPisada : MonoBehaviour 
	{
		private float alpha;
		private float controlTiempo;

		void Start () 
		{
			this.alpha = 1;
			this.controlTiempo = 0;
		}

		void Update () 
		{
			controlTiempo += Time.deltaTime;

			if (controlTiempo > 0.6f)
			{
				controlTiempo = 0;
				alpha -= 0.25f;

				if (alpha <= 0.25f)
				{
					Object.Destroy(this.gameObject);
				}
				else
				{
					this.gameObject.GetComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, alpha);
				}
			}
		}
	}
}
