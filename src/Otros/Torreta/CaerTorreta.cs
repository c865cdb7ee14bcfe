/*
 * Moves the object down at 5 units per second along its own up axis, raycasting each frame's swept
 * segment against mask so a step that skips past a thin surface still counts as a landing. On
 * landing it stops its particles, spawns the creation effect for 2 seconds and sets
 * tratamientoFinal. After another 0.4 seconds it creates the turret, hands over the owner, drops
 * the turret onto the ground below and removes this component. If it falls below y = 0 without
 * landing, it destroys its object and tells the owner that no turret exists.
 */
using UnityEngine;

namespace Assets.Code.Otros.Torreta
{
    public class CaerTorreta : MonoBehaviour {
        public LayerMask mask;

        public GameObject torreta;
        public GameObject efectCrearTorreta;

        private GameObject torretaObj;
        private GameObject efectCrearTorretaObj;

        private bool tratamientoFinal;
        private float controlTiempo;

        private GameObject playerPropietarioTorreta;

        private Vector3 posicionAnt;

        void Start () {
            tratamientoFinal = false;
            controlTiempo = 0;
            posicionAnt = gameObject.transform.position;
            gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().configuracionSonido(1.0f, 10.0f, 100.0f);
            gameObject.GetComponent<Assets.Code.Sonido.ControlSonido>().ejecutarAudio(0);
        }
	
        void Update () {
            if (!tratamientoFinal) {
                // The position before the move is the start of this frame's swept segment.
                posicionAnt = gameObject.transform.position;
                gameObject.transform.Translate(-5 * Vector3.up * Time.deltaTime);
                RaycastHit downHit;
                if (Physics.Raycast(posicionAnt, gameObject.transform.position - posicionAnt, out downHit, Vector3.Distance(gameObject.transform.position, posicionAnt),mask)) {
                    impactoCaida(downHit.point);
                } else if (gameObject.transform.position.y < 0) {
                    Object.DestroyImmediate(gameObject);
                    if (playerPropietarioTorreta != null) {
                        playerPropietarioTorreta.GetComponent<Assets.Code.Characters.StatePlayer>().setEstaTorretaCreada(false);
                    }
                }
            } else {
                controlTiempo += Time.deltaTime;
                if (controlTiempo > 0.4f) {
                    // The turret only appears once more than 0.4 seconds have passed after
                    // landing, and it uses the dropped object's pose.
                    torretaObj = Object.Instantiate(torreta, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
                    torretaObj.GetComponentInChildren<ControlTorreta>().setPlayerPropietarioTorreta(playerPropietarioTorreta);

                    //Reajustar la posicion con el terreno
                    Vector3 posicion=torretaObj.gameObject.transform.position+Vector3.up;
                    // The ray is aimed straight down from one unit above the turret, so the turret
                    // is placed on the surface under it.
                    Vector3 dest= new Vector3(posicion.x, -10, posicion.z);
                    Vector3 dir=dest-posicion;
                    RaycastHit hit;
                    if(Physics.Raycast(posicion, dir, out hit, Mathf.Infinity, mask)) {
                        Vector3 p= hit.point;
                        torretaObj.transform.position=p;
                    }

                    // Only this component is destroyed, so the object and its landing state stay
                    // in the scene without being processed again.
                    Object.DestroyImmediate(this);
                }
            }
        }

        private void impactoCaida(Vector3 pos) {
            if (gameObject.GetComponentInChildren<ParticleSystem>().isPlaying) {
                gameObject.GetComponentInChildren<ParticleSystem>().Stop();
            }
            efectCrearTorretaObj = Object.Instantiate(efectCrearTorreta) as GameObject;
            efectCrearTorretaObj.transform.position = pos;
            // The effect removes itself after 2 seconds.
            Object.Destroy(efectCrearTorretaObj,2);
            tratamientoFinal = true;
        }

        public void setPlayerPropietarioTorreta(GameObject owner) {
            playerPropietarioTorreta = owner;
        }
    }
}
