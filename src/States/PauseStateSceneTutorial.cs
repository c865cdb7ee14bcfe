/*
 * Shows the pause overlay for the tutorial scenes. The constructor nearly freezes game time and
 * turns off ControlMouse, and setParametros then records which state called the pause and which
 * camera to lock. setParametros must run before ShowIt, because ShowIt reads origenLlamada's type
 * to choose which character HUD to draw under the menu. ShowIt runs a three-phase menu kept in
 * moverMenuHaciaIzquierda, moverMenuHaciaDerecha and xDesplazamiento: the buttons slide in from
 * the right edge, then stay still and clickable, then slide back out. When the slide-out ends,
 * time, mouse control and camera permissions are restored and the manager switches back to the
 * calling state.
 */
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Enemigos.IA;
using Assets.Code.Interfaces;
using Assets.Code.Mouse;
using Assets.Code.Otros;
using Assets.Code.Tutorial;
using UnityEngine;
namespace Assets.Code.States
{
	/// <summary>
	/// Pause state used by the tutorial play states; it draws the overlay and decides between
	/// resuming, restarting, going to the menu or quitting.
	/// </summary>
	public class PauseStateSceneTutorial: IStateBase
	{
		/// <summary>
		/// Gives access to gameDataRef, which holds every rect, texture and style drawn here, and
		/// to state switching and restarts.
		/// </summary>
		private StateManager manager;

		/// <summary>
		/// The state that opened the pause. It picks the HUD drawn in ShowIt and is the state
		/// switched back to on resume, so it must be set by setParametros before the first ShowIt.
		/// </summary>
		private IStateBase origenLlamada;

		/// <summary>
		/// Reused tint whose alpha is set to 0.5 for the background and back to 1 for the buttons.
		/// </summary>
		private Color colorGUI = Color.white;

		/// <summary>
		/// Camera rotation permission handed in by setParametros and written back to the camera
		/// only when the slide-out finishes.
		/// </summary>
		private bool allowRotation;

		/// <summary>
		/// Zoom permission handed in by setParametros and written back to the camera only when the
		/// slide-out finishes.
		/// </summary>
		private bool allowZoom;

		/// <summary>
		/// Index into controlDeCamaras.gameCameras of the camera locked on entry and unlocked on
		/// resume.
		/// </summary>
		private int idCamara;

		/// <summary>
		/// True while the buttons slide in from the right edge; this is the starting phase.
		/// </summary>
		private bool moverMenuHaciaIzquierda;

		/// <summary>
		/// True while the buttons slide out to the right. When both flags are false the menu is
		/// static and clickable.
		/// </summary>
		private bool moverMenuHaciaDerecha;

		/// <summary>
		/// Pixel offset of the slide. It counts up from the right edge while sliding in and from
		/// the resting x while sliding out, so it is rebased whenever the direction flips.
		/// </summary>
		private float xDesplazamiento;

		/// <summary>
		/// Holds the scaled delta time since the last 6 px step.
		/// </summary>
		private float controlTiempo;

		public PauseStateSceneTutorial(StateManager managerRef)
		{
			this.manager = managerRef;
			// The scale is set just above zero rather than to zero, so Time.deltaTime stays
			// positive and the controlTiempo check in ShowIt keeps moving the slide. With a scale
			// of 0 the menu would never move in or out.
			Time.timeScale = 0.0001f;
			manager.GetComponent<ControlMouse>().enabled = false;
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
			// Every pause starts with the slide-in phase at offset 0, so the buttons begin off
			// screen at x = Screen.width.
			moverMenuHaciaIzquierda = true;
			moverMenuHaciaDerecha = false;
			xDesplazamiento = 0f;
			controlTiempo = 0f;
		}

		/// <summary>
		/// Stores the caller, camera index and its permissions for later restore, then turns off
		/// zoom and rotation on that camera while paused. The saved values are the ones passed in,
		/// not read from the camera, so the caller decides what is restored.
		/// </summary>
		public void setParametros(IStateBase orig, int idCam, bool allowR, bool allowZ)
		{
			origenLlamada = orig;
			idCamara = idCam;
			allowRotation = allowR;
			allowZoom = allowZ;
			// idCam must be a valid index into gameCameras, and that camera must carry
			// DefaultCam1, or these lines throw.
			manager.gameDataRef.controlDeCamaras.gameCameras[idCam].GetComponent<Camaras.DefaultCam1>().allowZooming = false;
			manager.gameDataRef.controlDeCamaras.gameCameras[idCam].GetComponent<Camaras.DefaultCam1>().allowRotation = false;
		}

