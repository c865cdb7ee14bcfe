using UnityEngine;

namespace Assets.Code.Camaras
{
    /// <summary>
    /// Base of every game camera. An inspector entry of CamerasController holds the settings; the
    /// controller builds one GameObject per entry, copies the settings onto it and then tells it
    /// when it is created, activated and deactivated.
    /// </summary>
    public class GameCameraBase : MonoBehaviour
    {
        // Prefab instantiated for this camera. When it is not set, CamerasController builds a
        // plain camera and adds the components chosen below.
        public GameObject cameraPrefab;

        public bool includeAudioListener;
        public bool includeFlareLayer;
        public bool includeGuiLayer;

        // Position of the camera in CamerasController's list, given on each activation.
        protected int idCamara = -1;

        // True only between ActivatedByUniRPG and DeactivatedByUniRPG. The inspector entries are
        // never activated, so they never move.
        protected bool activa = false;

        /// <summary>
        /// Copies this camera's settings onto another one: the inspector entry onto the camera
        /// built from it, and the active camera onto the free camera when that one takes over.
        /// </summary>
        /// <param name="cam">Camera that receives the settings.</param>
        public virtual void CopyTo(GameCameraBase cam)
        {
            cam.cameraPrefab = cameraPrefab;
            cam.includeAudioListener = includeAudioListener;
            cam.includeFlareLayer = includeFlareLayer;
            cam.includeGuiLayer = includeGuiLayer;
        }

        /// <summary>
        /// Called once, after CamerasController has built this camera and copied its settings.
        /// </summary>
        public virtual void CreatedByUniRPG()
        {
            // Every built camera is tagged MainCamera. Only one of them is active at a time, so
            // Camera.main always returns the active one.
            gameObject.tag = "MainCamera";
        }

        /// <summary>
        /// Called when this camera becomes the active one.
        /// </summary>
        /// <param name="idCamera">Posicion de la camara en la lista de camaras.</param>
        public virtual void ActivatedByUniRPG(int idCamera)
        {
            idCamara = idCamera;
            activa = true;
        }

        /// <summary>
        /// Called when another camera takes over, or when no camera is left active.
        /// </summary>
        public virtual void DeactivatedByUniRPG()
        {
            activa = false;
        }
    }
}
