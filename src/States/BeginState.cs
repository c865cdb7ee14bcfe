/*
 * Runs the main menu: the constructor makes sure Scene0 is loaded, StateUpdate sets the cursor and
 * tells ControlSonidoBackGround whether the menu or a level load is active, and ShowIt makes
 * immediate-mode GUI calls to draw the menu on each call. The four buttons first slide in from the
 * right edge through MoverMenuIzquierda, then become clickable. Choosing Play, Help or Credits
 * stores the choice in boto and slides the column back out through MoverMenuDerecha. The switch to
 * TutorialState, HelpState or CreditsState happens only once the column has left the screen, while
 * Quit exits at once. ShowIt and both slide methods share the slide flags, xDesplazamiento,
 * controlTiempo2 and the button rectangles as fields.
 */
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Sonido;
using Assets.Code.Interfaces;
using Assets.Code.States;
using Assets.Code.Characters;


namespace Assets.Code.States
{
	public class BeginState : IStateBase
	{

		private StateManager manager;
		float controlTiempo;
		bool cambiarSplash;

		/// <summary>
		/// Button height: 45 units of an 800x600 layout scaled to the screen height, recomputed on
		/// every slide step.
		/// </summary>
		float heightButtonMenuPauseNew;

		//nueva versión botones dentro del juego		
		bool moverMenuHaciaDerecha;
		/// <summary>
		/// moverMenuHaciaDerecha above is true while the buttons are idle and clickable and false
		/// while they slide out; this flag is true while the slide-in is still running.
		/// </summary>
		bool moverMenuHaciaIzquierda;
		/// <summary>
		/// Pixels the column has moved in the current slide; reset to zero when a slide starts or
		/// ends.
		/// </summary>
		float xDesplazamiento;
		/// <summary>
		/// Time accumulated toward the next 3-pixel step.
		/// </summary>
		float controlTiempo2;
		
		//Rect		
		Rect rectGame_Play;
		/// <summary>
		/// Each _hover rectangle is its button grown by 35 px to the left, 5 px up, 75 px wider and
		/// 15 px taller, drawn while the pointer is over the normal rectangle.
		/// </summary>
		Rect rectGame_Play_hover;
		Rect rectGame_Help;
		Rect rectGame_Help_hover;
		Rect rectGame_Credit;
		Rect rectGame_Credit_hover;
		Rect rectGame_Quit;
		Rect rectGame_Boss;
		Rect rectGame_Tutorial;
		Rect rectGame_Quit_hover;
		
		/// <summary>
		/// Vertical spacing between buttons, equal to the button height once a slide method has
		/// run.
		/// </summary>
		float offset;
		float widthButtonMenuPauseNew;
		/// <summary>
		/// Button that started the slide-out: 1 Play, 2 Help, 3 Credits; read when the slide ends
		/// to pick the next state.
		/// </summary>
		int boto;
		public BeginState (StateManager managerRef)
		{
			manager = managerRef;
			// Entering the menu from another scene loads Scene0; while that load runs,
			// isLoadingLevel keeps StateUpdate and ShowIt in their loading branches.
			if(Application.loadedLevelName != "Scene0")
			{
				Application.LoadLevel("Scene0");
			}
			// Both flags true means: slide in first, then show clickable buttons.
			moverMenuHaciaDerecha = true;
			moverMenuHaciaIzquierda = true;
			controlTiempo2 = 0;
			xDesplazamiento = 0;

		}

