/*
 * Runs the game state where none of the three characters is selected. The constructor aims camera
 * 0 at the boss from player0's position, resets every character's selection and clears any
 * leftover trajectory effect. StateUpdate raycasts from the mouse each frame to set the cursor and
 * pick a character. It also waits out a short delay after game over and watches for the boss's
 * death. ShowIt draws the three switch buttons, tinted when the boss has seen that character, plus
 * the energy mini-bars; clicking, pressing 1–3 or clicking a character in the scene each move to
 * that character's own state.
 */
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Interfaces;
using Assets.Code.Mouse;
using Assets.Code.Otros;
using UnityEngine;

namespace Assets.Code.States
{
  /// <summary>
  /// ShowIt calls GUI.Button and GUI.DrawTexture, which Unity only honours during its OnGUI pass,
  /// so it has to run from there.
  /// </summary>
  public class PlayStateScene2_0 : IStateBase
  {
    private StateManager         manager;
    /// <summary>
    /// Rebuilt on every ShowIt call from the boss's playerVisto value; because of the else-if chain
    /// at most one of the three is true.
    /// </summary>
    private bool                 player1Visto;
    private bool                 player2Visto;
    private bool                 player3Visto;
    /// <summary>
    /// Seconds added up since game over was first seen; it starts at zero in the constructor.
    /// </summary>
    private float                controlTiempo;
    private bool                 pressKey;

    public PlayStateScene2_0(StateManager managerRef)
    {
      manager = managerRef;

      // Camera 0 can rotate here, and its zoom is held between 8 and 20.
      manager.gameDataRef.controlDeCamaras.switchCamera(0);
      manager.gameDataRef.controlDeCamaras.gameCameras[0].GetComponent<DefaultCam1>().allowRotation      = true;
      manager.gameDataRef.controlDeCamaras.gameCameras[0].GetComponent<DefaultCam1>().targetCenterOffset = Vector3.zero;
      manager.gameDataRef.controlDeCamaras.gameCameras[0].GetComponent<DefaultCam1>().minZoomDistance    = 8f;
      manager.gameDataRef.controlDeCamaras.gameCameras[0].GetComponent<DefaultCam1>().maxZoomDistance    = 20f;

      // Only player0's height is zeroed, so this vector keeps the boss's y as its vertical part.
      Vector3  direccionTarget  = manager.gameDataRef.boss.transform.position - new Vector3( manager.gameDataRef.player0.transform.position.x, 0, manager.gameDataRef.player0.transform.position.z ) ;
      // Distance on the XZ plane, ignoring height.
      var distanciaTarget       = Vector2.Distance( new Vector2(manager.gameDataRef.boss.transform.position.x, manager.gameDataRef.boss.transform.position.z),
                                                    new Vector2(manager.gameDataRef.player0.transform.position.x, manager.gameDataRef.player0.transform.position.z)  );

      // The farther the boss, the smaller this value: at a distance of 20 it is 2 − 24/40 = 1.4,
      // and at 40 it is 0.8.
      manager.gameDataRef.controlDeCamaras.gameCameras[0].GetComponent<DefaultCam1>().backDistance      = 2f - ((distanciaTarget * 1.2f) / 40.0f);
      // Moves the camera's focus 6 units from player0 toward the boss.
      manager.gameDataRef.controlDeCamaras.gameCameras[0].GetComponent<DefaultCam1>().targetCenterOffset = 6 * direccionTarget.normalized;

      // Vector3.Angle never returns a negative value (0–180), so the dot product with right
      // supplies the side. For a direction of (−1,0,0) the angle is 90, and it turns into −90.
      var ang = Vector3.Angle(direccionTarget, Vector3.forward);

      if (Vector3.Dot(direccionTarget, Vector3.right) < 0) {
         ang *= -1f;
      }

      manager.gameDataRef.controlDeCamaras.gameCameras[0].GetComponent<DefaultCam1>().setTargetAngle( ang );

      // Open hand is the idle cursor while nothing is hovered.
      Cursor.SetCursor(manager.gameDataRef.imgCurManoAbierta, Vector2.zero, CursorMode.Auto);

      ElementosGUI.inicializarGUI(managerRef);

      manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
      manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);
      manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setModelo3DBaseSelected(false);

      manager.gameDataRef.player1.GetComponent<ControlPersonaje>().setPlayerSelected(false);
      manager.gameDataRef.player2.GetComponent<ControlPersonaje>().setPlayerSelected(false);
      manager.gameDataRef.player3.GetComponent<ControlPersonaje>().setPlayerSelected(false);

      // 0 stands for no selection; the selection branches below set it to 1, 2 or 3.
      manager.gameDataRef.playerSeleccionado = 0;

