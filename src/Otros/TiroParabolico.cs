/*
 * Works out the launch speed for an arc at a fixed elevation angle from a start point to a target,
 * and lays a pool of visor objects along it. Call instanciarEfectoTrayectoria first to create the
 * pool and the two target markers, then call setMostrarTrayectoria for each new start and target.
 * Each trace puts the visors back at the start, samples the arc every 0.04 s of flight and
 * raycasts between neighbouring points. A hit makes the shot invalid unless the throw type allows
 * that object. The type's range limits, read from the player's StatePlayer, then decide between a
 * travelling green glow with a green marker and an all-red arc with a red marker.
 */
using UnityEngine;
using System.Collections;
using Assets.Code.Characters;

namespace Assets.Code.Otros
{
    /**
* Calcula y muestra una trayectoria parabólica, dada una posición inicial y otra final.
* Para mostrar la trayectoria se usa una serie de objetos del tipo VisorTrayectoria instanciados y situados a lo largo 
* de la trayectoria que se calcula. Luego se jugará con su posición y su material para mostrar la trayectoria.
*/
    public class TiroParabolico
    {
        private float angulo;  //angulo del lanzamiento
        /// <summary>
        /// The sign matters: a positive value means the start is higher, and the launch-speed
        /// formula adds it to the rise the angle gives over the distance.
        /// </summary>
        private float alturaInicial; //diferencia de altura de los dos puntos
        private float gravedad; //gravedad
        /// <summary>
        /// Measured only in the x/z plane, so height differences never count toward it.
        /// </summary>
        private float distancia; //distancia entre los dos puntos
        /// <summary>
        /// Compared against the horizontal distancia; each throw type that setTipoTiroParabolico
        /// handles sets it to 1000.
        /// </summary>
        private float distanciaMaxima;

        private float t;
        private float x;
        private float y;
        private float z;

        /// <summary>
        /// Holds 300 pooled visors in arc order, so index 0 is nearest the start and each index is
        /// one more 0.04 s of flight.
        /// </summary>
        private ArrayList tVisor;   //array de instancias de visorTrayectoria
        private GameObject visorTrayectoria; //prefab de visor
        private GameObject targetVisorGreen; //prefab de target visor green
        private GameObject targetVisorRed; //prefab de target visor red
        private GameObject targetVisorGreenObj; //instancia de target visor green
        private GameObject targetVisorRedObj; //instancia de target visor red
        private GameObject player;

        private float anguloRad;
        private Vector3 posInic;    //posición inicial de la parabola
        private Vector3 posFinal;   //posición final de la parabola
        /// <summary>
        /// Computed again on every trace, so velocidadInicial returns the speed for the latest
        /// start and target.
        /// </summary>
        private float Vo;   //Velocidad inicial

        /// <summary>
        /// Only read for Levitacion, where a target off the NavMesh makes the shot invalid and
        /// hides both markers.
        /// </summary>
        private bool enNavMesh;
        private bool trayectoriaCorrecta;
        /// <summary>
        /// When the shot is invalid, this decides whether the red marker still appears at the
        /// target: true after a failed range check, false after a blocked path, a NaN arc or a
        /// Levitacion target off the NavMesh.
        /// </summary>
        private bool trayectoriaConTargetFinal;

        private tipoTiroParabolico tipoTiro;
        /// <summary>
        /// Index of the brightest point of the glow that runs along a valid arc.
        /// </summary>
        private int iEfecto;
        private float controlTiempo;
        /// <summary>
        /// Seconds between glow steps; each trace resets it to 1 divided by the number of placed
        /// points.
        /// </summary>
        private float velocidadEfecto;

        /// <summary>
        /// Only stores the prefabs and default values, so no scene objects exist until
        /// instanciarEfectoTrayectoria runs.
        /// </summary>
        public TiroParabolico(GameObject visor, GameObject endVisorGreen, GameObject endVisorRed)
        {
            visorTrayectoria = visor;
            angulo = 45;    //Angulo inicial es de 45 grados
            anguloRad = angulo * Mathf.Deg2Rad; //Calculo del angulo en radianes
            gravedad = 9.8f; //gravedad velocidad en m/s
            trayectoriaCorrecta = true;
            trayectoriaConTargetFinal = true;
            enNavMesh = true;

            distanciaMaxima = 1000;

            tVisor = new ArrayList();   //Creo el array para almacenar las instancias de visorTrayectoria
            targetVisorGreen = endVisorGreen;
            targetVisorRed = endVisorRed;

            iEfecto = 0;
            velocidadEfecto = 0.3f;
        }

