namespace Assets.Code.States
{
	using UnityEngine;
	using Assets.Code.Data;
	using Assets.Code.Interfaces;
	using Assets.Code.Characters;
	using Assets.Code.Otros;
	using Assets.Code.Otros.ControlHolograma;
	using Assets.Code.Otros.Torreta;
	using Assets.Code.Enemigos.IA;
	using Assets.Code.Camaras;
	using Assets.Code.Mouse;
	using Assets.Code.Sonido;

	/// <summary>
	/// Game state for level one while the third character is the active one. The constructor sets
	/// up the camera, cursor and selection. StateUpdate runs the once-only level start, the
	/// game-over countdown and the camera tilt. ShowIt draws the HUD and handles the item slots.
	/// </summary>
	public class PlayStateScene1_3 : IStateBase
	{

		// Variables relacionadas con la máquina de estados.
		private StateManager manager;
		private GameObject player;

		// Variables auxiliares.
		private bool mostrarMapa2D;
		private float controlTiempo;
		private float controlTiempoExtra;
		private bool empiezaJuego;
		private bool primeraVez;
		private bool cargandoEscena;
		private bool player1Visto;
		private bool player2Visto;
		private bool player3Visto;
		private int idSlotPulsado;
		private bool boton0Pulsado;
		private bool subirInclinacion;
		private bool bajarInclinacion;
		private bool pressKey;

		/// <summary>
		/// Constructor de la clase.
		/// </summary>
		/// <param name="managerRef">Mánager de estados.</param>
		public PlayStateScene1_3(StateManager managerRef)
		{
			// Capturamos la referencia al gestor de estados.
			this.manager = managerRef;

			// Cambiamos a la escena principal.
			if (Application.loadedLevelName != "Scene1")
			{
				// The requested scene is not ready right away, so spawn placement waits in
				// StateUpdate until Application.isLoadingLevel turns false.
				Application.LoadLevel("Scene1");

				// Only a fresh scene load gets the spawn and initialisation pass and the loading
				// splash. Switching here from another character state while Scene1 is already
				// loaded skips both.
				empiezaJuego = true;
				cargandoEscena = true;
			}
			else
			{
				// Scene1 is already running, so the character positions and game data must be kept
				// as they are.
				empiezaJuego = false;
				cargandoEscena = false;
			}

			// Activamos la cámara 3.
			manager.gameDataRef.controlDeCamaras.switchCamera(3);

			// Posicionamos la mirilla de la cámara.
			manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.up;

			// Establecemos la distancia de la cámara al personaje.
			manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setDistancia(6.0f);

			// Establecemos el objetivo de la cámara al player3.
			if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado() == false)
			{
				// While the head is detached, the camera follows the head. When it is attached,
				// ShowIt later retargets the camera to the body.
				manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setTargetCenter(manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().transform);
			}

			// Establecemos el comportamiento de la cámara dependiendo del slot seleccionado del personaje.
			int slotSeleccionado = manager.gameDataRef.player3.GetComponent<StatePlayer>().slotSeleccionado();

			// slotSeleccionado returns -1 when no item is active. The guard keeps that value from
			// indexing tSlotsP3.
			if (slotSeleccionado != -1)
			{
				// Zoom and rotation permissions follow the item already active, so switching into
				// this state keeps the camera behaviour that item needs.
				manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = Metodos.allowZooming(manager.gameDataRef.tSlotsP3[slotSeleccionado]);
				manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = Metodos.allowRotation(manager.gameDataRef.tSlotsP3[slotSeleccionado]);
			}

			// Cambiamos el aspecto del cursor.
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

			// Inicializamos los elementos GUI del estado en este punto.
			ElementosGUI.inicializarGUI(managerRef);

			// Seleccionamos al personaje.
			manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
			// Only player3 is flagged as selected, both on the model and on the controller. The
			// other two are cleared so that at most one character takes orders.
			manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(true);

			manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(false);
			manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
			manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(true);

			// The shared selection index has to match the state, because other code reads
			// playerSeleccionado to decide which character is active.
			manager.gameDataRef.playerSeleccionado = 3;

			// Desactivamos la selección múltiple.
			manager.gameDataRef.seleccionMultipleHabilitada = false;

			// primeraVez lets the start-of-level block in StateUpdate run only once per instance
			// of this state.
			primeraVez = true;
			player1Visto = false;
			player2Visto = false;
			player3Visto = false;
			// controlTiempo counts up only after game over. It drives the 1.5 s delay before the
			// game-over travelling.
			controlTiempo = 0;
			// controlTiempoExtra counts the extra splash time after the load finishes, with a 4 s
			// limit.
			controlTiempoExtra = 0f;
			// -1 means no slot was pressed this frame.
			idSlotPulsado = -1;
			boton0Pulsado = false;
			subirInclinacion = false;
			bajarInclinacion = false;

			// Eliminamos la trayectoria del personaje anterior.
			if (manager.gameDataRef.mouseController.trayectoria != null)
			{
				// A trajectory preview left over from the previous character is removed, so it
				// never stays drawn under the new one.
				if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
				{
					// For cheese, gas bomb and jump throws, the idle clip is set back before the
					// preview is destroyed.
					if ((manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == tipoTiroParabolico.Queso) ||
					    (manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == tipoTiroParabolico.BombaGas) ||
					    (manager.gameDataRef.mouseController.trayectoria.getTipoTiroParabolico() == tipoTiroParabolico.Salto))
					{
						manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
					}

					// The preview is destroyed only when it is active, so an inactive one is left
					// alone.
					manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
				}
			}

			// Deshabilitamos las opciones de tiro parabólico.
			Metodos.desactivarOpcionesConTirosParabolicos(this.manager);
		}
			
