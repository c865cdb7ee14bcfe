/*
 * Opens a chest and spawns its contents. abrirCofre starts the opening animation, sound and a
 * short-lived effect. Update then waits half a second before mostrarRegalos creates one item per
 * entry of tRegalos. Fixed entries map to one prefab, while Aleatorio entries pick a prefab at
 * random through the instanciarItemAleatorio helpers. Once the items are out, cofreAbierto stays
 * true and getEstaCofreAbierto reports it.
 */
using System;
using UnityEngine;
using Assets.Code.Data;

namespace Assets.Code.Otros{
	public class ControlCofre : MonoBehaviour {
		
		public Transform puntoApertura;
		public GameObject efectoAperturaCofre;
		public GameObject posicionEfectAbrirCofre;
		/// <summary>
		/// Item to spawn per slot. Entry i appears at tPosiciones[i], so tPosiciones needs at least
		/// as many entries as this array.
		/// </summary>
		public tipoItem[] tRegalos;
		public Transform[] tPosiciones;
		
		public GameObject itemBombaGas;
		public GameObject itemQueso;
		public GameObject itemBottle;
		public GameObject itemMunition1;
		public GameObject itemMunition2;
		public GameObject itemDisfraz;
		public GameObject itemCarpetBomb;
		public GameObject itemKey;
		public GameObject itemCepo;
		public GameObject itemTorreta;
		
		/// <summary>
		/// abrirCofre sets this and nothing clears it, so a chest opens only once and later calls
		/// do nothing.
		/// </summary>
		private bool abriendoCofre;
		private bool cofreAbierto;
		/// <summary>
		/// Seconds since abrirCofre, counted only while the chest is opening and not yet open.
		/// </summary>
		private float controlTiempo;
		
		void Start () {
			abriendoCofre=false;
			cofreAbierto=false;
			controlTiempo=0f;
		}
		
		void Update () {
			
			if (!cofreAbierto){
				
				if(abriendoCofre){
					controlTiempo+=Time.deltaTime;
					
					
					// Example: at 60 frames per second, deltaTime is about 0.0167, so the items
					// appear about 30 frames after opening. Setting cofreAbierto stops any further
					// spawning.
					if (controlTiempo>=0.5f){
						mostrarRegalos();
						cofreAbierto=true;
					}
				}
				
			}
		}
		
