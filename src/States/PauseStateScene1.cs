/*
 * Runs a pause menu for scene 1. It slows game time almost to a stop, turns off the mouse
 * controller and draws a half-transparent overlay with four buttons that slide in from the right
 * edge of the screen. After construction, setParametros must be called with the calling state and
 * a camera index before the first ShowIt, because ShowIt reads the caller's type to repaint that
 * state's HUD under the menu. Each ShowIt pass then runs one of three phases set by two direction
 * flags: sliding in, sliding out, or idle with clickable buttons. When the slide-out finishes,
 * time, mouse control and the camera flags are restored and the manager switches back to the
 * caller.
 */
using UnityEngine;
using System;
using Assets.Code.Interfaces;
using Assets.Code.Data;

namespace Assets.Code.States
{
    public class PauseStateScene1 : IStateBase
    {

        /// <summary>
        /// Gives access to gameDataRef, which holds every texture and rect drawn here, and to
        /// SwitchState, Restart1 and Restart2.
        /// </summary>
        StateManager manager;
        /// <summary>
        /// The state to return to when the menu closes. ShowIt calls GetType on it, so it must be
        /// set through setParametros before the first ShowIt.
        /// </summary>
        private IStateBase origenLlamada;
        /// <summary>
        /// Reused to set GUI.color: alpha 0.5 for the background, then back to 1 so the buttons
        /// draw opaque.
        /// </summary>
        Color colorGUI = Color.white;
        /// <summary>
        /// The camera's rotation and zoom permissions saved by setParametros and written back to
        /// the camera when the slide-out ends.
        /// </summary>
        bool allowRotation, allowZoom;
        /// <summary>
        /// Index into controlDeCamaras.gameCameras; the same camera is locked in setParametros and
        /// unlocked on exit.
        /// </summary>
        int idCamara;

        /// <summary>
        /// Both false means the idle menu with clickable buttons. Left means sliding in, right
        /// means sliding out. Because ShowIt tests left first, left wins if both are ever true.
        /// </summary>
        bool moverMenuHaciaIzquierda, moverMenuHaciaDerecha;
        /// <summary>
        /// Pixels travelled in the current slide. While sliding in, it is measured leftward from
        /// the right screen edge. While sliding out, it is measured rightward from
        /// rectResumeGame_Pause.x.
        /// </summary>
        float xDesplazamiento;
        /// <summary>
        /// Accumulates the scaled Time.deltaTime between 6 px steps of the slide.
        /// </summary>
        float controlTiempo;

        public PauseStateScene1(StateManager managerRef)
        {
            // The constructor only prepares the state; the caller and camera arrive later through
            // setParametros.
            this.manager = managerRef;

            // Time.deltaTime is scaled by timeScale, so with 0.0001 it stays tiny but above zero.
            // For example, a 0.016 s frame gives 0.0000016, which still passes the controlTiempo
            // threshold in ShowIt. With a timeScale of 0 the delta would be 0 and the slide would
            // never advance.
            Time.timeScale = 0.0001f;	//Parar el tiempo

            //Desactivar el control del raton en todos los estados que no sean el PlayState. Asi el raton no afectara
            //a los demas estados
            manager.GetComponent<Mouse.ControlMouse>().enabled = false;
            //El curso pasara a ser la mano roja para poder manipular los minformation panel
            Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

            //controles para las transiciones animadas de los menus
            moverMenuHaciaIzquierda = true;
            // The menu opens in the slide-in phase with offset 0, so on the first frame the
            // buttons start at x = Screen.width, just off the right edge.
            moverMenuHaciaDerecha = false;
            xDesplazamiento = 0;
            controlTiempo = 0;
        }

        //El estado de pausa puede saltar al menu de pausa desde diferentes estados, este metodo se llama antes de saltar al estado de pausa
        public void setParametros(IStateBase orig, int idCam, bool allowR, bool allowZ)
        {
            // Besides being the return target, the caller's concrete type chooses which HUD ShowIt
            // repaints.
            origenLlamada = orig;

            // idCam must be a valid index into gameCameras; it is used here and again when the
            // menu closes.
            idCamara = idCam;
            // The permissions are saved before the next two lines clear them, so the camera can be
            // put back exactly as it was.
            allowRotation = allowR;
            allowZoom = allowZ;
            // The camera cannot zoom or rotate while the menu is open; the slide-out phase
            // restores both flags from the saved values.
            manager.gameDataRef.controlDeCamaras.gameCameras[idCam].GetComponent<Camaras.DefaultCam1>().allowZooming = false;
            manager.gameDataRef.controlDeCamaras.gameCameras[idCam].GetComponent<Camaras.DefaultCam1>().allowRotation = false;
        }

