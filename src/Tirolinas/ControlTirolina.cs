/*
 * Runs a zip line: a carrier slides from posicion1 to posicion2 with a player and then travels
 * back empty. prepararPlayer must attach the player first, disabling its NavMeshAgent, because
 * Update moves that player during the descent; accionarTirolina then starts the ride. On arrival
 * the player gets its agent and idle animation back, and the carrier returns at the same speed,
 * becoming ready for a new rider at posicion1. tirolinaAccionada stays true after the first ride
 * and is read by the tutorial arrows.
 */
using UnityEngine;
using Assets.Code.Characters;
using Assets.Code.Sonido;
using Assets.Code.Data;

namespace Assets.Code.Tirolinas
{
    public class ControlTirolina : MonoBehaviour
    {
        public Transform posicionSubirEnTirolina;
        public Transform posicion1, posicion2;
        public GameObject efectRatroTirolina;

        private bool bajarTirolina;
        private bool subirTirolina;

        private bool tirolinaPreparada;
        private GameObject player;

        private bool tirolinaAccionada;
        private byte contFrame;

        // Use this for initialization
        void Start()
        {
            bajarTirolina = false;
            subirTirolina = false;
            tirolinaPreparada = true;
            tirolinaAccionada = false;

            transform.position = posicion1.position;
            // Facing posicion2 lets both legs move along local forward: a positive speed goes down
            // the line and a negative one comes back.
            gameObject.transform.forward = posicion2.position - posicion1.position;
        }

        // Update is called once per frame
        void Update()
        {
        

            if (bajarTirolina)
            {
                gameObject.GetComponent<ControlSonido>().configuracionSonido(1f, 10f, 500f);
                gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
                
                gameObject.transform.Translate(Vector3.forward*Time.deltaTime*10.0f);
                
                player.transform.position = gameObject.transform.position;
                // The player hangs below the carrier, lowered by 0.9 of its collider height and
                // set back by 0.2 of its depth, along the player's own axes.
                player.transform.Translate(Vector3.up * -0.9f * player.collider.bounds.size.y);
                player.transform.Translate(Vector3.forward * -0.2f * player.collider.bounds.size.z);

                // The ride counts as arrived within 0.1 units of posicion2 or at or below its
                // height, so overshooting a low end still stops it.
                if (Vector3.Distance(gameObject.transform.position, posicion2.position) < 0.1 || gameObject.transform.position.y <= posicion2.position.y)
                {
					gameObject.GetComponent<ControlSonido>().apagarAudio(0);
					player.gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);

                    bajarTirolina = false;
                    subirTirolina = true;

                    player.GetComponent<NavMeshAgent>().enabled = true;
                    if (player.GetComponent<ControlPersonaje>().getPlayerSelected())
                    {
                        player.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
                    }
                    player.GetComponent<AnimationController>().setClipAnimacion("Idle");
                }
                else if (efectRatroTirolina != null)
                {
                    contFrame++;
                    // The counter goes from 0 to 1 here and back to 0 below, so a trail effect
                    // spawns on every descending frame and each one lasts half a second.
                    if (contFrame > 0)
                    {
                        GameObject ratTirolina = Instantiate(efectRatroTirolina, transform.position + Vector3.up * 0.35f, Quaternion.identity) as GameObject;
                        ratTirolina.GetComponent<ParticleSystem>().Play();
                        Destroy(ratTirolina, 0.5f);
                        contFrame = 0;
                    }
                }
            }

            if (subirTirolina)
            {
                gameObject.transform.Translate(Vector3.forward*Time.deltaTime*-10.0f);

                // The forward check ends the return even if a large frame step carries the carrier
                // past posicion1; it is then placed back on posicion1.
                if (Vector3.Distance(gameObject.transform.position, posicion1.position) < 0.1 || Vector3.Dot(gameObject.transform.position - posicion1.position, gameObject.transform.forward) <= 0f)
                {
                    gameObject.transform.position = posicion1.position;
                    tirolinaPreparada = true;
                    bajarTirolina = false;
                    subirTirolina = false;
                }
            }
        }

        public void prepararPlayer(GameObject p)
        {
            // A player is accepted only while the carrier sits ready at posicion1.
            if (tirolinaPreparada)
            {
                p.GetComponent<NavMeshAgent>().enabled = false;
                player = p;
                // The rider faces along posicion1's right axis, and the offsets in Update use that
                // facing as its forward.
                player.transform.forward = posicion1.right;
                player.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            }
        }

        public void accionarTirolina()
        {
            tirolinaPreparada = false;
            bajarTirolina = true;
            tirolinaAccionada = true;
            contFrame = 0;
        }

        public bool getTirolinaAccionada()
        {
            return tirolinaAccionada;
        }
    }
}
