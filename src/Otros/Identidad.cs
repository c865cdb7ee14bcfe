/*
 * Holds a string id on a GameObject; other scripts compare that id to decide how to treat the
 * object.
 */
using UnityEngine;

namespace Assets.Code.Otros
{
    public class Identidad : MonoBehaviour
    {
        public string id; 

        public string getId()
        {
            return id;
        }

        public void setId(string paramId)
        {
            id = paramId;
        }
    }
}