        /// <summary>
        /// Left empty: all menu logic runs in ShowIt, since GUI.Button only reports clicks during a
        /// GUI pass.
        /// </summary>
        public void StateUpdate()
        {
        }

        /// <summary>
        /// Runs once per GUI pass. It first redraws the caller's HUD, then draws the menu for the
        /// current phase. The phase is chosen and changed through moverMenuHaciaIzquierda,
        /// moverMenuHaciaDerecha and xDesplazamiento.
        /// </summary>
        public void ShowIt()
        {
            // Equals on Type is an exact match, so a subclass of these play states gets no HUD.
            // For _1 to _3, that player is highlighted and their item panel is drawn. For _4,
            // highlighting follows tPlayerSeleccionado and no item panel is drawn. For _0, no
            // player is highlighted.
            if (origenLlamada.GetType().Equals(typeof(PlayStateScene1_1))) {
                pintarGUI_SwitchPlayers(1);
                pintarGUI_Player1();
            } else if (origenLlamada.GetType().Equals(typeof(PlayStateScene1_2))) {
                pintarGUI_SwitchPlayers(2);
                pintarGUI_Player2();
            } else if (origenLlamada.GetType().Equals(typeof(PlayStateScene1_3))) {
                pintarGUI_SwitchPlayers(3);
                pintarGUI_Player3();
            } else if (origenLlamada.GetType().Equals(typeof(PlayStateScene1_4))) {
                pintarGUI_SwitchPlayers(4);
            } else if (origenLlamada.GetType().Equals(typeof(PlayStateScene1_0))) {
                pintarGUI_SwitchPlayers(0);
            }

            // Slide-in phase. The buttons are drawn as plain textures, so they cannot be clicked
            // until the slide ends.
            if (moverMenuHaciaIzquierda)
            {
                // The background is stretched over the whole screen at half alpha, so the HUD
                // drawn above stays visible underneath.
                colorGUI.a = 0.5f;
                GUI.color = colorGUI;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.imgFondoPantalla_Pause, ScaleMode.StretchToFill);
                colorGUI.a = 1.0f;
                GUI.color = colorGUI;

                // The step is per qualifying frame, not per second. With the 0.0001 time scale
                // almost every frame passes, so the slide moves about 6 px per frame.
                controlTiempo += Time.deltaTime;
                if (controlTiempo > 0.00000001f)
                {
                    // Worked case: with Screen.width 1920 and a resume button at x 1500, the slide
                    // stops once the offset reaches 420, after 70 steps of 6 px.
                    xDesplazamiento += 6;
                    controlTiempo = 0;
                }

                // All four buttons share the x position Screen.width - xDesplazamiento. Each takes
                // its y, width and height from its own rect, so they move as one column.
                GUI.DrawTexture(new Rect(Screen.width - xDesplazamiento, manager.gameDataRef.rectResumeGame_Pause.y, manager.gameDataRef.rectResumeGame_Pause.width, manager.gameDataRef.rectResumeGame_Pause.height),
                    manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(Screen.width - xDesplazamiento, manager.gameDataRef.rectRestartLevel_Pause.y, manager.gameDataRef.rectRestartLevel_Pause.width, manager.gameDataRef.rectRestartLevel_Pause.height),
                    manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(Screen.width - xDesplazamiento, manager.gameDataRef.rectQuitToMainMenu_Pause.y, manager.gameDataRef.rectQuitToMainMenu_Pause.width, manager.gameDataRef.rectQuitToMainMenu_Pause.height),
                    manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(Screen.width - xDesplazamiento, manager.gameDataRef.rectQuitToDesktop_Pause.y, manager.gameDataRef.rectQuitToDesktop_Pause.width, manager.gameDataRef.rectQuitToDesktop_Pause.height),
                    manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc, ScaleMode.StretchToFill);

                // The slide can overshoot the resume button's x by up to 5 px because it moves in
                // 6 px steps. The idle phase then draws each button at its own rect, which removes
                // the overshoot.
                if (Screen.width - xDesplazamiento <= manager.gameDataRef.rectResumeGame_Pause.x)
                {
                    moverMenuHaciaIzquierda = false;
                }

                // The main-menu button is drawn in every phase with the selected image for both
                // normal and hover, so it looks the same whether or not the mouse is over it.
                manager.gameDataRef.rectBotonMenuPrincipal.activo = true;
                manager.gameDataRef.customButtonMenuPrincipal.normal.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
                manager.gameDataRef.customButtonMenuPrincipal.hover.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
                // A click or Escape during the slide-in reverses it into a slide-out from the
                // current position.
                if (GUI.Button(manager.gameDataRef.rectBotonMenuPrincipal_hover.rect, string.Empty, manager.gameDataRef.customButtonMenuPrincipal) ||
                    Assets.Code.Otros.Metodos.getKeyPress2(KeyCode.Escape))
                {
                    // Switches the offset from "distance from the right edge" to "distance from
                    // the resume x". Example: width 1920, offset 200, so the left edge is at 1720.
                    // With a resume x of 1500, the new offset is 220, and the slide-out continues
                    // from 1720 without a jump.
                    xDesplazamiento = Screen.width - xDesplazamiento - manager.gameDataRef.rectResumeGame_Pause.x;
                    moverMenuHaciaDerecha = true;
                    moverMenuHaciaIzquierda = false;
                }
            }
            else if (moverMenuHaciaDerecha)
            {
                // Slide-out phase: the same background and 6 px steps as the slide-in, with the
                // buttons moving right from the resume button's x.
                colorGUI.a = 0.5f;
                GUI.color = colorGUI;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.imgFondoPantalla_Pause, ScaleMode.StretchToFill);
                colorGUI.a = 1.0f;
                GUI.color = colorGUI;

