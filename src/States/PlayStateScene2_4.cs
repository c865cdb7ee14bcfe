/*
 * Runs the Scene2 play state in which several characters can be selected at once. The constructor
 * loads Scene2 if it is not already open, then prepares the GUI, cursor, cameras and mouse
 * trajectory for multi-selection. StateUpdate re-applies the shared selection flags to the three
 * characters. When the game is over, it waits about 1.5 seconds before freezing them and handing
 * control to TravellingGameOver. ShowIt draws three switch buttons, with textures that reflect
 * selection and boss alarm, plus energy mini bars and the main menu button. A button click or
 * number key moves to the matching single-character state.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Interfaces;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Mouse;
using Assets.Code.Boss.IA;
using Assets.Code.Camaras;

namespace Assets.Code.States
{
    /// <summary>
    /// Implements IStateBase, so StateManager calls StateUpdate for logic and ShowIt for drawing
    /// while this state is current.
    /// </summary>
    public class PlayStateScene2_4 : IStateBase
    {
        private StateManager manager;
        private bool mostrarMapa2D;
        /// <summary>
        /// Boss-sighting flags, recomputed at the start of every ShowIt call; at most one of the
        /// three is true at a time.
        /// </summary>
        private bool player1Visto;
        private bool player2Visto;
        private bool player3Visto;
        /// <summary>
        /// Seconds accumulated in StateUpdate since game over was first seen; it starts at zero in
        /// the constructor.
        /// </summary>
        private float controlTiempo;
        /// <summary>
        /// Reused for each of the three buttons, so it only holds the last key checked.
        /// </summary>
        private bool pressKey;




        /// <summary>
        /// Sets up the shared game data for multi-selection; SwitchState calls elsewhere construct
        /// a new instance each time this state is entered.
        /// </summary>
        public PlayStateScene2_4(StateManager managerRef)
        {
            manager = managerRef;
            // Skips the reload when already in Scene2, for example when coming here from
            // PlayStateScene2_1, so the scene and its objects are not reset.
            if (Application.loadedLevelName != "Scene2")
            {
               Application.LoadLevel("Scene2");
            }
            ElementosGUI.inicializarGUI(managerRef);
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            manager.gameDataRef.seleccionMultipleHabilitada = true;
            //Camara GUI 
            for (int i = 1; i <= 3; i++ )
            {
                if (manager.gameDataRef.controlDeCamaras.gameCameras[i].gameObject.activeSelf)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[i].GetComponent<DefaultCam1>().allowZooming = true;
                    manager.gameDataRef.controlDeCamaras.gameCameras[i].GetComponent<DefaultCam1>().allowRotation = true;
            
                }
            }
            mostrarMapa2D = false;
            controlTiempo = 0;
            // The trajectory may not exist yet, so it is null-checked before asking whether its
            // path effect is showing; a leftover effect is destroyed here.
            if (manager.gameDataRef.mouseController.trayectoria != null)
            {
                if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                {
                    manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                }

            }
            
            Metodos.desactivarOpcionesConTirosParabolicos(manager);

        }

        #region IStateBase implementation

        /// <summary>
        /// Reads tPlayerSeleccionado, which uses indices 1 to 3 for the three players. A flag that
        /// is set marks that character both as selected and with its selected base model every
        /// call; this method never clears a flag.
        /// </summary>
        public void StateUpdate()
        {
            if (manager.gameDataRef.tPlayerSeleccionado[1])
            {
                manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
                manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            }


            if (manager.gameDataRef.tPlayerSeleccionado[2])
            {
                manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
                manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            }


            if (manager.gameDataRef.tPlayerSeleccionado[3])
            {
                manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
                manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            }
            
            // Metodos.controlFinalPartida runs on every call while the game is over, not just
            // once.
            if (manager.gameDataRef.getGameOver())
            {
                Metodos.controlFinalPartida(manager);
                // Time is added only in the else branch, so the test sees the total from earlier
                // calls. At 60 fps (about 0.0167 s per frame) the switch happens on the first call
                // after roughly 90 frames of game over.
                if (controlTiempo > 1.5f)
                {
                    // Mouse control, navigation agents and character controllers are turned off
                    // before the switch, so nothing moves or reacts during the game-over
                    // travelling.
                    manager.GetComponent<ControlMouse>().enabled = false;
                    manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

                    manager.SwitchState(new TravellingGameOver(manager));
                }
                else
                {
                    controlTiempo += Time.deltaTime;
                }

            }
            

        } // EJECUCIÓN CONTINUA

        public void ShowIt()
        {

            // Cleared first so a sighting from the previous GUI pass does not linger. A
            // playerVisto result other than 1, 2 or 3 leaves all three false.
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;
            //consultar estado...
            if (manager.gameDataRef.boss.GetComponent<NPCController>().playerVisto() == 1)
            {
                player1Visto = true;
            }
            else if (manager.gameDataRef.boss.GetComponent<NPCController>().playerVisto() == 2)
            {
                player2Visto = true;
            }
            else if (manager.gameDataRef.boss.GetComponent<NPCController>().playerVisto() == 3)
            {
                player3Visto = true;
            }
            

            manager.gameDataRef.rectSwitchPlayer1.activo = true;
            // Chooses one of four textures: selected or not, crossed with seen by the boss or not.
            if (manager.gameDataRef.tPlayerSeleccionado[1])
            {
                if (player1Visto)
                {
                    manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1SelectAlarm;
                }
                else
                {
                    manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1SelectNOAlarm;
                }

            }
            else
            {
                if (player1Visto)
                {
                    manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectAlarm;
                }
                else
                {
                    manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
                }

            }


            // Either a GUI click or the number key enters the block below. Once the game is over,
            // neither has any effect.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha1);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    // A left mouse release or the key leaves multi-selection for
                    // PlayStateScene2_1. That new state is constructed before playerSeleccionado
                    // is set to 1, so its constructor still sees the previous value.
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.SwitchState(new PlayStateScene2_1(manager));
                        manager.gameDataRef.playerSeleccionado = 1;

                    }
                    // A right mouse release adds player 1 to the selection and stays in this
                    // state; StateUpdate then applies the flag on its next call.
                    if (Input.GetMouseButtonUp(1))
                    {
                        manager.gameDataRef.tPlayerSeleccionado[1] = true;
                    }
                }

            }

            manager.gameDataRef.rectSwitchPlayer2.activo = true;
            if (manager.gameDataRef.tPlayerSeleccionado[2])
            {
                if (player2Visto)
                {
                    manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2SelectAlarm;
                }
                else
                {
                    manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2SelectNOAlarm;
                }
                        
            }
            else
            {
                if (player2Visto)
                {
                    manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectAlarm;
                }
                else
                {
                    manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectNOAlarm;
                }

            }

            // Same handling as for player 1, leading to PlayStateScene2_2.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha2);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.SwitchState(new PlayStateScene2_2(manager));
                        manager.gameDataRef.playerSeleccionado = 2;
                    }
                    if (Input.GetMouseButtonUp(1))
                    {
                        manager.gameDataRef.tPlayerSeleccionado[2] = true;
                    }
                }

            }


            manager.gameDataRef.rectSwitchPlayer3.activo = true;
            if (manager.gameDataRef.tPlayerSeleccionado[3])
            {

                if (player3Visto)
                {
                    manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3SelectAlarm;
                }
                else
                {
                    manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3SelectNOAlarm;
                }

            }
            else
            {
                if (player3Visto)
                {
                    manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectAlarm;
                }
                else
                {
                    manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectNOAlarm;
                }

            }

            // Same handling as for player 1, leading to PlayStateScene2_3.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha3);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.SwitchState(new PlayStateScene2_3(manager));
                        manager.gameDataRef.playerSeleccionado = 3;
                    }
                    if (Input.GetMouseButtonUp(1))
                    {
                        manager.gameDataRef.tPlayerSeleccionado[3] = true;
                    }
                }

            }



            // The float energy is truncated toward zero, so 57.9 becomes 57.
            int energiaTemp = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
            int energiaTemp2 = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
            int energiaTemp3 = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();


            



            // The bar width is scaled as a percentage of the configured width. For example, energy
            // 57 with a width of 200 gives 57 * 200 / 100 = 114 pixels, and energy 100 gives the
            // full width.
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y, energiaTemp * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width / 100f,
                manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), manager.gameDataRef.imgEnergyMiniBarPlayer1);

            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y, energiaTemp2 * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width / 100f,
                manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), manager.gameDataRef.imgEnergyMiniBarPlayer2);

            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y, energiaTemp3 * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width / 100f,
                manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), manager.gameDataRef.imgEnergyMiniBarPlayer3);

            // Passes this state so the menu button code can act on the current state.
            ElementosGUI.mostrarBotonMenuPrincipal(manager, this);

           
           

        } // EJECUCIÓN GUI








        #endregion


    }
}