		public void StateUpdate()
		{
			// Menu is reported to the background sound controller only when no level load is in
			// progress; during a load it gets None.
			if (!Application.isLoadingLevel)
			{
					Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
					manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.Menu;
			}
			else
			{
				manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.None;
			}

		}
		public void ShowIt()
		{
			// Both slide methods overwrite this with the button height before it is used for
			// layout.
			offset = 100;
			if(!Application.isLoadingLevel)
			{
				Cursor.SetCursor(manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);

				manager.gameDataRef.IdEscenaActual = 0;

				if(moverMenuHaciaIzquierda)
				{
					MoverMenuIzquierda();

					// The slide-in stops once the left edge is further from the right edge than
					// the button width plus a twentieth of the screen. At 800 px wide the width is
					// 250 and the margin 40 (integer division), so it stops when xDesplazamiento
					// reaches 291, after 97 steps, leaving the buttons at x = 509.
					if((Screen.width - xDesplazamiento) < (Screen.width-widthButtonMenuPauseNew-Screen.width/20))
					{
						moverMenuHaciaIzquierda = false;
						// Resetting xDesplazamiento does not move the buttons: the rectangles keep
						// the last values MoverMenuIzquierda computed, and the idle branch below
						// draws from them.
						controlTiempo2 = 0f;
						xDesplazamiento = 0f;


					}
				}
				else
				{

					//Boton1  JUGAR//
					manager.gameDataRef.customBotonNormalJugar.normal.background = manager.gameDataRef.imgBotonNormalJugar;
					manager.gameDataRef.customBotonNormalJugar.hover.background = manager.gameDataRef.imgBotonSeleccJugar;

					// Idle phase: the hit test is done by hand so that the enlarged hover
					// rectangle replaces the normal one.
					if(moverMenuHaciaDerecha == true)
					{
	
	
						if(Input.mousePosition.x >= rectGame_Play.xMin && Input.mousePosition.x <= rectGame_Play.xMax)
						{
							// Input.mousePosition has its origin at the bottom left and GUI
							// rectangles at the top left, so y is flipped with Screen.height
							// before comparing.
							if((Screen.height-Input.mousePosition.y) <= rectGame_Play.yMax)
							{
								if((Screen.height-Input.mousePosition.y) >= rectGame_Play.yMin)
								{
									// Only the enlarged button can report a click; the normal-size
									// GUI.Button calls below only draw, and their result is
									// ignored.
									if(GUI.Button(rectGame_Play_hover, "",manager.gameDataRef.customBotonNormalJugar))
									{
										// A click starts the slide-out instead of switching state
										// right away; boto remembers the target.
										moverMenuHaciaDerecha = false;
										
										xDesplazamiento = 0f;
										controlTiempo2 = 0f;
										boto = 1;
										
									}
								}
								else
								{
									GUI.Button(rectGame_Play, "",manager.gameDataRef.customBotonNormalJugar);
								}
							}
							else
							{
								GUI.Button(rectGame_Play, "",manager.gameDataRef.customBotonNormalJugar);
							}
						}
						else
						{
							GUI.Button(rectGame_Play, "",manager.gameDataRef.customBotonNormalJugar);
						}
					}
					else
					{
						// Slide-out phase: MoverMenuDerecha runs here and again in the Help and
						// Credits blocks, so xDesplazamiento can advance up to three steps per
						// ShowIt call.
						MoverMenuDerecha();
						// The column has left the screen once its left edge, screen width minus
						// button width minus 60 plus xDesplazamiento, reaches the screen width,
						// that is when xDesplazamiento >= width + 60. At 800 px wide that is 310.
						// Only the block whose number matches boto switches state.
						if(((Screen.width-widthButtonMenuPauseNew)+xDesplazamiento-60f) >= Screen.width && boto == 1)
						{
							// The flag is restored before SwitchState, so the Help and Credits
							// blocks later in this call draw idle buttons instead of stepping the
							// slide again.
							moverMenuHaciaDerecha = true;
							xDesplazamiento = 0f;
							controlTiempo2 = 0f;
							
							manager.SwitchState(new TutorialState(manager));	
						}
					}

					//Boton3  AYUDA//
					
					manager.gameDataRef.customBotonNormalAyuda.normal.background = manager.gameDataRef.imgBotonNormalAyuda;
					manager.gameDataRef.customBotonNormalAyuda.hover.background = manager.gameDataRef.imgBotonSeleccAyuda;
					

					if(moverMenuHaciaDerecha == true)
					{
						
						
						
						if(Input.mousePosition.x >= rectGame_Help.xMin && Input.mousePosition.x <= rectGame_Help.xMax)
						{
							if((Screen.height-Input.mousePosition.y) <= rectGame_Help.yMax)
							{
								if((Screen.height-Input.mousePosition.y) >= rectGame_Help.yMin)
								{
									if(GUI.Button(rectGame_Help_hover, "",manager.gameDataRef.customBotonNormalAyuda))
									{
										moverMenuHaciaDerecha = false;
										
										
										xDesplazamiento = 0f;
										controlTiempo2 = 0f;
										boto = 2;
										
									}
								}
								else
								{
									GUI.Button(rectGame_Help, "",manager.gameDataRef.customBotonNormalAyuda);
								}
							}
							else
							{
								GUI.Button(rectGame_Help, "",manager.gameDataRef.customBotonNormalAyuda);
							}
						}
						else
						{
							GUI.Button(rectGame_Help, "",manager.gameDataRef.customBotonNormalAyuda);
						}
					}
					else
					{
						MoverMenuDerecha();
						if(((Screen.width-widthButtonMenuPauseNew)+xDesplazamiento-60f) >= Screen.width && boto == 2)
						{
							moverMenuHaciaDerecha = true;
							xDesplazamiento = 0f;
							controlTiempo2 = 0f;
							
							manager.SwitchState(new HelpState(manager));	
						}
					}

					//Boton4  CREDITOS //
					
					manager.gameDataRef.customBotonNormalCreditos.normal.background = manager.gameDataRef.imgBotonNormalCreditos;
					manager.gameDataRef.customBotonNormalCreditos.hover.background = manager.gameDataRef.imgBotonSeleccCreditos;
					
					
					if(moverMenuHaciaDerecha == true)
					{
						
						
						
						if(Input.mousePosition.x >= rectGame_Credit.xMin && Input.mousePosition.x <= rectGame_Credit.xMax)
						{
							if((Screen.height-Input.mousePosition.y) <= rectGame_Credit.yMax)
							{
								if((Screen.height-Input.mousePosition.y) >= rectGame_Credit.yMin)
								{
									if(GUI.Button(rectGame_Credit_hover, "",manager.gameDataRef.customBotonNormalCreditos))
									{
										moverMenuHaciaDerecha = false;
										
										
										xDesplazamiento = 0f;
										controlTiempo2 = 0f;
										boto = 3;
										
									}
								}
								else
								{
									GUI.Button(rectGame_Credit, "",manager.gameDataRef.customBotonNormalCreditos);
								}
							}
							else
							{
								GUI.Button(rectGame_Credit, "",manager.gameDataRef.customBotonNormalCreditos);
							}
						}
						else
						{
							GUI.Button(rectGame_Credit, "",manager.gameDataRef.customBotonNormalCreditos);
						}
					}
					else
					{
						MoverMenuDerecha();
						if(((Screen.width-widthButtonMenuPauseNew)+xDesplazamiento-60f) >= Screen.width && boto == 3)
						{
							moverMenuHaciaDerecha = true;
							xDesplazamiento = 0f;
							controlTiempo2 = 0f;
							
							manager.SwitchState(new CreditsState(manager));	
						}
					}

					//Boton5  SALIR //
					
					manager.gameDataRef.customBotonNormalSalir.normal.background = manager.gameDataRef.imgBotonNormalSalir;
					manager.gameDataRef.customBotonNormalSalir.hover.background = manager.gameDataRef.imgBotonSeleccSalir;
					
					
					if(moverMenuHaciaDerecha == true)
					{
						
						
						
						if(Input.mousePosition.x >= rectGame_Quit.xMin && Input.mousePosition.x <= rectGame_Quit.xMax)
						{
							if((Screen.height-Input.mousePosition.y) <= rectGame_Quit.yMax)
							{
								if((Screen.height-Input.mousePosition.y) >= rectGame_Quit.yMin)
								{
									// Quit has no slide-out branch; a click exits the application
									// directly.
									if(GUI.Button(rectGame_Quit_hover, "",manager.gameDataRef.customBotonNormalSalir))
									{
										
										Application.Quit();
									}
								}
								else
								{
									GUI.Button(rectGame_Quit, "",manager.gameDataRef.customBotonNormalSalir);
								}
							}
							else
							{
								GUI.Button(rectGame_Quit, "",manager.gameDataRef.customBotonNormalSalir);
							}
						}
						else
						{
							GUI.Button(rectGame_Quit, "",manager.gameDataRef.customBotonNormalSalir);
						}
					}
				}
				
			
			}
			else
			{
				// While a level is loading, a full-screen splash texture replaces the menu.
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), manager.gameDataRef.loadingStateSplash2);
			}
				
		}

		/// <summary>
		/// Prepares a game session: hides the GUI camera's object, activates the three players,
		/// places each at height 500 above the origin with energy 100, lets controlDeCamaras react
		/// to the loaded scene, and turns off collisions between the layers CabezaG4R and Ignore
		/// Raycast.
		/// </summary>
		void inicializarJuego()
		{
			manager.gameDataRef.camaraGUI.camera.gameObject.SetActive(false);
			manager.gameDataRef.player1.SetActive(true);
			manager.gameDataRef.player2.SetActive(true);
			manager.gameDataRef.player3.SetActive(true);
			manager.gameDataRef.player1.transform.position = new Vector3(0,500,0);
			manager.gameDataRef.player2.transform.position = new Vector3(0,500,0);
			manager.gameDataRef.player3.transform.position = new Vector3(0,500,0);
			manager.gameDataRef.player1.GetComponent<StatePlayer>().setEnergia(100);
			manager.gameDataRef.player2.GetComponent<StatePlayer>().setEnergia(100);
			manager.gameDataRef.player3.GetComponent<StatePlayer>().setEnergia(100);
			manager.gameDataRef.controlDeCamaras.OnGameSceneLoaded();
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CabezaG4R"), LayerMask.NameToLayer("Ignore Raycast"));
		}

		/// <summary>
		/// Advances the slide-in one step, then rebuilds all four buttons and draws them as plain
		/// textures that cannot be clicked, with their left edge at Screen.width - xDesplazamiento.
		/// </summary>
		private void MoverMenuIzquierda()
		{
			
			controlTiempo2 += Time.deltaTime;
			// Time.deltaTime is the same for every call in a frame, and the 0.0001 s threshold is
			// nearly always met. In practice each call moves the column 3 px, so the speed follows
			// how often ShowIt runs rather than elapsed time.
			if(controlTiempo2 > 0.0001f)
			{
				xDesplazamiento += 3;
				controlTiempo2 = 0f;
			}
			
			
			
			
			
			float factorW;
			float factorH;
			
			// Sizes scale from an 800x600 reference: at 1600x900, factorW = 2 and factorH = 1.5,
			// so buttons are 500 by 67.5.
			factorW = Screen.width / 800f;
			
			widthButtonMenuPauseNew = 250f* factorW;
			factorH = Screen.height / 600f;
			
			heightButtonMenuPauseNew = 45f * factorH;
			
			offset = heightButtonMenuPauseNew;
			
			// The four buttons stack from H/2 - 2h in steps of h: at 600 px high, h = 45 and the
			// tops are 210, 255, 300 and 345.
			rectGame_Play = new Rect(Screen.width-xDesplazamiento,(Screen.height/2)-(heightButtonMenuPauseNew*2),widthButtonMenuPauseNew,heightButtonMenuPauseNew);
			rectGame_Play_hover = new Rect((Screen.width-xDesplazamiento)-35f,(Screen.height/2)-(heightButtonMenuPauseNew*2)-5f,widthButtonMenuPauseNew+75f,heightButtonMenuPauseNew+15f);
			
			rectGame_Help = new Rect(Screen.width-xDesplazamiento,((Screen.height/2)+(offset))-(heightButtonMenuPauseNew*2),widthButtonMenuPauseNew,heightButtonMenuPauseNew);
			
			rectGame_Help_hover = new Rect((Screen.width-xDesplazamiento)-35f,((Screen.height/2)+(offset))-(heightButtonMenuPauseNew*2)-5f,widthButtonMenuPauseNew+75f,heightButtonMenuPauseNew+15f);
			
			rectGame_Credit = new Rect((Screen.width-xDesplazamiento),((Screen.height/2)+(offset*2))-(heightButtonMenuPauseNew*2),widthButtonMenuPauseNew,heightButtonMenuPauseNew);
			
			rectGame_Credit_hover = new Rect((Screen.width-xDesplazamiento)-35f,((Screen.height/2)+(offset*2))-(heightButtonMenuPauseNew*2)-5f,widthButtonMenuPauseNew+75f,heightButtonMenuPauseNew+15f);
			
			rectGame_Quit = new Rect((Screen.width-xDesplazamiento),((Screen.height/2)+(offset*3))-(heightButtonMenuPauseNew*2),widthButtonMenuPauseNew,heightButtonMenuPauseNew);
			
			rectGame_Quit_hover = new Rect((Screen.width-xDesplazamiento)-35f,((Screen.height/2)+(offset*3))-(heightButtonMenuPauseNew*2)-5f,widthButtonMenuPauseNew+75f,heightButtonMenuPauseNew+15f);

			
			GUI.DrawTexture(rectGame_Play,manager.gameDataRef.imgBotonNormalJugar, ScaleMode.StretchToFill);
			
			
			GUI.DrawTexture(rectGame_Help,manager.gameDataRef.imgBotonNormalAyuda, ScaleMode.StretchToFill);
			
			
			GUI.DrawTexture(rectGame_Credit,manager.gameDataRef.imgBotonNormalCreditos, ScaleMode.StretchToFill);
			
			
			GUI.DrawTexture(rectGame_Quit,manager.gameDataRef.imgBotonNormalSalir, ScaleMode.StretchToFill);
			
		}

		/// <summary>
		/// Mirror of MoverMenuIzquierda for the slide-out: the column starts at screen width minus
		/// button width minus 60 and moves right by xDesplazamiento. Hover rectangles are not
		/// rebuilt, because the hit test is off while sliding.
		/// </summary>
		private void MoverMenuDerecha()
		{
			controlTiempo2 += Time.deltaTime;
			if(controlTiempo2 > 0.0001f)
			{
				xDesplazamiento += 3;
				controlTiempo2 = 0f;
			}
			
		
			
			float factorW;
			float factorH;

			factorW = Screen.width / 800f;

			widthButtonMenuPauseNew = 250f* factorW;
			factorH = Screen.height / 600f;
			
			heightButtonMenuPauseNew = 45f * factorH;
			
			offset = heightButtonMenuPauseNew;
			
			rectGame_Play = new Rect((Screen.width-widthButtonMenuPauseNew-60f)+xDesplazamiento,(Screen.height/2)-(heightButtonMenuPauseNew*2),widthButtonMenuPauseNew,heightButtonMenuPauseNew);
			
			rectGame_Help = new Rect((Screen.width-widthButtonMenuPauseNew-60f)+xDesplazamiento,((Screen.height/2)+(offset))-(heightButtonMenuPauseNew*2),widthButtonMenuPauseNew,heightButtonMenuPauseNew);
			
			rectGame_Credit = new Rect((Screen.width-widthButtonMenuPauseNew-60f)+xDesplazamiento,((Screen.height/2)+(offset*2))-(heightButtonMenuPauseNew*2),widthButtonMenuPauseNew,heightButtonMenuPauseNew);
			
			rectGame_Quit = new Rect((Screen.width-widthButtonMenuPauseNew-60f)+xDesplazamiento,((Screen.height/2)+(offset*3))-(heightButtonMenuPauseNew*2),widthButtonMenuPauseNew,heightButtonMenuPauseNew);


			GUI.DrawTexture(rectGame_Play,manager.gameDataRef.imgBotonNormalJugar, ScaleMode.StretchToFill);


			GUI.DrawTexture(rectGame_Help,manager.gameDataRef.imgBotonNormalAyuda, ScaleMode.StretchToFill);


			GUI.DrawTexture(rectGame_Credit,manager.gameDataRef.imgBotonNormalCreditos, ScaleMode.StretchToFill);


			GUI.DrawTexture(rectGame_Quit,manager.gameDataRef.imgBotonNormalSalir, ScaleMode.StretchToFill);

		}



	}
}
