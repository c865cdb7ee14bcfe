/*
 * Lever for a set of gas traps. A pull plays the sound and an animation picked from the first
 * trap's flag, and further pulls are ignored while it runs. Once neither lever animation is
 * playing, Update inverts every trap and clears moviendoPalanca.
 */
using UnityEngine;

namespace Assets.Code.Otros.Trampas
{
	public class AccionarPalancaTrampaGas : MonoBehaviour 
	{
		public GameObject[] conjutoTrampaGas;
		public Transform posicionAccionPalanca;
		
		private bool moviendoPalanca = false;

		void Start () 
		{
			moviendoPalanca = false;
			gameObject.animation["accionarPalanca1"].speed = 2;
			gameObject.animation["accionarPalanca2"].speed = 2;
		}

		void Update () 
		{
			if(moviendoPalanca)
			{
				if(!gameObject.animation.IsPlaying("accionarPalanca1") && !gameObject.animation.IsPlaying("accionarPalanca2"))
				{
					for(int i = 0 ; i < conjutoTrampaGas.Length ; ++i)
					{
						// The choice is made per trap from its own siempreEncendido flag, not from
						// the first trap, so mixed states all invert.
						if(conjutoTrampaGas[i].GetComponent<ControlTrampaGas>().getSiempreEncendido())
						{
							desactivarTrampaGas(i);
						}
						else
						{
							activarTrampaGas(i);
						}
					}
					moviendoPalanca = false;
				}
			}
		}
		
		public void accionarPalanca()
		{
			if(!moviendoPalanca)
			{
				gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>(). configuracionSonido(1, 10, 500f);
				gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().ejecutarAudio(0);
				// Reads conjutoTrampaGas[0] only, so the array must not be empty.
				if(conjutoTrampaGas[0].GetComponent<ControlTrampaGas>().getSiempreEncendido())
				{
					gameObject.animation.wrapMode = WrapMode.Once;
					gameObject.animation.Play("accionarPalanca1");
				}
				else
				{
					gameObject.animation.wrapMode = WrapMode.Once;
					gameObject.animation.Play("accionarPalanca2");
				}
				moviendoPalanca = true;
			}
		}
		
		private void activarTrampaGas(int id)
		{
			conjutoTrampaGas[id].GetComponent<ControlTrampaGas>().encendido();
		}
		
		private void desactivarTrampaGas(int id)
		{
			conjutoTrampaGas[id].GetComponent<ControlTrampaGas>().apagado();
		}
	}
}
