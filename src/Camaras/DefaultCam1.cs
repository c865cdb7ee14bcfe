using UnityEngine;

namespace Assets.Code.Camaras
{
    /// <summary>
    /// The game's orbit camera. Each frame the active one sits at its distance from the target
    /// centre (the target plus targetCenterOffset), on its angle around the vertical axis and at
    /// the tilt given by backDistance, looking at that centre.
    /// The target is the one set by setTargetCenter or, if none, the object the camera's index
    /// stands for: 0 Player0 (free camera), 1 to 3 Player1 to Player3, 4 Travelling.
    /// setDistancia and setTargetAngle give goals; distance and the angle move toward them at
    /// zoomSpeed and rotationSpeed (autoRotationSpeed while following the target's heading).
    /// </summary>
    public class DefaultCam1 : GameCameraBase
    {
        // Player control: the mouse wheel zooms, dragging with the right button rotates.
        public bool allowRotation = true;
        public bool allowZooming = true;

        // When set, the target angle follows the heading of the target, so the camera swings
        // behind it.
        public bool autoRotateToPlayer = false;

        // Rates per second at which the angle and the distance close on their goals: 100 is at
        // once, 2 takes about half a second, 0.001 all but freezes them.
        public float rotationSpeed = 3f;
        public float autoRotationSpeed = 0.5f;
        public float zoomSpeed = 2f;

        // Limits of the wheel zoom. Metodos.InicializarCamara* sets them for each level.
        public float minZoomDistance = 1.5f;
        public float maxZoomDistance = 20f;

        // Tilt: units back for every unit up, along the line from the centre to the camera. 1.2
        // looks down at about 40 degrees, 0 looks straight down, and below 0 the camera passes
        // over the centre and looks back from the other side.
        public float backDistance = 1.2f;

        // Current distance from the target centre to the camera.
        public float distance = 6f;

        // Offset from the target to the point the camera looks at.
        public Vector3 targetCenterOffset = Vector3.up;

        // Wheel zoom, in units of distance per unit of the "Mouse ScrollWheel" axis (one notch of
        // the wheel gives 0.1).
        private const float unidadesZoomRueda = 10f;

        // Degrees of turn per unit of the "Mouse X" axis while the right button is held.
        private const float gradosPorUnidadRaton = 5f;

        // Tags of the objects the cameras stand for, by camera index.
        private static readonly string[] etiquetasObjetivo = { "Player0", "Player1", "Player2", "Player3", "Travelling" };

        // Goal of distance, given by setDistancia and the wheel.
        private float distanciaDeseada = 6f;

        // Distance to return to after an automatic zoom (Metodos.controlCamaraZoomAutomatico).
        private float distanciaAnterior = 6f;
        private bool zoomAutomatico = false;

        // Current angle and its goal, in degrees from 0 to 360. 0 looks toward +z, 90 toward +x.
        private float angle = 0f;
        private float targetAngle = 0f;

        // Target given by setTargetCenter, and the object found for the camera's index.
        private Transform targetCenter;
        private Transform objetivoPorDefecto;

        // Update is called once per frame, after every Update, so the camera sees where the
        // characters ended up in this frame.
        void LateUpdate()
        {
            if (!activa)
            {
                return;
            }

            Transform objetivo = getObjetivo();
            if (objetivo == null)
            {
                return;
            }

            if (allowZooming)
            {
                float rueda = Input.GetAxis("Mouse ScrollWheel");
                if (rueda != 0f)
                {
                    // Wheel forward zooms in. While scenery keeps the camera pulled in, the wheel
                    // changes the distance it will return to instead.
                    if (zoomAutomatico)
                    {
                        distanciaAnterior = Mathf.Clamp(distanciaAnterior - rueda * unidadesZoomRueda, minZoomDistance, maxZoomDistance);
                    }
                    else
                    {
                        distanciaDeseada = Mathf.Clamp(distanciaDeseada - rueda * unidadesZoomRueda, minZoomDistance, maxZoomDistance);
                    }
                }
            }

            if (allowRotation && Input.GetMouseButton(1))
            {
                // A right click that does not move selects characters (ControlMouse); a drag
                // turns the camera.
                float arrastre = Input.GetAxis("Mouse X");
                if (arrastre != 0f)
                {
                    targetAngle = normalizarAngulo(targetAngle + arrastre * gradosPorUnidadRaton);
                }
            }

            float velocidadGiro = rotationSpeed;
            if (autoRotateToPlayer)
            {
                Vector3 frente = objetivo.forward;
                if (frente.x != 0f || frente.z != 0f)
                {
                    targetAngle = normalizarAngulo(Mathf.Atan2(frente.x, frente.z) * Mathf.Rad2Deg);
                }
                velocidadGiro = autoRotationSpeed;
            }

            // Both close on their goals by the same share each frame; the angle takes the short
            // way round.
            angle = normalizarAngulo(angle + Mathf.DeltaAngle(angle, targetAngle) * Mathf.Clamp01(velocidadGiro * Time.deltaTime));
            distance = distance + (distanciaDeseada - distance) * Mathf.Clamp01(zoomSpeed * Time.deltaTime);

            colocarCamara(objetivo);
        }