		/// <summary>
		/// Left empty; all pause logic, including slide timing, runs from ShowIt.
		/// </summary>
		public void StateUpdate()
		{
		}

		/// <summary>
		/// Draws one GUI pass: the HUD for the calling state, then one of three menu phases. Exact
		/// type equality is used, so a subclass of a listed state gets no HUD. For
		/// PlayStateScene2_0 only the portraits and energy bars are drawn, with no player
		/// highlighted.
		/// </summary>
		public void ShowIt()
		{
			if (origenLlamada.GetType().Equals(typeof(PlayStateSceneTutorial_1)))
			{
				pintarGUI_SwitchPlayers(1);
				pintarGUI_Player1();
			}
			else if (origenLlamada.GetType().Equals(typeof(PlayStateSceneTutorial_2)))
			{
				pintarGUI_SwitchPlayers(2);
				pintarGUI_Player2();
			}
			else if (origenLlamada.GetType().Equals(typeof(PlayStateSceneTutorial_3)))
			{
				pintarGUI_SwitchPlayers(3);
				pintarGUI_Player3();
			}
			else if (origenLlamada.GetType().Equals(typeof(PlayStateScene2_0)))
			{
				pintarGUI_SwitchPlayers(0);
			}
			// Slide-in phase: the buttons are drawn as plain textures, so they cannot be clicked
			// until the slide ends.
			if (moverMenuHaciaIzquierda)
			{
				colorGUI.a = 0.5f;
				GUI.color = colorGUI;
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), manager.gameDataRef.imgFondoPantalla_Pause);
				colorGUI.a = 1f;
				GUI.color = colorGUI;
				// Time.deltaTime is scaled by the near-zero timeScale. A 0.016 s frame gives about
				// 1.6e-6, which is still above 1e-8, so in practice the offset grows 6 px on each
				// ShowIt call.
				controlTiempo += Time.deltaTime;
				if (controlTiempo > 1e-08f)
				{
					xDesplazamiento += 6f;
					controlTiempo = 0f;
				}
				// Each button keeps its own y, width and height but shares the x Screen.width -
				// xDesplazamiento, so all four move as one column.
				GUI.DrawTexture(new Rect((float)Screen.width - xDesplazamiento, manager.gameDataRef.rectResumeGame_Pause.y, manager.gameDataRef.rectResumeGame_Pause.width, manager.gameDataRef.rectResumeGame_Pause.height), manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc);
				GUI.DrawTexture(new Rect((float)Screen.width - xDesplazamiento, manager.gameDataRef.rectRestartLevel_Pause.y, manager.gameDataRef.rectRestartLevel_Pause.width, manager.gameDataRef.rectRestartLevel_Pause.height), manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc);
				GUI.DrawTexture(new Rect((float)Screen.width - xDesplazamiento, manager.gameDataRef.rectQuitToMainMenu_Pause.y, manager.gameDataRef.rectQuitToMainMenu_Pause.width, manager.gameDataRef.rectQuitToMainMenu_Pause.height), manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc);
				GUI.DrawTexture(new Rect((float)Screen.width - xDesplazamiento, manager.gameDataRef.rectQuitToDesktop_Pause.y, manager.gameDataRef.rectQuitToDesktop_Pause.width, manager.gameDataRef.rectQuitToDesktop_Pause.height), manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc);
				// The slide ends once the column's left edge reaches the resume button's resting
				// x. It may overshoot by up to 6 px on this last pass; the static phase then draws
				// at the exact rects.
				if ((float)Screen.width - xDesplazamiento <= manager.gameDataRef.rectResumeGame_Pause.x)
				{
					moverMenuHaciaIzquierda = false;
				}
				// The main-menu button is marked active and given the selected image for both
				// normal and hover, so it looks the same whether or not it is hovered.
				manager.gameDataRef.rectBotonMenuPrincipal.activo = true;
				manager.gameDataRef.customButtonMenuPrincipal.normal.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				manager.gameDataRef.customButtonMenuPrincipal.hover.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				// Clicking it or Escape during slide-in turns straight into a slide-out from the
				// current spot instead of finishing the entry.
				if (GUI.Button(manager.gameDataRef.rectBotonMenuPrincipal_hover.rect, string.Empty, manager.gameDataRef.customButtonMenuPrincipal) || Metodos.getKeyPress2(KeyCode.Escape))
				{
					// Converts the offset so the column does not jump. Example: width 1000,
					// resting x 700, offset 120 puts the column at 880; the new offset is 1000 -
					// 120 - 700 = 180, and 700 + 180 = 880.
					xDesplazamiento = (float)Screen.width - xDesplazamiento - manager.gameDataRef.rectResumeGame_Pause.x;
					moverMenuHaciaDerecha = true;
					moverMenuHaciaIzquierda = false;
				}
			}
			else if (moverMenuHaciaDerecha)
			{
				colorGUI.a = 0.5f;
				GUI.color = colorGUI;
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), manager.gameDataRef.imgFondoPantalla_Pause);
				colorGUI.a = 1f;
				GUI.color = colorGUI;
				controlTiempo += Time.deltaTime;
				if (controlTiempo > 1e-08f)
				{
					xDesplazamiento += 6f;
					controlTiempo = 0f;
				}
				// The x of all four buttons comes from rectResumeGame_Pause.x, so the column stays
				// aligned even if the other rects have different x values.
				GUI.DrawTexture(new Rect(manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento, manager.gameDataRef.rectResumeGame_Pause.y, manager.gameDataRef.rectResumeGame_Pause.width, manager.gameDataRef.rectResumeGame_Pause.height), manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc);
				GUI.DrawTexture(new Rect(manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento, manager.gameDataRef.rectRestartLevel_Pause.y, manager.gameDataRef.rectRestartLevel_Pause.width, manager.gameDataRef.rectRestartLevel_Pause.height), manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc);
				GUI.DrawTexture(new Rect(manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento, manager.gameDataRef.rectQuitToMainMenu_Pause.y, manager.gameDataRef.rectQuitToMainMenu_Pause.width, manager.gameDataRef.rectQuitToMainMenu_Pause.height), manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc);
				GUI.DrawTexture(new Rect(manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento, manager.gameDataRef.rectQuitToDesktop_Pause.y, manager.gameDataRef.rectQuitToDesktop_Pause.width, manager.gameDataRef.rectQuitToDesktop_Pause.height), manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc);
				// Once the column's left edge reaches the right screen edge, the pause ends. Time,
				// mouse control and the saved camera permissions are restored before switching, so
				// the calling state resumes with them in place.
				if (manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento >= (float)Screen.width)
				{
					// This is the only path back to the calling state; restart, menu and quit
					// leave through the manager or the application instead.
					Time.timeScale = 1f;
					manager.GetComponent<ControlMouse>().enabled = true;
					manager.gameDataRef.controlDeCamaras.gameCameras[idCamara].GetComponent<Camaras.DefaultCam1>().allowRotation = allowRotation;
					manager.gameDataRef.controlDeCamaras.gameCameras[idCamara].GetComponent<Camaras.DefaultCam1>().allowZooming = allowZoom;
					manager.SwitchState(origenLlamada);
				}
				manager.gameDataRef.rectBotonMenuPrincipal.activo = true;
				manager.gameDataRef.customButtonMenuPrincipal.normal.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				manager.gameDataRef.customButtonMenuPrincipal.hover.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				// A click or Escape during slide-out reverses it into a slide-in, which resumes
				// from the column's current position.
				if (GUI.Button(manager.gameDataRef.rectBotonMenuPrincipal_hover.rect, string.Empty, manager.gameDataRef.customButtonMenuPrincipal) || Metodos.getKeyPress2(KeyCode.Escape))
				{
					// Inverse of the conversion in the slide-in branch. With width 1000, resting x
					// 700 and offset 180, the column is at 880; the new offset is 1000 - 880 =
					// 120, and 1000 - 120 = 880.
					xDesplazamiento = (float)Screen.width - (manager.gameDataRef.rectResumeGame_Pause.x + xDesplazamiento);
					moverMenuHaciaDerecha = false;
					moverMenuHaciaIzquierda = true;
				}
			}
			else
			{
				colorGUI.a = 0.5f;
				GUI.color = colorGUI;
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), manager.gameDataRef.imgFondoPantalla_Pause);
				colorGUI.a = 1f;
				GUI.color = colorGUI;
				// The style gets the unselected image as normal and the selected image as hover;
				// this is reset on every pass.
				manager.gameDataRef.customButtonContinuar_Pause.normal.background = manager.gameDataRef.imgButtonContinuar_Pause_NO_Selecc;
				manager.gameDataRef.customButtonContinuar_Pause.hover.background = manager.gameDataRef.imgButtonContinuar_Pause_Selecc;
				// Input.mousePosition counts y from the bottom while GUI rects count from the top,
				// hence Screen.height - y. Example: height 720 and mouse y 620 give GUI y 100,
				// which is tested against yMin and yMax.
				if (Input.mousePosition.x >= manager.gameDataRef.rectResumeGame_Pause.xMin && Input.mousePosition.x <= manager.gameDataRef.rectResumeGame_Pause.xMax && (float)Screen.height - Input.mousePosition.y <= manager.gameDataRef.rectResumeGame_Pause.yMax && (float)Screen.height - Input.mousePosition.y >= manager.gameDataRef.rectResumeGame_Pause.yMin)
				{
					// Only when the cursor is inside the button's rect is it drawn at the _hover
					// rect, and only there is a click acted on.
					if (GUI.Button(manager.gameDataRef.rectResumeGame_Pause_hover, string.Empty, manager.gameDataRef.customButtonContinuar_Pause))
					{
						// Resuming does not switch state here. It starts the slide-out from offset
						// 0, and the switch back happens when that slide ends.
						xDesplazamiento = 0f;
						moverMenuHaciaDerecha = true;
					}
				}
				else
				{
					// Outside the rect the button is drawn at its normal rect, and its return
					// value is ignored, so a click there does nothing.
					GUI.Button(manager.gameDataRef.rectResumeGame_Pause, string.Empty, manager.gameDataRef.customButtonContinuar_Pause);
				}
				manager.gameDataRef.customButtonRestartLevel_Pause.normal.background = manager.gameDataRef.imgButtonRestartLevel_Pause_NO_Selecc;
				manager.gameDataRef.customButtonRestartLevel_Pause.hover.background = manager.gameDataRef.imgButtonRestartLevel_Pause_Selecc;
				if (Input.mousePosition.x >= manager.gameDataRef.rectRestartLevel_Pause.xMin && Input.mousePosition.x <= manager.gameDataRef.rectRestartLevel_Pause.xMax && (float)Screen.height - Input.mousePosition.y <= manager.gameDataRef.rectRestartLevel_Pause.yMax && (float)Screen.height - Input.mousePosition.y >= manager.gameDataRef.rectRestartLevel_Pause.yMin)
				{
					if (GUI.Button(manager.gameDataRef.rectRestartLevel_Pause_hover, string.Empty, manager.gameDataRef.customButtonRestartLevel_Pause))
					{
						// Time scale goes back to 1 before restarting, so the reloaded tutorial is
						// not left nearly frozen.
						Time.timeScale = 1f;
						// The tutorial mode passed to Restart4 is read from the GameDataTutorial
						// component on the manager's object.
						manager.Restart4(manager.GetComponent<GameDataTutorial>().tipoModalidadTutorial);
					}
				}
				else
				{
					GUI.Button(manager.gameDataRef.rectRestartLevel_Pause, string.Empty, manager.gameDataRef.customButtonRestartLevel_Pause);
				}
				manager.gameDataRef.customButtonIrMenu_Pause.normal.background = manager.gameDataRef.imgButtonIrMenu_Pause_NO_Selecc;
				manager.gameDataRef.customButtonIrMenu_Pause.hover.background = manager.gameDataRef.imgButtonIrMenu_Pause_Selecc;
				if (Input.mousePosition.x >= manager.gameDataRef.rectQuitToMainMenu_Pause.xMin && Input.mousePosition.x <= manager.gameDataRef.rectQuitToMainMenu_Pause.xMax && (float)Screen.height - Input.mousePosition.y <= manager.gameDataRef.rectQuitToMainMenu_Pause.yMax && (float)Screen.height - Input.mousePosition.y >= manager.gameDataRef.rectQuitToMainMenu_Pause.yMin)
				{
					if (GUI.Button(manager.gameDataRef.rectQuitToMainMenu_Pause_hover, string.Empty, manager.gameDataRef.customButtonIrMenu_Pause))
					{
						// Time scale is restored before leaving for the main menu through
						// Restart1.
						Time.timeScale = 1f;
						manager.Restart1();
					}
				}
				else
				{
					GUI.Button(manager.gameDataRef.rectQuitToMainMenu_Pause, string.Empty, manager.gameDataRef.customButtonIrMenu_Pause);
				}
				manager.gameDataRef.customButtonSalir_Pause.normal.background = manager.gameDataRef.imgButtonSalir_Pause_NO_Selecc;
				manager.gameDataRef.customButtonSalir_Pause.hover.background = manager.gameDataRef.imgButtonSalir_Pause_Selecc;
				if (Input.mousePosition.x >= manager.gameDataRef.rectQuitToDesktop_Pause.xMin && Input.mousePosition.x <= manager.gameDataRef.rectQuitToDesktop_Pause.xMax && (float)Screen.height - Input.mousePosition.y <= manager.gameDataRef.rectQuitToDesktop_Pause.yMax && (float)Screen.height - Input.mousePosition.y >= manager.gameDataRef.rectQuitToDesktop_Pause.yMin)
				{
					if (GUI.Button(manager.gameDataRef.rectQuitToDesktop_Pause_hover, string.Empty, manager.gameDataRef.customButtonSalir_Pause))
					{
						// Time scale is restored before quitting. Application.Quit has no effect
						// inside the editor.
						Time.timeScale = 1f;
						Application.Quit();
					}
				}
				else
				{
					// As with the other buttons, a click drawn from this branch is discarded.
					GUI.Button(manager.gameDataRef.rectQuitToDesktop_Pause, string.Empty, manager.gameDataRef.customButtonSalir_Pause);
				}
				manager.gameDataRef.rectBotonMenuPrincipal.activo = true;
				manager.gameDataRef.customButtonMenuPrincipal.normal.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				manager.gameDataRef.customButtonMenuPrincipal.hover.background = manager.gameDataRef.imgBotonMenuPrincipalSelecc;
				// In the static phase the main-menu button and Escape do the same as Resume: slide
				// out from offset 0, then return to the calling state.
				if (GUI.Button(manager.gameDataRef.rectBotonMenuPrincipal_hover.rect, string.Empty, manager.gameDataRef.customButtonMenuPrincipal) || Metodos.getKeyPress2(KeyCode.Escape))
				{
					xDesplazamiento = 0f;
					moverMenuHaciaDerecha = true;
				}
			}
		}

		/// <summary>
		/// Draws the three player portraits and their energy mini bars. playerSelecc 1 to 3
		/// highlights that player and 0 highlights none; 4 would take the highlight from
		/// tPlayerSeleccionado, indexed 1 to 3.
		/// </summary>
		private void pintarGUI_SwitchPlayers(int playerSelecc)
		{
			bool alarmaPlayer1 = false;
			bool alarmaPlayer2 = false;
			bool alarmaPlayer3 = false;
			// Every entry in listaEnemigos must be a GameObject with an NPCController, or the cast
			// or GetComponent call fails. Enemies whose controller is disabled are skipped.
			for (int i = 0; i < manager.gameDataRef.listaEnemigos.Count; i++)
			{
				GameObject gameObject = manager.gameDataRef.listaEnemigos[i] as GameObject;
				if (gameObject.GetComponent<NPCController>().enabled)
				{
					// playerVisto() is checked against 1, 2 and 3 to raise that player's alarm
					// flag. Any other value raises none, and several enemies seeing the same
					// player set one flag.
					if (gameObject.GetComponent<NPCController>().playerVisto() == 1)
					{
						alarmaPlayer1 = true;
					}
					else if (gameObject.GetComponent<NPCController>().playerVisto() == 2)
					{
						alarmaPlayer2 = true;
					}
					else if (gameObject.GetComponent<NPCController>().playerVisto() == 3)
					{
						alarmaPlayer3 = true;
					}
				}
			}
			// Each portrait picks one of four textures from two bits: selected or not, and alarm
			// or not.
			if (playerSelecc == 1 || (playerSelecc == 4 && manager.gameDataRef.tPlayerSeleccionado[1]))
			{
				if (alarmaPlayer1)
				{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect, manager.gameDataRef.imgPlayer1SelectAlarm);
				}
				else
				{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect, manager.gameDataRef.imgPlayer1SelectNOAlarm);
				}
			}
			else if (alarmaPlayer1)
			{
				GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect, manager.gameDataRef.imgPlayer1NOSelectAlarm);
			}
			else
			{
				GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer1.rect, manager.gameDataRef.imgPlayer1NOSelectNOAlarm);
			}
			if (playerSelecc == 2 || (playerSelecc == 4 && manager.gameDataRef.tPlayerSeleccionado[2]))
			{
				if (alarmaPlayer2)
				{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect, manager.gameDataRef.imgPlayer2SelectAlarm);
				}
				else
				{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect, manager.gameDataRef.imgPlayer2SelectNOAlarm);
				}
			}
			else if (alarmaPlayer2)
			{
				GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect, manager.gameDataRef.imgPlayer2NOSelectAlarm);
			}
			else
			{
				GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer2.rect, manager.gameDataRef.imgPlayer2NOSelectNOAlarm);
			}
			if (playerSelecc == 3 || (playerSelecc == 4 && manager.gameDataRef.tPlayerSeleccionado[3]))
			{
				if (alarmaPlayer3)
				{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect, manager.gameDataRef.imgPlayer3SelectAlarm);
				}
				else
				{
					GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect, manager.gameDataRef.imgPlayer3SelectNOAlarm);
				}
			}
			else if (alarmaPlayer3)
			{
				GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect, manager.gameDataRef.imgPlayer3NOSelectAlarm);
			}
			else
			{
				GUI.DrawTexture(manager.gameDataRef.rectSwitchPlayer3.rect, manager.gameDataRef.imgPlayer3NOSelectNOAlarm);
			}
			// Energy is truncated to int before scaling, and 100 energy fills the full width.
			// Example: energy 75.9 becomes 75, and with width 80 that draws 75 * 80 / 100 = 60 px.
			int energiaPlayer1 = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
			int energiaPlayer2 = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
			int energiaPlayer3 = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y, (float)energiaPlayer1 * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width / 100f, manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), manager.gameDataRef.imgEnergyMiniBarPlayer1);
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y, (float)energiaPlayer2 * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width / 100f, manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), manager.gameDataRef.imgEnergyMiniBarPlayer2);
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y, (float)energiaPlayer3 * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width / 100f, manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), manager.gameDataRef.imgEnergyMiniBarPlayer3);
		}

		/// <summary>
		/// Player 1 item bar: a jump slot with a fill gauge, a cheese slot, a gas bomb slot, then
		/// the energy bar and portrait over the base image.
		/// </summary>
		private void pintarGUI_Player1()
		{
			GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);
			int slot = 0;
			Rect rect = manager.gameDataRef.rectItem0.rect;
			float distanciaSalto = manager.gameDataRef.player1.GetComponent<StatePlayer>().getDistanciaSalto();
			// A jump distance of 200 fills the gauge. Example: distance 100 with slot height 64
			// gives a 32 px bar.
			float alturaBarra = distanciaSalto * rect.height / 200f;
			// The bar is pushed down by the unfilled part, so it grows from the slot's bottom; the
			// empty frame is drawn over it at full height.
			float offsetBarra = rect.height - alturaBarra;
			GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + offsetBarra, 10f, alturaBarra), manager.gameDataRef.imgBarSlot);
			GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10f, rect.height), manager.gameDataRef.imgBarFrameSlot);
			Texture2D image;
			if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(slot))
			{
				// Unselected, the jump icon turns to its disabled image at a distance of 1 or
				// less. When selected, the selected icon is shown whatever the distance.
				// Metodos.conver maps tSlotsP1[slot] to the icon index.
				image = (((distanciaSalto <= 1f) ? manager.gameDataRef.imgItemSaltoDeshabilitada : manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP1[slot])]));
			}
			else
			{
				image = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP1[slot])];
			}
			GUI.DrawTexture(rect, image);
			slot = 1;
			rect = manager.gameDataRef.rectItem1.rect;
			int numeroQuesos = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroQuesos();
			if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(slot))
			{
				// The cheese count directly indexes the icon arrays, so it must stay inside their
				// bounds.
				image = manager.gameDataRef.imgItemQuesoUnselected[numeroQuesos];
			}
			else
			{
				image = manager.gameDataRef.imgItemQuesoSelected[numeroQuesos];
			}
			GUI.DrawTexture(rect, image);
			slot = 2;
			rect = manager.gameDataRef.rectItem2.rect;
			int numeroBombGas = manager.gameDataRef.player1.GetComponent<StatePlayer>().getNumeroBombGas();
			if (!manager.gameDataRef.player1.GetComponent<StatePlayer>().itemSeleccionado(slot))
			{
				// The gas bomb count indexes the icon arrays in the same way and needs the same
				// bound.
				image = manager.gameDataRef.imgItemBombGasUnselected[numeroBombGas];
			}
			else
			{
				image = manager.gameDataRef.imgItemBombGasSelected[numeroBombGas];
			}
			GUI.DrawTexture(rect, image);
			int energia = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
			// This uses the same truncate-and-scale rule as the mini bars, on the larger base bar.
			GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y, (float)energia * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100f, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer1);
			GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer1);
		}

		/// <summary>
		/// Player 2 item bar: two timed slots with gauges, then a carpet bomb slot that can show a
		/// detonator, then energy and portrait.
		/// </summary>
		private void pintarGUI_Player2()
		{
			GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);
			int slot = 0;
			Rect rect = manager.gameDataRef.rectItem0.rect;
			float tiempoDisponible = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();
			// 30 units of getTiempoDisponibleHamelin fill the gauge. Example: 15 with height 64
			// gives 32 px.
			float alturaBarra = tiempoDisponible * rect.height / 30f;
			float offsetBarra = rect.height - alturaBarra;
			GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + offsetBarra, 10f, alturaBarra), manager.gameDataRef.imgBarSlot);
			GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10f, rect.height), manager.gameDataRef.imgBarFrameSlot);
			Texture2D image;
			if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(slot))
			{
				// If unselected and the time is 0 or less, the disabled Hamelin icon is shown;
				// otherwise the normal unselected icon is used.
				image = (((!(tiempoDisponible <= 0f)) ? manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[slot])] : manager.gameDataRef.imgItemHamelinDeshabilitada));
			}
			else
			{
				image = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[slot])];
			}
			GUI.DrawTexture(rect, image);
			slot = 1;
			rect = manager.gameDataRef.rectItem1.rect;
			// tiempoDisponible is reused for the disguise timer, which also fills its gauge at 30.
			tiempoDisponible = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleDisfraz();
			float alturaBarraDisfraz = tiempoDisponible * rect.height / 30f;
			float offsetBarraDisfraz = rect.height - alturaBarraDisfraz;
			GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + offsetBarraDisfraz, 10f, alturaBarraDisfraz), manager.gameDataRef.imgBarSlot);
			GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10f, rect.height), manager.gameDataRef.imgBarFrameSlot);
			if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(slot))
			{
				// Unselected, the disguise icon is active only if the disguise is available and
				// time is above 0; otherwise it is disabled. When selected, neither condition is
				// checked.
				if (manager.gameDataRef.player2.GetComponent<StatePlayer>().getDisfrazDisponible() && !(tiempoDisponible <= 0f))
				{
					image = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[slot])];
				}
				else
				{
					image = manager.gameDataRef.imgItemInvisibleDeshabilitada;
				}
			}
			else
			{
				image = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[slot])];
			}
			GUI.DrawTexture(rect, image);
			slot = 2;
			rect = manager.gameDataRef.rectItem2.rect;
			// While a detonation is prepared, the detonator icon replaces the slot, ignoring both
			// the bomb count and selection.
			if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
			{
				// The carpet bomb count indexes the icon arrays, so it must stay inside their
				// bounds.
				int numCarpetBombs = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumCarpetBombs();
				if (!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(slot))
				{
					image = manager.gameDataRef.imgItemCarpetBombUnselected[numCarpetBombs];
				}
				else
				{
					image = manager.gameDataRef.imgItemCarpetBombSelected[numCarpetBombs];
				}
			}
			else
			{
				image = manager.gameDataRef.imgItemCarpetBombDetonador;
			}
			GUI.DrawTexture(rect, image);
			int energia = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
			GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y, (float)energia * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100f, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer2);
			GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer2);
		}

		/// <summary>
		/// Player 3 item bar: the first two slots depend on getAcoplado, and the third slot always
		/// shows the acoplar or desacoplar toggle.
		/// </summary>
		private void pintarGUI_Player3()
		{
			GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase);
			Texture2D image;
			int slot;
			Rect rect;
			if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
			{
				slot = 0;
				rect = manager.gameDataRef.rectItem0.rect;
				// The ammo gauge scales against getNumMaximoMunicionMissile. Example: 3 of 6 with
				// height 64 gives a 32 px bar.
				float municion = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile();
				float alturaBarra = municion * rect.height / (float)manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMaximoMunicionMissile();
				float offsetBarra = rect.height - alturaBarra;
				GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + offsetBarra, 10f, alturaBarra), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10f, rect.height), manager.gameDataRef.imgBarFrameSlot);
				int numMunicion = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile();
				// With no ammo left, the missile icon is disabled even when the slot is selected.
				if (numMunicion > 0)
				{
					image = ((!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(slot)) ? manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[slot])] : manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[slot])]);
				}
				else
				{
					image = manager.gameDataRef.imgItemMissileDeshabilitada;
				}
				GUI.DrawTexture(rect, image);
				slot = 1;
				rect = manager.gameDataRef.rectItem1.rect;
				// The second slot shows a fixed image in this mode, whatever the selection.
				image = manager.gameDataRef.imgItemPunchGround;
				GUI.DrawTexture(rect, image);
			}
			else
			{
				slot = 0;
				rect = manager.gameDataRef.rectItem0.rect;
				// The turret icon is active only if no turret has been created and the head
				// reports headEnPosicionCorrecta. The turret count then indexes the unselected
				// array, and no selected variant is drawn.
				if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().getEstaTorretaCreada() && manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta())
				{
					int numTorretas = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumTorretas();
					image = manager.gameDataRef.imgItemTorretaUnselected[numTorretas];
				}
				else
				{
					image = manager.gameDataRef.imgItemTorretaDeshabilitada;
				}
				GUI.DrawTexture(rect, image);
				slot = 1;
				rect = manager.gameDataRef.rectItem1.rect;
				float tiempoDisponibleHolograma = manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma();
				// 10 units of hologram time fill this gauge. Example: 5 with height 64 gives 32
				// px.
				float alturaBarraHolograma = tiempoDisponibleHolograma * rect.height / 10f;
				float offsetBarraHolograma = rect.height - alturaBarraHolograma;
				GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y + offsetBarraHolograma, 10f, alturaBarraHolograma), manager.gameDataRef.imgBarSlot);
				GUI.DrawTexture(new Rect(rect.x + rect.width, rect.y, 10f, rect.height), manager.gameDataRef.imgBarFrameSlot);
				// By operator precedence the icon is disabled when hologram time is 0 or less, or
				// when no hologram exists and the head is out of position. Either condition alone
				// is enough.
				if (!manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Otros.ControlHolograma.Holograma>().estaHologramaInstanciado() && !manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta() || manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma() <= 0f)
				{
					image = manager.gameDataRef.imgItemHologramaDeshabilitada;
				}
				else if (!manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(slot))
				{
					image = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[slot])];
				}
				else
				{
					image = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[slot])];
				}
				GUI.DrawTexture(rect, image);
			}
			// The third slot's image tells whether the next action detaches or attaches, following
			// getAcoplado.
			slot = 2;
			rect = manager.gameDataRef.rectItem2.rect;
			if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
			{
				image = manager.gameDataRef.imgItemDesacoplar;
			}
			else
			{
				image = manager.gameDataRef.imgItemAcoplar;
			}
			GUI.DrawTexture(rect, image);
			int energia = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
			// This uses the same truncate-and-scale energy rule, with player 3's bar and portrait
			// drawn last so they sit on top.
			GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y, (float)energia * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100f, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer3);
			GUI.DrawTexture(manager.gameDataRef.rectItemBasePlayer.rect, manager.gameDataRef.imgItemBasePlayer3);
		}
	}
}
