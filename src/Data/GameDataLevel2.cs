/*
 * Holds inspector-assigned references to one arrow object and four text box textures, and Start
 * performs no setup of its own.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Otros;
namespace Assets.Code.Data
{
    public class GameDataLevel2 : MonoBehaviour {

        public GameObject flecha1;
        public Texture2D imgTextBox1;
        public Texture2D imgTextBox2;
        public Texture2D imgTextBox3;
        public Texture2D imgTextBox4;


	    // Use this for initialization
	    void Start () {
	    }
	
    }
}
