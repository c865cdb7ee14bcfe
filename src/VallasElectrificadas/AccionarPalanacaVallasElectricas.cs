using UnityEngine;

namespace Assets.Code.VallasElectrificadas
{
	/// <summary>
	/// A lever that toggles every fence in vallaElectrica together. The switch is applied only
	/// after the lever animation has finished.
	/// </summary>
	public class AccionarPalanacaVallasElectricas : MonoBehaviour 
	{
		public GameObject[] vallaElectrica;
		public GameObject   efectoDesactivarValla;
		public Transform    posicionAccionPalanca;
		private bool moviendoPalanca;
		
		// Use this for initialization
		void Start ()
		{
			moviendoPalanca = false;
			// Both clips play at double speed. The Animation component must contain both clip
			// names, or Start fails.
			this.animation["accionarPalanca1"].speed = 2.0f;
			this.animation["accionarPalanca2"].speed = 2.0f;
		}
		
		// Update is called once per frame
		void Update () 
		{
			//Comprobar estado de la animacion palanca
			if(moviendoPalanca && 
				this.animation.IsPlaying("accionarPalanca1") == false 
				&& this.animation.IsPlaying("accionarPalanca2") == false)
			{
				//Desactivar la valla electrica y calcular lugar de la chispa
				if(vallaElectricaActivada() == true){
					// The fence state is read again when the animation ends, and the first fence
					// decides the state for all of them.
					desactivarVallaElectrica();
				}
				else{
					
					activarVallaElectrica();
				}
				
				moviendoPalanca = false;
			}
		}
		
		//Accionar palanca
		public void accionarPalanca(){
			// Calls made while a pull is in progress are ignored, so repeated presses cannot queue
			// a second toggle.
			if(moviendoPalanca == false){
				if(vallaElectricaActivada() == true){
					this.animation.wrapMode = WrapMode.Once;
					this.animation.Play("accionarPalanca1");
				}
				else{
					this.animation.wrapMode = WrapMode.Once;
					this.animation.Play("accionarPalanca2");
				}
			
				moviendoPalanca = true;
			}
		}
		
		//Comprobar si la valla esta activada
		private bool vallaElectricaActivada(){
			// Only element 0 is checked, so the array must be non-empty and all fences must be
			// kept in the same state.
			return this.vallaElectrica[0].activeSelf;
		}
		
		//Activar la valla electrica
		private void activarVallaElectrica(){
			
			foreach(GameObject valla in this.vallaElectrica){
				valla.SetActive(true);
			}
		}
		
		//Desactivar la valla electrica
		private void desactivarVallaElectrica(){
			foreach(GameObject valla in this.vallaElectrica){
				valla.SetActive(false);
				
				// One effect is spawned at each fence's position.
				GameObject efectObj = Instantiate(this.efectoDesactivarValla, 
					                             valla.transform.position , Quaternion.identity)
					                             as GameObject;
			}
		}
	}
}
