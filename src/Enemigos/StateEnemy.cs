/*
 * Holds an enemy's energy, death flag, burning flag and respawn delay. quitarEnergia clamps energy
 * at zero and marks death. restaurarEnergia caps energy at 100 but never clears death. setEnergia
 * and setEstaMuerto bypass both rules, so a respawn must set each one separately.
 */
using UnityEngine;

namespace Assets.Code.Enemigos
{
    public class StateEnemy : MonoBehaviour
    {
        /// <summary>
        /// Respawn delay in seconds read by ControlSpawnEnemigos; a negative value stops
        /// respawning.
        /// </summary>
        public int tiempoRespawn;

        private float energia;

        private bool death;
        private bool burning;

        void Start()
        {
            energia = 100.0f;
            death = false;
            burning = false;
        }

        void Update()
        {

        }
        #region Metodos Energia
        public void setEnergia(float e)
        {
            energia = e;
        }

        public float getEnergia()
        {
            return energia;
        }
        
        /// <summary>
        /// Example: 30 energy minus 50 clamps to 0 and sets death.
        /// </summary>
        public void quitarEnergia(float cantidad)
        {
            energia = energia - cantidad;
            if(energia <= 0)
            {
                energia = 0;
                death = true;
            }
        }

        public void restaurarEnergia(float cantidad)
        {
            energia = energia + cantidad;
            if(energia >= 100)
            {
                // Healing caps energy at 100 but leaves death set.
                energia = 100;
            }
        }

        public bool estaMuerto()
        {
            return death;
        }
        public void setEstaMuerto(bool d)
        {
            death = d;
        }
        #endregion

        #region Metodos Quemaduras
        public bool isBurning() {
            return burning;
        }

        public void setBurning(bool b) {
            burning = b;
        }
        #endregion
    }
}
