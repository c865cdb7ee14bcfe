/*
 * Tracks which tutorial island each player stands on and updates the guidance arrows when a player
 * arrives. When a collider carrying an Identidad enters the trigger, only the player whose number
 * equals playerPropietario is handled: the shared GameDataTutorial record receives this island's
 * idIsla, the listed arrows are hidden or shown, and player 2 reaching island 16 starts a camera
 * travelling sequence through the StateManager. Start must run first, because the trigger handler
 * relies on the manager and data references it looks up.
 */
using UnityEngine;
using System;
using Assets.Code.Otros;
using Assets.Code.Data;
using Assets.Code.Camaras;
using Assets.Code.States;

namespace Assets.Code.Tutorial
{
	public class ControlIslaTutorial : MonoBehaviour 
	{
		
		/// <summary>
		/// Written into the owning player's islaActual field on entry; a value of 16 for player 2
		/// also starts the camera travelling.
		/// </summary>
		public int idIsla;
		/// <summary>
		/// The handler accepts only 1, 2 or 3; any other value makes this island ignore every
		/// player.
		/// </summary>
		public int playerPropietario;
		public GameObject[] tFlechasOcultarAlEntrar;
		public GameObject[] tFlechasMostrarAlEntrar;
		public GameObject[] tFlechasOcultarAlSalir;
		public GameObject[] tFlechasMostrarAlSalir;
		
		private bool haSalido;
		private bool haEntrado;
		private GameObject manager ;
		private GameDataTutorial gDataTutorial;
		private bool islaVisitada ;
		
		// Use this for initialization
		void Start ()
		{
			// Requires an object named GameManager carrying GameDataTutorial; both references are
			// reused by every trigger event.
			manager = GameObject.Find("GameManager");
			gDataTutorial = manager.GetComponent<GameDataTutorial>();
			
			this.haSalido = false;
			this.haEntrado = false;
			this.islaVisitada =  false;
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
		
		void OnTriggerEnter(Collider other)
		{
			// Colliders without an Identidad component are ignored.
			Identidad identidad = other.gameObject.GetComponent<Identidad>();
			if(identidad != null){
						
				// The id string and the owner number must both match, so Player1 crossing an
				// island owned by player 2 changes nothing.
				if(identidad.getId().Equals("Player1") && this.playerPropietario == 1){
					gDataTutorial.islaActualPlayer1 = this.idIsla ;
					this.haEntrado = true;
					this.haSalido =  false;
					
					//Personalización de las flechas
					foreach(GameObject flecha in this.tFlechasOcultarAlEntrar){
						flecha.GetComponent<ControlFlechaTutorial>().ocultarFlecha();
					}
					foreach(GameObject flecha in this.tFlechasMostrarAlEntrar){
						flecha.GetComponent<ControlFlechaTutorial>().mostrarFlecha();
					}
					
				}
							
				
				if(identidad.getId().Equals("Player2") && this.playerPropietario == 2){
					
					gDataTutorial.islaActualPlayer2 = this.idIsla;
					this.haEntrado = true;
					this.haSalido =  false;
					
					//Personalización de las flechas
					foreach(GameObject flecha in this.tFlechasOcultarAlEntrar){
						flecha.GetComponent<ControlFlechaTutorial>().ocultarFlecha();
					}
					foreach(GameObject flecha in this.tFlechasMostrarAlEntrar){
						flecha.GetComponent<ControlFlechaTutorial>().mostrarFlecha();
					}
					
					//Cambio de camara al entrar en Hamelin en modo Tutorial
					if(gDataTutorial.islaActualPlayer2 == 16 && gDataTutorial.travellingHamelinEjecutado == false ){
							gDataTutorial.tipoTravelling = 3;
							// Places the shared playerTravelling object at the player before
							// anything else is switched.
							manager.GetComponent<GameData>().playerTravelling.transform.position = other.gameObject.transform.position;
							CamerasController camaras = manager.GetComponent<CamerasController>();
							// Camera slot 4 is prepared from slot 2, and its position and rotation
							// are then set to slot 2's explicitly.
							camaras.gameCameras[2].CopyTo(camaras.gameCameras[4]);
							camaras.gameCameras[4].transform.position = camaras.gameCameras[2].transform.position;
							camaras.gameCameras[4].transform.rotation = camaras.gameCameras[2].transform.rotation;
							StateManager stateManager = manager.GetComponent<StateManager>();
							// The state switch comes last, after tipoTravelling, the travelling
							// object and camera 4 are all prepared.
							stateManager.SwitchState(new TravellingStateSceneTutorial(stateManager));
					}
				}
				
				
				if(identidad.getId().Equals("Player3") && this.playerPropietario == 3){
										
					gDataTutorial.islaActualPlayer3 =  this.idIsla;
					this.haEntrado = true;
					this.haSalido =  false;
					//Personalización de las flechas
					foreach(GameObject flecha in this.tFlechasOcultarAlEntrar){
						flecha.GetComponent<ControlFlechaTutorial>().ocultarFlecha();
					}
					foreach(GameObject flecha in this.tFlechasMostrarAlEntrar){
						flecha.GetComponent<ControlFlechaTutorial>().mostrarFlecha();
					}
					
				}
			}
		}		
			
		
		void OnTriggerStay(Collider other)
		{
			Identidad identidad = other.gameObject.GetComponent<Identidad>();
			if(identidad != null){
				
				
			}
		}
		
		void OnTriggerExit(Collider other)
		{
			
			Identidad identidad = other.gameObject.GetComponent<Identidad>();
			if(identidad != null){
						
				
			}
		}
		
		
	}
}
