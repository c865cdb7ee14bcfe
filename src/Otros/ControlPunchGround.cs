/*
 * Turns off the object's SphereCollider once more than 0.3 seconds of frame time have passed since
 * Start, so the collider only acts briefly.
 */
using UnityEngine;

namespace Assets.Code.Otros
{
    public class ControlPunchGround : MonoBehaviour {
        private float controlTiempo;

        void Start() {
            controlTiempo = 0.0f;
        }

        void Update() {
            controlTiempo += Time.deltaTime;

            if (controlTiempo > 0.3f)
            {
                gameObject.GetComponent<SphereCollider>().enabled = false;
            }
        }


    }
}
