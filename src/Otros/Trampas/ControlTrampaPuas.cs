/*
 * Runs a spike trap through a rest, rise, lower cycle. While armed, it waits tiempoEnReposo, plays
 * PuasArriba with a sound, then PuasAbajo, then rests again. Disarming disables the BoxCollider
 * and lets a rise in progress go on to its descent, but starts no new cycle. Players in the
 * trigger are struck only during the first 30% of the rise, and only if their NavMeshAgent is
 * enabled.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Sonido;

namespace Assets.Code.Otros.Trampas
{
	public class ControlTrampaPuas : MonoBehaviour 
	{
		public float tiempoEnReposo = 0;
		private estadoPuas estado;
		private float tiempoControl;
		private bool activada;

		void Start () 
		{
			estado = estadoPuas.reposo;
			tiempoControl = 0.0f;
			
			gameObject.animation["PuasArriba"].wrapMode = WrapMode.Once;
			gameObject.animation["PuasAbajo"].wrapMode = WrapMode.Once;
			activada = true;
		}

		void Update ()
		{
			if(activada)
			{
				if(estado == estadoPuas.reposo)
				{
					tiempoControl += Time.deltaTime;
					
					// With the default tiempoEnReposo of 0, the spikes rise on the first frame
					// with a positive delta.
					if(tiempoControl > tiempoEnReposo)
					{
						arribaPuas();
						tiempoControl = 0.0f;
					}
				}
				else if(estado == estadoPuas.subiendo)
				{
					if(!gameObject.GetComponent<Animation>().IsPlaying("PuasArriba"))
					{
						bajarPuas();
					}
				}
				else if(estado == estadoPuas.bajando)
				{
					if(!gameObject.GetComponent<Animation>().IsPlaying("PuasAbajo"))
					{
						estado = estadoPuas.reposo;
					}
				}
			}
			else
			{
				// While disarmed, a finished rise still starts its descent, but a descent stays in
				// bajando until activarTrampaPuas resets the state to reposo.
				if(estado == estadoPuas.subiendo)
				{
					if(!gameObject.GetComponent<Animation>().IsPlaying("PuasArriba"))
					{
						bajarPuas();
					}
				}
			}
		}
		
		private void arribaPuas()
		{
			estado = estadoPuas.subiendo;
			gameObject.GetComponent<Animation>().Play("PuasArriba");
			gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
		}
		
		private void bajarPuas()
		{
			estado = estadoPuas.bajando;
			gameObject.GetComponent<Animation>().Play("PuasAbajo");
		}
		
		public void activarTrampaPuas()
		{
			activada = true;
			estado = estadoPuas.reposo;
			tiempoControl = 0f;
			gameObject.GetComponent<BoxCollider>().enabled = true;
		}
		
		public void desactivarTrampaPuas()
		{
			activada = false;
			gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		
		public bool getActivada()
		{
			return activada;
		}
		
		/// <summary>
		/// Returns the same flag as getActivada.
		/// </summary>
		public bool getAutomatico()
		{
			return activada;
		}
		
		public bool estanLasPuasSubiendo()
		{
			if(estado == estadoPuas.subiendo)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// While resting, returns the remaining wait. While lowering, returns 1.11 scaled by the
		/// unplayed part of PuasAbajo plus a full wait; for example, normalizedTime 0.5 gives
		/// tiempoEnReposo + 0.555. While rising, returns a fixed sum that does not depend on
		/// progress.
		/// </summary>
		public float tiempoProximoEncendido()
		{
			if(estado == estadoPuas.reposo)
			{
				return tiempoEnReposo - tiempoControl;
			}
			if(estado == estadoPuas.bajando)
			{
				float restante = 1.11f - animation["PuasAbajo"].normalizedTime * 1.11f;
				return tiempoEnReposo + restante;
			}
			float subir = 0.154f;
			return tiempoEnReposo + subir + 1.11f;
		}
		
		/// <summary>
		/// True only while PuasArriba is playing and is less than 30% through its normalized time.
		/// </summary>
		public bool provocaDolor()
		{
			if(animation.IsPlaying("PuasArriba"))
			{
				if(animation["PuasArriba"].normalizedTime < 0.3f)
				{
					return true;
				}
			}
			return false;
		}

		void OnTriggerStay(Collider other) 
		{
			if(estado == estadoPuas.subiendo)
			{
				if(provocaDolor())
				{
					Identidad identidadTrigger = other.gameObject.GetComponent<Identidad>();
					if(identidadTrigger != null)
					{
						if(identidadTrigger.getId().Equals("Player1") || identidadTrigger.getId().Equals("Player2") 
							|| identidadTrigger.getId().Equals("Player3"))
						{
							float angulo = Vector3.Dot(gameObject.transform.forward, other.gameObject.transform.forward);
							if(angulo >= 0.0f)
							{
								// Every player object must carry a NavMeshAgent, because it is
								// read here; unlike fire and gas, invisibility gives no exemption
								// from the spikes.
								if(other.GetComponent<NavMeshAgent>().enabled)
								{
									other.gameObject.GetComponent<ControlPersonaje>().golpeadoPorTrampaPuas(gameObject.transform.position, 
															-1.0f*gameObject.transform.forward);
								}
							}
							else
							{
								if(other.GetComponent<NavMeshAgent>().enabled)
								{
									other.gameObject.GetComponent<ControlPersonaje>().golpeadoPorTrampaPuas(gameObject.transform.position, 
															gameObject.transform.forward);
								}
							}
						}
					}
				}
			}
		}
	}
}
