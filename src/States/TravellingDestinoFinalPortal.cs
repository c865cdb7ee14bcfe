/*
 * Plays an ending sequence: each of the three players walks by NavMeshAgent to its own marker
 * object at its own speed. As each player arrives, it is stopped, set to Idle and hidden, and a
 * portal effect with sound is spawned at its spot. Once all three have arrived, a 3-second timer
 * runs; then the players are reactivated and manager.Restart5 is called. Holding Escape skips
 * straight to that restart. The constructor reads the marker objects by name, so they must exist
 * in the loaded scene when this state is created.
 */
using System;
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Sonido;
using Assets.Code.Camaras;

namespace Assets.Code.States
{
    public class TravellingDestinoFinalPortal : IStateBase
    {
        private StateManager manager;
        /// <summary>
        /// Becomes true when all three players have arrived or Escape is pressed. It stops the
        /// arrival checks and starts the timer.
        /// </summary>
        private bool finalTravelling;
        /// <summary>
        /// Triggers the restart block and is cleared right after it runs. It is set again by
        /// Escape, or on each frame the timer is past 3 seconds.
        /// </summary>
        private bool accionFinalRealizada = false;
        /// <summary>
        /// Seconds accumulated from Time.deltaTime while finalTravelling is true.
        /// </summary>
        private float controlTiempo = 0.0f;
        /// <summary>
        /// Copied from the marker transforms in the constructor; Vector3 is a struct, so later
        /// moves of the markers have no effect.
        /// </summary>
        private Vector3 posFinalPlayer1;
        private Vector3 posFinalPlayer2;
        private Vector3 posFinalPlayer3;
        /// <summary>
        /// Per-player arrival flags; they make each player's arrival actions run only once.
        /// </summary>
        private bool player1HaLlegado = false;
        private bool player2HaLlegado = false;
        private bool player3HaLlegado = false;

        public TravellingDestinoFinalPortal(StateManager managerRef)
        {
            manager = managerRef;
            //setea la distancia de la cámara final
            manager.gameDataRef.controlDeCamaras.gameCameras[4].GetComponent<DefaultCam1>().setDistancia(6.0f);
            posFinalPlayer1 = GameObject.Find("DestinoFinalPortalPlayer1").transform.position;
            posFinalPlayer2 = GameObject.Find("DestinoFinalPortalPlayer2").transform.position;
            posFinalPlayer3 = GameObject.Find("DestinoFinalPortalPlayer3").transform.position;
            finalTravelling = false;

            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);

            // The agents get different speeds (2.8, 2.1 and 1.9), so players can arrive on
            // different frames, and each arrival is handled on its own in StateUpdate.
            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().destination = posFinalPlayer1;
            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().speed = 2.8f;
            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().destination = posFinalPlayer2;
            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().speed = 2.1f;
            manager.gameDataRef.player3.GetComponent<NavMeshAgent>().destination = posFinalPlayer3;
            manager.gameDataRef.player3.GetComponent<NavMeshAgent>().speed = 1.9f;
        }

