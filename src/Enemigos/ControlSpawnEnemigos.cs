/*
 * Respawns enemies at this object's position. Every frame it adds up elapsed time, and once more
 * than one second has gathered it scans the tracked enemies for any that are dead or inactive. For
 * each one it starts a countdown from that enemy's StateEnemy.tiempoRespawn. Each frame it ticks
 * down the running countdowns. When one reaches zero it clones the enemy, resets the clone's
 * components and stores the clone in the array slot.
 */
using UnityEngine;

using Assets.Code.Enemigos.IA;

namespace Assets.Code.Enemigos
{
    public class ControlSpawnEnemigos : MonoBehaviour
    {
        public GameObject[] tEnemigos;

        /// <summary>
        /// Seconds left before each slot respawns; only meaningful while the matching
        /// activarRespawn entry is true.
        /// </summary>
        private float[] tiempoRespawn;
        /// <summary>
        /// True while a slot's countdown is running.
        /// </summary>
        private bool[] activarRespawn;

        private float controlTiempo;

        void Start()
        {
            controlTiempo = 0;
            tiempoRespawn = new float[tEnemigos.Length];
            activarRespawn = new bool[tEnemigos.Length];

            for (int i = 0; i < tiempoRespawn.Length; i++)
            {
                tiempoRespawn[i] = 0;
            }
            for (int i = 0; i < activarRespawn.Length; i++)
            {
                activarRespawn[i] = false;
            }
        }

        void Update()
        {
            controlTiempo = controlTiempo + Time.deltaTime;
            // The scan runs when just over one second has gathered, not every frame, so a death
            // can go unnoticed for up to about a second before its countdown starts.
            if (controlTiempo > 1)
            {
                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    if (tEnemigos[i].GetComponent<StateEnemy>().estaMuerto() || tEnemigos[i].activeSelf == false)
                    {
                        // Without this guard every scan would reload the countdown from
                        // tiempoRespawn, and a dead enemy would never respawn.
                        if (!activarRespawn[i])
                        {
                            // A negative tiempoRespawn leaves the enemy dead for good, since its
                            // countdown is never started.
                            if (tEnemigos[i].GetComponent<StateEnemy>().tiempoRespawn >= 0)
                            {
                                tiempoRespawn[i] = tEnemigos[i].GetComponent<StateEnemy>().tiempoRespawn;
                                activarRespawn[i] = true;
                            }
                        }
                    }
                }
                controlTiempo = 0;
            }

            // Example: with tiempoRespawn 5, the clone appears about 5 seconds after the scan that
            // found the death, plus the scan's delay of up to a second.
            for (int i = 0; i < tiempoRespawn.Length; i++)
            {
                if (activarRespawn[i])
                {
                    tiempoRespawn[i] = tiempoRespawn[i] - Time.deltaTime;
                    if (tiempoRespawn[i] <= 0)
                    {
                        respawnEnemigo(i);
                    }
                }
            }
        }

        private void respawnEnemigo(int id)
        {
            // The dead or inactive object is itself the template, so the lines below must
            // re-enable its collider, agent and controller, clear death and reset energy to 100.
            GameObject gooh = Instantiate(tEnemigos[id], this.gameObject.transform.position, Quaternion.identity) as GameObject;
            gooh.SetActive(true);
            gooh.transform.forward = this.gameObject.transform.forward;
            gooh.transform.position = this.gameObject.transform.position;
            gooh.GetComponent<BoxCollider>().enabled = true;
            gooh.GetComponent<NavMeshAgent>().enabled = true;
            gooh.GetComponent<StateEnemy>().setEstaMuerto(false);
            gooh.GetComponent<StateEnemy>().setEnergia(100);
            gooh.GetComponent<NPCController>().enabled = true;

            // From here on the slot tracks the clone, so the next scan watches the new enemy.
            tEnemigos[id] = gooh;
            tiempoRespawn[id] = 0;
            // Clearing the flag lets a later scan queue this slot again once the clone dies.
            activarRespawn[id] = false;
        }
    }
}
