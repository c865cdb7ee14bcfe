/*
 * Plays, stops and positions sound through the AudioSource on the same GameObject, picking clips
 * by index from tablaAudio, which is filled in the inspector. configuracionSonido sets the
 * source's pan and distance range. ejecutarAudio assigns the indexed clip and starts playback only
 * when the source is silent. apagarAudio assigns the clip the same way and then stops any
 * playback.
 */
using UnityEngine;

namespace Assets.Code.Sonido
{
    public class ControlSonido : MonoBehaviour
    {

        public AudioClip[] tablaAudio;

         
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Each call looks up the AudioSource again, so the GameObject must carry one.
        /// </summary>
        public void configuracionSonido(float pan, float minDist, float maxDist)
        {
            gameObject.GetComponent<AudioSource>().pan = pan;
            gameObject.GetComponent<AudioSource>().minDistance = minDist;
            gameObject.GetComponent<AudioSource>().maxDistance = maxDist;
        }

        public void ejecutarAudio(int tipo)
        {
            // An index at or past the end of the table, or an empty slot, makes the call do
            // nothing.
            if (tipo < tablaAudio.Length && tablaAudio[tipo] != null)
            {
                gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[tipo];
                if (!gameObject.GetComponent<AudioSource>().isPlaying)
                {
                    gameObject.GetComponent<AudioSource>().Play();
                }
            }
        }

        public void apagarAudio(int tipo)
        {
            if (tipo < tablaAudio.Length && tablaAudio[tipo] != null)
            {
                gameObject.GetComponent<AudioSource>().audio.clip = tablaAudio[tipo];
                if (gameObject.GetComponent<AudioSource>().isPlaying)
                {
                    gameObject.GetComponent<AudioSource>().Stop();
                }
            }
        }

    }
}