        /// <summary>
        /// Copies the settings, and for another DefaultCam1 also the view (distance and angles),
        /// so the free camera starts where the active one was.
        /// </summary>
        /// <param name="cam">Camera that receives the settings.</param>
        public override void CopyTo(GameCameraBase cam)
        {
            base.CopyTo(cam);

            DefaultCam1 destino = cam as DefaultCam1;
            if (destino == null)
            {
                return;
            }

            destino.allowRotation = allowRotation;
            destino.allowZooming = allowZooming;
            destino.autoRotateToPlayer = autoRotateToPlayer;
            destino.rotationSpeed = rotationSpeed;
            destino.autoRotationSpeed = autoRotationSpeed;
            destino.zoomSpeed = zoomSpeed;
            destino.minZoomDistance = minZoomDistance;
            destino.maxZoomDistance = maxZoomDistance;
            destino.backDistance = backDistance;
            destino.distance = distance;
            destino.targetCenterOffset = targetCenterOffset;
            destino.angle = angle;
            destino.targetAngle = targetAngle;

            // A pull-in belongs to this camera only: the other one heads for the distance that was
            // chosen before it.
            destino.distanciaDeseada = zoomAutomatico ? distanciaAnterior : distanciaDeseada;
        }

        public override void CreatedByUniRPG()
        {
            base.CreatedByUniRPG();

            // The inspector's distance and angle are where the camera starts, so it does not move
            // until a caller asks for a change.
            distanciaDeseada = distance;
            distanciaAnterior = distance;
            targetAngle = angle;
            zoomAutomatico = false;
        }

        public override void ActivatedByUniRPG(int idCamera)
        {
            base.ActivatedByUniRPG(idCamera);

            // A target given by setTargetCenter belongs to the state that gave it, so every
            // activation starts again from the object the index stands for. The object is looked
            // up again too, since a load may have replaced it.
            targetCenter = null;
            objetivoPorDefecto = null;

            // The camera takes its place at once, so Camera.main gives the right rays from this
            // frame on.
            Transform objetivo = getObjetivo();
            if (objetivo != null)
            {
                colocarCamara(objetivo);
            }
        }

        /// <summary>
        /// Sets the distance the camera moves to at zoomSpeed. Not held to the zoom limits, which
        /// only bound the wheel.
        /// </summary>
        /// <param name="distancia">Distancia al centro del objetivo; below 0 it counts as 0.</param>
        public void setDistancia(float distancia)
        {
            distanciaDeseada = Mathf.Max(0f, distancia);
        }

        /// <summary>
        /// Returns the distance the camera is heading for (distance is where it is now).
        /// </summary>
        public float getDistancia()
        {
            return distanciaDeseada;
        }

        public void setDistanciaAnterior(float distancia)
        {
            distanciaAnterior = distancia;
        }

        public float getDistanciaAnterior()
        {
            return distanciaAnterior;
        }

        /// <summary>
        /// Puts the camera on this angle at once, and keeps it there.
        /// </summary>
        /// <param name="angulo">Grados alrededor del eje vertical; 0 mira hacia +z.</param>
        public void setAngle(float angulo)
        {
            angle = normalizarAngulo(angulo);
            targetAngle = angle;
        }

        public float getAngle()
        {
            return angle;
        }

        /// <summary>
        /// Sets the angle the camera turns to at rotationSpeed.
        /// </summary>
        /// <param name="angulo">Grados; any value, kept from 0 to 360.</param>
        public void setTargetAngle(float angulo)
        {
            targetAngle = normalizarAngulo(angulo);
        }

        /// <summary>
        /// Returns the angle the camera is turning to, from 0 to 360.
        /// </summary>
        public float getTargetAngle()
        {
            return targetAngle;
        }

        /// <summary>
        /// Makes the camera follow this object until it is activated again.
        /// </summary>
        public void setTargetCenter(Transform target)
        {
            targetCenter = target;
        }

        /// <summary>
        /// Marks whether scenery has pulled the camera in. Ending it puts the goal back on the
        /// saved distance, which the 0.25 steps of the way out may have passed.
        /// </summary>
        public void setZoomAutomatico(bool zoom)
        {
            if (zoomAutomatico && !zoom)
            {
                distanciaDeseada = Mathf.Min(distanciaDeseada, distanciaAnterior);
            }
            zoomAutomatico = zoom;
        }

        public bool getZoomAutomatico()
        {
            return zoomAutomatico;
        }

        /// <summary>
        /// Returns the object to follow: the one set by setTargetCenter or, if none, the object
        /// tagged for the camera's index. Null when there is none.
        /// </summary>
        private Transform getObjetivo()
        {
            if (targetCenter != null)
            {
                return targetCenter;
            }

            if (objetivoPorDefecto == null && idCamara >= 0 && idCamara < etiquetasObjetivo.Length)
            {
                GameObject go = GameObject.FindGameObjectWithTag(etiquetasObjetivo[idCamara]);
                if (go != null)
                {
                    objetivoPorDefecto = go.transform;
                }
            }

            return objetivoPorDefecto;
        }

        /// <summary>
        /// Places the camera at distance from the target centre, on its angle and tilt, looking
        /// at the centre.
        /// </summary>
        private void colocarCamara(Transform objetivo)
        {
            Vector3 centro = objetivo.position + targetCenterOffset;

            // Pitch of the line from the camera down to the centre: atan(1 / backDistance). Past
            // the vertical (backDistance below 0) the camera faces the other way instead of
            // turning upside down.
            float inclinacion = Mathf.Atan2(1f, Mathf.Abs(backDistance)) * Mathf.Rad2Deg;
            float rumbo = angle;
            if (backDistance < 0f)
            {
                rumbo += 180f;
            }

            Quaternion rotacion = Quaternion.Euler(inclinacion, rumbo, 0f);
            transform.rotation = rotacion;
            transform.position = centro - (rotacion * Vector3.forward) * distance;
        }

        /// <summary>
        /// Returns the same angle from 0 to 360 (360 itself becomes 0).
        /// </summary>
        private static float normalizarAngulo(float angulo)
        {
            float resultado = Mathf.Repeat(angulo, 360f);
            if (resultado >= 360f)
            {
                resultado = 0f;
            }
            return resultado;
        }
    }
}
