/*
 * Runs the level-two play state in which the first of three characters is the one under control,
 * as an IStateBase handed a StateManager. The constructor points the player camera at that
 * character and marks it as the only selected one. On the level's first entry it also places all
 * three characters and wakes the boss. StateUpdate watches for game over and a dead boss, then
 * keeps the camera framed between the character and the boss. ShowIt draws the HUD, reads the
 * on-screen buttons and the 1/2/3 and Q/W/E keys, and selects or clears items. Both methods share
 * the shake offset, and every other piece of game state is reached through the manager's
 * gameDataRef.
 */
using Assets.Code.Data;
using Assets.Code.Interfaces;
using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Sonido;
using Assets.Code.Characters;
using Assets.Code.Boss;
using Assets.Code.Boss.IA;
using Assets.Code.Camaras;
using Assets.Code.Mouse;
using UnityEngine.SceneManagement;

namespace Assets.Code.States
{
    /// <summary>
    /// State object kept by StateManager; whenever it hands control to another state it does so by
    /// building that state and passing it to manager.SwitchState, after which this object is no
    /// longer the active state.
    /// </summary>
    public class PlayStateScene2_1 : IStateBase
    {
        /// <summary>
        /// Owning state machine; every character, camera, texture and GUI rectangle used below is
        /// reached through its gameDataRef.
        /// </summary>
        StateManager manager;

        /// <summary>
        /// Set in ShowIt from the boss's playerVisto() result, which turns on at most one of the
        /// three flags; a set flag swaps that character's switch button to its alarm texture.
        /// </summary>
        bool player1Visto;
        bool player2Visto;
        bool player3Visto;

        /// <summary>
        /// Seconds of deltaTime accumulated since game over was first seen; it starts at 0 in the
        /// constructor and only grows while the game is over.
        /// </summary>
        float controlTiempo;

        /// <summary>
        /// Slot 0, 1 or 2 whose button or hotkey fired during the current ShowIt call, or -1 when
        /// none did; it is cleared every call so a press is handled exactly once.
        /// </summary>
        int idSlotPulsado;
        /// <summary>
        /// True when the slot press came together with a left mouse release in the same call;
        /// CarpetBomb detonation requires it, so a hotkey press alone never detonates.
        /// </summary>
        bool boton0Pulsado;

        bool subirInclinacion;
        bool bajarInclinacion;

        /// <summary>
        /// Scratch result of Metodos.getKeyPress, reassigned right before each button so every
        /// button is paired only with its own key.
        /// </summary>
        bool pressKey;

        /// <summary>
        /// Boss position minus player 1's position with the player's height set to zero; recomputed
        /// on every StateUpdate and used for both the camera offset and the camera angle.
        /// </summary>
        Vector3 vectorPlayerBoss;

        /// <summary>
        /// Vertical camera shake started by the boss's vertical mallet impact:
        /// desplazamientoAgitarCamara is the current offset, it moves 0.1 per ShowIt call in the
        /// direction held by sentidoDesplazamientoAgitarCamara (+1 or -1), and the limit it must
        /// pass shrinks on every reversal until it reaches zero.
        /// </summary>
        bool agitarCamara;
        float controlTiempoAgitarCamara;
        float desplazamientoAgitarCamara;
        float limiteDesplazamientoAgitarCamara;
        int sentidoDesplazamientoAgitarCamara;

