using UnityEngine;

namespace Assets.Code.Boss {
	/// <summary>
	/// Wraps the legacy Animation component for the boss and remembers the current and previous
	/// clip names.
	/// </summary>
	public class AnimationEnemigosController : MonoBehaviour {
		
		private string clipAnimacionAct;
		private string clipAnimacionAnt;


		// Use this for initialization
		void Start () {
			clipAnimacionAct = "Idle";
			clipAnimacionAnt = "Idle";

			inicializarAnimacionesBoss();
		}
		
		// Update is called once per frame
		void Update () {
		
		}


		/*
	 * Reproductor de animaciones.
	 */ 
		public void setClipAnimacion(string anim) {
			// The previous clip only changes when a different clip is requested, so replaying the
			// same clip keeps the earlier one.
			if(!clipAnimacionAct.Equals(anim)) {
				clipAnimacionAnt = clipAnimacionAct;
			}
			clipAnimacionAct = anim;
			
			gameObject.animation.Play(anim);
		}
		
		


		/* 
	 * Detector de animaciones.
	 */ 
		public bool animacionEjecutandose(string anim) {
			return animation.IsPlaying(anim);
		} // FIN: animacionEnEjecución


		
		/*
	 * getFrameAnimacion()
	 *
	 * Retorna en que frame se encuentra la actual animación en ejecución 
	 */ 
		public float getFrameAnimacion(string animacion) {
			// normalizedTime is the playback fraction, not a frame count: 0 at the start, 1 at the
			// end, above 1 after looping.
			return animation[animacion].normalizedTime;
		}


		
		/* 
	 * Inicia en el método Start de esta clase la configuración de las
	 * animaciones.
	 */ 
		private void inicializarAnimacionesBoss() {
			// Every clip named here must exist on the Animation component, or indexing it fails at
			// Start.
			animation["Patrolling"].wrapMode = WrapMode.Loop;


			animation["Intro"].wrapMode = WrapMode.Once;
			animation["Intro"].speed = 1f;


			animation["AtaqueFuego"].wrapMode = WrapMode.Once;
			animation["AtaqueHorizontalBajo"].wrapMode = WrapMode.Once;
			animation["AtaqueHorizontalMedio"].wrapMode = WrapMode.Once;
			animation["AtaqueVertical"].wrapMode = WrapMode.Once;

			animation["toStun"].wrapMode = WrapMode.Once;

			animation["stunIdle"].wrapMode = WrapMode.Loop;
			// Stun idle and Damage run at half speed, doubling their length on screen.
			animation["stunIdle"].speed = 0.5f;

			animation["stunToUp"].wrapMode = WrapMode.Once;
			animation["stunToDown"].wrapMode = WrapMode.Once;

			animation["downIdle"].wrapMode = WrapMode.Loop;
			animation["downToUp"].wrapMode = WrapMode.Once;


			animation["Death"].wrapMode = WrapMode.Once;
			animation["preDeath"].wrapMode = WrapMode.Once;



			animation ["Damage"].wrapMode = WrapMode.Once;
			animation ["Damage"].speed = 0.5f;

			animation["Proteccion"].wrapMode = WrapMode.Once;
			animation ["Proteccion"].speed = 1f;

		}
	} // FIN CLASE

} // FIN NAMESPACE
