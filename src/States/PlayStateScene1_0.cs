/*
 * Runs the Scene1 gameplay state in which none of the three characters is selected. The
 * constructor loads Scene1 when another level is active, sets up the first camera, clears every
 * character's selection and cancels any active parabolic trajectory. StateUpdate picks the cursor
 * image from what lies under the mouse, moves to the per-character state when a character is
 * clicked, and counts down to the game-over travelling state. ShowIt draws the immediate-mode GUI:
 * a name label over a hovered character, three switch buttons that also react to keys 1 to 3, and
 * energy bars. Both methods share data through manager.gameDataRef, where ShowIt marks the switch
 * rectangles active so that StateUpdate's cursor test takes them into account.
 */
using System;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Enemigos.IA;
using Assets.Code.Interfaces;
using Assets.Code.Mouse;
using UnityEngine;


namespace Assets.Code.States {
    public class PlayStateScene1_0 : IStateBase {
        /// <summary>
        /// Gives access to the shared game data and to SwitchState, which every transition out of
        /// this state goes through.
        /// </summary>
        private StateManager manager;
        private bool mostrarMapa2D = false;
        /// <summary>
        /// Each of these three flags is recomputed by every ShowIt call and is true when at least
        /// one enemy reports seeing that character.
        /// </summary>
        private bool player1Visto;
        private bool player2Visto;
        private bool player3Visto;
        /// <summary>
        /// Seconds gathered while the game is over; once past 1.5 the state moves to
        /// TravellingGameOver.
        /// </summary>
        private float controlTiempo = 0f;
        /// <summary>
        /// Reused for each of the three number keys in turn, so it only holds the result for the
        /// key checked last.
        /// </summary>
        private bool pressKey;


        /// <summary>
        /// Size and vertical lift of the hover label in GUI pixels; as bytes, each is limited to 0
        /// to 255.
        /// </summary>
        private byte labelWidth = 100;
        private byte labelHeight = 40;
        private byte labelOfssetY = 50;

        public PlayStateScene1_0(StateManager managerRef) {
            this.manager = managerRef;
            // The level is loaded only when the current one differs, so entering this state from
            // another state already in Scene1 does not reload the level.
            if (Application.loadedLevelName != "Scene1") {
                Application.LoadLevel ("Scene1");
            }
            // Selects camera 0 and lets it rotate around a point one unit above its target, with
            // zoom limited to between 1.5 and 100.
            manager.gameDataRef.controlDeCamaras.switchCamera (0);
            manager.gameDataRef.controlDeCamaras.gameCameras [0].GetComponent<DefaultCam1> ().allowRotation = true;
            manager.gameDataRef.controlDeCamaras.gameCameras [0].GetComponent<DefaultCam1> ().targetCenterOffset = Vector3.up;
            manager.gameDataRef.controlDeCamaras.gameCameras [0].GetComponent<DefaultCam1> ().minZoomDistance = 1.5f;
            manager.gameDataRef.controlDeCamaras.gameCameras [0].GetComponent<DefaultCam1> ().maxZoomDistance = 100f;

            // The open hand is the default cursor while no character is selected.
            Cursor.SetCursor(manager.gameDataRef.imgCurManoAbierta, Vector2.zero, CursorMode.Auto);


            Assets.Code.Otros.ElementosGUI.inicializarGUI (managerRef);

            // Both the model highlight and the selection flag are cleared on all three characters,
            // and playerSeleccionado 0 records that none is chosen.
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);

            manager.gameDataRef.playerSeleccionado = 0;

            // The null check comes before trayectoriaActiva is called; an active trajectory of
            // type Queso, BombaGas or Salto also returns player1 to its Idle animation, and any
            // active trajectory has its effect destroyed.
            if(manager.gameDataRef.mouseController.trayectoria != null && manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()) {
                if(manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == Otros.tipoTiroParabolico.Queso || manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == Assets.Code.Otros.tipoTiroParabolico.BombaGas || manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == Assets.Code.Otros.tipoTiroParabolico.Salto) {
                    manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
                }
                manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
            }

            Otros.Metodos.desactivarOpcionesConTirosParabolicos(manager);
        }