        //devuelve si la trayectoria está activa o no
        public bool trayectoriaActiva()
        {
            // The pool has entries only between instanciarEfectoTrayectoria and
            // destruirEfectoTrayectoria, so this tells whether the preview has been built.
            if (tVisor.Count > 0)
                return true;
            else
                return false;
        }

        public void instanciarEfectoTrayectoria()
        {
            // Puts the angle back to 45 degrees, which drops any angle set earlier through
            // setAnguloTiro.
            angulo = 45;
            anguloRad = angulo * Mathf.Deg2Rad; //Calculo del angulo en radianes
            // The 300 pooled points cap the preview at about 12 s of flight (300 × 0.04 s), and
            // any arc longer than that is cut short.
            for (int i = 0; i < 300; i++)
            {
                tVisor.Add(Object.Instantiate(visorTrayectoria));    //instancio 300 objetos en la lista
                ((GameObject)tVisor[i]).SetActive(false);
            }

            targetVisorGreenObj = Object.Instantiate(targetVisorGreen) as GameObject;
            if (targetVisorGreenObj.GetComponent<Animation>() != null)
            {
                // Plays the marker's "Play" clip at four times normal speed; the null check leaves
                // prefabs that have no Animation component alone.
                targetVisorGreenObj.animation["Play"].speed = 4;
            }
            targetVisorGreenObj.SetActive(false);

            targetVisorRedObj = Object.Instantiate(targetVisorRed) as GameObject;
            if (targetVisorRedObj.GetComponent<Animation>() != null)
            {
                targetVisorRedObj.animation["Play"].speed = 4;
            }
            targetVisorRedObj.SetActive(false);
        }

        public void destruirEfectoTrayectoria()
        {
            for (int i = 0; i < 300; i++)
            {
                ((GameObject)tVisor[i]).SetActive(false);
                // DestroyImmediate removes each visor at once rather than at the end of the frame.
                Object.DestroyImmediate((GameObject)tVisor[i]);    //destruyo los objetos de la lista
            }
            // Clearing the pool makes trayectoriaActiva return false again.
            tVisor.Clear();
            if (targetVisorGreenObj != null)
            {
                Object.DestroyImmediate(targetVisorGreenObj);
            }
            if (targetVisorRedObj != null)
            {
                Object.DestroyImmediate(targetVisorRedObj);
            }
        }

        //devuelve la posición de los visores a la posición inicial y los vuelve a poner en verde.
        //al ponerlos en verde también los desactivo.
        private void reiniciarTrayectoria()
        {
            // Every visor goes back to the start point, green and inactive, so a new trace only
            // shows the points it actually reaches this time.
            for (int i = 0; i < tVisor.Count; i++)
            {
                if ((GameObject)tVisor[i] != null)
                {
                    ((GameObject)tVisor[i]).transform.position = posInic;
                    if (tipoTiro == tipoTiroParabolico.Queso || tipoTiro == tipoTiroParabolico.BombaGas || tipoTiro == tipoTiroParabolico.Salto)
                    {
                        ((GameObject)tVisor[i]).GetComponent<MeshRenderer>().material.color = Color.green;
                    }
                    else
                    {
                        ((GameObject)tVisor[i]).GetComponent<MeshRenderer>().material.color = Color.green;
                    }
                    ((GameObject)tVisor[i]).SetActive(false);
                }
            }
        }

