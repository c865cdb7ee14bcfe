/*
 * A breakable column reacts to the first trigger contact from an object whose Identidad id is
 * "Mazo". It spawns a break effect one unit above itself for 3 seconds, plays the RomperColumna
 * animation once and sound 0, and moves its capsule collider's centre. columnaDestruida then
 * blocks further hits and is exposed to other code through its getter.
 */
using UnityEngine;
using System;
using Assets.Code.Sonido;

namespace Assets.Code.Otros{
	public class ControlColumna : MonoBehaviour {
	
		public tipoColumna tipo;
		public GameObject efectRomperColumna;
	
		private bool columnaDestruida;
		
		// Use this for initialization
		void Start () {
			columnaDestruida = false;
			
			// Needs an Animation component holding a clip named RomperColumna; the clip is set to
			// play once at normal speed.
			animation["RomperColumna"].wrapMode = WrapMode.Once;
			animation["RomperColumna"].speed = 1.0f;
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		void OnTriggerEnter(Collider other){
			
			Identidad identidad = other.gameObject.GetComponent<Identidad>();
		
			
			if(identidad != null && identidad.getId().Equals("Mazo") && !columnaDestruida){
		
				GameObject auxObj = Instantiate(efectRomperColumna) as GameObject;
			
				auxObj.transform.position = gameObject.transform.position + Vector3.up;
				
				Destroy(auxObj, 3f);
		
		
				gameObject.GetComponent<Animation>().Play("RomperColumna");
				
				
				gameObject.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 100f);
				gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
				
					
				// Top columns move the collider centre to y 0.25 and others to y -1, keeping x and
				// z, so the collider follows the broken shape.
				if(tipo == tipoColumna.Top){					
					gameObject.GetComponent<CapsuleCollider>().center = new Vector3(gameObject.GetComponent<CapsuleCollider>().center.x, 0.25f,
					                                                                gameObject.GetComponent<CapsuleCollider>().center.z);
				}
				else{					
					gameObject.GetComponent<CapsuleCollider>().center = new Vector3(gameObject.GetComponent<CapsuleCollider>().center.x, -1f,
					                                                                gameObject.GetComponent<CapsuleCollider>().center.z);
				}


				columnaDestruida = true;
			}
			
			
		}
		
		public bool getColumnaDestruida(){
			return columnaDestruida;
		}
		
	}

}
