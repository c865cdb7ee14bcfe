/*
 * Turns mouse input into play for the character picked by gameDataRef.playerSeleccionado, or, when
 * that value is 0, drags the Player0 anchor over the map. OnGUI raycasts from the cursor, sets the
 * cursor image, labels any hovered object that has an Identidad id and keeps it as the click
 * target. A click then switches character, builds a group, uses the item in the selected slot, or
 * moves a character, head, hologram or group. Update runs the aiming side each frame: target
 * effects, the trayectoria arc, facing the cursor and the scroll wheel. Both share puntoDestino
 * and rotacionDestino, which obtenerTargetPosition refreshes, and both need the objects Start
 * creates.
 */
using UnityEngine;
using Assets.Code.Otros;
using Assets.Code.Otros.ControlHolograma;
using Assets.Code.Data;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.States;

namespace Assets.Code.Mouse
{
    public class ControlMouse : MonoBehaviour
    {
        /// <summary>
        /// Ground layers. obtenerTargetPosition accepts cursor hits only on these layers, so
        /// puntoDestino can only land on them. The fly and head-flying checks in OnGUI also use
        /// them, combined with maskWater, to decide whether there is something under the chosen
        /// point.
        /// </summary>
        public LayerMask maskFloor;
        /// <summary>
        /// Water layers. They are used only in the floor probes of the Fly item and head flying, so
        /// a flight target over water passes the same test as one over ground.
        /// </summary>
        public LayerMask maskWater;
        public bool onlyOnDoubleClick;

        /// <summary>
        /// Transform of the object tagged Player0, looked up once in Start. Update moves it with
        /// mouse drags while playerSeleccionado is 0. recolocarPlayer0 moves it onto the last
        /// selected character before clearing the selection.
        /// </summary>
        private Transform player0;
		/// <summary>
		/// Both components come from this same GameObject in Start. The code reads the selected
		/// character, the three characters, their slot arrays, the HUD rectangles, the cursor
		/// images and the label textures from gameDataRef. It also reads the same kinds of data
		/// through manager.gameDataRef, and it calls SwitchState on manager.
		/// </summary>
		private Data.StateManager manager;
		private Data.GameData gameDataRef;

        //Efectos de los items en la escena
        public GameObject efectoParticulaTeletransporte; //Item1
		/// <summary>
		/// Prefabs for the preview effects. Each is cloned once in Start, and only the clones are
		/// moved and toggled later.
		/// </summary>
		public GameObject efectoProjectorCampoCurativo;
        public GameObject efectoTargetTrampaRatones; //Item 2
        public GameObject efectoProjectorCarpetBomb;
        public GameObject efectoTargetCarpetBomb;
        /// <summary>
        /// Prefabs handed to the TiroParabolico built in Start: the arc visual and the two target
        /// markers it switches between.
        /// </summary>
        public GameObject visorTrayectoria;
        public GameObject targetVisorTrayectoriaGreen;
        public GameObject targetVisorTrayectoriaRed;
        /// <summary>
        /// Prefabs instantiated at the arc's start point when a cheese or gas bomb is thrown from
        /// OnGUI. controlObjetoLanzado then flies them along the arc.
        /// </summary>
        public GameObject queso;
        public GameObject bombaGas;
        public GameObject[] tablaPiedras;

        //GAMEOBJECT -> Items en escena (ej.: piedras, cepos...)
        public GameObject trampaRatones; //Item 2

        //CLASE -> Objetos en escena
        public TiroParabolico trayectoria;

        //BOOLEANOS
        private bool piedraEncimaPlayer;

        //GAMEOBJECTS -> Efectos de los items
        private GameObject efectoParticulaTeletransporteObj;
        
		/// <summary>
		/// Hidden scene instances of the effect prefabs. The efecto* helpers at the end of the
		/// class move them and switch them on or off. Update hides every one that does not belong
		/// to the selected item each frame.
		/// </summary>
		private GameObject efectoProjectorCampoCurativoObj;

        private GameObject efectoProjectorCarpetBombObj;
        private GameObject efectoTargetTrampaRatonesObj;
        private GameObject efectoTargetCarpetBombObj;
        /// <summary>
        /// Stone currently carried by the selected character. Update fills it from
        /// StatePlayer.getPiedraObj on the first frame of holding. OnGUI reads it to throw the
        /// stone or put it back, so it must already be set before a Piedra click.
        /// </summary>
        private GameObject piedraObj; 

        //Variables para las acciones 
        private Vector3 puntoDestino; //Este es el punto del escenario al que el personaje se movera
        /// <summary>
        /// Euler angles of the floor object under the cursor. They are captured together with
        /// puntoDestino and passed to the single, double-click and group moves and to the hologram.
        /// </summary>
        private Vector3 rotacionDestino;
        /// <summary>
        /// Time and screen position of the last right-button press and release. OnGUI records them
        /// on the right-button events, despite the button1 names. The right-click checks compare
        /// the two times and require the cursor to move under 5 pixels between press and release.
        /// </summary>
        private float t_button1Down;
        private float t_button1Up;
        private Vector2 pos_button1Down;
        private Vector2 pos_button1Up;

        /// <summary>
        /// Creates everything OnGUI and Update dereference: the two components, the Player0
        /// transform, the effect instances and trayectoria. Any of those left null makes the later
        /// calls throw.
        /// </summary>
        public void Start()
        {
			// Both components are expected on this GameObject. GetComponent returns null
			// otherwise, and the first use of manager or gameDataRef would then fail.
			manager = this.gameObject.GetComponent<StateManager>();
			gameDataRef = this.gameObject.GetComponent<GameData>();
			// FindGameObjectWithTag returns null when no object has the tag, and reading
			// .transform then throws. The scene therefore needs a Player0 object.
			player0 = GameObject.FindGameObjectWithTag("Player0").transform;

            //Instanciar efectos de items
            efectoParticulaTeletransporteObj = Instantiate(efectoParticulaTeletransporte) as GameObject;
            // The instance starts hidden. Update shows it only while the matching item is selected
            // and the target is in range, so nothing appears until then.
            efectoParticulaTeletransporteObj.SetActive(false);

			// Same clone-and-hide pattern for the healing-field projector. efectoCampoCurativo
			// later places it 4 units above the target.
			efectoProjectorCampoCurativoObj = Instantiate(efectoProjectorCampoCurativo) as GameObject;
			efectoProjectorCampoCurativoObj.SetActive(false);

            // Carpet bomb projector and target clones. Only the target is shown by the previews.
            // OnGUI hides the projector after placement and reads the target's rotation for
            // ponerCarpetBomb.
            efectoProjectorCarpetBombObj = Instantiate(efectoProjectorCarpetBomb) as GameObject;
            efectoProjectorCarpetBombObj.SetActive(false);

            efectoTargetCarpetBombObj = Instantiate(efectoTargetCarpetBomb) as GameObject;
            efectoTargetCarpetBombObj.SetActive(false);

            // Trap target marker. The Cepo preview in Update shows it only within 2 units and
            // under 0.75 height difference.
            efectoTargetTrampaRatonesObj = Instantiate(efectoTargetTrampaRatones) as GameObject;
            efectoTargetTrampaRatonesObj.SetActive(false);

            piedraObj = null;
            // No stone is held at start, so the first Piedra frame in Update fetches one from
            // StatePlayer. The TiroParabolico built next replaces any trayectoria assigned in the
            // inspector.
            piedraEncimaPlayer = false;

            //Inicializar objetos en escena
            trayectoria = new TiroParabolico(visorTrayectoria, targetVisorTrayectoriaGreen, targetVisorTrayectoriaRed);
        }

