/*
 * Lever that switches a group of fire traps. accionarPalanca plays a sound and one of two
 * double-speed animations, chosen from the first trap's state. Update waits until both animations
 * have stopped before flipping the traps. moviendoPalanca blocks new pulls until that flip is
 * done.
 */
using UnityEngine;

namespace Assets.Code.Otros.Trampas
{
	public class AccionarPalancaTrampaFuego : MonoBehaviour 
	{
		public GameObject[] conjutoTrampaFuego;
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
					// Each trap flips according to its own flag, so traps in mixed states each
					// invert rather than all being set to one shared state.
					for(int i = 0 ; i < conjutoTrampaFuego.Length ; ++i)
					{
						if(conjutoTrampaFuego[i].GetComponent<ControlTrampaFuego>().getSiempreEncendido())
						{
							desactivarTrampaFuego(i);
						}
						else
						{
							activarTrampaFuego(i);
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
				// Only element 0 decides which animation plays, so the array must hold at least
				// one trap.
				if(conjutoTrampaFuego[0].GetComponent<ControlTrampaFuego>().getSiempreEncendido())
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
		
		private void activarTrampaFuego(int id)
		{
			conjutoTrampaFuego[id].GetComponent<ControlTrampaFuego>().encendido();
		}
		
		private void desactivarTrampaFuego(int id)
		{
			conjutoTrampaFuego[id].GetComponent<ControlTrampaFuego>().apagado();
		}
	}
}
