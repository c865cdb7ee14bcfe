/*
 * Plays the level 1 ending as a state driven by a StateManager. The constructor sets camera 4 and
 * a pivot object called playerTravelling, then sends the three characters walking on their
 * NavMeshAgents to fixed exit points. StateUpdate advances the scene each frame in one of two
 * modes chosen by flags: a flight that moves the pivot through the tTravellingFinalLevel1
 * waypoints, or a slow camera sway that waits for the characters to arrive; the constructor starts
 * the sway. Either mode, or holding Escape, raises ejecutarJuego. ShowIt reads that flag, restores
 * the characters through finalizarPartida and switches to WonStateScene1.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Camaras;
using Assets.Code.Mouse;
using UnityEngine.SceneManagement;
using Assets.Code.Otros;
using Assets.Code.Characters;
using UnityEngine.UI;
using Assets.Code.Sonido;

namespace Assets.Code.States
{
    /// <summary>
    /// All progress lives in private fields set by the constructor, so replaying the scene needs a
    /// new instance.
    /// </summary>
    public class TravellingFinalLevel1: IStateBase
    {
        /// <summary>
        /// Gives access to gameDataRef and to the GameData, GameData2 and ControlMouse components
        /// on the manager's object, and performs the final SwitchState.
        /// </summary>
        StateManager manager;
        /// <summary>
        /// ejecutarTravelling selects the waypoint mode, ejecutarTravelling2 the sway mode, and
        /// ejecutarJuego tells ShowIt to end the state.
        /// </summary>
        bool ejecutarTravelling, ejecutarTravelling2, ejecutarJuego;
        /// <summary>
        /// Waypoint being approached; it is assigned only inside the waypoint branch when pos
        /// advances.
        /// </summary>
        Transform destTravelling;
        /// <summary>
        /// Index of the current waypoint in tTravellingPos; reaching the array length ends the
        /// waypoint mode.
        /// </summary>
        int pos;
        /// <summary>
        /// controlParada counts seconds spent within reach of the current waypoint;
        /// duracionTravelling counts seconds since all three characters arrived.
        /// </summary>
        float controlParada, anguloSig, duracionTravelling;
        ControlTravelling[] tTravellingPos;

        /// <summary>
        /// Exit points read by name in the constructor, so the scene must contain all three named
        /// objects or the constructor throws on the missing one.
        /// </summary>
        Vector3 posFinalPlayer1, posFinalPlayer2, posFinalPlayer3;
        /// <summary>
        /// Each arrival flag is set once and never cleared; finalTravelling latches once all three
        /// are set.
        /// </summary>
        bool player1HaLlegado, player2HaLlegado, player3HaLlegado, finalTravelling;
        /// <summary>
        /// Sway state: direction of +1 or -1, seconds in the current swing, swing length, and
        /// degrees per second.
        /// </summary>
        float sentidoGiro, controlTiempo, limiteTiempo, velocidadGiro;

        public TravellingFinalLevel1(StateManager managerRef)
        {

            manager = managerRef;
            ejecutarJuego = false;
            finalTravelling = false;
            controlParada = 0;
            duracionTravelling = 0;

            // Puts the pivot on the first waypoint, which is also where the sway mode turns it in
            // place.
            manager.gameDataRef.playerTravelling.transform.position = manager.GetComponent<GameData>().tTravellingFinalLevel1[0].transform.position;

            // Camera 4 gets a fixed framing: zoom and manual rotation off, distance 7, and slow
            // automatic turning toward the player.
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setAngle(180);
            manager.gameDataRef.controlDeCamaras.switchCamera(4);
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.zero;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowZooming = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowRotation = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().rotationSpeed = 0.1f;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setAngle(180);
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(7);
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().autoRotateToPlayer = true;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().autoRotationSpeed = 0.1f;
            anguloSig = manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().getAngle();

            tTravellingPos = manager.GetComponent<GameData>().tTravellingFinalLevel1;

            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

            ElementosGUI.inicializarGUI(managerRef);

            manager.gameDataRef.playerSeleccionado = 0;
            posFinalPlayer1 = GameObject.Find("DestinoFinalPortalPlayer1").transform.position;
            posFinalPlayer2 = GameObject.Find("DestinoFinalPortalPlayer2").transform.position;
            posFinalPlayer3 = GameObject.Find("DestinoFinalPortalPlayer3").transform.position;

            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);

            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setAccionMoverEnGrupo(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setAccionMoverEnGrupo(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverEnGrupo(false);

            // A stopping distance of 0 lets the agent reach its exit point; with a larger one it
            // could halt farther than the 0.1 arrival test in StateUpdate and never be counted as
            // arrived. The three speeds differ, so on paths of similar length the arrivals are
            // staggered.
            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().stoppingDistance = 0;
            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().destination = posFinalPlayer1;
            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().speed = 2.8f;

            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().stoppingDistance = 0;
            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().destination = posFinalPlayer2;
            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().speed = 2.1f;

            manager.gameDataRef.player3.GetComponent<NavMeshAgent>().stoppingDistance = 0;
            manager.gameDataRef.player3.GetComponent<NavMeshAgent>().destination = posFinalPlayer3;
            manager.gameDataRef.player3.GetComponent<NavMeshAgent>().speed = 1.9f;
            // Because limiteTiempo starts at 0, the first sway update flips the direction at once,
            // from +1 to -1, and only then sets the 50-second swing.
            sentidoGiro = 1f;
            controlTiempo = 0;
            limiteTiempo = 0f;
            velocidadGiro = 5;

            // The sway mode runs first; the waypoint branch runs only while ejecutarTravelling is
            // true.
            ejecutarTravelling = false;
            ejecutarTravelling2 = true;
        }
        /// <summary>
        /// Runs one frame of whichever mode is active, then checks Escape last so a skip overrides
        /// both modes in the same frame.
        /// </summary>
        public void StateUpdate()
        {
            if (ejecutarTravelling)
            {
                // Counts the waypoint as reached within 1.5 units. At the 30 units per second
                // fallback and 60 frames per second, the pivot moves 0.5 per frame and cannot step
                // past that window.
                if (Vector3.Distance(destTravelling.position, manager.gameDataRef.playerTravelling.transform.position) < 1.5f)
                {
                    // The wait must exceed tiempoEspera. With a wait of 0, the first frame in
                    // reach only adds deltaTime (0 > 0 is false), and the next frame advances.
                    if (controlParada > tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().tiempoEspera)
                    {
                        controlParada = 0;
                        pos++;
                        if (pos < tTravellingPos.Length)
                        {
                            destTravelling = tTravellingPos[pos].gameObject.transform;
                            // Facing the next waypoint is what makes the forward Translate below
                            // head toward it.
                            manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position - manager.gameDataRef.playerTravelling.transform.position;
                        }
                        else
                        {
                            // The last waypoint has been passed, so the scene ends.
                            ejecutarTravelling = false;
                            ejecutarJuego = true;
                        }
                    }
                    else
                    {
                        controlParada += Time.deltaTime;
                        // A value of 1000 in any ControlTravelling field makes this code skip that
                        // setting and leave the camera as it is.
                        if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionParado != 1000)
                        {
                            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionParado);
                        }
                        if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaParado != 1000)
                        {
                            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaParado);
                        }

                    }
                }
                else
                {
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionMovimento != 1000)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionMovimento);
                    }
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaMovimiento != 1000)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaMovimiento);
                    }

                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().velocidadMovimiento != 1000)
                    {
                        // Translate uses local space by default, so the pivot moves along the
                        // facing set when the waypoint was chosen.
                        manager.gameDataRef.playerTravelling.transform.Translate(Vector3.forward * Time.deltaTime * tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().velocidadMovimiento);
                    }
                    else
                    {
                        // Speed used when the waypoint leaves velocidadMovimiento at 1000.
                        manager.gameDataRef.playerTravelling.transform.Translate(Vector3.forward * Time.deltaTime * 30f);
                    }
                }
            }
            else if (ejecutarTravelling2)
            {
                //Rotamos la cámara de un lado a otro
                controlTiempo += Time.deltaTime;
                if (controlTiempo > limiteTiempo)
                {
                    controlTiempo = 0;
                    sentidoGiro *= -1;
                    // After the first flip, each swing lasts 50 seconds. At 5 degrees per second
                    // that is a 250-degree turn before the direction reverses.
                    limiteTiempo = 50;
                    velocidadGiro = 5f;
                }
                // Turns the pivot about the world Y axis, scaled by frame time so the rate does
                // not depend on frame rate.
                manager.gameDataRef.playerTravelling.transform.Rotate(Vector3.up * Time.deltaTime * velocidadGiro * sentidoGiro);

                //Cuando los personajes lleguen a la plataforma de salida ejecutamos la animación
                //del portal y desactivamos los objetos
                if (Vector3.Distance(manager.gameDataRef.player1.transform.position, posFinalPlayer1) < 0.1f)
                {
                    // The flag makes the arrival actions run once, because the distance test keeps
                    // passing on every later frame.
                    if (!player1HaLlegado)
                    {
                        manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
                        player1HaLlegado = true;
                        // The character is hidden before the effect spawns, but its transform can
                        // still be read, so the effect appears where it vanished.
                        manager.gameDataRef.player1.SetActive(false);
                        GameObject clon = Object.Instantiate(manager.GetComponent<GameData2>().efectoFinalPortal, manager.gameDataRef.player1.transform.position, Quaternion.identity) as GameObject;
                        clon.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 100);
                        clon.GetComponent<ControlSonido>().ejecutarAudio(0);
                        // The effect and its sound are removed 3 seconds after spawning.
                        Object.Destroy(clon, 3);
                    }
                }
                else
                {
                    // Walk is set only when it is not already playing, so the clip is not
                    // restarted every frame while the character walks.
                    if (!manager.gameDataRef.player1.GetComponent<AnimationController>().animacionEjecutandose("Walk"))
                    {
                        manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Walk");
                    }

                }
                // Same arrival handling for the second character and its own exit point.
                if (Vector3.Distance(manager.gameDataRef.player2.transform.position, posFinalPlayer2) < 0.1f)
                {
                    if (!player2HaLlegado)
                    {
                        manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Idle");
                        player2HaLlegado = true;
                        manager.gameDataRef.player2.SetActive(false);
                        GameObject clon = Object.Instantiate(manager.GetComponent<GameData2>().efectoFinalPortal, manager.gameDataRef.player2.transform.position, Quaternion.identity) as GameObject;
                        clon.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 100);
                        clon.GetComponent<ControlSonido>().ejecutarAudio(0);
                        Object.Destroy(clon, 3);
                    }
                }
                else
                {
                    if (!manager.gameDataRef.player2.GetComponent<AnimationController>().animacionEjecutandose("Walk"))
                    {
                        manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Walk");
                    }

                }
                // Same arrival handling for the third character.
                if (Vector3.Distance(manager.gameDataRef.player3.transform.position, posFinalPlayer3) < 0.1f)
                {
                    if (!player3HaLlegado)
                    {
                        manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
                        manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Idle");
                        player3HaLlegado = true;
                        manager.gameDataRef.player3.SetActive(false);
                        GameObject clon = Object.Instantiate(manager.GetComponent<GameData2>().efectoFinalPortal, manager.gameDataRef.player3.transform.position, Quaternion.identity) as GameObject;
                        clon.GetComponent<ControlSonido>().configuracionSonido(1f, 20f, 100);
                        clon.GetComponent<ControlSonido>().ejecutarAudio(0);
                        Object.Destroy(clon, 3);
                    }
                }
                else
                {
                    if (!manager.gameDataRef.player3.GetComponent<AnimationController>().animacionEjecutandose("Walk"))
                    {
                        manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Walk");
                    }

                }

                //Si todos los personajes han desaparecido salimos del travelling
                if (player1HaLlegado && player2HaLlegado && player3HaLlegado)
                {
                    // Latches the end; once set, it stays set even though the arrival flags are no
                    // longer rechecked.
                    finalTravelling = true;
                }
                if (finalTravelling)
                {
                    duracionTravelling += Time.deltaTime;
                    // The 3-second wait equals the lifetime of each portal effect, so the last
                    // effect plays out before the scene ends.
                    if (duracionTravelling > 3)
                    {
                        // Turns off automatic turning so camera 4 no longer swings after the
                        // scene.
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().autoRotateToPlayer = false;
                        ejecutarTravelling2 = false;
                        ejecutarJuego = true;
                    }
                }
            }
            //Cualquire momento que se presion Esc en el teclado saltamos el travelling
            if (Input.GetKey(KeyCode.Escape))
            {
                // GetKey is true on every frame the key is held, and clearing both mode flags
                // stops either mode at once.
                ejecutarTravelling = false;
                ejecutarTravelling2 = false;
                ejecutarJuego = true;
            }
        }
        /// <summary>
        /// Draws the skip label every call and also performs the state change, so the transition
        /// happens here rather than in StateUpdate.
        /// </summary>
        public void ShowIt()
        {
            // Centers a 280 by 50 box horizontally, 60 pixels above the bottom. For example, at a
            // width of 1280 the box starts at x = 640 - 140 = 500.
            GUI.DrawTexture(new Rect(Screen.width * 0.5f - 140, Screen.height - 60f, 280, 50), manager.gameDataRef.labelSkipTravelling, ScaleMode.StretchToFill);

            if (ejecutarJuego)
            {
                //Finalizamos la partida y salimos a la pantalla de ganaste
                finalizarPartida();
                // finalizarPartida runs before the switch, so WonStateScene1 starts with the
                // characters visible and mouse control back on.
                manager.SwitchState(new WonStateScene1(manager));
            }
        }
        /// <summary>
        /// Undoes what the scene did to the characters so the next state finds them usable.
        /// </summary>
        void finalizarPartida()
        {
            // Agents are disabled so they stop steering the characters toward their exit points.
            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
            manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
            // Reactivates all three characters, including those hidden on arrival and those still
            // walking when the scene was skipped.
            manager.gameDataRef.player1.SetActive(true);
            manager.gameDataRef.player2.SetActive(true);
            manager.gameDataRef.player3.SetActive(true);
            // Turns the ControlMouse component on the manager's object back on.
            manager.GetComponent<ControlMouse>().enabled = true;

        }
    }
}