		////////////////////////////////////////////
		//ACCIONES 
		/////////
		public void abrirCofre(){
			if (!abriendoCofre){
			this.gameObject.animation.Play("Abrir");
			
			this.gameObject.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f,10f,500f);
			this.gameObject.GetComponent<Sonido.ControlSonido>().ejecutarAudio(0);
			
			GameObject ef =Instantiate(efectoAperturaCofre,posicionEfectAbrirCofre.transform.position,Quaternion.identity)
					as GameObject;
			// The opening effect instance is destroyed 3 seconds after it is created.
			Destroy(ef,3f);	
			
			abriendoCofre=true;
			}
			
		}//Fin metodo abrirCofre
		
		
		//MUESTRA LOS OBJETOS HABILITADOS EN EL COFRE
		private void mostrarRegalos(){
			// A tipoItem value with no case here spawns nothing in its slot.
			for (int i=0;i<tRegalos.Length;i++){
				switch (tRegalos[i]){
				case tipoItem.BombGas:
					Instantiate(itemBombaGas,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.Cheese:
					Instantiate(itemQueso,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.Bottle:
					Instantiate(itemBottle,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.Gun1:
					Instantiate(itemMunition1,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.Gun2:
					Instantiate(itemMunition2,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.Invisible:
					Instantiate(itemDisfraz,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.CarpetBomb:
					Instantiate(itemCarpetBomb,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.Key:
					Instantiate(itemKey,tPosiciones[i].position,Quaternion.identity);
					break;	
				case tipoItem.Cepo:
					Instantiate(itemCepo,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.Torreta:
					Instantiate(itemTorreta,tPosiciones[i].position,Quaternion.identity);
					break;
				case tipoItem.Aleatorio0:
					instanciarItemAleatorio0(i);
					break;
				case tipoItem.Aleatorio1:
					instanciarItemAleatorio1(i);
					break;
				case tipoItem.Aleatorio2:
					instanciarItemAleatorio2(i);
					break;
				case tipoItem.Aleatorio3:
					instanciarItemAleatorio3(i);
					break;
				case tipoItem.Aleatorio12:
					instanciarItemAleatorio12(i);
					break;
				case tipoItem.Aleatorio13:
					instanciarItemAleatorio13(i);
					break;
				case tipoItem.Aleatorio23:
					instanciarItemAleatorio23(i);
					break;
				}
			}
			
		}//Fin mostrarRegalos
		
		//ITEMS ALEATORIOS
		void instanciarItemAleatorio0(int pos){ //Bomba Gas, Queso, Bottle, Munic1,carpet->Torreta
			// Random.Range with int arguments excludes the upper bound, so this yields 1 to 6.
			// Each has a one-sixth chance: gas bomb, cheese, bottle, first munition, carpet bomb
			// or turret.
			int ranDis = UnityEngine.Random.Range(1,7);
			switch(ranDis){
			case 1:
				Instantiate(itemBombaGas,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 2:
				Instantiate(itemQueso,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 3:
				Instantiate(itemBottle,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 4:
				Instantiate(itemMunition1,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 5:
				Instantiate(itemCarpetBomb,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 6:
				Instantiate(itemTorreta,tPosiciones[pos].position,Quaternion.identity);
				break;
				
			}
			
			
		}
		
		void instanciarItemAleatorio1(int pos){ //Bomba Gas, Queso, Bottle
			// Range(1,4) yields 1, 2 or 3, a one-in-three chance for each item.
			int ranDis = UnityEngine.Random.Range(1,4);
			switch(ranDis){
			case 1:
				Instantiate(itemBombaGas,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 2:
				Instantiate(itemQueso,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 3:
				Instantiate(itemBottle,tPosiciones[pos].position,Quaternion.identity);
				break;
			}
			
		}
		
		void instanciarItemAleatorio2(int pos){ //Bottle, Carpet
			// Range(1,3) yields 1 or 2, an even split between bottle and carpet bomb.
			int ranDis = UnityEngine.Random.Range(1,3);
			switch(ranDis){
			case 1:
				Instantiate(itemBottle,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 2:
				Instantiate(itemCarpetBomb,tPosiciones[pos].position,Quaternion.identity);
				break;
			}
		}
		
		void instanciarItemAleatorio3(int pos){ //Bottle, Munic1,Sniper->Torreta
			// Yields 1 to 3: bottle, first munition or turret, a third each.
			int ranDis = UnityEngine.Random.Range(1,4);
			switch(ranDis){
			case 1:
				Instantiate(itemBottle,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 2:
				Instantiate(itemMunition1,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 3:
				Instantiate(itemTorreta,tPosiciones[pos].position,Quaternion.identity);
				break;
			}
		}
		
		void instanciarItemAleatorio12(int pos){ //Bomba Gas, Queso, Bottle, Carpet
			// Yields 1 to 4, a quarter chance for each item.
			int ranDis = UnityEngine.Random.Range(1,5);
			switch(ranDis){
			case 1:
				Instantiate(itemBombaGas,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 2:
				Instantiate(itemQueso,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 3:
				Instantiate(itemBottle,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 4:
				Instantiate(itemCarpetBomb,tPosiciones[pos].position,Quaternion.identity);
				break;
			
			}
			
			
		}
		
		void instanciarItemAleatorio13(int pos){ //Bomba Gas, Queso, Bottle, Munic1, ->Torreta
			// Yields 1 to 5, one fifth for each item.
			int ranDis = UnityEngine.Random.Range(1,6);
			switch(ranDis){
			case 1:
				Instantiate(itemBombaGas,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 2:
				Instantiate(itemQueso,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 3:
				Instantiate(itemBottle,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 4:
				Instantiate(itemMunition1,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 5:
				Instantiate(itemTorreta,tPosiciones[pos].position,Quaternion.identity);
				break;
			}
			
		}
		
		void instanciarItemAleatorio23(int pos){ //Bottle, Munic1, Carpet,-> Torreta
			// Yields 1 to 4: bottle, first munition, carpet bomb or turret, a quarter each.
			int ranDis = UnityEngine.Random.Range(1,5);
			switch(ranDis){
			case 1:
				Instantiate(itemBottle,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 2:
				Instantiate(itemMunition1,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 3:
				Instantiate(itemCarpetBomb,tPosiciones[pos].position,Quaternion.identity);
				break;
			case 4:
				Instantiate(itemTorreta,tPosiciones[pos].position,Quaternion.identity);
				break;
			}
			
		}
		///////////
		//SETTERS GETTERS
		public bool getEstaCofreAbierto(){ return cofreAbierto; }
		
	}//Fin Clase



}
