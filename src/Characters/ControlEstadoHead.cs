/*
 * Drives the effects attached to a head object. Awake finds the hologram, two thruster and shadow
 * children by their Identidad id, and the public methods switch each effect on or off. Each frame,
 * Update pins the shadow to the ground below the head and keeps the first thruster's sound in step
 * with its particles. headEnPosicionCorrecta reports whether "Floor" ground lies straight down
 * toward height zero.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Otros;


namespace Assets.Code.Characters{
	public class ControlEstadoHead : MonoBehaviour{

		//EfectoHolograma
		private GameObject efectoHolograma;
		/// <summary>
		/// All particle systems under the hologram child, so the hologram starts and stops as one.
		/// </summary>
		private ParticleSystem[] tEfectHolograma;
		
		//EfectoPropulsor
		private GameObject efectoPropulsor;
		private GameObject efectoPropulsor2;
		
		//EfectoSombra
		private GameObject efectoSombra;
		
		
		public ControlEstadoHead(){}
		
		void Awake(){
		//Busco los efectos en los hijos
			Identidad[] identiIni = this.gameObject.GetComponentsInChildren<Identidad>();
			for (int i=0;i<identiIni.Length;i++){
				Identidad myIdenti = identiIni[i];
				
				// Ids are compared exactly, and a later child with the same id overwrites an
				// earlier one. Update needs the EfectoSombra and EfectoPropulsor children to be
				// found here.
				if (myIdenti.getId().Equals("EfectoHolograma")){
					efectoHolograma = identiIni[i].gameObject;
					tEfectHolograma = efectoHolograma.GetComponentsInChildren<ParticleSystem>();
				}
				
				if (myIdenti.getId().Equals("EfectoPropulsor")){
					efectoPropulsor = identiIni[i].gameObject;
				}
				
				if (myIdenti.getId().Equals("EfectoPropulsor2")){
					efectoPropulsor2 = identiIni[i].gameObject;
				}
				
				if (myIdenti.getId().Equals("EfectoSombra")){
					efectoSombra = identiIni[i].gameObject;
				}
				
			}
		
		}//Fin metodo Awake
	
		void Start () {
			
		}
		
		void Update () {
			
			
		//Recalculo la posición de la somba que produce la cabeza
		Vector3 myPos = this.gameObject.transform.position;
			RaycastHit hit;
			// When nothing lies below the head, the shadow stays where it was last placed.
			if (Physics.Raycast(myPos,-Vector3.up,out hit, Mathf.Infinity)){
				efectoSombra.transform.position =hit.point;
				// Translate works in local space by default, so this moves the shadow 2 units back
				// along its own forward axis from the hit point.
				efectoSombra.transform.Translate(Vector3.forward * -2);
			}
			
		//Activación del sonido del motor
			if (efectoPropulsor.activeSelf){
				if (efectoPropulsor.gameObject.GetComponent<ParticleSystem>().isPlaying){
					efectoPropulsor.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f,10f,100f);
					efectoPropulsor.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);
				}else{ //Apago el sonido
					efectoPropulsor.GetComponent<Sonido.ControlSonido>().apagarAudio(0);
				}
			}
			
			
		}//Fin Update
		
	//Efecto Propulsor
		public void encenderEfectoPropulsor(){
			if (!efectoPropulsor.gameObject.GetComponent<ParticleSystem>().isPlaying){
				efectoPropulsor.gameObject.GetComponent<ParticleSystem>().Play();
			}
		}
		
		/// <summary>
		/// tipo 0 hides the whole thruster object; any other value only stops its particles and
		/// leaves the object active.
		/// </summary>
		public void apagarEfectoPropulsor(int tipo){
			if (tipo==0){ //Lo desaparezco
				efectoPropulsor.gameObject.SetActive(false);
			}else if (efectoPropulsor.gameObject.GetComponent<ParticleSystem>().isPlaying){
				efectoPropulsor.gameObject.GetComponent<ParticleSystem>().Stop();
			}
		}
		
		public void encenderEfectoPropulsor2(){
			if (!efectoPropulsor2.gameObject.GetComponent<ParticleSystem>().isPlaying){
				efectoPropulsor2.gameObject.GetComponent<ParticleSystem>().Play();
			}
		}
		
		public void apagarEfectoPropulsor2(int tipo){
			if (tipo==0){ //Lo desaparezco
				efectoPropulsor2.gameObject.SetActive(false);
			}else if (efectoPropulsor2.gameObject.GetComponent<ParticleSystem>().isPlaying){
				efectoPropulsor2.gameObject.GetComponent<ParticleSystem>().Stop();
			}
		}
		
	//Efecto Holograma
		public void encenderEfectoHolograma(){
			for (int i=0;i<tEfectHolograma.Length;i++){
				tEfectHolograma[i].Play();
			}
		}
		
		/// <summary>
		/// Only the first hologram particle system is checked for isPlaying.
		/// </summary>
		public void apagarEfectoHolograma(int tipo){
			if (tipo==0){ //Lo desaparezco
				efectoHolograma.gameObject.SetActive(false);
			}else if (tEfectHolograma[0].isPlaying){
				for (int i=0;i<tEfectHolograma.Length;i++){
					tEfectHolograma[i].Stop();
				}
			}
		}
		
	//Efecto Sombra
		public void encenderEfectoSombra(){
			efectoSombra.SetActive(true);
		}
		
		public void apagarEfectoSombra(){
			efectoSombra.SetActive(false);
		}
		
	//Determina si la posición es correcta
		public bool headEnPosicionCorrecta(){
			// The ray aims at the same x,z at height zero. Example: a head at (3,5,2) aims at
			// (3,0,2), giving direction (0,-5,0). Only the first collider hit counts, so anything
			// between the head and the floor makes the result false.
			Vector3 target = this.gameObject.transform.position;
			Vector3 target2 = new Vector3(target.x,0f,target.z);
			Vector3 direccion = target2 - target;
			
			RaycastHit hit;
			if (Physics.Raycast(target,direccion,out hit,Mathf.Infinity)){
				if (hit.collider.gameObject.layer.Equals(LayerMask.NameToLayer("Floor"))){
					return true;
				}
			}
			return false;
		}//Fin headEnPosicionCorrecta
		
		
		
		
		
		
		
		
	}//Fin Clase
}
