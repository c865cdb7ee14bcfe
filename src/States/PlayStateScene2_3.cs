/*
 * Runs the play state in which player3 is the controlled character, set up so camera 3 follows it
 * and keeps the boss in view. The constructor switches to camera 3 and marks player3 as the only
 * selected model. StateUpdate then keeps that camera behind player3, facing the boss, and hands
 * off to the game-over or boss-dead travelling states. ShowIt draws the GUI, turns clicks and the
 * 1/2/3 and Q/W/E keys into state switches and item actions, and advances a camera shake that
 * StateUpdate feeds into the camera offset. For each item slot, establecerImagenSlot picks the
 * icon and draws any charge bar before ShowIt draws the slot's button.
 */
using UnityEngine;

using Assets.Code.Otros;
using Assets.Code.Boss.IA;
using Assets.Code.Boss;
using Assets.Code.Mouse;
using Assets.Code.Otros.Torreta;
using Assets.Code.Characters;

namespace Assets.Code.States
{
    /// <summary>
    /// State object that Data.StateManager runs through the Interfaces.IStateBase members; every
    /// piece of game data is reached through manager.gameDataRef, and leaving the state always goes
    /// through manager.SwitchState with a newly built state.
    /// </summary>
    public class PlayStateScene2_3 : Interfaces.IStateBase
    {

        //Attributes
        private Data.StateManager manager;
        private GameObject player;
        private bool mostrarMapa2D;
        private float controlTiempo;
        private bool empiezaJuego;
        private bool primeraVez;
        private bool cargandoEscena;
        /// <summary>
        /// Reset at the start of the player-visibility check in every ShowIt call; at most one of
        /// the three is set there, from the value returned by the boss's
        /// NPCController.playerVisto().
        /// </summary>
        private bool player1Visto;
        private bool player2Visto;
        private bool player3Visto;
        /// <summary>
        /// Slot index (0 to 3) whose button or hotkey fired during the current ShowIt call, or -1
        /// when none did; if several fire in one call, the slot checked last wins.
        /// </summary>
        private int idSlotPulsado;
        /// <summary>
        /// True only when the slot press came with a left-mouse release in the same call; a hotkey
        /// press leaves it false, which the CarpetBomb handling uses to choose between detonating
        /// and removing.
        /// </summary>
        private bool boton0Pulsado;
        private bool subirInclinacion;
        private bool bajarInclinacion;
        /// <summary>
        /// Scratch value reused for each hotkey check in ShowIt, holding the result of
        /// Metodos.getKeyPress for the key just tested.
        /// </summary>
        private bool pressKey;
        /// <summary>
        /// Boss position minus player3's (or its head's) x/z with y zeroed, so its y component is
        /// the boss's own height; StateUpdate uses it for the camera offset direction and the yaw
        /// angle.
        /// </summary>
        private Vector3 vectorPlayerBoss;
        /// <summary>
        /// While true, ShowIt moves desplazamientoAgitarCamara back and forth between +limit and
        /// -limit, shrinking the limit on each reversal until it reaches zero.
        /// </summary>
        private bool agitarCamara;
        private float controlTiempoAgitarCamara;
        /// <summary>
        /// Vertical offset added to camera 3's targetCenterOffset in StateUpdate; it keeps its last
        /// value after the shake ends until the next impact resets it to 0.
        /// </summary>
        private float desplazamientoAgitarCamara;
        /// <summary>
        /// Current half-amplitude of the shake; the constructor sets it to 1 and each impact sets
        /// it to 1.6.
        /// </summary>
        private float limiteDesplazamientoAgitarCamara;
        /// <summary>
        /// +1 while the offset rises and -1 while it falls; flipped each time the offset passes the
        /// current limit.
        /// </summary>
        private int sentidoDesplazamientoAgitarCamara;

        //Methods
        public PlayStateScene2_3(Data.StateManager managerRef)
        {

            // Kept so that StateUpdate and ShowIt can reach gameDataRef and SwitchState.
            this.manager = managerRef;

            // Index 3 of gameCameras is the camera used for player3 throughout this class;
            // StateUpdate and ShowIt read and write only that DefaultCam1 for its view.
            manager.gameDataRef.controlDeCamaras.switchCamera(3);//Player 3
            // Initial framing: distance 15, zoom allowed and rotation blocked; ShowIt later
            // re-enables rotation when an item is chosen or none is selected.
            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().setDistancia(15f);
            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = false;

            //Si el RobHit3 no está agachado la cámara lo trata como objetivo, si no como target la cabeza
            if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
            {
                // Not docked means the head is detached, so the camera targets the head transform;
                // when docked the target set here is left unchanged.
                manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().setTargetCenter(manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().transform);
            }

            // Index of the item already selected on player3, or -1 when none; a selected item
            // carries over into this state.
            int slotSeleccionado = manager.gameDataRef.player3.GetComponent<StatePlayer>().slotSeleccionado();
            if (slotSeleccionado != -1)
            {
                // When an item is already selected, Metodos.allowZooming decides zoom for that
                // slot's tipoItem, overriding the true set just above.
                manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming =
                    Metodos.allowZooming(manager.gameDataRef.tSlotsP3[slotSeleccionado]);
            }

            // Resets the cursor to the normal image with its hotspot at the top-left corner.
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

            // Prepares the shared GUI elements for this manager before the first ShowIt call.
            ElementosGUI.inicializarGUI(managerRef);

            // Only player3 gets the base-model flag; the other two are cleared so that exactly one
            // robot shows as selected.
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);

            // Same one-of-three rule for the per-player selection flag.
            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(true);