        private void mostrarTrayectoria()
        {
            // The glow moves forward at most one point per call, and only after velocidadEfecto
            // seconds have built up.
            controlTiempo += Time.deltaTime;
            if (controlTiempo > velocidadEfecto)
            {
                iEfecto++;
                controlTiempo = 0;
            }

            float escala = 0.1f;
            // Both flags are reset here, so the result reflects only this trace and not an earlier
            // one.
            trayectoriaCorrecta = true;
            trayectoriaConTargetFinal = true;

            if (tipoTiro == tipoTiroParabolico.Levitacion && !enNavMesh)
            {
                trayectoriaCorrecta = false;
                trayectoriaConTargetFinal = false;
            }

            //calculo la altura inicial entre la posicion 1 y 2 (Si es positivo es que la posicion 1 es mas alta)
            alturaInicial = posInic.y - posFinal.y;

            // Each Vector2 is widened to a Vector3 with z = 0, so this is the horizontal distance
            // between the two points in the x/z plane.
            distancia = Vector3.Distance(new Vector2(posInic.x, posInic.z), new Vector2(posFinal.x, posFinal.z));

            //calculo de Vo
            float c = Mathf.Sqrt(((alturaInicial + (distancia * Mathf.Tan(anguloRad))) / 4.9f));
            // Worked example: h = 0, d = 9.8 and θ = 45° give c = √2 ≈ 1.414, so Vo = 9.8 /
            // (0.7071 × 1.414) ≈ 9.8, matching the flat-ground range formula Vo²/g = 9.8.
            Vo = distancia / (Mathf.Cos(anguloRad) * c);
            Vector3 newTranslate;

            float pt = 0;
            float ix = 0;
            float iy = 0;
            float iz = 0;

            int i = 0;
            bool salir = false;

            //Primero como t!=0 avanzo y calculo y =0
            pt = 0.05f;

            while (!salir)
            {
                pt += 0.04f;
                ix = Vo * Mathf.Cos(anguloRad) * pt;
                // This is the height above the target at flight time pt; later it is shifted to be
                // relative to the start.
                iy = alturaInicial + ((Vo * Mathf.Sin(anguloRad) * pt) - (0.5f * gravedad * (Mathf.Pow(pt, 2))));

                // Once the horizontal travel reaches the target, the point is pinned exactly on it
                // (height 0 above the target) and this is the last sample.
                if (ix >= distancia)
                {
                    ix = distancia;
                    iy = 0;
                    salir = true;
                }

                // The ratio ix/distancia scales the start-to-target x and z offsets, turning the
                // distance along the ground into a world offset; iz is taken before ix is
                // overwritten.
                iz = ix * (posFinal.z - posInic.z) / distancia;
                ix = ix * (posFinal.x - posInic.x) / distancia;

                // The offset is measured from the start point, which is where reiniciarTrayectoria
                // left each visor.
                iy -= alturaInicial;

                // NaN comes from a zero horizontal distance (0/0 in the projection) or from a
                // target too high for the angle (square root of a negative), and both count as an
                // impossible shot.
                if (float.IsNaN(ix) || float.IsNaN(iy) || float.IsNaN(iz))
                {
                    trayectoriaCorrecta = false;
                    trayectoriaConTargetFinal = false;
                    break;
                }

                newTranslate = new Vector3(ix, iy, iz);

                ((GameObject)tVisor[i]).SetActive(true);
                ((GameObject)tVisor[i]).transform.localScale = new Vector3(escala, escala, escala);

                // Scale starts at 0.1 and grows by 0.005 per point, so from the eleventh point on
                // every visor is about 0.15.
                if (escala < 0.15f)
                {
                    escala += 0.005f;
                }

                // For levitation, the first four points have their particle colour set to clear,
                // so nothing shows right next to the start.
                if (tipoTiro == tipoTiroParabolico.Levitacion && (i >= 0 && i <= 3))
                {
                    ((GameObject)tVisor[i]).GetComponent<ParticleSystem>().startColor = Color.clear;
                }

                ((GameObject)tVisor[i]).transform.Translate(newTranslate);  //trasladolo objeto
                RaycastHit hitAux;

                if (i > 0)
                {
                    Vector3 pos1 = ((GameObject)tVisor[i]).transform.position;
                    Vector3 pos2 = ((GameObject)tVisor[i - 1]).transform.position;

                    // The ray covers only the segment between this point and the previous one, so
                    // together the rays check the whole arc for obstacles.
                    if (Physics.Raycast(pos2, pos1 - pos2, out hitAux, Vector3.Magnitude(pos1 - pos2)))
                    {
                        trayectoriaCorrecta = false;
                        trayectoriaConTargetFinal = false;

                        // A hit first marks the shot invalid. It becomes valid again only if the
                        // object's Identidad id is on the list for the current throw type, and
                        // then the trace goes on past it. Any other hit, including one with no
                        // Identidad, ends the trace with the shot invalid.
                        if (hitAux.collider.gameObject.GetComponent<Identidad>() != null)
                        {
                            // Piedra is the only type whose list also includes "Rock".
                            if (tipoTiro == tipoTiroParabolico.Piedra)
                            {
                                if (hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Rock") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Plataforma") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("PlataformaFinal") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaFuego") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaGas") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaPuas") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Arbol") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Enemigo"))
                                {
                                    trayectoriaCorrecta = true;
                                    trayectoriaConTargetFinal = true;
                                }
                                else
                                    break;
                            }
                            else if (tipoTiro == tipoTiroParabolico.Salto)
                            {
                                if (hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Plataforma") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("PlataformaFinal") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaFuego") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaGas") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaPuas") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Arbol") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Enemigo"))
                                {
                                    trayectoriaCorrecta = true;
                                    trayectoriaConTargetFinal = true;
                                }
                                else
                                    break;
                            }
                            else if (tipoTiro == tipoTiroParabolico.BombaGas)
                            {
                                if (hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Plataforma") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("PlataformaFinal") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaFuego") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaGas") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaPuas") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Arbol") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Enemigo"))
                                {
                                    trayectoriaCorrecta = true;
                                    trayectoriaConTargetFinal = true;
                                }
                                else
                                    break;
                            }
                            else if (tipoTiro == tipoTiroParabolico.Queso)
                            {
                                if (hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Plataforma") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("PlataformaFinal") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaFuego") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaGas") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("TrampaPuas") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Arbol") ||
                                    hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Enemigo"))
                                {
                                    trayectoriaCorrecta = true;
                                    trayectoriaConTargetFinal = true;
                                }
                                else
                                    break;
                            }
                            else if (tipoTiro == tipoTiroParabolico.Levitacion && hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Plataforma"))
                            {
                                trayectoriaCorrecta = true;
                                trayectoriaConTargetFinal = true;
                            }
                            else
                                break;
                        }
                        else
                            break;

                    }
                }
                else
                {
                    // The first segment runs from the start point itself, and hits on objects
                    // whose id is "Player1", "Player2" or "Player3" are ignored there so the
                    // thrower never blocks its own shot.
                    Vector3 pos1 = ((GameObject)tVisor[0]).transform.position;
                    Vector3 pos2 = posInic;

                    if (Physics.Raycast(pos2, pos1 - pos2, out hitAux, Vector3.Magnitude(pos1 - pos2)))
                    {
                        if (hitAux.collider.gameObject.GetComponent<Identidad>() != null)
                        {
                            if (!hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Player1") &&
                                !hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Player2") &&
                                !hitAux.collider.gameObject.GetComponent<Identidad>().getId().Equals("Player3"))
                            {
                                trayectoriaCorrecta = false;
                                trayectoriaConTargetFinal = false;
                                break;
                            }
                        }
                        else
                        {
                            trayectoriaCorrecta = false;
                            trayectoriaConTargetFinal = false;
                            break;
                        }
                    }
                }

                // When the pool runs out before the arc reaches the target, the trace stops at the
                // last visor.
                if (i < tVisor.Count - 1)
                {
                    i++;
                }
                else
                    salir = true;
            }

            // With i placed points, one glow step every 1/i seconds takes about one second to
            // cover the arc; for example, 50 points gives 0.02 s per step.
            velocidadEfecto = 1 / (i * 1.0f);
            // The glow wraps back to the start after it passes the last placed point.
            if (iEfecto > i)
            {
                iEfecto = 0;
            }

            // These range checks read StatePlayer from the object given to setPlayer, so setPlayer
            // must be called before tracing a Salto, Queso or BombaGas shot.
            if (trayectoriaCorrecta)
            {
                if (tipoTiro == tipoTiroParabolico.Salto)
                {
                    // A jump fails when the straight-line distance is above either jump limit, or
                    // when the target is higher than the start by more than the maximum jump
                    // height.
                    if ((Vector3.Distance(posInic, posFinal) > player.GetComponent<StatePlayer>().getDistanciaSalto() || Vector3.Distance(posInic, posFinal) > player.GetComponent<StatePlayer>().getDistanciaMaximaSalto()) || (posFinal.y > posInic.y && (posFinal.y - posInic.y) > player.GetComponent<StatePlayer>().getAlturaMaximaSalto()))
                    {
                        trayectoriaCorrecta = false;
                    }
                }
                else if (tipoTiro == tipoTiroParabolico.Queso)
                {
                    if (Vector3.Distance(posInic, posFinal) > player.GetComponent<StatePlayer>().getDistanciaMaximaLanzarQueso())
                    {
                        trayectoriaCorrecta = false;
                    }
                }
                else if (tipoTiro == tipoTiroParabolico.BombaGas)
                {
                    if (Vector3.Distance(posInic, posFinal) > player.GetComponent<StatePlayer>().getDistanciaMaximaLanzarBomba())
                    {
                        trayectoriaCorrecta = false;
                    }
                }
            }

            // This limit applies to every type and uses the horizontal distance, not the
            // straight-line one.
            if (distancia > distanciaMaxima)
            {
                trayectoriaCorrecta = false;
            }

            // The glow centre gets green 150, and up to i/4 − 1 points on each side get greens
            // from 145 upward in steps of 8. For example, with i = 40 the nine neighbours on each
            // side get 145, 153 and so on up to 209.
            if (trayectoriaCorrecta)
            {
                ((GameObject)tVisor[iEfecto]).GetComponent<MeshRenderer>().material.color = new Color32(0, 150, 0, 1);
                byte c1 = 140;
                byte c2 = 5;
                for (int nc = (int)(i * 0.25f), ic = 1; ic < nc; ic++)
                {
                    Color color = new Color32(0, (byte)(c1 + c2), 0, 1);
                    ((GameObject)tVisor[iEfecto + ic]).GetComponent<MeshRenderer>().material.color = color;
                    // Points behind the centre are coloured only when they exist, so the first
                    // points have no trailing side.
                    if (iEfecto > ic - 1)
                    {
                        ((GameObject)tVisor[iEfecto - ic]).GetComponent<MeshRenderer>().material.color = color;
                    }
                    c2 += 8;
                }
            }

            if (!trayectoriaCorrecta)
            {
                // i is reused here to paint every pooled visor red, including ones this trace left
                // inactive.
                i = 0;
                for (; i < tVisor.Count; i++)
                {
                    ((GameObject)tVisor[i]).GetComponent<MeshRenderer>().material.color = Color.red;
                }

                if (trayectoriaConTargetFinal)
                {
                    targetVisorGreenObj.SetActive(false);
                    targetVisorRedObj.SetActive(true);
                    targetVisorRedObj.transform.position = posFinal;

                    RaycastHit hitAux;
                    // The ray goes down from one unit above the target so the marker lies on the
                    // surface normal there, and stays upright if nothing is hit.
                    if (Physics.Raycast(targetVisorRedObj.transform.position + Vector3.up, Vector3.up * -1, out hitAux, Mathf.Infinity, ~LayerMask.NameToLayer("Floor")))
                    {
                        targetVisorRedObj.transform.up = hitAux.normal;
                    }
                    else
                    {
                        targetVisorRedObj.transform.up = Vector3.up;
                    }

                    // The clip starts only when it is not already playing, so calling this every
                    // frame doesn't keep restarting it.
                    if (!targetVisorRedObj.animation.IsPlaying("Play"))
                    {
                        targetVisorRedObj.animation.Play("Play");
                    }
                }
                else
                {
                    targetVisorGreenObj.SetActive(false);
                    targetVisorRedObj.SetActive(false);
                }
            }
            else
            {
                // Levitacion shows no green marker on a valid shot; every other type shows it at
                // the target.
                if (tipoTiro != tipoTiroParabolico.Levitacion)
                {
                    targetVisorRedObj.SetActive(false);
                    targetVisorGreenObj.SetActive(true);
                    targetVisorGreenObj.transform.position = posFinal;

                    RaycastHit hitAux;
                    if (Physics.Raycast(targetVisorGreenObj.transform.position + Vector3.up, Vector3.up * -1, out hitAux, Mathf.Infinity, ~LayerMask.NameToLayer("Floor")))
                    {
                        targetVisorGreenObj.transform.up = hitAux.normal;
                    }
                    else
                    {
                        targetVisorGreenObj.transform.up = Vector3.up;
                    }

                    if (!targetVisorGreenObj.animation.IsPlaying("Play"))
                    {
                        targetVisorGreenObj.animation.Play("Play");
                    }
                }
            }
        }

        /**
	* Muestra la trayectoria parabólica en la escena
	* @param  pos1 Posición inicial.
	* @param  pos2 Posición del target.
	* @param  dentro Indica si el target está dentro del NavMesh.
	*/
        public void setMostrarTrayectoria(Vector3 pos1, Vector3 pos2, bool dentro)
        {
            posInic = pos1;
            posFinal = pos2;
            enNavMesh = dentro;
            // The reset has to come first because the trace moves each visor by an offset from the
            // start point, and any visor it doesn't reach has to stay hidden.
            reiniciarTrayectoria();     //Reinicio los visores a la posicion de inicio
            mostrarTrayectoria();       //Muestro los visores situandolos conforme a la parabola
        }

        /// <summary>
        /// Uses the same formula as the trace but needs no instance; it returns NaN in the same
        /// impossible cases.
        /// </summary>
        public static float calcularVelocidadInicial(Vector3 pos1, Vector3 pos2, float angRad)
        {
            float alturaInicial = pos1.y - pos2.y;
            float distancia = Vector3.Distance(new Vector2(pos1.x, pos1.z), new Vector2(pos2.x, pos2.z));
            float c = Mathf.Sqrt(((alturaInicial + (distancia * Mathf.Tan(angRad))) / 4.9f));
            float Vo = distancia / (Mathf.Cos(angRad) * c);
            return Vo;
        }

        public void ocultarTrayectoria()
        {
            // Hides the visors but leaves the target markers in whatever state the last trace left
            // them.
            reiniciarTrayectoria();     //Oculto los visores y los dejo en el principio
        }

        //Establece la variable angulo, de la elevación de la trayectoria
        public void setAnguloTiro(float ang)
        {
            // The elevation is clamped to 10–80 degrees before the radians are stored for the next
            // trace.
            if (ang > 80) ang = 80;	//Limite de 80 grados
            if (ang < 10) ang = 10;	//Limite de 10 grados
            angulo = ang;
            anguloRad = angulo * Mathf.Deg2Rad;	//Cálculo del angulo en radianes
        }

        public void setTipoTiroParabolico(tipoTiroParabolico t)
        {
            tipoTiro = t;
            if (tipoTiro == tipoTiroParabolico.Salto)
            {
                distanciaMaxima = 1000;
            }
            if (tipoTiro == tipoTiroParabolico.Queso)
            {
                distanciaMaxima = 1000;
            }
            if (tipoTiro == tipoTiroParabolico.BombaGas)
            {
                distanciaMaxima = 1000;
            }
            if (tipoTiro == tipoTiroParabolico.Piedra)
            {
                distanciaMaxima = 1000;
            }
        }

        public tipoTiroParabolico getTipoTiroParabolico()
        {
            return tipoTiro;
        }

        /*Getters*/

        //Devuelve el Angulo de tiro _angulo
        public float getAnguloTiro()
        {
            return angulo;
        }

        //Devuelve el vector _posInic
        public Vector3 posIni()
        {
            return posInic;
        }

        //Devuelve el vector _posFinal
        public Vector3 posEnd()
        {
            return posFinal;
        }

        //Devuelve la velocidad inicial _Vo
        public float velocidadInicial()
        {
            return Vo;
        }

        //Devuelve el angulo inicial del tiro
        public float anguloInicial()
        {
            return anguloRad;
        }

        /// <summary>
        /// Reflects the latest trace, including the range and distance checks.
        /// </summary>
        public bool esTrayectoriaCorrecta()
        {
            return trayectoriaCorrecta;
        }

        public void setPlayer(GameObject p)
        {
            player = p;
        }
    }
}
