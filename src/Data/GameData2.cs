/*
 * Holds inspector-assigned references to a portal end effect, an opening movie and its audio clip;
 * Start does nothing.
 */
using UnityEngine;
using Assets.Code.Sonido;

namespace Assets.Code.Data
{
    public class GameData2 : MonoBehaviour {

        public GameObject efectoFinalPortal;
        public MovieTexture videoInicial;
        public AudioClip audioInicial;

        // Use this for initialization
        void Start () {
        }

    }

}