            // Records player 3 as active and turns multiple selection off, because this state
            // controls a single robot.
            manager.gameDataRef.playerSeleccionado = 3;
            manager.gameDataRef.seleccionMultipleHabilitada = false;
            primeraVez = true;
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;
            controlTiempo = 0f;
            // No slot pressed yet; ShowIt recomputes this value on every call.
            idSlotPulsado = -1;
            boton0Pulsado = false;
            subirInclinacion = false;
            bajarInclinacion = false;
            agitarCamara = false;
            controlTiempoAgitarCamara = 0f;
            desplazamientoAgitarCamara = 0f;
            // Starting amplitude of 1; agitarCamara is false, so no shake runs until the boss
            // reports an impact.
            limiteDesplazamientoAgitarCamara = 1f;
            // Any mouse trajectory effect left by the previous state is destroyed, but only when
            // the trajectory object exists and reports itself active.
            if (manager.gameDataRef.mouseController.trayectoria != null && manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
            {
                manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
            }

            // Turns off the options that use parabolic throws when this state is entered.
            Metodos.desactivarOpcionesConTirosParabolicos(manager);
        }

        /// <summary>
        /// Called once per update by the state manager; it handles the end-of-game and boss-death
        /// switches and then aims camera 3 at the boss from behind player3.
        /// </summary>
        public void StateUpdate()
        {
            // Once the game is over, Metodos.controlFinalPartida runs on every update, and the
            // switch to TravellingGameOver waits until about 1.5 seconds of deltaTime have built
            // up in controlTiempo.
            if (manager.gameDataRef.getGameOver())
            {
                Metodos.controlFinalPartida(manager);
                // Example: at 60 fps each step adds about 0.0167, so roughly 90 updates pass
                // before the switch; controlTiempo is never reset here.
                if (controlTiempo > 1.5f)
                {
                    (manager.GetComponent<ControlMouse>() as ControlMouse).enabled = false;

                    // Before leaving, the mouse controller, every NavMeshAgent and every
                    // ControlPersonaje are disabled so that no robot keeps moving or taking input
                    // during the game-over travelling.
                    manager.gameDataRef.player1.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled = false;

                    manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

                    // SwitchState does not end this call: the boss-death check and the camera code
                    // below still run in the same update.
                    manager.SwitchState(new TravellingGameOver(manager));
                }
                else
                {
                    // Builds the delay in seconds of game time.
                    controlTiempo += Time.deltaTime;
                }
            }

            // Checked on every update without a guard, so each update in which the boss is dead
            // builds and switches to a new TravellingBossDead.
            if (manager.gameDataRef.boss.GetComponent<StateEnemy>().estaMuerto())
            {
                manager.SwitchState(new TravellingBossDead(manager));
            }

            //Nos situamos detrás del RobHit 3
            float distanciaEntreJugador3YBoss = 0;
            // Signed yaw in degrees for camera 3, computed below from vectorPlayerBoss.
            float anguloCamara;

            // When docked, distances are measured from player3's body; when not docked, from its
            // head, which is the object the camera is following.
            if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
            {
                // Only the player's y is zeroed, so the vector keeps the boss's height as its y
                // component.
                vectorPlayerBoss = manager.gameDataRef.boss.transform.position - new Vector3(manager.gameDataRef.player3.transform.position.x, 0, manager.gameDataRef.player3.transform.position.z);
                // Ground-plane distance using x and z only. Example: boss at (10,?,0) and player
                // at (-10,?,0) gives 20.
                distanciaEntreJugador3YBoss = Vector2.Distance(new Vector2(manager.gameDataRef.boss.transform.position.x, manager.gameDataRef.boss.transform.position.z),
                    new Vector2(manager.gameDataRef.player3.transform.position.x, manager.gameDataRef.player3.transform.position.z));
            }
            else
            {
                // Same vector as the docked case, but taken from the head's x/z.
                vectorPlayerBoss = manager.gameDataRef.boss.transform.position -
                    new Vector3(manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().gameObject.transform.position.x, 0,
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().gameObject.transform.position.z);
                distanciaEntreJugador3YBoss = Vector2.Distance(new Vector2(manager.gameDataRef.boss.transform.position.x, manager.gameDataRef.boss.transform.position.z),
                    new Vector2(manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().gameObject.transform.position.x,
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().gameObject.transform.position.z));
            }
            // backDistance falls linearly with boss distance, 0.03 per unit from 2 at distance 0.
            // Example: distance 20 gives 2 - 20*1.2/40 = 1.4; distance 40 gives 0.8. Because this
            // runs on every update, any other write to backDistance lasts only until the next
            // update.
            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().backDistance = (2f - distanciaEntreJugador3YBoss * 1.2f / 40f);
            // Aims 6 units from the target along the normalized player-to-boss vector, then lifts
            // it by the current shake offset. A stopped shake still leaves its last offset in
            // place.
            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().targetCenterOffset = 6f * vectorPlayerBoss.normalized + Vector3.up * desplazamientoAgitarCamara;
            // Vector3.Angle returns 0 to 180 only, so the sign is taken from the x component.
            // Example: vector (-1,0,1) gives 45, its dot with right is -1, so the yaw becomes -45.
            anguloCamara = Vector3.Angle(vectorPlayerBoss, Vector3.forward);
            if (Vector3.Dot(vectorPlayerBoss, Vector3.right) < 0)
            {
                anguloCamara *= -1;
            }
            // Sets the camera's yaw target on every update, which keeps the camera behind player3
            // facing the boss.
            manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().setTargetAngle(anguloCamara);

        }