        /// <summary>
        /// Runs every time control passes to player 1 in this level, including returns from the
        /// other characters' states, so the one-time level setup inside is gated by the stored
        /// level-two progress.
        /// </summary>
        public PlayStateScene2_1(StateManager managerRef)
        {
            this.manager = managerRef;

            // Switches to the player camera at distance 15 with zoom allowed and rotation locked;
            // the zoom permission may be narrowed just below.
            this.manager.gameDataRef.controlDeCamaras.switchCamera(Camaras.NameCamara.PlayerCam);

            this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().setDistancia(15.0f);

            // Zoom and rotation flags set here are only the starting values; ShowIt rewrites them
            // whenever an item is selected or when nothing is selected.
            this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
            this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = false;

            // slotSeleccionado returns -1 when no item is selected; otherwise the item type in
            // that slot decides through Metodos.allowZooming whether zoom stays enabled, so an
            // item picked before switching characters keeps its camera rule.
            int id = this.manager.gameDataRef.player1.GetComponent<StatePlayer>().slotSeleccionado();

            if (id != -1)
            {
                this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = Metodos.allowZooming(this.manager.gameDataRef.tSlotsP1[id]);
            }

            // Resets the cursor to the normal image, with its hotspot at the texture's top-left
            // corner.
            Cursor.SetCursor(this.manager.gameDataRef.imgCurNormal, new Vector2(0.0f, 0.0f), CursorMode.Auto);

            // Tells the background music component that level two is being played.
            this.manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.Level2;

            // GUI elements are initialised before any ShowIt call draws them.
            ElementosGUI.inicializarGUI(managerRef);

            // Only player 1 gets the selected base model and selection flag; players 2 and 3 are
            // cleared so exactly one character reads as selected.
            this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
            this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

            this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(true);
            this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);

            // Records the controlled character as 1 (numbering is 1-based) and turns
            // multi-selection off, since this state drives a single character.
            this.manager.gameDataRef.playerSeleccionado = 1;

            this.manager.gameDataRef.seleccionMultipleHabilitada = false;

            // Progress 0 means the level is entered for the first time: the block places the three
            // characters, starts the boss and then stores 1, so later returns to this state, for
            // example after switching back from player 2, skip it and keep the current positions.
            if (this.manager.gameDataRef.getEstadoLevel2() == 0)
            {
                // The NavMesh agents are turned off while their transforms are moved, because an
                // enabled agent controls its object's position; all three are turned back on once
                // every character is placed.
                this.manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
                this.manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
                this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;

                // Each character starts on the last waypoint of its own preparation path; an empty
                // path array would throw here because Length - 1 is -1.
                this.manager.gameDataRef.player1.transform.position = this.manager.gameDataRef.trayectoriaPlayer1Level2Preparacion[this.manager.gameDataRef.trayectoriaPlayer1Level2Preparacion.Length - 1].position;
                this.manager.gameDataRef.player2.transform.position = this.manager.gameDataRef.trayectoriaPlayer2Level2Preparacion[this.manager.gameDataRef.trayectoriaPlayer2Level2Preparacion.Length - 1].position;
                this.manager.gameDataRef.player3.transform.position = this.manager.gameDataRef.trayectoriaPlayer3Level2Preparacion[this.manager.gameDataRef.trayectoriaPlayer3Level2Preparacion.Length - 1].position;

                // The waypoint's local rotation is copied too, so each character faces the way its
                // path's last point faces.
                this.manager.gameDataRef.player1.transform.localEulerAngles = this.manager.gameDataRef.trayectoriaPlayer1Level2Preparacion[this.manager.gameDataRef.trayectoriaPlayer1Level2Preparacion.Length - 1].transform.localEulerAngles;
                this.manager.gameDataRef.player2.transform.localEulerAngles = this.manager.gameDataRef.trayectoriaPlayer2Level2Preparacion[this.manager.gameDataRef.trayectoriaPlayer2Level2Preparacion.Length - 1].transform.localEulerAngles;
                this.manager.gameDataRef.player3.transform.localEulerAngles = this.manager.gameDataRef.trayectoriaPlayer3Level2Preparacion[this.manager.gameDataRef.trayectoriaPlayer3Level2Preparacion.Length - 1].transform.localEulerAngles;

                this.manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
                this.manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
                this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;

                // The boss controller is enabled and put in the VIGILANCIA state only on this
                // first entry; later entries leave the boss in whatever state it reached.
                this.manager.gameDataRef.boss.GetComponent<NPCController>().enabled = true;

                this.manager.gameDataRef.boss.GetComponent<NPCController>().setEstadoBoss(Boss.EstadoBoss.VIGILANCIA);

                // Storing 1 here is what makes every later construction of this state skip the
                // placement block above.
                this.manager.gameDataRef.setEstadoLevel2(1);
            }

