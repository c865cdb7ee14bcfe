/*
 * Moves a spawned hologram on the navigation mesh and keeps its owner head floating above it.
 * Update copies the hologram's rotation and x/z onto the head. It then casts a ray from the
 * hologram toward height zero and nudges the head's height toward a band 1.4 to 1.5 units above
 * the hit point. moverDestino accepts a destination only when hayCamino and
 * sePuedeLlegarAlPuntoExacto both pass. It then places a particle marker there, sets the agent's
 * speed and destination, and picks a walk or run clip for the speeds 3 and 7.
 */
using Assets.Code.Characters;
using UnityEngine;

namespace Assets.Code.Otros.ControlHolograma
{
    public class HologramaController : MonoBehaviour
    {
        /// <summary>
        /// Cached in Start; hayCamino and sePuedeLlegarAlPuntoExacto both use it for path queries.
        /// </summary>
        NavMeshAgent agenteNavegacion;

        public GameObject efectoParticulaNavigationMesh;
        GameObject efectoParticulaNavigationMeshObj;
        /// <summary>
        /// One path object is shared, so each CalculatePath call overwrites the result of the one
        /// before.
        /// </summary>
        NavMeshPath path;
        /// <summary>
        /// Stays null until setHeadPropietario is called, and Update does nothing while it is null.
        /// </summary>
        GameObject headPropietario;

        void Start()
        {
            agenteNavegacion = gameObject.GetComponent<NavMeshAgent>();
            path = new NavMeshPath(); 
        }

        void Update()
        {
            if (headPropietario != null)
            {
                headPropietario.transform.rotation = gameObject.transform.rotation;
                // Only x and z are copied; the head keeps its own height so that the correction
                // below can ease it up or down.
                headPropietario.transform.position = new Vector3(gameObject.transform.position.x, headPropietario.transform.position.y, gameObject.transform.position.z);
                
                Vector3 posIni = gameObject.transform.position;
                Vector3 posFinal = new Vector3(posIni.x,0, posIni.z );
                Vector3 dir = posFinal - posIni;
                RaycastHit hit;
                Vector3 hitPost;
                if (Physics.Raycast(posIni, dir, out hit, Mathf.Infinity))
                {
                    hitPost = hit.point;
                    // Above the band, the head descends at a speed proportional to its distance
                    // from the hit point; for example, with ground at y = 0, a head at y = 3.5 and
                    // a delta time of 0.02, it moves down 2 × 0.02 × 3.5 = 0.14, and slows as it
                    // nears 1.5.
                    if (headPropietario.transform.position.y > hitPost.y + 1.5f)
                    {
                        // Translate works in the head's local space, which was just set to the
                        // hologram's rotation, so up here means the hologram's up.
                        headPropietario.transform.Translate(Vector3.up * -2.0f * Time.deltaTime * Vector3.Distance(hitPost, headPropietario.gameObject.transform.position));

                    }
                    else if (headPropietario.transform.position.y < hitPost.y + 1.4f)
                    {
                        // Below 1.4 the head rises at a fixed 4 units per second; between 1.4 and
                        // 1.5 it is left alone, so it does not jitter between the two branches.
                        headPropietario.transform.Translate(Vector3.up * 4.0f * Time.deltaTime);
                    }
                }
            }
        }

        public void setHeadPropietario(GameObject head)
        {
            headPropietario = head;
        }
     
        public void moverDestino(Vector3 destino, Vector3 rotacionDestino, float velocidad)
        {
            if (gameObject.GetComponent<NavMeshAgent>().enabled == true)
            {
                // Each check recalculates the path, and a failed check leaves the agent's current
                // destination and speed untouched.
                if (!hayCamino(destino) || !sePuedeLlegarAlPuntoExacto(destino))
                    return;
                
                efectoDeParticulaDestino(destino, rotacionDestino);

                agenteNavegacion.stoppingDistance = 0;
                agenteNavegacion.speed = velocidad;
                agenteNavegacion.destination = destino;

                // The speed is compared exactly, so any speed other than 3 or 7 leaves the current
                // animation clip unchanged.
                if (velocidad == 3)
                {
                    gameObject.GetComponent<AnimationHologramaController>().setClipAnimacion("Walk");
                }
                else if (velocidad == 7)
                {
                    gameObject.GetComponent<AnimationHologramaController>().setClipAnimacion("Run");
                }
            }
        }

    
        /// <summary>
        /// Only a complete path counts, so partial and invalid paths return false, and so does a
        /// disabled agent.
        /// </summary>
        public bool hayCamino(Vector3 destino)
        {
            if (gameObject.GetComponent<NavMeshAgent>().enabled)
            {
                agenteNavegacion.stoppingDistance = 0;
                agenteNavegacion.CalculatePath(destino, path);

                if (path.status == NavMeshPathStatus.PathPartial || path.status == NavMeshPathStatus.PathInvalid)
                    return false;
                else
                    return true;
            }
            else
                return false;
        }

     
        /// <summary>
        /// Checks that the path's last corner lies within 0.20 of the destination; for example, a
        /// path that stops 0.5 short of a ledge fails. With no corners it returns false, but with a
        /// disabled agent it returns true.
        /// </summary>
        public bool sePuedeLlegarAlPuntoExacto(Vector3 destino)
        {
           
            if (gameObject.GetComponent<NavMeshAgent>().enabled)
            {
                agenteNavegacion.stoppingDistance = 0;
                agenteNavegacion.CalculatePath(destino, path);

                if (path.corners.Length > 0)
                {
                    if (Vector3.Distance(path.corners[path.corners.Length - 1], destino) > 0.20f)
                    {
                        return false;
                    }
                }
                else
                    return false;

            }
           
            return true;
        }

    
        /// <summary>
        /// A single marker instance is created the first time and is reused for every later
        /// destination.
        /// </summary>
        void efectoDeParticulaDestino(Vector3 pos, Vector3 rotation)
        {
            if (efectoParticulaNavigationMeshObj == null)
            {
                efectoParticulaNavigationMeshObj = Instantiate(efectoParticulaNavigationMesh) as GameObject;
                efectoParticulaNavigationMeshObj.SetActive(false);
            }

            pos.Set(pos.x, pos.y, pos.z);
      
            RaycastHit hit;
            // The ray starts 0.5 above the destination so that it can hit the surface the
            // destination lies on, and the marker's forward axis is set to that surface's normal;
            // if the ray misses, the last orientation is kept.
            Vector3 posIni = new Vector3(pos.x, pos.y + 0.5f, pos.z);
     
            if (Physics.Raycast(posIni, -Vector3.up, out hit))
            {
                efectoParticulaNavigationMeshObj.transform.forward = hit.normal;
            }

            efectoParticulaNavigationMeshObj.SetActive(true);
            efectoParticulaNavigationMeshObj.transform.position = pos;


            // Clearing before playing restarts the effect from empty, even if the previous marker
            // is still emitting.
            efectoParticulaNavigationMeshObj.GetComponent<ParticleSystem>().Clear();
            efectoParticulaNavigationMeshObj.GetComponent<ParticleSystem>().Play();
        }
    }
}
