/*
 * Keeps the origenLlamada value alive across scene loads, so StateManager.Start can tell why the
 * scene was loaded.
 */
using UnityEngine;
using Assets.Code.Otros;

namespace Assets.Code.Data
{
    public class StateSistema : MonoBehaviour
    {
        public origenLlamada origen;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
