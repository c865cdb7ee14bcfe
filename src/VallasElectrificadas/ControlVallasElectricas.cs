/*
 * Shocks any player who enters the fence trigger. For colliders whose Identidad id is Player1,
 * Player2 or Player3, a ray is cast from the centre of the player's collider along the player's
 * forward direction. If it hits anything, a spark effect appears at the player's collider centre
 * and is removed after 1.5 seconds, and sound clip 0 plays through the fence's ControlSonido. The
 * player's ControlPersonaje then receives golpeadoPorVallaElectrica(-1) whether or not the ray
 * hit.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Sonido;

namespace Assets.Code.VallasElectrificadas
{
	public class ControlVallasElectricas : MonoBehaviour 
	{
		
			/*Declaracion de propiedades*/
			//Referenciados
			public GameObject efectChispazo;
			
			/// <summary>
			/// Holds only the most recently spawned spark; earlier ones are still removed by their
			/// own timers.
			/// </summary>
			private GameObject efectChispazoObj;
			
			void OnTriggerEnter(Collider other)
			{
			    Identidad identidad = other.gameObject.GetComponent<Identidad>();
			    if(identidad != null){
			        if (identidad.getId().Equals("Player1") ||
			        	identidad.getId().Equals("Player2") ||
			        	identidad.getId().Equals("Player3")){
			     		
				
				//Calcular por cual de las partes del elemento ha saltado y colocar el efecto en este sitio
				float a = Vector3.Dot (gameObject.transform.forward, other.gameObject.transform.forward);

        				// The dot product is positive when fence and player face roughly the same
        				// way, 1 when parallel and -1 when opposite; both branches then run the
        				// same steps.
        				if (a >= 0){
        					Bounds parentBounds = other.bounds;
				            	Vector3 point = parentBounds.center;
				            	RaycastHit hit;
							if (Physics.Raycast(point, other.gameObject.transform.forward, out hit)) {
					                efectChispazoObj = Instantiate(efectChispazo, other.collider.bounds.center, Quaternion.identity) as GameObject;
					                Destroy(efectChispazoObj, 1.5f);
					                this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1.0f,10.0f,500.0f);
					                this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
						}   
        						// Requires a ControlPersonaje on the player object.
        						other.gameObject.GetComponent<ControlPersonaje>().golpeadoPorVallaElectrica(-1);
        						
        				}
        				else{
        					Bounds parentBounds = other.bounds;
				            	Vector3 point = parentBounds.center;
				            	RaycastHit hit;
				            	if (Physics.Raycast(point, other.gameObject.transform.forward, out hit)) {
					              	efectChispazoObj = Instantiate(efectChispazo, other.collider.bounds.center, Quaternion.identity) as GameObject;
					              	Destroy(efectChispazoObj, 1.5f);
					              	this.gameObject.GetComponent<ControlSonido>().configuracionSonido(1.0f,10.0f,500.0f);
					                	this.gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
				            	}   
        						other.gameObject.GetComponent<ControlPersonaje>().golpeadoPorVallaElectrica(-1);
        				}
        				
				        
				}
				}
			}
		
	}
}
