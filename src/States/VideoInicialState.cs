/*
 * Plays the intro video once Scene0 has loaded. ShowIt shows a loading splash while the level
 * loads and for 2 more seconds afterwards. Then, if mostrarVideoInicial is set, it starts the
 * movie and the intro audio on the main camera's AudioSource. While the movie plays it is drawn
 * full screen with a skip label. Escape or the movie's end re-enables the GUI camera Animator,
 * stops the audio and switches to BeginState.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Camaras;
using Assets.Code.Interfaces;
using Assets.Code.States;

namespace Assets.Code.States
{
	public class VideoInicialState : Assets.Code.Interfaces.IStateBase
	{
		private StateManager manager;
		public MovieTexture movie;
		private bool cargandoEscena;
		private float controlTiempoExtra;
		
		public VideoInicialState(StateManager managerRef)
		{
			manager = managerRef;
			if (Application.loadedLevelName != "Scene0")
			{
				Application.LoadLevel("Scene0");
			}
			cargandoEscena=true;
			controlTiempoExtra=0;
		}
		
		public void StateUpdate()
		{
		}
		
		public void ShowIt()
		{
			if(cargandoEscena==true)
			{
				if(Application.isLoadingLevel == true)
				{
					GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), manager.gameDataRef.loadingStateSplash3, ScaleMode.StretchToFill);
				}
				else
				{
					// The 2 seconds count only after loading finishes, so the splash stays up for
					// that long past the load.
					controlTiempoExtra+=Time.deltaTime;
					if(controlTiempoExtra<2)
					{
						GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), manager.gameDataRef.loadingStateSplash3, ScaleMode.StretchToFill);
					}
					else
					{
						cargandoEscena = false;
						Cursor.SetCursor(manager.gameDataRef.imgCurNormal,Vector2.zero,CursorMode.Auto);
						movie = manager.GetComponent<GameData2>().videoInicial;
						// When the video is off, the movie never starts, so the isPlaying == false
						// check below moves straight to BeginState in this same pass.
						if(manager.gameDataRef.mostrarVideoInicial==true)
						{
							if(movie.isPlaying==false)
							{
								Camera.main.GetComponent<AudioSource>().clip = manager.GetComponent<GameData2>().audioInicial;
								Camera.main.GetComponent<AudioSource>().Play();
								movie.Play();
							}
						}
					}
				}
			}
			// A separate if rather than else, so it runs in the same pass where cargandoEscena
			// turns false.
			if(cargandoEscena==false)
			{
				manager.gameDataRef.camaraGUI.GetComponent<Animator>().enabled=false;
				if(movie.isPlaying==true)
				{
					
					GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),movie,ScaleMode.StretchToFill);
					GUI.DrawTexture(new Rect(Screen.width*0.5f-140,20,280,50), manager.gameDataRef.labelSkipVideo, ScaleMode.StretchToFill);
					
					if(Input.GetKey(KeyCode.Escape))
					{
						manager.gameDataRef.camaraGUI.GetComponent<Animator>().enabled=true;
						Camera.main.GetComponent<AudioSource>().Stop();
						manager.SwitchState(new BeginState(manager));
					}
				}
				// This check is separate from the one above, so it also catches a movie that was
				// never started and a movie that has finished.
				if(movie.isPlaying==false)
				{
					manager.gameDataRef.camaraGUI.GetComponent<Animator>().enabled=true;
					Camera.main.GetComponent<AudioSource>().Stop();
					manager.SwitchState(new BeginState(manager));
				}
			}
		}
	}
}