        /// <summary>
        /// Immediate-mode GUI pass, as the GUI.Button and GUI.DrawTexture calls require. Work runs
        /// in this order: camera shake, player switch buttons, energy bars, item slots, item
        /// processing for the pressed slot, and finally the main menu button. Several branches call
        /// SwitchState and then let the method keep running.
        /// </summary>
        public void ShowIt()
        {

            //El impacto del golpe vertical del mazo del jefe hará agitar la cámara
            if (manager.gameDataRef.boss.GetComponent<StateEnemy>().getImpactoGolpeMazoVertical())
            {
                // Clears the boss's impact flag at once so that a single impact starts the shake
                // only once.
                manager.gameDataRef.boss.GetComponent<StateEnemy>().setImpactoGolpeMazoVertical(false);
                //El valor de la variable desplazamientoAgitarCamara será alimentado a la propiedad de la cámara
                //targetCenterOffset/Y de la cámara 3. Este valor potenciará el offset en el eje Y de la cámara.
                controlTiempoAgitarCamara = 0f;
                // The shake restarts from zero going upward, with amplitude 1.6, even if an
                // earlier shake is still running.
                desplazamientoAgitarCamara = 0f;
                sentidoDesplazamientoAgitarCamara = 1;
                limiteDesplazamientoAgitarCamara = 1.6f;//Al aplicarle el valor 1, la cámara sube o baja este valor sobre el RobHit 3
                agitarCamara = true;
            }
            if (agitarCamara)
            {
                // This timer is advanced here but the shake's progress depends only on the
                // displacement and the limit.
                controlTiempoAgitarCamara += Time.deltaTime;
                // Each ShowIt call moves the offset 0.1, so the shake speed follows how often
                // ShowIt runs rather than Time.deltaTime.
                desplazamientoAgitarCamara += 0.1f * sentidoDesplazamientoAgitarCamara;
                // A reversal happens only after the offset passes the limit in its current
                // direction. Example: limit 1.6 going up, the offset reaches 1.7 and reverses; the
                // limit drops to 1.4 and the offset then falls to -1.5 before reversing again.
                if ((sentidoDesplazamientoAgitarCamara == 1 && desplazamientoAgitarCamara > limiteDesplazamientoAgitarCamara) ||
                    (sentidoDesplazamientoAgitarCamara == -1 && desplazamientoAgitarCamara < -limiteDesplazamientoAgitarCamara))
                {
                    sentidoDesplazamientoAgitarCamara *= -1;
                    // The amplitude shrinks by 0.2 at each reversal, so the swings die down, from
                    // 1.6 through 1.4 and 1.2 toward 0.
                    limiteDesplazamientoAgitarCamara -= 0.2f;
                    if (limiteDesplazamientoAgitarCamara <= 0)
                    {
                        // The shake stops once the limit reaches zero or below; the offset is left
                        // wherever it stopped.
                        agitarCamara = false;
                    }
                }
            }

            // Cleared on every call so that the alarm images reflect only the boss's current
            // playerVisto() value.
            player1Visto = false;
            player2Visto = false;
            player3Visto = false;

            // playerVisto() is compared with 1, 2 and 3 in turn; any other value leaves all three
            // flags false and every button shows its no-alarm image.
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

            // The other robots' buttons use the NOSelect images, with an alarm variant when the
            // boss currently sees that robot.
            manager.gameDataRef.rectSwitchPlayer1.activo = true;
            if (player1Visto)
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
            }
            // Key 1 switches to player 1 in the same way as clicking its button.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha1);
            // GUI.Button is evaluated before pressKey so the button is drawn even when the key is
            // pressed; reversing the operands would skip drawing it whenever the key
            // short-circuits the test.
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1) || pressKey)
            {

                //Solo puede seleccionar si no se ha acabado la partida
                if (!manager.gameDataRef.getGameOver())
                {

                    // A button click is accepted only on a left-mouse release in this event; a key
                    // press passes straight through.
                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        // Multiple selection is disabled before leaving this state.
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        // Copies camera 3's angle into camera 1 so the view keeps its orientation
                        // after the switch to player 1.
                        manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<Assets.Code.Camaras.DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().getAngle());
                        // The new PlayStateScene2_1 is built before playerSeleccionado changes;
                        // the remaining GUI code in this call still runs against this state.
                        manager.SwitchState(new Assets.Code.States.PlayStateScene2_1(manager));
                        // Set after the switch, so it ends at 1 whatever the new state's
                        // constructor wrote.
                        manager.gameDataRef.playerSeleccionado = 1;
                    }
                }

            }

            // Player 2 follows the same pattern as player 1: key 2, camera 2 receives camera 3's
            // angle, and the state becomes PlayStateScene2_2.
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

                //Solo puede seleccionar si no se ha acabado la partida
                if (!manager.gameDataRef.getGameOver())
                {

                    if (Input.GetMouseButtonUp(0) || pressKey)
                    {
                        Metodos.deshabilitarSeleccionMultiple(manager);
                        // Keeps the view orientation when handing control to player 2's camera.
                        manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<Assets.Code.Camaras.DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().getAngle());
                        manager.SwitchState(new Assets.Code.States.PlayStateScene2_2(manager));
                        manager.gameDataRef.playerSeleccionado = 2;
                    }
                }
            }

            // player3 is the active robot here, so its button uses the Select images, with the
            // alarm variant when the boss sees it.
            manager.gameDataRef.rectSwitchPlayer3.activo = true;
            if (player3Visto)
            {
                // Alarm image used while the boss's playerVisto() reports 3.
                manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3SelectAlarm;
            }
            else
            {
                manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3SelectNOAlarm;
            }
            // Key 3 or a click on player3's own button leaves this state for PlayStateScene2_0.
            pressKey = Metodos.getKeyPress(KeyCode.Alpha3);
            // Unlike buttons 1 and 2, no left-mouse check is made here: any click the button
            // reports, or key 3, triggers the switch.
            if (GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3) || pressKey)
            {

                //Solo puede seleccionar si no se ha acabado la partida
                if (!manager.gameDataRef.getGameOver())
                {

                    // Called on mouseController before the switch to PlayStateScene2_0.
                    manager.gameDataRef.mouseController.recolocarPlayer0();
                    // Leaves this state for PlayStateScene2_0; the rest of this ShowIt call still
                    // runs.
                    manager.SwitchState(new Assets.Code.States.PlayStateScene2_0(manager));
                }
            }

            //BARRA DE ENERGIA RobHit 1
            int robh1Energia = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
            //BARRA DE ENERGIA RobHit 2
            int robh2Energia = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
            //BARRA DE ENERGIA RobHit 3
            int robh3Energia = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();

            // Mini energy bars scale the stored width by energy out of 100, after truncating
            // energy to an int. Example: energy 73.9 becomes 73, and with width 80 the bar is
            // 73*80/100 = 58.4 pixels; energy above 100 draws past the stored width.
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x,
                manager.gameDataRef.posMiniBarraEnergiaPlayer1.y, robh1Energia * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width / 100,
                manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), manager.gameDataRef.imgEnergyMiniBarPlayer1);

            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x,
                manager.gameDataRef.posMiniBarraEnergiaPlayer2.y, robh2Energia * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width / 100,
                manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), manager.gameDataRef.imgEnergyMiniBarPlayer2);

            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x,
                manager.gameDataRef.posMiniBarraEnergiaPlayer3.y, robh3Energia * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width / 100,
                manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), manager.gameDataRef.imgEnergyMiniBarPlayer3);

            // While player3 is hidden, no item slots are drawn and every item is deselected;
            // idSlotPulsado is forced to -1, so the no-slot branch at the end runs instead.
            if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getEscondido())
            {
                // Drops every selected item on each call while hidden.
                manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();
                idSlotPulsado = -1;
                boton0Pulsado = false;
            }
            else
            {
                // The item panel, player3's portrait button and its energy bar are drawn only
                // while player3 is not hidden.
                GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);
                manager.gameDataRef.rectItemBase.activo = true;

                // The portrait button uses imgItemBasePlayer3 as its image.
                manager.gameDataRef.rectItemBasePlayer.activo = true;
                manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = manager.gameDataRef.imgItemBasePlayer3;
                // The portrait button restores the camera framing.
                if (GUI.Button(manager.gameDataRef.rectItemBasePlayer.rect, string.Empty, manager.gameDataRef.customButtonRestaurarDistanciaCamara))
                {
                    // Distance goes back to 15 and backDistance to 1.2, but StateUpdate recomputes
                    // backDistance from the boss distance on every update, so the 1.2 lasts only
                    // until the next update.
                    manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().setDistancia(15f);
                    manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().backDistance = 1.2f;
                }

                // Larger energy bar using the same energy-out-of-100 scaling as the mini bar.
                // Example: energy 50 on a 200-pixel-wide rect draws 100 pixels.
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y,
                    robh3Energia * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer3);

                //Control de los items del slots1 del RobHit 3
                idSlotPulsado = -1;
                // Both values are reset before the slot buttons, so a press registers only for the
                // call in which it happens.
                boton0Pulsado = false;
                // Slots with the item type None are neither drawn nor clickable.
                if (manager.gameDataRef.tSlotsP3[0] != Otros.tipoItem.None)
                {
                    // Marks the rect active before establecerImagenSlot sets the style's
                    // background, so the button below draws with this call's icon.
                    manager.gameDataRef.rectItem0.activo = true;

                    // The icon must be chosen before GUI.Button draws with customButtonItem0.
                    establecerImagenSlot(0, manager.gameDataRef.customButtonItem0, manager.gameDataRef.rectItem0.rect);

                    // Hotkeys are Q, W and E for slots 0, 1 and 2; slot 3 has no hotkey.
                    pressKey = Metodos.getKeyPress(KeyCode.Q);
                    if (GUI.Button(manager.gameDataRef.rectItem0.rect, string.Empty, manager.gameDataRef.customButtonItem0) || pressKey)
                    {
                        //Solo puede seleccionar si no se ha acabado la partida
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = 0;
                            // True only for a left-mouse release; the Q key leaves it false.
                            boton0Pulsado = Input.GetMouseButtonUp(0);
                        }
                    }
                }

                //Control de los items del slots2 del RobHit 3
                if (manager.gameDataRef.tSlotsP3[1] != Otros.tipoItem.None)
                {

                    manager.gameDataRef.rectItem1.activo = true;

                    establecerImagenSlot(1, manager.gameDataRef.customButtonItem1, manager.gameDataRef.rectItem1.rect);

                    pressKey = Metodos.getKeyPress(KeyCode.W);
                    if (GUI.Button(manager.gameDataRef.rectItem1.rect, string.Empty, manager.gameDataRef.customButtonItem1) || pressKey)
                    {
                        //Solo puede seleccionar si no se ha acabado la partida
                        if (!manager.gameDataRef.getGameOver())
                        {
                            // Slot 1 overwrites slot 0's index if both fire in the same call.
                            idSlotPulsado = 1;
                            boton0Pulsado = Input.GetMouseButtonUp(0);
                        }
                    }
                }

                //Control de los items del slots3 del RobHit 3
                if (manager.gameDataRef.tSlotsP3[2] != Otros.tipoItem.None)
                {

                    manager.gameDataRef.rectItem2.activo = true;

                    establecerImagenSlot(2, manager.gameDataRef.customButtonItem2, manager.gameDataRef.rectItem2.rect);

                    pressKey = Metodos.getKeyPress(KeyCode.E);
                    if (GUI.Button(manager.gameDataRef.rectItem2.rect, string.Empty, manager.gameDataRef.customButtonItem2) || pressKey)
                    {
                        //Solo puede seleccionar si no se ha acabado la partida
                        if (!manager.gameDataRef.getGameOver())
                        {
                            // Slot 2 overwrites any earlier slot pressed in the same call.
                            idSlotPulsado = 2;
                            boton0Pulsado = Input.GetMouseButtonUp(0);
                        }
                    }
                }

                // Slot 3 is hidden for Piedra as well as None, and it reacts to clicks only.
                if (manager.gameDataRef.tSlotsP3[3] != Otros.tipoItem.None && manager.gameDataRef.tSlotsP3[3] != Otros.tipoItem.Piedra)
                {
                    manager.gameDataRef.rectItem3.activo = true;

                    establecerImagenSlot(3, manager.gameDataRef.customButtonItem3, manager.gameDataRef.rectItem3.rect);

                    // Mouse only, with no key alternative.
                    if (GUI.Button(manager.gameDataRef.rectItem3.rect, string.Empty, manager.gameDataRef.customButtonItem3))
                    {
                        //Solo puede seleccionar si no se ha acabado la partida
                        if (!manager.gameDataRef.getGameOver())
                        {
                            idSlotPulsado = 3;
                            boton0Pulsado = Input.GetMouseButtonUp(0);
                        }
                    }
                }

                
            }//if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getEscondido()) else...

            // Item processing runs only when a slot fired in this call; otherwise the else branch
            // decides camera and effect cleanup from the item already selected.
            if (idSlotPulsado != -1)
            {
                //ANTES DE PROCESAR EL ITEM COMPROBAMOS SI ESTAMOS ENCIMA DE UNA PIEDRA.
                //SI ESTAMOS ENCIMA LOS ÍTEMS NO SON ACCESIBLES
                if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer())
                {
                    // With a stone on top of player3 no item is processed, and returning here also
                    // skips the main menu button for this call.
                    return;
                }

                // Fly has its own rules because toggling it off must release the levitation first.
                if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Fly)
                {
                    // Already selected: it is turned off only while levitating on a correct
                    // trajectory, after the levitation is released; otherwise the press does
                    // nothing.
                    if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                    {
                        // Levitation is released before cambiarEstadoItem, so the item is
                        // deselected only after player3 leaves levitation.
                        if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() &&
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                        {
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                            manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                        }
                    }
                    else
                    {
                        // Not selected yet: Fly is turned on unless its energy is 0 or less or
                        // player3's NavMeshAgent is disabled.
                        if (!((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Fly) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaFly() <= 0f ||
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == false)))
                        {
                            manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                        }
                    }
                }
                else if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.CarpetBomb)
                {
                    // CarpetBomb first drops any levitation that is on a correct trajectory,
                    // whether or not the bomb action goes ahead.
                    if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() &&
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                    {
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                    }
                    // With the detonation ready, a press either detonates or removes the bomb and
                    // then deselects the slot; without it, the slot toggles only while at least
                    // one carpet bomb remains.
                    if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                    {
                        // A left-mouse click detonates, while the E/W/Q hotkey (boton0Pulsado
                        // false) removes the bomb instead.
                        if (boton0Pulsado)
                        {
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().detonarCarpetBomb();
                        }
                        else
                        {
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().quitarCarpetBomb();
                        }
                        // The slot is deselected after either action, so the next press starts a
                        // new placement.
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItem(idSlotPulsado);
                    }
                    else if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumCarpetBombs() > 0)
                    {
                        // With no bombs left and no detonation ready, the press has no effect.
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                    }
                }//else if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Fly)...
                else
                {
                    // For every other item, levitation on a correct trajectory is released first,
                    // since only Fly keeps player3 levitating.
                    if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() &&
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
                    {
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
                    }

                    //Levitamos sólo si tenemos a disposición la trayectoriaLevitacion, con el resto de ítems
                    //quitamos la levitación de seguido, si la hubiere

                    if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() &&
                        !manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta() ||
                        manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Bottle ||
                        manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.AcoplarDesacoplar ||
                        manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Torreta ||
                        manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.PunchGround ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.BombGas &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroBombGas() <= 0) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Cheese &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroQuesos() <= 0) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Gun1 &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Invisible &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getDisfrazDisponible() == false) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Hipnosis &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis() <= 0f) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Hamelin &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHamelin() <= 0f) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.FastRun &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaSuperRun() <= 0f) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.CampoCurativo &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaCampoCurativo() <= 0f) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Teletransported &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0f) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Jump &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getDistanciaSalto() <= 1f) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Piedra &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer() == false) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Missile &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile() <= 0) ||
                        (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Holograma &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma() <= 0f) ||
                        manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Cepo &&
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroCepo() <= 0)
                    {

                    }
                    else
                    {
                        // Reached only when the condition above is false. That condition blocks
                        // the toggle when player3 is still levitating on an incorrect trajectory,
                        // always for Bottle, AcoplarDesacoplar, Torreta and PunchGround, and for
                        // each limited item when none of it is left, e.g. BombGas with
                        // getNumeroBombGas() of 0, or Jump with getDistanciaSalto() of 1 or less.
                        // Since && binds tighter than ||, the last Cepo clause without parentheses
                        // still pairs the type with its count.
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);

                        // Checked after the toggle: when Missile has just been deselected, the
                        // aiming animation is played back through AimingInverso.
                        if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Missile &&
                            !manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                        {
                            // The previous clip is set to Idle before the final and current clips
                            // are set to AimingInverso.
                            manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacionAnt("Idle");
                            manager.gameDataRef.player3.GetComponent<AnimationController>().setFinalAnimacion("AimingInverso");
                            manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("AimingInverso");
                        }

                    }

                }

                //Si se ha pulsado sobre el ítem acoplar/desacolar, RobHit 3 debe desacoplarse
                if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.AcoplarDesacoplar)
                {

                    // AcoplarDesacoplar never toggles in the block above; every selected item is
                    // dropped before player3 docks or undocks.
                    manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();

                    // Docked: controlHeadFlying is called only when the NavMeshAgent is enabled,
                    // otherwise nothing happens; not docked: it is called with mode 3.
                    if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
                    {
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled)
                        {
                            // Passes the current height plus 5 as the target height.
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().controlHeadFlying(0, manager.gameDataRef.player3.transform.position.y + 5f, Vector3.zero);
                        } 
                    }
                    else
                    {
                        // Called when the head is undocked, with 0 as the height value.
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().controlHeadFlying(3, 0f, Vector3.zero);
                    }
                }

                // A turret is dropped only if none is already created, the head reports the
                // correct position and at least one turret remains.
                if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Torreta &&
                    manager.gameDataRef.player3.GetComponent<StatePlayer>().getEstaTorretaCreada() == false &&
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Characters.ControlEstadoHead>().headEnPosicionCorrecta() &&
                    manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumTorretas() > 0)
                {
                    // The owner is set on the head's Torreta before dejarCaerTorreta is called.
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Torreta>().setPlayerPropietarioTorreta(manager.gameDataRef.player3);
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Torreta>().dejarCaerTorreta();
                    // Uses one turret and marks it created, so later presses do nothing until
                    // getEstaTorretaCreada returns false again.
                    manager.gameDataRef.player3.GetComponent<StatePlayer>().decNumTorretas();
                    manager.gameDataRef.player3.GetComponent<StatePlayer>().setEstaTorretaCreada(true);
                }

                // PunchGround is blocked from toggling above and works as a one-shot: every item
                // is deselected and the attack fires on each press.
                if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.PunchGround)
                {
                    manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().ataquePunchGround();
                }

                //Reseteo de algunos ítems si está seleccionado
                if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
                {

                    //Estos 3 ítems tienen decremento de energía, acabaremos su efecto
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    // These two calls and the one before them switch all three effects off
                    // whenever the pressed item ends up selected; the Invisible, Hipnosis and
                    // Hamelin branches below then turn their own effect back on.
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(false);
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(false);

                    // The per-item branches below set camera 3 for the selected item; only one
                    // matches, since the slot's type is fixed. Most allow zoom and rotation and
                    // destroy the mouse trajectory effect. The aimed items Cheese, Jump, BombGas
                    // and Piedra turn zoom off and create that effect instead.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Teletransported )
                    {
                        // Teletransported allows zoom and rotation and clears the trajectory.
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    // Gun1 also stops the NavMeshAgent so player3 stands still while the gun is
                    // selected; Stop is called only on an enabled agent.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Gun1)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == true)
                        {
                            // Stops the agent only when it is enabled.
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                        }
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // FastRun allows zoom and rotation and clears the trajectory.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.FastRun)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Invisible clears both the mouse trajectory and player3's levitation
                    // trajectory before turning invisibility back on.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Invisible)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        // The levitation trajectory is destroyed only when it reports itself
                        // active.
                        if (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
                        {
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().destruirEfectoTrayectoria();
                        }
                        // Re-enables invisibility after the general reset above switched it off.
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(true);
                    }
                    // Key has no effect beyond the camera setup and clearing the trajectory.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Key)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    // Bottle reaches this point only if already selected, because it never toggles
                    // in the block above.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Bottle)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    // CampoCurativo allows zoom and rotation and clears the trajectory.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.CampoCurativo)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    // Gun2 stops the NavMeshAgent in the same way as Gun1.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Gun2)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == true)
                        {
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                        }
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }
                    // Hipnosis clears the trajectory and re-enables its field after the general
                    // reset.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Hipnosis)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        // Turns the hypnosis field back on after the general reset.
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(true);
                    }
                    // Cheese aims a throw: zoom is off, the agent stops, and the mouse trajectory
                    // effect is created only if it is not already active, so repeated presses do
                    // not stack it.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Cheese)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == true)
                        {
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                        }
                        // Created only when not already active, so repeated presses do not stack
                        // the effect.
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    // Jump uses the same aiming setup as Cheese.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Jump)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == true)
                        {
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                        }
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    // Hamelin clears the trajectory before re-enabling its effect.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Hamelin)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        // The follower count goes back to 0 before efectoHamelin(true) starts the
                        // effect again.
                        manager.gameDataRef.player3.GetComponent<StatePlayer>().setNumSeguidoresHamelin(0);
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(true);
                    }
                    // BombGas uses the same aiming setup as Cheese.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.BombGas)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == true)
                        {
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                        }
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    // Cepo stops the agent but removes the trajectory, unlike the aimed items.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Cepo)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == true)
                        {
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                        }
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                    }
                    // Fly allows rotation but not zoom, and clears any mouse trajectory.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Fly)
                    {
                        // Zoom is disabled while Fly is selected.
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }

                        // Levitation starts only if its trajectory effect is not already active,
                        // so selecting Fly again does not restart the float.
                        if (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva() == false)
                        {
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().instanciarEfectoTrayectoria();
                            // Floats player3 toward 4 units above its current height.
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().flotarEnElAire(0, manager.gameDataRef.player3.transform.position.y + 4f, Vector3.zero);
                        }
                    }
                    // Piedra uses the aiming setup and also clears the move-to-destination and
                    // approach actions once the agent stops.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Piedra)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == true)
                        {
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                            // Both action flags are cleared together with Stop, so the character
                            // does not resume a path.
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionAproximacion(false);
                        }
                        if (!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
                        }
                    }
                    // CarpetBomb allows zoom and rotation and clears the trajectory.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.CarpetBomb)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Holograma is created only when the head is in the correct position;
                    // otherwise the toggle is undone by calling cambiarEstadoItem again.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Holograma)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        // Checks the head's ControlEstadoHead before creating the hologram.
                        if (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta())
                        {
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Assets.Code.Otros.ControlHolograma.Holograma>().instanciarHolograma();
                        }
                        else
                        {
                            // A second toggle returns the slot to unselected, so the failed press
                            // leaves no selection behind.
                            manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
                        }
                    }

                    // PunchGround allows zoom and rotation and clears the trajectory.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.PunchGround)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                    }

                    // Missile stops the agent and clears its movement actions, then plays the
                    // Aiming clip and a sound.
                    if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Missile)
                    {
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        if (manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().enabled == true)
                        {
                            manager.gameDataRef.player3.GetComponent<UnityEngine.NavMeshAgent>().Stop();
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
                            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionAproximacion(false);
                        }
                        if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                        {
                            manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                        }
                        // Aiming here is the counterpart of the AimingInverso clip played when
                        // Missile is deselected above.
                        manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Aiming");

                        // The sound is configured with these values before audio index 3 is
                        // played.
                        manager.gameDataRef.player3.GetComponent<Sonido.ControlSonido>().configuracionSonido(1f, 10f, 500f);
                        manager.gameDataRef.player3.GetComponent<Sonido.ControlSonido>().ejecutarAudio(3);
                    }

                }
            }//if (idSlotPulsado != -1)
            else
            {
                // No slot fired in this call; what happens next depends on the item, if any, that
                // is still selected on player3.
                int slotSeleccionado = manager.gameDataRef.player3.GetComponent<StatePlayer>().slotSeleccionado();
                //Si no estamos sobre ningún ítem, el zoom de la cámara se habilita si el RobHit está acoplado
                if (slotSeleccionado == -1)
                {
                    if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
                    {
                        // No item selected and docked: zoom and rotation are on, and the camera
                        // follows the body.
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        // Docked: the body transform is the camera's target.
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().setTargetCenter(manager.gameDataRef.player3.transform);//Si está acoplado la cámara lo trata como objetivo
                    }
                    else
                    {
                        // No item selected and not docked: zoom is off and the camera follows the
                        // head.
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = false;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                        manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().setTargetCenter(manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().transform);//Si no está acoplado la cámara lo trata como target la cabeza
                    }
                    // The trajectory is destroyed only when it reports itself active.
                    if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
                    {
                        manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
                    }
                    //Si no estamos sobre ningún ítem llamamos a estas funciones
                    //De esta manera solo estarán activas mientras tengamos el cursor sobre ningún ítem
                    //o estaremos sobre algún ítem distinto a los que hacen invisible o crean campos de hipnotismo o de hamelin
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(false);
                    // With no item selected, these three effects and the trajectory are switched
                    // off on every call, so each stays active only while its item is selected.
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(false);
                    manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(false);
                    //Destruimos el holograma si no está acoplado el player
                    //El holograma no se destruirá si el player está acoplado
                    if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
                    {
                        // The hologram is destroyed only when not docked; when docked it is left
                        // alone.
                        manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Assets.Code.Otros.ControlHolograma.Holograma>().destruirHolograma();
                    }
                }
                else if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer())
                {
                    // An item is selected and a stone is on top: zoom is off while rotation stays
                    // allowed.
                    manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowZooming = false;
                    manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<Assets.Code.Camaras.DefaultCam1>().allowRotation = true;
                }
            }
            // Drawn last; the early return when a stone is on top skips it for that call.
            ElementosGUI.mostrarBotonMenuPrincipal(manager, this);

        }//ShowIt()

        /// <summary>
        /// Sets customButton.normal.background for slot idSlot from its tipoItem in tSlotsP3 and
        /// player3's state, and for some types also draws a charge bar around posicionSlot. It runs
        /// before the slot's GUI.Button, so the button draws with this call's icon. The
        /// count-indexed image arrays are indexed by the current count, so each needs an entry for
        /// every count from 0 up to the largest the StatePlayer can report.
        /// </summary>
        private void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot)
        {
            // Each branch tests one tipoItem; any type not listed falls through to the generic
            // selected/unselected icon at the end.
            if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Bottle)
            {
                int numBottles = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroBotellas();
                // One image per bottle count, with no selected variant. Example: 2 bottles uses
                // imgItemBottles[2].
                customButton.normal.background = manager.gameDataRef.imgItemBottles[numBottles];
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Key)
            {
                if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getKey())
                {
                    customButton.normal.background = manager.gameDataRef.imgItemKeyCardActivo;
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemKeyCardDesactivado;
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.BombGas)
            {
                // BombGas, Cheese and Cepo all pick from a selected or unselected array indexed by
                // how many remain.
                int numBombGas = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroBombGas();
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Unselected image for the current BombGas count.
                    customButton.normal.background = manager.gameDataRef.imgItemBombGasUnselected[numBombGas];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemBombGasSelected[numBombGas];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Cheese)
            {
                int numQuesos = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroQuesos();
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoUnselected[numQuesos];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemQuesoSelected[numQuesos];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Cepo)
            {
                int numCepos = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroCepo();
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoUnselected[numCepos];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemCepoSelected[numCepos];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Invisible)
            {
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Not selected and no disguise available shows the disabled icon; a selected
                    // Invisible always shows its selected icon.
                    if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().getDisfrazDisponible())
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemInvisibleDeshabilitada;
                    }
                    else
                    {
                        // Otros.Metodos.conver gives the index into the tImgItems arrays for this
                        // tipoItem.
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Gun1)
            {
                // Horizontal bar layout shared by Gun1, Gun2, Hipnosis, Hamelin, FastRun,
                // CampoCurativo, Teletransported, Fly and Jump: 6 pixels high, directly above the
                // slot (y - 6) and inset 2 pixels on each side.
                int municion = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun1();
                // Drawn in three layers, background then fill then frame, so the frame stays on
                // top of the fill.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                // Ammo out of 100. Example: 40 rounds on a 64-pixel slot gives 40*60/100 = 24
                // pixels; the int ammo is multiplied by a float, so there is no integer
                // truncation.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, municion * (posicionSlot.width - 4) / 100, 6), manager.gameDataRef.imgBarSlot);
                // Frame drawn over the same rect as the background.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // The disabled icon appears only while unselected and out of ammo.
                    if (municion <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemGun1Deshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Gun2)
            {
                // Gun2 ammo is a float but uses the same out-of-100 scale.
                float municion = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun2();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, municion * (posicionSlot.width - 4) / 100, 6), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (municion <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemGun2Deshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Hipnosis)
            {
                // Hypnosis time uses a 15-unit full bar.
                float energia = manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                // Example: 7.5 remaining on a 64-pixel slot gives 7.5*60/15 = 30 pixels, half the
                // bar.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, energia * (posicionSlot.width - 4) / 15f, 6), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energia <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemHipnosisDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Hamelin)
            {
                // Hamelin time uses a 30-unit full bar.
                float energia = manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                // Example: 15 remaining on a 64-pixel slot fills half, 30 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, energia * (posicionSlot.width - 4) / 30f, 6), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energia <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemHamelinDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.FastRun)
            {
                // FastRun energy out of 100.
                float energia = manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaSuperRun();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                // Full at 100. Example: 25 on a 64-pixel slot gives 15 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, energia * (posicionSlot.width - 4) / 100f, 6), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energia <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemFastRunDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.CampoCurativo)
            {
                // CampoCurativo energy out of 100, disabled at 0 or less while unselected.
                float energiaCampoCurativo = manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaCampoCurativo();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, energiaCampoCurativo * (posicionSlot.width - 4) / 100f, 6), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaCampoCurativo <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCampoCurativoDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Teletransported)
            {
                // Teleport energy out of 100, with the same disabled rule.
                float energiaTeletransportacion = manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaTeletransportacion();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, energiaTeletransportacion * (posicionSlot.width - 4) / 100f, 6), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaTeletransportacion <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemTeletransporteDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Fly)
            {
                // Fly energy out of 100; 0 or less matches the check in ShowIt that refuses to
                // turn Fly on.
                float energiaFly = manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaFly();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, energiaFly * (posicionSlot.width - 4) / 100f, 6), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    if (energiaFly <= 0)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemFlyDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Jump)
            {
                // Jump distance uses a 200-unit full bar.
                float distanciaSalto = manager.gameDataRef.player3.GetComponent<StatePlayer>().getDistanciaSalto();
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground);
                // Example: distance 100 on a 64-pixel slot gives 30 pixels.
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, distanciaSalto * (posicionSlot.width - 4) / 200f, 6), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot);
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // The threshold is 1, not 0, matching the rule in ShowIt that blocks Jump at a
                    // distance of 1 or less.
                    if (distanciaSalto <= 1f)
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemSaltoDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Piedra)
            {
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    // Piedra shows as disabled while no stone is on top of player3.
                    if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer())
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemPiedraDeshabilitada;
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.CarpetBomb)
            {
                // While the detonation is ready, the detonator icon replaces the count-based
                // images whatever the selection state.
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                {
                    // Indexes the CarpetBomb image arrays by the bombs left.
                    int numCarpetBomb = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumCarpetBombs();
                    if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombUnselected[numCarpetBomb];
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.imgItemCarpetBombSelected[numCarpetBomb];
                    }
                }
                else
                {
                    // Shown while getDetonacionCarpetBombPreparada is true.
                    customButton.normal.background = manager.gameDataRef.imgItemCarpetBombDetonador;
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.AcoplarDesacoplar)
            {
                // The icon shows the action a press would take: the undock image while docked, the
                // dock image otherwise.
                if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
                {
                    customButton.normal.background = manager.gameDataRef.imgItemDesacoplar;
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemAcoplar;
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Holograma)
            {
                float tiempoDisponibleHolograma = manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma();
                // Vertical bar for the hologram, full at 10 units of time. Example: slot height 64
                // with 5 remaining gives 32 pixels.
                float barraHeightHolograma = tiempoDisponibleHolograma * posicionSlot.height / 10f;
                // The unfilled height pushes the bar's top down so it grows up from the slot's
                // bottom edge; in the example above it starts 32 pixels below the top.
                float complementoHeightY = posicionSlot.height - barraHeightHolograma;
                // A 10-pixel-wide strip just right of the slot, with the frame drawn over its full
                // height.
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + complementoHeightY, 10, barraHeightHolograma), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot);
                // && binds tighter than ||: disabled when no hologram exists and the head is out
                // of position, or whenever the time is 0 or less, even with a hologram present.
                if (!manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Otros.ControlHolograma.Holograma>().estaHologramaInstanciado() &&
                !manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Characters.ControlEstadoHead>().headEnPosicionCorrecta() ||
                manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma() <= 0f)
                {
                    // Disabled icon for either case above.
                    customButton.normal.background = manager.gameDataRef.imgItemHologramaDeshabilitada;
                }
                else if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Torreta)
            {
                // The count image appears only when no turret is created and the head is in
                // position; otherwise the disabled icon is shown.
                if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().getEstaTorretaCreada() && manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Characters.ControlEstadoHead>().headEnPosicionCorrecta())
                {
                    int numeroTorretas = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumTorretas();
                    // Indexed by turrets remaining. Example: 2 left uses
                    // imgItemTorretaUnselected[2].
                    customButton.normal.background = manager.gameDataRef.imgItemTorretaUnselected[numeroTorretas];
                }
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemTorretaDeshabilitada;
                }
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.PunchGround)
            {
                // PunchGround always shows the same icon, as it never stays selected.
                customButton.normal.background = manager.gameDataRef.imgItemPunchGround;
            }
            else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Missile)
            {
                float municionMissile = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile();
                // Missile bar is relative to the maximum ammo. Example: 3 of 4 on a 64-pixel slot
                // gives 48 pixels, drawn from the bottom up in the same side strip as the
                // hologram.
                float barraHeightMissile = municionMissile * posicionSlot.height / manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMaximoMunicionMissile();
                float complementoHeightY = posicionSlot.height - barraHeightMissile;
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + complementoHeightY, 10, barraHeightMissile), manager.gameDataRef.imgBarSlot);
                GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot);
                // The same ammo read again as an int, for the enabled check.
                int numeroMisiles = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile();
                // With no missiles left the disabled icon is shown whatever the selection.
                if (numeroMisiles > 0)
                {
                    if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                    else
                    {
                        customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
                    }
                }//if (numeroMisiles > 0)
                else
                {
                    customButton.normal.background = manager.gameDataRef.imgItemMissileDeshabilitada;
                }
            }
            else if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
            {
                // Every type without its own branch uses the generic unselected or selected icon,
                // indexed through Otros.Metodos.conver.
                customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
            }
            else
            {
                customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
            }
        }

    }
}
