/*
 * Registers this object with GameDataLevel2 as flecha1 and then hides it. When it is active again,
 * it spins around its local up axis at 70 degrees per second.
 */
using Assets.Code.Data;
using UnityEngine;

namespace Assets.Code.Otros.Level2.Controles
{
    public class controlFlecha : MonoBehaviour
    {
        private StateManager gameManagerRef;
        
        void Start()
        {
            gameManagerRef = GameObject.Find("GameManager").GetComponent<StateManager>();
            // The reference must be stored before the object is deactivated, because Start does
            // not run again once it is hidden.
            gameManagerRef.GetComponent<GameDataLevel2>().flecha1 = gameObject;
            gameObject.SetActive(false);
        }

        void Update()
        {
            if (gameObject.activeSelf == true)
            {
                gameObject.transform.Rotate(Vector3.up * 70 * Time.deltaTime);
            }
        }
    }
}
