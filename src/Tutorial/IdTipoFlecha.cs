/*
 * Animates a tutorial arrow each frame according to its TipoFlecha: every type spins about its up
 * axis at 70 degrees per second, and Tipo2 and Tipo3 also bob up and down.
 */
using UnityEngine;

namespace Assets.Code.Tutorial
{
	public class IdTipoFlecha : MonoBehaviour 
	{
		public TipoFlecha tipo;
		/// <summary>
		/// Height of the last turning point; the bob reverses once the arrow has moved past the
		/// limit from here.
		/// </summary>
		private float posicionInicY;
		private float sentido;
		
		// Use this for initialization
		void Start ()
		{
			this.posicionInicY = this.gameObject.transform.position.y;
			sentido = -1.0f;
		}
		
		// Update is called once per frame
		void Update () 
		{
			if(this.gameObject.activeSelf == true){
				if(this.tipo == TipoFlecha.Tipo1){
					this.gameObject.transform.Rotate(Vector3.up * 70 * Time.deltaTime);
				}
				else if(this.tipo == TipoFlecha.Tipo2){
					this.gameObject.transform.Rotate(Vector3.up * 70 * Time.deltaTime);
					// At 2 units per second the 0.7 limit is passed after about 0.35 seconds, then
					// the direction flips and the reference height resets; sentido starts at -1,
					// so the first move is downward.
					if(Mathf.Abs(this.posicionInicY - this.gameObject.transform.position.y) > 0.7f){
						this.posicionInicY = this.gameObject.transform.position.y;
						this.sentido *= -1;
					}
					this.gameObject.transform.Translate(sentido * Vector3.up * 2.0f * Time.deltaTime);
				}
				else if(this.tipo == TipoFlecha.Tipo3){
					this.gameObject.transform.Rotate(Vector3.up * 70 * Time.deltaTime);
					if(Mathf.Abs(this.posicionInicY - this.gameObject.transform.position.y) > 0.5f){
						this.posicionInicY = this.gameObject.transform.position.y;
						this.sentido *= -1;
					}
					// Tipo3 bobs at half the speed over a 0.5 limit, turning roughly every half
					// second.
					this.gameObject.transform.Translate(sentido * Vector3.up * 1.0f * Time.deltaTime);
				}
			}
		
		}
	}
}
