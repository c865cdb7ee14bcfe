/*
 * Ends the level when all three players stand in this trigger together. OnTriggerStay and
 * OnTriggerExit keep one flag per player. Update then turns the mesh green and asks the
 * StateManager on "GameManager" to switch to TravellingFinalLevel1; otherwise the mesh stays grey.
 */
using Assets.Code.Data;
using Assets.Code.States;
using UnityEngine;
using System;

namespace Assets.Code.Otros{
	public class ControlFinalNivel : MonoBehaviour {
		
		//---------------------
		private StateManager manager;
		//---------------------
		private float t;
		/// <summary>
		/// Set only when all three flags are true. Update or OnTriggerExit clears it as soon as any
		/// player is missing.
		/// </summary>
		private bool loHasConseguido;
		private bool player1HaLllegado;
		private bool player2HaLllegado;
		private bool player3HaLllegado;
		/// <summary>
		/// Stops the state switch from being requested again while players stay inside.
		/// </summary>
		private bool partidaFinalizada;
		
		public ControlFinalNivel(){}
		
		void Start () {
			manager = GameObject.Find("GameManager").GetComponent<StateManager>();
			partidaFinalizada=false;
			t=0f;
		}
		
		void Update () {
			if (loHasConseguido){
				(this.gameObject.GetComponent<MeshRenderer>()).material.color=Color.green;
				
				if (player1HaLllegado && player2HaLllegado && player3HaLllegado){
					if (!partidaFinalizada){
						manager.SwitchState(new TravellingFinalLevel1(manager));
						partidaFinalizada=true;
					}
				}else{
					loHasConseguido=false;
				}
				
			}else{
				(this.gameObject.GetComponent<MeshRenderer>()).material.color=Color.gray;
			}
			
			
		}
		
		//INTERACIONES
		void OnTriggerStay(Collider other){
			
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if (id!=null){
				if (id.getId().Equals("Player1")){
					player1HaLllegado=true;
				}
				if (id.getId().Equals("Player2")){
					player2HaLllegado=true;
				}
				if (id.getId().Equals("Player3")){
					player3HaLllegado=true;
				}
				
				//Si estan todos
				if (player1HaLllegado && player2HaLllegado && player3HaLllegado){
					loHasConseguido=true;
				}
			}
	
			
			
		}//Fin ontrigger
		
		//Si algun personaje sale falla
		void OnTriggerExit(Collider other){
			
			// Leaving clears that player's flag, so the level ends only while all three are inside
			// at the same time.
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if (id!=null){
				if (id.getId().Equals("Player1")){
					player1HaLllegado=false;
				}
				if (id.getId().Equals("Player2")){
					player2HaLllegado=false;
				}
				if (id.getId().Equals("Player3")){
					player3HaLllegado=false;
				}
				
				//Si falta alguno
				if (!player1HaLllegado || !player2HaLllegado || !player3HaLllegado){
					loHasConseguido=false;
					t=0f;
				}
			}
			
			
			
		}//Fin ontriggerexit
		
	}//Fin Clase

}