		/// <summary>
		/// Método principal con la lógica del estado.
		/// </summary>
		public void StateUpdate()
		{
			// Iniciamos la partida.
			if ((empiezaJuego == true) && (!Application.isLoadingLevel) && (primeraVez == true))
			{
				// This block runs on the first update after Scene1 has finished loading, and only
				// when this state started the load itself.
				GameObject objSpawnPlayer1, objSpawnPlayer2, objSpawnPlayer3;

				// The spawn objects are looked up by name in the loaded scene. If one of them is
				// missing, the Find returns null and the position copy below fails.
				objSpawnPlayer1 = GameObject.Find("SpawnPlayer1");
				objSpawnPlayer2 = GameObject.Find("SpawnPlayer2");
				objSpawnPlayer3 = GameObject.Find("SpawnPlayer3");

				// Posicionamos los personajes.
				manager.gameDataRef.player1.transform.position = objSpawnPlayer1.transform.position;
				// Position and rotation are copied before navigation is enabled, so each
				// NavMeshAgent starts from its spawn point.
				manager.gameDataRef.player2.transform.position = objSpawnPlayer2.transform.position;
				manager.gameDataRef.player3.transform.position = objSpawnPlayer3.transform.position;

				manager.gameDataRef.player1.transform.localEulerAngles = objSpawnPlayer1.transform.localEulerAngles;
				manager.gameDataRef.player2.transform.localEulerAngles = objSpawnPlayer2.transform.localEulerAngles;
				manager.gameDataRef.player3.transform.localEulerAngles = objSpawnPlayer3.transform.localEulerAngles;

				// Habilitamos el módulo de navegación.
				manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = true;
				// Navigation is enabled only after the characters stand on their spawns. Turning
				// it on earlier would let the agent snap to wherever the character was left.
				manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = true;
				manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = true;

				// Habilitamos ControlPersonaje.
				manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = true;
				// Character controllers start only now, after placement, so they never act on
				// pre-spawn positions.
				manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = true;
				manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = true;

				// Habilitamos ControlMouse.
				manager.gameObject.GetComponent<ControlMouse>().enabled = true;

				// Inicializamos los poderes de los personajes.
				Metodos.InicializarHabilidadesPlayer1Level1(manager.gameDataRef.player1);
				// The abilities are set up with the level-one configuration for each character in
				// turn.
				Metodos.InicializarHabilidadesPlayer2Level1(manager.gameDataRef.player2);
				Metodos.InicializarHabilidadesPlayer3Level1(manager.gameDataRef.player3);

				// Inicialización de las cámaras de cada personaje.
				Metodos.InicializarCamaraPlayer1Level1(manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>());
				// Camera indices 1 to 3 match player1 to player3. Index 3 is the one this state
				// drives.
				Metodos.InicializarCamaraPlayer2Level1(manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>());
				Metodos.InicializarCamaraPlayer3Level1(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>());

				// Inicializamos el control de los travellings.
				manager.gameDataRef.tTravellingFinalLevel1 = GameObject.Find("TravellingFinal").GetComponentsInChildren<ControlTravelling>();

				// Inicializamos la lista de enemigos.
				GameObject[] objEnemigos = GameObject.FindGameObjectsWithTag("Enemy");

				// Every object tagged "Enemy" at load time is registered. Enemies spawned later
				// are not included by this loop.
				for (int i = 0; i < objEnemigos.Length; i++)
				{
					// The registered list is what ShowIt walks each frame to find out which
					// character an enemy has spotted.
					manager.gameDataRef.addEnemigo(objEnemigos[i]);
				}

				// Almacenamos la información de interés.
				Metodos.setGameData(manager.gameDataRef);

				// Clearing the flag after all setup keeps a second pass from re-registering the
				// enemies a second time.
				primeraVez = false;
			}

			// Comprobamos si la partida ha terminado.
			if ((manager.gameDataRef.getGameOver() == true))
			{                
				// controlFinalPartida runs on every update after game over, including during the
				// 1.5 s wait.
				Metodos.controlFinalPartida(manager);

				// The switch waits until more than 1.5 s of game-over time has built up. At about
				// 60 fps that takes roughly 90 updates.
				if (controlTiempo > 1.5f)
				{
					// Deshabilitamos ControlMouse.
					manager.gameObject.GetComponent<ControlMouse>().enabled = false;

					// Deshabilitamos el módulo de navegación.
					manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
					// Input, navigation and controllers are all turned off before the switch, so
					// no character moves during the travelling.
					manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
					manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;

					// Deshabilitamos ControlPersonaje.
					manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
					manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

					// Nothing after this runs differently, because the new state takes over from
					// the next frame.
					manager.SwitchState(new TravellingGameOver(manager));
				}
				else
				{
					// Time is added only while game over holds, so the countdown starts from the
					// moment of defeat.
					controlTiempo += Time.deltaTime;
				}
			}

			// The tilt changes the camera's backDistance by one unit per second while a flag is
			// set. It is clamped to the range [-2, 2].
			if ((subirInclinacion == true) || (bajarInclinacion == true))
			{
				if (subirInclinacion == true)
				{
					// Lowering backDistance tilts one way. For example, 1.2 held for 3 s would
					// reach -1.8, and the clamp then stops it at -2.
					manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance -= Time.deltaTime;

					if (manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance < -2f)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance = -2f;
					}
				}

				if (bajarInclinacion == true)
				{
					// Raising backDistance tilts the other way and is capped at 2.
					manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance += Time.deltaTime;

					if (manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance > 2f)
					{
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance = 2f;
					}
				}
			}

