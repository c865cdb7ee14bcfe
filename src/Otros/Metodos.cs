/*
 * Static helpers shared across the game: GUI key checks, player 3 slot swapping, item deselection
 * and death handling for all three players, automatic camera zoom around scenery, item-type lookup
 * tables, and per-level setup of camera zoom limits and player abilities. Two entry points,
 * switchSlotsSecundaryToPrimary and controlCamaraZoomAutomatico, read the static GameData stored
 * by setGameData, so that call must come first. The methods that take a StateManager go through
 * manager.gameDataRef instead. The key helpers read Event.current, so they are meant to be called
 * while Unity is dispatching GUI events, as from OnGUI.
 */
using Assets.Code.Camaras;
using Assets.Code.Data;
using Assets.Code.Otros;
using Assets.Code.Otros.ControlHolograma;
using System;
using UnityEngine;

namespace Assets.Code.Otros
{
	public class Metodos
	{
		public Metodos() { }

		/// <summary>
		/// Shared game state, null until setGameData runs; only the slot swap and the camera zoom
		/// read it.
		/// </summary>
		private static GameData gd;

		/// <summary>
		/// Returns true only when the GUI event being processed is a KeyUp and Input also reports
		/// the key released this frame, so the many GUI events of one frame do not all report the
		/// same release.
		/// </summary>
		public static bool getKeyPress(KeyCode k)
		{
			
			bool a = false; 
			if (Event.current.type == EventType.KeyUp && Input.GetKeyUp(k)) 
			{ 
				a = true; 
			}

			return a;
		}

		/// <summary>
		/// Key-down counterpart of getKeyPress: both the current GUI event and Input must agree
		/// that the key went down.
		/// </summary>
		public static bool getKeyPress2(KeyCode k)
		{
			bool a = false; 
			if (Event.current.type == EventType.KeyDown && Input.GetKeyDown(k)) 
			{
				a = true;
			}

			return a;
		}

		/// <summary>
		/// Must run before switchSlotsSecundaryToPrimary or controlCamaraZoomAutomatico, which
		/// dereference gd.
		/// </summary>
		public static void setGameData(GameData datos)
		{
			gd = datos;
		}

		/// <summary>
		/// Only player 3 has a secondary slot set; any other id does nothing. The first two entries
		/// of tSlotsP3 and tSlotsP3Secundary trade places, e.g. [Missile, Holograma] and [Torreta,
		/// None] become [Torreta, None] and [Missile, Holograma], and a second call restores them.
		/// Both arrays need at least two entries.
		/// </summary>
		public static void switchSlotsSecundaryToPrimary(int idPlayer)
		{
			if (idPlayer == 3)
			{
				// Temporary holder for the three-step swap; the initial None is overwritten before
				// it is read.
				tipoItem copia = tipoItem.None;

				for (int i = 0; i < 2; i++)
				{
					copia = gd.tSlotsP3[i];
					gd.tSlotsP3[i] = gd.tSlotsP3Secundary[i];
					gd.tSlotsP3Secundary[i] = copia;
				}
			}
		}

		/// <summary>
		/// Scans each player's slot array and calls deseleccionarItem with the slot index on that
		/// player's StatePlayer for every slot holding BombGas, Cheese or Jump, so slot arrays and
		/// players must stay paired (tSlotsP1 with player1, and so on).
		/// </summary>
		public static void desactivarOpcionesConTirosParabolicos(StateManager manager)
		{
			int i = 0;

			for (i = 0; i < manager.gameDataRef.tSlotsP1.Length; i++)
			{
				if (manager.gameDataRef.tSlotsP1[i] == tipoItem.BombGas || manager.gameDataRef.tSlotsP1[i] == tipoItem.Cheese || manager.gameDataRef.tSlotsP1[i] == tipoItem.Jump)
				{
					manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().deseleccionarItem(i);
				}
			}

			for (i = 0; i < manager.gameDataRef.tSlotsP2.Length; i++)
			{
				if (manager.gameDataRef.tSlotsP2[i] == tipoItem.BombGas || manager.gameDataRef.tSlotsP2[i] == tipoItem.Cheese || manager.gameDataRef.tSlotsP2[i] == tipoItem.Jump)
				{
					manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().deseleccionarItem(i);
				}
			}

			for (i = 0; i < manager.gameDataRef.tSlotsP3.Length; i++)
			{
				if (manager.gameDataRef.tSlotsP3[i] == tipoItem.BombGas || manager.gameDataRef.tSlotsP3[i] == tipoItem.Cheese || manager.gameDataRef.tSlotsP3[i] == tipoItem.Jump)
				{
					manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().deseleccionarItem(i);
				}
			}
		}

