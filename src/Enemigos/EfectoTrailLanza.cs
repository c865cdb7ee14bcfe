/*
 * Turns an enemy model into a lone spear that can fade out. Start hides the body and hat renderers
 * and gives the spear a transparent material. After setEfectoDifunarLanza(true), Update lowers the
 * spear's alpha each frame and destroys the object once alpha reaches 0.
 */
using UnityEngine;

namespace Assets.Code.Enemigos
{
    public class EfectoTrailLanza : MonoBehaviour
    {
        public Material materialTransparenteLanza;

        bool efectoDifunarLanza;
        float alpha;

        SkinnedMeshRenderer[] t;
        MeshRenderer[] t2;
        MeshRenderer lanza;

        float controlTiempo;

        // Use this for initialization
        void Awake()
        {
                efectoDifunarLanza = false;
                alpha = 1;
                controlTiempo = 0;
        }

        void Start()
        {
            t = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer hijo in t)
            {
                // ocultar cuerpo y sombrero
                if (hijo.name.Equals("WEAK_Body"))
                {
                    hijo.enabled = false;
                }
                if (hijo.name.Equals("WEAK_Hat"))
                {
                    hijo.enabled = false;
                }
            }

            t2 = gameObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer hijo in t2)
            {
                // Requires a child MeshRenderer named "WEAK_Spear"; without one, lanza stays null
                // and the fade in Update fails.
                if (hijo.name.Equals("WEAK_Spear"))
                {
                    
                
                    hijo.material = materialTransparenteLanza;
                    lanza = hijo;
                }
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (efectoDifunarLanza)
            {
                // The alpha drop is fixed per frame rather than per second: from 1, it reaches
                // about -0.02 after 34 frames and the object is destroyed, so the fade lasts
                // longer at lower frame rates.
                alpha -= 0.03f;
                lanza.material.color = new Color(lanza.material.color.r, lanza.material.color.g, lanza.material.color.b, alpha);
                
                if (alpha <= 0)
                {
                    efectoDifunarLanza = false;
                    DestroyImmediate(gameObject);
                }
            }
        }

        public void setEfectoDifunarLanza(bool e)
        {
            efectoDifunarLanza = e;
        }

    }
}
