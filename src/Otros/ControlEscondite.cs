/*
 * Tracks who hides in a barrel. Three player flags drive the lid animation. A separate counter,
 * kept between 0 and maxPersonajesPermitidos, decides whether another character may enter. Callers
 * set the flags and the counter independently.
 */
using Assets.Code.Otros;
using Assets.Code.Sonido;
using UnityEngine;

namespace Assets.Code.Otros{
	public class ControlEscondite : MonoBehaviour {
		public int maxPersonajesPermitidos;
		public Transform posicionEntradaBarril;
		
		private bool estaPlayer1;
		private bool estaPlayer2;
		private bool estaPlayer3;
		private int numPersonajesEscondidos;
		
		public ControlEscondite(){}
		
		void Start () {
			estaPlayer1=false;
			estaPlayer2=false;
			estaPlayer3=false;
		}
		
		void Update () {
			if(estaPlayer1 || estaPlayer2 || estaPlayer3){
				// While AgitarBarril plays, the lid clip is not started, so it does not replace
				// the shake.
				if(this.gameObject.GetComponent<Animation>().IsPlaying("AgitarBarril")){
					return;
				}
				if(!this.gameObject.GetComponent<Animation>().IsPlaying("moverTapa")){
					this.gameObject.GetComponent<Animation>().Play("moverTapa");
				}
			}else{
				if(this.gameObject.GetComponent<Animation>().IsPlaying("moverTapa")){
					// With no player inside, a playing lid animation is rewound to its first
					// frame.
					this.gameObject.GetComponent<Animation>().Rewind("moverTapa");
				}
			}
		}
		
		public void setEstaPlayer1(bool e){estaPlayer1=e;}
		public void setEstaPlayer2(bool e){estaPlayer2=e;}
		public void setEstaPlayer3(bool e){estaPlayer3=e;}
		
		public bool getEstaPlayer1(){return estaPlayer1;}
		public bool getEstaPlayer2(){return estaPlayer2;}
		public bool getEstaPlayer3(){return estaPlayer3;}
		
		public void incNumPersonajes(){
			numPersonajesEscondidos++;
			if(numPersonajesEscondidos>maxPersonajesPermitidos){
				numPersonajesEscondidos=maxPersonajesPermitidos;
			}
		}
		
		public void decNumPersonajes(){
			numPersonajesEscondidos--;
			if(numPersonajesEscondidos<0){
				numPersonajesEscondidos=0;
			}
		}
		
		public bool sePuedeEntrar(){
			// Example: with a limit of 2 and two characters hidden, this returns false; with a
			// limit of 0 it is always false.
			if(numPersonajesEscondidos<maxPersonajesPermitidos){
				return true;
			}else{
				return false;
			}
		}
		
	}//Fin Clase

}