            // Per-state fields start cleared; the shake limit of 1.0 set here is replaced by 1.6
            // whenever a shake is actually triggered.
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;

            controlTiempo = 0.0f;

            idSlotPulsado = -1;
            boton0Pulsado = false;

            subirInclinacion = false;
            bajarInclinacion = false;

            agitarCamara = false;
            controlTiempoAgitarCamara = 0.0f;
            desplazamientoAgitarCamara = 0.0f;
            limiteDesplazamientoAgitarCamara = 1.0f;

            // Removes any aiming trajectory left from the previous state; this use is
            // null-checked, unlike the uses in ShowIt, so a missing trajectory object does not
            // stop the state from starting.
            if (this.manager.gameDataRef.mouseController.trayectoria != null && this.manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
            {
                this.manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
            }

            Metodos.desactivarOpcionesConTirosParabolicos(this.manager);
        }

        /// <summary>
        /// Per-frame logic: handles game over and boss death, then re-aims the player camera. It
        /// reads desplazamientoAgitarCamara, which ShowIt advances, so the shake shows up through
        /// the camera target offset.
        /// </summary>
        public void StateUpdate()
        {
            // On game over controlFinalPartida runs on every call; once more than 1.5 seconds of
            // deltaTime have accumulated (about 91 calls at 60 fps) the state hands off. The
            // method does not return after switching, so the code below still runs in that same
            // call.
            if (this.manager.gameDataRef.getGameOver())
            {
                Metodos.controlFinalPartida(this.manager);

                if (controlTiempo > 1.5f)
                {
                    // Mouse control, the three NavMesh agents and the three character controllers
                    // are disabled before the switch, so nothing moves during the game-over
                    // travelling.
                    this.manager.GetComponent<ControlMouse>().enabled = false;
                    this.manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
                    this.manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
                    this.manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;
                    this.manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
                    this.manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
                    this.manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

                    this.manager.SwitchState(new TravellingGameOver(this.manager));
                }
                else
                {
                    controlTiempo += Time.deltaTime;
                }
            }

            // A dead boss switches to TravellingBossDead; this check runs on every call, game over
            // included.
            if (this.manager.gameDataRef.boss.GetComponent<StateEnemy>().estaMuerto())
            {
                manager.SwitchState(new TravellingBossDead(manager));
            }

            // Only the player's height is zeroed; the boss's y stays in the vector, so a raised
            // boss tilts both the offset direction and the measured angle.
            vectorPlayerBoss = this.manager.gameDataRef.boss.transform.position - new Vector3(this.manager.gameDataRef.player1.transform.position.x, 0.0f, this.manager.gameDataRef.player1.transform.position.z);

            // backDistance falls linearly with the horizontal boss-to-player distance d: 2.0 - d *
            // 1.2 / 40, a drop of 0.03 per unit. For d = 0 it is 2.0, for d = 20 it is 1.4, for d
            // = 40 it is 0.8.
            this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().backDistance = 2.0f - (0.0f + Vector2.Distance(
                new Vector2(this.manager.gameDataRef.boss.transform.position.x, this.manager.gameDataRef.boss.transform.position.z),
                new Vector2(this.manager.gameDataRef.player1.transform.position.x, this.manager.gameDataRef.player1.transform.position.z))) * 1.2f / 40.0f;

            // The camera target is pushed 8 units from the player toward the boss, plus the
            // current vertical shake offset; when boss and player coincide the normalized vector
            // is zero and only the shake remains.
            this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().targetCenterOffset = 8.0f * vectorPlayerBoss.normalized + Vector3.up * desplazamientoAgitarCamara;

            // Vector3.Angle gives an unsigned 0 to 180 degrees from world +z; the sign becomes
            // negative when the boss lies on the -x side, giving a signed heading. Example: boss
            // 10 units along +x gives 90, along -x gives -90, straight along +z gives 0.
            float anguloBossPortagonista = Vector3.Angle(vectorPlayerBoss, Vector3.forward);

            if (Vector3.Dot(vectorPlayerBoss, Vector3.right) < 0.0f)
            {
                anguloBossPortagonista *= -1.0f;
            }

            this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().setTargetAngle(anguloBossPortagonista);
        }