			// Comprobamos la necesidad de realizar un zoom automático ante detectores de item o foco.
			Metodos.controlCamaraZoomAutomatico(3);
		}

		/// <summary>
		/// Método principal con la interfaz gráfica del estado.
		/// </summary>
		public void ShowIt()
		{
			// Mostramos estilo cargando.
			if (cargandoEscena == true)
			{
				// While the level is still loading, only the splash is drawn, and the early return
				// skips every button. That blocks input during the load.
				if (Application.isLoadingLevel == true)
				{
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash3, ScaleMode.StretchToFill);

					return;
				}
				else
				{
					// After the load, the splash stays for another 4 s, counted with the OnGUI
					// delta time.
					controlTiempoExtra += Time.deltaTime;

					// OnGUI can run several times per frame, so controlTiempoExtra may build up
					// faster than real time.
					if (controlTiempoExtra < 4f)
					{
						// Dibujamos el estilo cargando.
						GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manager.gameDataRef.loadingStateSplash3, ScaleMode.StretchToFill);

						return;
					}
					else
					{
						// Once the extra time has passed, the splash is never drawn again for this
						// instance.
						cargandoEscena = false;
					}
				}
			}

			// The seen-flags are rebuilt from scratch on every GUI pass, so an alarm portrait
			// clears as soon as no enemy sees that character.
			player1Visto = false;
			player2Visto = false;
			player3Visto = false;

			// Comprobamos si hay enemigos viendo a los play1-2 y 3.
			for (int i = 0; i < manager.gameDataRef.listaEnemigos.Count; i++)
			{
				// The list holds GameObjects stored untyped, so each entry is cast back before
				// use.
				GameObject objEnemigoMomentaneo = manager.gameDataRef.listaEnemigos[i] as GameObject;

				// Each enemy reports one character at most. The if-else chain records only the
				// first match for each enemy.
				if (objEnemigoMomentaneo.GetComponent<NPCController>().playerVisto() == 1)
				{
					player1Visto = true;
				}
				else if (objEnemigoMomentaneo.GetComponent<NPCController>().playerVisto() == 2)
				{
					player2Visto = true;
				}
				else if (objEnemigoMomentaneo.GetComponent<NPCController>().playerVisto() == 3)
				{
					player3Visto = true;
				}
			}

			// Mostramos la imagen del player1.
			manager.gameDataRef.rectSwitchPlayer1.activo = true;

			// The portrait for an unselected character shows the alarm image while any enemy sees
			// it.
			if (player1Visto == true)
			{
				manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectAlarm;
			}
			else
			{
				manager.gameDataRef.customButton1.normal.background = manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
			}

			// Controlamos la pulsación de la tecla '1'.
			pressKey = Metodos.getKeyPress(KeyCode.Alpha1);

			// Comprobamos si el player1 ha sido seleccionado con el ratón.
			if ((GUI.Button(manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1)) || (pressKey == true))
			{
				// Comprobamos la disponibilidad de esta acción en GameData.
				if (manager.gameDataRef.getGameOver() == false)
				{
					// Comprobamos si se ha pulsado el botón '0' del ratón.
					if ((Input.GetMouseButtonUp(0)) || (pressKey == true))
					{
						// Multi-selection is turned off before the switch, so player1 does not
						// start with a group selected.
						Metodos.deshabilitarSeleccionMultiple(this.manager);

						// Modificamos el ángulo de la cámara1 se tiene como referencia a la activa, la número 3.
						manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().getAngle());

						// SwitchState is called before playerSeleccionado is updated. The new
						// state's constructor therefore sees the old value, 3, while it runs.
						manager.SwitchState(new PlayStateScene1_1(manager));
						manager.gameDataRef.playerSeleccionado = 1;
					}
				
					// Comprobamos si se ha pulsado el botón '1' del ratón.
					if (Input.GetMouseButtonUp(1))
					{
						// A right click selects both this character and player1, and hands control
						// to the group state PlayStateScene1_4.
						manager.gameDataRef.tPlayerSeleccionado[1] = true;
						manager.gameDataRef.tPlayerSeleccionado[3] = true;

						manager.SwitchState(new PlayStateScene1_4(manager));
					}
				}
			}

			// Mostramos la imagen del player2.
			manager.gameDataRef.rectSwitchPlayer2.activo = true;

			if (player2Visto == true)
			{
				manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectAlarm;
			}
			else
			{
				manager.gameDataRef.customButton2.normal.background = manager.gameDataRef.imgPlayer2NOSelectNOAlarm;
			}

			// Controlamos la pulsación de la tecla '2'.
			pressKey = Metodos.getKeyPress(KeyCode.Alpha2);

			// Comprobamos si el player2 ha sido seleccionado con el ratón.
			if ((GUI.Button(manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2)) || (pressKey == true))
			{
				// Comprobamos la disponibilidad de esta acción en GameData.
				if (manager.gameDataRef.getGameOver() == false)
				{
					// Comprobamos si se ha pulsado el botón '0' del ratón.
					if ((Input.GetMouseButtonUp(0)) || (pressKey == true))
					{
						// The same switch as for player1, applied to player2 and camera 2.
						Metodos.deshabilitarSeleccionMultiple(this.manager);

						// Modificamos el ángulo de la cámara2 se tiene como referencia a la activa, la número 3.
						manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().getAngle());

						manager.SwitchState(new PlayStateScene1_2(manager));
						manager.gameDataRef.playerSeleccionado = 2;
					}

					// Comprobamos si se ha pulsado el botón '1' del ratón.
					if (Input.GetMouseButtonUp(1))
					{
						// A right click on the player2 portrait groups player2 with player3.
						manager.gameDataRef.tPlayerSeleccionado[2] = true;
						manager.gameDataRef.tPlayerSeleccionado[3] = true;

						manager.SwitchState(new PlayStateScene1_4(manager));
					}
				}
			}

			// Mostramos la imagen del player3.
			manager.gameDataRef.rectSwitchPlayer3.activo = true;

			// The active character uses the "Select" images, while the other two portraits use
			// "NOSelect".
			if (player3Visto == true)
			{
				manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3SelectAlarm;
			}
			else
			{
				manager.gameDataRef.customButton3.normal.background = manager.gameDataRef.imgPlayer3SelectNOAlarm;
			}

			// Controlamos la pulsación de la tecla '3'.
			pressKey = Metodos.getKeyPress(KeyCode.Alpha3);

			// Comprobamos si el player3 ha sido seleccionado con el ratón.
			if ((GUI.Button(manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3)) || (pressKey == true))
			{
				// Comprobamos la disponibilidad de esta acción en GameData.
				if (manager.gameDataRef.getGameOver() == false)
				{
					// Clicking the portrait of the character already active, or pressing '3',
					// moves the cursor reference back and returns to state PlayStateScene1_0.
					manager.gameDataRef.mouseController.recolocarPlayer0();

					manager.SwitchState(new PlayStateScene1_0(manager));
				}
			}

			// Imprimimos barra de energía de los play 1-2-3.
			int energiaPlayer1 = (int)manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
			int energiaPlayer2 = (int)manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
			int energiaPlayer3 = (int)manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();

			// The bar width is energy × full width / 100. For example, 50 energy on a 120 px bar
			// gives 60 px. Any energy above 100 would draw past the frame.
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y, energiaPlayer1 * manager.gameDataRef.posMiniBarraEnergiaPlayer1.width / 100f, manager.gameDataRef.posMiniBarraEnergiaPlayer1.height), manager.gameDataRef.imgEnergyMiniBarPlayer1, ScaleMode.StretchToFill);
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y, energiaPlayer2 * manager.gameDataRef.posMiniBarraEnergiaPlayer2.width / 100f, manager.gameDataRef.posMiniBarraEnergiaPlayer2.height), manager.gameDataRef.imgEnergyMiniBarPlayer2, ScaleMode.StretchToFill);
			GUI.DrawTexture(new Rect(manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y, energiaPlayer3 * manager.gameDataRef.posMiniBarraEnergiaPlayer3.width / 100f, manager.gameDataRef.posMiniBarraEnergiaPlayer3.height), manager.gameDataRef.imgEnergyMiniBarPlayer3, ScaleMode.StretchToFill);

			// Mostramos el fondo de los 4 botones pertenecientes al player3.
			if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getEscondido())
			{
				// While the character is hidden, all items are deselected and no slot panel is
				// drawn, so nothing can be used.
				manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();
				idSlotPulsado = -1;
				boton0Pulsado = false;
			}
			else
			{
				// Pintamos fondo del panel de slots.
				GUI.DrawTexture(manager.gameDataRef.rectItemBase.rect, manager.gameDataRef.imgItemBase, ScaleMode.StretchToFill);
				// The activo flags mark each HUD rectangle as present this pass. The mouse
				// handling elsewhere can use them.
				manager.gameDataRef.rectItemBase.activo = true;

				// Habilitamos el botón para volver a dejar la cámara en el zoom por defecto.
				manager.gameDataRef.rectItemBasePlayer.activo = true;
				manager.gameDataRef.customButtonRestaurarDistanciaCamara.normal.background = manager.gameDataRef.imgItemBasePlayer3;

				// This button puts the camera back to its default distance of 6 and tilt of 1.2,
				// the same distance the constructor sets.
				if (GUI.Button(manager.gameDataRef.rectItemBasePlayer.rect, string.Empty, manager.gameDataRef.customButtonRestaurarDistanciaCamara))
				{
					manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setDistancia(6.0f);
					manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().backDistance = 1.2f;
				}

				// The panel energy bar uses the same percent formula as the mini bar, scaled to
				// the panel's rectangle.
				GUI.DrawTexture(new Rect(manager.gameDataRef.rectItemBaseBarEnergy.rect.x, manager.gameDataRef.rectItemBaseBarEnergy.rect.y, energiaPlayer3 * manager.gameDataRef.rectItemBaseBarEnergy.rect.width / 100f, manager.gameDataRef.rectItemBaseBarEnergy.rect.height), manager.gameDataRef.imgItemBaseBarEnergyPlayer3, ScaleMode.StretchToFill);

				// Reiniciamos el slot pulsado.
				idSlotPulsado = -1;
				boton0Pulsado = false;

				// Mostramos botón-1 de las acciones del player.
				if (manager.gameDataRef.tSlotsP3[0] != tipoItem.None)
				{
					manager.gameDataRef.rectItem0.activo = true;
					// The slot image is updated before GUI.Button draws, so the button shows the
					// current count and state.
					establecerImagenSlot(0, manager.gameDataRef.customButtonItem0, manager.gameDataRef.rectItem0.rect);

					// Q, W and E are the hotkeys for slots 0 to 2. Slot 3 can be pressed only by
					// mouse.
					pressKey = Metodos.getKeyPress(KeyCode.Q);

					if ((GUI.Button(manager.gameDataRef.rectItem0.rect, string.Empty, manager.gameDataRef.customButtonItem0)) || (pressKey == true))
					{
						// Slots ignore input while the 2D map is shown or after game over.
						if ((mostrarMapa2D == false) && (manager.gameDataRef.getGameOver() == false))
						{
							idSlotPulsado = 0;
							// boton0Pulsado records whether this was a left-button release. A
							// keypress leaves it false, and that picks the non-detonating path for
							// CarpetBomb.
							boton0Pulsado = Input.GetMouseButtonUp(0);
						}
					}
				}

				// Mostramos botón-2 de las acciones del player.
				if (manager.gameDataRef.tSlotsP3[1] != tipoItem.None)
				{
					manager.gameDataRef.rectItem1.activo = true;
					establecerImagenSlot(1, manager.gameDataRef.customButtonItem1, manager.gameDataRef.rectItem1.rect);

					pressKey = Metodos.getKeyPress(KeyCode.W);

					if ((GUI.Button(manager.gameDataRef.rectItem1.rect, string.Empty, manager.gameDataRef.customButtonItem1)) || (pressKey == true))
					{
						if ((mostrarMapa2D == false) && (manager.gameDataRef.getGameOver() == false))
						{
							idSlotPulsado = 1;
							boton0Pulsado = Input.GetMouseButtonUp(0);
						}
					}
				}

				// Mostramos botón-3 de las acciones del player.
				if (manager.gameDataRef.tSlotsP3[2] != tipoItem.None)
				{
					manager.gameDataRef.rectItem2.activo = true;
					establecerImagenSlot(2, manager.gameDataRef.customButtonItem2, manager.gameDataRef.rectItem2.rect);

					pressKey = Metodos.getKeyPress(KeyCode.E);

					if ((GUI.Button(manager.gameDataRef.rectItem2.rect, string.Empty, manager.gameDataRef.customButtonItem2)) || (pressKey == true))
					{
						if ((mostrarMapa2D == false) && (manager.gameDataRef.getGameOver() == false))
						{
							idSlotPulsado = 2;
							boton0Pulsado = Input.GetMouseButtonUp(0);
						}
					}
				}

				// Mostramos botón-4 de las acciones del player.
				if ((manager.gameDataRef.tSlotsP3[3] != tipoItem.None) && (manager.gameDataRef.tSlotsP3[3] != tipoItem.Piedra))
				{
					manager.gameDataRef.rectItem3.activo = true;
					establecerImagenSlot(3, manager.gameDataRef.customButtonItem3, manager.gameDataRef.rectItem3.rect);

					if ((GUI.Button(manager.gameDataRef.rectItem3.rect, string.Empty, manager.gameDataRef.customButtonItem3)) && (mostrarMapa2D == false) && (manager.gameDataRef.getGameOver() == false))
					{
						idSlotPulsado = 3;
						boton0Pulsado = Input.GetMouseButtonUp(0);
					}
				}
			}

			// Comprobamos los diferentes estados de los botones de las acciones.
			if (idSlotPulsado != -1)
			{
				// Comprobamos la activación de la acción 'Piedra'.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer() == true)
				{
					// While a rock is on top of the character, the method returns here. That skips
					// item handling and also the main-menu button for this pass.
					return;
				}

				// Comprobamos la activación de la acción 'Fly'.
				if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Fly)
				{
					// Fly acts as a toggle. When it is already selected, it can be turned off only
					// while levitating along a valid trajectory.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado) == true)
					{
						// El personaje está levitando y se comprueba la activación de este botón.
						if ((manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() == true) && (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta() == true))
						{
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
							manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}
					else
					{
						// Comprobamos si el personaje tiene energía y si la navegación está habilitada.
						if ((manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaFly() > 0) && (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true))
						{
							manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}
				}
				else if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.CarpetBomb)
				{
					// Si el personaje está levitando se libera el estado y se activa la acción del botón.
					if ((manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() == true) && (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta() == true))
					{
						manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}

					// La acción del botón se activa o desactiva dependiendo su estado.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada() == true)
					{
						if (boton0Pulsado == true)
						{
							// Se detonan las bombas que estén instanciadas.
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().detonarCarpetBomb();
						}
						else
						{
							// Se elimina la instancia de la Carpet Bombs activa.
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().quitarCarpetBomb();
						}

						manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItem(idSlotPulsado);
					}
					else if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumCarpetBombs() > 0)
					{
						manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
					}
				}
				else
				{
					// Si el personaje está levitando se libera el estado y se activa la acción del botón.
					if ((manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() == true) && (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta() == true))
					{
						manager.gameDataRef.player3.GetComponent<ControlPersonaje>().liberarEstadoLevitacion();
					}

					// No se admiten acciones con el state en estado saltando, ni se activan los botones cuando sus acciones no están disponibles.
					bool accionDisponible = !(((manager.gameDataRef.player3.GetComponent<StatePlayer>().getLevitando() == true) && (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().esTrayectoriaCorrecta() == false)) ||
						(manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Bottle) ||
						(manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.AcoplarDesacoplar) ||
						(manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Torreta) ||
						(manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.PunchGround) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.BombGas) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroBombGas() <= 0)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Cheese) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroQuesos() <= 0)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Gun1) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0)) || 
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Invisible) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getDisfrazDisponible() == false)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Hipnosis) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis() <= 0f)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Hamelin) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHamelin() <= 0f)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.FastRun) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaSuperRun() <= 0f)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.CampoCurativo) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaCampoCurativo() <= 0f)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Teletransported) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0f)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Jump) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getDistanciaSalto() <= 1f)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Piedra) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer() == false)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Missile) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile() <= 0)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Holograma) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma() <= 0f)) ||
						((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Cepo) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroCepo() <= 0)));

					if (accionDisponible == true)
					{
						// This call toggles the slot, so the same press either selects or
						// deselects the item.
						manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);

						// Establecemos la animación de modo carga del misil.
						if ((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Missile) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado) == false))
						{
							manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacionAnt("Idle");
							manager.gameDataRef.player3.GetComponent<AnimationController>().setFinalAnimacion("AimingInverso");
							manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("AimingInverso");
						}
					}
				}

				// Comprobamos la activación de la acción 'AcoplarDesacoplar'.
				if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.AcoplarDesacoplar)
				{
					// Eliminamos los item activos en el player.
					manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();

					// El personaje está acoplado.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado() == true)
					{
						// Se libera la head del personaje siempre y cuando la navegación esté activa.
						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							// The head is released only while navigation is enabled. It is sent 5
							// units above the character's current height.
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().controlHeadFlying(0, manager.gameDataRef.player3.transform.position.y + 5f, Vector3.zero);
						}
					}
					else
					{
						// Se acopla la head del personaje.
						manager.gameDataRef.player3.GetComponent<ControlPersonaje>().controlHeadFlying(3, 0, Vector3.zero);
					}
				}

				// Comprobamos la activación de la acción 'Torreta'.
				if ((manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Torreta) &&
				    (manager.gameDataRef.player3.GetComponent<StatePlayer>().getEstaTorretaCreada() == false) &&
				    (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta() == true) &&
				    (manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumTorretas() > 0))
				{
					// La head del player3 está en posición correcta.
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Torreta>().setPlayerPropietarioTorreta(manager.gameDataRef.player3);
					// The owner is set before the drop, so the turret knows its character from the
					// start. The count and the created-flag keep a second drop from happening
					// until the flag is cleared.
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Torreta>().dejarCaerTorreta();
					manager.gameDataRef.player3.GetComponent<StatePlayer>().decNumTorretas();
					manager.gameDataRef.player3.GetComponent<StatePlayer>().setEstaTorretaCreada(true);
				}

				// Comprobamos la activación de la acción 'PunchGround'.
				if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.PunchGround)
				{
					// Desactivamos todas las demás acciones.
					manager.gameDataRef.player3.GetComponent<StatePlayer>().deseleccionarItems();

					// Realizamos el ataque PunchGround.
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().ataquePunchGround();
				}

				// Para preparar los ataques siempre debemos estar en estado no activado.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlotPulsado) == true)
				{
					// The hypnosis, Hamelin and invisibility effects are all switched off first,
					// so only the newly selected item's effect can be active.
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(false);
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(false);
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(false);

					// Acción Teletransported.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Teletransported)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción Gun1.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Gun1)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Stop is called only on an enabled agent, because navigation can be off,
						// for example while levitating.
						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
						}

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción FastRun.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.FastRun)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción Invisible.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Invisible)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}

						// Eliminamos la trayectoria de la levitación.
						if (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva())
						{
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().destruirEfectoTrayectoria();
						}

						// Se hace invisible al personaje.
						manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(true);
					}

					// Acción Key.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Key)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción Bottle.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Bottle)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción CampoCurativo.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.CampoCurativo)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción Gun2.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Gun2)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
						}

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción Hipnosis.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Hipnosis)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}

						// Activamos el campo de la hipnosis.
						manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(true);
					}

					// Acción Cheese.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Cheese)
					{
						// Dejamos la cámara sin zoom y con rotación libre.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
						}

						// Creamos la trayectoria del item 'Cheese'.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva() == false)
						{
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}

					// Acción Jump.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Jump)
					{
						// Dejamos la cámara sin zoom y con rotación libre.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
						}

						// Creamos la trayectoria del item 'Jump'.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva() == false)
						{
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}

					// Acción Hamelin.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Hamelin)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}

						// Se reinicia el número de enemigos hipnotizados.
						manager.gameDataRef.player3.GetComponent<StatePlayer>().setNumSeguidoresHamelin(0);

						// Se activa el efecto Hamelin.
						manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(true);
					}

					// Acción BombGas.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.BombGas)
					{
						// Dejamos la cámara sin zoom y con rotación libre.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
						}

						// Creamos la trayectoria del item 'BombGas'.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva() == false)
						{
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}

					// Acción Cepo.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Cepo)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
						}

						// Eliminamos la trayectoria si está activa.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción Fly.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Fly)
					{
						// Dejamos la cámara sin zoom y con rotación libre.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si está activa.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}

						// Comprobamos si ya está creada la trayectoria.
						if (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().trayectoriaActiva() == false)
						{
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getTrayectoriaLevitacion().instanciarEfectoTrayectoria();
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().flotarEnElAire(0, manager.gameDataRef.player3.transform.position.y + 4f, Vector3.zero);
						}
					}

					// Acción Piedra.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Piedra)
					{
						// Dejamos la cámara sin zoom y con rotación libre.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Detenemos el navmesh.
						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
							// Piedra and Missile also clear the pending move and approach actions,
							// so the character does not walk off again after stopping.
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionAproximacion(false);
						}

						// Preparamos el projectile de la acción.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva() == false)
						{
							manager.gameDataRef.mouseController.trayectoria.instanciarEfectoTrayectoria();
						}
					}

					// Acción CarpetBomb.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.CarpetBomb)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si está activa.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción Holograma.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Holograma)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Instanciamos el holograma.
						if (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta() == true)
						{
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().instanciarHolograma();
						}
						else
						{
							// Volvemos a poner el estado a false.
							manager.gameDataRef.player3.GetComponent<StatePlayer>().cambiarEstadoItem(idSlotPulsado);
						}
					}

					// Acción PunchGround.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.PunchGround)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}
					}

					// Acción Missile.
					if (manager.gameDataRef.tSlotsP3[idSlotPulsado] == tipoItem.Missile)
					{
						// Dejamos la cámara con el zoom ilimitado y rotación total.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;

						if (manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled == true)
						{
							manager.gameDataRef.player3.GetComponent<NavMeshAgent>().Stop();
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionMoverDestino(false);
							manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setAccionAproximacion(false);
						}

						// Eliminamos la trayectoria si la acción ha sido desactivada.
						if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
						{
							manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
						}

						// Realizamos la activación de la animación del personaje.
						manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Aiming");
						
						// Establecemos la propagación del sonido.
						manager.gameDataRef.player3.GetComponent<ControlSonido>().configuracionSonido(1f, 10f, 500f);
						manager.gameDataRef.player3.GetComponent<ControlSonido>().ejecutarAudio(3);
					}
				}
			}
			else
			{
				// Comprobamos si no hay item seleccionado.
				int slotSeleccionado = manager.gameDataRef.player3.GetComponent<StatePlayer>().slotSeleccionado();

				// With no item selected, the camera and all effects go back to the idle setup on
				// every GUI pass.
				if (slotSeleccionado == -1)
				{
					// Reestablecemos el comportamiento de la cámara.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado() == true)
					{
						// Activamos el zoom y el rotation de la cámara, y además, establecemos el target al personaje.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setTargetCenter(manager.gameDataRef.player3.transform);
					}
					else
					{
						// Desactivamos el zoom y el rotation de la cámara, y además, establecemos el target a la head.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setTargetCenter(manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().transform);
					}

					// Eliminamos la trayectoria si la acción ha sido desactivada.
					if (manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva())
					{
						manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
					}

					// Desactivamos el efecto de la invisibilidad del personaje.
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().hacerInvisible(false);

					// Desactivamos el efecto de la hipnosis.
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().campoHipnosis(false);

					// Reestablecemos la acción del Hamelin.
					manager.gameDataRef.player3.GetComponent<ControlPersonaje>().efectoHamelin(false);

					// Reestablecemos la acción del 'MisileRange'.
					if ((manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile() <= 0) && (manager.gameDataRef.player3.GetComponent<AnimationController>().animacionEjecutandose("Disparo") == false) && (manager.gameDataRef.player3.GetComponent<StatePlayer>().getUltimoDisparoMissile() == true))
					{
						manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Idle");
						manager.gameDataRef.player3.GetComponent<StatePlayer>().setUltimoDisparoMissile(false);
					}

					// Eliminamos la instancia del holograma.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado() == false)
					{
						manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().destruirHolograma();
					}
				}
				else
				{
					// Comprobamos el achatamiento del player e inhabilitamos el zoom.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer() == true)
					{
						// Dejamos la cámara sin zoom y con rotación libre.
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowZooming = false;
						manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().allowRotation = true;
					}
				}
			}

			// Mostramos botón menú principal.
			ElementosGUI.mostrarBotonMenuPrincipal(this.manager, this);
		}
			
		/// <summary>
		/// Establece la imagen que debe aparecer en la acción.
		/// </summary>
		/// <param name="idSlot">Posición del slot.</param>
		/// <param name="customButton">Estilo de la imagen.</param>
		/// <param name="posicionSlot">Posición para almacenar el estilo del botón.</param>
		private void establecerImagenSlot(int idSlot, GUIStyle customButton, Rect posicionSlot)
		{
			// Establecemos el estilo del botón del slot.
			if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Bottle)
			{
				int numeroBotellas = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroBotellas();

				// Counted items index their image arrays by the current count, so each array needs
				// an entry for every count from 0 to the largest possible amount.
				customButton.normal.background = manager.gameDataRef.imgItemBottles[numeroBotellas];
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Key)
			{
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getKey() == true)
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
				int numBombGas = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroBombGas();

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					customButton.normal.background = manager.gameDataRef.imgItemBombGasUnselected[numBombGas];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemBombGasSelected[numBombGas];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Cheese)
			{
				int numeroQuesos = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroQuesos();

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					customButton.normal.background = manager.gameDataRef.imgItemQuesoUnselected[numeroQuesos];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemQuesoSelected[numeroQuesos];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Cepo)
			{
				int numeroCepo = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumeroCepo();

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					customButton.normal.background = manager.gameDataRef.imgItemCepoUnselected[numeroCepo];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemCepoSelected[numeroCepo];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Invisible)
			{
				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					// The unselected invisibility image shows as disabled while no disguise is
					// available.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getDisfrazDisponible() == false)
					{
						customButton.normal.background = manager.gameDataRef.imgItemInvisibleDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Gun1)
			{
				int numeroMunicionGun1 = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun1();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (numeroMunicionGun1 * (posicionSlot.width - 4) / 100f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					// An unselected slot with no ammo shows the disabled image. A selected slot
					// always shows the selected image.
					if (numeroMunicionGun1 <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemGun1Deshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Gun2)
			{
				int numeroMunicionGun2 = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionGun2();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (numeroMunicionGun2 * (posicionSlot.width - 4) / 100f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					if (numeroMunicionGun2 <= 0)
					{
						customButton.normal.background = manager.gameDataRef.imgItemGun2Deshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Hipnosis)
			{
				float tiempoDisponibleHipnosis = manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHipnosis();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (tiempoDisponibleHipnosis * (posicionSlot.width - 4) / 15f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					if (tiempoDisponibleHipnosis <= 0f)
					{
						customButton.normal.background = manager.gameDataRef.imgItemHipnosisDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Hamelin)
			{
				float tiempoDisponibleHamelin = manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHamelin();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (tiempoDisponibleHamelin * (posicionSlot.width - 4) / 30f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					if (tiempoDisponibleHamelin <= 0f)
					{
						customButton.normal.background = manager.gameDataRef.imgItemHamelinDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.FastRun)
			{
				float energiaSuperRun = manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaSuperRun();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (energiaSuperRun * (posicionSlot.width - 4) / 100f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					if (energiaSuperRun <= 0f)
					{
						customButton.normal.background = manager.gameDataRef.imgItemFastRunDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.CampoCurativo)
			{
				float energiaCampoCurativo = manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaCampoCurativo();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (energiaCampoCurativo * (posicionSlot.width - 4) / 100f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					if (energiaCampoCurativo <= 0f)
					{
						customButton.normal.background = manager.gameDataRef.imgItemCampoCurativoDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Teletransported)
			{
				float energiaTeletransportacion = manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaTeletransportacion();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (energiaTeletransportacion * (posicionSlot.width - 4) / 100f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					if (energiaTeletransportacion <= 0f)
					{
						customButton.normal.background = manager.gameDataRef.imgItemTeletransporteDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Fly)
			{
				float energiaFly = manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergiaFly();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (energiaFly * (posicionSlot.width - 4) / 100f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					if (energiaFly <= 0f)
					{
						customButton.normal.background = manager.gameDataRef.imgItemFlyDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Jump)
			{
				float salto_distancia_jump = manager.gameDataRef.player3.GetComponent<StatePlayer>().getDistanciaSalto();

				// Pintamos fondo del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarSlotBackground, ScaleMode.StretchToFill);

				// Pintamos barra de vida del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, (salto_distancia_jump * (posicionSlot.width - 4) / 200f), 6), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);

				// Pintamos el marco del slot.
				GUI.DrawTexture(new Rect(posicionSlot.x + 2, posicionSlot.y - 6, posicionSlot.width - 4, 6), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					if (salto_distancia_jump <= 1f)
					{
						customButton.normal.background = manager.gameDataRef.imgItemSaltoDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Piedra)
			{
				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					// Piedra shows as disabled when no rock is on the character, because that is
					// when it cannot be used.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getPiedraEncimaPlayer() == false)
					{
						customButton.normal.background = manager.gameDataRef.imgItemPiedraDeshabilitada;
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.CarpetBomb)
			{
				// Colocamos el detonador de la 'CarpetBomb' si está instanciado en el mapa.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada() == false)
				{
					int numCarpetBombs = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumCarpetBombs();

					// Mostramos la imagen dependiendo del estado del item.
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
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
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.AcoplarDesacoplar)
			{
				// Mostramos la imagen dependiendo del estado del player.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado() == true)
				{
					// The image shows the action a press would do: "detach" while attached,
					// "attach" while detached.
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

				// Calculamos la escala en pixeles de la barra del holograma.
				float tamBarraTemporal = tiempoDisponibleHolograma * posicionSlot.height / 10f;
				float desplazamientoBarra = posicionSlot.height - tamBarraTemporal;

				// Mostramos la barra del holograma.
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + desplazamientoBarra, 10f, tamBarraTemporal), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10f, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				if ((manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().estaHologramaInstanciado() == false) && (manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta() == false) || (manager.gameDataRef.player3.GetComponent<StatePlayer>().getTiempoDisponibleHolograma() <= 0f))
				{
					customButton.normal.background = manager.gameDataRef.imgItemHologramaDeshabilitada;
				}
				else if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Torreta)
			{
				if ((manager.gameDataRef.player3.GetComponent<StatePlayer>().getEstaTorretaCreada() == false) &&
					(manager.gameDataRef.player3.GetComponent<ControlPersonaje>().getHead().GetComponent<ControlEstadoHead>().headEnPosicionCorrecta() == true))
				{
					// The turret image is indexed by the turrets left. When placement is not
					// possible, the disabled image is shown instead.
					int numeroTorretas = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumTorretas();

					// Mostramos la imagen dependiendo del estado del item.
					customButton.normal.background = manager.gameDataRef.imgItemTorretaUnselected[numeroTorretas];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemTorretaDeshabilitada;
				}
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.PunchGround)
			{
				customButton.normal.background = manager.gameDataRef.imgItemPunchGround;
			}
			else if (manager.gameDataRef.tSlotsP3[idSlot] == tipoItem.Missile)
			{
				float numeroMunicionMissile = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile();
				// The missile bar is scaled by the character's maximum ammo. For example, 2 of 4
				// on a 64 px slot draws 32 px from the bottom.
				float tamBarraTemporal = (numeroMunicionMissile * posicionSlot.height / manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMaximoMunicionMissile());
				float desplazamientoBarra = posicionSlot.height - tamBarraTemporal;

				// Mostramos la barra de munición del misil.
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y + desplazamientoBarra, 10f, tamBarraTemporal), manager.gameDataRef.imgBarSlot, ScaleMode.StretchToFill);
				GUI.DrawTexture(new Rect(posicionSlot.x + posicionSlot.width, posicionSlot.y, 10f, posicionSlot.height), manager.gameDataRef.imgBarFrameSlot, ScaleMode.StretchToFill);

				// Mostramos la imagen dependiendo del estado del item.
				int numeroMunicionMissile2 = manager.gameDataRef.player3.GetComponent<StatePlayer>().getNumMunitionMissile();

				if (numeroMunicionMissile2 > 0)
				{
					if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
					else
					{
						customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
					}
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.imgItemMissileDeshabilitada;
				}
			}
			else
			{
				// Mostramos la imagen dependiendo del estado del item.
				if (manager.gameDataRef.player3.GetComponent<StatePlayer>().itemSeleccionado(idSlot) == false)
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsUnselected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
				else
				{
					customButton.normal.background = manager.gameDataRef.tImgItemsSelected[Metodos.conver(manager.gameDataRef.tSlotsP3[idSlot])];
				}
			}
		}
	}
}