      controlTiempo = 0;

      // The null check comes first, so trayectoriaActiva is only called on an existing trajectory.
      if (manager.gameDataRef.mouseController.trayectoria != null && manager.gameDataRef.mouseController.trayectoria.trayectoriaActiva()) {
         manager.gameDataRef.mouseController.trayectoria.destruirEfectoTrayectoria();
      }

      Metodos.desactivarOpcionesConTirosParabolicos(manager);
    }

    public void StateUpdate() {

      RaycastHit hit;

      bool seEncontroPlayer = false;

      // Unlimited range: any collider under the mouse counts.
      if ( Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity) ) {

         Identidad script = hit.transform.GetComponent<Identidad>();

         if (script != null) {
            if (script.getId().Equals("Player1") ||
                script.getId().Equals("Player2") ||
                script.getId().Equals("Player3"))
            {
               // Over a character the normal arrow replaces the hand cursors.
               Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
               if (Input.GetMouseButtonDown(0)) {
                 if (script.getId().Equals("Player1")) {
                   // SwitchState builds the new state before playerSeleccionado is assigned, so
                   // that state's constructor still sees the old value.
                   manager.SwitchState(new PlayStateScene2_1(manager));
                   manager.gameDataRef.playerSeleccionado = 1;
                 }
                 if (script.getId().Equals("Player2")) {
                   manager.SwitchState(new PlayStateScene2_2(manager));
                   manager.gameDataRef.playerSeleccionado = 2;
                 }
                 if (script.getId().Equals("Player3")) {
                   manager.SwitchState(new PlayStateScene2_3(manager));
                   manager.gameDataRef.playerSeleccionado = 3;
                 }
               }
               // Tells the next block to skip the hand cursors for this frame.
               seEncontroPlayer = true;
            }
         }
      }

      if (!seEncontroPlayer) {
         // Closed hand while the left button is held, open hand otherwise.
         if (Input.GetMouseButton(0)) {
            Cursor.SetCursor(manager.gameDataRef.imgCurManoCerrada, Vector2.zero, CursorMode.Auto);
         }
         else {
            Cursor.SetCursor(manager.gameDataRef.imgCurManoAbierta, Vector2.zero, CursorMode.Auto);
         }
      }

      // controlFinalPartida runs every frame of game over. Only once controlTiempo passes 1.5 s
      // (about 90 frames at 60 fps) are mouse control, the navigation agents and the character
      // controls disabled and the state switched.
      if ( manager.gameDataRef.getGameOver() ) {
         Metodos.controlFinalPartida(manager);

         if (controlTiempo > 1.5f) {
            manager.GetComponent<ControlMouse>().enabled = false;

            manager.gameDataRef.player1.GetComponent<NavMeshAgent>().enabled = false;
            manager.gameDataRef.player2.GetComponent<NavMeshAgent>().enabled = false;
            manager.gameDataRef.player3.GetComponent<NavMeshAgent>().enabled = false;

            manager.gameDataRef.player1.GetComponent<ControlPersonaje>().enabled = false;
            manager.gameDataRef.player2.GetComponent<ControlPersonaje>().enabled = false;
            manager.gameDataRef.player3.GetComponent<ControlPersonaje>().enabled = false;

            manager.SwitchState(new TravellingGameOver(manager));
         }
         else {
            controlTiempo += Time.deltaTime;
         }
      }

