/*
 * Plays a scripted camera "travelling" in the tutorial scene, then hands control to the next game
 * state. The constructor points camera 4 at an object that moves between waypoints. It picks the
 * waypoint table by tipoTravelling and aims that object at the first waypoint. StateUpdate moves
 * the object point by point and applies each point's camera angle and distance. When the route
 * ends, or escape is pressed, ejecutarJuego is set; ShowIt then performs the exit for that
 * tipoTravelling. For type 0 that exit is split: ShowIt raises volverMenuAterior and the next
 * StateUpdate calls Restart5.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Interfaces;
using Assets.Code.Characters;
using Assets.Code.Camaras;
using Assets.Code.Otros;
using Assets.Code.Tutorial;

namespace Assets.Code.States
{
    /// <summary>
    /// State object driven by StateManager, which calls StateUpdate for logic and ShowIt for
    /// immediate-mode GUI drawing.
    /// </summary>
    public class TravellingStateSceneTutorial : IStateBase
    {
        private StateManager manager;

        /// <summary>
        /// True while the travelling object is still following waypoints; cleared at the end of the
        /// route or on escape.
        /// </summary>
        private bool ejecutarTravelling; 
        /// <summary>
        /// Set when the travelling is over; ShowIt reads it to choose the exit action for the
        /// current travelling type.
        /// </summary>
        private bool ejecutarJuego; 
        /// <summary>
        /// Guards the exit actions so each state switch or restart happens only once, even though
        /// ShowIt and StateUpdate keep being called.
        /// </summary>
        private bool accionFinalRealizada; 
        /// <summary>
        /// Raised by ShowIt for travelling type 0 and consumed by StateUpdate, which performs the
        /// restart.
        /// </summary>
        private bool volverMenuAterior; 

        /// <summary>
        /// Used only for type 3: marks that the extra final stop at player2's position has already
        /// been added, so the route ends the next time it runs past the table.
        /// </summary>
        private bool finalVykosHamelin;

        /// <summary>
        /// Only assigned for type 0, where StateUpdate compares each player against these end
        /// positions.
        /// </summary>
        private Vector3 posFinalPlayer1;
        private Vector3 posFinalPlayer2;
        private Vector3 posFinalPlayer3;        
 
        private Transform destTravelling; //aqui se guarda el destino del travelling
        private int pos; //pos es el numero de punto del tipo de travelling
        /// <summary>
        /// Seconds spent waiting at the current waypoint, accumulated from Time.deltaTime and reset
        /// to 0 when moving on.
        /// </summary>
        private float controlParada;

        /// <summary>
        /// Waypoints in visiting order; in each ControlTravelling, the value 1000 means "leave this
        /// setting unchanged".
        /// </summary>
        private ControlTravelling[] tTravellingPos;
        
        public TravellingStateSceneTutorial(StateManager managerRef)
        {
            manager = managerRef;

            ejecutarJuego = false;
            accionFinalRealizada = false;
            volverMenuAterior = false;

            controlParada = 0;

            //seleccion de camara
            manager.gameDataRef.controlDeCamaras.switchCamera(4);

            // Camera 4 is the travelling camera; zoom and manual rotation are turned off so only
            // the waypoint settings move it.
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.up;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowZooming = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().allowRotation = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().rotationSpeed = 1;

            // All three players have their base-selection model switched off during the
            // travelling.
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

            // tipoTravelling must be 0 to 3 so that tTravellingPos is assigned before it is
            // indexed below, and the chosen table needs at least one entry. Type 3 starts the
            // camera at distance 10 and the others at 20.
            if (manager.GetComponent<GameDataTutorial>().tipoTravelling == 0)
            {
                posFinalPlayer1 = GameObject.Find("SpawnFinalPlayer1").transform.position;
                posFinalPlayer2 = GameObject.Find("SpawnFinalPlayer2").transform.position;
                posFinalPlayer3 = GameObject.Find("SpawnFinalPlayer3").transform.position;

                manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(20f);
                tTravellingPos = manager.GetComponent<GameDataTutorial>().tablaTravellingTipo0;
            }
            else if (manager.GetComponent<GameDataTutorial>().tipoTravelling == 1)
            {
                manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(20f);
                tTravellingPos = manager.GetComponent<GameDataTutorial>().tablaTravellingTipo1;
            }
            else if (manager.GetComponent<GameDataTutorial>().tipoTravelling == 2)
            {
                manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(20f);
                tTravellingPos = manager.GetComponent<GameDataTutorial>().tablaTravellingTipo2;
            }
            else if (manager.GetComponent<GameDataTutorial>().tipoTravelling == 3)
            {
                manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(10f);
                tTravellingPos = manager.GetComponent<GameDataTutorial>().tablaTravellingTipo3;
                // Reset here so the extra final stop for type 3 is added only once per run of this
                // state.
                finalVykosHamelin = false;
            }

            //definir el aspecto del cursor del mouse
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

            //GUI para jugar
            ElementosGUI.inicializarGUI(managerRef);

            // Resets the player selection to index 0 when the travelling starts.
            manager.gameDataRef.playerSeleccionado = 0;

            //inicializacion de variables
            pos = 0;            
            // The travelling starts toward the first waypoint.
            destTravelling = tTravellingPos[pos].gameObject.transform;

            //cambio de target sin avanzar el portal
            manager.gameDataRef.playerTravelling.transform.forward 
                = destTravelling.position - manager.gameDataRef.playerTravelling.transform.position;

            // Set last, after the destination and facing are ready, so StateUpdate has a valid
            // target from its first frame.
            ejecutarTravelling = true;
        }

        /*---------------------------------------------------------------*/
        /*---------------------------------------------------------------*/
        public void StateUpdate()
        {     
            // Waypoint logic runs only while travelling; the portal check, escape key and restart
            // below run every frame regardless.
            if (ejecutarTravelling)
            {
                //el player ha llegado al destino
                if (Vector3.Distance(destTravelling.position, manager.gameDataRef.playerTravelling.transform.position) < 1.5f)
                {                              
                    // Counts as arrived within 1.5 units. The object then waits at the point until
                    // controlParada exceeds tiempoEspera. For example, with tiempoEspera 2 and
                    // frames of 0.02 s, it waits about 100 frames, and the stop settings are
                    // reapplied on each of them.
                    if (controlParada > tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().tiempoEspera)
                    {
                        //iniciar el contador para el proximo punto
                        controlParada = 0;

                        //incremento del indice y seleccion del destino
                        pos++;

                        // Continues while an index remains. For type 3, running past the end one
                        // time is also allowed, so that an extra stop can be added at player2's
                        // position.
                        if (pos < tTravellingPos.Length || (pos == tTravellingPos.Length && manager.GetComponent<GameDataTutorial>().tipoTravelling == 3 && !finalVykosHamelin))
                        {
                            if (pos == tTravellingPos.Length && manager.GetComponent<GameDataTutorial>().tipoTravelling == 3 && !finalVykosHamelin)
                            {
                                // Steps back to the last index and reuses that waypoint object,
                                // moving it to player2's current position. Its values are changed
                                // on the component itself.
                                pos--;
                                //reubicar el punto de travelling al final de la partida
                                tTravellingPos[pos].gameObject.transform.position = manager.gameDataRef.player2.gameObject.transform.position;

                                //la velocidad de rotacion de la camara aumenta y se mantiene hasta terminar la partida
                                tTravellingPos[pos].GetComponent<ControlTravelling>().tiempoEspera = 1.5f;

                                // Setting both angles to the 1000 sentinel makes the checks below
                                // skip setTargetAngle, so the camera keeps the angle it already
                                // has for this last stretch.
                                tTravellingPos[pos].GetComponent<ControlTravelling>().anguloRotacionParado = 1000;
                                tTravellingPos[pos].GetComponent<ControlTravelling>().anguloRotacionMovimento = 1000;

                                // The same transform, now moved to player2's position, becomes the
                                // new destination.
                                destTravelling = tTravellingPos[pos].transform;
                                
                                //hacer que el personaje mire hacia el proximo destino
                                manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position 
                                    - manager.gameDataRef.playerTravelling.transform.position;

                                // After this stop's wait, pos reaches the table length again. With
                                // the flag set, the else branch then ends the travelling.
                                finalVykosHamelin = true;
                            }
                            else
                            {
                                // The object is turned once toward the new point. Moving along
                                // local forward then follows a straight line to it.
                                destTravelling = tTravellingPos[pos].gameObject.transform;
                                //hacer que el personaje mire hacia el proximo destino
                                manager.gameDataRef.playerTravelling.transform.forward = destTravelling.position 
                                    - manager.gameDataRef.playerTravelling.transform.position;
                            }
                        }
                        else
                        {
                            // End of route. ShowIt will read ejecutarJuego on its next call and
                            // perform the exit.
                            ejecutarTravelling = false;
                            ejecutarJuego = true;
                        }
                    }
                    else
                    {                        
                        // While stopped, the wait timer advances and the stop angle and distance
                        // are applied unless they hold the 1000 sentinel.
                        controlParada += Time.deltaTime;

                        //realizar el cambio del angulo de rotacion de la camara en el punto de parada
                        if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionParado!=1000)
                        {
                            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionParado);
                        }

                        //realizar el cambio de la distancia de la camara en el punto de parada
                        if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaParado != 1000)
                        {
                            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaParado);
                        }

                    }

                }
                else //avanzar en el targeting --- en movimiento
                {
                    //realizar el cambio del angulo de rotacion de la camara en movimiento
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionMovimento != 1000)
                    {
                        // While moving, the current point's movement angle and distance are
                        // applied each frame unless they are 1000.
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setTargetAngle(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().anguloRotacionMovimento);
                    }

                    //realizar el cambio de la distancia de la camara en movimiento
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaMovimiento != 1000)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().distanciaMovimiento);
                    }                    
                   
                    //realizar el cambio de la velocidad del personaje
                    if (tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().velocidadMovimiento != 1000)
                    {
                        // Translate uses local space, so Vector3.forward moves along the facing
                        // set toward the destination. For example, at speed 30 and a 0.02 s frame,
                        // the object moves 0.6 units.
                        manager.gameDataRef.playerTravelling.transform.Translate(Vector3.forward * Time.deltaTime * tTravellingPos[pos].gameObject.GetComponent<ControlTravelling>().velocidadMovimiento);
                    }
                    else
                    {
                        // A speed of 1000 means "not set", and the default speed of 30 units per
                        // second is used.
                        manager.gameDataRef.playerTravelling.transform.Translate(Vector3.forward * Time.deltaTime * 30);
                    }
                }
            }

            //control del final de travelling en caso de portal

            if (manager != null && manager.GetComponent<GameDataTutorial>().tipoTravelling == 0)
            {
                //control del destino final
                if (Vector3.Distance(manager.gameDataRef.player1.transform.position, posFinalPlayer1) < 0.5f &&
                    Vector3.Distance(manager.gameDataRef.player2.transform.position, posFinalPlayer2) < 0.5f &&
                    Vector3.Distance(manager.gameDataRef.player3.transform.position, posFinalPlayer3) < 0.5f)                
                {
                    // Type 0 ends in the portal state once all three players are within 0.5 units
                    // of their SpawnFinal positions. This check runs even after the waypoint route
                    // has finished.
                    manager.SwitchState(new TravellingDestinoFinalPortal(manager));
                }
            }
            
            //salir del travelling si se hace esc
            if (UnityEngine.Input.GetKey("escape"))
            {
                // GetKey stays true while the key is held. Repeating these assignments is
                // harmless, and the exit happens through ShowIt as for a normal end.
                ejecutarTravelling = false;
                ejecutarJuego = true;
            }

            //casos de acciones despues del travelling
            if ((volverMenuAterior) && !accionFinalRealizada)
            {   
                // Runs once for type 0 after ShowIt has raised volverMenuAterior;
                // accionFinalRealizada stops it from repeating on later frames.
                manager.Restart5();
                accionFinalRealizada = true;
            }
        }//fin statupdate

        /*---------------------------------------------------------------*/
        /*---------------------------------------------------------------*/

        public void ShowIt()
        {
            // Skip hint, 280 by 50 pixels, centred horizontally and 60 pixels above the bottom
            // edge. On a screen 1280 wide it is drawn at x = 640 - 140 = 500.
            GUI.DrawTexture(new Rect(Screen.width * 0.5f - 140, (Screen.height - 60), 280, 50), manager.gameDataRef.labelSkipTravelling);

            

            //acciones del travelling

            if (ejecutarJuego)
            {
                // The exit runs here, inside the GUI call, once ejecutarJuego is set; each case is
                // guarded by accionFinalRealizada.
                switch (manager.GetComponent<GameDataTutorial>().tipoTravelling)
                {
                    case 0:                                               
                        if (!accionFinalRealizada)
                        {
                            // Type 0 does not switch state here; it only flags the restart, which
                            // StateUpdate carries out.
                            volverMenuAterior = true;                            
                        }
                        break;
                    case 1:                        
                        if (!accionFinalRealizada)
                        {
                            //recoger la camara que se esta usando
                            manager.gameDataRef.controlDeCamaras.gameCameras[2].transform.position = manager.gameDataRef.controlDeCamaras.gameCameras[4].transform.position;
                            // Before switching, camera 2 takes camera 4's position and rotation so
                            // the view does not jump when play starts.
                            manager.gameDataRef.controlDeCamaras.gameCameras[2].transform.rotation = manager.gameDataRef.controlDeCamaras.gameCameras[4].transform.rotation;

                            // Distance, target angle and current angle are copied too, so camera
                            // 2's DefaultCam1 carries on from the same framing.
                            manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().distance = manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().distance;
                            manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().setTargetAngle(manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().getTargetAngle());
                            manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().getAngle());

                            // Switched only after the camera copy, so the new state starts from
                            // the travelling camera's pose.
                            manager.SwitchState(new PlayStateSceneTutorial_2(manager));
                            accionFinalRealizada = true;
                        }
                        break;
                    case 2:                        
                        if (!accionFinalRealizada)
                        {
                            //recoger la camara que se esta usando
                            manager.gameDataRef.controlDeCamaras.gameCameras[3].transform.position = manager.gameDataRef.controlDeCamaras.gameCameras[4].transform.position;
                            // Type 2 works like type 1 but hands the pose to camera 3 before
                            // starting PlayStateSceneTutorial_3.
                            manager.gameDataRef.controlDeCamaras.gameCameras[3].transform.rotation = manager.gameDataRef.controlDeCamaras.gameCameras[4].transform.rotation;

                            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().distance = manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().distance;
                            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setTargetAngle(manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().getTargetAngle());
                            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().getAngle());

                            manager.SwitchState(new PlayStateSceneTutorial_3(manager));
                            accionFinalRealizada = true;
                        }
                        break;
                    case 3:
                        if (!accionFinalRealizada)
                        {
                            // Type 3 switches to PlayStateSceneTutorial_2 directly, without
                            // copying camera 4's pose to another camera.
                            manager.SwitchState(new PlayStateSceneTutorial_2(manager));
                            accionFinalRealizada = true;
                        }

                        break;
                }
            }

        }//fin show        

    }//fin clase
}//fin namespace
