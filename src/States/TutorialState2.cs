/*
 * Shows the tutorial selection menu. Five image buttons slide in from the right edge: all
 * characters, Sasha, Vykos, G4R and back. Each button is drawn enlarged while the mouse is over
 * it. Choosing a tutorial prepares the players, records scene 3 and the tutorial mode (0 to 3) and
 * switches to the matching tutorial play state. Choosing back slides the column out to the right
 * and then returns to TutorialState. While Scene0 is still loading, only the loading splash is
 * drawn. Both slides share xDesplazamiento and controlTiempo2, and both are reset to 0 between
 * animations.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Characters;
using Assets.Code.Camaras;
namespace Assets.Code.States
{
	public class TutorialState2 : Assets.Code.Interfaces.IStateBase
	{
		private StateManager manager;
		/// <summary>
		/// Pixel offset of the sliding column; the slide-in moves it left by this amount, and the
		/// slide-out moves it right from the resting spot.
		/// </summary>
		private float xDesplazamiento ;
		private float controlTiempo2;
		/// <summary>
		/// True while the slide-in runs; once false, ShowIt draws the interactive buttons.
		/// </summary>
		private bool moverMenuHaciaIzquierda;
		/// <summary>
		/// True while buttons accept clicks; false starts the slide-out branch.
		/// </summary>
		private bool moverMenuHaciaDerecha;
		/// <summary>
		/// Each button has a normal rect and a hover rect. The hover rect is 35 pixels further
		/// left, 5 higher, 75 wider and 15 taller.
		/// </summary>
		private Rect rectGame_Sasha;
		private Rect rectGame_All;
		private Rect rectGame_Vykos;
		private Rect rectGame_G4r;
		private Rect rectGame_Back;
		private Rect rectGame_Sasha_hover;
		private Rect rectGame_All_hover;
		private Rect rectGame_Vykos_hover;
		private Rect rectGame_G4r_hover;
		private Rect rectGame_Back_hover;
		private float widthButtonMenuPauseNew;
		private float offset;
		private float heightButtonMenuPauseNew;
		/// <summary>
		/// Set to 3 only by the back button; the end of the slide-out switches state only when it
		/// holds 3.
		/// </summary>
		private int boto;

		public TutorialState2(StateManager managerRef)
		{
			manager = managerRef;
			if (Application.loadedLevelName != "Scene0")
			{
				Application.LoadLevel("Scene0");
			}
			// Both flags start true, so the first passes run the slide-in and buttons are live
			// once it ends.
			moverMenuHaciaDerecha = true;
			moverMenuHaciaIzquierda = true;
			controlTiempo2 = 0;
			xDesplazamiento = 0;
		}
		
		public void StateUpdate()
		{
			// Runs every frame after loading, so the cursor and the menu sound situation are set
			// again on each update.
			if(Application.isLoadingLevel == false)
			{
				Cursor.SetCursor(manager.gameDataRef.imgCurNormal,Vector2.zero,CursorMode.Auto);
				manager.GetComponent<Assets.Code.Sonido.ControlSonidoBackGround>().dondeEstamos = Sonido.situacionJuego.Menu;
			}
		}
		
		public void ShowIt()
		{
			if (Application.isLoadingLevel == false)
			{
				if(moverMenuHaciaIzquierda == true)
				{
					MoverMenuIzquierda();
					
					// Simplifies to xDesplazamiento >= width + 60. On an 800-wide screen (width
					// 250) the slide stops after 104 steps of 3, at 312, leaving the column's left
					// edge at 488. The rects keep the values from that last slide-in frame, since
					// MoverMenuIzquierda is no longer called.
					if(Screen.width - xDesplazamiento <= Screen.width - widthButtonMenuPauseNew - 60)
					{
						moverMenuHaciaIzquierda = false;
					}
				}
				else
				{
					manager.gameDataRef.customBotonNormalTutorialTodos.normal.background = manager.gameDataRef.imgBotonNormalTutorialTodos;
					manager.gameDataRef.customBotonNormalTutorialTodos.hover.background = manager.gameDataRef.imgBotonSeleccTutorialTodos;
					if(moverMenuHaciaDerecha == true)
					{
						// Hover is tested by hand against the normal rect. Mouse y counts up from
						// the bottom of the screen while GUI y counts down from the top, hence
						// Screen.height minus y.
						if(Input.mousePosition.x >= rectGame_All.xMin && Input.mousePosition.x <= rectGame_All.xMax)
						{
							if(Screen.height - Input.mousePosition.y <= rectGame_All.yMax && Screen.height - Input.mousePosition.y >= rectGame_All.yMin)
							{
								// Only the enlarged hover-rect button can register a click; the
								// non-hovered calls below discard GUI.Button's result and just
								// draw.
								if(GUI.Button(rectGame_All_hover, "", manager.gameDataRef.customBotonNormalTutorialTodos))
								{
									moverMenuHaciaDerecha = false;
									controlTiempo2= 0;
									xDesplazamiento = 0;
									// The players are prepared before switching, so the new play
									// state starts with the three players active, at (0, 500, 0)
									// and at energy 100.
									inicializarJuego();
									manager.GetComponent<GameData>().IdEscenaActual = 3;
									manager.GetComponent<Assets.Code.Tutorial.GameDataTutorial>().tipoModalidadTutorial = 0;
									// Modes 0 and 1 both lead to PlayStateSceneTutorial_1; modes 2
									// and 3 lead to _2 and _3.
									manager.SwitchState(new PlayStateSceneTutorial_1(manager));
								}
							}
							else
							{
								GUI.Button(rectGame_All, "", manager.gameDataRef.customBotonNormalTutorialTodos);
							}
						}else
						{
							GUI.Button(rectGame_All, "", manager.gameDataRef.customBotonNormalTutorialTodos);
						}
					}
					manager.gameDataRef.customBotonNormalSasha.normal.background = manager.gameDataRef.imgBotonNormalSasha;
					manager.gameDataRef.customBotonNormalSasha.hover.background = manager.gameDataRef.imgBotonSeleccSasha;
					// Each later block checks the flag again, so once a click clears it in this
					// pass, the remaining buttons are skipped for the rest of that pass.
					if(moverMenuHaciaDerecha == true)
					{
						if(Input.mousePosition.x >= rectGame_Sasha.xMin && Input.mousePosition.x <= rectGame_Sasha.xMax)
						{
							if(Screen.height - Input.mousePosition.y <= rectGame_Sasha.yMax && Screen.height - Input.mousePosition.y >= rectGame_Sasha.yMin)
							{
								if(GUI.Button(rectGame_Sasha_hover, "", manager.gameDataRef.customBotonNormalSasha))
								{
									moverMenuHaciaDerecha = false;
									controlTiempo2= 0;
									xDesplazamiento = 0;
									inicializarJuego();
									manager.GetComponent<GameData>().IdEscenaActual = 3;
									manager.GetComponent<Assets.Code.Tutorial.GameDataTutorial>().tipoModalidadTutorial = 1;
									manager.SwitchState(new PlayStateSceneTutorial_1(manager));
								}
							}
							else
							{
								GUI.Button(rectGame_Sasha, "", manager.gameDataRef.customBotonNormalSasha);
							}
						}else
						{
							GUI.Button(rectGame_Sasha, "", manager.gameDataRef.customBotonNormalSasha);
						}
					}
					manager.gameDataRef.customBotonNormalVykos.normal.background = manager.gameDataRef.imgBotonNormalVykos;
					manager.gameDataRef.customBotonNormalVykos.hover.background = manager.gameDataRef.imgBotonSeleccVykos;
					if(moverMenuHaciaDerecha == true)
					{
						if(Input.mousePosition.x >= rectGame_Vykos.xMin && Input.mousePosition.x <= rectGame_Vykos.xMax)
						{
							if(Screen.height - Input.mousePosition.y <= rectGame_Vykos.yMax && Screen.height - Input.mousePosition.y >= rectGame_Vykos.yMin)
							{
								if(GUI.Button(rectGame_Vykos_hover, "", manager.gameDataRef.customBotonNormalVykos))
								{
									moverMenuHaciaDerecha = false;
									controlTiempo2= 0;
									xDesplazamiento = 0;
									inicializarJuego();
									manager.GetComponent<GameData>().IdEscenaActual = 3;
									manager.GetComponent<Assets.Code.Tutorial.GameDataTutorial>().tipoModalidadTutorial = 2;
									manager.SwitchState(new PlayStateSceneTutorial_2(manager));
								}
							}
							else
							{
								GUI.Button(rectGame_Vykos, "", manager.gameDataRef.customBotonNormalVykos);
							}
						}else
						{
							GUI.Button(rectGame_Vykos, "", manager.gameDataRef.customBotonNormalVykos);
						}
					}
					manager.gameDataRef.customBotonNormalG4R.normal.background = manager.gameDataRef.imgBotonNormalG4R;
					manager.gameDataRef.customBotonNormalG4R.hover.background = manager.gameDataRef.imgBotonSeleccG4R;
					if(moverMenuHaciaDerecha == true)
					{
						if(Input.mousePosition.x >= rectGame_G4r.xMin && Input.mousePosition.x <= rectGame_G4r.xMax)
						{
							if(Screen.height - Input.mousePosition.y <= rectGame_G4r.yMax && Screen.height - Input.mousePosition.y >= rectGame_G4r.yMin)
							{
								if(GUI.Button(rectGame_G4r_hover, "", manager.gameDataRef.customBotonNormalG4R))
								{
									moverMenuHaciaDerecha = false;
									controlTiempo2= 0;
									xDesplazamiento = 0;
									inicializarJuego();
									manager.GetComponent<GameData>().IdEscenaActual = 3;
									manager.GetComponent<Assets.Code.Tutorial.GameDataTutorial>().tipoModalidadTutorial = 3;
									manager.SwitchState(new PlayStateSceneTutorial_3(manager));
								}
							}
							else
							{
								GUI.Button(rectGame_G4r, "", manager.gameDataRef.customBotonNormalG4R);
							}
						}else
						{
							GUI.Button(rectGame_G4r, "", manager.gameDataRef.customBotonNormalG4R);
						}
					}
					manager.gameDataRef.customBotonNormalVolver.normal.background = manager.gameDataRef.imgBotonNormalVolver;
					manager.gameDataRef.customBotonNormalVolver.hover.background = manager.gameDataRef.imgBotonSeleccVolver;
					if(moverMenuHaciaDerecha == true)
					{
						if(Input.mousePosition.x >= rectGame_Back.xMin && Input.mousePosition.x <= rectGame_Back.xMax)
						{
							if(Screen.height - Input.mousePosition.y <= rectGame_Back.yMax && Screen.height - Input.mousePosition.y >= rectGame_Back.yMin)
							{
								if(GUI.Button(rectGame_Back_hover, "", manager.gameDataRef.customBotonNormalVolver))
								{
									moverMenuHaciaDerecha = false;
									xDesplazamiento = 0;
									controlTiempo2 = 0;
									// Back does not switch right away; it clears the interactive
									// flag so the following passes run the slide-out below.
									boto = 3;
								}
							}
							else
							{
								GUI.Button(rectGame_Back, "", manager.gameDataRef.customBotonNormalVolver);
							}
						}else
						{
							GUI.Button(rectGame_Back, "", manager.gameDataRef.customBotonNormalVolver);
						}
					}
					else
					{
						// A tutorial click also falls through to here in the same pass and draws
						// one slide-out frame. Only boto == 3 leads to TutorialState.
						MoverMenuDerecha();
						
						// Simplifies to xDesplazamiento >= width + 60, the same distance as the
						// slide-in. On an 800-wide screen the column reaches the right edge after
						// 104 steps.
						if(Screen.width -  widthButtonMenuPauseNew - 60 + xDesplazamiento >=Screen.width)
						{
							if(boto == 3)
							{
								moverMenuHaciaDerecha = true;
								xDesplazamiento = 0;
								controlTiempo2 = 0;
								manager.SwitchState(new TutorialState(manager));
							}
						}
					}
				}
			}else
			{
				// While Scene0 loads, the loading splash replaces the menu and the slide state
				// does not advance.
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
			}
		}
		
		private void inicializarJuego()
		{
			// Hides the GUI camera's object before gameplay, then notifies the camera controller
			// through OnGameSceneLoaded.
			manager.gameDataRef.camaraGUI.camera.gameObject.SetActive(false);
			manager.gameDataRef.player1.SetActive(true);
			manager.gameDataRef.player2.SetActive(true);
			manager.gameDataRef.player3.SetActive(true);
			manager.gameDataRef.player1.transform.position = new Vector3(0, 500, 0);
			manager.gameDataRef.player2.transform.position = new Vector3(0, 500, 0);
			manager.gameDataRef.player3.transform.position = new Vector3(0, 500, 0);
			manager.gameDataRef.player1.GetComponent<StatePlayer>().setEnergia(100);
			manager.gameDataRef.player2.GetComponent<StatePlayer>().setEnergia(100);
			manager.gameDataRef.player3.GetComponent<StatePlayer>().setEnergia(100);
			manager.gameDataRef.controlDeCamaras.OnGameSceneLoaded();
			// Turns off physics collisions between the CabezaG4R and Ignore Raycast layers.
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CabezaG4R"), LayerMask.NameToLayer("Ignore Raycast"));
		}
		
		void MoverMenuIzquierda()
		{
			// The threshold is tiny, so the offset grows by 3 pixels on nearly every call instead
			// of at a fixed speed over time.
			controlTiempo2 += Time.deltaTime;
			if(controlTiempo2 > 0.0001f)
			{
				xDesplazamiento += 3;
				controlTiempo2 = 0;
			}
			// Sizes scale from an 800x600 base: width 250 per 800 pixels, height 45 per 600. The
			// rows start two button heights above the vertical centre and step down by one height.
			// For example, at 800x600 the rows sit at y = 210, 255, 300, 345 and 390.
			float reductor = Screen.width/800f;
			widthButtonMenuPauseNew = 250*reductor;
			reductor = Screen.height/600f;
			heightButtonMenuPauseNew = 45*reductor;
			offset = heightButtonMenuPauseNew;
			rectGame_All = new Rect(Screen.width - xDesplazamiento, Screen.height/2 - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_All_hover = new Rect(Screen.width - xDesplazamiento-35, Screen.height/2 - heightButtonMenuPauseNew*2-5, widthButtonMenuPauseNew+75, heightButtonMenuPauseNew+15);
			rectGame_Sasha = new Rect(Screen.width - xDesplazamiento, Screen.height/2+offset - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Sasha_hover = new Rect(Screen.width - xDesplazamiento-35, Screen.height/2+offset - heightButtonMenuPauseNew*2-5, widthButtonMenuPauseNew+75, heightButtonMenuPauseNew+15);
			rectGame_Vykos = new Rect(Screen.width - xDesplazamiento, Screen.height/2+offset*2 - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Vykos_hover = new Rect(Screen.width - xDesplazamiento-35, Screen.height/2+offset*2 - heightButtonMenuPauseNew*2-5, widthButtonMenuPauseNew+75, heightButtonMenuPauseNew+15);
			rectGame_G4r = new Rect(Screen.width - xDesplazamiento, Screen.height/2+offset*3 - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_G4r_hover = new Rect(Screen.width - xDesplazamiento-35, Screen.height/2+offset*3 - heightButtonMenuPauseNew*2-5, widthButtonMenuPauseNew+75, heightButtonMenuPauseNew+15);
			rectGame_Back = new Rect(Screen.width - xDesplazamiento, Screen.height/2+offset*4 - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Back_hover = new Rect(Screen.width - xDesplazamiento-35, Screen.height/2+offset*4 - heightButtonMenuPauseNew*2-5, widthButtonMenuPauseNew+75, heightButtonMenuPauseNew+15);
			GUI.DrawTexture(rectGame_All,manager.gameDataRef.imgBotonNormalTutorialTodos,ScaleMode.StretchToFill);
			GUI.DrawTexture(rectGame_Sasha,manager.gameDataRef.imgBotonNormalSasha,ScaleMode.StretchToFill);
			GUI.DrawTexture(rectGame_Vykos,manager.gameDataRef.imgBotonNormalVykos,ScaleMode.StretchToFill);
			GUI.DrawTexture(rectGame_G4r,manager.gameDataRef.imgBotonNormalG4R,ScaleMode.StretchToFill);
			GUI.DrawTexture(rectGame_Back,manager.gameDataRef.imgBotonNormalVolver,ScaleMode.StretchToFill);
		}
		
		/// <summary>
		/// Mirrors MoverMenuIzquierda, starting from the resting x of width + 60 left of the right
		/// edge. It does not rebuild the hover rects, since the buttons are not clickable during
		/// the slide-out.
		/// </summary>
		void MoverMenuDerecha()
		{
			controlTiempo2 += Time.deltaTime;
			if(controlTiempo2 > 0.0001f)
			{
				xDesplazamiento += 3;
				controlTiempo2 = 0;
			}
			float reductor = Screen.width/800f;
			widthButtonMenuPauseNew = 250*reductor;
			reductor = Screen.height/600f;
			heightButtonMenuPauseNew = 45*reductor;
			offset = heightButtonMenuPauseNew;
			rectGame_All = new Rect(Screen.width - widthButtonMenuPauseNew - 60 + xDesplazamiento, Screen.height/2 - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Sasha = new Rect(Screen.width - widthButtonMenuPauseNew - 60 + xDesplazamiento, Screen.height/2+offset - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Vykos = new Rect(Screen.width - widthButtonMenuPauseNew - 60 + xDesplazamiento, Screen.height/2+offset*2 - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_G4r = new Rect(Screen.width - widthButtonMenuPauseNew - 60 + xDesplazamiento, Screen.height/2+offset*3 - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			rectGame_Back = new Rect(Screen.width- widthButtonMenuPauseNew - 60 + xDesplazamiento, Screen.height/2+offset*4 - heightButtonMenuPauseNew*2, widthButtonMenuPauseNew, heightButtonMenuPauseNew);
			GUI.DrawTexture(rectGame_All,manager.gameDataRef.imgBotonNormalTutorialTodos,ScaleMode.StretchToFill);
			GUI.DrawTexture(rectGame_Sasha,manager.gameDataRef.imgBotonNormalSasha,ScaleMode.StretchToFill);
			GUI.DrawTexture(rectGame_Vykos,manager.gameDataRef.imgBotonNormalVykos,ScaleMode.StretchToFill);
			GUI.DrawTexture(rectGame_G4r,manager.gameDataRef.imgBotonNormalG4R,ScaleMode.StretchToFill);
			GUI.DrawTexture(rectGame_Back,manager.gameDataRef.imgBotonNormalVolver,ScaleMode.StretchToFill);
		}
	}
}
