/*
 * Acts as a one-shot trigger: when an object whose Identidad id is Player1 enters, it switches the
 * GameManager's StateManager to the level 2 preparation state, then disables its own collider.
 */
using Assets.Code.Data;
using Assets.Code.States;
using UnityEngine;

namespace Assets.Code.Otros.Level2.Controles
{
    public class control1 : MonoBehaviour
    {
        private StateManager gameManagerRef;
        
        void Start()
        {
            gameManagerRef = GameObject.Find("GameManager").GetComponent<StateManager>();
        }

        void OnTriggerEnter(Collider other)
        {
            Identidad id = other.gameObject.GetComponent<Identidad>();
           
            // Colliders with no Identidad are ignored.
            if (id != null)
            {
                if (id.getId().Equals("Player1"))
                {
                    gameManagerRef.SwitchState(new PlayStateScene2_preparacion(gameManagerRef));
                    // Disabling the collider stops later entries from switching the state again.
                    gameObject.collider.enabled = false;
                }
            }
        }
     }
}
