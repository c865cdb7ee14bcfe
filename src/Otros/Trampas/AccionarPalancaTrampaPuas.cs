/*
 * Lever for a single spike trap. A pull plays the sound and the animation that matches whether the
 * trap is armed, and further pulls are ignored until that animation ends. Then Update disarms an
 * armed trap or arms a disarmed one.
 */
using UnityEngine;

namespace Assets.Code.Otros.Trampas
{
	public class AccionarPalancaTrampaPuas : MonoBehaviour 
	{
		public GameObject trampaPuas;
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
					// The trap's state is read again after the animation, so the toggle follows
					// its state at that moment, not at the pull.
					if(trampaPuas.GetComponent<ControlTrampaPuas>().getActivada())
					{
							desactivarTrampaPuas();
					}
					else
					{
							activarTrampaPuas();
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
				if(trampaPuas.GetComponent<ControlTrampaPuas>().getActivada())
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
		
		private void activarTrampaPuas()
		{
			trampaPuas.GetComponent<ControlTrampaPuas>().activarTrampaPuas();
		}
		
		private void desactivarTrampaPuas()
		{
			trampaPuas.GetComponent<ControlTrampaPuas>().desactivarTrampaPuas();
		}
	}
}
