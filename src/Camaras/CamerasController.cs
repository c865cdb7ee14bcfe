using System.Collections.Generic;
using UnityEngine;

namespace Assets.Code.Camaras
{
    /// <summary>
    /// Makes one GameObject per inspector entry in Cameras and keeps exactly one of them active at
    /// a time.
    /// </summary>
    public class CamerasController : MonoBehaviour
    {
        // Represents the active camera.
		private GameCameraBase _activeCam = null;

        static CamerasController _instance;

		public GameCameraBase[] Cameras = new GameCameraBase[5];

        public List<GameCameraBase> gameCameras
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the current camera.
        /// </summary>
        public static GameCameraBase ActiveCamera
        {
            get { return Instance._activeCam; }
        }

        void Awake()
        {
        }

		// Use this for initialization
        void Start()
        {
        }

		// Update is called once per frame
        void Update()
        {
        }

		/// <summary>
		/// Creates the cameras and activates the initial one.
		/// </summary>
        public void OnGameSceneLoaded()
        {
            CreateCameras();

            if (gameCameras.Count > 0)
            {
                // Index 1 is used as the start camera, so at least two cameras must be created
                // when any exist.
                SetActiveCamera(gameCameras[1], 1);
            }

            else
            {
                // Fallback when no cameras exist: use the main camera or any camera in the scene,
                // adding a GameCameraBase to it if it has none.
                Camera cam = Camera.main;
                if (cam == null)
                {
                    cam = Camera.FindObjectOfType(typeof(Camera)) as Camera;
                }

                if (cam != null)
                {
                    GameCameraBase camScript = cam.gameObject.GetComponent<GameCameraBase>();
                    if (camScript == null)
                    {
                        camScript = cam.gameObject.AddComponent<GameCameraBase>();
                    }

                    SetActiveCamera(camScript, 0);
                }
            }
        }

        /// <summary>
		/// Creates a GameObject for every camera set in the inspector.
        /// </summary>
        private void CreateCameras()
        {
            // The cameras are created only once. DestroyCameras sets the list back to null so they
            // can be built again.
            if (gameCameras == null)
            {
                // Create new list of GameCameras.
                gameCameras = new List<GameCameraBase>();

    			// Loops through all cameras set in the inspector.
                for (int i = 0; i < Cameras.Length; i++)
                {
                    GameObject go;

            		// Checks if prefab has been set in the inspector. Instatiates new camera if true.
                    if (Cameras[i].cameraPrefab)
                    {
                        go = (GameObject)GameObject.Instantiate(Cameras[i].cameraPrefab);
                    }
                    else
                    {
                        // Copys stats from the inspector to a new GameObject.
                        go = new GameObject();
                        go.AddComponent<Camera>();
                        go.camera.backgroundColor = Color.white;
                        if (Cameras[i].includeAudioListener)
                        {
                            go.AddComponent<AudioListener>();
                        }
                        if (Cameras[i].includeFlareLayer)
                        {
                            // The flare layer is added by type name.
                            go.AddComponent("FlareLayer");
                        }
                        if (Cameras[i].includeGuiLayer)
                        {
                            go.AddComponent<GUILayer>();
                        }
                    }

            		// Makes sure the GameObject will not be destroyed between levels.
                    GameObject.DontDestroyOnLoad(go);

            		// Copys the name and the camera settings to the GameObject.
                    go.name = Cameras[i].name;
                    // The component must have the same concrete type as the inspector entry, so
                    // that CopyTo targets matching settings.
                    GameCameraBase cameraScript = (GameCameraBase)go.GetComponent(Cameras[i].GetType());
                    if (!cameraScript)
                    {
                        cameraScript = (GameCameraBase)go.AddComponent(Cameras[i].GetType());
                    }
                    Cameras[i].CopyTo(cameraScript);

            		// Deactivates the camera until it is selected.
                    cameraScript.gameObject.SetActive(false);

        			// Adds the GameObject to gameCamera-list.
                    gameCameras.Add(cameraScript);

                    cameraScript.CreatedByUniRPG();                    
                }
            }
        }


        /// <summary>
        /// Destroys all cameras in the cameralist.
        /// </summary>
        public void DestroyCameras()
        {
            ClearActiveCamera();
            // The list is walked backwards while objects are destroyed. Null entries are logged
            // rather than skipped silently.
            for (int i = gameCameras.Count - 1; i >= 0; --i)
            {
                if (gameCameras[i] == null)
                {
				    Debug.LogWarning("Trying to Destroy a camera that did not exist. This should not happen and the camera being destroyed " +
						"could have caused bugs in other areas.");
                }
                else
                {
                    GameObject.Destroy(gameCameras[i].gameObject);
                }
            }

			// Clears list
            gameCameras.Clear();
            gameCameras = null;

        }


		/// <summary>
        /// Sets the current camera to null.
        /// </summary>
        public void ClearActiveCamera()
        {
            if (_activeCam != null)
            {
                _activeCam.gameObject.SetActive(false);
                _activeCam.DeactivatedByUniRPG();
            }
            _activeCam = null;
        }

        /// <summary>
        /// Sets the "active" camera.
        /// The previous camera is deactivated and the new one is activated.
        /// </summary>
        /// <param name="cam">Cam.</param>
		public void SetActiveCamera(GameCameraBase cam, int idCamera)
        {
            // If we are using a new camera.
            // Copies all stats from the current camera.
            // This could be changed to not include some stats like FOV if wanted
            if (idCamera == 0 && _activeCam != null)
            {
                _activeCam.CopyTo(cam);
            }
            
            // Deactivates the current camera.
            if (_activeCam != null)
            {
                _activeCam.gameObject.SetActive(false);
                _activeCam.DeactivatedByUniRPG();
            }

			// Clears the active camera.
            _activeCam = null;


            // Passing null leaves no camera active, just like ClearActiveCamera.
            if (cam == null)
                return;

			// Sets the new camera as the active one and activates it.
            _activeCam = cam;
            _activeCam.gameObject.SetActive(true);
            _activeCam.ActivatedByUniRPG(idCamera);
        }

        /// <summary>
        /// Metodo para cambiar de camara pasando la posicion de la camara;
        /// </summary>
        /// <param name="idCamera">Posicion de la camara en la lista de camaras.</param>
        public void switchCamera(int idCamera)
        {
            // idCamera must be a valid index into gameCameras, which must have been created first.
            SetActiveCamera(gameCameras[idCamera],idCamera);
        }


        /// <summary>
        /// Obtiene la camara pasando la posición de la misma en la lista.
        /// </summary>
        /// <param name="idCamera">Posición camara en la lista.</param>
        /// <returns>La camara en concreto.</returns>
        public GameCameraBase getCamera(int idCamera)
        {
            //Retorna la camara.
            return gameCameras[idCamera];
        }

		/// <summary>
        /// Returns an instance of the CamerasController
        /// </summary>
        public static CamerasController Instance
        {
            get
            {
                // Grabs it one time.
                if (_instance == null)
                {
                    // The instance is found once and then cached. Until a CamerasController
                    // exists, it returns null.
                    _instance = FindObjectOfType(typeof(CamerasController)) as CamerasController;
                }

                return _instance;
            }
        }

        public static bool InstanceExist
        {
            get
            {
                // Only reports a cached instance. It stays false until Instance has found one.
                return _instance != null;
            }
        }
    }
}