        /// <summary>
        /// Draws the HUD and handles its input; its GUI.Button and GUI.DrawTexture calls only work
        /// inside Unity's OnGUI pass. Order: advance the shake, draw the three character-switch
        /// buttons, draw the energy bars, draw and read player 1's item slots, apply the pressed
        /// slot or, with no press, clear effects when nothing is selected, and finally draw the
        /// main-menu button.
        /// </summary>
        public void ShowIt()
        {
            // The boss raises a flag on a vertical mallet impact; it is consumed here by setting
            // it back to false, so one impact starts one shake, restarting from offset 0 upward
            // with a limit of 1.6.
            if (manager.gameDataRef.boss.GetComponent<StateEnemy>().getImpactoGolpeMazoVertical())
            {
                manager.gameDataRef.boss.GetComponent<StateEnemy>().setImpactoGolpeMazoVertical(false);

                controlTiempoAgitarCamara = 0.0f;
                desplazamientoAgitarCamara = 0.0f;
                sentidoDesplazamientoAgitarCamara = 1;
                limiteDesplazamientoAgitarCamara = 1.6f;

                agitarCamara = true;
            }

            // Each call moves the offset 0.1 in the current direction; once it passes the limit
            // the direction flips and the limit drops by 0.2. Trace: rise just past 1.6, fall just
            // past -1.4, rise just past 1.2, and so on, ending after about eight reversals
            // depending on float rounding. The step is per call, not per second, so the shake
            // speed follows how often ShowIt runs.
            if (agitarCamara)
            {
                controlTiempoAgitarCamara += Time.deltaTime;

                desplazamientoAgitarCamara += 0.1f * sentidoDesplazamientoAgitarCamara;

                if ((sentidoDesplazamientoAgitarCamara == 1 && desplazamientoAgitarCamara > limiteDesplazamientoAgitarCamara)
                    || (sentidoDesplazamientoAgitarCamara == -1 && desplazamientoAgitarCamara < -limiteDesplazamientoAgitarCamara))
                {
                    sentidoDesplazamientoAgitarCamara *= -1;

                    limiteDesplazamientoAgitarCamara -= 0.2f;

                    if (limiteDesplazamientoAgitarCamara <= 0.0f)
                    {
                        agitarCamara = false;
                    }
                }
            }

            // The seen flags are rebuilt from scratch on every call; playerVisto() is compared
            // with 1, 2 and 3 in turn, and any other value leaves all three false.
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;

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

            // Player 1's switch button uses the selected image variants while players 2 and 3 use
            // the unselected ones, matching that player 1 is the controlled character here; the
            // alarm variant appears while the boss sees player 1.
            manager.gameDataRef.rectSwitchPlayer1.activo = true;

            if (player1Visto)
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1SelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1SelectNOAlarm;
            }

            pressKey = Metodos.getKeyPress(KeyCode.Alpha1);

            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    // GUI.Button alone reports a click, but the switch also needs the left mouse
                    // button released in the same call, unless the hotkey fired; during game over
                    // the press does nothing.
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(this.manager);

                        // Pressing the already active character's button re-enters player 1's
                        // state PlayStateScene2_0 after recolocarPlayer0, rather than staying in
                        // this state.
                        manager.gameDataRef.mouseController.recolocarPlayer0();