        /// <summary>
        /// Picks the cursor image for the current hover. Active HUD rectangles, multi-select mode
        /// and the default case give the normal arrow. Character 3 with slot 0 selected gets a
        /// crosshair; the second crosshair is used when a line from its left hand toward
        /// posMouseMundo3D first meets an enemy, a boss or a crystal.
        /// </summary>
        private void establecerImagenCursor(Vector3 posMouseMundo3D)
        {
            // Input.mousePosition counts y from the bottom of the screen, while the GUI rectangles
            // count from the top. The next two lines turn y into Screen.height minus y: on a
            // 768-pixel screen, a mouse y of 700 becomes |700 - 768| = 68 from the top.
            Vector2 posMouse2D = Input.mousePosition;
            posMouse2D.y = posMouse2D.y - Screen.height;
            posMouse2D.y = Mathf.Abs(posMouse2D.y);

            // A rectangle counts only while its activo flag is set, so inactive HUD areas do not
            // force the arrow. The item-base check reads activo through manager.gameDataRef, while
            // the other checks use gameDataRef.
            if ((gameDataRef.rectSwitchPlayer1.rect.Contains(posMouse2D) && gameDataRef.rectSwitchPlayer1.activo) ||
                (gameDataRef.rectSwitchPlayer2.rect.Contains(posMouse2D) && gameDataRef.rectSwitchPlayer2.activo) ||
                (gameDataRef.rectSwitchPlayer3.rect.Contains(posMouse2D) && gameDataRef.rectSwitchPlayer3.activo) ||
                (gameDataRef.rectItemBase.rect.Contains(posMouse2D) && manager.gameDataRef.rectItemBase.activo) ||
                (gameDataRef.rectBotonMenuPrincipal.rect.Contains(posMouse2D) && gameDataRef.rectBotonMenuPrincipal.activo))
            {
				Cursor.SetCursor(gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            }
            else if (gameDataRef.seleccionMultipleHabilitada)
            {
                // In multi-select mode the cursor stays the arrow even over enemies. Group orders
                // only move characters, and the crosshair logic below applies only to character 3.
                Cursor.SetCursor(gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            }
            else if (gameDataRef.playerSeleccionado == 3 &&
                manager.gameDataRef.player3.GetComponent<Characters.StatePlayer>().itemSeleccionado(0))
            { 
                // The line of fire starts at the character's left-hand firing point, not at the
                // camera. The crosshair therefore shows what the shot would reach from the hand.
                Vector3 manoIzquierdaTiro = manager.gameDataRef.player3.GetComponent<Characters.ControlPersonaje>().posicionManoIzquierdaDisparo.position;
                Vector3 target = posMouseMundo3D;

				RaycastHit hit;
                // Traps and Ignore Raycast objects are masked out, so the line passes through them
                // and can reach whatever is behind. In scene 2, Update puts character 2 on Ignore
                // Raycast while it is selected and invisible. The length is unlimited; the
                // direction is hand to cursor hit.
                if (Physics.Raycast(manoIzquierdaTiro, target - manoIzquierdaTiro, out hit, Mathf.Infinity, ~((1 << LayerMask.NameToLayer("Trampa")) | (1 << LayerMask.NameToLayer("Ignore Raycast")))))
				{
                    Identidad id = hit.collider.gameObject.GetComponent<Identidad>();

                    // A hit without an Identidad, or with any other id, shows the first crosshair,
                    // as does a line that hits nothing. Only Enemigo, Boss and Cristal switch to
                    // the second image.
                    if(id != null)
                    {
                        if (id.getId().Equals("Enemigo") || id.getId().Equals("Boss") || id.getId().Equals("Cristal"))
                        {
                            Cursor.SetCursor(manager.gameDataRef.imgCurPuntoMira2, Vector2.zero, CursorMode.Auto);
                        }
                        else
                        {
                            Cursor.SetCursor(manager.gameDataRef.imgCurPuntoMira1, Vector2.zero, CursorMode.Auto);
                        }
                    }
                    else
                    {
                        Cursor.SetCursor(manager.gameDataRef.imgCurPuntoMira1, Vector2.zero, CursorMode.Auto);
                    }
				}
                else
                {
                    Cursor.SetCursor(manager.gameDataRef.imgCurPuntoMira1, Vector2.zero, CursorMode.Auto);
                }
            }
            else
            {
				Cursor.SetCursor(gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
            }
        }

        /// <summary>
        /// Runs once per GUI event and can therefore run several times per frame. It raycasts from
        /// the cursor, sets the cursor, draws one label and remembers the click target. Mouse
        /// events then go to switching, group moves, item use or movement. Nothing happens without
        /// a main camera or while playerSeleccionado is 0.
        /// </summary>
        public void OnGUI()
        {
            // The || chain in the big condition below stops at the first true test. At most one of
            // these four flags becomes true per call, in the order left down, left up, right down,
            // right up; the rest keep false.
            bool button1Down;
            bool button1Up = false;
            bool button2Down = false;
            bool button2Up = false;

            // Every screen-to-world ray below needs Camera.main, so OnGUI returns at once without
            // it.
            if (!Camera.main)
            {
                return;
            }

            // Object a click may act on. It is set only for the labelled ids below, and Cristal is
            // deliberately excluded. When it stays null, a click is treated as a click on bare
            // ground at puntoDestino.
            GameObject tagOff = null;
            // World point under the cursor from this call's raycast. It stays Vector3.zero when
            // the ray hits nothing. The missile is fired at this value, and establecerImagenCursor
            // aims its line toward it.
            Vector3 posMouseMundo = Vector3.zero;

            // Hover labels, the cursor image and all click handling need a selected character.
            // With selection 0, Update drags the anchor instead.
            if (gameDataRef.playerSeleccionado != 0)
            {
                RaycastHit hit;

                // This raycast uses the default layer mask, so objects on Ignore Raycast are
                // skipped. The hit is the first other collider along the cursor ray, which may be
                // a wall in front of the intended target.
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
                {
                    posMouseMundo = hit.point;
                    establecerImagenCursor(posMouseMundo);

                    // Label size in pixels, and how far the label is lifted above the cursor.
                    // Every id branch below uses the same three values.
                    int scaleImgX = 150;
                    int scaleImgY = 30;
                    int delta = 50;

                    // Only objects with an Identidad component get a label or become click
                    // targets. Any other hit only sets posMouseMundo and the cursor image.
                    Identidad id = hit.collider.gameObject.GetComponent<Identidad>();

                    if(id != null)
                    {
                        if (id.getId().Equals("Cofre"))
                        {
                            Vector3 pos = Input.mousePosition;
                            // The label rectangle is worked out in GUI coordinates. Its left edge
                            // is at the cursor x, and its top is Screen.height minus cursor y
                            // minus delta. With a 768-pixel screen and cursor y 300, the cursor
                            // sits at GUI y 468 and the 150x30 label spans 418 to 448, just above
                            // it.
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelCofre, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("ItemCarpetBomb"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelCarpetBomb, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Rock"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelRock, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("TrampaRatones"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelCepo, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Queso"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelCheese, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("ItemBombGas"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelBombGas, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("ItemMunition1"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelMissile, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("ItemMunition2"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelMunitionGun2, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("ItemBottle"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelItemBottle, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("ItemKeyCard"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelKeyCard, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("ItemDisfraz"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelDisfraz, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("ItemTorreta"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelTorreta, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Player1") && (gameDataRef.playerSeleccionado != 1 || manager.gameDataRef.seleccionMultipleHabilitada))
                        {
                            // A character gets a label and becomes the click target only when it
                            // is not the one already selected, or when multi-select is on. In
                            // single mode, clicking the selected character itself therefore counts
                            // as a click on the ground behind it.
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPlayer1, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Player2") && (gameDataRef.playerSeleccionado != 2 || manager.gameDataRef.seleccionMultipleHabilitada))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPlayer2, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Player3") && (gameDataRef.playerSeleccionado != 3 || manager.gameDataRef.seleccionMultipleHabilitada))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPlayer3, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Enemigo"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelEnemy, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("PalancaAscensor"))
                        {
                            // Every lever id (lift, door, bridge, electric fence and the three
                            // trap levers) shares the imgLabelPalanca texture. Only the id
                            // differs, and each id still becomes the click target.
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPalanca, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("PalancaPuerta"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPalanca, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("PalancaPuente"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPalanca, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("PalancaVallaElectrica"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPalanca, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("PalancaTrampaFuego"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPalanca, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("PalancaTrampaGas"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPalanca, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("PalancaTrampaPuas"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPalanca, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Cerradura"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelLock, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("BolaEnergiaBoss"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgBallBossEnergy, ScaleMode.ScaleAndCrop);
                            // Takes the collider's own object. The other cases take hit.transform,
                            // which is the Rigidbody's object when the collider belongs to one. An
                            // energy ball inside a larger rigid body therefore stays the target
                            // itself.
                            tagOff = hit.collider.gameObject;
                        }
                        else if (id.getId().Equals("Escondite"))
                        {
                            // Shows the label of the character hiding inside, checked in the order
                            // 1, 2, 3, or the plain hideout label when it is empty. In every case
                            // the hideout becomes the click target.
                            if (hit.transform.gameObject.GetComponent<ControlEscondite>().getEstaPlayer1())
                            {
                                Vector3 pos = Input.mousePosition;
                                GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPlayer1, ScaleMode.ScaleAndCrop);
                            }
                            else if (hit.transform.gameObject.GetComponent<ControlEscondite>().getEstaPlayer2())
                            {
                                Vector3 pos = Input.mousePosition;
                                GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPlayer2, ScaleMode.ScaleAndCrop);
                            }
                            else if (hit.transform.gameObject.GetComponent<ControlEscondite>().getEstaPlayer3())
                            {
                                Vector3 pos = Input.mousePosition;
                                GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelPlayer3, ScaleMode.ScaleAndCrop);
                            }
                            else
                            {
                                Vector3 pos = Input.mousePosition;
                                GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelEscondite, ScaleMode.ScaleAndCrop);
                            }
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Tirolina"))
                        {
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelTirolina, ScaleMode.ScaleAndCrop);
                            tagOff = hit.transform.gameObject;
                        }
                        else if (id.getId().Equals("Cristal"))
                        {
                            // The crystal gets a label but no click target, so clicks on it fall
                            // through to movement or item handling as if it were ground.
                            Vector3 pos = Input.mousePosition;
                            GUI.DrawTexture(new Rect(pos.x, Screen.height - Input.mousePosition.y - delta, scaleImgX, scaleImgY), gameDataRef.imgLabelCristal, ScaleMode.ScaleAndCrop);
                            //No se pone el tagOff porque no se quiere emprender ninguna accion sobre el cristal
                        }
                    }
                }

                // The assignments inside the condition fill the flags used below. Any button event
                // enters the block, but a left release does nothing in the switching code further
                // down.
                if ((button1Down = Input.GetMouseButtonDown(0)) || (button1Up = Input.GetMouseButtonUp(0)) || (button2Down = Input.GetMouseButtonDown(1)) || (button2Up = Input.GetMouseButtonUp(1)))
                {
                    // With timeScale at 0 the game is paused, and clicks are dropped before any
                    // state changes or recorded timings.
                    if(Time.timeScale == 0)
                    {
                        return;
                    }

                    // The right press and release times and positions are stored in the button1
                    // fields, on different frames. A right release later compares them with the
                    // values from the matching press.
                    if (button2Down)
                    {
                        pos_button1Down = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                        t_button1Down = Time.time;
                    }

                    if (button2Up)
                    {
                        pos_button1Up = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                        t_button1Up = Time.time;
                    }

                    // Refreshes puntoDestino and rotacionDestino from the floor under the cursor
                    // before any branch reads them. When the cursor is not over maskFloor, both
                    // keep the values from the last successful call, possibly from an earlier
                    // frame.
                    obtenerTargetPosition();

                    // Input.GetMouseButtonDown stays true for the whole frame, while OnGUI also
                    // runs for layout and repaint events. This test limits actions to the real
                    // mouse event: a single press or any release here, a double press in the
                    // branch at the end.
                    if ((Event.current.type == EventType.MouseDown && Event.current.clickCount == 1) || (Event.current.type == EventType.MouseUp))
                    {
                        // A left release cannot switch or group characters. It goes straight to
                        // item and movement handling, where it ends the gun fire.
                        if (button1Down || button2Down || button2Up)
                        {
                            // Character targets are checked first. A target counts as a character
                            // when it is another character, or a hideout that holds a character
                            // other than the selected one.
                            if (tagOff != null)
                            {
                                // Player ids match whatever the selection, but tagOff only holds
                                // another character (or any character in multi-select), because of
                                // the hover rules above. Hideouts need the hidden character to
                                // differ from the selected one.
                                if (tagOff.GetComponent<Identidad>().getId().Equals("Player1") ||
                                    (tagOff.GetComponent<Identidad>().getId().Equals("Escondite") && tagOff.GetComponent<ControlEscondite>().getEstaPlayer1() && gameDataRef.playerSeleccionado != 1) ||
                                    tagOff.GetComponent<Identidad>().getId().Equals("Player2") ||
                                    (tagOff.GetComponent<Identidad>().getId().Equals("Escondite") && tagOff.GetComponent<ControlEscondite>().getEstaPlayer2() && gameDataRef.playerSeleccionado != 2) ||
                                    tagOff.GetComponent<Identidad>().getId().Equals("Player3") ||
                                    (tagOff.GetComponent<Identidad>().getId().Equals("Escondite") && tagOff.GetComponent<ControlEscondite>().getEstaPlayer3() && gameDataRef.playerSeleccionado != 3))
                                {
                                    if (tagOff.GetComponent<Identidad>().getId().Equals("Player1") ||
                                    (tagOff.GetComponent<Identidad>().getId().Equals("Escondite") && tagOff.GetComponent<ControlEscondite>().getEstaPlayer1()))
                                    {
                                        // A left press takes control of character 1. The hideout
                                        // variant lets a hidden character 1 be selected through
                                        // its hideout.
                                        if (button1Down)
                                        {
											// Scene 1 always allows the switch. Scene 2 allows it
											// only while getEstadoLevel2 returns 1, and any other
											// scene or state drops the click. The early return
											// skips the tagOff reset, but tagOff is a local, so
											// nothing carries over.
											if (manager.gameDataRef.IdEscenaActual == 1)
											{
                                                Metodos.deshabilitarSeleccionMultiple(manager);

                                                // Gives character 1's camera the angle of the camera
                                                // in use, so the view does not jump. The source
                                                // camera is indexed by the old playerSeleccionado,
                                                // so this copy has to run before the assignment two
                                                // lines down. gameCameras is indexed by character
                                                // number.
                                                manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[manager.gameDataRef.playerSeleccionado].GetComponent<DefaultCam1>().getAngle());
                                                manager.SwitchState(new PlayStateScene1_1(manager));
												// The selection changes only after SwitchState. The
												// state object is created while the old selection is
												// still current.
												manager.gameDataRef.playerSeleccionado = 1;
											}
											else if (manager.gameDataRef.IdEscenaActual == 2 && manager.gameDataRef.getEstadoLevel2() == 1)
											{
                                                Metodos.deshabilitarSeleccionMultiple(manager);

                                                manager.gameDataRef.controlDeCamaras.gameCameras[1].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[manager.gameDataRef.playerSeleccionado].GetComponent<DefaultCam1>().getAngle());
                                                manager.SwitchState(new PlayStateScene2_1(manager));
												manager.gameDataRef.playerSeleccionado = 1;
											}
											else
											{
												return;
											}
                                        }
                                        else if (button2Up)
                                        {
                                            // In scene 1 only, a right click on another character
                                            // starts or grows a group. Both the current character
                                            // and the clicked one are marked in
                                            // tPlayerSeleccionado.
                                            if(manager.gameDataRef.IdEscenaActual == 1)
                                            {
                                                // Requires under 5 pixels of cursor travel between
                                                // the right press and release, together with the
                                                // comparison of the stored press and release times.
                                                if (t_button1Down - t_button1Up < 0.1f && Vector2.Distance(pos_button1Down, pos_button1Up) < 5f)
                                                {
                                                    manager.gameDataRef.tPlayerSeleccionado[manager.gameDataRef.playerSeleccionado] = true;
                                                    manager.gameDataRef.tPlayerSeleccionado[1] = true;
                                                    // Only the first pairing enters PlayStateScene1_4.
                                                    // Once multi-select is on, further right clicks just
                                                    // add characters to tPlayerSeleccionado.
                                                    if(!manager.gameDataRef.seleccionMultipleHabilitada)
                                                    {
                                                        manager.SwitchState(new PlayStateScene1_4(manager));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (tagOff.GetComponent<Identidad>().getId().Equals("Player2") ||
                                        (tagOff.GetComponent<Identidad>().getId().Equals("Escondite") && tagOff.GetComponent<ControlEscondite>().getEstaPlayer2()))
                                    {
                                        // Same handling for character 2: camera 2,
                                        // PlayStateScene1_2 or PlayStateScene2_2, and slot 2 in
                                        // tPlayerSeleccionado.
                                        if (button1Down)
                                        {
											if (manager.gameDataRef.IdEscenaActual == 1)
											{
                                                Metodos.deshabilitarSeleccionMultiple(manager);

                                                manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[manager.gameDataRef.playerSeleccionado].GetComponent<DefaultCam1>().getAngle());
                                                manager.SwitchState(new PlayStateScene1_2(manager));
                                                manager.gameDataRef.playerSeleccionado = 2;
											}
											else if (manager.gameDataRef.IdEscenaActual == 2 && manager.gameDataRef.getEstadoLevel2() == 1)
											{
                                                Metodos.deshabilitarSeleccionMultiple(manager);

                                                manager.gameDataRef.controlDeCamaras.gameCameras[2].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[manager.gameDataRef.playerSeleccionado].GetComponent<DefaultCam1>().getAngle());
                                                manager.SwitchState(new PlayStateScene2_2(manager));
												manager.gameDataRef.playerSeleccionado = 2;
											}
											else
											{
												return;
											}
                                        }
                                        else if (button2Up)
                                        {
                                            if (manager.gameDataRef.IdEscenaActual == 1)
                                            {
                                                if (t_button1Down - t_button1Up < 0.1f && Vector2.Distance(pos_button1Down, pos_button1Up) < 5f)
                                                {
                                                    manager.gameDataRef.tPlayerSeleccionado[manager.gameDataRef.playerSeleccionado] = true;
                                                    manager.gameDataRef.tPlayerSeleccionado[2] = true;
                                                    if (!manager.gameDataRef.seleccionMultipleHabilitada)
                                                    {
                                                        manager.SwitchState(new PlayStateScene1_4(manager));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (tagOff.GetComponent<Identidad>().getId().Equals("Player3") ||
                                        (tagOff.GetComponent<Identidad>().getId().Equals("Escondite") && tagOff.GetComponent<ControlEscondite>().getEstaPlayer3()))
                                    {
                                        // Same handling for character 3: camera 3,
                                        // PlayStateScene1_3 or PlayStateScene2_3, and slot 3 in
                                        // tPlayerSeleccionado.
                                        if (button1Down)
                                        {
											if (manager.gameDataRef.IdEscenaActual == 1)
											{
                                                Metodos.deshabilitarSeleccionMultiple(manager);

                                                manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[manager.gameDataRef.playerSeleccionado].GetComponent<DefaultCam1>().getAngle());
                                                manager.SwitchState(new PlayStateScene1_3(manager));
                                                manager.gameDataRef.playerSeleccionado = 3;
											}
											else if (manager.gameDataRef.IdEscenaActual == 2 && manager.gameDataRef.getEstadoLevel2() == 1)
											{
                                                Metodos.deshabilitarSeleccionMultiple(manager);

                                                manager.gameDataRef.controlDeCamaras.gameCameras[3].GetComponent<DefaultCam1>().setAngle(manager.gameDataRef.controlDeCamaras.gameCameras[manager.gameDataRef.playerSeleccionado].GetComponent<DefaultCam1>().getAngle());
                                                manager.SwitchState(new PlayStateScene2_3(manager));
												manager.gameDataRef.playerSeleccionado = 3;
											}
											else
											{
												return;
											}
                                        }
                                        else if (button2Up)
                                        {
                                            if (manager.gameDataRef.IdEscenaActual == 1)
                                            {
                                                if (t_button1Down - t_button1Up < 0.1f && Vector2.Distance(pos_button1Down, pos_button1Up) < 5f)
                                                {
                                                    manager.gameDataRef.tPlayerSeleccionado[manager.gameDataRef.playerSeleccionado] = true;
                                                    manager.gameDataRef.tPlayerSeleccionado[3] = true;
                                                    if (!manager.gameDataRef.seleccionMultipleHabilitada)
                                                    {
                                                        manager.SwitchState(new PlayStateScene1_4(manager));
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Every click that matched a character target ends here, even
                                    // when no branch above acted, such as a right press. It never
                                    // reaches item use or movement.
                                    tagOff = null;
                                    return;
                                }
                            }
                        }

                        // In multi-select mode a left press sends the group to puntoDestino at the
                        // walking speeds. Other buttons do nothing, and item slots are ignored.
                        if (gameDataRef.seleccionMultipleHabilitada)
                        {
                            if (button1Down)
                            {
                                moverModoPatrulla(0);
                            }
                        }
                        else
                        {
                            // Resolves the selected character and its item slots. The fresh
                            // ten-slot array is replaced in cases 1 to 3. pTag stays null for any
                            // other selection value, and the next line then throws.
                            GameObject pTag = null;
                            tipoItem[] pSlotTag = new tipoItem[10];
                            switch (gameDataRef.playerSeleccionado)
                            {
                                case 1:
                                    pTag = gameDataRef.player1;
                                    pSlotTag = gameDataRef.tSlotsP1;
                                    break;

                                case 2:
                                    pTag = gameDataRef.player2;
                                    pSlotTag = gameDataRef.tSlotsP2;
                                    break;

                                case 3:
                                    pTag = gameDataRef.player3;
                                    pSlotTag = gameDataRef.tSlotsP3;
                                    break;
                            }

                            // A dead character ignores every click, including item cancels.
                            if (pTag.GetComponent<StatePlayer>().getDeath())
                            {
                                return;
                            }

                            if (tagOff != null)
                            {
                                // A left press on an occupied hideout makes the selected character
                                // leave it and returns. An empty hideout falls through, and it
                                // stays the target for the approach further down.
                                if (button1Down && tagOff.GetComponent<Identidad>().getId().Equals("Escondite"))
                                {
                                    if (tagOff.GetComponent<ControlEscondite>().getEstaPlayer1() || tagOff.GetComponent<ControlEscondite>().getEstaPlayer2() || tagOff.GetComponent<ControlEscondite>().getEstaPlayer3())
                                    {
                                        // esconderPersonaje is called with false on the selected
                                        // character. Then only that character's presence flag is
                                        // cleared, and only if the flag was set.
                                        pTag.GetComponent<ControlPersonaje>().esconderPersonaje(tagOff.transform, false);

                                        if (gameDataRef.playerSeleccionado == 1 && tagOff.GetComponent<ControlEscondite>().getEstaPlayer1())
                                        {
                                            tagOff.GetComponent<ControlEscondite>().setEstaPlayer1(false);
                                        }
                                        else if (gameDataRef.playerSeleccionado == 2 && tagOff.GetComponent<ControlEscondite>().getEstaPlayer2())
                                        {
                                            tagOff.GetComponent<ControlEscondite>().setEstaPlayer2(false);
                                        }
                                        else if (gameDataRef.playerSeleccionado == 3 && tagOff.GetComponent<ControlEscondite>().getEstaPlayer3())
                                        {
                                            tagOff.GetComponent<ControlEscondite>().setEstaPlayer3(false);
                                        }

                                        // The hideout's character count goes down once per such
                                        // click.
                                        tagOff.GetComponent<ControlEscondite>().decNumPersonajes();

                                        return;
                                    }
                                }
                            }

                            if (button1Down || button1Up || button2Down || button2Up)
                            {
                                // Finds the first selected slot. On a match, i is decremented so
                                // that the loop's own i++ brings it back. For example, with slot 2
                                // selected i drops to 1, returns to 2, and the loop stops because
                                // itemSeleccionado is now true. With nothing selected, i ends at
                                // pSlotTag.Length and is not a valid index.
                                bool itemSeleccionado = false;
                                int i = 0;

                                //Obtenemos el item seleccionado
                                for (i = 0; i < pSlotTag.Length && !itemSeleccionado; i++)
                                {
                                    if (pTag.GetComponent<StatePlayer>().itemSeleccionado(i))
                                    {
                                        itemSeleccionado = true;
                                        i--;
                                    }
                                }

                                // Each item block tests pSlotTag[i] for one item type, so at most
                                // one block acts on a click. cambiarEstadoItem(i) is the call made
                                // after a use, on empty stock or on a cancel; the preview code in
                                // Update stops once the slot is no longer selected.
                                if (itemSeleccionado)
                                {
                                    //Si es el item1
                                    if (pSlotTag[i] == tipoItem.Teletransported)
                                    {
                                        if (button1Down)
                                        {
                                            //Si estoy lo suficientemente cerca
                                            if (Vector3.Distance(pTag.transform.position, puntoDestino) < 10f)
                                            {
                                                pTag.GetComponent<ControlPersonaje>().teleTransportar(puntoDestino);

                                                // The item leaves selection once teleport energy
                                                // reaches 0 or below. Otherwise it stays active for
                                                // further jumps, and any other button event cancels
                                                // it.
                                                if (pTag.GetComponent<StatePlayer>().getEnergiaTeletransportacion() <= 0)
                                                {
                                                    pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item municion
                                    if (pSlotTag[i] == tipoItem.Gun1)
                                    {
                                        // With ammo, a left press starts firing at tagOff and a
                                        // left release stops. tagOff is null when the cursor is on
                                        // bare ground. Right-button events do nothing. Without
                                        // ammo, firing stops and the slot is switched on any
                                        // button event.
                                        if (pTag.GetComponent<StatePlayer>().getNumMunitionGun1() > 0)
                                        {
                                            if (button1Down || button1Up)
                                            {
                                                if (button1Down)
                                                {
                                                    pTag.GetComponent<ControlPersonaje>().disparar(true, 1, tagOff);
                                                }
                                                else
                                                {
                                                    pTag.GetComponent<ControlPersonaje>().disparar(false, 1, tagOff);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            pTag.GetComponent<ControlPersonaje>().disparar(false, 0, null);
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item municion
                                    if (pSlotTag[i] == tipoItem.Gun2)
                                    {
                                        // Same start-on-press and stop-on-release scheme for the
                                        // second gun, with type 2 and its own ammo counter.
                                        if (pTag.GetComponent<StatePlayer>().getNumMunitionGun2() > 0)
                                        {
                                            if (button1Down || button1Up)
                                            {
                                                if (button1Down)
                                                {
                                                    pTag.GetComponent<ControlPersonaje>().disparar(true, 2, tagOff);
                                                }
                                                else
                                                {
                                                    pTag.GetComponent<ControlPersonaje>().disparar(false, 2, tagOff);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            pTag.GetComponent<ControlPersonaje>().disparar(false, 0, null);
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item missil
                                    if (pSlotTag[i] == tipoItem.Missile)
                                    {
                                        if (pTag.GetComponent<StatePlayer>().getNumMunitionMissile() > 0)
                                        {
                                            if (button1Down)
                                            {
                                                // Fires at this call's raycast hit. That is
                                                // Vector3.zero when the cursor ray met nothing, for
                                                // example when pointing at the sky.
                                                pTag.GetComponent<ControlPersonaje>().dispararMissile(posMouseMundo);
                                            }
                                            else if (button2Up && t_button1Down - t_button1Up < 0.1f && Vector2.Distance(pos_button1Down, pos_button1Up) < 5f)
                                            {
                                                pTag.GetComponent<AnimationController>().setClipAnimacionAnt("Idle");
                                                pTag.GetComponent<AnimationController>().setFinalAnimacion("AimingInverso");
                                                pTag.GetComponent<AnimationController>().setClipAnimacion("AimingInverso");

                                                pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                            }
                                        }
                                        else
                                        {
                                            // Without missiles, any button event switches the
                                            // slot.
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item Invisible
                                    if (pSlotTag[i] == tipoItem.Invisible)
                                    {
                                        // Invisibility is triggered by a right click under 0.1
                                        // seconds and under 5 pixels of travel. It also requires
                                        // that the character is not moving to a point, approaching
                                        // a target or moving with a group. Other buttons leave the
                                        // item selected.
                                        if (button2Up)
                                        {
                                            if (!pTag.GetComponent<ControlPersonaje>().getAccionMoverDestino() && !pTag.GetComponent<ControlPersonaje>().getAccionAproximacion() && 
                                                !pTag.GetComponent<ControlPersonaje>().getAccionMoverEnGrupo() && Mathf.Abs(t_button1Down - t_button1Up) < 0.1f && Vector2.Distance(pos_button1Down, pos_button1Up) < 5f)
                                            {
                                                pTag.GetComponent<ControlPersonaje>().hacerInvisible(false);
                                                pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                            }
                                        }
                                    }

                                    //Si es el item Campo curativo
                                    if (pSlotTag[i] == tipoItem.CampoCurativo)
                                    {
                                        if (button1Down)
                                        {
                                            //Si estoy lo suficientemente cerca
                                            if (Vector3.Distance(pTag.transform.position, puntoDestino) < 10f)
                                            {
                                                pTag.GetComponent<ControlPersonaje>().ponerCampoCurativo(puntoDestino);
                                                pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);

                                                // Desactivamos el efecto
                                                efectoProjectorCampoCurativoObj.SetActive(false);
                                            }
                                        }
                                        else
                                        {
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item CarpetBomb
                                    if (pSlotTag[i] == tipoItem.CarpetBomb)
                                    {
                                        if (button1Down)
                                        {
                                            // Needs the target within 2 units and no detonation
                                            // already prepared. The bomb takes the rotation of the
                                            // target effect, which efectoCarpetBomb aligned to the
                                            // surface normal, so it lies flat on slopes.
                                            if (Vector3.Distance(pTag.transform.position, puntoDestino) < 2f && !pTag.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                                            {
                                                pTag.GetComponent<ControlPersonaje>().ponerCarpetBomb(puntoDestino, efectoTargetCarpetBombObj.transform.rotation);
                                                // Marks the detonation as prepared. From then on
                                                // this block refuses another placement, and Update
                                                // stops the carpet bomb preview and the facing.
                                                pTag.GetComponent<StatePlayer>().prepararDetonacionCarpetBomb(true);

                                                // Desactivamos el efecto
                                                efectoProjectorCarpetBombObj.SetActive(false);

                                                pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                            }
                                        }
                                        else
                                        {
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item Cepo
                                    if (pSlotTag[i] == tipoItem.Cepo)
                                    {
                                        if (button1Down)
                                        {
                                            // The trap is spawned only within 2 units, but the
                                            // slot is switched on any left press, even one that
                                            // was too far. A failed placement therefore uses no
                                            // trap yet still leaves the mode.
                                            if (Vector3.Distance(pTag.transform.position, puntoDestino) < 2f)
                                            {
                                                GameObject itemObj = Instantiate(trampaRatones, puntoDestino, Quaternion.identity) as GameObject;
                                                itemObj.GetComponent<Otros.Item>().setRotarTrampa(false);
                                                pTag.GetComponent<StatePlayer>().decNumeroCepo();
                                            }

                                            // The new trap's rotation flag is set to false before
                                            // the stock is decremented. Both happen only when
                                            // placement succeeds.
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                        else if (button2Down)
                                        {
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item Hipnosis
                                    if (pSlotTag[i] == tipoItem.Hipnosis)
                                    {
                                        // Hipnosis has no left-click action here, so a left press
                                        // falls through to walking. A right press cancels it.
                                        if (button2Down)
                                        {
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }
                                        
                                    //Si es el item Queso
                                    if (pSlotTag[i] == tipoItem.Cheese)
                                    {
                                        if (button1Down)
                                        {
                                            // The throw is allowed only when esTrayectoriaCorrecta
                                            // accepts the arc. The angle, speed, start and end all
                                            // come from the arc that Update last set up, of type
                                            // Queso, for this character.
                                            if (trayectoria.esTrayectoriaCorrecta())
                                            {
                                                //AnimacionQueso
                                                pTag.GetComponent<AnimationController>().setClipAnimacion("throw");
                                                pTag.GetComponent<AnimationController>().setClipAnimacionAnt("Idle");

                                                float anguloInicial = trayectoria.anguloInicial();
                                                float velocidadInicial = trayectoria.velocidadInicial();

                                                Vector3 pos_ini = trayectoria.posIni();

                                                Vector3 pos_end = trayectoria.posEnd();

                                                // Instanciamos el queso en la posición inicial
                                                GameObject itemObj = Instantiate(queso, pos_ini, Quaternion.identity) as GameObject;

                                                // Lanzamos el objeto
                                                itemObj.GetComponent<Item>().setSePuedeCogerQueso(false);
                                                // The cheese is flagged with
                                                // setSePuedeCogerQueso(false) before launch, then
                                                // handed the arc values and the Queso type.
                                                // controlObjetoLanzado moves it from pos_ini to
                                                // pos_end.
                                                itemObj.GetComponent<controlObjetoLanzado>().lanzarObjeto(anguloInicial, velocidadInicial, pos_ini, pos_end, tipoObjLanzado.Queso);

                                                // Desactivamos el item y decrementamos su numero
                                                pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                                // Stock goes down only when a throw actually
                                                // happens. A rejected arc leaves both the stock and
                                                // the selection untouched.
                                                pTag.GetComponent<StatePlayer>().decNumeroQuesos();
                                            }
                                        }
                                        else if (button2Up)
                                        {
                                            // Animacion
                                            pTag.GetComponent<AnimationController>().setClipAnimacion("Idle");

                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item Salto
                                    if (pSlotTag[i] == tipoItem.Jump)
                                    {
                                        if (button1Down)
                                        {
                                            if (trayectoria.esTrayectoriaCorrecta())
                                            {
                                                float anguloInicial = trayectoria.anguloInicial();
                                                float velocidadInicial = trayectoria.velocidadInicial();

                                                Vector3 pos_ini = trayectoria.posIni();
                                                Vector3 pos_end = trayectoria.posEnd();

                                                // The jump reuses the arc values directly. The
                                                // character is then turned along the horizontal part
                                                // of the arc, because y is zeroed at both ends.
                                                pTag.GetComponent<ControlPersonaje>().saltar(anguloInicial, velocidadInicial, pos_ini, pos_end);

                                                // Orientamos al player en la dirección en la que ha decidido saltar
                                                pTag.transform.forward = new Vector3(pos_end.x, 0f, pos_end.z) - new Vector3(pos_ini.x, 0f, pos_ini.z);
                                                pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                                // The jump allowance shrinks by the straight 3D
                                                // distance between start and end. For example, a
                                                // jump from (0, 1, 0) to (3, 1, 4) costs 5.
                                                pTag.GetComponent<StatePlayer>().decDistanciaSalto(Vector3.Distance(pos_ini, pos_end));
                                            }
                                        }
                                        else if (button2Up)
                                        {
                                            // Animacion
                                            pTag.GetComponent<AnimationController>().setClipAnimacion("Idle");

                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item hamelin
                                    if (pSlotTag[i] == tipoItem.Hamelin)
                                    {
                                        // Hamelin uses the same trigger as invisibility: a quick
                                        // right click under 0.1 seconds and 5 pixels, while the
                                        // character is not moving, approaching or in a group.
                                        if (button2Up && !pTag.GetComponent<ControlPersonaje>().getAccionMoverDestino() && !pTag.GetComponent<ControlPersonaje>().getAccionAproximacion() &&
                                                !pTag.GetComponent<ControlPersonaje>().getAccionMoverEnGrupo() && Mathf.Abs(t_button1Down - t_button1Up) < 0.1f && Vector2.Distance(pos_button1Down, pos_button1Up) < 5f)
                                        {
                                            pTag.GetComponent<ControlPersonaje>().efectoHamelin(false);
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item bomaGas
                                    if (pSlotTag[i] == tipoItem.BombGas)
                                    {
                                        if (button1Down)
                                        {
                                            // The gas bomb throw mirrors the cheese throw, using
                                            // the arc of type BombaGas and its own stock counter.
                                            // No pickup flag is set on the spawned object.
                                            if (trayectoria.esTrayectoriaCorrecta())
                                            {
                                                //AnimacionBombGas
                                                pTag.GetComponent<AnimationController>().setClipAnimacion("throw");
                                                pTag.GetComponent<AnimationController>().setClipAnimacionAnt("Idle");

                                                float anguloInicial = trayectoria.anguloInicial();
                                                float velocidadInicial = trayectoria.velocidadInicial();

                                                Vector3 pos_ini = trayectoria.posIni();
                                                Vector3 pos_end = trayectoria.posEnd();

                                                // Instanciamos el objeto en la posición inicial
                                                GameObject itemObj = Instantiate(bombaGas, pos_ini, Quaternion.identity) as GameObject;

                                                // Lanzamos el objeto
                                                itemObj.GetComponent<controlObjetoLanzado>().lanzarObjeto(anguloInicial, velocidadInicial, pos_ini, pos_end, tipoObjLanzado.BombaGas);

                                                // Desactivamos el item y decrementamos su numero
                                                pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                                pTag.GetComponent<StatePlayer>().decNumeroBombGas();
                                            }
                                        }
                                        else if (button2Up)
                                        {
                                            // Animacion
                                            pTag.GetComponent<AnimationController>().setClipAnimacion("Idle");

                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                        }
                                    }

                                    //Si es el item Fly
                                    if (pSlotTag[i] == tipoItem.Fly)
                                    {
                                        if (button1Down)
                                        {
                                            // Intersects the cursor ray with a horizontal plane
                                            // through the character, giving a flight target at the
                                            // character's current height.
                                            Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                                            float hitdist = 0.0f;

                                            if (playerPlane.Raycast(ray, out hitdist))
                                            {
                                                // Probes from the target point toward (x + 0.01, 0,
                                                // z). The direction is (0.01, -y, 0), so for a point
                                                // at height 3 it is (0.01, -3, 0), almost straight
                                                // down. A floor or water hit allows the flight.
                                                Vector3 orientacion1 = ray.GetPoint(hitdist);
                                                Vector3 orientacion2 = new Vector3(orientacion1.x + 0.01f, 0f, orientacion1.z);
                                                Vector3 orientacion = orientacion2 - orientacion1;
                                                RaycastHit hitFloorCheck;

                                                //Si he colocado el objetivo sobre el suelo, puedo volar
                                                if (Physics.Raycast(orientacion1, orientacion, out hitFloorCheck, Mathf.Infinity, maskFloor | maskWater))
                                                {
                                                    // Mode 2 with offset 0 and the cursor point on the
                                                    // plane as target. The same call is made from the
                                                    // fallback probe below.
                                                    pTag.GetComponent<ControlPersonaje>().flotarEnElAire(2, 0f, ray.GetPoint(hitdist));
                                                }
                                                else //Si el objetivo me lo he colocado sobre mi cabeza directamente, tambien me permito volar
                                                {
                                                    // Fallback probe: the same downward test is run from
                                                    // the character's own position. A target that misses
                                                    // the floor can still be flown to when the character
                                                    // itself is above floor or water.
                                                    orientacion1 = pTag.transform.position;
                                                    orientacion2 = new Vector3(orientacion1.x + 0.01f, 0f, orientacion1.z);
                                                    orientacion = orientacion2 - orientacion1;

                                                    if (Physics.Raycast(orientacion1, orientacion, out hitFloorCheck, Mathf.Infinity, maskFloor | maskWater))
                                                    {
                                                        pTag.GetComponent<ControlPersonaje>().flotarEnElAire(2, 0f, ray.GetPoint(hitdist));
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    //Si es el item Piedra
                                    if (pSlotTag[i] == tipoItem.Piedra)
                                    {
                                        if (button1Down)
                                        {
                                            // The stone throw uses the arc that Update set up from
                                            // one unit above the collider centre. piedraObj must
                                            // already come from the Piedra branch of Update, or
                                            // the next lines throw.
                                            if (trayectoria.esTrayectoriaCorrecta())
                                            {
                                                //AnimacionPiedra
                                                pTag.GetComponent<AnimationController>().setClipAnimacion("TirarPiedra2");
                                                pTag.GetComponent<StatePlayer>().setPiedraEncimaPlayer(false);

                                                float anguloInicial = trayectoria.anguloInicial();
                                                float velocidadInicial = trayectoria.velocidadInicial();

                                                Vector3 pos_ini = trayectoria.posIni();
                                                Vector3 pos_end = trayectoria.posEnd();

                                                // The stone stops being a NavMeshObstacle before it
                                                // flies. Update had already disabled it while the
                                                // stone was held.
                                                piedraObj.GetComponent<NavMeshObstacle>().enabled = false;

                                                // Lanzamos el objeto
                                                piedraObj.GetComponent<controlObjetoLanzado>().lanzarObjeto(anguloInicial, velocidadInicial, pos_ini, pos_end, tipoObjLanzado.Piedra);

                                                // Desactivamos el item y decrementamos su numero
                                                pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);

                                                // Para que la siguiente vez que vuelva a aguantar la piedra, esta lógica siga el flujo correcto
                                                piedraEncimaPlayer = false;
                                            }
                                        }
                                        else if (button2Down)
                                        {
                                            // Animacion
                                            pTag.GetComponent<AnimationController>().setClipAnimacion("Idle");

                                            // Cancelling puts the stone back at the position and
                                            // rotation StatePlayer stored, and resets it to its
                                            // ground state. Then the slot is switched and both
                                            // stone flags are cleared.
                                            piedraObj.transform.position = pTag.GetComponent<StatePlayer>().posicionPiedra;
                                            piedraObj.transform.rotation = pTag.GetComponent<StatePlayer>().rotacionPiedra;
                                            piedraObj.GetComponent<EstadoPiedra>().inicializarPiedraEnSuelo();
                                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                                            pTag.GetComponent<StatePlayer>().setPiedraEncimaPlayer(false);

                                            // Para que la siguiente vez que vuelva a aguantar la piedra, esta lógica siga el flujo correcto
                                            piedraEncimaPlayer = false;
                                        }
                                    }
                                }

                                // When getAcoplado is false, the left press steers the head.
                                // Without a hologram, the head flies toward the cursor point at
                                // head height; with one, the hologram moves. A selected item does
                                // not block this branch.
                                if (!pTag.GetComponent<StatePlayer>().getAcoplado())
                                {
                                    //Mover al personaje
                                    if (button1Down)
                                    {
                                        // The hologram check decides which object a left press
                                        // moves: the flying head, or the hologram. The hologram
                                        // case reuses puntoDestino and rotacionDestino.
                                        if (!pTag.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().estaHologramaInstanciado())
                                        {
                                            // Plane at the head's height. The probes below repeat
                                            // the Fly item's floor test, first from the target
                                            // point and then from the head position.
                                            Plane playerPlane = new Plane(Vector3.up, pTag.GetComponent<ControlPersonaje>().getHead().transform.position + new Vector3(0f, 0f, 0f));
                                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                                            float hitdist = 0.0f;

                                            if (playerPlane.Raycast(ray, out hitdist))
                                            {
                                                Vector3 orientacion1 = ray.GetPoint(hitdist);
                                                Vector3 orientacion2 = new Vector3(orientacion1.x + 0.01f, 0f, orientacion1.z);
                                                Vector3 orientacion = orientacion2 - orientacion1;
                                                RaycastHit hitFloorCheck;

                                                //Si he colocado el objetivo sobre el suelo, puedo volar
                                                if (Physics.Raycast(orientacion1, orientacion, out hitFloorCheck, Mathf.Infinity, maskFloor | maskWater))
                                                {
                                                    // Mode 2 with offset 0 and the plane point as
                                                    // target, the same call shape Update uses with mode
                                                    // 1 for wheel steps.
                                                    pTag.GetComponent<ControlPersonaje>().controlHeadFlying(2, 0f, ray.GetPoint(hitdist));
                                                }
                                                else //Si el objetivo me lo he colocado sobre mi cabeza directamente, tambien me permito volar
                                                {
                                                    orientacion1 = pTag.GetComponent<ControlPersonaje>().getHead().transform.position;
                                                    orientacion2 = new Vector3(orientacion1.x + 0.01f, 0f, orientacion1.z);
                                                    orientacion = orientacion2 - orientacion1;

                                                    if (Physics.Raycast(orientacion1, orientacion, out hitFloorCheck, Mathf.Infinity, maskFloor | maskWater))
                                                    {
                                                        pTag.GetComponent<ControlPersonaje>().controlHeadFlying(2, 0f, ray.GetPoint(hitdist));
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A single click moves the hologram with 3; the
                                            // double-click branch uses 7.
                                            pTag.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().getHolograma().GetComponent<HologramaController>().moverDestino(puntoDestino, rotacionDestino, 3f);
                                        }
                                    }
                                }
                                else if (!itemSeleccionado || (itemSeleccionado && (pSlotTag[i] == tipoItem.Invisible || pSlotTag[i] == tipoItem.Hipnosis || pSlotTag[i] == tipoItem.Hamelin || pSlotTag[i] == tipoItem.FastRun)))
                                {
                                    //Si el personaje da click se va a la posición indicada
                                    if (button1Down)
                                    {
                                        // Reached when the character is acoplado and has no item
                                        // selected, or one of Invisible, Hipnosis, Hamelin or
                                        // FastRun, which all allow walking. The per-character
                                        // values 2.8, 2.1 and 1.9 are the same numbers
                                        // moverModoPatrulla uses as group speeds for tipoVelocidad
                                        // 0.
                                        float hReachable = 0f;

                                        //Diferenciamos las alturas de los personajes para cada caso
                                        if (pTag.GetComponent<Identidad>().getId().Equals("Player1"))
                                        {
                                            hReachable = 2.8f; //hitbox
                                        }
                                        else if (pTag.GetComponent<Identidad>().getId().Equals("Player2"))
                                        {
                                            hReachable = 2.1f; //hitbox
                                        }
                                        else
                                        {
                                            hReachable = 1.9f;
                                        }

                                        // Bare ground sends the character to puntoDestino with its
                                        // floor rotation. A labelled click target makes the
                                        // character approach that object instead. FastRun replaces
                                        // the per-character value with 25 in both cases.
                                        if (tagOff == null)
                                        {
                                            if (itemSeleccionado && pSlotTag[i] == tipoItem.FastRun)
                                            {
                                                pTag.GetComponent<ControlPersonaje>().moverDestino(puntoDestino, rotacionDestino, 25f, true);
                                            }
                                            else
                                            {
                                                pTag.GetComponent<ControlPersonaje>().moverDestino(puntoDestino, rotacionDestino, hReachable, true);
                                            }
                                        }
                                        else
                                        {
                                            if (itemSeleccionado && pSlotTag[i] == tipoItem.FastRun)
                                            {
                                                pTag.GetComponent<ControlPersonaje>().aproximacion(tagOff, 25f);
                                            }
                                            else
                                            {
                                                pTag.GetComponent<ControlPersonaje>().aproximacion(tagOff, hReachable);
                                            }
                                        }
                                    }
                                    else if (button2Up)
                                    {
                                        // A right click that passes the timing and 5-pixel checks
                                        // clears the NavMeshAgent path, if the agent is enabled,
                                        // and plays Idle. A right press or drag leaves the
                                        // movement running.
                                        if (t_button1Down - t_button1Up < 0.1f && Vector2.Distance(pos_button1Down, pos_button1Up) < 5f)
                                        {
                                            if (pTag.GetComponent<ControlPersonaje>().agenteNavegacion.enabled)
                                            {
                                                pTag.GetComponent<ControlPersonaje>().agenteNavegacion.ResetPath();
                                            }

                                            pTag.GetComponent<AnimationController>().setClipAnimacion("Idle");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (Event.current.type == EventType.MouseDown && Event.current.clickCount == 2)
                    {
                        // Double left press. In multi-select the group moves at the faster speeds.
                        // Otherwise the selected character, or its hologram, is sent to the target
                        // with larger values.
                        if (gameDataRef.seleccionMultipleHabilitada)
                        {
                            if (button1Down)
                            {
                                moverModoPatrulla(1);
                            }
                        }
                        else
                        {
                            GameObject pTag = null;
                            // Same character and slot lookup as the single-click path, with the
                            // same null pTag failure for a selection outside 1 to 3.
                            tipoItem[] pSlotTag = new tipoItem[10];
                            switch (gameDataRef.playerSeleccionado)
                            {
                                case 1:
                                    pTag = gameDataRef.player1;
                                    pSlotTag = gameDataRef.tSlotsP1;
                                    break;

                                case 2:
                                    pTag = gameDataRef.player2;
                                    pSlotTag = gameDataRef.tSlotsP2;
                                    break;

                                case 3:
                                    pTag = gameDataRef.player3;
                                    pSlotTag = gameDataRef.tSlotsP3;
                                    break;
                            }

                            if (pTag.GetComponent<StatePlayer>().getDeath())
                            {
                                return;
                            }

                            // A detached head without a hologram ignores double clicks completely;
                            // only the single click can fly the head.
                            if (!pTag.GetComponent<StatePlayer>().getAcoplado() && !pTag.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().estaHologramaInstanciado())
                            {
                                return;
                            }

                            // Same first-selected-slot search as above. i is a valid index only
                            // when itemSeleccionado is true, which the condition below checks
                            // before indexing.
                            bool itemSeleccionado = false;
                            int i = 0;

                            //Obtenemos el item seleccionado
                            for (i = 0; i < pSlotTag.Length && !itemSeleccionado; i++)
                            {
                                if (pTag.GetComponent<StatePlayer>().itemSeleccionado(i))
                                {
                                    itemSeleccionado = true;
                                    i--;
                                }
                            }

                            if (button1Down)
                            {
                                // A detached head with a hologram moves the hologram with 7.
                                // Otherwise the character moves, unless the selected item is Jump,
                                // Cheese, BombGas, Gun1, Gun2 or Missile, whose left clicks mean a
                                // throw or a shot.
                                if (!pTag.GetComponent<StatePlayer>().getAcoplado() && pTag.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().estaHologramaInstanciado())
                                {
                                    pTag.GetComponent<ControlPersonaje>().getHead().GetComponent<Holograma>().getHolograma().GetComponent<HologramaController>().moverDestino(puntoDestino, rotacionDestino, 7f);
                                }
                                else if (!itemSeleccionado || (itemSeleccionado && pSlotTag[i] != tipoItem.Jump && pSlotTag[i] != tipoItem.Cheese && pSlotTag[i] != tipoItem.BombGas && 
                                    pSlotTag[i] != tipoItem.Gun1 && pSlotTag[i] != tipoItem.Gun2 && pSlotTag[i] != tipoItem.Missile))
                                {
                                    //Mover al personaje
                                    float hReachable = 0f;

                                    //Diferenciamos las alturas de los personajes para cada caso
                                    if (pTag.GetComponent<Identidad>().getId().Equals("Player1"))
                                    {
                                        // The double-click values 7, 5.8 and 5 match
                                        // moverModoPatrulla's speeds for tipoVelocidad 1, just as
                                        // the single-click values match tipoVelocidad 0.
                                        hReachable = 7f; //hitbox
                                    }
                                    else if (pTag.GetComponent<Identidad>().getId().Equals("Player2"))
                                    {
                                        hReachable = 5.8f; //hitbox
                                    }
                                    else
                                    {
                                        hReachable = 5f;
                                    }

                                    // As with a single click, a null target means walk to
                                    // puntoDestino and a labelled object means approach it.
                                    // FastRun overrides the value with 25.
                                    if (tagOff == null)
                                    {
                                        if (itemSeleccionado && pSlotTag[i] == tipoItem.FastRun)
                                        {
                                            pTag.GetComponent<ControlPersonaje>().moverDestino(puntoDestino, rotacionDestino, 25f, true);
                                        }
                                        else
                                        {
                                            pTag.GetComponent<ControlPersonaje>().moverDestino(puntoDestino, rotacionDestino, hReachable, true);
                                        }
                                    }
                                    else
                                    {
                                        if (itemSeleccionado && pSlotTag[i] == tipoItem.FastRun)
                                        {
                                            pTag.GetComponent<ControlPersonaje>().aproximacion(tagOff, 25f);
                                        }
                                        else
                                        {
                                            pTag.GetComponent<ControlPersonaje>().aproximacion(tagOff, hReachable);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Per-frame side of the control. It keeps character 2's layer in step with its
        /// invisibility in scene 2, drags the Player0 anchor when no character is selected, and
        /// otherwise draws the aiming preview for the selected item and reads the scroll wheel.
        /// Several item branches return early when the NavMeshAgent is disabled.
        /// </summary>
        private void Update()
        {
            //Ponemos a los personajes en la capa adscuada segun sea necesario, en la segunda escena que es donde lo he deseado.
            if (manager.gameDataRef.IdEscenaActual == 2)
            {
                // Character 2 goes on Ignore Raycast only while it is selected and invisible, and
                // back to Default otherwise. On that layer the default-mask raycast in OnGUI skips
                // it, and establecerImagenCursor's line of fire passes through it. The layer is
                // written only when it differs.
                if(gameDataRef.playerSeleccionado == 2 && gameDataRef.player2.GetComponent<StatePlayer>().getInvisible())
                {
                    if(gameDataRef.player2.layer != LayerMask.NameToLayer("Ignore Raycast"))
                    {
                        gameDataRef.player2.layer = LayerMask.NameToLayer("Ignore Raycast");
                    }
                }
                else if(gameDataRef.player2.layer != LayerMask.NameToLayer("Default"))
                {
                    gameDataRef.player2.layer = LayerMask.NameToLayer("Default");
                }
            }

            // Selection 0 means camera mode. Holding the left button drags the anchor across the
            // ground.
            if (gameDataRef.playerSeleccionado == 0)
            {
                if (Input.GetMouseButton(0) == true)
                {
                    // f is the camera's forward rotated back by the camera's pitch about its own
                    // right axis, which makes it level when there is no roll. With a camera
                    // pitched 60 degrees down, f is horizontal, so vertical mouse motion slides
                    // the anchor over the ground instead of into it.
                    Vector3 f = Quaternion.AngleAxis(-1.0f * Camera.main.transform.rotation.eulerAngles.x, Camera.main.transform.right) * Camera.main.transform.forward;

                    // The drag is inverted and scaled: each unit of mouse axis moves the anchor 2
                    // units the other way, so the map follows the cursor.
                    player0.transform.position += Camera.main.transform.right * -2.0f * Input.GetAxis("Mouse X");
                    player0.transform.position += f * -2.0f * Input.GetAxis("Mouse Y");

                    // A move that reaches |x| >= 133.333333 or |z| >= 102.666666 is undone by
                    // subtracting the same offsets. GetAxis returns the same value within a frame,
                    // so the anchor ends where it was before this frame's drag.
                    if((player0.transform.position.x >= 133.333333f) || (player0.transform.position.x <= -133.333333f) || (player0.transform.position.z >= 102.666666f) || (player0.transform.position.z <= -102.666666f))
                    {
                        player0.transform.position -= Camera.main.transform.right * -2.0f * Input.GetAxis("Mouse X");
                        player0.transform.position -= f * -2.0f * Input.GetAxis("Mouse Y");
                    }
                }
            }
            else
            {
                if (gameDataRef.seleccionMultipleHabilitada)
                {
                    // Multi-select mode has no item previews, so the last previews shown before
                    // grouping stay as they were.
                    return;
                }

                //Obtenemos el pTag y el slot;
                GameObject pTag = null;
                // Same character and slot lookup as in OnGUI. It runs every frame, so the
                // selection must be 1 to 3 whenever it is not 0.
                tipoItem[] pSlotTag = new tipoItem[10];
                switch (gameDataRef.playerSeleccionado)
                {
                    case 1:
                        pTag = gameDataRef.player1;
                        pSlotTag = gameDataRef.tSlotsP1;
                        break;

                    case 2:
                        pTag = gameDataRef.player2;
                        pSlotTag = gameDataRef.tSlotsP2;
                        break;

                    case 3:
                        pTag = gameDataRef.player3;
                        pSlotTag = gameDataRef.tSlotsP3;
                        break;
                }

                bool itemSeleccionado = false;
                int i = 0;

                // Same first-selected-slot search as in OnGUI. After the loop, i is valid only
                // when itemSeleccionado is true.
                for (i = 0; i < pSlotTag.Length && !itemSeleccionado; i++)
                {
                    if (pTag.GetComponent<StatePlayer>().itemSeleccionado(i))
                    {
                        itemSeleccionado = true;
                        i--;
                    }
                }

                // With no item selected, every preview and the arc are hidden each frame. This is
                // what clears them after an item is used or cancelled.
                if (itemSeleccionado == false)
                {
                    //Desactivar los efectos de los items
                    efectoDeParticulaTeletransporte(puntoDestino, false);
                    efectoCampoCurativo(puntoDestino, false);
                    efectoCarpetBomb(puntoDestino, false);
                    efectoTrampaRatones(puntoDestino, false);
                    trayectoria.ocultarTrayectoria();

                    if(!pTag.GetComponent<StatePlayer>().getAcoplado())
                    {
                        // Only a detached head reacts to the wheel here. Each frame with positive
                        // wheel input raises it by 0.5 through mode 1, and negative input lowers
                        // it.
                        float wheelScroll = Input.GetAxis("Mouse ScrollWheel");

                        if (wheelScroll > 0)
                        {
                            pTag.GetComponent<ControlPersonaje>().controlHeadFlying(1, 0.5f, Vector3.zero);
                        }
                        else if (wheelScroll < 0)
                        {
                            pTag.GetComponent<ControlPersonaje>().controlHeadFlying(1, -0.5f, Vector3.zero);
                        }
                    }
                }
                else if (itemSeleccionado)
                {
                    //Desactivar todos los efectos que nos sería que no se muestren
                    if (pSlotTag[i] != tipoItem.Teletransported)
                    {
                        // Every preview that does not belong to the selected item is hidden first.
                        // Switching between items therefore never leaves two markers visible.
                        efectoDeParticulaTeletransporte(puntoDestino, false);
                    }

                    if (pSlotTag[i] != tipoItem.CampoCurativo)
                    {
                        efectoCampoCurativo(puntoDestino, false);
                    }

                    if (pSlotTag[i] != tipoItem.CarpetBomb)
                    {
                        efectoCarpetBomb(puntoDestino, false);
                    }

                    if (pSlotTag[i] != tipoItem.Cepo)
                    {
                        efectoTrampaRatones(puntoDestino, false);
                    }

                    if(pSlotTag[i] != tipoItem.Cheese)
                    {
                        trayectoria.ocultarTrayectoria();
                    }

                    if (pSlotTag[i] != tipoItem.Jump)
                    {
                        trayectoria.ocultarTrayectoria();
                    }

					if (pSlotTag[i] == tipoItem.Teletransported)
					{
						// Obtenemos el point target
						obtenerTargetPosition();

						//Si estoy lo suficientemente cerca
						if (Vector3.Distance(pTag.transform.position, puntoDestino) < 10f)
						{
							// Shown only for a point within 10 units, the same radius OnGUI needs
							// to teleport. Otherwise the particles are hidden.
							efectoDeParticulaTeletransporte(puntoDestino, true);
						}
						else
						{
							efectoDeParticulaTeletransporte(puntoDestino, false);
						}
					}
					else if (pSlotTag[i] == tipoItem.CampoCurativo)
					{
						// Obtenemos el point target
						obtenerTargetPosition();

						// Same 10-unit rule for the healing field. efectoCampoCurativo lifts the
						// projector 4 units above the point.
						if (Vector3.Distance(pTag.transform.position, puntoDestino) < 10f)
						{
							efectoCampoCurativo(puntoDestino, true);
						}
						else
						{
							efectoCampoCurativo(puntoDestino, false);
						}
					}
                    else if (pSlotTag[i] == tipoItem.CarpetBomb)
                    {
                        // Only while no detonation is prepared. After OnGUI has placed the bomb,
                        // this branch does nothing, and the marker stays hidden because the slot
                        // has been switched.
                        if (!pTag.GetComponent<StatePlayer>().getDetonacionCarpetBombPreparada())
                        {
                            // Aiming stops the agent and clears its path, so the character holds
                            // still. With the agent disabled, the rest of Update is skipped for
                            // this frame.
                            if (!pTag.GetComponent<NavMeshAgent>().enabled)
                            {
                                return;
                            }

                            pTag.GetComponent<NavMeshAgent>().Stop();
                            pTag.GetComponent<NavMeshAgent>().ResetPath();

                            // Obtenemos el point target
                            obtenerTargetPosition();

                            // The target is shown only within 2 units and at under 0.75 height
                            // difference. A character at y 1.0 can aim at 1.6 but not at 1.8. Only
                            // a valid target also turns the character toward the cursor.
                            if (Vector3.Distance(pTag.transform.position, puntoDestino) < 2f)
                            {
                                // Difencia de niveles pequeña -> orientamos el personaje para poder lanzar
                                if (Mathf.Abs(puntoDestino.y - pTag.transform.position.y) < 0.75f)
                                {
                                    // Horizontal plane through the character. The cursor point on
                                    // it has the character's own height, so the forward vector
                                    // computed from it stays level.
                                    Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                                    float hitdist = 0.0f;

                                    if (playerPlane.Raycast(ray, out hitdist))
                                    {
                                        pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                                    }

                                    efectoCarpetBomb(puntoDestino, true);
                                }
                                else
                                {
                                    efectoCarpetBomb(puntoDestino, false);
                                }
                            }
                            else // Difencia de niveles notoria -> no orientamos porque no podemos lanzar
                            {
                                efectoCarpetBomb(puntoDestino, false);
                            }
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.Cepo)
                    {
                        //Obtenemos el point target
                        obtenerTargetPosition();

                        //Si estoy lo suficientemente cerca y la distancia de niveles es corta, oriento con el raton
                        if (Vector3.Distance(pTag.transform.position, puntoDestino) < 2f)
                        {
                            // The trap preview uses the same 2-unit and 0.75 height window as the
                            // carpet bomb, but it does not stop the agent. The character can keep
                            // walking while aiming.
                            if (Mathf.Abs(puntoDestino.y - pTag.transform.position.y) < 0.75f)
                            {
                                Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                                float hitdist = 0.0f;

                                if (playerPlane.Raycast(ray, out hitdist))
                                {
                                    pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                                }

                                efectoTrampaRatones(puntoDestino, true);
                            }
                            else
                            {
                                efectoTrampaRatones(puntoDestino, false);
                            }
                        }
                        else
                        {
                            efectoTrampaRatones(puntoDestino, false);
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.Hipnosis)
                    {
                        // Hipnosis keeps the character idle and turned toward the cursor. It needs
                        // no target point or marker.
                        if (!pTag.GetComponent<AnimationController>().animacionEjecutandose("Idle"))
						{
							// Animamos
							pTag.GetComponent<AnimationController>().setClipAnimacion("Idle");
                        }

                        // Orientamos el personaje para que mire hacia la dirección en la que vamos a disparar
                        Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        float hitdist = 0.0f;

                        if (playerPlane.Raycast(ray, out hitdist))
                        {
                            pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.Gun1)
                    {
                        // Running out of ammo stops the fire and switches the slot even without a
                        // click. A held trigger ends when the last round goes.
                        if (pTag.GetComponent<StatePlayer>().getNumMunitionGun1() <= 0) //Si no hay municion, automaticamente dejo de disparar y paso al siguiente estado
                        {
                            pTag.GetComponent<ControlPersonaje>().disparar(false, 0, null);
                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                        }
                        else
                        {
                            // A disabled agent skips the rest of Update for this frame, before any
                            // animation or facing change.
                            if (!pTag.GetComponent<NavMeshAgent>().enabled)
                            {
                                return;
                            }

                            // The Idle clip is set only when it is not already playing, so the
                            // clip is not restarted every frame.
                            if (!pTag.GetComponent<AnimationController>().animacionEjecutandose("Idle"))
							{
                                // Animamos
                                pTag.GetComponent<AnimationController>().setClipAnimacion("Idle");
                            }

                            //Obtenemos el point target
                            obtenerTargetPosition();

                            Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            float hitdist = 0.0f;

                            if (playerPlane.Raycast(ray, out hitdist))
                            {
                                pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                            }
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.Gun2)
                    {
                        if (pTag.GetComponent<StatePlayer>().getNumMunitionGun2() <= 0) //Si no hay municion, automaticamente dejo de disparar y paso al siguiente estado
                        {
                            pTag.GetComponent<ControlPersonaje>().disparar(false, 0, null);
                            pTag.GetComponent<StatePlayer>().cambiarEstadoItem(i);
                        }
                        else
                        {
                            if (!pTag.GetComponent<NavMeshAgent>().enabled)
                            {
                                return;
                            }

                            if (!pTag.GetComponent<AnimationController>().animacionEjecutandose("Idle"))
							{
								// Animamos
								pTag.GetComponent<AnimationController>().setClipAnimacion("Idle");
                            }

                            //Obtenemos el point target
                            obtenerTargetPosition();

                            Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                            float hitdist = 0.0f;

                            if (playerPlane.Raycast(ray, out hitdist))
                            {
                                pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                            }
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.Cheese)
                    {
                        if (!pTag.GetComponent<NavMeshAgent>().enabled)
                        {
                            return;
                        }

                        // The aim clip idle2aim is requested only when it is not already running,
                        // then the character turns toward the cursor on its own plane.
                        if (!pTag.GetComponent<AnimationController>().animacionEjecutandose("idle2aim"))
                        {
							// Animamos
							pTag.GetComponent<AnimationController>().setClipAnimacion("idle2aim");
                        }

                        Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        float hitdist = 0.0f;

                        if (playerPlane.Raycast(ray, out hitdist))
                        {
                            pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                        }

                        //Obtenemos el point target y mostramos la trayectoria a seguir
                        obtenerTargetPosition();

                        NavMeshHit hit;

                        // Snaps the target to the nearest navmesh point at any distance, so the
                        // arc ends on the navmesh whenever one exists. If sampling fails,
                        // puntoDestino keeps the floor hit.
                        if (NavMesh.SamplePosition(puntoDestino, out hit, Mathf.Infinity, NavMesh.AllAreas))
                        {
                            puntoDestino = hit.position;
                        }

                        trayectoria.setTipoTiroParabolico(tipoTiroParabolico.Queso);
                        trayectoria.setPlayer(pTag);
                        // The arc starts at the centre of the character's collider. The last
                        // argument asks for the arc to be shown, and OnGUI later reads the same
                        // arc to throw.
                        trayectoria.setMostrarTrayectoria(pTag.GetComponent<Collider>().bounds.center, puntoDestino, true);

                        float wheelScroll = Input.GetAxis("Mouse ScrollWheel");

                        if (wheelScroll > 0)
                        {
                            // Each frame with wheel input changes the angle by 1 degree, within
                            // StatePlayer's cheese limits. With a maximum of 45, an angle of 44
                            // goes to 45, and the next step to 46 is refused, leaving 45.
                            float anguloTiroAux = trayectoria.getAnguloTiro() + 1f;

                            if (anguloTiroAux <= pTag.GetComponent<StatePlayer>().getAnguloMaximoLanzarQueso())
                            {
                                trayectoria.setAnguloTiro(anguloTiroAux);
                            }
                        }
                        else if (wheelScroll < 0)
                        {
                            float anguloTiroAux = trayectoria.getAnguloTiro() - 1f;

                            if (anguloTiroAux >= pTag.GetComponent<StatePlayer>().getAnguloMinimoLanzarQueso())
                            {
                                trayectoria.setAnguloTiro(anguloTiroAux);
                            }
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.Jump)
                    {
                        if (!pTag.GetComponent<NavMeshAgent>().enabled)
                        {
                            return;
                        }

                        // Jump aiming stops the agent and clears its path, unlike the cheese and
                        // gas bomb aims. The character cannot walk while choosing a jump.
                        pTag.GetComponent<NavMeshAgent>().Stop();
                        pTag.GetComponent<NavMeshAgent>().ResetPath();

                        if (!pTag.GetComponent<AnimationController>().animacionEjecutandose("Jump 2"))
                        {
                            // Animamos
                            pTag.GetComponent<AnimationController>().setClipAnimacion("Jump 2");
                        }

                        // Obtenemos el point target
                        obtenerTargetPosition();
                        NavMeshHit hit;

                        // The landing point is snapped to the navmesh at any distance, as for the
                        // throws, so a jump ends on walkable ground whenever one exists.
                        if (NavMesh.SamplePosition(puntoDestino, out hit, Mathf.Infinity, NavMesh.AllAreas))
                        {
                            puntoDestino = hit.position;
                        }

                        // Orientamos al personaje
                        Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        float hitdist = 0.0f;

                        if (playerPlane.Raycast(ray, out hitdist))
                        {
                            pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                        }

                        trayectoria.setTipoTiroParabolico(tipoTiroParabolico.Salto);
                        trayectoria.setPlayer(pTag);
                        trayectoria.setMostrarTrayectoria(pTag.GetComponent<Collider>().bounds.center, puntoDestino, true);

                        // Turns the character toward the target horizontally, measured from the
                        // collider centre. The turn is skipped when the target is straight above
                        // or below, because the direction would then be zero.
                        Vector3 direccion = new Vector3(puntoDestino.x, 0f, puntoDestino.z) - new Vector3(pTag.GetComponent<Collider>().bounds.center.x, 0f, pTag.GetComponent<Collider>().bounds.center.z);

                        if(direccion != Vector3.zero)
                        {
                            pTag.transform.forward = direccion;
                        }

                        float wheelScroll = Input.GetAxis("Mouse ScrollWheel");

                        if (wheelScroll > 0)
                        {
                            float anguloTiroAux = trayectoria.getAnguloTiro() + 1f;
                            
                            // Jump angles are limited by StatePlayer's jump minimum and maximum,
                            // in the same 1-degree steps as the throws.
                            if (anguloTiroAux <= pTag.GetComponent<StatePlayer>().getAnguloMaximoSalto())
                            {
                                trayectoria.setAnguloTiro(anguloTiroAux);
                            }
                        }
                        else if (wheelScroll < 0)
                        {
                            float anguloTiroAux = trayectoria.getAnguloTiro() - 1f;

                            if (anguloTiroAux >= pTag.GetComponent<StatePlayer>().getAnguloMinimoSalto())
                            {
                                trayectoria.setAnguloTiro(anguloTiroAux);
                            }
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.BombGas)
                    {
                        if (!pTag.GetComponent<NavMeshAgent>().enabled)
                        {
                            return;
                        }

                        if (!pTag.GetComponent<AnimationController>().animacionEjecutandose("idle2aim"))
                        {
							// Animamos
							pTag.GetComponent<AnimationController>().setClipAnimacion("idle2aim");
                        }

						Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
						Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
						var hitdist = 0.0f;

                        if (playerPlane.Raycast(ray, out hitdist))
                        {
                            pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                        }

						//Obtenemos el point target y mostramos la trayectoria a seguir
						obtenerTargetPosition();
                        NavMeshHit hit;

                        // Gas bomb aiming works like cheese aiming: face the cursor, snap the
                        // target to the navmesh, show a BombaGas arc from the collider centre, and
                        // adjust the angle within StatePlayer's bomb limits.
                        if (NavMesh.SamplePosition(puntoDestino, out hit, Mathf.Infinity, NavMesh.AllAreas))
                        {
                            puntoDestino = hit.position;
                        }

                        trayectoria.setTipoTiroParabolico(tipoTiroParabolico.BombaGas);
                        trayectoria.setPlayer(pTag);
                        trayectoria.setMostrarTrayectoria(pTag.GetComponent<Collider>().bounds.center, puntoDestino, true);

                        float wheelScroll = Input.GetAxis("Mouse ScrollWheel");

                        if (wheelScroll > 0)
                        {
                            float anguloTiroAux = trayectoria.getAnguloTiro() + 1f;

                            if (anguloTiroAux <= pTag.GetComponent<StatePlayer>().getAnguloMaximoLanzarBomba())
                            {
                                trayectoria.setAnguloTiro(anguloTiroAux);
                            }
                        }
                        else if (wheelScroll < 0)
                        {
                            float anguloTiroAux = trayectoria.getAnguloTiro() - 1f;

                            if (anguloTiroAux >= pTag.GetComponent<StatePlayer>().getAnguloMinimoLanzarBomba())
                            {
                                trayectoria.setAnguloTiro(anguloTiroAux);
                            }
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.Missile)
                    {
                        if (!pTag.GetComponent<NavMeshAgent>().enabled)
                        {
                            return;
                        }

                        // The Charging clip is set unless Aiming or Disparo is already running, so
                        // an aim or a shot in progress is not cut off.
                        if (!pTag.GetComponent<AnimationController>().animacionEjecutandose("Aiming") && !pTag.GetComponent<AnimationController>().animacionEjecutandose("Disparo"))
                        {
                            pTag.GetComponent<AnimationController>().setClipAnimacion("Charging");
                        }

                        //Obtenemos el point target
                        obtenerTargetPosition();

                        // The missile needs no marker. The character just turns toward the cursor
                        // on its own plane, and OnGUI fires at the raycast point.
                        Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        float hitdist = 0.0f;

                        if (playerPlane.Raycast(ray, out hitdist))
                        {
                            pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                        }
                    }
                    else if (pSlotTag[i] == tipoItem.Fly)
                    {
                        // With Fly, the wheel raises or lowers the character by 0.5 through
                        // flotarEnElAire mode 1, the counterpart of the head's controlHeadFlying
                        // steps.
                        float wheelScroll = Input.GetAxis("Mouse ScrollWheel");

                        if (wheelScroll > 0)
                        {
                            pTag.GetComponent<ControlPersonaje>().flotarEnElAire(1, 0.5f, Vector3.zero);
                        }
                        else if (wheelScroll < 0)
                        {
                            pTag.GetComponent<ControlPersonaje>().flotarEnElAire(1, -0.5f, Vector3.zero);
                        }
                    }
                    else if(pSlotTag[i] == tipoItem.Piedra)
                    {
                        if (!pTag.GetComponent<NavMeshAgent>().enabled)
                        {
                            return;
                        }

                        // The holding clip is requested only when it is not already running, as
                        // with the other aiming clips.
                        if(!pTag.GetComponent<AnimationController>().animacionEjecutandose("AguantarPiedra2"))
                        {
                            pTag.GetComponent<AnimationController>().setClipAnimacion("AguantarPiedra2");
                        }

                        // On the first holding frame, the stone is fetched from StatePlayer, set
                        // to the encimaDelPlayer state and stripped of its BoxCollider and
                        // NavMeshObstacle. Later frames keep it one unit above the collider
                        // centre, facing the same way as the character.
                        if(!piedraEncimaPlayer)
                        {
                            int id = pTag.GetComponent<StatePlayer>().getIdPiedraDisponible();

                            piedraObj = pTag.GetComponent<StatePlayer>().getPiedraObj();
                            piedraObj.transform.forward = pTag.transform.forward;
                            
                            piedraObj.GetComponent<EstadoPiedra>().setEstado(estadoDeLaPiedra.encimaDelPlayer);
                            piedraObj.GetComponent<BoxCollider>().enabled = false;
                            piedraObj.GetComponent<NavMeshObstacle>().enabled = false;

                            piedraEncimaPlayer = true;
                        }
                        else
                        {
                            // The stone follows the character every frame, so it moves with any
                            // walking or turning while the item stays selected.
                            piedraObj.transform.position = pTag.GetComponent<Collider>().bounds.center + Vector3.up; //pos encima de la cabeza del player
                            piedraObj.transform.forward = pTag.transform.forward; //rotación igual a la del player 
                        }

                        // Obtenemos el point target y mostramos la trayectoria a seguir
                        obtenerTargetPosition();

                        NavMeshHit hit;

                        if (NavMesh.SamplePosition(puntoDestino, out hit, Mathf.Infinity, NavMesh.AllAreas))
                        {
                            puntoDestino = hit.position;
                        }

                        Plane playerPlane = new Plane(Vector3.up, pTag.transform.position + new Vector3(0f, 0f, 0f));
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        float hitdist = 0.0f;

                        if (playerPlane.Raycast(ray, out hitdist))
                        {
                            pTag.transform.forward = ray.GetPoint(hitdist) - pTag.transform.position;
                        }

                        // The arc visual is created here on demand. The Piedra arc starts one unit
                        // above the collider centre, where the stone sits. setPlayer is not called
                        // for it.
                        if (!trayectoria.trayectoriaActiva())
                        {
                            trayectoria.instanciarEfectoTrayectoria();
                        }

                        trayectoria.setTipoTiroParabolico(tipoTiroParabolico.Piedra);
                        trayectoria.setMostrarTrayectoria(pTag.GetComponent<Collider>().bounds.center + Vector3.up, puntoDestino, true);

                        float wheelScroll = Input.GetAxis("Mouse ScrollWheel");

                        if (wheelScroll > 0)
                        {
                            // The wheel changes the stone's angle by 1 degree per frame with no
                            // limit check, unlike the cheese, jump and bomb aims.
                            trayectoria.setAnguloTiro(trayectoria.getAnguloTiro() + 1f);
                        }
                        else if (wheelScroll < 0)
                        {
                            trayectoria.setAnguloTiro(trayectoria.getAnguloTiro() - 1f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends each character marked in tPlayerSeleccionado to puntoDestino in group mode;
        /// character 3 joins only while getAcoplado is true. tipoVelocidad 0 gives 2.8, 2.1 and 1.9
        /// for characters 1, 2 and 3, and any other value gives 7, 5.8 and 5.
        /// </summary>
        public void moverModoPatrulla(byte tipoVelocidad)
        { 
            float velocidad = 0f;
            float[] l = new float[4];

            for(int i = 0; i < l.Length; i++)
            {
                // Large sentinel, so characters that are not moving never have the shortest path.
                // Index 0 is unused; indices 1 to 3 are the characters.
                l[i] = 100000000000000f;
            }

            if(gameDataRef.tPlayerSeleccionado[1])
            {
                // longitudPath gives each moving character's path length to puntoDestino. The
                // shortest one decides who may stop exactly on the point.
                l[1] = gameDataRef.player1.GetComponent<ControlPersonaje>().longitudPath(puntoDestino);
            }

            if (gameDataRef.tPlayerSeleccionado[2])
            {
                l[2] = gameDataRef.player2.GetComponent<ControlPersonaje>().longitudPath(puntoDestino);
            }

            if (gameDataRef.tPlayerSeleccionado[3] && gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
            {
                l[3] = gameDataRef.player3.GetComponent<ControlPersonaje>().longitudPath(puntoDestino);
            }

            int cont = 0;
            if (gameDataRef.tPlayerSeleccionado[1])
            {
                // The character with the shortest path gets stopping distance 0 and the others get
                // 2, so they gather around the point instead of on it. With lengths 10 and 6 and
                // character 3 out, character 2 gets 0 and character 1 gets 2. Tied characters all
                // get 0.
                if (l[1] <= l[2] && l[1] <= l[3])
                {
                    gameDataRef.player1.GetComponent<ControlPersonaje>().agenteNavegacion.stoppingDistance = 0f;
                }
                else
                {
                    gameDataRef.player1.GetComponent<ControlPersonaje>().agenteNavegacion.stoppingDistance = 2f;
                }

                if (tipoVelocidad == 0)
                {
                    velocidad = 2.8f;
                }
                else
                {
                    velocidad = 7f;
                }

                // Each character is given its own speed for the chosen tipoVelocidad and the
                // shared target point and rotation.
                gameDataRef.player1.GetComponent<ControlPersonaje>().moverEnGrupo(puntoDestino, rotacionDestino, velocidad);

                cont++;
            }

            if (gameDataRef.tPlayerSeleccionado[2])
            {
                if (l[2] <= l[1] && l[2] <= l[3])
                {
                    gameDataRef.player2.GetComponent<ControlPersonaje>().agenteNavegacion.stoppingDistance = 0f;
                }
                else
                {
                    gameDataRef.player2.GetComponent<ControlPersonaje>().agenteNavegacion.stoppingDistance = 2f;
                }

                if (tipoVelocidad == 0)
                {
                    velocidad = 2.1f;
                }
                else
                {
                    velocidad = 5.8f;
                }

                gameDataRef.player2.GetComponent<ControlPersonaje>().moverEnGrupo(puntoDestino, rotacionDestino, velocidad);

                cont++;
            }

            if (gameDataRef.tPlayerSeleccionado[3] && gameDataRef.player3.GetComponent<StatePlayer>().getAcoplado())
            {
                if (l[3] <= l[1] && l[3] <= l[2])
                {
                    gameDataRef.player3.GetComponent<ControlPersonaje>().agenteNavegacion.stoppingDistance = 0f;
                }
                else
                {
                    gameDataRef.player3.GetComponent<ControlPersonaje>().agenteNavegacion.stoppingDistance = 2f;
                }

                if (tipoVelocidad == 0)
                {
                    velocidad = 1.9f;
                }
                else
                {
                    velocidad = 5f;
                }

                gameDataRef.player3.GetComponent<ControlPersonaje>().moverEnGrupo(puntoDestino, rotacionDestino, velocidad);

                cont++;
            }
        }

        /// <summary>
        /// Raycasts only against maskFloor. A hit sets puntoDestino to the hit point and
        /// rotacionDestino to the hit object's Euler angles. A miss leaves both unchanged, so
        /// callers may read values from an earlier frame.
        /// </summary>
        public void obtenerTargetPosition()
        {
            RaycastHit hit;

            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, maskFloor))
            {
                rotacionDestino = hit.transform.rotation.eulerAngles;
                puntoDestino = hit.point;

                NavMeshHit hitNavMesh;
                
                // Moves the point to the nearest navmesh position within 0.5 units. A point
                // farther from the navmesh keeps the raw floor hit.
                if (NavMesh.SamplePosition(puntoDestino, out hitNavMesh, 0.5f, NavMesh.AllAreas))
                {
                    puntoDestino = hitNavMesh.position;
                }
            }
        }

        // Player0 (cámara) va tomando la posición del ultimo personaje seleccionado
        public void recolocarPlayer0()
        {
            // Selections other than 1 to 3 leave the anchor where it is.
            if (gameDataRef.playerSeleccionado == 1)
            {
                player0.position = gameDataRef.player1.transform.position;
            }
            else if (gameDataRef.playerSeleccionado == 2)
            {
                player0.position = gameDataRef.player2.transform.position;
            }
            else if (gameDataRef.playerSeleccionado == 3)
            {
                player0.position = gameDataRef.player3.transform.position;
            }
            // Selection 0 turns off every OnGUI action and switches Update to dragging the anchor.
            gameDataRef.playerSeleccionado = 0;
        }

        /// <summary>
        /// Shows the teleport particles at pos, or hides them. The show branch needs the instance
        /// from Start. The hide branch skips a null one; Update calls it every frame when another
        /// item or no item is selected.
        /// </summary>
        private void efectoDeParticulaTeletransporte(Vector3 pos, bool activar)
        {
            if (activar)
            {
                efectoParticulaTeletransporteObj.transform.position = pos;
                efectoParticulaTeletransporteObj.SetActive(true);
            }
            else
            {
                if (efectoParticulaTeletransporteObj != null)
                {
                    efectoParticulaTeletransporteObj.SetActive(false);
                }
            }
        }
		
        private void efectoCampoCurativo(Vector3 pos, bool activar)
        {
			if (activar)
			{
				// The projector is placed 4 units above the target point.
				efectoProjectorCampoCurativoObj.transform.position = new Vector3(pos.x, pos.y + 4f, pos.z);
				efectoProjectorCampoCurativoObj.SetActive(true);
			}
			else
			{
				if (efectoProjectorCampoCurativoObj != null)
				{
					efectoProjectorCampoCurativoObj.SetActive(false);
				}
			}
        }

        private void efectoCarpetBomb(Vector3 pos, bool activar)
        {
			if (activar)
			{
                RaycastHit hit;

                // guardamos orientación de la normal sobre la que estamos
                if (Physics.Raycast(pos + Vector3.up, Vector3.up * -1f, out hit, Mathf.Infinity))
                {
                    efectoTargetCarpetBombObj.transform.up = hit.normal;
                }

                // The marker is placed on the target point itself, after its rotation has been set
                // from the surface.
                efectoTargetCarpetBombObj.transform.position = new Vector3(pos.x, pos.y, pos.z);
                efectoTargetCarpetBombObj.SetActive(true);
			}
			else
			{
                if (efectoTargetCarpetBombObj != null)
                {
                    efectoTargetCarpetBombObj.SetActive(false);
                }
			}
        }

        private void efectoTrampaRatones(Vector3 pos, bool activar)
        {
			if (activar)
			{
				// The trap marker sits on the point with no rotation change. The trap spawned in
				// OnGUI uses Quaternion.identity, not this marker's rotation.
				efectoTargetTrampaRatonesObj.transform.position = new Vector3(pos.x, pos.y, pos.z);
				efectoTargetTrampaRatonesObj.SetActive(true);
			}
			else
			{
                if (efectoTargetTrampaRatonesObj != null)
                {
					efectoTargetTrampaRatonesObj.SetActive(false);
                }
			}
        }

    }

}
