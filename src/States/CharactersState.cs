/*
 * Runs the character selection screen as a state driven by repeated ShowIt calls, which pass
 * through three phases held in shared boolean flags. The first is a full-screen fade in and out.
 * The second slides in three character buttons, a Back button and a description panel. The third
 * is the interactive menu. Clicking a character swaps the menu background, the description texture
 * and, through activarPlayer, which of the three player objects is active. Clicking Back runs a
 * slide-out, then a second fade that hides the players and the Characters object, and finally
 * switches the manager to HelpState. The animation methods share controlTiempo2, xDesplazamiento,
 * contador and contador_des, so every phase change resets them.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.Data;
using Assets.Code.Characters;

namespace Assets.Code.States
{
	/// <summary>
	/// Characters state.
	/// </summary>
	public class CharactersState : IStateBase
	{
		private StateManager manager; 
		/// <summary>
		/// Tint that Pantalla_negre assigns to GUI.color; only its alpha changes, rising from 0
		/// past 1 and then falling back below 0.
		/// </summary>
		private Color colorGUI = Color.white;
		/// <summary>
		/// Offset of the button currently moving in the drop or rise animation; it returns to 0
		/// each time one button finishes.
		/// </summary>
		private float xDesplazamiento;
		/// <summary>
		/// Time accumulated since the last animation step; each step resets it to zero.
		/// </summary>
		private float controlTiempo2;
		/// <summary>
		/// Index of the button being animated, from 0 to 3; a value of 3 means all three character
		/// buttons have finished moving.
		/// </summary>
		private float contador;
		/// <summary>
		/// Grows by 2 per animation step and drives the horizontal slide of the Back button and the
		/// description panel.
		/// </summary>
		private float contador_des;
		/// <summary>
		/// Slide-in distance of the description panel at its last placement, so the slide-out can
		/// start from where the panel stopped.
		/// </summary>
		private float pos;
		/// <summary>
		/// True while the slide-in phase runs; cleared once the buttons and the panel are in place.
		/// </summary>
		private bool moverMenuHaciaIzquierda;
		/// <summary>
		/// True while the menu is interactive; the Back button clears it to start the slide-out and
		/// the exit.
		/// </summary>
		private bool moverMenuHaciaDerecha;
		/// <summary>
		/// True while the opening fade runs.
		/// </summary>
		private bool negre;
		/// <summary>
		/// Fade direction: true darkens and false lightens; it flips when alpha passes 1 and is set
		/// back to true when alpha drops below 0.
		/// </summary>
		private bool negre2;
		/// <summary>
		/// Stays true until the closing fade has finished; ShowIt switches state only after that.
		/// </summary>
		private bool negre3;
		/// <summary>
		/// Chooses what the fade does at full black: true shows the Characters object (opening
		/// fade), false hides the players and Characters (closing fade).
		/// </summary>
		private bool exit;
		/// <summary>
		/// Set once the description panel has reached its resting position.
		/// </summary>
		private bool text;
		private Rect rectGame_Sasha;
		private Rect rectGame_Vykos;
		private Rect rectGame_G4r;
		private Rect rectGame_Back;
		private Rect rectGame_Text;
		/// <summary>
		/// Hover rectangles are the button rectangles moved 35 px left and 5 px up, and made 75 px
		/// wider and 15 px taller; they are used while the cursor is over a button.
		/// </summary>
		private Rect rectGame_Sasha_hover;
		private Rect rectGame_Vykos_hover;
		private Rect rectGame_G4r_hover;
		private Rect rectGame_Back_hover;
		private float widthButtonMenuPauseNew;
		private float offset;
		private float heightButtonMenuPauseNew;
		/// <summary>
		/// Selected character, from 1 to 3; it picks the player object, the background splash and
		/// the description texture.
		/// </summary>
		private int idPlayerShowed;

		public CharactersState (StateManager managerRef)
		{
			manager = managerRef;
			// Loads Scene0 only when another level is active.
			if (Application.loadedLevelName != "Scene0") Application.LoadLevel("Scene0");
			moverMenuHaciaDerecha = true;
			moverMenuHaciaIzquierda = true;
			negre = negre2 = negre3 = exit = true;
			// Alpha starts at 0 so the opening fade begins fully transparent.
			colorGUI.a = 0;
			contador = 0;
			contador_des = 0;
			controlTiempo2 = 0;
			xDesplazamiento = 0;
			text=false;
			manager.gameDataRef.FonsMenu.renderer.sharedMaterial.mainTexture = (Texture)manager.gameDataRef.loadingBackgroundSplash1[0];
			idPlayerShowed = 1;
			// Character 1 is shown with its background before the first frame.
			activarPlayer(idPlayerShowed);
			Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
		}
		public void StateUpdate() { }
		/// <summary>
		/// Called once per GUI pass, and exactly one phase branch runs per call, chosen first by
		/// negre and then by moverMenuHaciaIzquierda.
		/// </summary>
		public void ShowIt ()
		{
			if(negre) Pantalla_negre();																			//Animación que oscurece la pantalla
			else if(moverMenuHaciaIzquierda) {
				MoverMenuAbajo(); 													//El panel del menú aparece de forma animada
				// The slide-in ends only when all three buttons have dropped (contador is 3) and
				// the panel has arrived; which of the two takes longer depends on the screen size.
				if (contador == 3 && text) moverMenuHaciaIzquierda = false;
			}
			else{
				manager.gameDataRef.customBotonNormalSasha.normal.background = manager.gameDataRef.imgBotonNormalSasha; 		//Change GUI Style - Back to background;
				manager.gameDataRef.customBotonNormalSasha.hover.background = manager.gameDataRef.imgBotonSeleccSasha;    	//Change GUI Style - Back to background;
				if (moverMenuHaciaDerecha) {
					// Input.mousePosition has its origin at the bottom-left while GUI rects use
					// the top-left, so y is flipped with Screen.height - y. Only when the cursor
					// is inside the normal rect is the button drawn at the larger hover rect, and
					// only that call's click is acted on.
					if (Input.mousePosition.x >= rectGame_Sasha.xMin) {												//Comprobación de botón pulsado
						if (Input.mousePosition.x <= rectGame_Sasha.xMax) {
							if (Screen.height - Input.mousePosition.y <= rectGame_Sasha.yMax) {
								if (Screen.height - Input.mousePosition.y >= rectGame_Sasha.yMin) {
									if (GUI.Button (rectGame_Sasha_hover, string.Empty, manager.gameDataRef.customBotonNormalSasha)) { 							//IF button is pushed;
										// Picking a character resets the animation counters, swaps
										// the background to that character's first splash entry
										// and activates only that player.
										controlTiempo2 = 0;
										xDesplazamiento = 0;
										idPlayerShowed = 1;
										manager.gameDataRef.FonsMenu.renderer.sharedMaterial.mainTexture = (Texture)manager.gameDataRef.loadingBackgroundSplash1[0];
										activarPlayer(idPlayerShowed);
									}
								} else GUI.Button (rectGame_Sasha, string.Empty, manager.gameDataRef.customBotonNormalSasha);
							} else GUI.Button (rectGame_Sasha, string.Empty, manager.gameDataRef.customBotonNormalSasha);
						} else GUI.Button (rectGame_Sasha, string.Empty, manager.gameDataRef.customBotonNormalSasha);
					} else GUI.Button (rectGame_Sasha, string.Empty, manager.gameDataRef.customBotonNormalSasha);
				}
				manager.gameDataRef.customBotonNormalVykos.normal.background = manager.gameDataRef.imgBotonNormalVykos; 		//Change GUI Style - Back to background;
				manager.gameDataRef.customBotonNormalVykos.hover.background = manager.gameDataRef.imgBotonSeleccVykos;    	//Change GUI Style - Back to background;
				if (moverMenuHaciaDerecha) {
					if (Input.mousePosition.x >= rectGame_Vykos.xMin) {												//Comprobación de botón pulsado
						if (Input.mousePosition.x <= rectGame_Vykos.xMax) {
							if (Screen.height - Input.mousePosition.y <= rectGame_Vykos.yMax) {
								if (Screen.height - Input.mousePosition.y >= rectGame_Vykos.yMin) {
									if (GUI.Button (rectGame_Vykos_hover, string.Empty, manager.gameDataRef.customBotonNormalVykos)) { 							//IF button is pushed;
										controlTiempo2 = 0;
										xDesplazamiento = 0;
										idPlayerShowed = 2;
										manager.gameDataRef.FonsMenu.renderer.sharedMaterial.mainTexture = (Texture)manager.gameDataRef.loadingBackgroundSplash2[0];
										activarPlayer(idPlayerShowed);
									}
								} else GUI.Button (rectGame_Vykos, string.Empty, manager.gameDataRef.customBotonNormalVykos);
							} else GUI.Button (rectGame_Vykos, string.Empty, manager.gameDataRef.customBotonNormalVykos);
						} else GUI.Button (rectGame_Vykos, string.Empty, manager.gameDataRef.customBotonNormalVykos);
					} else GUI.Button (rectGame_Vykos, string.Empty, manager.gameDataRef.customBotonNormalVykos);
				}
				manager.gameDataRef.customBotonNormalG4R.normal.background = manager.gameDataRef.imgBotonNormalG4R; 		//Change GUI Style - Back to background;
				manager.gameDataRef.customBotonNormalG4R.hover.background = manager.gameDataRef.imgBotonSeleccG4R;    	//Change GUI Style - Back to background;
				if (moverMenuHaciaDerecha) {
					if (Input.mousePosition.x >= rectGame_G4r.xMin) {												//Comprobación de botón pulsado
						if (Input.mousePosition.x <= rectGame_G4r.xMax) {
							if (Screen.height - Input.mousePosition.y <= rectGame_G4r.yMax) {
								if (Screen.height - Input.mousePosition.y >= rectGame_G4r.yMin) {
									if (GUI.Button (rectGame_G4r_hover, string.Empty, manager.gameDataRef.customBotonNormalG4R)) { 						//IF button is pushed;
										controlTiempo2 = 0;
										xDesplazamiento = 0;
										idPlayerShowed = 3;
										manager.gameDataRef.FonsMenu.renderer.sharedMaterial.mainTexture = (Texture)manager.gameDataRef.loadingBackgroundSplash3[0];
										activarPlayer(idPlayerShowed);
									}
								} else GUI.Button (rectGame_G4r, string.Empty, manager.gameDataRef.customBotonNormalG4R);
							} else GUI.Button (rectGame_G4r, string.Empty, manager.gameDataRef.customBotonNormalG4R);
						} else GUI.Button (rectGame_G4r, string.Empty, manager.gameDataRef.customBotonNormalG4R);
					} else GUI.Button (rectGame_G4r, string.Empty, manager.gameDataRef.customBotonNormalG4R);
				}
				manager.gameDataRef.customBotonNormalVolver.normal.background = manager.gameDataRef.imgBotonNormalVolver; 	//Change GUI Style - Back to background;
				manager.gameDataRef.customBotonNormalVolver.hover.background = manager.gameDataRef.imgBotonSeleccVolver;    //Change GUI Style - Back to background;
				if (moverMenuHaciaDerecha) {
					if (Input.mousePosition.x >= rectGame_Back.xMin) {												//Comprobación de botón pulsado
						if (Input.mousePosition.x <= rectGame_Back.xMax) {
							if (Screen.height - Input.mousePosition.y <= rectGame_Back.yMax) {
								if (Screen.height - Input.mousePosition.y >= rectGame_Back.yMin) {
									if (GUI.Button (rectGame_Back_hover, string.Empty, manager.gameDataRef.customBotonNormalVolver)) { 						//IF button is pushed;
										// Clearing moverMenuHaciaDerecha removes the clickable
										// buttons and starts the slide-out; contador and
										// contador_des go back to 0 so MoverMenuDerecha starts
										// from the resting layout.
										moverMenuHaciaDerecha = false;
										xDesplazamiento = 0;
										controlTiempo2 = 0;
										contador = 0;
										contador_des = 0;
									}
								} else GUI.Button (rectGame_Back, string.Empty, manager.gameDataRef.customBotonNormalVolver);
							} else GUI.Button (rectGame_Back, string.Empty, manager.gameDataRef.customBotonNormalVolver);
						} else GUI.Button (rectGame_Back, string.Empty, manager.gameDataRef.customBotonNormalVolver);
					} else GUI.Button (rectGame_Back, string.Empty, manager.gameDataRef.customBotonNormalVolver);
				} else {
					// Each pass moves the layout one step. Once contador reaches 3, the closing
					// fade runs while negre3 is true, and the state switches on the first pass
					// after the fade ends.
					MoverMenuDerecha();
					if (contador == 3) {
						if (negre3) {
							// With exit false, the fade hides the players and the Characters
							// object at full black and clears negre3 when it finishes.
							exit = false;
							Pantalla_negre();
						} else {
							moverMenuHaciaDerecha = true;
							xDesplazamiento = 0;
							controlTiempo2 = 0;
							contador = 0;
							contador_des = 0;
							// The closing fade has already deactivated all three players before
							// this branch runs.
							manager.gameDataRef.player1.SetActive(false);
							manager.gameDataRef.player3.SetActive(false);
							manager.SwitchState(new HelpState (manager));
						}
					}					
				}
				// The selected character's description texture is drawn on every pass of this
				// branch, including during the slide-out.
				switch (idPlayerShowed) {
				    case 1: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashSasha, ScaleMode.StretchToFill);
						    break;
					case 2: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashVykos, ScaleMode.StretchToFill);
						    break;
					case 3: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashG4R, ScaleMode.StretchToFill);
						    break;
				}
			}
		}
		    /// <summary>
		    /// Activates only the player object matching id (1 to 3), moves it to the fixed display
		    /// position (-9, 1, 0.5) and sets an animation clip on its AnimationController; any
		    /// other id changes nothing.
		    /// </summary>
		    void activarPlayer (int id) {
				switch (id)
				{
				case 1: 
				        manager.gameDataRef.player1.SetActive(true);
					    manager.gameDataRef.player2.SetActive(false);
					    manager.gameDataRef.player3.SetActive(false);
						manager.gameDataRef.player1.transform.position = new Vector3(-9f, 1f, 0.5f);
					    switch (Random.Range(1,1)) {
						   case 1:  manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle");
						            break;
						   case 2:  manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Idle1");
						            break;
					 	   case 3:  manager.gameDataRef.player1.GetComponent<AnimationController>().setClipAnimacion("Walk");
						            break;
					    }	    
				        break;
				case 2: 
				        manager.gameDataRef.player1.SetActive(false);
					    manager.gameDataRef.player2.SetActive(true);	
					    manager.gameDataRef.player3.SetActive(false);
						manager.gameDataRef.player2.transform.position = new Vector3(-9f, 1f, 0.5f);
					    switch (Random.Range(1,1)) {
						   case 1:  manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Idle");
						            break;
						   case 2:  manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Idle1");
						            break;
					 	   case 3:  manager.gameDataRef.player2.GetComponent<AnimationController>().setClipAnimacion("Walk");
						            break;
					    }
				        break;
				case 3: 
				        manager.gameDataRef.player1.SetActive(false);
						manager.gameDataRef.player2.SetActive(false);
					    manager.gameDataRef.player3.SetActive(true);
						manager.gameDataRef.player3.transform.position = new Vector3(-9f, 1f, 0.5f);
					    switch (Random.Range(1,1)) {
						   case 1:  manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Idle");
						            break;
						   case 2:  manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Idle1");
						            break;
					 	   case 3:  manager.gameDataRef.player3.GetComponent<AnimationController>().setClipAnimacion("Walk");
						            break;
					    }
				        break;
                }
			}
		#region Animations
		/// <summary>
		/// Fades a full-screen texture by changing colorGUI's alpha once per step: +0.01 while
		/// negre2 is true, then -0.008. Starting from 0, alpha passes 1 after about 101 steps and
		/// falls below 0 after about 127 more.
		/// </summary>
		void Pantalla_negre() {
				controlTiempo2 += Time.deltaTime;
				// With a threshold of only 0.001 s, a step happens on nearly every call, so the
				// fade speed follows the frame rate.
				if (controlTiempo2 > 0.001f) {
					if (negre2) colorGUI.a += 0.01f;
					else colorGUI.a -= 0.008f;
					controlTiempo2 = 0;
				}
				GUI.color = colorGUI;
				GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), (Texture)manager.gameDataRef.imgFondoPantalla_Pause, ScaleMode.StretchToFill);
				// The first decrement after the peak can leave alpha still above 1 (about 1.01 -
				// 0.008 = 1.002), so this block can run on two passes and its actions must give
				// the same result when repeated.
				if (colorGUI.a > 1)	{
					negre2 = false;
					if(exit) {
						manager.gameDataRef.Characters.gameObject.SetActive(true);
						} else{
				            manager.gameDataRef.player1.SetActive(false);
				            manager.gameDataRef.player2.SetActive(false);
				            manager.gameDataRef.player3.SetActive(false);
					        manager.gameDataRef.FonsMenu.renderer.sharedMaterial.mainTexture = (Texture)manager.gameDataRef.loadingBackgroundSplash1[0];
							manager.gameDataRef.Characters.gameObject.SetActive(false);						}
				}
				// negre3 is cleared only at the end of the closing fade (exit false), which lets
				// ShowIt switch state on its next pass.
				if (colorGUI.a < 0) {
					colorGUI.a = 0;
					negre = false;
					negre2 = true;
					if(!exit) {
						negre3 = false;
					}
					}
			}
			
			/// <summary>
			/// Slide-in step. Sizes scale from a 200x40 button at 800x600; the three character
			/// buttons drop one after another from above the screen, Back slides in from the left
			/// and the panel slides in from the right.
			/// </summary>
			void MoverMenuAbajo() {
				controlTiempo2 += Time.deltaTime;
				widthButtonMenuPauseNew = 200 * (Screen.width / 800f);    				// Adapta el tamaño anchura de menu Pause en funcion de resolución
				heightButtonMenuPauseNew = 40 * (Screen.height / 600f);   				// Adapta el tamaño altura de menu Pause en funcion de resolución
				offset = heightButtonMenuPauseNew;
				if (controlTiempo2 > 0.0001f) {
					// A button is done once xDesplazamiento reaches about 2h - 30. At 800x600 (h =
					// 40) that takes 17 steps of 3, leaving the button's top edge at 51 - 40 = 11;
					// xDesplazamiento then restarts at 0 for the next button.
					if (xDesplazamiento - heightButtonMenuPauseNew >= heightButtonMenuPauseNew-30 && contador < 3) {
						xDesplazamiento = 0;
						contador++;
					}
					xDesplazamiento += 3;
					contador_des += 2;
					controlTiempo2 = 0;
				}
				// Only the rect of button number contador is rebuilt, so finished buttons keep
				// their last rect; buttons sit w + h apart horizontally, starting at
				// Screen.width/10.
				if (contador < 3) {
					if (contador == 0) {
						rectGame_Sasha = new Rect (Screen.width/10, xDesplazamiento - heightButtonMenuPauseNew, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
						rectGame_Sasha_hover = new Rect (Screen.width/10-35, xDesplazamiento - heightButtonMenuPauseNew - 5, widthButtonMenuPauseNew+75, heightButtonMenuPauseNew + 15);
					} 
					if (contador == 1) {
						rectGame_Vykos = new Rect (Screen.width/10+widthButtonMenuPauseNew + offset, xDesplazamiento - heightButtonMenuPauseNew, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
						rectGame_Vykos_hover = new Rect (Screen.width/10+widthButtonMenuPauseNew + offset-35, xDesplazamiento - heightButtonMenuPauseNew - 5, widthButtonMenuPauseNew+75, heightButtonMenuPauseNew + 15);
					}
					if (contador == 2) { 
						rectGame_G4r = new Rect (Screen.width/10+widthButtonMenuPauseNew * 2 + offset * 2, xDesplazamiento - heightButtonMenuPauseNew, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
						rectGame_G4r_hover = new Rect (Screen.width/10+widthButtonMenuPauseNew * 2 + offset * 2-35, xDesplazamiento - heightButtonMenuPauseNew -5, widthButtonMenuPauseNew+75, heightButtonMenuPauseNew + 15);
					}
				}
				// Back's x is contador_des - w, and it stops updating once it would pass
				// Screen.width/10.
				if (contador_des-widthButtonMenuPauseNew <= Screen.width/10  ) {
					rectGame_Back = new Rect (contador_des-widthButtonMenuPauseNew, Screen.height-heightButtonMenuPauseNew * 2,    widthButtonMenuPauseNew, 	heightButtonMenuPauseNew);
					rectGame_Back_hover = new Rect (contador_des-widthButtonMenuPauseNew -35, Screen.height-heightButtonMenuPauseNew * 2-5,    widthButtonMenuPauseNew +75, 	heightButtonMenuPauseNew+15);
				}
				// The panel's x is Screen.width - 2*contador_des, and pos keeps the last distance
				// placed. At 800 wide, Screen.width/3 is 266 in integer division, so text is set
				// at contador_des 268, after 134 steps.
				if (Screen.width - contador_des*2 >= Screen.width/3) {
					rectGame_Text = new Rect (Screen.width - contador_des*2, Screen.height/4,
					                          Screen.width - Screen.width/3, 
					                          Screen.height/2);
					pos = contador_des*2;
				} else text=true;
				// Plain textures are drawn instead of buttons, so nothing is clickable during the
				// slide-in.
				GUI.DrawTexture (rectGame_Sasha, (Texture)manager.gameDataRef.imgBotonNormalSasha, ScaleMode.StretchToFill);
				GUI.DrawTexture (rectGame_Vykos, (Texture)manager.gameDataRef.imgBotonNormalVykos, ScaleMode.StretchToFill);
				GUI.DrawTexture (rectGame_G4r, (Texture)manager.gameDataRef.imgBotonNormalG4R, ScaleMode.StretchToFill);
				GUI.DrawTexture (rectGame_Back, (Texture)manager.gameDataRef.imgBotonNormalVolver, ScaleMode.StretchToFill);
				switch (idPlayerShowed) {
				    case 1: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashSasha, ScaleMode.StretchToFill);
				            break;
					case 2: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashVykos, ScaleMode.StretchToFill);
				            break;
					case 3: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashG4R, ScaleMode.StretchToFill);
				            break;
				}
			}
			
			/// <summary>
			/// Slide-out step mirroring MoverMenuAbajo: buttons rise from their resting height
			/// using the same 2h - 30 threshold, Back moves left and the panel moves right from
			/// Screen.width - pos.
			/// </summary>
			void MoverMenuDerecha() {
				controlTiempo2 += Time.deltaTime;
				widthButtonMenuPauseNew = 200 * (Screen.width / 800f);    				// Adapta el tamaño anchura de menu Pause en funcion de resolución
				heightButtonMenuPauseNew = 40 * (Screen.height / 600f);   				// Adapta el tamaño altura de menu Pause en funcion de resolución
				offset = heightButtonMenuPauseNew;
				if (controlTiempo2 > 0.0001f) {
					if (heightButtonMenuPauseNew-30 - xDesplazamiento <= -heightButtonMenuPauseNew && contador < 3) {
						xDesplazamiento = 0;
						contador++;
					}
					xDesplazamiento += 3;
					contador_des += 2;
					controlTiempo2 = 0;
				}
				// contador 0 moves G4r and contador 2 moves Sasha, the reverse of the slide-in
				// order.
				if (contador < 3) {
					if (contador == 2) {
						rectGame_Sasha = new Rect (Screen.width/10, heightButtonMenuPauseNew-30 - xDesplazamiento, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
					} 
					if (contador == 1) {
						rectGame_Vykos = new Rect (Screen.width/10+widthButtonMenuPauseNew + offset, heightButtonMenuPauseNew-30 - xDesplazamiento, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
					}
					if (contador == 0) { 
						rectGame_G4r = new Rect (Screen.width/10+widthButtonMenuPauseNew * 2 + offset * 2, heightButtonMenuPauseNew-30 - xDesplazamiento, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
					}
				}
				// The condition uses contador_des, while the rect moves by 2*contador_des.
				if (-widthButtonMenuPauseNew <= Screen.width/10-contador_des) {
					rectGame_Back = new Rect (Screen.width/10-contador_des*2, Screen.height-heightButtonMenuPauseNew * 2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
				}
				// The panel keeps moving until 2*contador_des exceeds pos, which brings it back to
				// the right edge.
				if (Screen.width >= Screen.width-pos+contador_des*2) {
					rectGame_Text = new Rect (Screen.width-pos+contador_des*2, Screen.height/4,
					                          Screen.width - Screen.width/3, 
					                          Screen.height/2);
				}
				switch (idPlayerShowed) {
				    case 1: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashSasha, ScaleMode.StretchToFill);
				            break;
					case 2: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashVykos, ScaleMode.StretchToFill);
				            break;
					case 3: GUI.DrawTexture (rectGame_Text, (Texture)manager.gameDataRef.charactersStateSplashG4R, ScaleMode.StretchToFill);
				            break;            
				}
				// Buttons are drawn after the panel here, so they appear on top of it.
				GUI.DrawTexture (rectGame_Sasha, (Texture)manager.gameDataRef.imgBotonNormalSasha, ScaleMode.StretchToFill);
				GUI.DrawTexture (rectGame_Vykos, (Texture)manager.gameDataRef.imgBotonNormalVykos, ScaleMode.StretchToFill);
				GUI.DrawTexture (rectGame_G4r, (Texture)manager.gameDataRef.imgBotonNormalG4R, ScaleMode.StretchToFill);
				GUI.DrawTexture (rectGame_Back, (Texture)manager.gameDataRef.imgBotonNormalVolver, ScaleMode.StretchToFill);


			}
		#endregion		
	}
}
