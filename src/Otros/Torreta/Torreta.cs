/*
 * Spawns the falling-turret prefab at this object's pose and hands the stored owner to its
 * CaerTorreta, so the owner should be set first. getTorreta returns the latest instance, or null
 * before any drop.
 */
using UnityEngine;

namespace Assets.Code.Otros.Torreta
{
	public class Torreta : MonoBehaviour 
	{
		public GameObject caerTorreta;
		private GameObject caerTorretaObj;
		
		private GameObject playerPropietarioTorreta;

		void Start () 
		{
		}

		void Update () 
		{

		}
		
		public void dejarCaerTorreta()
		{
			caerTorretaObj = Instantiate(caerTorreta, this.gameObject.transform.position, this.gameObject.transform.rotation) as GameObject;
			caerTorretaObj.GetComponent<CaerTorreta>().setPlayerPropietarioTorreta(playerPropietarioTorreta);
		}
		
		public GameObject getTorreta()
		{
			return caerTorretaObj;
		}
		
		public void setPlayerPropietarioTorreta(GameObject owner)
		{
			playerPropietarioTorreta = owner;
		}
	}
}
