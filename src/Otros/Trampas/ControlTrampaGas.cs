/*
 * Controls a gas trap built from all child particle systems. It starts emitting and, with
 * controlAutomatico, alternates between emitting for tiempoEncendido and stopping for
 * tiempoApagado. While emitting, it pushes players in its trigger. encendido and apagado, called
 * by the lever, also record siempreEncendido; the timed cycle leaves that flag untouched.
 */
using UnityEngine;
using Assets.Code.Characters;

namespace Assets.Code.Otros.Trampas
{
	public class ControlTrampaGas : MonoBehaviour 
	{
		public bool controlAutomatico = false;
		public float tiempoEncendido;
		public float tiempoApagado;
		
		private ParticleSystem[] tUnidadesGas;
		private estadoGas estado;
		private float tiempoControl;
		private bool siempreEncendido;
		
		void Start () 
		{
			tUnidadesGas = gameObject.GetComponentsInChildren<ParticleSystem>();
			estado = estadoGas.encendido;
			encenderGas();
			tiempoControl = 0f;
			siempreEncendido = true;
		}

		void Update ()
		{
			if(controlAutomatico)
			{
				// tiempoControl restarts at every switch, so it measures time spent in the current
				// phase only.
				tiempoControl += Time.deltaTime;
				
				if(estado == estadoGas.encendido &&
					tiempoControl > tiempoEncendido)
				{
					apagarGas();
					tiempoControl = 0f;
				}
				if(estado == estadoGas.apagado &&
					tiempoControl > tiempoApagado)
				{
					encenderGas();
					tiempoControl = 0f;
				}
			}
		}
		
		private void encenderGas()
		{
			estado = estadoGas.encendido;
			for(int i = 0 ; i < tUnidadesGas.Length ; ++i)
			{
				tUnidadesGas[i].Play();
			}
		}
		
		private void apagarGas()
		{
			estado = estadoGas.apagado;
			for(int i = 0 ; i < tUnidadesGas.Length ; ++i)
			{
				tUnidadesGas[i].Stop();
			}
		}
		
		public void encendido()
		{
			encenderGas();
			siempreEncendido = true;
		}
		
		public void apagado()
		{
			apagarGas();
			siempreEncendido = false;
		}
		
		public bool getSiempreEncendido()
		{
			return siempreEncendido;
		}
		
		public bool estaGasEncendido()
		{
			if(estado == estadoGas.apagado)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Only meaningful while stopped: for example, tiempoApagado 4 and tiempoControl 1 give 3
		/// seconds left.
		/// </summary>
		public float tiempoProximoEncendido()
		{
			return tiempoApagado - tiempoControl;
		}

		void OnTriggerStay(Collider other) 
		{
			if(estado == estadoGas.encendido)
			{
				Identidad identidadTrigger = other.gameObject.GetComponent<Identidad>();
				if(identidadTrigger != null)
				{
					if(identidadTrigger.getId().Equals("Player1") || identidadTrigger.getId().Equals("Player2") 
						|| identidadTrigger.getId().Equals("Player3"))
					{
						// Player2 is not affected while StatePlayer reports it as invisible.
						if(identidadTrigger.getId().Equals("Player2") 
							&& other.gameObject.GetComponent<StatePlayer>().getInvisible() == true)
						{
							return;
						}
						// If the player faces roughly the same way as the trap (dot ≥ 0), it
						// passes -forward, otherwise forward, so the direction always points
						// against the player's facing.
						float angulo = Vector3.Dot(gameObject.transform.forward, other.gameObject.transform.forward);
						if(angulo >= 0.0f)
						{
							other.gameObject.GetComponent<ControlPersonaje>().golpeadoPorTrampaGas(-1.0f*gameObject.transform.forward);
						}
						else
						{
							other.gameObject.GetComponent<ControlPersonaje>().golpeadoPorTrampaGas(gameObject.transform.forward);
						}
					}
				}
			}
		}
	}
}
