/*
 * Runs the city scene while several characters can be selected at once. The constructor makes sure
 * Scene1 is loaded, enables multiple selection, unlocks zoom and rotation on the active character
 * cameras and removes any active trajectory effect. StateUpdate keeps the highlight on every
 * character flagged in tPlayerSeleccionado. Once the game is over, StateUpdate waits 1.5 seconds
 * before freezing the characters and switching to TravellingGameOver. ShowIt draws one switch
 * button per character, coloured by selection and by whether any enemy sees that character, then
 * the energy mini bars and the main menu button. A left click or the keys 1 to 3 move to the
 * single-character state for that character, and a right click adds the character to the group.
 */
using Assets.Code.Data;
using UnityEngine;
using Assets.Code.Sonido;
using Assets.Code.Enemigos;
using Assets.Code.Otros;
using Assets.Code.Interfaces;
using Assets.Code.Mouse;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Enemigos.IA;

namespace Assets.Code.States
{
    /// <summary>
    /// Estado que define el juego mostrando la escena de la ciudad.
    /// </summary>
    public class PlayStateScene1_4 : IStateBase
    {
        /// <summary>
        /// Shared state manager; its gameDataRef holds the characters, cameras, GUI textures and
        /// selection flags that this state reads and writes.
        /// </summary>
        private StateManager manager;

        private bool mostrarMapa2D;

        /// <summary>
        /// Recomputed at the start of every ShowIt call: a flag is true when at least one enemy's
        /// NPCController reports that character as seen, and it picks the alarm variant of the
        /// character's button.
        /// </summary>
        private bool player1Visto;
        private bool player2Visto;
        private bool player3Visto;

        /// <summary>
        /// Seconds accumulated while the game is over; the switch to the game over travelling waits
        /// until this passes 1.5.
        /// </summary>
        private float controlTiempo;

        /// <summary>
        /// Holds the number key result for whichever button is being processed, and is reassigned
        /// before each of the three buttons so a key only acts on its own character.
        /// </summary>
        private bool pressKey;

        /// <summary>
        /// Inicializa el estado de juego 
        /// </summary>
        /// <param name="managerRef">Referencia al manager de estados del juego.</param>
        public PlayStateScene1_4(StateManager managerRef)
        {
            this.manager = managerRef;

            // Miramos si el mapeado de escenas es correcto:
            if (Application.loadedLevelName != "Scene1")
            {
                // When another level is active, Scene1 is requested; the rest of the setup works
                // on the objects held in gameDataRef.
                Application.LoadLevel("Scene1");
            }

            ElementosGUI.inicializarGUI(managerRef);
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

            // Multiple selection stays on for as long as this state runs; each switch button calls
            // deshabilitarSeleccionMultiple before leaving it.
            manager.gameDataRef.seleccionMultipleHabilitada = true;
            // Indices 1 to 3 are the per-character cameras; only cameras whose object is active
            // get zoom and rotation unlocked, and inactive ones keep their settings.
            for (int i = 1; i <= 3; i++)
            {
                if (manager.gameDataRef.controlDeCamaras.gameCameras[i].gameObject.activeSelf)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[i].GetComponent<DefaultCam1>().allowZooming = true;
                    manager.gameDataRef.controlDeCamaras.gameCameras[i].GetComponent<DefaultCam1>().allowRotation = true;
                }
            }

            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

            this.mostrarMapa2D = false;
            this.controlTiempo = 0;

            // The trajectory is checked for null first and destroyed only while active, so
            // entering this state with no trajectory or an idle one leaves it untouched.
            if (manager.gameDataRef.mouseController.trayectoria != null)
            {
                if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                {
                    manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                }
            }

            Metodos.desactivarOpcionesConTirosParabolicos(manager);
        }

        public void StateUpdate()
        {
            // Re-applied on every update so each character flagged in slots 1 to 3 keeps its
            // selected base model and selected status; characters that are not flagged are not
            // cleared here.
            if (manager.gameDataRef.tPlayerSeleccionado[1] == true)
            {
                manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
                manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            }
            if (manager.gameDataRef.tPlayerSeleccionado[2] == true)
            {
                manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
                manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            }
            if (manager.gameDataRef.tPlayerSeleccionado[3] == true)
            {
                manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
                manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            }

            // Game over path: the end-of-game handling runs on every update, and the method
            // returns early.
            if (manager.gameDataRef.getGameOver())
            {
                Metodos.controlFinalPartida(manager);

                // The check comes before the increment, so the switch happens on the first update
                // after the accumulated time has passed 1.5 seconds.
                if (this.controlTiempo > 1.5f)
                {
                    // Mouse control, navigation agents and character control are turned off for
                    // all three characters before the game over state takes over.
                    manager.GetComponent<ControlMouse>().enabled = false;
                    manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

                    manager.SwitchState(new TravellingGameOver(this.manager));
                }
                else
                {
                    this.controlTiempo = this.controlTiempo + Time.deltaTime;
                }
                return;
            }
        }

