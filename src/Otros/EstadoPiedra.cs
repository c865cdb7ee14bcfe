using Assets.Code.Sonido;
using UnityEngine;

namespace Assets.Code.Otros{
	/// <summary>
	/// Tracks whether a stone is on the floor so it can be thrown again.
	/// </summary>
	public class EstadoPiedra : MonoBehaviour {
		public int idPiedra;
		private estadoDeLaPiedra estado;
		
		public EstadoPiedra(){}
		
		void Start () {
			estado=estadoDeLaPiedra.enElSuelo;
		}
		
		public void setEstado(estadoDeLaPiedra e){estado=e;}
		
		public estadoDeLaPiedra getEstado(){return estado;}
		
		//Cuando se atrapa la piedra o no se consigue se inicializa
		//y se habilitan los componentes que permitan repetir el uso
		//de la piedra
		public void inicializarPiedraEnSuelo(){
			// Resetting the state and turning the collider, throw script and NavMesh carving back
			// on lets the same stone be picked up and reused.
			this.gameObject.GetComponent<EstadoPiedra>().
			setEstado(estadoDeLaPiedra.enElSuelo);
			
			//Habilito los compoentes para que la piedra funcione
			this.gameObject.collider.enabled=true;
			this.gameObject.GetComponent<controlObjetoLanzado>().enabled=true;
			this.gameObject.GetComponent<NavMeshObstacle>().enabled=true;
			// Carving makes agents path around the stone once it lies on the floor.
			this.gameObject.GetComponent<NavMeshObstacle>().carving=true;
		}

	}//Fin Clase

}