                controlTiempo += Time.deltaTime;
                if (controlTiempo > 0.00000001f)
                {
                    xDesplazamiento += 6;
                    controlTiempo = 0;
                }

                // Unlike the slide-in, the x here comes from rectResumeGame_Pause.x for all four
                // buttons, while y, width and height still come from each button's own rect.
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento, manager.gameDataRef.rectResumeGame_Pause.y, manager.gameDataRef.rectResumeGame_Pause.width, manager.gameDataRef.rectResumeGame_Pause.height),
                        manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento, manager.gameDataRef.rectRestartLevel_Pause.y, manager.gameDataRef.rectRestartLevel_Pause.width, manager.gameDataRef.rectRestartLevel_Pause.height),
                    manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento, manager.gameDataRef.rectQuitToMainMenu_Pause.y, manager.gameDataRef.rectQuitToMainMenu_Pause.width, manager.gameDataRef.rectQuitToMainMenu_Pause.height),
                    manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento, manager.gameDataRef.rectQuitToDesktop_Pause.y, manager.gameDataRef.rectQuitToDesktop_Pause.width, manager.gameDataRef.rectQuitToDesktop_Pause.height),
                    manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc, ScaleMode.StretchToFill);

                // The slide is finished once the left edge reaches the screen width, meaning the
                // buttons are fully off screen.
                if (manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento >= Screen.width)
                {
                    // This undoes what the constructor and setParametros changed: normal time, the
                    // mouse controller re-enabled, and the camera flags saved by setParametros.
                    Time.timeScale = 1;
                    manager.GetComponent<Mouse.ControlMouse>().enabled = true;

                    manager.gameDataRef.controlDeCamaras.gameCameras[idCamara].GetComponent<Camaras.DefaultCam1>().allowRotation = allowRotation;
                    manager.gameDataRef.controlDeCamaras.gameCameras[idCamara].GetComponent<Camaras.DefaultCam1>().allowZooming = allowZoom;
                    // Control returns to the calling state. The rest of this ShowIt call still
                    // runs for the current frame, including the main-menu button below.
                    manager.SwitchState(origenLlamada);
                }

                manager.gameDataRef.rectBotonMenuPrincipal.activo = true;
                manager.gameDataRef.customButtonMenuPrincipal.normal.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
                manager.gameDataRef.customButtonMenuPrincipal.hover.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
                // A click or Escape during the slide-out turns it back into a slide-in.
                if (GUI.Button(manager.gameDataRef.rectBotonMenuPrincipal_hover.rect, string.Empty, manager.gameDataRef.customButtonMenuPrincipal) ||
                    Assets.Code.Otros.Metodos.getKeyPress2(KeyCode.Escape))
                {
                    // Converts the offset back to "distance from the right edge". Example: resume
                    // x 1500 plus offset 100 puts the left edge at 1600. With width 1920 the new
                    // offset is 320, and 1920 - 320 = 1600, so the column does not jump.
                    xDesplazamiento = Screen.width - (manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento);
                    moverMenuHaciaDerecha = false;
                    moverMenuHaciaIzquierda = true;
                }
            }
            else
            {
                // Idle phase: the buttons are real GUI buttons at their final rects, and this is
                // the only phase where they react to clicks.
                colorGUI.a = 0.5f;
                GUI.color = colorGUI;
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.imgFondoPantalla_Pause, ScaleMode.StretchToFill);
                colorGUI.a = 1.0f;
                GUI.color = colorGUI;

                // Normal and hover backgrounds are set on every pass, because the same style
                // objects in gameDataRef may be shared with other menus.
                manager.gameDataRef.customButtonContinuar_Pause.normal.background = manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc;
                manager.gameDataRef.customButtonContinuar_Pause.hover.background = manager.gameDataRef.imgButtonContinuar_Pause_Selecc;
                // Input.mousePosition counts y from the bottom of the screen while GUI rects count
                // from the top, so y is flipped with Screen.height - y before the hit test.
                if (Input.mousePosition.x >= manager.gameDataRef.rectResumeGame_Pause.xMin
                    && Input.mousePosition.x <= manager.gameDataRef.rectResumeGame_Pause.xMax
                    && Screen.height - Input.mousePosition.y <= manager.gameDataRef.rectResumeGame_Pause.yMax
                    && Screen.height - Input.mousePosition.y >= manager.gameDataRef.rectResumeGame_Pause.yMin)
                {
                    //Boton de continuar
                    if (GUI.Button(manager.gameDataRef.rectResumeGame_Pause_hover, string.Empty, manager.gameDataRef.customButtonContinuar_Pause))
                    {
                        // Resume starts the slide-out from offset 0, that is, from the resume
                        // button's own x. Returning to the caller happens only when that slide
                        // finishes.
                        xDesplazamiento = 0;
                        moverMenuHaciaDerecha = true;
                    }
                }
                else
                {
                    GUI.Button(manager.gameDataRef.rectResumeGame_Pause, string.Empty, manager.gameDataRef.customButtonContinuar_Pause);
                }

                manager.gameDataRef.customButtonRestartLevel_Pause.normal.background = manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc;
                manager.gameDataRef.customButtonRestartLevel_Pause.hover.background = manager.gameDataRef.imgButtonRestartLevel_Pause_Selecc;
                if (Input.mousePosition.x >= manager.gameDataRef.rectRestartLevel_Pause.xMin
                    && Input.mousePosition.x <= manager.gameDataRef.rectRestartLevel_Pause.xMax
                    && Screen.height - Input.mousePosition.y <= manager.gameDataRef.rectRestartLevel_Pause.yMax
                    && Screen.height - Input.mousePosition.y >= manager.gameDataRef.rectRestartLevel_Pause.yMin)
                {
                    //Boton de reiniciar escena, que es el mismo que el boton de reiniciar escena del estado de muerte
                    if (GUI.Button(manager.gameDataRef.rectRestartLevel_Pause_hover, string.Empty, manager.gameDataRef.customButtonRestartLevel_Pause))
                    {
                        // The time scale is reset to 1 before Restart2, undoing the slowdown set
                        // in the constructor.
                        Time.timeScale = 1;
                        manager.Restart2();
                    }
                }
                else
                {
                    GUI.Button(manager.gameDataRef.rectRestartLevel_Pause, string.Empty, manager.gameDataRef.customButtonRestartLevel_Pause);
                }

                manager.gameDataRef.customButtonIrMenu_Pause.normal.background = manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc;
                manager.gameDataRef.customButtonIrMenu_Pause.hover.background = manager.gameDataRef.imgButtonIrMenu_Pause_Selecc;
                if (Input.mousePosition.x >= manager.gameDataRef.rectQuitToMainMenu_Pause.xMin
                    && Input.mousePosition.x <= manager.gameDataRef.rectQuitToMainMenu_Pause.xMax
                    && Screen.height - Input.mousePosition.y <= manager.gameDataRef.rectQuitToMainMenu_Pause.yMax
                    && Screen.height - Input.mousePosition.y >= manager.gameDataRef.rectQuitToMainMenu_Pause.yMin)
                {
                    //Boton de salir al menu principal
                    if (GUI.Button(manager.gameDataRef.rectQuitToMainMenu_Pause_hover, string.Empty, manager.gameDataRef.customButtonIrMenu_Pause))
                    {
                        // As with restart, normal time is restored before Restart1 is called.
                        Time.timeScale = 1;
                        manager.Restart1();
                    }
                }
                else
                {
                    GUI.Button(manager.gameDataRef.rectQuitToMainMenu_Pause, string.Empty, manager.gameDataRef.customButtonIrMenu_Pause);
                }

                manager.gameDataRef.customButtonSalir_Pause.normal.background = manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc;
                manager.gameDataRef.customButtonSalir_Pause.hover.background = manager.gameDataRef.imgButtonSalir_Pause_Selecc;
                if (Input.mousePosition.x >= manager.gameDataRef.rectQuitToDesktop_Pause.xMin
                    && Input.mousePosition.x <= manager.gameDataRef.rectQuitToDesktop_Pause.xMax
                    && Screen.height - Input.mousePosition.y <= manager.gameDataRef.rectQuitToDesktop_Pause.yMax
                    && Screen.height - Input.mousePosition.y >= manager.gameDataRef.rectQuitToDesktop_Pause.yMin)
                {
                    //boton de salida
                    if (GUI.Button(manager.gameDataRef.rectQuitToDesktop_Pause_hover, string.Empty, manager.gameDataRef.customButtonSalir_Pause))
                    {
                        Time.timeScale = 1;
                        // Application.Quit has no effect inside the Unity editor, so the
                        // time-scale reset is the only visible change there.
                        Application.Quit();
                    }
                }
                else
                {
                    GUI.Button(manager.gameDataRef.rectQuitToDesktop_Pause, string.Empty, manager.gameDataRef.customButtonSalir_Pause);
                }

                // In the idle phase, the main-menu button or Escape closes the menu the same way
                // Resume does.
                manager.gameDataRef.rectBotonMenuPrincipal.activo = true;
                manager.gameDataRef.customButtonMenuPrincipal.normal.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
                manager.gameDataRef.customButtonMenuPrincipal.hover.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
                if (GUI.Button(manager.gameDataRef.rectBotonMenuPrincipal_hover.rect, string.Empty, manager.gameDataRef.customButtonMenuPrincipal) ||
                    Assets.Code.Otros.Metodos.getKeyPress2(KeyCode.Escape))
                {
                    // The slide-out starts from offset 0, the same as a Resume click.
                    xDesplazamiento = 0;
                    moverMenuHaciaDerecha = true;
                }
            }
        }

        //Pinta las boyitas de los 3 player
        private void pintarGUI_SwitchPlayers(int playerSelecc)
        {
            //Esta linea anula las lineas del script NPC en las que hacia lo mismo. Son un equivalente al bool alarma,
            //es para darle visibilidad al metodo en el estado ya que no tiene acceso a la variable alarma del script NPC
            bool alarma1 = false, alarma2 = false, alarma3 = false;
            // Every entry in listaEnemigos must be a GameObject with an NPCController. A failed
            // cast gives null, and the GetComponent call that follows would throw.
            for (int i = 0; i < manager.gameDataRef.listaEnemigos.Count; i++)
            {
                // A flag becomes true if any enemy reports seeing that player. Because of the
                // else-if chain, each enemy can set at most one flag, and a value other than 1 to
                // 3 sets none.
                GameObject npcVisto = manager.gameDataRef.listaEnemigos[i] as GameObject;
                // playerVisto may be called up to three times for the same enemy in one pass, once
                // per branch tested.
                if (npcVisto.GetComponent<Enemigos.IA.NPCController>().playerVisto() == 1)
                    alarma1 = true;
                else if (npcVisto.GetComponent<Enemigos.IA.NPCController>().playerVisto() == 2)
                    alarma2 = true;
                else if (npcVisto.GetComponent<Enemigos.IA.NPCController>().playerVisto() == 3)
                    alarma3 = true;
            }

            //Se comprueba si el player del player switch esta activo o no, en funcion de eso se pintara en GUI

            //player1
            if (playerSelecc == 1 || (playerSelecc == 4 && manager.gameDataRef.tPlayerSeleccionado[1]))
            {
                // The alarm flag from the enemy scan picks the alarm texture, whether or not the
                // player is selected.
                if (alarma1)
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect, manager.gameDataRef.imgPlayer1SelectAlarm, ScaleMode.StretchToFill);
                else
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect, manager.gameDataRef.imgPlayer1SelectNOAlarm, ScaleMode.StretchToFill);
            }
            else
            {
                if (alarma1)
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect, manager.gameDataRef.imgPlayer1NOSelectAlarm, ScaleMode.StretchToFill);
                else
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect, manager.gameDataRef.imgPlayer1NOSelectNOAlarm, ScaleMode.StretchToFill);
            }
            //player2
            if (playerSelecc == 2 || (playerSelecc == 4 && manager.gameDataRef.tPlayerSeleccionado[2]))
            {
                if (alarma2)
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect, manager.gameDataRef.imgPlayer2SelectAlarm, ScaleMode.StretchToFill);
                else
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect, manager.gameDataRef.imgPlayer2SelectNOAlarm, ScaleMode.StretchToFill);
            }
            else
            {
                if (alarma2)
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect, manager.gameDataRef.imgPlayer2NOSelectAlarm, ScaleMode.StretchToFill);
                else
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect, manager.gameDataRef.imgPlayer2NOSelectNOAlarm, ScaleMode.StretchToFill);
            }
            //player3
            if (playerSelecc == 3 || (playerSelecc == 4 && manager.gameDataRef.tPlayerSeleccionado[3]))
            {
                if (alarma3)
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect, manager.gameDataRef.imgPlayer3SelectAlarm, ScaleMode.StretchToFill);
                else
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect, manager.gameDataRef.imgPlayer3SelectNOAlarm, ScaleMode.StretchToFill);
            }
            else
            {
                if (alarma3)
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect, manager.gameDataRef.imgPlayer3NOSelectAlarm, ScaleMode.StretchToFill);
                else
                    GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect, manager.gameDataRef.imgPlayer3NOSelectNOAlarm, ScaleMode.StretchToFill);
            }

            //Pintar las barras de energia del resto de player, la de player1 se repinta en el metodo para su interfaz.
            //Las barras se deben hacer en este metodo para que se pinten tambien en el menu de pausa, si se hacen
            //en los metodo 'pintarGUI_Player' no se pintaran en el menu de pausa y puede resultar confuso su no aparicion
            int barraEnergiaPlayer1 = (int)manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().getEnergia();
            // Energy is truncated to an int, and an energy of 100 fills the rect width. Example:
            // 75.9 becomes 75, and with a rect width of 80 the bar is 60 px wide.
            int barraEnergiaPlayer2 = (int)manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getEnergia();
            int barraEnergiaPlayer3 = (int)manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getEnergia();
            // The three mini bars are drawn here, whichever player's panel is shown, so they also
            // appear under the pause overlay.
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y,
                barraEnergiaPlayer1 * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer1.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer1, ScaleMode.StretchToFill);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y,
                barraEnergiaPlayer2 * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer2.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer2, ScaleMode.StretchToFill);
            GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y,
                barraEnergiaPlayer3 * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width / 100, manager.gameDataRef.posMiniBarraEnergiaPlayer3.height),
                manager.gameDataRef.imgEnergyMiniBarPlayer3, ScaleMode.StretchToFill);
        }

        //Pinta la interfaz del player1
        private void pintarGUI_Player1()
        {
            //Pintar la base de la interfaz donde iran los items y la barra de energia en su interior
            GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase, ScaleMode.StretchToFill);

            Texture2D itemTexture;

            //Pintar item 0, correspondiente al salto
            int tSlot = 0;
            // Each slot can have a 10 px side bar just right of its rect, which fills from the
            // bottom up.
            Rect rect = manager.gameDataRef.rectItem0.rect;
            float promEnergiaEmpleada = manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().getDistanciaSalto();
            // A jump distance of 200 fills the bar. Example: a distance of 100 with a 64 px slot
            // gives 32 px, so the bar starts 32 px below the slot's top.
            float alturaBarraSlot = (promEnergiaEmpleada * rect.height) / 200;
            float yBarraMenos = rect.height - alturaBarraSlot;
            GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + yBarraMenos, 10, alturaBarraSlot), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
            // The frame is drawn after the fill so it overlays it.
            GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10, rect.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

            // When not selected, a distance of 1 or less shows the disabled image. When selected,
            // the selected image is shown without checking the distance.
            if (manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().itemSeleccionado(tSlot) == false)
            {
                if (promEnergiaEmpleada <= 1)
                    itemTexture = manager.gameDataRef.imgItemSaltoDeshabilitada;
                else
                    itemTexture = manager.gameDataRef.tImgItemsUnselected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP1[tSlot])];
            }
            else
            {
                itemTexture = manager.gameDataRef.tImgItemsSelected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP1[tSlot])];
            }
            GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);

            //Pintar item 1, correspondiente a queso reflectante
            tSlot = 1;
            rect = manager.gameDataRef.rectItem1.rect;
            // The cheese count is used directly as an array index, so it must stay within the
            // length of both cheese texture arrays.
            int numQueso = manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().getNumeroQuesos();
            if (manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().itemSeleccionado(tSlot) == false)
            {
                itemTexture = manager.gameDataRef.imgItemQuesoUnselected[numQueso];
            }
            else
            {
                itemTexture = manager.gameDataRef.imgItemQuesoSelected[numQueso];
            }
            GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);

            //Pintar item 2, correspondiente a detonar los bombGas
            tSlot = 2;
            rect = manager.gameDataRef.rectItem2.rect;
            // As with cheese, the bomb count indexes the texture arrays directly, so it must stay
            // within their length.
            int numBombGas = manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().getNumeroBombGas();
            if (manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().itemSeleccionado(tSlot) == false)
            {
                itemTexture = manager.gameDataRef.imgItemBombGasUnselected[numBombGas];
            }
            else
            {
                itemTexture = manager.gameDataRef.imgItemBombGasSelected[numBombGas];
            }
            GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);

            //Pintar barra de energia
            int barraEnergia = (int)manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().getEnergia();
            // Same truncation and 100-to-full scale as the mini bars, but drawn in the large bar
            // inside the item base.
            GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y,
                barraEnergia * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer1, ScaleMode.StretchToFill);

            //Pintar circulo indicando que player es el actual
            GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer1, ScaleMode.StretchToFill);
        }

        //Pinta la interfaz del player2
        private void pintarGUI_Player2()
        {
            //Pintar la base de la interfaz donde iran los items y la barra de energia en su interior
            GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase, ScaleMode.StretchToFill);

            Texture2D itemTexture;

            //Pintar item 0, correspondiente al hamelin
            int tSlot = 0;
            Rect rect = manager.gameDataRef.rectItem0.rect;
            // A remaining time of 30 fills the bar. Example: 15 with a 64 px slot gives a 32 px
            // bar.
            float tiempoHamelin = manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getTiempoDisponibleHamelin();
            float alturaBarraSlot = (tiempoHamelin * rect.height) / 30;
            float yBarraMenos = rect.height - alturaBarraSlot;
            GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + yBarraMenos, 10, alturaBarraSlot), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
            GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10, rect.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

            if (manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().itemSeleccionado(tSlot) == false)
            {
                // When not selected and no time is left, the disabled image is shown. When
                // selected, this check is skipped.
                if (tiempoHamelin <= 0)
                    itemTexture = manager.gameDataRef.imgItemHamelinDeshabilitada;
                else
                    itemTexture = manager.gameDataRef.tImgItemsUnselected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP2[tSlot])];
            }
            else
            {
                itemTexture = manager.gameDataRef.tImgItemsSelected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP2[tSlot])];
            }
            GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);

            //Pintar item 1, correspondiente al disfraz, invisibility
            tSlot = 1;
            rect = manager.gameDataRef.rectItem1.rect;
            // The tiempoHamelin variable is reused here for the disguise's remaining time, which
            // also uses a 30-unit scale.
            tiempoHamelin = manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getTiempoDisponibleDisfraz();
            alturaBarraSlot = (tiempoHamelin * rect.height) / 30;
            yBarraMenos = rect.height - alturaBarraSlot;
            GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + yBarraMenos, 10, alturaBarraSlot), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
            GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10, rect.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

            if (manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().itemSeleccionado(tSlot) == false)
            {
                // The slot is disabled when the disguise is unavailable or its time has run out. A
                // selected slot always shows the selected image.
                if (manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getDisfrazDisponible() == false
                    || tiempoHamelin <= 0)
                {
                    itemTexture = manager.gameDataRef.imgItemInvisibleDeshabilitada;
                }
                else
                    itemTexture = manager.gameDataRef.tImgItemsUnselected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP2[tSlot])];
            }
            else
            {
                itemTexture = manager.gameDataRef.tImgItemsSelected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP2[tSlot])];
            }
            GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);

            //Pintar item 2, correspondiente a la carpetBomb
            tSlot = 2;
            rect = manager.gameDataRef.rectItem2.rect;
            // When a detonation is ready, the detonator image replaces the count-based images,
            // whether or not the slot is selected.
            if (manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getDetonacionCarpetBombPreparada() == false)
            {
                // The bomb count indexes the carpet-bomb texture arrays directly, so it must be
                // within their length.
                int numBombs = manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getNumCarpetBombs();
                if (manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().itemSeleccionado(tSlot) == false)
                {
                    itemTexture = manager.gameDataRef.imgItemCarpetBombUnselected[numBombs];
                }
                else
                {
                    itemTexture = manager.gameDataRef.imgItemCarpetBombSelected[numBombs];
                }
            }
            else
            {
                itemTexture = manager.gameDataRef.imgItemCarpetBombDetonador;
            }
            GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);

            //Pintar barra de energia
            int barraEnergia = (int)manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getEnergia();
            GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y,
                barraEnergia * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer2, ScaleMode.StretchToFill);
            GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer2, ScaleMode.StretchToFill);
        }

        //Pinta la interfaz del player 3
        private void pintarGUI_Player3()
        {
            //Pintar la base de la interfaz donde iran los items y la barra de energia en su interior
            GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase, ScaleMode.StretchToFill);

            Texture2D itemTexture;

            // The first two slots change meaning depending on getAcoplado: missile and punch when
            // true, turret and hologram when false. The third slot and the energy bar are drawn in
            // both cases.
            if (manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getAcoplado())
            {
                //Pintar item 0, correspondiente al misil
                int tSlot = 0;
                Rect rect = manager.gameDataRef.rectItem0.rect;
                float numMisiles = manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getNumMunitionMissile();
                // The bar is current ammo over the maximum from StatePlayer. Example: 3 of 6
                // missiles with a 64 px slot gives 32 px.
                float alturaBarraSlot = (numMisiles * rect.height) / manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getNumMaximoMunicionMissile();
                float yBarraMenos = rect.height - alturaBarraSlot;
                GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + yBarraMenos, 10, alturaBarraSlot), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10, rect.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                numMisiles = manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getNumMunitionMissile();
                // With no ammo the disabled image is shown, whether or not the slot is selected.
                if (numMisiles > 0)
                {
                    if (manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().itemSeleccionado(tSlot) == false)
                        itemTexture = manager.gameDataRef.tImgItemsUnselected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[tSlot])];
                    else
                        itemTexture = manager.gameDataRef.tImgItemsSelected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[tSlot])];
                }
                else
                {
                    itemTexture = manager.gameDataRef.imgItemMissileDeshabilitada;
                }
                GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);


                //Segundo item
                tSlot = 1;
                rect = manager.gameDataRef.rectItem1.rect;
                // The second slot always shows the same image in this layout, with no side bar and
                // no selection state.
                itemTexture = manager.gameDataRef.imgItemPunchGround;
                GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);
            }
            else
            {
                //Pintar item 0, correspondiente a la torreta
                int tSlot = 0;
                Rect rect = manager.gameDataRef.rectItem0.rect;
                // The turret slot is usable only when no turret is active and the head reports the
                // correct position. Selection state is not consulted in this branch.
                if (manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getEstaTorretaCreada() == false
                    && manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.ControlPersonaje>().getHead().GetComponent<Assets.Code.Characters.ControlEstadoHead>().headEnPosicionCorrecta())
                {
                    int numTorretasColocadas = manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getNumTorretas();
                    // The count of placed turrets indexes imgItemTorretaUnselected directly, so it
                    // must be within that array's length.
                    itemTexture = manager.gameDataRef.imgItemTorretaUnselected[numTorretasColocadas];
                }
                else
                {
                    itemTexture = manager.gameDataRef.imgItemTorretaDeshabilitada;
                }
                GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);


                //Pintar item 1, correspondiente al holograma
                tSlot = 1;
                rect = manager.gameDataRef.rectItem1.rect;
                float tiempoDisponibleHolograma = manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getTiempoDisponibleHolograma();
                // A hologram time of 10 fills the bar.
                float alturaBarraSlot = (tiempoDisponibleHolograma * rect.height) / 10;
                float yBarraMenos = rect.height - alturaBarraSlot;
                GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + yBarraMenos, 10, alturaBarraSlot), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
                GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10, rect.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

                // Disabled when no time is left, or when there is no hologram and the head is out
                // of position. An existing hologram keeps the slot enabled while time remains,
                // even if the head is out of position.
                if ((manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.ControlPersonaje>().getHead().GetComponent<Assets.Code.Otros.ControlHolograma.Holograma>().estaHologramaInstanciado() == false
                        && manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.ControlPersonaje>().getHead().GetComponent<Assets.Code.Characters.ControlEstadoHead>().headEnPosicionCorrecta() == false)
                        || manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getTiempoDisponibleHolograma() <= 0)
                {
                    itemTexture = manager.gameDataRef.imgItemHologramaDeshabilitada;
                }
                else
                {
                    if (manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().itemSeleccionado(tSlot) == false)
                        itemTexture = manager.gameDataRef.tImgItemsUnselected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[tSlot])];
                    else
                        itemTexture = manager.gameDataRef.tImgItemsSelected[Assets.Code.Otros.Metodos.conver(manager.gameDataRef.tSlotsP3[tSlot])];
                }
                GUI.DrawTexture(rect, itemTexture, ScaleMode.StretchToFill);
            }
            int tSlot2 = 2;
            Rect rect2 = manager.gameDataRef.rectItem2.rect;
            // The third slot shows the detach image when attached and the attach image when not.
            if (manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getAcoplado())
            {
                itemTexture = manager.gameDataRef.imgItemDesacoplar;
            }
            else
            {
                itemTexture = manager.gameDataRef.imgItemAcoplar;
            }
            GUI.DrawTexture(rect2, itemTexture, ScaleMode.StretchToFill);

            //Pintar barra de energia
            int barraEnergia = (int)manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getEnergia();
            // The energy bar uses the same truncation and 100-to-full scale as in the other two
            // panels, with player 3's texture.
            GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y,
                barraEnergia * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer3, ScaleMode.StretchToFill);
            GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer3, ScaleMode.StretchToFill);
        }
    }
}
