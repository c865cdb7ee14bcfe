using UnityEngine;
using Assets.Code.Sonido;

namespace Assets.Code.Enemigos
{
    /// <summary>
    /// Spirit that rises for one second, then leaves a smoke puff with sound and destroys itself.
    /// </summary>
    public class ControlEspirituEnemigo : MonoBehaviour
    {
        public GameObject efectPuffFinal;

        bool levitarEspiritu;

        float controlTiempo;
        float cuentaAtras;

        MeshRenderer renderer;

        // Use this for initialization
        void Start()
        {
            levitarEspiritu = true;
            // One second of life. At 2 units per second along its own up axis, it rises about 2
            // units.
            cuentaAtras = 1;
            renderer = gameObject.GetComponent<MeshRenderer>();
        }

        // Update is called once per frame
        void Update()
        {
            
            // L E V I T A R   E S P I R I T U   D E L   E N E M I G O 
            if (levitarEspiritu)
            {


                // Faltan x segundos para que desaparezca el espiritu
                cuentaAtras -= Time.deltaTime;


                // Levitar espiritu
                gameObject.transform.Translate(2 * Vector3.up * Time.deltaTime);


                // Si el tiempo se agota
                if (cuentaAtras <= 0)
                {
                    // Efecto de humo
                    GameObject effect_2 = Instantiate(efectPuffFinal, gameObject.transform.position, Quaternion.identity) as GameObject;
                    // The puff destroys itself after 2 seconds, so its sound gets at most that
                    // long to play.
                    Destroy(effect_2, 2);

                    //audio de humo
                    effect_2.GetComponent<ControlSonido>().configuracionSonido(1, 20, 100);
                    effect_2.GetComponent<ControlSonido>().ejecutarAudio(0);

                    levitarEspiritu = false;
                    // Destruir el espiritu
                    DestroyImmediate(gameObject);
                }
            }
        }
    }
}
