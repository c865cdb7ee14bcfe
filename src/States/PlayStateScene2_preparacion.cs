/*
 * Plays the preparation sequence of the second level. The three characters walk their own waypoint
 * paths while a separate travelling object tours a chain of ControlTravelling points and camera 4
 * follows it. StateUpdate moves the characters each frame, and ShowIt moves the travelling object
 * and adjusts camera 4. The two halves meet through ejecutarJuego, which ShowIt sets when the tour
 * ends or Escape is held. StateUpdate then restores navigation, mouse control and camera speeds
 * and switches to PlayStateScene2_1, using the trajectory arrays that PlayStateScene2_inicio
 * filled.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Otros;

namespace Assets.Code.States {
    public class PlayStateScene2_preparacion : IStateBase {
        private StateManager manager;

        private float velocidad1;
        private float velocidad2;
        private float velocidad3;
        private Vector3 destPos1;
        private Vector3 destPos2;
        private Vector3 destPos3;
        /// <summary>
        /// Current waypoint index for each player; starting at 1 skips index 0, which is the path
        /// object's own Transform.
        /// </summary>
        private byte i1;
        private byte i2;
        private byte i3;
        /// <summary>
        /// The travelling point that the travelling object is heading for, always
        /// tTravellingPos[pos] while the tour runs.
        /// </summary>
        private Transform destTravelling;
        private int pos;
        /// <summary>
        /// Seconds spent waiting at the current travelling point, compared with its tiempoEspera;
        /// it starts at 0 and is reset each time the object moves on.
        /// </summary>
        private float controlParada;
        private ControlTravelling[] tTravellingPos;
        /// <summary>
        /// finalTravelling stops ShowIt from moving the travelling object; ejecutarJuego is the
        /// signal StateUpdate checks before leaving the state.
        /// </summary>
        private bool finalTravelling;
        private bool ejecutarJuego;
        private bool player1Preparado;
        private bool player2Preparado;
        private bool player3Preparado;

        public PlayStateScene2_preparacion(StateManager managerRef) {
            manager = managerRef;
            // Camera 4 takes camera 1's exact position and rotation before the switch below makes
            // it the active camera.
            manager.gameDataRef.controlDeCamaras.gameCameras[4].transform.position = manager.gameDataRef.controlDeCamaras.gameCameras[1].transform.position;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].transform.rotation = manager.gameDataRef.controlDeCamaras.gameCameras[1].transform.rotation;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().getTargetAngle());
            manager.gameDataRef.playerTravelling.transform.position = manager.gameDataRef.player1.transform.position;
            manager.gameDataRef.controlDeCamaras.switchCamera(4);

            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.up;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(10.0f);
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowZooming = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowRotation = false;
            // Zoom and rotation speeds are lowered to 0.001 and 0.5 for the tour; StateUpdate sets
            // them to 2.0 and 3.0 before leaving.
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().zoomSpeed = 0.001f;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().rotationSpeed = 0.5f;
            manager.GetComponent<GameDataLevel2>().flecha1.SetActive(false);
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            ElementosGUI.inicializarGUI(managerRef);
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setProyectorPlayerSeleccinado(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setProyectorPlayerSeleccinado(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setProyectorPlayerSeleccinado(false);
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.setEstadoLevel2(0);
            velocidad1 = 7.0f;
            velocidad2 = 5.8f;
            velocidad3 = 5.0f;
            i1 = 1;
            i2 = 1;
            i3 = 1;
            // Each trajectory needs at least two entries, or index 1 is out of range.
            destPos1 = manager.gameDataRef.trayectoriaPlayer1Level2Preparacion[i1].position;
            destPos2 = manager.gameDataRef.trayectoriaPlayer2Level2Preparacion[i2].position;
            destPos3 = manager.gameDataRef.trayectoriaPlayer3Level2Preparacion[i3].position;
            player1Preparado = false;
            player2Preparado = false;
            player3Preparado = false;
            ejecutarJuego = false;
            // The agents stay off while the characters are moved directly through their
            // Transforms; StateUpdate turns them back on when play starts.
            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
            manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
            // Point 0 is only the starting position and point 1 the first target, so
            // TravellingPreparacion needs at least two ControlTravelling components, taken in
            // GetComponentsInChildren order.
            tTravellingPos = GameObject.Find("TravellingPreparacion").GetComponentsInChildren<ControlTravelling>();
            pos = 0;
            manager.gameDataRef.playerTravelling.transform.position = tTravellingPos[pos].gameObject.transform.position;
            pos = 1;
            destTravelling = tTravellingPos[pos].gameObject.transform;
            // The object is turned toward its target only here and when a new target is chosen;
            // ShowIt then just translates it forward, so it moves in a straight line to each
            // point.
            manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position - manager.gameDataRef.playerTravelling.transform.position;
            finalTravelling = false;
        }

        public void StateUpdate() {
            // Each player walks toward its current waypoint until it is within 0.4 units, facing
            // it and moving forward at 5 units per second (4.5 and 3.5 for players 2 and 3). On
            // arrival the index advances, and at the last waypoint the player turns to that
            // waypoint's forward direction. Example: with three entries, i1 goes from 1 to 2 and
            // stays at 2. The Run clip is set only when it is not already running.
            if (Vector3.Distance(manager.gameDataRef.player1.transform.position, destPos1) > 0.4f) {
                if (!manager.gameDataRef.player1.GetComponent<AnimationController>().animacionEjecutandose("Run")) {
                    manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Run");
                }
                manager.gameDataRef.player1.transform.forward = destPos1 - manager.gameDataRef.player1.transform.position;
                manager.gameDataRef.player1.transform.Translate(Vector3.forward * Time.deltaTime * 5.0f);
            } else if (i1 < manager.gameDataRef.trayectoriaPlayer1Level2Preparacion.Length - 1) {
                i1++;
                destPos1 = manager.gameDataRef.trayectoriaPlayer1Level2Preparacion[i1].position;
            } else {
                // Slerp clamps its t to 1, so Time.deltaTime * 100 snaps to the target rotation
                // whenever a frame takes longer than 0.01 seconds; at 60 frames per second t is
                // about 1.6.
                manager.gameDataRef.player1.transform.rotation = Quaternion.Slerp(manager.gameDataRef.player1.transform.rotation, Quaternion.LookRotation(manager.gameDataRef.trayectoriaPlayer1Level2Preparacion[i1].transform.forward), Time.deltaTime * 100.0f);
                if (!manager.gameDataRef.player1.GetComponent<AnimationController>().animacionEjecutandose("Idle")) {
                    manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
                }
                player1Preparado = true;
            }

            if (Vector3.Distance(manager.gameDataRef.player2.transform.position, destPos2) > 0.4f) {
                if (!manager.gameDataRef.player2.GetComponent<AnimationController>().animacionEjecutandose("Run")) {
                    manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Run");
                }
                manager.gameDataRef.player2.transform.forward = destPos2 - manager.gameDataRef.player2.transform.position;
                manager.gameDataRef.player2.transform.Translate(Vector3.forward * Time.deltaTime * 4.5f);
            } else {
                if (i2 < manager.gameDataRef.trayectoriaPlayer2Level2Preparacion.Length - 1) {
                    i2++;
                    destPos2 = manager.gameDataRef.trayectoriaPlayer2Level2Preparacion[i2].position;
                } else {
                    manager.gameDataRef.player2.transform.rotation = Quaternion.Slerp(manager.gameDataRef.player2.transform.rotation, Quaternion.LookRotation(manager.gameDataRef.trayectoriaPlayer2Level2Preparacion[i2].transform.forward), Time.deltaTime * 100.0f);
                }
                if (!manager.gameDataRef.player2.GetComponent<AnimationController>().animacionEjecutandose("Idle")) {
                    manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Idle");
                }
                player2Preparado = true;
            }


            if (Vector3.Distance(manager.gameDataRef.player3.transform.position, destPos3) > 0.4f) {
                if (!manager.gameDataRef.player3.GetComponent<AnimationController>().animacionEjecutandose("Run")) {
                    manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Run");
                }
                manager.gameDataRef.player3.transform.forward = destPos3 - manager.gameDataRef.player3.transform.position;
                manager.gameDataRef.player3.transform.Translate(Vector3.forward * Time.deltaTime * 3.5f);
            } else {
                if (i3 < manager.gameDataRef.trayectoriaPlayer3Level2Preparacion.Length - 1) {
                    i3++;
                    destPos3 = manager.gameDataRef.trayectoriaPlayer3Level2Preparacion[i3].position;
                } else {
                    manager.gameDataRef.player3.transform.rotation = Quaternion.Slerp(manager.gameDataRef.player3.transform.rotation,Quaternion.LookRotation(manager.gameDataRef.trayectoriaPlayer3Level2Preparacion[i3].transform.forward), Time.deltaTime * 100.0f);
                }
                if (!manager.gameDataRef.player3.GetComponent<AnimationController>().animacionEjecutandose("Idle")) {
                    manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Idle");
                }
                player3Preparado = true;
            }
            // The characters stop wherever they are when the state ends, so skipping with Escape
            // leaves them partway along their paths when their NavMeshAgents come back on.
            if (ejecutarJuego) {
                manager.GetComponent<Mouse.ControlMouse>().enabled = true;
                manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().zoomSpeed = 2.0f;
                manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().rotationSpeed = 3.0f;
                manager.SwitchState(new PlayStateScene2_1(manager));
            }
        }

        public void ShowIt() {
            // The tour advances in ShowIt using Time.deltaTime. Within 1.5 units of the target,
            // the object waits tiempoEspera seconds and applies that point's stopped angle and
            // distance to camera 4. Farther away, it moves forward using the angle, distance and
            // speed set for movement.
            if (!finalTravelling) {
                if (Vector3.Distance(destTravelling.position, manager.gameDataRef.playerTravelling.transform.position) < 1.5f) {
                    // When the wait ends, controlParada resets and pos advances; passing the last
                    // point ends the tour. Example: with 4 points, pos goes 1, 2, 3, and then 4
                    // equals Length, which sets ejecutarJuego and finalTravelling.
                    if (controlParada > tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().tiempoEspera) {
                        controlParada = 0.0f;
                        pos++;
                        if (pos < tTravellingPos.Length) {
                            destTravelling = tTravellingPos[pos].gameObject.transform;
                            manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position - manager.gameDataRef.playerTravelling.transform.position;
                        } else {
                            ejecutarJuego = true;
                            finalTravelling = true;
                        }
                    } else {
                        controlParada += Time.deltaTime;
                        // In every ControlTravelling setting, a value of 1000 means the camera
                        // keeps its current value; for speed it means the default of 3 units per
                        // second.
                        if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionParado != 1000.0f) {
                            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionParado);
                        }
                        if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaParado != 1000.0f) {
                            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaParado);
                        }
                    }
                } else {
                    // The settings used while moving come from the point being approached,
                    // tTravellingPos[pos], not from the point just left.
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionMovimento != 1000.0f) {
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionMovimento);
                    }
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaMovimiento != 1000.0f) {
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaMovimiento);
                    }
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().velocidadMovimiento == 1000.0f) {
                        manager.gameDataRef.playerTravelling.transform.Translate(Vector3.forward * Time.deltaTime * 3.0f);
                    } else {
                        manager.gameDataRef.playerTravelling.transform.Translate(Vector3.forward * Time.deltaTime * tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().velocidadMovimiento);
                    }
                }
            }

            // The skip label is drawn on every call as a 280 by 50 box centred horizontally, 60
            // pixels above the bottom; on a 1920-wide screen it spans x 820 to 1100.
            GUI.DrawTexture(new Rect(Screen.width * 0.5f - 140.0f, Screen.height - 60, 280.0f, 50.0f), manager.gameDataRef.labelSkipTravelling, ScaleMode.StretchToFill);
            // Holding Escape sets ejecutarJuego, and the next StateUpdate acts on it even if the
            // tour is still running.
            if (Input.GetKey(KeyCode.Escape)) {
                ejecutarJuego = true;
            }
        }
    }
}
