/*
 * Lets a thrown head object, owned by a player, project a hologram onto the surface below it and
 * later remove it. instanciarHolograma casts a ray from the head toward height zero against the
 * layers in mask. On a hit it spawns the hologram prefab at the hit point, freezes the head's
 * physics, switches its effects and plays a sound. While the hologram exists, Update drains the
 * owner's hologram time every frame; once that time reaches zero it destroys the hologram and
 * changes the owner's selected item state. destruirHolograma undoes the physics and effect changes
 * and hands the head back to the owner's ControlPersonaje.
 */
using Assets.Code.Characters;
using Assets.Code.Sonido;
using UnityEngine;

namespace Assets.Code.Otros.ControlHolograma
{
    public class Holograma : MonoBehaviour
    {
        public GameObject holograma;
        public LayerMask mask;

        /// <summary>
        /// Spawned hologram copy, which is also the guard that makes destruirHolograma act only
        /// once per hologram.
        /// </summary>
        private GameObject hologramaObj;
        private GameObject playerPropietario;
        /// <summary>
        /// True from a successful instanciarHolograma until destruirHolograma; only while it is
        /// true does Update spend the owner's time.
        /// </summary>
        private bool hologramaInstanciado;
       
        void Start()
        {
            hologramaInstanciado = false;
            // The owner is read once here, and both Update and destruirHolograma use it through
            // StatePlayer and ControlPersonaje.
            playerPropietario = gameObject.GetComponent<controlObjetoLanzado>().getPropietarioObjeto();
        }

        void Update()
        {
            if (hologramaInstanciado)
            {
                // Subtracting frame time makes the available time count down in seconds; for
                // example, 3.0 lasts about 180 frames at 60 fps.
                playerPropietario.GetComponent<StatePlayer>().decTiempoDisponibleHolograma(Time.deltaTime);
                if (playerPropietario.GetComponent<StatePlayer>().getTiempoDisponibleHolograma() <= 0)
                {
                    destruirHolograma();
                    // The item change is applied to whatever slot the owner has selected at the
                    // moment the time runs out.
                    int item_index = playerPropietario.GetComponent<StatePlayer>().slotSeleccionado();
                    playerPropietario.GetComponent<StatePlayer>().cambiarEstadoItem(item_index);
                }
            }
        }

    
        public void instanciarHolograma()
        {
            Vector3 posIni = gameObject.transform.position;
            Vector3 posFinal = new Vector3(posIni.x, 0, posIni.z);
            // The direction points straight down whenever the head is above y = 0; for example,
            // (3, 5, 2) gives a target of (3, 0, 2) and a direction of (0, -5, 0).
            Vector3 dir = posFinal - posIni;

            RaycastHit hit;
            // If nothing in mask is hit, nothing is spawned and the flag stays false, so no time
            // is spent.
            if (Physics.Raycast(posIni, dir, out hit, Mathf.Infinity, mask))
            {
                Vector3 hitPost = hit.point;
             
                hologramaObj = Instantiate(holograma, hitPost, gameObject.transform.rotation) as GameObject;
                // The hologram's controller gets this head so that it can drag the head along
                // above the hologram every frame.
                hologramaObj.GetComponent<HologramaController>().setHeadPropietario(gameObject);
             
                hologramaObj.GetComponent<SphereCollider>().radius = 100;
              
                // Gravity is switched off and the body made kinematic so that physics stops moving
                // the head while HologramaController sets its position directly.
                gameObject.GetComponent<Rigidbody>().useGravity = false;
                gameObject.GetComponent<Rigidbody>().isKinematic = true;
                gameObject.GetComponent<ControlEstadoHead>().apagarEfectoPropulsor(1);
                gameObject.GetComponent<ControlEstadoHead>().apagarEfectoPropulsor2(1);
                gameObject.GetComponent<ControlEstadoHead>().encenderEfectoHolograma();
                hologramaInstanciado = true;

                gameObject.GetComponent<ControlSonido>().configuracionSonido(1f,10,500);
                gameObject.GetComponent<ControlSonido>().ejecutarAudio(0);
                
             }
        }

     
        public void destruirHolograma()
        {
            if (hologramaObj != null)
            {
                Destroy(hologramaObj);
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
                if (gameObject!=null)
                {
                    gameObject.GetComponent<ControlEstadoHead>().encenderEfectoPropulsor();
                    gameObject.GetComponent<ControlEstadoHead>().apagarEfectoHolograma(1);
                }
  
                // Position and height are taken after the Rigidbody is restored, so the owner
                // resumes flight from where the hologram left the head.
                playerPropietario.GetComponent<ControlPersonaje>().controlHeadFlying(4, gameObject.transform.position.y, gameObject.transform.position);
                hologramaInstanciado = false;
            }
        }

        public bool estaHologramaInstanciado()
        {
            return hologramaInstanciado;
        }

        public GameObject getHolograma()
        {
            return hologramaObj;
        }

    }
}