      // Checked every frame on its own, apart from the game-over branch above.
      if (manager.gameDataRef.boss.GetComponent<Boss.StateEnemy>().estaMuerto() ) {
         manager.SwitchState( new TravellingBossDead(manager) );
      }

    }

    public void ShowIt() {

      // Resets the boss's vertical mallet impact flag whenever it is found set.
      if (manager.gameDataRef.boss.GetComponent<Boss.StateEnemy>().getImpactoGolpeMazoVertical()) {
         manager.gameDataRef.boss.GetComponent<Boss.StateEnemy>().setImpactoGolpeMazoVertical(false);
      }

      player1Visto = false;
      player2Visto = false;
      player3Visto = false;

      // playerVisto reports which character the boss has seen as 1, 2 or 3; any other value leaves
      // all three flags false.
      if ( manager.gameDataRef.boss.GetComponent<Boss.IA.NPCController>().playerVisto() == 1 ) {
         player1Visto = true;
      }
      else if ( manager.gameDataRef.boss.GetComponent<Boss.IA.NPCController>().playerVisto() == 2 ) {
         player2Visto = true;
      }
      else if ( manager.gameDataRef.boss.GetComponent<Boss.IA.NPCController>().playerVisto() == 3 ) {
         player3Visto = true;
      }

      // The alarm texture is chosen before the button is drawn, so the button shows this frame's
      // detection.
      manager.gameDataRef.rectSwitchPlayer1.activo = true;
      if (player1Visto) {
         manager.gameDataRef.customButton1.normal.background  = manager.gameDataRef.imgPlayer1NOSelectAlarm;
      }
      else {
         manager.gameDataRef.customButton1.normal.background  = manager.gameDataRef.imgPlayer1NOSelectNOAlarm;
      }

      // A key press does the same as a click. During game over both are ignored, so the game-over
      // sequence can't be left by switching character.
      pressKey = Metodos.getKeyPress( KeyCode.Alpha1 );
      if ( GUI.Button( manager.gameDataRef.rectSwitchPlayer1.rect, string.Empty, manager.gameDataRef.customButton1 ) || pressKey ) {
        if (!manager.gameDataRef.getGameOver()) {
          manager.SwitchState(new PlayStateScene2_1(manager));
          manager.gameDataRef.playerSeleccionado = 1;
        }
      }

      manager.gameDataRef.rectSwitchPlayer2.activo = true;
      if (player2Visto) {
         manager.gameDataRef.customButton2.normal.background  = manager.gameDataRef.imgPlayer2NOSelectAlarm;
      }
      else {
         manager.gameDataRef.customButton2.normal.background  = manager.gameDataRef.imgPlayer2NOSelectNOAlarm;
      }

      pressKey = Metodos.getKeyPress( KeyCode.Alpha2 );
      if ( GUI.Button( manager.gameDataRef.rectSwitchPlayer2.rect, string.Empty, manager.gameDataRef.customButton2 ) || pressKey ) {
        if (!manager.gameDataRef.getGameOver()) {
          manager.SwitchState(new PlayStateScene2_2(manager));
          manager.gameDataRef.playerSeleccionado = 2;
        }
      }

      manager.gameDataRef.rectSwitchPlayer3.activo = true;
      if (player3Visto) {
         manager.gameDataRef.customButton3.normal.background  = manager.gameDataRef.imgPlayer3NOSelectAlarm;
      }
      else {
         manager.gameDataRef.customButton3.normal.background  = manager.gameDataRef.imgPlayer3NOSelectNOAlarm;
      }

      pressKey = Metodos.getKeyPress( KeyCode.Alpha3 );
      if ( GUI.Button( manager.gameDataRef.rectSwitchPlayer3.rect, string.Empty, manager.gameDataRef.customButton3 ) || pressKey ) {
        if (!manager.gameDataRef.getGameOver()) {
          manager.SwitchState(new PlayStateScene2_3(manager));
          manager.gameDataRef.playerSeleccionado = 3;
        }
      }

      // Energy is cut to an int and read as a percentage of the bar's width. Energy 50 on a
      // 120-wide bar draws 60 pixels, and 100 fills it.
      var energiaPlayer1 = (int) manager.gameDataRef.player1.GetComponent<StatePlayer>().getEnergia();
      var energiaPlayer2 = (int) manager.gameDataRef.player2.GetComponent<StatePlayer>().getEnergia();
      var energiaPlayer3 = (int) manager.gameDataRef.player3.GetComponent<StatePlayer>().getEnergia();

      GUI.DrawTexture( new Rect( manager.gameDataRef.posMiniBarraEnergiaPlayer1.x, manager.gameDataRef.posMiniBarraEnergiaPlayer1.y, energiaPlayer1*manager.gameDataRef.posMiniBarraEnergiaPlayer1.width/100f, manager.gameDataRef.posMiniBarraEnergiaPlayer1.height ), manager.gameDataRef.imgEnergyMiniBarPlayer1);
      GUI.DrawTexture( new Rect( manager.gameDataRef.posMiniBarraEnergiaPlayer2.x, manager.gameDataRef.posMiniBarraEnergiaPlayer2.y, energiaPlayer2*manager.gameDataRef.posMiniBarraEnergiaPlayer2.width/100f, manager.gameDataRef.posMiniBarraEnergiaPlayer2.height ), manager.gameDataRef.imgEnergyMiniBarPlayer2);
      GUI.DrawTexture( new Rect( manager.gameDataRef.posMiniBarraEnergiaPlayer3.x, manager.gameDataRef.posMiniBarraEnergiaPlayer3.y, energiaPlayer3*manager.gameDataRef.posMiniBarraEnergiaPlayer3.width/100f, manager.gameDataRef.posMiniBarraEnergiaPlayer3.height ), manager.gameDataRef.imgEnergyMiniBarPlayer3);

      // Passes this state so the main-menu button code knows which state it is drawn from.
      ElementosGUI.mostrarBotonMenuPrincipal(manager, this);

    }
  }
}
