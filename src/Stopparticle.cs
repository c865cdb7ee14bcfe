using UnityEngine;

/**Clase usada para otros efectos**/
public class Stopparticle : MonoBehaviour {

	public GameObject hand; 
	public GameObject hand2;
	public GameObject pols;
	public GameObject pols1;
	public GameObject pols2;
	public GameObject pols3;
	public GameObject pols4;
	public GameObject jump;
	private float controlTiempo;
	
	// Use this for initialization
	void Start () 
	{
		
		//Efecto Jefe Final
		hand = GameObject.Find("/ESCENARIO FINAL/G4r Pose2/KnockbackBoss/Knock_Polvo");
		// These paths are absolute from the scene root. Renaming or moving any object along a path
		// leaves the field null, and the Pause calls below then throw.
		hand2 = GameObject.Find("/ESCENARIO FINAL/G4r Pose2/KnockbackBoss/Knock POW");
		jump = GameObject.Find("/ESCENARIO FINAL/Sasha/Jump 4");
		
		//Efecto Sasha
		pols = GameObject.Find("/ESCENARIO FINAL/Sasha/Knock_Polvo");
		pols1 = GameObject.Find("/ESCENARIO FINAL/Sasha/Knock_Polvo1");
		pols2 = GameObject.Find("/ESCENARIO FINAL/Sasha/Knock_Polvo2");
		pols3 = GameObject.Find("/ESCENARIO FINAL/Sasha/Knock_Polvo3");
		pols4 = GameObject.Find("/ESCENARIO FINAL/Sasha/Knock_Polvo4");
		
		//Control del tiempo para los efectos
		controlTiempo =  0.0f ;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Time stops accumulating once it passes 0.9 s after Start, so every window below can only
		// fire within roughly the first second.
		if(this.controlTiempo <= 0.9f){
		      controlTiempo += Time.deltaTime;

		if(this.controlTiempo > 0.26f && this.controlTiempo < 0.29f){
			//Pausa para el efecto de choque en Sasha
			pols.particleSystem.Pause(true );
		}
		
		
		// Inside this window the calls repeat every frame. Pause(true) also pauses child particle
		// systems.
		if(this.controlTiempo > 0.38f && this.controlTiempo < 0.48f){
			//Pausa para el efecto de choque en Sasha
			jump.animation.Stop();
			pols1.particleSystem.Pause(true );
			pols2.particleSystem.Pause(true );
			pols3.particleSystem.Pause(true );
			pols4.particleSystem.Pause(true );
		}
	
		// The outer check stops advancing the time just past 0.9 s, so this window effectively
		// ends there rather than at 1.0.
		if(this.controlTiempo > 0.50f && this.controlTiempo < 1.0f){
			//Pausa para el efecto de choque del Jefe
			hand.particleSystem.Pause(true );
			hand2.particleSystem.Pause(true );
			
			}
		}
	}
}
