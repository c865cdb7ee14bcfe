/*
 * The boss flamethrower. A caller marks it unready with setPreparado(false), and Update makes it
 * ready again after five seconds. While it is lit, the capsule trigger burns players who have a
 * clear line of sight to the nozzle and remembers them, so they can be un-burned when the fire
 * goes out or they leave.
 */
using UnityEngine;
using System.Collections;

using Assets.Code.Otros;
using Assets.Code.Characters;
using System.Collections.Generic;
using System;

namespace Assets.Code.Boss.Gadgets {
	public class ControlLanzaLlamas : MonoBehaviour {
		
		public Transform origenLanzallamas;
		
		/// <summary>
		/// Players currently marked as burning. Entries are added without duplicates and removed on
		/// blocked sight or exit.
		/// </summary>
		private ArrayList listaPlayersExpuestos;
		
		// controlan cada cuanto tiempo se puede ejecutar el ataque de fuego
		private float tiempoRecarga;
		private bool preparado;
		
		// Use this for initialization
		void Start () {
			listaPlayersExpuestos = new ArrayList();
			
			tiempoRecarga = 0;
			preparado = true;
		}
		
		// Update is called once per frame
		void Update () {
			// The timer only runs while unready. It is reset to 0 whenever ready, so each
			// five-second cooldown starts from zero after setPreparado(false).
			if(!preparado) {
				// inc tiempo recarga
				tiempoRecarga += Time.deltaTime;
				
				// si el tiempo ha pasado, ya estamos
				// preparados
				if(tiempoRecarga > 5) {
					preparado = true;
				}
			} else {
				tiempoRecarga = 0;
			}
		}
		
		
		
		public void encenderFuego() {
			// The capsule is the damage trigger, so enabling it is what lets OnTriggerStay fire.
			gameObject.GetComponent<CapsuleCollider>().enabled = true;
			
			if(!gameObject.GetComponentInChildren<ParticleSystem>().isPlaying) {
				gameObject.GetComponentInChildren<ParticleSystem>().Play();
			}
		}
		
		public void apagarFuego() {
			gameObject.GetComponent<CapsuleCollider>().enabled = false;
			
			if(gameObject.GetComponentInChildren<ParticleSystem>().isPlaying) {
				gameObject.GetComponentInChildren<ParticleSystem>().Stop();
			}
			
			// Every remembered player has the burn state cleared, because disabling the collider
			// does not raise OnTriggerExit.
			for(int i = 0 ; i < listaPlayersExpuestos.Count ; i++) {
				(listaPlayersExpuestos[i] as GameObject).GetComponent<ControlPersonaje>().quemarPlayer(false);
			}
		}
		
		
		
		/*
		 * 
		 * GETTERS y SETTERS 
		 * 
		 */ 
		public bool getPreparado() {
			return preparado;
		}
		
		public void setPreparado(bool p) {
			preparado = p;
		}
		
		void OnTriggerStay(Collider other) {
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if(id != null) {
				if(id.getId().Equals("Player1") || id.getId().Equals("Player2") || id.getId().Equals("Player3")) {
					RaycastHit hit;
					// The ray runs from the nozzle toward the player. If its first hit carries a
					// player tag, the player counts as exposed. Any other first hit means the
					// flame is blocked.
					if(Physics.Raycast(origenLanzallamas.position, (other.gameObject.transform.position - origenLanzallamas.transform.position), out hit)) {
						if(hit.collider.tag.Equals("Player1") || hit.collider.tag.Equals("Player2") || hit.collider.tag.Equals("Player3")) {
							// An invisible Player2 is neither damaged nor removed from the list.
							if(id.getId().Equals("Player2") && other.gameObject.GetComponent<StatePlayer>().getInvisible()) {
								
							} else {
								other.gameObject.GetComponent<StatePlayer>().quitarEnergia(0.5f);
								other.gameObject.GetComponent<ControlPersonaje>().quemarPlayer(true);
								// The Contains check keeps one entry per player across repeated
								// stay calls.
								if(!listaPlayersExpuestos.Contains(other.gameObject)) {
									listaPlayersExpuestos.Add(other.gameObject);
								}
							}
						} else {
							// A blocked player stops burning and is forgotten until sight returns.
							other.gameObject.GetComponent<ControlPersonaje>().quemarPlayer(false);
							listaPlayersExpuestos.Remove(other.gameObject);
						}
					}
				}
			}
		}
		
		void OnTriggerExit(Collider other) {
			Identidad id = other.gameObject.GetComponent<Identidad>();
			if(id != null) {
				if(id.getId().Equals("Player1") || id.getId().Equals("Player2") || id.getId().Equals("Player3")) {
					// As in OnTriggerStay, an invisible Player2 keeps whatever burn state it had.
					if(id.getId().Equals("Player2") && other.gameObject.GetComponent<StatePlayer>().getInvisible()) {
						
					} else {
						other.gameObject.GetComponent<ControlPersonaje>().quemarPlayer(false);
						listaPlayersExpuestos.Remove(other.gameObject);
					}
				}
			}
		}
	}
}