                        manager.SwitchState(new PlayStateScene2_0(manager));
                    }
                }
            }

            // Player 2's button, with key 2, leads to PlayStateScene2_2; before switching, the
            // player 2 camera takes the current player camera angle so the view keeps its
            // orientation across the switch.
            manager.gameDataRef.rectSwitchPlayer2.activo = true;

            if (player2Visto)
            {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectNOAlarm;
            }

            pressKey = Metodos.getKeyPress(KeyCode.Alpha2);

            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2) || pressKey)
            {
                if (!manager.gameDataRef.getGameOver())
                {
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(this.manager);

                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.Player2Cam].GetComponent<DefaultCam1>().setAngle(
                            this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().getAngle());

                        manager.SwitchState(new PlayStateScene2_2(manager));

                        // playerSeleccionado changes only after SwitchState returns, so the new
                        // state's constructor runs before this value is updated.
                        manager.gameDataRef.playerSeleccionado = 2;
                    }
                }
            }

            // Player 3's button follows the same pattern with key 3, PlayStateScene2_3 and the
            // player 3 camera.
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
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(this.manager);

                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.Player3Cam].GetComponent<DefaultCam1>().setAngle(
                            this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().getAngle());

                        manager.SwitchState(new PlayStateScene2_3(manager));

                        manager.gameDataRef.playerSeleccionado = 3;
                    }
                }
            }

            // Energy is truncated to int and read as a percentage: each bar's width is energy *
            // fullWidth / 100, so 45.7 energy on a 200-pixel bar becomes 45 and draws 90 pixels.
            int energiaPlayer1 = (int)this.manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
            int energiaPlayer2 = (int)this.manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
            int energiaPlayer3 = (int)this.manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();

            GUI.DrawTexture(
                new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y,
                energiaPlayer1 * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width / 100.0f, manager.gameDataRef.posMiniBarraEnergiaPlayer1.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer1, ScaleMode.StretchToFill);

            GUI.DrawTexture(
                new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y,
                energiaPlayer2 * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width / 100.0f, manager.gameDataRef.posMiniBarraEnergiaPlayer2.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer2, ScaleMode.StretchToFill);

            GUI.DrawTexture(
                new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y,
                energiaPlayer3 * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width / 100.0f, manager.gameDataRef.posMiniBarraEnergiaPlayer3.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer3, ScaleMode.StretchToFill);

            // While player 1 is hidden every item is deselected, no slot UI is drawn and the
            // pressed-slot fields are cleared, so the dispatch below always takes the no-press
            // branch.
            if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getEscondido())
            {
                manager.gameDataRef.player1.GetComponent<StatePlayer>().deseleccionarItems();
                idSlotPulsado = -1;
                boton0Pulsado = false;
            }
            else
            {
                // The base panel and player 1's portrait button are drawn only while the character
                // is visible.
                GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);

                manager.gameDataRef.rectItemBasePlayer.activo = true;

                manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = manager.gameDataRef.imgItemBasePlayer1;

                // The portrait button resets zoom distance to 15 and backDistance to 1.2;
                // StateUpdate recomputes backDistance from the boss distance on its next call, so
                // that part lasts only until then.
                if (GUI.Button(manager.gameDataRef.rectItemBasePlayer.rect, string.Empty, manager.gameDataRef.customButtonRestaurarDistanciaCamara))
                {
                    this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().setDistancia(15.0f);
                    this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().backDistance = 1.2f;
                }

                // Larger energy bar inside the base panel, using the same percent scaling as the
                // mini bar above.
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y,
                    energiaPlayer1 * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100.0f, manager.gameDataRef.rectItemBaseBarEnergy.rect.height),
                    manager.gameDataRef.imgItemBaseBarEnergyPlayer1);

                // Cleared before reading the slots so only a press in this call counts; if several
                // slots fire in one call the last one checked wins, e.g. Q and E together give
                // slot 2.
                idSlotPulsado = -1;
                boton0Pulsado = false;

                // Slots holding tipoItem.None draw no button. The keys Q, W and E map to slots 0,
                // 1 and 2.
                if (manager.gameDataRef.tSlotsP1[0] != Otros.tipoItem.None)
                {
                    manager.gameDataRef.rectItem0.activo = true;

                    // The slot texture is chosen before the button is drawn, so the button shows
                    // the current stock and selection state in the same call.
                    establecerImagenSlot(0, manager.gameDataRef.customButtonItem0, manager.gameDataRef.rectItem0.rect);

                    pressKey = Metodos.getKeyPress(KeyCode.Q);

                    //GUI.Button nos devuelve un boleano indicando si el boton ha sido pulsado
                    if (GUI.Button(manager.gameDataRef.rectItem0.rect, string.Empty, manager.gameDataRef.customButtonItem0) || pressKey)
                    {
                        // During game over slot presses are ignored and idSlotPulsado stays -1.
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = 0;

                            // Records whether the press was a left mouse release; a Q press with
                            // no mouse release leaves it false.
                            boton0Pulsado = Input.GetMouseButtonUp(0);
                        }
                    }
                }

                // Slot 1, read with W, handled the same way as slot 0.
                if (manager.gameDataRef.tSlotsP1[1] != Otros.tipoItem.None)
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

                // Slot 2, read with E, handled the same way as slot 0.
                if (manager.gameDataRef.tSlotsP1[2] != Otros.tipoItem.None)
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

            // A slot was pressed this call: the item type decides whether cambiarEstadoItem is
            // called, and then, if the slot ends up selected, the camera and effects are
            // configured for that item.
            if (idSlotPulsado != -1)
            {
                // Fly: when already selected it changes only while player 1 levitates on a valid
                // trajectory, after levitation is released; when not selected it changes only
                // while fly energy is above zero. Selected but not levitating does nothing.
                if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly)
                {
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                    {
                        if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando() && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                        {
                            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();

                            manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                        }
                    }
                    else if (!(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaFly() <= 0.0f))
                    {
                        // Reached only for an unselected Fly slot with fly energy left.
                        manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                    }
                }
                else if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CarpetBomb)
                {
                    // CarpetBomb first leaves a valid levitation. With a detonation prepared, a
                    // press that came with a left mouse release detonates, and the slot is
                    // deselected either way; otherwise the slot changes only while at least one
                    // bomb remains.
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando()
                        && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                    {
                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                    }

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
                        manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                    }
                }
                else
                {
                    // Every other item: a levitation on a valid trajectory is ended first, then
                    // cambiarEstadoItem runs unless one of the guards below blocks it.
                    if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando()
                        && manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                    {
                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                    }

                    // Guards: no change while levitating on an invalid trajectory, since the
                    // release above only covers valid ones; Bottle never changes here; BombGas,
                    // Cheese, Cepo and both guns need a count above zero; Hipnosis, Hamelin,
                    // FastRun, CampoCurativo and Teletransported need time or energy above zero;
                    // Jump needs a distance above 1.0; Invisible needs the disguise; Piedra needs
                    // a stone above the player. Key and unlisted types pass through.
                    if (!(manager.gameDataRef.player1.GetComponent<StatePlayer>().getLevitando()
                        && !manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Bottle)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.BombGas
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas() <= 0)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cheese
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos() <= 0)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun1
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun2
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun2() <= 0)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Invisible && !manager.gameDataRef.player1.GetComponent<StatePlayer>().getDisfrazDisponible())
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hipnosis
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis() <= 0.0f)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Hamelin
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHamelin() <= 0.0f)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.FastRun
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaSuperRun() <= 0.0f)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CampoCurativo
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaCampoCurativo() <= 0.0f)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Teletransported
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0.0f)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Jump && manager.gameDataRef.player1.GetComponent<StatePlayer>().getDistanciaSalto() <= 1.0f)
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Piedra && !manager.gameDataRef.player1.GetComponent<StatePlayer>().getPiedraEncimaPlayer())
                        && !(manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cepo
                            && manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroCepo() <= 0))
                    {
                        manager.gameDataRef.player1.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                    }
                }

                // Runs after the change above, so it sees the new selection. Hypnosis, Hamelin and
                // invisibility are switched off first, so only the one matching the chosen item is
                // turned back on below and picking any other item ends them.
                if (manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                {
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(false);
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().hacerInvisible(false);

                    // Teletransported acts without aiming: zoom and rotation are allowed and any
                    // mouse trajectory is removed.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Teletransported)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Gun1 also halts the NavMesh agent's current path, calling Stop only when the
                    // agent is enabled.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun1)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // FastRun, Key, Bottle, CampoCurativo, Hipnosis, Hamelin and CarpetBomb share
                    // the non-aimed setup: zoom and rotation on, mouse trajectory removed.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.FastRun)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Invisible removes both the mouse trajectory and the levitation trajectory
                    // before making player 1 invisible.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Invisible)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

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
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Bottle)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CampoCurativo)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Gun2 mirrors Gun1: zoom and rotation on, agent halted when enabled,
                    // trajectory removed.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Gun2)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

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
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        // Turned on after the reset at the top of this block turned it off, so
                        // selecting Hipnosis leaves only the hypnosis field active.
                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(true);
                    }

                    // Cheese, Jump, BombGas and Piedra are aimed items: zoom is disabled, the
                    // agent is halted when enabled, and a mouse trajectory is created only if none
                    // is active, so repeated presses do not stack effects.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cheese)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = false;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }

                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Jump)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = false;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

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
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        // The Hamelin follower count is reset to 0 before the effect starts.
                        manager.gameDataRef.player1.GetComponent<StatePlayer>().setNumSeguidoresHamelin(0);

                        manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(true);
                    }

                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.BombGas)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = false;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }

                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    // Cepo halts the agent like the guns but drops the trajectory instead of
                    // creating one.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Cepo)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Fly disables zoom and drops the mouse trajectory; the levitation trajectory
                    // is created only when none exists, which keeps a repeated press from calling
                    // flotarEnElAire again.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Fly)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = false;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        if (!manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
                        {
                            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().instanciarEfectoTrayectoria();

                            // flotarEnElAire receives a height 4 units above player 1's current y.
                            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().flotarEnElAire(0, manager.gameDataRef.player1.transform.position.y + 4.0f, Vector3.zero);
                        }
                    }

                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.Piedra)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = false;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled)
                        {
                            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().Stop();
                        }

                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }

                    // CarpetBomb needs no trajectory; detonation itself is handled in the dispatch
                    // above.
                    if (manager.gameDataRef.tSlotsP1[idSlotPulsado] == tipoItem.CarpetBomb)
                    {
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                        this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                }
            }
            else
            {
                // No press this call: when player 1 has no selected item, zoom and rotation come
                // back, the mouse trajectory is removed and invisibility, hypnosis and Hamelin are
                // ended. This runs on every such call, so an item deselected elsewhere loses its
                // effects on the next call.
                int itemSeleccionadoPlayer1 = manager.gameDataRef.player1.GetComponent<StatePlayer>().slotSeleccionado();

                if (itemSeleccionadoPlayer1 == -1)
                {
                    this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowZooming = true;
                    this.manager.gameDataRef.controlDeCamaras.gameCameras[(int)NameCamara.PlayerCam].GetComponent<DefaultCam1>().allowRotation = true;

                    if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                    {
                        manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                    }

                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().hacerInvisible(false);
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().efectoHamelin(false);
                }
            }

            // The main-menu button is drawn last, over the rest of the HUD, and is handed this
            // state.
            ElementosGUI.mostrarBotonMenuPrincipal(manager, this);
        }

        /// <summary>
        /// Sets a slot button's background from player 1's item in that slot and, for metered
        /// items, also draws a small bar next to the slot. It only writes the style; ShowIt draws
        /// the button itself right after.
        /// </summary>
        void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot)
        {
            // Counted items index their image arrays by the current count, e.g. 3 bottles show
            // imgItemBottles[3], so each array needs an entry for every count that can occur, zero
            // included.
            if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Bottle)
            {
                int numBottles = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBotellas();
                customButton.normal.background = manager.gameDataRef.imgItemBottles[numBottles];
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Key)
            {
                // The key card shows active or inactive by whether player 1 holds the key;
                // selection does not change its image.
                if (manager.gameDataRef.player1.GetComponent<StatePlayer>().getKey())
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
                int numBombGas = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas();

                // BombGas, Cheese and Cepo each use a selected and an unselected array, both
                // indexed by count.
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
                int numCheeses = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos();

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoUnselected[numCheeses];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoSelected[numCheeses];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Cepo)
            {
                int numCepos = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroCepo();

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoUnselected[numCepos];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoSelected[numCepos];
                }
            }
            else if (manager.gameDataRef.tSlotsP1[idSlot] == tipoItem.Invisible)
            {
                // Invisible shows its disabled image only when unselected and no disguise is
                // available, matching the guard that blocks selecting it.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().getDisfrazDisponible())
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
                // Gun bars sit in a 6-pixel strip just above the slot, inset 2 pixels on each
                // side, drawn as background, fill, then frame so the frame covers the fill edge.
                // Fill width is ammo * (width - 4) / 100: a 64-pixel slot with 50 ammo fills 30
                // pixels.
                int numMunition = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun1();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, numMunition * (posicionSlot.width - 4.0f) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                // An unselected gun with no ammo shows its disabled image, the same condition that
                // blocks selecting it in ShowIt.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numMunition <= 0)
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
                // Gun2 uses the same bar and rules with its own ammo count and disabled image.
                int numMunition = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumMunitionGun2();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, numMunition * (posicionSlot.width - 4.0f) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numMunition <= 0)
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
                // Hypnosis time is scaled against 15 instead of 100, so 7.5 remaining fills half
                // the bar.
                float numEnergiaHipnosis = manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, numEnergiaHipnosis * (posicionSlot.width - 4.0f) / 15.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numEnergiaHipnosis <= 0.0f)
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
                // Hamelin time is scaled against 30, so 15 remaining fills half the bar.
                float numEnergiaHamelin = manager.gameDataRef.player1.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, numEnergiaHamelin * (posicionSlot.width - 4.0f) / 30.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numEnergiaHamelin <= 0.0f)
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
                // FastRun energy uses the 0 to 100 scale, and zero energy shows the disabled
                // image.
                float numEnergiaFastRun = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaSuperRun();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, numEnergiaFastRun * (posicionSlot.width - 4.0f) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numEnergiaFastRun <= 0.0f)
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
                // CampoCurativo follows the same 0 to 100 bar and disabled rule.
                float numEnergiaCampoCurativo = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaCampoCurativo();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, numEnergiaCampoCurativo * (posicionSlot.width - 4.0f) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numEnergiaCampoCurativo <= 0.0f)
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
                // Teletransported follows the same 0 to 100 bar and disabled rule.
                float numEnergiaTeletransported = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaTeletransportacion();

                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, numEnergiaTeletransported * (posicionSlot.width - 4.0f) / 100.0f, 6.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6.0f, posicionSlot.width - 4.0f, 6.0f), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numEnergiaTeletransported <= 0.0f)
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
                // Fly draws a 6-pixel-wide vertical bar on the slot's right edge; its fill height
                // is energy * (width - 4) / 100, measured from the slot's top.
                float numEnergiaFly = manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergiaFly();

                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 6.0f, posicionSlot.height), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 6.0f, numEnergiaFly * (posicionSlot.width - 4.0f) / 100.0f), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 6.0f, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numEnergiaFly <= 0.0f)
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
                // Jump draws a 10-pixel bar on the right edge that fills from the bottom: fill =
                // distance * height / 200, moved down by height - fill. With a 64-pixel slot and
                // distance 100 the fill is 32 pixels starting 32 pixels down. Distance 1.0 or less
                // shows the disabled image, the threshold ShowIt uses.
                float numAlturaSalto = manager.gameDataRef.player1.GetComponent<StatePlayer>().getDistanciaSalto();
                float numEnergiaJump = (numAlturaSalto) * posicionSlot.height / 200.0f;
                float despJump = posicionSlot.height - numEnergiaJump;

                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + despJump, 10.0f, numEnergiaJump), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10.0f, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (numAlturaSalto <= 1.0f)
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
                // Piedra is disabled while unselected unless a stone is above player 1, the same
                // condition that gates selecting it.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().getPiedraEncimaPlayer())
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
                // While a detonation is prepared the slot always shows the detonator, whatever the
                // selection; otherwise the image comes from the count-indexed arrays.
                if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                {
                    int numCarpetBombs = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumCarpetBombs();

                    if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombUnselected[numCarpetBombs];
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombSelected[numCarpetBombs];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCarpetBombDetonador;
                }
            }
            else if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
            {
                // Every remaining item uses the shared selected and unselected tables, indexed
                // through Metodos.conver of the item type.
                customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
            }
            else
            {
                customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[idSlot])];
            }
        }
    }
}
