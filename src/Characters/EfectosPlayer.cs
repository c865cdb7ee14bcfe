/*
 * Swaps some child skinned-mesh materials for transparent ones, chosen by the player's Identidad
 * id. After setEfectoDifunarSuperRun(true), it fades every child renderer's alpha each frame and
 * destroys the object once alpha reaches zero. Start fills the renderer array the fade uses.
 */
using UnityEngine;
using Assets.Code.Otros;

namespace Assets.Code.Characters{
	public class EfectosPlayer : MonoBehaviour {


		public Material materialTransparenteBody;
		public Material materialTransparenteHead;

		private bool efectoDifunarSuperRun;
		private float alpha;
		private SkinnedMeshRenderer[] t;
		private float controlTiempo;

		void Awake(){
			efectoDifunarSuperRun = false;
			// Starting opacity for the fade. Update takes 0.02 off per frame, so it reaches zero
			// after about 20 frames.
			alpha = 0.4f;
			controlTiempo = 0.0f;
		} // fin Awake()

		void Start () {
			t = gameObject.GetComponentsInChildren<SkinnedMeshRenderer> ();
				
			foreach (SkinnedMeshRenderer temporal in t) {
				
				// Player1 and Player3 match the same mesh names. Player2 matches different ones,
				// and any other id leaves every material unchanged.
				if(gameObject.GetComponent<Identidad>().getId().Equals("Player1")){
					if(temporal.name.Equals("Sasha_BODY")){
						temporal.material = materialTransparenteBody;
					}
					if(temporal.name.Equals("Sasha_HEAD1")){
						temporal.material = materialTransparenteHead;
					}
				}else if(gameObject.GetComponent<Identidad>().getId().Equals("Player2")){
					if(temporal.name.Equals("headusOBJexport")){
						temporal.material = materialTransparenteBody;
					}
					if(temporal.name.Equals("weapon")){
						temporal.material = materialTransparenteHead;
					}
				}else if(gameObject.GetComponent<Identidad>().getId().Equals("Player3")){
					if(temporal.name.Equals("Sasha_BODY")){
						temporal.material = materialTransparenteBody;
					}
					if(temporal.name.Equals("Sasha_HEAD1")){
						temporal.material = materialTransparenteHead;
					}
				}
			} // fin bucle foreach
		} // fin Start()

		void Update () {
			if(efectoDifunarSuperRun){
				controlTiempo += Time.deltaTime;
				if(controlTiempo > 0.1f){
					controlTiempo = 0.0f;
					alpha -= 0.02f;
				}else{
					alpha -= 0.02f;
				}
				foreach(SkinnedMeshRenderer temporal in t){
					// Applies white with the current alpha to every child renderer, including
					// those whose material Start did not swap.
					temporal.material.color = new Color(1, 1, 1, alpha);
				}
				if(alpha <= 0.0f){
					efectoDifunarSuperRun = false;
					// The flag is cleared first. DestroyImmediate then removes the object within
					// this same frame.
					DestroyImmediate(gameObject);
				}
			}
		} // fin Update()

		public void setEfectoDifunarSuperRun(bool e){
			efectoDifunarSuperRun=e;
		} // fin setEfectoDifunarSuperRun()

	} // fin clase

} // fin namespace
