/*
 * Controls a fire trap made of all its child particle systems. It starts lit, can cycle between
 * lit and dark on timers, keeps audio clip 0 playing only while lit, and pushes players who stay
 * in its trigger while lit. The lever calls encendido and apagado, which also set
 * siempreEncendido. The automatic cycle changes only estado, so that flag records the last lever
 * setting, not whether fire is burning now.
 */
using UnityEngine;
using Assets.Code.Characters;

namespace Assets.Code.Otros.Trampas
{
	public class ControlTrampaFuego : MonoBehaviour 
	{
		public bool controlAutomatico = false;
		public float tiempoEncendido;
		public float tiempoApagado;
		
		private ParticleSystem[] tUnidadesFuego;
		private estadoFuego estado;
		private float tiempoControl;
		private bool siempreEncendido;
		
		void Start () 
		{
			tUnidadesFuego = gameObject.GetComponentsInChildren<ParticleSystem>();
			estado = estadoFuego.encendido;
			encenderFuego();
			tiempoControl = 0f;
			siempreEncendido = true;
		}

		void Update ()
		{
			if(estado == estadoFuego.encendido)
			{
				gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().ejecutarAudio(0);
			}
			else
			{
				gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().apagarAudio(0);
			}
				
			if(controlAutomatico)
			{
				// For example, tiempoEncendido 2 and tiempoApagado 3 give 2 s lit and 3 s dark,
				// repeating; resetting tiempoControl after each switch stops the second check from
				// also firing in the same frame.
				tiempoControl += Time.deltaTime;
				
				if(estado == estadoFuego.encendido &&
					tiempoControl > tiempoEncendido)
				{
					apagarFuego();
					tiempoControl = 0f;
				}
				if(estado == estadoFuego.apagado &&
					tiempoControl > tiempoApagado)
				{
					encenderFuego();
					tiempoControl = 0f;
				}
			}
		}
		
		private void encenderFuego()
		{
			estado = estadoFuego.encendido;
			for(int i = 0 ; i < tUnidadesFuego.Length ; ++i)
			{
				tUnidadesFuego[i].Play();
			}
		}
		
		private void apagarFuego()
		{
			estado = estadoFuego.apagado;
			for(int i = 0 ; i < tUnidadesFuego.Length ; ++i)
			{
				tUnidadesFuego[i].Stop();
			}
		}
		
		public void encendido()
		{
			encenderFuego();
			siempreEncendido = true;
		}
		
		public void apagado()
		{
			apagarFuego();
			siempreEncendido = false;
		}
		
		public bool getSiempreEncendido()
		{
			return siempreEncendido;
		}
		
		public bool estaFuegoEncendido()
		{
			if(estado == estadoFuego.apagado)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Time left in the dark phase; for example, tiempoApagado 3 with tiempoControl 1.2 gives
		/// 1.8. While lit, tiempoControl counts lit time instead.
		/// </summary>
		public float tiempoProximoEncendido()
		{
			return tiempoApagado - tiempoControl;
		}
		
		void OnTriggerStay(Collider other) 
		{
			if(estado == estadoFuego.encendido)
			{
				Identidad identidadTrigger = other.gameObject.GetComponent<Identidad>();
				if(identidadTrigger != null)
				{
					if(identidadTrigger.getId().Equals("Player1") || identidadTrigger.getId().Equals("Player2") 
						|| identidadTrigger.getId().Equals("Player3"))
					{
						// An invisible Player2 passes through unharmed.
						if(identidadTrigger.getId().Equals("Player2") 
							&& other.gameObject.GetComponent<StatePlayer>().getInvisible() == true)
						{
							return;
						}
						
						// A non-negative dot means the player faces along the trap. Both branches
						// pass the trap axis direction that points opposite the player's facing,
						// and this repeats every physics step the player stays inside.
						float angulo = Vector3.Dot(gameObject.transform.forward, other.gameObject.transform.forward);
						if(angulo >= 0.0f)
						{
							other.gameObject.GetComponent<ControlPersonaje>().golpeadoPorTrampaFuego(-1.0f*gameObject.transform.forward);
						}
						else
						{
							other.gameObject.GetComponent<ControlPersonaje>().golpeadoPorTrampaFuego(gameObject.transform.forward);
						}
					}
				}
			}
		}
	}
}
