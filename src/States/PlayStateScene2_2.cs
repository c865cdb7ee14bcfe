/*
 * Runs the play state in which the second character is controlled during the boss fight: it steers
 * that character's camera and draws its HUD. The constructor points the player-2 camera, flags
 * player 2 as the selected character and clears leftover aiming effects. StateUpdate runs each
 * frame: it checks for game over or a dead boss, then turns the camera toward the boss. ShowIt
 * draws the thumbnails, energy bars and item slots and turns clicks or hotkeys into state switches
 * or item changes, with establecerImagenSlot choosing each slot icon and drawing its resource bar.
 * A hammer-impact flag read in ShowIt drives a vertical shake offset that StateUpdate adds to the
 * camera target, so the two methods share that state.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Otros;
using Assets.Code.Interfaces;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Boss;
using Assets.Code.Boss.IA;
using Assets.Code.Mouse;

namespace Assets.Code.States
{
	/// <summary>
	/// State for player 2 in this scene. The manager replaces it through SwitchState with
	/// PlayStateScene2_0, PlayStateScene2_1 or PlayStateScene2_3 when a thumbnail is used, with
	/// TravellingGameOver after game over, or with TravellingBossDead when the boss dies. Almost
	/// all data it reads and writes lives in manager.gameDataRef; the fields below hold only this
	/// state's timers and per-call input flags.
	/// </summary>
	public class PlayStateScene2_2 : IStateBase
	{
		private StateManager manager;
		private GameObject player;

		/// <summary>
		/// Seconds accumulated from Time.deltaTime since game over was first seen; StateUpdate
		/// hands off to TravellingGameOver once it passes 1.5.
		/// </summary>
		private float controlTiempo;
		
		/// <summary>
		/// Rebuilt on every ShowIt call from the boss's NPCController, so at most one of the three
		/// is true and it only decides which thumbnail image shows the alarm version.
		/// </summary>
		private bool player1Visto;
		private bool player2Visto;
		private bool player3Visto;

		/// <summary>
		/// Slot index activated by click or hotkey during the current ShowIt call, or -1 when none;
		/// it is reset on each call so the ItemSelected region reacts only to that call's input.
		/// boton0Pulsado tells that region whether the activation came from a left-button release
		/// or the hotkey.
		/// </summary>
		private int idSlotPulsado;
		private bool boton0Pulsado;
		
		private bool subirInclinacion;
		private bool bajarInclinacion;

		/// <summary>
		/// Result of the most recent Metodos.getKeyPress call; it is overwritten before each
		/// thumbnail and slot button test in ShowIt.
		/// </summary>
		private bool pressKey;

		//Efecto de agitar la camara al impactar el golpe del martillo del boss
		private Vector3 vectorPlayerBoss;

		/// <summary>
		/// Shake state: agitarCamara switches the effect on, desplazamientoAgitarCamara is the
		/// vertical offset StateUpdate adds to the camera target, the limit is the amplitude the
		/// offset must pass before reversing, and the direction is +1 or -1.
		/// controlTiempoAgitarCamara accumulates time while the shake runs.
		/// </summary>
		private bool agitarCamara;
		private float controlTiempoAgitarCamara;
		private float desplazamientoAgitarCamara;
		private float limiteDesplazamientoAgitarCamara;
		private int sentidoDesplazamientoAgitarCamara;

		/// <summary>
		/// Prepares player 2's camera and selection when this state becomes active. Zoom is first
		/// allowed and then overridden by Metodos.allowZooming for whatever item sits in player 2's
		/// selected slot, so entering with an item already chosen keeps the zoom rule that item
		/// needs. Rotation starts off and is only turned on again by the item handling in ShowIt.
		/// </summary>
		public PlayStateScene2_2(StateManager managerRef)
		{
			manager = managerRef;

			// Distance 15 is the same value the restore-distance button in ShowIt applies.
			manager.gameDataRef.controlDeCamaras.switchCamera(Contantes.CAMERA_PLAYER_2);
			manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().setDistancia(15f);
			manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
			manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = false;

			//Especificamos si el zoom estara habilitado o no dependiendo del item que lleve el personaje
			int idSlotTeletransporte = manager.gameDataRef.player2.GetComponent<StatePlayer>().slotSeleccionado();

			// slotSeleccionado returns -1 when no slot is selected; the guard keeps that marker
			// from being used as an index into tSlotsP2.
			if(idSlotTeletransporte != -1)
			{
				manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = 
					Metodos.allowZooming(manager.gameDataRef.tSlotsP2[idSlotTeletransporte]);
			}

			// Normal cursor image with its hotspot at the top-left corner.
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
			ElementosGUI.inicializarGUI(managerRef);

			// Only player 2 gets both the model flag and the selected flag set; the other two are
			// cleared, so exactly one of the three characters carries them while this state is
			// active.
			manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
			manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

			manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(false);
			manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(true);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);

			// Shared game data records player 2 as current, and multiple selection is switched off
			// while a single character is controlled.
			manager.gameDataRef.playerSeleccionado = Contantes.PLAYER_2;

			manager.gameDataRef.seleccionMultipleHabilitada = false;
			
			// All alarm flags start cleared; ShowIt recomputes them on every call anyway.
			player1Visto = false;
			player2Visto = false;
			player3Visto = false;
			
			controlTiempo = 0;

			// -1 is the no-slot marker that ShowIt tests before indexing tSlotsP2.
			idSlotPulsado = -1;
			boton0Pulsado = false;
			
			subirInclinacion = false;
			bajarInclinacion = false;

			//Efecto de agitar la camara al impactar el golpe del martillo del boss
			agitarCamara = false;
			
			controlTiempoAgitarCamara = 0;
			desplazamientoAgitarCamara = 0;
			// Each hammer impact in ShowIt overwrites this limit with 1.6 before starting the
			// shake.
			limiteDesplazamientoAgitarCamara = 1f;

			// The trajectory object is null-checked here before use; any aiming trajectory still
			// active from the previous state is removed so it does not carry over into this one.
			if(manager.gameDataRef.mouseController.trayectoria != null && manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
			{
				manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
			}

			Metodos.desactivarOpcionesConTirosParabolicos(manager);
		}

		/// <summary>
		/// Per-frame logic. Game over and boss death are checked first, then the camera is aimed.
		/// SwitchState does not end the method, so after a switch the camera code below still runs
		/// for that frame.
		/// </summary>
		public void StateUpdate()
		{
			// While game over holds, controlFinalPartida runs every frame. Once more than 1.5
			// seconds have accumulated (about 90 frames at 60 fps), mouse control, navigation and
			// character control are disabled on all three characters and TravellingGameOver takes
			// over.
			if(manager.gameDataRef.getGameOver())
			{
				Metodos.controlFinalPartida(manager);

				// The threshold is compared before this frame's deltaTime is added, so the switch
				// happens on the first frame after the total has passed 1.5.
				if(controlTiempo > 1.5f)
				{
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
					controlTiempo = controlTiempo + Time.deltaTime;
				}
			}

			// This check does not depend on the game-over branch, so both switches can be
			// requested within the same frame.
			if(manager.gameDataRef.boss.GetComponent<StateEnemy>().estaMuerto())
			{
				manager.SwitchState(new TravellingBossDead(manager));
			}

			//Nos situamos detras del boss
			vectorPlayerBoss = manager.gameDataRef.boss.transform.position - 
				new Vector3(manager.gameDataRef.player2.transform.position.x, 0, manager.gameDataRef.player2.transform.position.z);

			// Horizontal distance on the XZ plane between boss and player 2. vectorPlayerBoss,
			// computed just above, zeroes only the player's height and keeps the boss's full y, so
			// its direction tilts upward when the boss stands above ground level. That vector,
			// normalised and scaled by 6 and raised by the shake offset, becomes
			// targetCenterOffset below.
			float distance = Vector2.Distance(new Vector2(manager.gameDataRef.boss.transform.position.x, manager.gameDataRef.boss.transform.position.z), 
			                                 new Vector2(manager.gameDataRef.player2.transform.position.x, manager.gameDataRef.player2.transform.position.z));

			// backDistance falls linearly with distance: 2 at 0 units, 1.4 at 20 (2 - 20*1.2/40),
			// 0.8 at 40, reaching zero at about 66.7 units and going negative beyond. Because it
			// is recomputed every frame, a value set elsewhere, such as 1.2 from the restore
			// button, lasts only until the next StateUpdate.
			manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().backDistance = 2f - 
				distance*1.2f/40f;

			//Calculamos el targetCenterOffset multiplicando el vector que apunta al boss por un escalar(por el que se multiplica el tamaño del vector)
			manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().targetCenterOffset = 
				(6f*vectorPlayerBoss.normalized) + (Vector3.up * desplazamientoAgitarCamara);

			//Calculamos el angulo que existe entre el vector que apunta al boss y el eje z+
			float anguloEntreVectorAndZ = Vector3.Angle(vectorPlayerBoss, Vector3.forward);

			//Calculamos el signo del angulo
			if(Vector3.Dot(vectorPlayerBoss, Vector3.right) < 0)
			{
				// Vector3.Angle returns an unsigned 0 to 180 degrees, so vectors pointing toward
				// -x are made negative. Example: (-1, 0, 1) gives 45, its dot with right is -1, so
				// the angle becomes -45; (1, 0, 1) stays 45. The result spans -180 to 180 with z+
				// as zero and is passed to setTargetAngle.
				anguloEntreVectorAndZ = anguloEntreVectorAndZ*-1;
			}

			//Reajustamos la inclinacion de la camara para que este siempre mirando al boss
			manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().setTargetAngle(anguloEntreVectorAndZ);
		}

		/// <summary>
		/// Draws the HUD and handles its input. GUI.Button and GUI.DrawTexture only act inside
		/// Unity's immediate-mode GUI pass, which can run several times per frame, so every
		/// per-call step here (shake step, flag rebuilds, slot reset) repeats for each GUI event.
		/// The slot buttons must run before the ItemSelected region, which reads idSlotPulsado and
		/// boton0Pulsado.
		/// </summary>
		public void ShowIt()
		{
			//Lanzamos el estado de agitar camara si el boss golpea con su martillo
			if(manager.gameDataRef.boss.GetComponent<StateEnemy>().getImpactoGolpeMazoVertical())
			{
				// The impact flag is cleared at once so one hit starts one shake; a new hit during
				// a shake restarts it from offset zero at the full 1.6 amplitude.
				manager.gameDataRef.boss.GetComponent<StateEnemy>().setImpactoGolpeMazoVertical(false);

				controlTiempoAgitarCamara = 0;
				desplazamientoAgitarCamara = 0;
				sentidoDesplazamientoAgitarCamara = 1;
				limiteDesplazamientoAgitarCamara = 1.6f;
				agitarCamara = true;
			}

			//Efecto de agitar camara cuando el boss golpea con el martillo
			if(agitarCamara)
			{
				controlTiempoAgitarCamara = controlTiempoAgitarCamara + Time.deltaTime;
				// The offset moves 0.1 per call and is not scaled by time. Trace: from 0 it climbs
				// until it passes 1.6, then reverses with the limit cut to 1.4; later amplitudes
				// are 1.2, 1.0 and so on down by 0.2, so the shake stops after about eight
				// reversals when the limit reaches zero or below.
				desplazamientoAgitarCamara = desplazamientoAgitarCamara + 0.1f*sentidoDesplazamientoAgitarCamara;

				if((sentidoDesplazamientoAgitarCamara == 1 && desplazamientoAgitarCamara > limiteDesplazamientoAgitarCamara) ||
				   (sentidoDesplazamientoAgitarCamara == -1 && desplazamientoAgitarCamara < -limiteDesplazamientoAgitarCamara))
				{
					sentidoDesplazamientoAgitarCamara = sentidoDesplazamientoAgitarCamara*-1;
					limiteDesplazamientoAgitarCamara = limiteDesplazamientoAgitarCamara - 0.2f;

					if(limiteDesplazamientoAgitarCamara <= 0)
					{
						agitarCamara = false;
					}
				}
			}

			//Controlamos quien ve el boss para activar o no la alarma de las miniaturas de los personajes
			player1Visto = false;
			player2Visto = false;
			player3Visto = false;
			
			// playerVisto is queried up to three times; the if-else chain takes the first match,
			// so at most one flag is set and any other return value leaves all three false.
			if(manager.gameDataRef.boss.GetComponent<NPCController>().playerVisto() == Contantes.PLAYER_1)
			{
				player1Visto = true;
			}
			else if(manager.gameDataRef.boss.GetComponent<NPCController>().playerVisto() == Contantes.PLAYER_2)
			{
				player2Visto = true;
			}
			else if(manager.gameDataRef.boss.GetComponent<NPCController>().playerVisto() == Contantes.PLAYER_3)
			{
				player3Visto = true;
			}
			
			// Thumbnail 1: the rect is marked activo on every call and its background switches
			// between the alarm and plain images depending on whether the boss sees player 1.
			manager.gameDataRef.rectSwitchPlayer1.activo = true;
			//Dibujamos la miniatura personaje 1 y comprobamos si pulsamos sobre ella
			if(player1Visto)
			{
				manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectAlarm;
			}
			else
			{
				manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
			}

			// The thumbnail button and key 1 lead to the same path. Inside it a mouse click only
			// counts on the call where the left button is released, while the hotkey passes
			// straight through.
			pressKey = Metodos.getKeyPress(KeyCode.Alpha1);

			if(GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, 
			              manager.gameDataRef.customButton1) || pressKey)
			{
				// No character switch is allowed once game over is set.
				if(!manager.gameDataRef.getGameOver())
				{
					if(Input.GetMouseButtonUp(0) || pressKey)
					{
						Metodos.deshabilitarSeleccionMultiple(manager);
						// The current camera angle is copied from camera 2 to camera 1 before
						// switching, so the view orientation carries over. playerSeleccionado is
						// written after SwitchState, so it ends as PLAYER_1 whatever the new
						// state's constructor stored.
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_1].GetComponent<DefaultCam1>().setAngle
							(manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().getAngle());
						manager.SwitchState(new PlayStateScene2_1(manager));
						manager.gameDataRef.playerSeleccionado = Contantes.PLAYER_1;
					}
				}
			}
			
			manager.gameDataRef.rectSwitchPlayer2.activo = true;
			//Dibujamos la miniatura personaje 2 y comprobamos si pulsamos sobre ella
			if(player2Visto)
			{
				// Thumbnail 2 uses the Select image variants because player 2 is the active
				// character, while the other two use the NOSelect ones.
				manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2SelectAlarm;
			}
			else
			{
				manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2SelectNOAlarm;
			}

			pressKey = Metodos.getKeyPress(KeyCode.Alpha2);

			// Pressing player 2's own thumbnail or key 2 calls recolocarPlayer0 and switches to
			// PlayStateScene2_0. Unlike the other two thumbnails, this path has no mouse-release
			// check.
			if(GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, 
			              manager.gameDataRef.customButton2) || pressKey)
			{
				if(!manager.gameDataRef.getGameOver())
				{
					manager.gameDataRef.mouseController.recolocarPlayer0();
					manager.SwitchState(new PlayStateScene2_0(manager));
				}
			}
			
			manager.gameDataRef.rectSwitchPlayer3.activo = true;
			//Dibujamos la miniatura personaje 3 y comprobamos si pulsamos sobre ella
			if(player3Visto)
			{
				manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectAlarm;
			}
			else
			{
				manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3NOSelectNOAlarm;
			}

			pressKey = Metodos.getKeyPress(KeyCode.Alpha3);

			if(GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, 
			              manager.gameDataRef.customButton3) || pressKey)
			{
				if(!manager.gameDataRef.getGameOver())
				{
					// Same release-or-hotkey rule as thumbnail 1.
					if(Input.GetMouseButtonUp(0) || pressKey)
					{
						Metodos.deshabilitarSeleccionMultiple(manager);
						// Camera 3 takes camera 2's angle before the switch, and PLAYER_3 is
						// stored after SwitchState, mirroring the player 1 case.
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_3].GetComponent<DefaultCam1>().setAngle
							(manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().getAngle());
						manager.SwitchState(new PlayStateScene2_3(manager));
						manager.gameDataRef.playerSeleccionado = Contantes.PLAYER_3;
					}
				}
			}
			
			// Energies are truncated to int before scaling. Each mini bar's width is energy * full
			// width / Contantes.CEM_PORCENTAJE, so energy equal to that constant fills the bar,
			// half of it fills half, and larger values draw past the frame's width.
			int energiaPlayer1 = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
			int energiaPlayer2 = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
			int energiaPlayer3 = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();
			
			//Dibujamos las mini-barras de energia de los 3 personajes
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y, 
			                         (energiaPlayer1*manager.gameDataRef.posMiniBarraEnergiaPlayer1.width)/Contantes.CEM_PORCENTAJE, 
			                         manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), 
			                manager.gameDataRef.imgEnergyMiniBarPlayer1, ScaleMode.StretchToFill);
			
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y, 
			                         (energiaPlayer2*manager.gameDataRef.posMiniBarraEnergiaPlayer2.width)/Contantes.CEM_PORCENTAJE, 
			                         manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), 
			                manager.gameDataRef.imgEnergyMiniBarPlayer2, ScaleMode.StretchToFill);
			
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y, 
			                         (energiaPlayer3*manager.gameDataRef.posMiniBarraEnergiaPlayer3.width)/Contantes.CEM_PORCENTAJE, 
			                         manager.gameDataRef.posMiniBarraEnergiaPlayer3.height),
			                manager.gameDataRef.imgEnergyMiniBarPlayer3, ScaleMode.StretchToFill);
			
			//Si el personaje esta oculto o disfrazado dejamos de mostrar los tiles y el item y deseleccionamos el item
			if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getEscondido())
			{
				// While player 2 is hidden, its items are deselected and the click markers cleared
				// on every call. No slot is drawn, so the ItemSelected region sees -1 and falls
				// into its no-selection branch.
				manager.gameDataRef.player2.GetComponent<StatePlayer>().deseleccionarItems();
				idSlotPulsado = -1;
				boton0Pulsado = false;
			}
			else
			{
				// Item panel base image, then a portrait button that resets camera 2 to distance
				// 15 and backDistance 1.2.
				GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase, ScaleMode.StretchToFill);

				manager.gameDataRef.rectItemBasePlayer.activo = true;
				manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = manager.gameDataRef.imgItemBasePlayer2;

				if(GUI.Button(manager.gameDataRef.rectItemBasePlayer.rect, string.Empty, manager.gameDataRef.customButtonRestaurarDistanciaCamara))
				{
					manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().setDistancia(15f);
					manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().backDistance = 1.2f;
				}

				// Player 2's large energy bar uses the same proportional width rule as the mini
				// bars.
				GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y, 
				                         (energiaPlayer2*manager.gameDataRef.rectItemBaseBarEnergy.rect.width)/Contantes.CEM_PORCENTAJE, manager.gameDataRef.rectItemBaseBarEnergy.rect.height),
				                manager.gameDataRef.imgItemBaseBarEnergyPlayer2, ScaleMode.StretchToFill);
				
				// Cleared before the four slots are tested. If more than one slot fires in the
				// same call, the last one tested wins, because each overwrites both fields.
				idSlotPulsado = -1;
				boton0Pulsado = false;

				#region ItemSlot0
				// Each slot is drawn only when it holds an item. Its icon is set by
				// establecerImagenSlot before GUI.Button draws with that style, so the icon
				// reflects current counts. Hotkeys Q, W, E and R match slots 0 to 3.
				if(manager.gameDataRef.tSlotsP2[Contantes.SLOT_0] != tipoItem.None)
				{
					manager.gameDataRef.rectItem0.activo = true;
					establecerImagenSlot(Contantes.SLOT_0, manager.gameDataRef.customButtonItem0, manager.gameDataRef.rectItem0.rect);

					pressKey = Metodos.getKeyPress(KeyCode.Q);

					if(GUI.Button(manager.gameDataRef.rectItem0.rect, string.Empty, 
					              manager.gameDataRef.customButtonItem0) || pressKey)
					{
						if(!manager.gameDataRef.getGameOver())
						{
							idSlotPulsado = Contantes.SLOT_0;
							// With the hotkey, boton0Pulsado is set from pressKey as well, so the
							// carpet-bomb branch sees it. pressKey then holds only the last
							// slot key that was checked.
							boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
						}
					}
				}
				#endregion

				#region ItemSlot1
				if(manager.gameDataRef.tSlotsP2[Contantes.SLOT_1] != tipoItem.None)
				{
					manager.gameDataRef.rectItem1.activo = true;
					establecerImagenSlot(Contantes.SLOT_1, manager.gameDataRef.customButtonItem1, manager.gameDataRef.rectItem1.rect);

					pressKey = Metodos.getKeyPress(KeyCode.W);

					if(GUI.Button(manager.gameDataRef.rectItem1.rect, string.Empty, 
					              manager.gameDataRef.customButtonItem1) || pressKey)
					{
						if(!manager.gameDataRef.getGameOver())
						{
							idSlotPulsado = Contantes.SLOT_1;
							boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
						}
					}
				}
				#endregion
				
				#region ItemSlot2
				if(manager.gameDataRef.tSlotsP2[Contantes.SLOT_2] != tipoItem.None)
				{
					manager.gameDataRef.rectItem2.activo = true;
					establecerImagenSlot(Contantes.SLOT_2, manager.gameDataRef.customButtonItem2, manager.gameDataRef.rectItem2.rect);

					pressKey = Metodos.getKeyPress(KeyCode.E);

					if(GUI.Button(manager.gameDataRef.rectItem2.rect, string.Empty, 
					              manager.gameDataRef.customButtonItem2) || pressKey)
					{
						if(!manager.gameDataRef.getGameOver())
						{
							idSlotPulsado = Contantes.SLOT_2;
							boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
						}
					}
				}
				#endregion

				#region ItemSlot3
				// Slot 3 is skipped when it holds a Key as well as when it is empty, so in this
				// state that slot never shows a Key button or reacts to R for it.
				if(manager.gameDataRef.tSlotsP2[Contantes.SLOT_3] != tipoItem.None && manager.gameDataRef.tSlotsP2[Contantes.SLOT_3] != tipoItem.Key)
				{
					manager.gameDataRef.rectItem3.activo = true;
					establecerImagenSlot(Contantes.SLOT_3, manager.gameDataRef.customButtonItem3, manager.gameDataRef.rectItem3.rect);

					pressKey = Metodos.getKeyPress(KeyCode.R);

					if(GUI.Button(manager.gameDataRef.rectItem3.rect, string.Empty, 
					              manager.gameDataRef.customButtonItem3) || pressKey)
					{
						if(!manager.gameDataRef.getGameOver())
						{
							idSlotPulsado = Contantes.SLOT_3;
							boton0Pulsado = Input.GetMouseButtonUp(0) || pressKey;
						}
					}
				}
				#endregion
			}

			#region ItemSelected
			// Runs only on the call where a slot was activated. Fly, CarpetBomb and every other
			// type each have their own rules for whether cambiarEstadoItem is called for that
			// slot. The block after them applies camera and effect settings if the slot ends up
			// selected.
			if(idSlotPulsado != -1)
			{
				// Fly already selected: cambiarEstadoItem is called only while the character
				// levitates on a valid levitation trajectory, after that levitation is released;
				// otherwise the press does nothing. Fly not selected: it is called unless fly
				// energy is zero or below.
				if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Fly)
				{
					if(manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
					{
						if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando() &&
						   manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
						{
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
							manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}
					else
					{
						if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Fly && 
						   manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaFly() <= 0)
						{
						}
						else
						{
							manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}
				}
				else if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CarpetBomb)
				{
					// CarpetBomb: levitation on a valid trajectory is released first. With a
					// detonation already armed, the bomb is detonated when boton0Pulsado or
					// pressKey is true, and the slot is deselected either way. Without one,
					// cambiarEstadoItem is called only while getNumCarpetBombs is above zero.
					if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando() &&
					   manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
					{
						manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}
					
					if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
					{
						if(boton0Pulsado || pressKey)
						{
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().detonarCarpetBomb(); 
						}
						//Deseleccionamos el item
						manager.gameDataRef.player2.GetComponent<StatePlayer>().deseleccionarItem(idSlotPulsado);
					}
					else if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumCarpetBombs() > 0)
					{
						manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
					}
				}
				else
				{
					// Any other type first releases levitation on a valid trajectory. The next
					// test reads the state again, so a character still levitating on an invalid
					// trajectory gets no item change at all.
					if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando() &&
					   manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
					{
						manager.gameDataRef.player2.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}

					// The long condition lists when a press does nothing. A Bottle is always
					// ignored here; other listed types are ignored once their count, time or
					// energy is used up, Jump at a distance of 1 or less, Piedra without a stone
					// over the player, and Invisible without the disguise available. Types not
					// listed, such as Key, always reach cambiarEstadoItem.
					if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getLevitando() &&
					   !manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta())
					{
					}
					else if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Bottle ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.BombGas && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBombGas() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cheese && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroQuesos() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun1 && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun2 && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun2() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Invisible && !manager.gameDataRef.player2.GetComponent<StatePlayer>().getDisfrazDisponible()) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hipnosis && manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hamelin && manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHamelin() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.FastRun && manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaSuperRun() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CampoCurativo && manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaCampoCurativo() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Teletransported && manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Jump && manager.gameDataRef.player2.GetComponent<StatePlayer>().getDistanciaSalto() <= 1) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Piedra && !manager.gameDataRef.player2.GetComponent<StatePlayer>().getPiedraEncimaPlayer()) ||
					        (manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cepo && manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroCepo() <= 0))
					{
					}
					else
					{
						manager.gameDataRef.player2.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
					}
				}

				//Ajustamos las propiedades del personaje en función del item seleccionado
				if(manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado))
				{
					// Runs only if the pressed slot is selected after the changes above. Hypnosis,
					// Hamelin and invisibility are switched off first, so only the effect matching
					// the new item is switched back on further down.
					manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(false);
					manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(false);
					manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(false);
					
					// Per-type settings: rotation is turned on for every type, and zoom is turned
					// off only for Cheese, Jump, BombGas, Fly and Piedra. Cheese, Jump, BombGas
					// and Piedra create the mouse aiming trajectory if absent, while the other
					// types destroy it. Gun1, Gun2, Hipnosis, Cheese, Jump, BombGas, Cepo and
					// Piedra also halt an enabled NavMeshAgent.
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Teletransported)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun1)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
						{
							// NavMeshAgent.Stop halts the current path so the character stands
							// still while this item is selected; a disabled agent is left alone.
							manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.FastRun)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Invisible)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
						
						// Invisible also removes the levitation trajectory effect before turning
						// invisibility on.
						if(manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
						{
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().destruirEfectoTrayectoria();
						}
						
						manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(true);
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Key)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Bottle)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CampoCurativo)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Gun2)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
						{
							manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hipnosis)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
						{
							manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
						
						manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(true);
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cheese)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
						{
							manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Jump)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
						{
							manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Hamelin)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
						
						// The Hamelin follower count is reset to HAMELIN_0_SEGUIDORES before the
						// effect is enabled.
						manager.gameDataRef.player2.GetComponent<StatePlayer>().setNumSeguidoresHamelin(Contantes.HAMELIN_0_SEGUIDORES);
						manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(true);
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.BombGas)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
						{
							manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Cepo)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
						{
							manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Fly)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
						
						// The levitation trajectory is created only if absent, so flotarEnElAire
						// runs once per selection. Its arguments are 0, the current height plus 4,
						// and Vector3.zero.
						if(!manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
						{
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().instanciarEfectoTrayectoria();
							manager.gameDataRef.player2.GetComponent<ControlPersonaje>().flotarEnElAire(0, 
			          				                                      manager.gameDataRef.player2.transform.position.y + 4f, 
			          				                                      Vector3.zero);
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.Piedra)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled)
						{
							manager.gameDataRef.player2.GetComponent<NavMeshAgent>().Stop();
						}
						
						if(!manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}
					
					if(manager.gameDataRef.tSlotsP2[idSlotPulsado] == tipoItem.CarpetBomb)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
						
						if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}
				}
			}
			else //Si no hay ningun item seleccionado habilitamos el zoom
			{
				// No slot was pressed on this call. The defaults (zoom and rotation on, aiming
				// trajectory destroyed, the three effects off) are restored only when nothing is
				// selected at all. If an item stays selected, the settings from its earlier press
				// remain. This runs on every call without a press.
				int idSlot = manager.gameDataRef.player2.GetComponent<StatePlayer>().slotSeleccionado();
				
				if(idSlot == -1)
				{
					manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowZooming = true;
					manager.gameDataRef.controlDeCamaras.gameCameras[Contantes.CAMERA_PLAYER_2].GetComponent<DefaultCam1>().allowRotation = true;
					
					if(manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
					{
						manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
					}
					
					manager.gameDataRef.player2.GetComponent<ControlPersonaje>().hacerInvisible(false);
					manager.gameDataRef.player2.GetComponent<ControlPersonaje>().campoHipnosis(false);
					manager.gameDataRef.player2.GetComponent<ControlPersonaje>().efectoHamelin(false);
				}
			}
			#endregion

			// The main-menu button is drawn last, so it renders over the rest of this HUD.
			ElementosGUI.mostrarBotonMenuPrincipal(manager, this);
		}

		/// <summary>
		/// Sets one slot's button background and, for timed or energy items, draws the slot's bar
		/// around posicionSlot. Counted items (Bottle, BombGas, Cheese, Cepo, CarpetBomb) index
		/// image arrays by their count, so each array needs an entry for every count reachable. Bar
		/// items show a disabled image only while unselected and exhausted; a selected item always
		/// shows its selected image.
		/// </summary>
		private void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot) 
		{
			if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Bottle)
			{
				int numBotellas = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBotellas();
				// The bottle image depends only on the count, never on selection; a count of 0
				// uses element 0.
				customButton.normal.background = manager.gameDataRef.imgItemBottles[numBotellas];
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Key)
			{
				// The key card image depends only on getKey.
				if(manager.gameDataRef.player2.GetComponent<StatePlayer>().getKey())
				{
					customButton.normal.background = manager.gameDataRef.imgItemKeyCardActivo;
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemKeyCardDesactivado;
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.BombGas)
			{
				int numImgBombGas = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroBombGas();
				
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					customButton.normal.background = manager.gameDataRef.imgItemBombGasUnselected[numImgBombGas];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemBombGasSelected[numImgBombGas];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Cheese)
			{
				int numImgQueso = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroQuesos();
				
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					customButton.normal.background = manager.gameDataRef.imgItemQuesoUnselected[numImgQueso];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemQuesoSelected[numImgQueso];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Cepo)
			{
				int numImgCepo = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumeroCepo();
				
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					customButton.normal.background = manager.gameDataRef.imgItemCepoUnselected[numImgCepo];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemCepoSelected[numImgCepo];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Invisible)
			{
				//Mostramos barra de tiempo disponible
				float tiempoDisponibleInvisible = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleDisfraz();
				// Vertical bar 10 px wide to the right of the slot, with 30 units of time as full
				// height. Example: slot height 60 and 15 remaining give a 30 px fill starting 30
				// px below the slot top, so it fills upward from the bottom. The frame is drawn
				// after the fill so it lies on top.
				float tamanoValorBarSlot = (tiempoDisponibleInvisible*posicionSlot.height)/30f;
				float posicionValorBarSlot = posicionSlot.height - tamanoValorBarSlot;
				
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + posicionValorBarSlot,  
				                         10f, tamanoValorBarSlot), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 
				                         10f, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					// The disabled image is shown when the disguise is unavailable or its time is
					// spent, but only while the slot is not selected.
					if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDisfrazDisponible() || tiempoDisponibleInvisible <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemInvisibleDeshabilitada;
					}
					else
					{
						// Metodos.conver turns the item type into an index for the shared
						// unselected and selected image tables.
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Gun1)
			{
				//Mostramos barra de energia
				int numMunition = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun1();
				
				// Horizontal strip 6 px tall just above the slot, inset 2 px on each side, drawn
				// as background, fill, then frame so the frame overlays the fill. Example: slot
				// width 64 gives a 60 px strip; ammo equal to half of CEM_PORCENTAJE fills 30 px.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         (numMunition*(posicionSlot.width - 4f))/Contantes.CEM_PORCENTAJE, 
				                         6f), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				    
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					// Zero ammo shows the disabled gun image unless the slot is selected.
					if(numMunition <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemGun1Deshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Gun2)
			{
				//Mostramos barra de energia
				int numMunition = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumMunitionGun2();
				
				// Same three-layer strip as Gun1, using Gun2's ammo.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         (numMunition*(posicionSlot.width - 4f))/Contantes.CEM_PORCENTAJE, 
				                         6f), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					if(numMunition <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemGun2Deshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Hipnosis)
			{
				//Mostramos barra de energia
				float energiaHipnosis = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis();
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				
				// The hypnosis fill uses Contantes.QUINCE_ENERGIAS as its full scale instead of
				// CEM_PORCENTAJE.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         (energiaHipnosis*(posicionSlot.width - 4f))/Contantes.QUINCE_ENERGIAS, 
				                         6f), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					if(energiaHipnosis <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemHipnosisDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Hamelin)
			{
				//Mostramos barra de tiempo disponible
				float tiempoDisponibleHamelin = manager.gameDataRef.player2.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();
				// Same vertical bar as Invisible, with 30 units of Hamelin time filling the slot
				// height.
				float tamanoValorBarSlot = (tiempoDisponibleHamelin*posicionSlot.height)/30f;
				float posicionValorBarSlot = posicionSlot.height - tamanoValorBarSlot;
				
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + posicionValorBarSlot,  
				                         10f, tamanoValorBarSlot), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 
				                         10f, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					if(tiempoDisponibleHamelin <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemHamelinDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.FastRun)
			{
				//Mostramos barra de energia
				float energiaSuperRun = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaSuperRun();
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				
				// The fast-run energy fill is scaled against CEM_PORCENTAJE, like the ammo strips.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         (energiaSuperRun*(posicionSlot.width - 4f))/Contantes.CEM_PORCENTAJE, 
				                         6f), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					if(energiaSuperRun <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemFastRunDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.CampoCurativo)
			{
				//Mostramos barra de energia
				float energiaCampoCurativo = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaCampoCurativo();
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				
				// The healing-field energy fill follows the same CEM_PORCENTAJE scale.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         (energiaCampoCurativo*(posicionSlot.width - 4f))/Contantes.CEM_PORCENTAJE, 
				                         6f), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					if(energiaCampoCurativo <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemCampoCurativoDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Teletransported)
			{
				//Mostramos barra de energia
				float energiaTeletransportacion = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaTeletransportacion();
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				
				// The teleport energy fill follows the same CEM_PORCENTAJE scale.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         (energiaTeletransportacion*(posicionSlot.width - 4f))/Contantes.CEM_PORCENTAJE, 
				                         6f), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					if(energiaTeletransportacion <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemTeletransporteDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Fly)
			{
				//Mostramos barra de energia
				float energiaFly = manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergiaFly();
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				
				// The fly energy fill follows the same CEM_PORCENTAJE scale; zero or below shows
				// the disabled image when unselected.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         (energiaFly*(posicionSlot.width - 4f))/Contantes.CEM_PORCENTAJE, 
				                         6f), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					if(energiaFly <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemFlyDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Jump)
			{
				//Mostramos barra de energia
				float distanciaJump = manager.gameDataRef.player2.GetComponent<StatePlayer>().getDistanciaSalto();
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);
				
				// The jump distance fill uses 200 as full: a distance of 100 on a 64 px slot fills
				// 30 of the 60 px strip. The disabled image at 1 or below matches the ItemSelected
				// rule that ignores Jump presses at that distance.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         (distanciaJump*(posicionSlot.width - 4f))/200f, 
				                         6f), 
				                manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				
				GUI.DrawTexture(new Rect(posicionSlot.x + 2f, posicionSlot.y - 6f, 
				                         posicionSlot.width - 4f, 6f), 
				                manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);
				
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					if(distanciaJump <= 1f)
					{
						customButton.normal.background = manager.gameDataRef.imgItemSaltoDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.Piedra)
			{
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					// Piedra has no bar; it shows the disabled image while no stone is over the
					// player and the slot is not selected.
					if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().getPiedraEncimaPlayer())
					{
						customButton.normal.background = manager.gameDataRef.imgItemPiedraDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
			else if(manager.gameDataRef.tSlotsP2[idSlot] == tipoItem.CarpetBomb)
			{
				//Mostramos imagen correspondiente
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
				{
					// Without an armed detonation, the icon is taken from the arrays indexed by
					// remaining bomb count. Once a detonation is armed, the detonator image
					// replaces it whether or not the slot is selected.
					int numImgCarpetBomb = manager.gameDataRef.player2.GetComponent<StatePlayer>().getNumCarpetBombs();
					
					if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
					{
						customButton.normal.background = manager.gameDataRef.imgItemCarpetBombUnselected[numImgCarpetBomb];
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.imgItemCarpetBombSelected[numImgCarpetBomb];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemCarpetBombDetonador;
				}
			}
			else
			{
				// Every other type uses only the shared image tables, picking the selected or
				// unselected one by selection state.
				if(!manager.gameDataRef.player2.GetComponent<StatePlayer>().itemSeleccionado(idSlot))
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP2[idSlot])];
				}
			}
		}
	}
}