		/// <summary>
		/// Clears the flag first, then resets every entry of tPlayerSeleccionado to false so no
		/// player stays selected.
		/// </summary>
		public static void deshabilitarSeleccionMultiple(StateManager manager)
		{
			manager.gameDataRef.seleccionMultipleHabilitada = false;

			for (int i = 0; i < manager.gameDataRef.tPlayerSeleccionado.Length; i++)
			{
				manager.gameDataRef.tPlayerSeleccionado[i] = false;
			}
		}

		/// <summary>
		/// Handles a death once per player. When a player's death flag is set, haMuerto is still
		/// false and the player is not mid-action, items are deselected, the Dead clip plays and
		/// haMuerto is set. If the player is busy, nothing happens and the check repeats on the
		/// next call. Player 1 also waits until estaSaltando is false; players 2 and 3 only wait on
		/// estaAccionGolpe_Volar.
		/// </summary>
		public static void controlFinalPartida(StateManager manager)
		{
			if (manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().getDeath()
				&& !manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().getHaMuerto()
				&& !manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.ControlPersonaje>().estaSaltando()
				&& !manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.ControlPersonaje>().estaAccionGolpe_Volar())
			{
				// Items are dropped before the death animation starts.
				manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().deseleccionarItems();
				manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.AnimationController>().setClipAnimacion("Dead");

				// Setting haMuerto is what keeps this block from running again on later calls.
				manager.gameDataRef.player1.GetComponent<Assets.Code.Characters.StatePlayer>().setHaMuerto(true);
			}

			// Same handling as player 1, without the jump check.
			if (manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getDeath()
				&& !manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getHaMuerto()
				&& !manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.ControlPersonaje>().estaAccionGolpe_Volar())
			{
				manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().deseleccionarItems();
				manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.AnimationController>().setClipAnimacion("Dead");

				manager.gameDataRef.player2.GetComponent<Assets.Code.Characters.StatePlayer>().setHaMuerto(true);
			}

			// Same handling as player 2, for player 3.
			if (manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getDeath()
				&& !manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().getHaMuerto()
				&& !manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.ControlPersonaje>().estaAccionGolpe_Volar())
			{
				manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().deseleccionarItems();
				manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.AnimationController>().setClipAnimacion("Dead");

				manager.gameDataRef.player3.GetComponent<Assets.Code.Characters.StatePlayer>().setHaMuerto(true);
			}
		}