        public void StateUpdate()
        {
            if (!finalTravelling)
            {
                
                // A player counts as arrived within 0.1 units of its marker. The flag below keeps
                // the stop, hide and effect steps from repeating on later frames while the player
                // stays in range.
                if (Vector3.Distance(manager.gameDataRef.player1.transform.position, posFinalPlayer1) < 0.1f)
                {
                    if (!player1HaLlegado)
                    {
                        manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
                        player1HaLlegado = true;
                        // The player is hidden before the effect is spawned; the effect still
                        // takes the player's last position from its transform.
                        manager.gameDataRef.player1.SetActive(false);

                        //Creando el Objeto Efecto Final
                        GameObject efecto = UnityEngine.Object.Instantiate(manager.GetComponent<GameData2>().efectoFinalPortal, manager.gameDataRef.player1.transform.position, Quaternion.identity) as GameObject;
                        efecto.GetComponent<ControlSonido>().configuracionSonido(1.0f, 20f, 100f);
                        efecto.GetComponent<ControlSonido>().ejecutarAudio(0);
                        // The effect object is destroyed 3 seconds after spawning, independent of
                        // the sound it plays.
                        UnityEngine.Object.Destroy(efecto, 3.0f);
                    }
                    
                }
                else
                {
                    // The Walk clip is started only when it is not already playing, so it is not
                    // restarted every frame.
                    if (!manager.gameDataRef.player1.GetComponent<AnimationController>().animacionEjecutandose("Walk"))
                    {
                        manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Walk");
                    }
                }
                

                // Same arrival handling for player 2, against its own marker and flag.
                if (Vector3.Distance(manager.gameDataRef.player2.transform.position, posFinalPlayer2) < 0.1f)
                {
                    if (!player2HaLlegado)
                    {
                        manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
                        manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Idle");
                        player2HaLlegado = true;
                        manager.gameDataRef.player2.SetActive(false);

                        //Creando el Objeto Efecto Final
                        GameObject efecto = UnityEngine.Object.Instantiate(manager.GetComponent<GameData2>().efectoFinalPortal, manager.gameDataRef.player2.transform.position, Quaternion.identity) as GameObject;
                        efecto.GetComponent<ControlSonido>().configuracionSonido(1.0f, 20f, 100f);
                        efecto.GetComponent<ControlSonido>().ejecutarAudio(0);
                        UnityEngine.Object.Destroy(efecto, 3.0f);
                    }
                    
                }
                else
                {
                    if (!manager.gameDataRef.player2.GetComponent<AnimationController>().animacionEjecutandose("Walk"))
                    {
                        manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Walk");
                    }
                }

                // Same arrival handling for player 3.
                if (Vector3.Distance(manager.gameDataRef.player3.transform.position, posFinalPlayer3) < 0.1f)
                {
                    if (!player3HaLlegado)
                    {
                        manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
                        manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Idle");
                        player3HaLlegado = true;
                        manager.gameDataRef.player3.SetActive(false);

                        //Creando el Objeto Efecto Final
                        GameObject efecto = UnityEngine.Object.Instantiate(manager.GetComponent<GameData2>().efectoFinalPortal, manager.gameDataRef.player3.transform.position, Quaternion.identity) as GameObject;
                        efecto.GetComponent<ControlSonido>().configuracionSonido(1.0f, 20f, 100f);
                        efecto.GetComponent<ControlSonido>().ejecutarAudio(0);
                        UnityEngine.Object.Destroy(efecto, 3.0f);
                    }
                    
                }
                else
                {
                    if (!manager.gameDataRef.player3.GetComponent<AnimationController>().animacionEjecutandose("Walk"))
                    {
                        manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Walk");
                    }
                }
                // There is no time limit here; until every flag is set, only the Escape check
                // below ends the walking phase.
                if (player1HaLlegado && player2HaLlegado && player3HaLlegado)
                {
                    finalTravelling = true;
                }
            }
            
          // Checked on every frame whether or not walking has finished. Setting both flags makes
          // the restart block run on this same frame, without the 3-second wait.
          if (Input.GetKey(KeyCode.Escape))
            {
                finalTravelling = true;
                accionFinalRealizada = true;
            }
            
            if (finalTravelling)
            {
                controlTiempo += Time.deltaTime;
                // Uses a strict greater-than test; at a steady 60 fps the restart comes on about
                // the 181st frame after the last arrival.
                if (controlTiempo > 3.0f)
                {
                    accionFinalRealizada = true;
                }
                
                
                if (accionFinalRealizada)
                {
                    // Players are reactivated before Restart5 because arrival hid them; after a
                    // skip, some may still be active.
                    manager.gameDataRef.player1.SetActive(true);
                    manager.gameDataRef.player2.SetActive(true);
                    manager.gameDataRef.player3.SetActive(true);
                    manager.Restart5();
                    // Cleared after Restart5. On later frames, the timer, which is still above 3,
                    // or a held Escape sets it again.
                    accionFinalRealizada = false;
                }
                
            }
        }

        /// <summary>
        /// The label is 280 by 50, centred horizontally and 60 pixels above the bottom edge; on a
        /// 1920 by 1080 screen its rectangle starts at x 820, y 1020.
        /// </summary>
        public void ShowIt()
        {
            //Siempre mostrar el label skip Travelling
            GUI.DrawTexture(new Rect(Screen.width * 0.5f - 140.0f, Screen.height - 60, 280, 50), manager.gameDataRef.labelSkipTravelling, ScaleMode.StretchToFill);
        }
    }
}
