/*
 * Chooses the background music every frame from dondeEstamos, a field that other code sets;
 * WonStateScene1, for example, sets it through the state manager's GameObject. While
 * Time.timeScale is exactly 1, the eight handled situations map in order to tablaAudio slots 0 to
 * 7: Menu, Level1, Level2, LevelTutorial, PantallaWin, PantallaLost, TravellingLevel1 and
 * TravellingLevel2. The clip is reassigned each frame, and Play runs only when the source is
 * silent. Any other situation, or any other time scale, stops playback.
 */
using UnityEngine;
using Assets.Code.States;
using Assets.Code.Data;
using Assets.Code.Interfaces;

namespace Assets.Code.Sonido
{
    public class ControlSonidoBackGround : MonoBehaviour
    {
        /// <summary>
        /// Must hold at least eight clips in the order the situations are checked, because each
        /// branch indexes it with no length check.
        /// </summary>
        public AudioClip[] tablaAudio;

        public situacionJuego dondeEstamos;
      

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            // This is an exact comparison, so a time scale of 0, or a slowed value such as 0.5,
            // counts as not running and silences the music.
            if (Time.timeScale == 1)
            {
				if(dondeEstamos == situacionJuego.Menu)
				{
					gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[0];
					if (!gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Play();
					}
				}
				else if(dondeEstamos == situacionJuego.Level1)
				{
					gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[1];
					if (!gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Play();
					}
				}
				else if(dondeEstamos == situacionJuego.Level2)
				{
					gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[2];
					if (!gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Play();
					}
				}
				else if(dondeEstamos == situacionJuego.LevelTutorial)
				{
					gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[3];
					if (!gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Play();
					}
				}
				else if(dondeEstamos == situacionJuego.PantallaWin)
				{
					gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[4];
					if (!gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Play();
					}
				}
				else if(dondeEstamos == situacionJuego.PantallaLost)
				{
					gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[5];
					if (!gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Play();
					}
				}
				else if(dondeEstamos == situacionJuego.TravellingLevel1)
				{
					gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[6];
					if (!gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Play();
					}
				}
				else if(dondeEstamos == situacionJuego.TravellingLevel2)
				{
					gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[7];
					if (!gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Play();
					}
				}	
				else
				{
					// Situations without a track of their own get silence rather than keeping the
					// last clip.
					if (gameObject.GetComponent<AudioSource>().isPlaying)
					{
						gameObject.GetComponent<AudioSource>().Stop();
					}
				}		
            }
            else
            {
                if (gameObject.GetComponent<AudioSource>().isPlaying)
                {
                    gameObject.GetComponent<AudioSource>().Stop();
                }
            }
        }
    }
}