		/// <summary>
		/// Pulls the camera in when scenery blocks the view of its player and eases it back out
		/// once clear. idPlayer (1, 2 or 3) is used directly as the index into gameCameras. For any
		/// other id the target stays at the world origin.
		/// </summary>
		public static void controlCamaraZoomAutomatico(int idPlayer)
		{
			RaycastHit hit;
			// Camera position comes from the transform of the object holding DefaultCam1.
			Vector3 cameraPosition = gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().transform.position;
			Vector3 playerPosition = Vector3.zero;

			// The target is one unit above the player's position rather than at its feet.
			if (idPlayer == 1)
			{
				playerPosition = gd.player1.transform.position + Vector3.up;
			}
			else if (idPlayer == 2)
			{
				playerPosition = gd.player2.transform.position + Vector3.up;
			}
			else if (idPlayer == 3)
			{
				// For player 3 the target depends on state: the body when acoplado, else the
				// hologram if one exists, else the head object.
				if (gd.player3.GetComponent<Code.Characters.StatePlayer>().getAcoplado())
				{
					playerPosition = gd.player3.transform.position + Vector3.up;
				}
				else if (gd.player3.GetComponent<Code.Characters.ControlPersonaje>().getHead().GetComponent<Holograma>().estaHologramaInstanciado())
				{
					playerPosition = gd.player3.GetComponent<Code.Characters.ControlPersonaje>().getHead().GetComponent<Holograma>().getHolograma().gameObject.transform.position + Vector3.up;
				}
				else
				{
					playerPosition = gd.player3.GetComponent<Code.Characters.ControlPersonaje>().getHead().transform.position + Vector3.up;
				}
			}
			
			// dir points from the target toward the camera; the ray length equals the gap, so only
			// colliders between them count.
			Vector3 dir = cameraPosition - playerPosition;
			float distance = Vector3.Distance(cameraPosition, playerPosition);

			// The mask ignores the SueloDecorado layer and hits every other layer.
			if (Physics.Raycast(playerPosition, dir.normalized, out hit, distance, ~(1 << LayerMask.NameToLayer("SueloDecorado"))))
			{
				// Only objects whose names contain "Decorado " or "Cristales " trigger zooming in.
				// Any other hit leaves the camera unchanged and also skips the restore branch.
				if (hit.collider.gameObject.name.Contains("Decorado ") || hit.collider.gameObject.name.Contains("Cristales "))
				{
					// The pre-zoom distance is saved only when auto zoom turns on, so repeated
					// calls while blocked keep the original value for the restore.
					if (!gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().getZoomAutomatico())
					{
						gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().setDistanciaAnterior(gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().getDistancia());
					}

					gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().setZoomAutomatico(true);

					// Shrinks the camera distance by the gap to the obstacle plus 0.25. Example:
					// distance 8 and a hit 3 units from the camera give 8 − (3 + 0.25) = 4.75.
					float nuevaDistancia = Vector3.Distance(hit.point, cameraPosition) + 0.25f;
					nuevaDistancia = gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().distance - nuevaDistancia;

					// Zooming in uses speed 100, while the restore below uses 2.
					gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().zoomSpeed = 100f;
					gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().setDistancia(nuevaDistancia);
				}
			}
			else
			{
				// Restore runs only when auto zoom is active; otherwise nothing changes.
				if (gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().getZoomAutomatico())
				{
					bool obstaculoPorArriba = false;
					bool obstaculoPorAbajo = false;
					// Second probe origin, 1.5 units above the target.
					Vector3 adjustPositionPlayer = playerPosition + (Vector3.up * 1.5f);

					// Probes reach 2.5 units past the camera, so scenery just behind it also holds
					// the zoom. Either flag becomes true on any hit along its ray, whatever the
					// collider's name.
					if (Physics.Raycast(playerPosition, dir.normalized, out hit, distance + 2.5f, ~(1 << LayerMask.NameToLayer("SueloDecorado"))))
					{
						obstaculoPorArriba = true;

						if (hit.collider.gameObject.name.Contains("Decorado ") || hit.collider.gameObject.name.Contains("Cristales "))
						{
							obstaculoPorArriba = true;
						}
					}

					if (Physics.Raycast(adjustPositionPlayer, dir.normalized, out hit, distance + 2.5f, ~(1 << LayerMask.NameToLayer("SueloDecorado"))))
					{
						obstaculoPorAbajo = true;

						if (hit.collider.gameObject.name.Contains("Decorado ") || hit.collider.gameObject.name.Contains("Cristales "))
						{
							obstaculoPorAbajo = true;
						}
					}

					// Only when both probes are clear does the distance grow by 0.25 per call
					// until it reaches the saved one. Example: saved 6, current 4.75 → 5.0, 5.25,
					// 5.5, 5.75, 6.0 over five calls; on the sixth, 6 < 6 fails and auto zoom
					// turns off. While either probe hits, the distance is held.
					if (!obstaculoPorArriba && !obstaculoPorAbajo)
					{
						float distancia = gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().getDistancia();
						
						gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().zoomSpeed = 2f;

						if (distancia < gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().getDistanciaAnterior())
						{
							gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().setDistancia(distancia + 0.25f);
						}
						else
						{
							gd.controlDeCamaras.gameCameras[idPlayer].GetComponent<DefaultCam1>().setZoomAutomatico(false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps each listed item type to a fixed code from 0 to 18, e.g. Cheese → 9, Missile → 18.
		/// None and any type not listed, such as Torreta, both return 0.
		/// </summary>
		public static int conver(tipoItem t)
		{
			if (t == tipoItem.None)
			{
				return 0;
			}
			else if (t == tipoItem.Teletransported)
			{
				return 1;
			}
			else if (t == tipoItem.Gun1)
			{
				return 2;
			}
			else if (t == tipoItem.FastRun)
			{
				return 3;
			}
			else if (t == tipoItem.Invisible)
			{
				return 4;
			}
			else if (t == tipoItem.Bottle)
			{
				return 5;
			}
			else if (t == tipoItem.CampoCurativo)
			{
				return 6;
			}
			else if (t == tipoItem.Gun2)
			{
				return 7;
			}
			else if (t == tipoItem.Hipnosis)
			{
				return 8;
			}
			else if (t == tipoItem.Cheese)
			{
				return 9;
			}
			else if (t == tipoItem.Jump)
			{
				return 10;
			}
			else if (t == tipoItem.Hamelin)
			{
				return 11;
			}
			else if (t == tipoItem.BombGas)
			{
				return 12;
			}
			else if (t == tipoItem.Cepo)
			{
				return 13;
			}
			else if (t == tipoItem.Fly)
			{
				return 14;
			}
			else if (t == tipoItem.Piedra)
			{
				return 15;
			}
			else if (t == tipoItem.CarpetBomb)
			{
				return 16;
			}
			else if (t == tipoItem.Holograma)
			{
				return 17;
			}
			else if (t == tipoItem.Missile)
			{
				return 18;
			}

			return 0;
		}

		/// <summary>
		/// Returns false only for Gun1, Gun2 and Jump; every other type, including any not listed,
		/// returns true.
		/// </summary>
		public static bool allowRotation(tipoItem t)
		{
			if (t == tipoItem.None)
			{
				return true;
			}
			else if (t == tipoItem.Teletransported)
			{
				return true;
			}
			else if (t == tipoItem.Gun1)
			{
				return false;
			}
			else if (t == tipoItem.FastRun)
			{
				return true;
			}
			else if (t == tipoItem.Invisible)
			{
				return true;
			}
			else if (t == tipoItem.Bottle)
			{
				return true;
			}
			else if (t == tipoItem.CampoCurativo)
			{
				return true;
			}
			else if (t == tipoItem.Gun2)
			{
				return false;
			}
			else if (t == tipoItem.Hipnosis)
			{
				return true;
			}
			else if (t == tipoItem.Cheese)
			{
				return true;
			}
			else if (t == tipoItem.Jump)
			{
				return false;
			}
			else if (t == tipoItem.Hamelin)
			{
				return true;
			}
			else if (t == tipoItem.BombGas)
			{
				return true;
			}
			else if (t == tipoItem.Cepo)
			{
				return true;
			}
			else if (t == tipoItem.Fly)
			{
				return true;
			}
			else if (t == tipoItem.Piedra)
			{
				return true;
			}
			else if (t == tipoItem.CarpetBomb)
			{
				return true;
			}
			else if (t == tipoItem.Holograma)
			{
				return true;
			}
			else if (t == tipoItem.Torreta)
			{
				return true;
			}
			else if (t == tipoItem.Missile)
			{
				return true;
			}

			return true;
		}

		/// <summary>
		/// Returns false only for Cheese, Jump, BombGas, Fly and Piedra; every other type,
		/// including any not listed, returns true.
		/// </summary>
		public static bool allowZooming(tipoItem t)
		{
			if (t == tipoItem.None)
			{
				return true;
			}
			else if (t == tipoItem.Teletransported)
			{
				return true;
			}
			else if (t == tipoItem.Gun1)
			{
				return true;
			}
			else if (t == tipoItem.FastRun)
			{
				return true;
			}
			else if (t == tipoItem.Invisible)
			{
				return true;
			}
			else if (t == tipoItem.Bottle)
			{
				return true;
			}
			else if (t == tipoItem.CampoCurativo)
			{
				return true;
			}
			else if (t == tipoItem.Gun2)
			{
				return true;
			}
			else if (t == tipoItem.Hipnosis)
			{
				return true;
			}
			else if (t == tipoItem.Cheese)
			{
				return false;
			}
			else if (t == tipoItem.Jump)
			{
				return false;
			}
			else if (t == tipoItem.Hamelin)
			{
				return true;
			}
			else if (t == tipoItem.BombGas)
			{
				return false;
			}
			else if (t == tipoItem.Cepo)
			{
				return true;
			}
			else if (t == tipoItem.Fly)
			{
				return false;
			}
			else if (t == tipoItem.Piedra)
			{
				return false;
			}
			else if (t == tipoItem.CarpetBomb)
			{
				return true;
			}
			else if (t == tipoItem.Holograma)
			{
				return true;
			}
			else if (t == tipoItem.Torreta)
			{
				return true;
			}
			else if (t == tipoItem.Missile)
			{
				return true;
			}

			return true;
		}

		/// <summary>
		/// Level 1 zoom range is 1.5 to 8 and is the same for all three players.
		/// </summary>
		public static void InicializarCamaraPlayer1Level1(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 8f;
			camara.minZoomDistance = 1.5f;
		}

		public static void InicializarCamaraPlayer2Level1(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 8f;
			camara.minZoomDistance = 1.5f;
		}

		public static void InicializarCamaraPlayer3Level1(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 8f;
			camara.minZoomDistance = 1.5f;
		}

		/// <summary>
		/// Level 2 zoom range is 8 to 20 for each player, farther out than level 1 or the tutorial.
		/// </summary>
		public static void InicializarCamaraPlayer1Level2(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 20f;
			camara.minZoomDistance = 8f;
		}

		public static void InicializarCamaraPlayer2Level2(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 20f;
			camara.minZoomDistance = 8f;
		}

		public static void InicializarCamaraPlayer3Level2(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 20f;
			camara.minZoomDistance = 8f;
		}

		/// <summary>
		/// Tutorial zoom range is 1.5 to 10 for each player.
		/// </summary>
		public static void InicializarCamaraPlayer1Tutorial(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 10f;
			camara.minZoomDistance = 1.5f;
		}

		public static void InicializarCamaraPlayer2Tutorial(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 10f;
			camara.minZoomDistance = 1.5f;
		}

		public static void InicializarCamaraPlayer3Tutorial(DefaultCam1 camara)
		{
			camara.maxZoomDistance = 10f;
			camara.minZoomDistance = 1.5f;
		}

		/// <summary>
		/// Player 1 starts level 1 with no cheeses or gas bombs. Jump reach is capped at 12 with
		/// height 3.8. Cheese and bomb throws use a 25–50 degree angle range over up to 20 units.
		/// </summary>
		public static void InicializarHabilidadesPlayer1Level1(GameObject player1)
		{
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setNumeroQuesos(0);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setNumeroBombGas(0);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaSalto(200f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarSalto(true);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaSalto(12f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoSalto(80f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoSalto(10f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAlturaMaximaSalto(3.8f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaLanzarQueso(20f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoLanzarQueso(50f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoLanzarQueso(25f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaLanzarBomba(20f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoLanzarBomba(50f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoLanzarBomba(25f);
		}

		/// <summary>
		/// Player 2 on level 1 gets a 30-second disguise and 30 seconds of Hamelin, both able to
		/// regenerate, and no carpet bombs.
		/// </summary>
		public static void InicializarHabilidadesPlayer2Level1(GameObject player2)
		{
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setDisfrazDisponible(true);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleDisfraz(30f);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarInvisible(true);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleHamelin(30f);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarHamelin(true);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setNumCarpetBombs(0);
		}

		/// <summary>
		/// Player 3 on level 1 starts with 10 of a maximum 50 missiles, no turrets and a 10-second
		/// hologram that can regenerate.
		/// </summary>
		public static void InicializarHabilidadesPlayer3Level1(GameObject player3)
		{
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumMaximoMunicionMissile(50);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumMunitionMissile(10);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumTorretas(0);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleHolograma(10f);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarHolograma(true);
		}

		/// <summary>
		/// Level 2 widens player 1's jump to 50 units and 10 height, and opens throw angles to
		/// 10–80 degrees.
		/// </summary>
		public static void InicializarHabilidadesPlayer1Level2(GameObject player1)
		{
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setNumeroQuesos(0);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setNumeroBombGas(0);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaSalto(200f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarSalto(true);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaSalto(50f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoSalto(80f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoSalto(10f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAlturaMaximaSalto(10f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaLanzarQueso(20f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoLanzarQueso(80f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoLanzarQueso(10f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaLanzarBomba(20f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoLanzarBomba(80f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoLanzarBomba(10f);
		}

		/// <summary>
		/// Same as level 1 except Hamelin starts at 0 seconds and cannot regenerate.
		/// </summary>
		public static void InicializarHabilidadesPlayer2Level2(GameObject player2)
		{
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setDisfrazDisponible(true);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleDisfraz(30f);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarInvisible(true);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleHamelin(0f);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarHamelin(false);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setNumCarpetBombs(0);
		}

		/// <summary>
		/// Level 2 gives player 3 a full 50 missiles but no hologram time and no hologram
		/// regeneration.
		/// </summary>
		public static void InicializarHabilidadesPlayer3Level2(GameObject player3)
		{
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumMaximoMunicionMissile(50);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumMunitionMissile(50);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumTorretas(0);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleHolograma(0f);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarHolograma(false);
		}

		/// <summary>
		/// Tutorial values for player 1 sit between the two levels: jump reach 14 and height 4.4,
		/// with throw angles of 10–80 degrees.
		/// </summary>
		public static void InicializarHabilidadesPlayer1Tutorial(GameObject player1)
		{
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setNumeroQuesos(0);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setNumeroBombGas(0);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaSalto(200f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarSalto(true);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaSalto(14f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoSalto(80f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoSalto(10f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAlturaMaximaSalto(4.4f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaLanzarQueso(20f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoLanzarQueso(80f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoLanzarQueso(10f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setDistanciaMaximaLanzarBomba(20f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMaximoLanzarBomba(80f);
			player1.GetComponent<Assets.Code.Characters.StatePlayer>().setAnguloMinimoLanzarBomba(10f);
		}

		/// <summary>
		/// Tutorial setup for player 2 matches level 1.
		/// </summary>
		public static void InicializarHabilidadesPlayer2Tutorial(GameObject player2)
		{
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setDisfrazDisponible(true);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleDisfraz(30f);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarInvisible(true);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleHamelin(30f);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarHamelin(true);
			player2.GetComponent<Assets.Code.Characters.StatePlayer>().setNumCarpetBombs(0);
		}

		/// <summary>
		/// The tutorial gives player 3 no missiles but five turrets, plus the regenerating
		/// 10-second hologram.
		/// </summary>
		public static void InicializarHabilidadesPlayer3Tutorial(GameObject player3)
		{
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumMaximoMunicionMissile(50);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumMunitionMissile(0);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setNumTorretas(5);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setTiempoDisponibleHolograma(10f);
			player3.GetComponent<Assets.Code.Characters.StatePlayer>().setPuedeRegenerarHolograma(true);
		}
    }
}