        /// <summary>
        /// Muestra el estado del juego en la ciudad 
        /// </summary>
        public void ShowIt()
        {
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;
            // Each enemy reports one character number through playerVisto; any value other than 1,
            // 2 or 3 leaves the three flags as they are.
            for (int i = 0; i < manager.gameDataRef.listaEnemigos.Count; i++)
            {
                GameObject enemy1 = manager.gameDataRef.listaEnemigos[i] as GameObject;
                if (enemy1.GetComponent<NPCController>().playerVisto() == 1)
                {
                    player1Visto = true;
                }
                else if (enemy1.GetComponent<NPCController>().playerVisto() == 2)
                {
                    player2Visto = true;
                }
                else if (enemy1.GetComponent<NPCController>().playerVisto() == 3)
                {
                    player3Visto = true;
                }
            }

            // Each character has four background textures: selected or not, crossed with seen by
            // an enemy or not.
            manager.gameDataRef.rectSwitchPlayer1.activo = true;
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
            // A number key press counts like a button click, so key 1 acts on the first button
            // even when it is not clicked.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha1);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey)
            {
                // Once the game is over the button still draws but no longer changes selection or
                // state.
                if (!manager.gameDataRef.getGameOver())
                {
                    // A left release or key 1 turns off multiple selection and switches to the
                    // state that controls only the first character; playerSeleccionado is set
                    // after the switch call.
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.SwitchState(new PlayStateScene1_1(manager));
                        manager.gameDataRef.playerSeleccionado = 1;
                    }
                    // A right release only flags the first character as part of the group, and
                    // StateUpdate then keeps it highlighted.
                    if (Input.GetMouseButtonUp(1))
                    {
                        manager.gameDataRef.tPlayerSeleccionado[1] = true;
                    }
                }
            }

            // Same handling as the first button, for the second character, key 2 and
            // PlayStateScene1_2.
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
            pressKey = Metodos.getKeyPress(KeyCode.Alpha2);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.SwitchState(new PlayStateScene1_2(manager));
                        manager.gameDataRef.playerSeleccionado = 2;
                    }
                    if (Input.GetMouseButtonUp(1))
                    {
                        manager.gameDataRef.tPlayerSeleccionado[2] = true;
                    }
                }
            }

            // Same handling for the third character, key 3 and PlayStateScene1_3.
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
            pressKey = Metodos.getKeyPress(KeyCode.Alpha3);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.SwitchState(new PlayStateScene1_3(manager));
                        manager.gameDataRef.playerSeleccionado = 3;
                    }
                    if (Input.GetMouseButtonUp(1))
                    {
                        manager.gameDataRef.tPlayerSeleccionado[3] = true;
                    }
                }
            }

            // Energy is truncated to an integer before scaling; for example, 73.9 becomes 73.
            int energiaP1Redondeada = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
            int energiaP2Redondeada = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
            int energiaP3Redondeada = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();

            // Each bar keeps its configured position and height, and its width is the energy
            // divided by 100 times the configured width. For example, 73 energy on a 200 pixel bar
            // gives 146 pixels, and 0 energy gives a zero-width bar.
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x,
                                      manager.gameDataRef.posMiniBarraEnergiaPlayer1.y,
                                      energiaP1Redondeada * (manager.gameDataRef.posMiniBarraEnergiaPlayer1.width) / 100.0f,
                                      manager.gameDataRef.posMiniBarraEnergiaPlayer1.height),
                                  manager.gameDataRef.imgEnergyMiniBarPlayer1,
                                  ScaleMode.StretchToFill);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x,
                                      manager.gameDataRef.posMiniBarraEnergiaPlayer2.y,
                                      energiaP2Redondeada * (manager.gameDataRef.posMiniBarraEnergiaPlayer2.width) / 100.0f,
                                      manager.gameDataRef.posMiniBarraEnergiaPlayer2.height
                                      ), manager.gameDataRef.imgEnergyMiniBarPlayer2,
                                  ScaleMode.StretchToFill);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x,
                                      manager.gameDataRef.posMiniBarraEnergiaPlayer3.y,
                                      energiaP3Redondeada * (manager.gameDataRef.posMiniBarraEnergiaPlayer3.width) / 100.0f,
                                      manager.gameDataRef.posMiniBarraEnergiaPlayer3.height
                                      ), manager.gameDataRef.imgEnergyMiniBarPlayer3,
                                  ScaleMode.StretchToFill);

            // Drawn after the character buttons and bars, so the main menu button lies over them
            // where they overlap.
            ElementosGUI.mostrarBotonMenuPrincipal(manager, this);
        }
    }
}