        public void StateUpdate() {
            // Turns the mouse position, which has its origin at the bottom left, into GUI
            // coordinates with the origin at the top left; with a screen height of 600 and a mouse
            // y of 100, 100 - 600 = -500 and the absolute value gives 500.
            Vector2 m2d = Input.mousePosition;
            m2d.y -= Screen.height;
            m2d.y = Mathf.Abs(m2d.y);
            // A rectangle counts only while its activo flag is set, and ShowIt sets it; over any
            // such control the normal cursor is used and no raycast is made.
            if((manager.gameDataRef.rectSwitchPlayer1.rect.Contains(m2d) && manager.gameDataRef.rectSwitchPlayer1.activo) || (manager.gameDataRef.rectSwitchPlayer2.rect.Contains(m2d) && manager.gameDataRef.rectSwitchPlayer2.activo) || (manager.gameDataRef.rectSwitchPlayer3.rect.Contains(m2d) && manager.gameDataRef.rectSwitchPlayer3.activo) || (manager.gameDataRef.rectBotonMenuPrincipal.rect.Contains(m2d) && manager.gameDataRef.rectBotonMenuPrincipal.activo)) {
                Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            } else {
                RaycastHit hit;
                bool visto = false;
                // Casts an unbounded ray from the main camera through the mouse and uses only the
                // first collider hit.
                if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) {
                    Assets.Code.Otros.Identidad idPer = hit.transform.GetComponent<Assets.Code.Otros.Identidad>();
                    if(idPer != null) {
                        if(idPer.getId().Equals("Player1") || idPer.getId().Equals("Player2") || idPer.getId().Equals("Player3")) {
                            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
                            if(Input.GetMouseButtonDown(0)) {
                                if(idPer.getId().Equals("Player1")) {
                                    // The new state is constructed before playerSeleccionado is
                                    // assigned, so its constructor still sees the previous value
                                    // rather than 1.
                                    manager.SwitchState(new PlayStateScene1_1(manager));
                                    manager.gameDataRef.playerSeleccionado = 1;
                                }
                                if(idPer.getId().Equals("Player2")) {
                                    manager.SwitchState(new PlayStateScene1_2(manager));
                                    manager.gameDataRef.playerSeleccionado = 2;
                                }
                                if(idPer.getId().Equals("Player3")) {
                                    manager.SwitchState(new PlayStateScene1_3(manager));
                                    manager.gameDataRef.playerSeleccionado = 3;
                                }
                            }
                            // Marks that a character is under the mouse so the hand cursors below
                            // are not applied over it.
                            visto = true;
                        }
                    }
                }if(!visto) {
                    // Shows the closed hand while the left button is held and the open hand
                    // otherwise.
                    if(Input.GetMouseButton(0)) {
                        Cursor.SetCursor(manager.gameDataRef.imgCurManoCerrada, Vector2.zero, CursorMode.Auto);
                    } else {
                        Cursor.SetCursor(manager.gameDataRef.imgCurManoAbierta, Vector2.zero, CursorMode.Auto);
                    }
                }
            }
            // While the game is over, controlFinalPartida runs on every call and deltaTime is
            // added up; at a steady 60 updates per second the 1.5 second threshold is passed after
            // about 90 updates.
            if(manager.gameDataRef.getGameOver()) {
                Otros.Metodos.controlFinalPartida(manager);
                if(controlTiempo > 1.5f) {
                    ((Behaviour)manager.GetComponent<ControlMouse>()).enabled = false;
                    ((Behaviour)manager.gameDataRef.player1.GetComponent<NavMeshAgent>()).enabled = false;
                    ((Behaviour)manager.gameDataRef.player2.GetComponent<NavMeshAgent>()).enabled = false;
                    ((Behaviour)manager.gameDataRef.player3.GetComponent<NavMeshAgent>()).enabled = false;
                    ((Behaviour)manager.gameDataRef.player1.GetComponent<ControlPersonaje>()).enabled = false;
                    ((Behaviour)manager.gameDataRef.player2.GetComponent<ControlPersonaje>()).enabled = false;
                    ((Behaviour)manager.gameDataRef.player3.GetComponent<ControlPersonaje>()).enabled = false;
                    // Mouse control, navigation agents and character controllers are all disabled
                    // first, so nothing keeps acting on the characters during the travelling.
                    manager.SwitchState(new TravellingGameOver(manager));
                } else {
                    controlTiempo += Time.deltaTime;
                }
            }
        }

        public void ShowIt() {
            RaycastHit hit;
            bool visto = false;
            // Repeats the raycast in the GUI pass; the label is placed 50 pixels above the cursor,
            // so with a screen height of 600 and a mouse y of 200 its top edge is at 600 - 200 -
            // 50 = 350.
            if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) {
                Assets.Code.Otros.Identidad idPer = hit.transform.GetComponent<Assets.Code.Otros.Identidad>();
                if(idPer != null) {
                    if(idPer.getId().Equals("Player1") || idPer.getId().Equals("Player2") || idPer.getId().Equals("Player3")) {
                        if(idPer.getId().Equals("Player1")) {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, (Screen.height - Input.mousePosition.y - labelOfssetY), labelWidth, labelHeight), manager.gameDataRef.imgLabelPlayer1, ScaleMode.StretchToFill);
                        } else if(idPer.getId().Equals("Player2")) {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, (Screen.height - Input.mousePosition.y - labelOfssetY), labelWidth, labelHeight), manager.gameDataRef.imgLabelPlayer2, ScaleMode.StretchToFill);
                        } else if(idPer.getId().Equals("Player3")) {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, (Screen.height - Input.mousePosition.y - labelOfssetY), labelWidth, labelHeight), manager.gameDataRef.imgLabelPlayer3, ScaleMode.StretchToFill);
                        }
                    }
                }
            }

            // Cleared before the scan so a character that no enemy sees any longer loses its alarm
            // image.
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;

            // Each enemy's playerVisto result marks at most one character per call, and values
            // other than 1, 2 and 3 mark none.
            for(int i = 0; i < manager.gameDataRef.listaEnemigos.Count; i++) {
                GameObject objEnem = manager.gameDataRef.listaEnemigos[i] as GameObject;
                if(objEnem.GetComponent<NPCController>().playerVisto() == 1) {
                    player1Visto = true;
                }else if(objEnem.GetComponent<NPCController>().playerVisto() == 2) {
                    player2Visto = true;
                } else if(objEnem.GetComponent<NPCController>().playerVisto() == 3) {
                    player3Visto = true;
                }
            }

            #region Mostrar Botones de Switch
            // Activating the rectangle here is what lets StateUpdate show the normal cursor over
            // this button.
            manager.gameDataRef.rectSwitchPlayer1.activo = true;
            if(player1Visto) {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectAlarm;
            } else {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
            }
            // A click on the button or the 1 key selects player1, unless the game is over, so that
            // the game-over countdown is not cut short.
            pressKey = Otros.Metodos.getKeyPress(KeyCode.Alpha1);
            if(GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey) {
                if(!manager.gameDataRef.getGameOver()) {
                    manager.SwitchState(new PlayStateScene1_1(manager));
                    manager.gameDataRef.playerSeleccionado = 1;
                }
            }

            // Same pattern as player1, using the 2 key and the player2 images.
            manager.gameDataRef.rectSwitchPlayer2.activo = true;
            if(player2Visto) {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectAlarm;
            } else {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectNOAlarm;
            }
            pressKey = Otros.Metodos.getKeyPress(KeyCode.Alpha2);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2) || pressKey) {
                if(!manager.gameDataRef.getGameOver()) {
                    manager.SwitchState(new PlayStateScene1_2(manager));
                    manager.gameDataRef.playerSeleccionado = 2;
                }
            }

            // Same pattern as player1, using the 3 key and the player3 images.
            manager.gameDataRef.rectSwitchPlayer3.activo = true;
            if(player3Visto) {
                manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectAlarm;
            } else {
                manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectNOAlarm;
            }
            pressKey = Otros.Metodos.getKeyPress(KeyCode.Alpha3);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3) || pressKey) {
                if(!manager.gameDataRef.getGameOver()) {
                    manager.SwitchState(new PlayStateScene1_3(manager));
                    manager.gameDataRef.playerSeleccionado = 3;
                }
            }
            #endregion

            // Energy is truncated to an int and scales the bar width as a percentage; with energy
            // 75 and a stored width of 200, 75 * 200 / 100 gives a 150-pixel bar.
            int energia1 = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
            int energia2 = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
            int energia3 = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y, energia1 * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), manager.gameDataRef.imgEnergyMiniBarPlayer1);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y, energia2 * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), manager.gameDataRef.imgEnergyMiniBarPlayer2);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y, energia3 * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), manager.gameDataRef.imgEnergyMiniBarPlayer3);


            // The main menu button is drawn last and receives this state as well as the manager.
            Otros.ElementosGUI.mostrarBotonMenuPrincipal(manager, this);
        }
    }
}
