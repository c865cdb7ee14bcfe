/*
 * Runs the first level's play while character 1 is the active one, with three entry points called
 * by the state manager. The constructor loads "Scene1" if needed, points camera 1 at character 1,
 * marks character 1 as selected and resets the local flags. StateUpdate runs once-only spawn and
 * enemy setup after the scene has loaded, then each frame counts down game over, adjusts the
 * camera tilt and applies automatic zoom. ShowIt shows a loading splash, then draws the HUD and
 * applies item-slot presses to character 1's StatePlayer, camera permissions and aiming
 * trajectories. Switches to other PlayStateScene1_x states or to TravellingGameOver go through
 * manager.SwitchState, and all shared data lives in manager.gameDataRef.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Interfaces;
using Assets.Code.Otros;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Enemigos.IA;
using Assets.Code.Sonido;
using Assets.Code.Mouse;

namespace Assets.Code.States
{
    /// <summary>
    /// One IStateBase implementation per control mode. The StateManager calls StateUpdate for
    /// per-frame logic and ShowIt for drawing. ShowIt calls immediate-mode GUI functions such as
    /// GUI.Button and GUI.DrawTexture, so it has to run inside Unity's GUI pass. The class keeps
    /// only per-state flags; characters, cameras, HUD rectangles and textures are read from and
    /// written to manager.gameDataRef.
    /// </summary>
    public class PlayStateScene1_1 : IStateBase
    {
        /// <summary>
        /// Owner of this state. It gives access to gameDataRef, to components on the manager's
        /// object (ControlMouse, ControlSonidoBackGround) and to SwitchState for leaving this mode.
        /// </summary>
        private StateManager manager;

        private bool mostrarMapa2D;
        /// <summary>
        /// True only when this constructor started the scene load. Together with primeraVez, it
        /// makes StateUpdate place the characters and gather enemies once, and only after a fresh
        /// load.
        /// </summary>
        private bool empiezaJuego;
        /// <summary>
        /// Keeps the setup block in StateUpdate to a single run; it is cleared at the end of that
        /// block.
        /// </summary>
        private bool primeraVez;
        /// <summary>
        /// While true, ShowIt draws only the loading splash and returns early. It stays true
        /// through the load and for 4 more seconds after the load ends.
        /// </summary>
        private bool cargandoEscena;

        /// <summary>
        /// Rebuilt on every ShowIt pass from the enemies' playerVisto results. They choose the
        /// alarm or normal texture for each character's switch button.
        /// </summary>
        private bool player1Visto;
        private bool player2Visto;
        private bool player3Visto;
        /// <summary>
        /// Seconds accumulated while the game is over. The switch to TravellingGameOver waits until
        /// this passes 1.5.
        /// </summary>
        private float controlTiempo;
        /// <summary>
        /// Seconds of extra splash time counted in ShowIt once the scene has finished loading.
        /// Splash drawing stops when it reaches 4.
        /// </summary>
        private float controlTiempoExtra;

        /// <summary>
        /// Slot index 0 to 2 pressed in the current ShowIt pass, or -1 for none. It is reset before
        /// the slot buttons are checked, so a press acts in only one pass.
        /// </summary>
        private int idSlotPulsado;
        /// <summary>
        /// Records whether the slot press came with a left mouse release. The carpet-bomb
        /// detonation needs it, so a key press alone does not detonate.
        /// </summary>
        private bool boton0Pulsado;

        /// <summary>
        /// Tilt requests for camera 1. While either one is set, StateUpdate moves backDistance at
        /// one unit per second inside [-2, 2].
        /// </summary>
        private bool subirInclinacion;
        private bool bajarInclinacion;

        /// <summary>
        /// Scratch value shared by every button check. It is overwritten before each use with the
        /// result of Metodos.getKeyPress for that button's key.
        /// </summary>
        private bool pressKey;

        /// <summary>
        /// Sets the state up for character 1 as soon as it is created. Work that needs scene
        /// objects is deferred to StateUpdate because Application.LoadLevel does not finish within
        /// this call.
        /// </summary>
        public PlayStateScene1_1(StateManager managerRef)
        {
            manager = managerRef;

            // Loads the level only when a different one is active. Entering this state from
            // another Scene1 state skips the spawn setup, so character positions and enemies stay
            // as they were.
            if (Application.loadedLevelName != "Scene1")
            {
                Application.LoadLevel("Scene1");
                empiezaJuego = true;
                cargandoEscena = true;
            }
            else
            {
                empiezaJuego = false;
                cargandoEscena = false;
            }

            // Camera 1 becomes the active view. It aims one unit above its target and starts at
            // distance 6, the same value the restore button in ShowIt uses.
            manager.gameDataRef.controlDeCamaras.switchCamera(1);
            manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.up;
            manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().setDistancia(6f);
            // slotSeleccionado returns -1 when no item is selected, and then the camera keeps its
            // current zoom and rotation permissions. Otherwise the selected item's type decides
            // them through Metodos.allowZooming and Metodos.allowRotation. For example, if slot 1
            // is selected, tSlotsP1[1] is passed to both calls.
            int idSlotP1 = manager.gameDataRef.player1.GetComponent<StatePlayer>().slotSeleccionado();
            if (idSlotP1 != -1)
            {
                manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = Metodos.allowZooming(manager.gameDataRef.tSlotsP1[idSlotP1]);
                manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = Metodos.allowRotation(manager.gameDataRef.tSlotsP1[idSlotP1]);
            }
            // Resets the cursor to the normal image, with its hotspot at the top-left, and tells
            // the background sound controller that play is in level 1.
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.Level1;
            ElementosGUI.inicializarGUI(managerRef);
            // Only character 1 is marked as the selected model and player, and playerSeleccionado
            // is set to 1. Multiple selection is turned off, so leaving a group-selection state
            // through this constructor always leaves a single selection.
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.playerSeleccionado = 1;
            manager.gameDataRef.seleccionMultipleHabilitada = false;

            // Arms the one-time setup in StateUpdate. It runs only when empiezaJuego is also true.
            primeraVez = true;

            player1Visto = false;
            player2Visto = false;
            player3Visto = false;
            controlTiempo = 0;
            controlTiempoExtra = 0f;

            // No slot press or left click is carried over from the previous state.
            idSlotPulsado = -1;
            boton0Pulsado = false;

            subirInclinacion = false;
            bajarInclinacion = false;

            // The mouse controller's trajectory may still be active from an item aimed in another
            // state. It is removed here, and the null check covers a mouse controller that has not
            // created one yet.
            if (manager.gameDataRef.mouseController.trayectoria != null &&
                manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
            {
                manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
            }

            Metodos.desactivarOpcionesConTirosParabolicos(manager);
        }

        /// <summary>
        /// Called every frame. It does the post-load setup once, checks for game over, applies the
        /// camera tilt and then always runs the automatic zoom for camera 1. The game-over branch
        /// can switch states, but the tilt and zoom code below it still runs in that same call.
        /// </summary>
        public void StateUpdate()
        {
            // Application.isLoadingLevel stays true until LoadLevel has finished, so the spawn
            // objects and enemies can be found only after that. primeraVez turns this into a
            // one-time block.
            if (empiezaJuego && !Application.isLoadingLevel && primeraVez)
            {
                // The scene must contain objects named SpawnPlayer1 to SpawnPlayer3. Each
                // character takes both the position and the local rotation of its own spawn point.
                GameObject spawn_P1 = GameObject.Find("SpawnPlayer1");
                GameObject spawn_P2 = GameObject.Find("SpawnPlayer2");
                GameObject spawn_P3 = GameObject.Find("SpawnPlayer3");

                manager.gameDataRef.player1.transform.position = spawn_P1.transform.position;
                manager.gameDataRef.player2.transform.position = spawn_P2.transform.position;
                manager.gameDataRef.player3.transform.position = spawn_P3.transform.position;

                manager.gameDataRef.player1.transform.localEulerAngles = spawn_P1.transform.localEulerAngles;
                manager.gameDataRef.player2.transform.localEulerAngles = spawn_P2.transform.localEulerAngles;
                manager.gameDataRef.player3.transform.localEulerAngles = spawn_P3.transform.localEulerAngles;

                // Agents, character control and mouse control are enabled only after the
                // characters have moved to their spawns, so movement starts from the spawn points.
                // Game over later disables the same components again.
                manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;
                manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = true;
                manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = true;
                manager.GetComponent<ControlMouse>().enabled = true;

                // Each character gets its level-1 abilities.
                Metodos.InicializarHabilidadesPlayer1Level1(manager.gameDataRef.player1);
                Metodos.InicializarHabilidadesPlayer2Level1(manager.gameDataRef.player2);
                Metodos.InicializarHabilidadesPlayer3Level1(manager.gameDataRef.player3);

                // Camera indices 1 to 3 match characters 1 to 3. All three cameras are set up
                // here, not only the one this state uses, because the other Scene1 states use
                // cameras 2 and 3.
                Metodos.InicializarCamaraPlayer1Level1(manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer2Level1(manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>());
                Metodos.InicializarCamaraPlayer3Level1(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>());

                // Collects every ControlTravelling found under the object named "TravellingFinal",
                // including inactive children with the default argument excluded. GameObject.Find
                // returns null if that object is missing, and then GetComponentsInChildren throws.
                manager.gameDataRef.tTravellingFinalLevel1 = GameObject.Find("TravellingFinal").GetComponentsInChildren<ControlTravelling>();

                // Every object tagged "Enemy" at this moment is registered through addEnemigo. The
                // list feeds the alarm checks in ShowIt, and enemies tagged later are not added
                // here.
                GameObject[] tEnemigos = GameObject.FindGameObjectsWithTag("Enemy");
                for (int i = 0; i < tEnemigos.Length; i++)
                {
                    manager.gameDataRef.addEnemigo(tEnemigos[i]);
                }

                // Hands the filled game data to Metodos, which runs after the enemy list and
                // travelling array are complete.
                Metodos.setGameData(manager.gameDataRef);

                // Clearing primeraVez keeps later frames from moving the characters back to their
                // spawns.
                primeraVez = false;
            }

            // controlFinalPartida runs on every frame of game over, including the frames of the
            // delay below.
            if (manager.gameDataRef.getGameOver())
            {
                Metodos.controlFinalPartida(manager);

                // The switch waits for more than 1.5 accumulated seconds. At 60 frames per second
                // that is about 91 frames, because 90 × 1/60 equals exactly 1.5 and does not pass
                // the strict test.
                if (controlTiempo > 1.5f)
                {
                    // Input, agents and character control are all disabled before the switch, so
                    // nothing moves during the game-over travelling.
                    manager.GetComponent<ControlMouse>().enabled = false;
                    manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

                    // controlTiempo is not reset here, so a later instance of this state starts
                    // again from 0 through its constructor.
                    manager.SwitchState(new TravellingGameOver(manager));
                }
                else
                {
                    controlTiempo += Time.deltaTime;
                }
            }

            // Both requests can be active together, and then the two steps cancel each other
            // within the frame. Example: from backDistance 1.2 with only subirInclinacion set, the
            // value reaches the -2 clamp after 3.2 seconds.
            if (subirInclinacion || bajarInclinacion)
            {
                if (subirInclinacion)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().backDistance -= Time.deltaTime;
                    if (manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().backDistance < -2f)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().backDistance = -2f;
                    }
                }
                if (bajarInclinacion)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().backDistance += Time.deltaTime;
                    if (manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().backDistance > 2f)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().backDistance = 2f;
                    }
                }
            }

            // Runs after the tilt step on every frame, game over included, for camera 1.
            Metodos.controlCamaraZoomAutomatico(1);
        }

        /// <summary>
        /// Draws the HUD and handles its clicks and shortcut keys in one pass. The order is splash,
        /// enemy alarm scan, three character switch buttons, mini energy bars, character 1's item
        /// panel, slot-press handling and the main-menu button. Switching state part way through
        /// does not stop this pass; the rest is still drawn by this instance.
        /// </summary>
        public void ShowIt()
        {
            // While loading, only the full-screen splash is drawn. The return skips every button,
            // so no input is handled before the scene exists.
            if (cargandoEscena)
            {
                // Draws the splash while the level is still loading.
                if (Application.isLoadingLevel)
                {
                    GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1);
                    return;
                }
                else
                {
                    // Time is counted from the first pass after the load finishes. Example: with
                    // one pass per frame at 60 frames per second, the splash stays for about 240
                    // more frames before the HUD appears.
                    controlTiempoExtra += Time.deltaTime;
                    if (controlTiempoExtra < 4f)
                    {
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash1);
                        return;
                    }
                    else
                    {
                        // The splash stops for good. No return follows, so this same pass goes on
                        // to draw the HUD.
                        cargandoEscena = false;
                    }
                }
            }

            // The flags are cleared before the scan so an alarm lasts only while some enemy still
            // reports that character.
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;
            for (int i = 0; i < manager.gameDataRef.listaEnemigos.Count; i++)
            {
                // listaEnemigos holds entries that are cast to GameObject. A null entry, or one
                // without NPCController, would throw at the next call.
                GameObject go = manager.gameDataRef.listaEnemigos[i] as GameObject;

                // playerVisto can be called up to three times per enemy. Any value other than 1, 2
                // or 3 raises no alarm.
                if (go.GetComponent<NPCController>().playerVisto() == 1)
                {
                    player1Visto = true;
                }
                else if (go.GetComponent<NPCController>().playerVisto() == 2)
                {
                    player2Visto = true;
                }
                else if (go.GetComponent<NPCController>().playerVisto() == 3)
                {
                    player3Visto = true;
                }
            }

            // Character 1's button uses the Select textures, while the other two buttons below use
            // the NOSelect variants. The alarm version is chosen when any enemy reports seeing
            // character 1.
            manager.gameDataRef.rectSwitchPlayer1.activo = true;
            if (player1Visto)
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1SelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1SelectNOAlarm;
            }
            // Key 1 acts like a click on this button.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha1);
            // GUI.Button comes first in the OR, so the button is always drawn. Reversing the
            // operands would skip drawing it on any pass where the key was pressed.
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    // Inside the branch, only a left mouse release or the key leads on. Pressing
                    // during game over does nothing.
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        // Multiple selection is cleared and the mouse controller's
                        // recolocarPlayer0 runs before the state switches to PlayStateScene1_0.
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.gameDataRef.mouseController.recolocarPlayer0();
                        manager.SwitchState(new PlayStateScene1_0(manager));
                    }
                }
            }

            // Character 2's button follows the same pattern, using key 2 and two possible actions.
            manager.gameDataRef.rectSwitchPlayer2.activo = true;
            if (player2Visto)
            {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectNOAlarm;
            }
            // Key 2 takes the same path as a left click.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha2);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    //NoSeleccionamos multiple
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        // The current angle of camera 1 is copied into camera 2 before the switch,
                        // so the view keeps its direction when control moves to character 2.
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().getAngle());
                        // The new state is built before playerSeleccionado is updated on the next
                        // line. During PlayStateScene1_2's constructor, playerSeleccionado
                        // therefore still reads 1.
                        manager.SwitchState(new PlayStateScene1_2(manager));
                        manager.gameDataRef.playerSeleccionado = 2;
                    }
                    //SeleccionamosMultiple
                    if (Input.GetMouseButtonUp(1))
                    {
                        // A right-button release marks characters 1 and 2 in tPlayerSeleccionado
                        // and moves to the group state PlayStateScene1_4. A key press cannot reach
                        // this path, and slots 1 and 2 of the array are indexed by character
                        // number.
                        manager.gameDataRef.tPlayerSeleccionado[1] = true;
                        manager.gameDataRef.tPlayerSeleccionado[2] = true;
                        manager.SwitchState(new PlayStateScene1_4(manager));
                    }
                }
            }

            // Character 3's button mirrors character 2's, with key 3, camera 3 and
            // PlayStateScene1_3.
            manager.gameDataRef.rectSwitchPlayer3.activo = true;
            if (player3Visto)
            {
                manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectNOAlarm;
            }
            pressKey = Metodos.getKeyPress(KeyCode.Alpha3);
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    //NoSeleccionamos multiple
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        // Camera 3 takes camera 1's angle. As with character 2, playerSeleccionado
                        // is set only after PlayStateScene1_3 has been constructed.
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().getAngle());
                        manager.SwitchState(new PlayStateScene1_3(manager));
                        manager.gameDataRef.playerSeleccionado = 3;
                    }
                    //SeleccionamosMultiple
                    if (Input.GetMouseButtonUp(1))
                    {
                        // Right-click adds character 3 to character 1 for group control in
                        // PlayStateScene1_4.
                        manager.gameDataRef.tPlayerSeleccionado[1] = true;
                        manager.gameDataRef.tPlayerSeleccionado[3] = true;
                        manager.SwitchState(new PlayStateScene1_4(manager));
                    }
                }
            }

            //BARRAS DE ENERGIA MINIATURA
            int energiaPlayer1 = (int)(manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia());
            // Energy is truncated to an int before scaling, so a fractional part never shows. For
            // example, 47.9 becomes 47.
            int energiaPlayer2 = (int)(manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia());
            int energiaPlayer3 = (int)(manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia());
            // Each mini bar keeps its x, y and height and scales its width by energy out of 100.
            // Example: energy 47 and a 200-pixel slot give a width of 47 × 200 / 100 = 94 pixels.
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x,
                manager.gameDataRef.posMiniBarraEnergiaPlayer1.y,
                ((energiaPlayer1) * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width) / 100,
                manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), manager.gameDataRef.imgEnergyMiniBarPlayer1);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x,
                manager.gameDataRef.posMiniBarraEnergiaPlayer2.y,
                ((energiaPlayer2) * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width) / 100,
                manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), manager.gameDataRef.imgEnergyMiniBarPlayer2);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x,
                manager.gameDataRef.posMiniBarraEnergiaPlayer3.y,
                ((energiaPlayer3) * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width) / 100,
                manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), manager.gameDataRef.imgEnergyMiniBarPlayer3);

            // While character 1 is hidden, all items are deselected and no slot or item-base
            // buttons are drawn. idSlotPulsado is set to -1, so no slot press is handled in this
            // pass.
            if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getEscondido())
            {
                manager.gameDataRef.player1.GetComponent<StatePlayer>().deseleccionarItems();
                idSlotPulsado = -1;
                boton0Pulsado = false;
            }
            else
            {
                // The item panel belongs to character 1 and is drawn only while that character is
                // not hidden.
                GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);
                manager.gameDataRef.rectItemBasePlayer.activo = true;
                manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = manager.gameDataRef.imgItemBasePlayer1;
                // The item-base button restores camera 1's default framing: distance 6, as in the
                // constructor, and backDistance 1.2.
                if (GUI.Button(manager.gameDataRef.rectItemBasePlayer.rect, string.Empty, manager.gameDataRef.customButtonRestaurarDistanciaCamara))
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().setDistancia(6f);
                    manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().backDistance = 1.2f;
                }
                // Character 1's panel energy bar uses the same truncated value and the same
                // out-of-100 scaling as its mini bar.
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x,
                manager.gameDataRef.rectItemBaseBarEnergy.rect.y,
                ((energiaPlayer1) * manager.gameDataRef.rectItemBaseBarEnergy.rect.width) / 100,
                manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer1);
                // The reset happens on every pass before the slots are tested. If two slot keys
                // fire in the same pass, the later slot wins; for example, Q together with E
                // leaves idSlotPulsado at 2.
                idSlotPulsado = -1;
                boton0Pulsado = false;

                // Empty slots (None) get no button and no key binding. Q, W and E match slots
                // 0, 1 and 2.
                if (manager.gameDataRef.tSlotsP1[0] != tipoItem.None)
                {
                    manager.gameDataRef.rectItem0.activo = true;
                    // Sets the slot's texture, and any resource bar, before the button is drawn,
                    // so the button shows the current count and state.
                    establecerImagenSlot(0, manager.gameDataRef.customButtonItem0, manager.gameDataRef.rectItem0.rect);
                    pressKey = Metodos.getKeyPress(KeyCode.Q);
                    // GUI.Button is evaluated before the key, as with the switch buttons, so the
                    // slot stays visible when Q is pressed.
                    if (GUI.Button(manager.gameDataRef.rectItem0.rect, string.Empty, manager.gameDataRef.customButtonItem0) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            // Only the press is recorded here; it is handled after all three
                            // slots. boton0Pulsado is true only when the left mouse was released
                            // in this pass, so a Q press alone leaves it false.
                            idSlotPulsado = 0;
                            boton0Pulsado = Input.GetMouseButtonUp(0);
                        }
                    }
                }
                if (manager.gameDataRef.tSlotsP1[1] != tipoItem.None)
                {
                    manager.gameDataRef.rectItem1.activo = true;
                    establecerImagenSlot(1, manager.gameDataRef.customButtonItem1, manager.gameDataRef.rectItem1.rect);
                    pressKey = Metodos.getKeyPress(KeyCode.W);
                    if (GUI.Button(manager.gameDataRef.rectItem1.rect, string.Empty, manager.gameDataRef.customButtonItem1) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = 1;
                            boton0Pulsado = Input.GetMouseButtonUp(0);
                        }
                    }
                }
                if (manager.gameDataRef.tSlotsP1[2] != tipoItem.None)
                {
                    manager.gameDataRef.rectItem2.activo = true;
                    establecerImagenSlot(2, manager.gameDataRef.customButtonItem2, manager.gameDataRef.rectItem2.rect);
                    pressKey = Metodos.getKeyPress(KeyCode.E);
                    if (GUI.Button(manager.gameDataRef.rectItem2.rect, string.Empty, manager.gameDataRef.customButtonItem2) || pressKey)
                    {
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = 2;
                            boton0Pulsado = Input.GetMouseButtonUp(0);
                        }
                    }
                }
            }

            //Cambia el valor del itemSeleccionado del player1
            if (idSlotPulsado != -1)
            {
                // Fly has its own rules, because deselecting it has to end levitation correctly
                // and selecting it needs fly energy.
                if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly)
                {
                    // An already selected Fly is deselected only while levitating on a trajectory
                    // that esTrayectoriaCorrecta accepts. Levitation is released first, then the
                    // slot is toggled off. In any other case the press is ignored and Fly stays
                    // selected.
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                    {
                        if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                        {
                            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                            manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                        }
                    }
                    else
                    {
                        // Selecting Fly is refused when fly energy is at or below 0. The check on
                        // the slot type repeats the enclosing condition.
                        if (!(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaFly() <= 0))
                        {
                            manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                        }
                    }
                }
                else if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CarpetBomb)
                {
                    // Pressing the carpet-bomb slot first ends a valid levitation, so the
                    // character is not left floating.
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                    {
                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                    }
                    // With a detonation prepared, a press always deselects the slot, but only a
                    // left mouse release also detonates. A Q, W or E press alone deselects without
                    // detonating.
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                    {
                        if (boton0Pulsado)
                        {
                            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().detonarCarpetBomb();
                        }
                        manager.gameDataRef.player1.GetComponent<StatePlayer>().deseleccionarItem(idSlotPulsado);
                    }
                    else if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumCarpetBombs() > 0)
                    {
                        // Without a prepared detonation, the slot toggles only while at least one
                        // carpet bomb remains.
                        manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                    }
                }
                else
                {
                    // Every other item type first ends a valid levitation, the same way the
                    // carpet-bomb path does.
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                    {
                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                    }

                    // The toggle is skipped when character 1 is still levitating on an invalid
                    // trajectory, when the slot holds Bottle (never toggled here) or when the
                    // item's own resource is used up. For Jump, the limit is a jump distance of 1
                    // or less, not 0. The levitation state is read again after the possible
                    // release above.
                    if (!((manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && !manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta()) ||
                        manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Bottle ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.BombGas && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas() <= 0) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cheese && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos() <= 0) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun1 && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun2 && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun2() <= 0) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Invisible && manager.gameDataRef.player1.GetComponent<StatePlayer>().getDisfrazDisponible() == false) ||
                        ((manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hipnosis) && manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis() <= 0f) ||
                        ((manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hamelin) && manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHamelin() <= 0f) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.FastRun && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaSuperRun() <= 0f) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CampoCurativo && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaCampoCurativo() <= 0f) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Teletransported && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0f) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Jump && manager.gameDataRef.player1.GetComponent<StatePlayer>().getDistanciaSalto() <= 1f) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Piedra && manager.gameDataRef.player1.GetComponent<StatePlayer>().getPiedraEncimaPlayer() == false) ||
                        (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cepo && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroCepo() <= 0)))
                    {
                        // cambiarEstadoItem toggles the slot, so a press on an already selected
                        // item with resources left deselects it.
                        manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                    }
                }

                // This block runs only if the slot ended up selected, whether newly or still. It
                // first turns off hypnosis, Hamelin and invisibility, so only the effect of the
                // chosen item can be on afterwards.
                if (manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                {
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(false);
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().hacerInvisible(false);


                    // Teleport, like several types below, leaves the camera free to zoom and
                    // rotate and removes any aiming trajectory left by a thrown item.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Teletransported)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    // Types that aim from a standing position stop the agent. Stop is called only
                    // while the agent is enabled, because Unity reports an error for Stop on an
                    // inactive agent.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun1)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.FastRun)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    // Invisibility is turned off just above and back on here, after both the mouse
                    // trajectory and the levitation trajectory have been removed.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Invisible)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        if (manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
                        {
                            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().destruirEfectoTrayectoria();
                        }
                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().hacerInvisible(true);
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Key)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Bottle)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CampoCurativo)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun2)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hipnosis)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        // Hypnosis is turned back on after the reset at the top of this block.
                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(true);
                    }
                    // Thrown items (Cheese, BombGas, Piedra) lock zoom, keep rotation, stop the
                    // character and create the mouse trajectory only if none is active, so
                    // repeated passes do not create a second one.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cheese)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    // Jump is the only type that locks both zoom and rotation while its trajectory
                    // is shown.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Jump)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = false;
                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hamelin)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        // The Hamelin follower count is reset to 0 before the effect is started.
                        manager.gameDataRef.player1.GetComponent<StatePlayer>().setNumSeguidoresHamelin(0);
                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(true);
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.BombGas)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cepo)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Fly uses the character's own levitation trajectory, not the mouse one. The
                    // float starts only when that trajectory is not yet active, with a target
                    // height 4 units above the current y.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        if (!manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
                        {
                            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().instanciarEfectoTrayectoria();
                            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().flotarEnElAire(0, manager.gameDataRef.player1.transform.position.y + 4f, Vector3.zero);
                        }
                    }
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Piedra)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    // The carpet bomb frees the camera and removes any aiming trajectory, the same
                    // way most non-thrown items do.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CarpetBomb)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                }
            }
            //Buscamos si algun item esta seleccionado en escena, para destruir los efectos en caso de que no haya ninguno seleccionado
            else
            {
                // When no slot was pressed and slotSeleccionado reports -1, this pass restores
                // free zoom and rotation, removes the mouse trajectory and turns off every lasting
                // effect. This runs on every such pass, not only once after a deselect.
                int idSlot = manager.gameDataRef.player1.GetComponent<StatePlayer>().slotSeleccionado();
                if (idSlot == -1)
                {
                    manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
                    manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;
                    if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                    {
                        manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                    }
                    // The effects are turned off in the same three calls used before a new item is
                    // applied.
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().hacerInvisible(false);
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(false);
                }
            }

            // The main-menu button is drawn last, so it sits above the rest of the HUD. The call
            // receives this state as an argument.
            ElementosGUI.mostrarBotonMenuPrincipal(manager, this);
        }

        //*****************************************************//

        private void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot)
        {
            // Sets the button background for the slot idSlot of character 1. Some types also draw
            // a small resource bar around posicionSlot. Count-based types index texture arrays by
            // the current count, so each array needs an entry for every count from 0 up to the
            // largest possible. Types with a resource show their Deshabilitada image only while
            // unselected and out of that resource.
            if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Bottle)
            {
                // The bottle texture depends only on the count and not on selection. For example,
                // 2 bottles select imgItemBottles[2].
                int numBotellas = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBotellas();
                customButton.normal.background = manager.gameDataRef.imgItemBottles[numBotellas];
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Key)
            {
                // The key card shows as active or disabled according to getKey.
                if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getKey() == true)
                {
                    customButton.normal.background = manager.gameDataRef.imgItemKeyCardActivo;
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemKeyCardDesactivado;
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.BombGas)
            {
                // Gas bombs, cheese and traps each use paired selected and unselected arrays
                // indexed by the count. For example, 3 gas bombs with the slot selected use
                // imgItemBombGasSelected[3].
                int numBombGas = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas();
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemBombGasUnselected[numBombGas];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemBombGasSelected[numBombGas];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Cheese)
            {
                int numQueso = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos();
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoUnselected[numQueso];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoSelected[numQueso];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Cepo)
            {
                int numCepo = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroCepo();
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoUnselected[numCepo];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoSelected[numCepo];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Invisible)
            {
                // The disabled image appears only while the slot is unselected and no disguise is
                // available. Once selected, the selected image is shown in every case.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getDisfrazDisponible() == false)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemInvisibleDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Gun1)
            {
                // Ammunition is read once and used for both the bar and the choice of image.
                int numMunicion = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun1();
                // The bar is a 6-pixel strip directly above the slot, inset 2 pixels on each side.
                // It is drawn in three layers: background, fill, then frame on top.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarSlotBackground);
                // The fill width is ammunition out of 100 applied to the inset width. Example: a
                // 64-pixel slot with 50 rounds gives 50 × 60 / 100 = 30 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    (numMunicion * (posicionSlot.width - 4f)) / 100f,
                    6f), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarFrameSlot);
                // The disabled image appears at 0 or less ammunition while the slot is unselected.
                // This matches the Gun1 condition that blocks the toggle in ShowIt.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numMunicion <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemGun1Deshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Gun2)
            {
                // Gun2 draws the same three-layer bar, using its own ammunition count and its own
                // disabled image.
                int numMunicion = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun2();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    (numMunicion * (posicionSlot.width - 4f)) / 100f,
                    6f), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numMunicion <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemGun2Deshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Hipnosis)
            {
                // Hypnosis time is shown against 15, not 100, so a value of 15 fills the bar.
                // Example: 7.5 in a 64-pixel slot gives 7.5 × 60 / 15 = 30 pixels.
                float tiempoDisponible = manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    (tiempoDisponible * (posicionSlot.width - 4f)) / 15f,
                    6f), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarFrameSlot);
                // Hypnosis shows disabled when its time is at or below 0, the same limit that
                // blocks selecting it.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (tiempoDisponible <= 0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemHipnosisDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Hamelin)
            {
                // Hamelin time is shown against 30. For example, 15 fills half the inset width.
                float tiempoDisponible = manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    (tiempoDisponible * (posicionSlot.width - 4f)) / 30f,
                    6f), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (tiempoDisponible <= 0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemHamelinDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.FastRun)
            {
                // Fast-run energy, like the healing-field and teleport energies below, is shown
                // against 100. Each one goes disabled at 0 or less.
                float energiaSuperRun = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaSuperRun();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    (energiaSuperRun * (posicionSlot.width - 4f)) / 100f,
                    6f), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaSuperRun <= 0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemFastRunDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.CampoCurativo)
            {
                // Same bar and disabled rule as fast run, using the healing-field energy.
                float energiaCampoCurativo = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaCampoCurativo();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    (energiaCampoCurativo * (posicionSlot.width - 4f)) / 100f,
                    6f), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaCampoCurativo <= 0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCampoCurativoDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Teletransported)
            {
                // Same bar and disabled rule, using teleport energy.
                float energiaTeletransporte = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaTeletransportacion();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    (energiaTeletransporte * (posicionSlot.width - 4f)) / 100f,
                    6f), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2f,
                    posicionSlot.y - 6f,
                    posicionSlot.width - 4f,
                    6f), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaTeletransporte <= 0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemTeletransporteDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Fly)
            {
                // Fly's bar is a 6-pixel-wide vertical strip placed against the slot's right edge,
                // not above it. Its fill starts at the slot's top edge.
                float energiFly = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaFly();
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width,
                    posicionSlot.y,
                    6f,
                    posicionSlot.height), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width,
                    posicionSlot.y,
                    6f,
                    (energiFly * (posicionSlot.width - 4f)) / 100f), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width,
                    posicionSlot.y,
                    6f,
                    posicionSlot.height), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiFly <= 0f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemFlyDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Jump)
            {
                // Jump uses a 10-pixel vertical strip on the slot's right edge. It draws only the
                // fill and the frame, with no background layer.
                float distanciaSalto = manager.gameDataRef.player1.GetComponent<StatePlayer>().getDistanciaSalto();
                // The fill grows from the bottom, with a distance of 200 filling the whole height.
                // Example: a 64-pixel slot with distance 100 gives porcentajeFinal 32 and
                // posicionBA 32, so the fill covers y+32 to y+64.
                float porcentajeFinal = (distanciaSalto * posicionSlot.height) / 200f;
                float posicionBA = posicionSlot.height - porcentajeFinal;
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width,
                    posicionSlot.y + posicionBA,
                    10f,
                    porcentajeFinal), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width,
                    posicionSlot.y,
                    10f,
                    posicionSlot.height), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // A distance of 1 or less shows the disabled image. This is the same limit
                    // ShowIt uses to refuse selecting Jump.
                    if (distanciaSalto <= 1f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemSaltoDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Piedra)
            {
                // The stone item shows disabled while getPiedraEncimaPlayer is false and the slot
                // is unselected.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getPiedraEncimaPlayer() == false)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemPiedraDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.CarpetBomb)
            {
                // A prepared detonation replaces the count image with the detonator image,
                // whatever the selection state. Otherwise the paired arrays are indexed by the
                // number of carpet bombs left.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                {
                    int numMaximoCarpetBomb = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumCarpetBombs();
                    if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombUnselected[numMaximoCarpetBomb];
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombSelected[numMaximoCarpetBomb];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCarpetBombDetonador;
                }
            }
            else
            {
                // All other types, such as Key-less generic items, use the shared tables indexed
                // through Metodos.conver of the item type, choosing the selected or unselected
                // table by the slot's state.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
                }
            }
        }

    }
}
