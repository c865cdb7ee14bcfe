/*
 * Runs a four-button menu (Tutorial, level 1, level 2, Back) with Unity's immediate-mode GUI.
 * ShowIt first slides the buttons in from the right edge, then draws them as clickable buttons.
 * Tutorial and Back slide the menu out again before handing the StateManager a new state, while
 * the two level buttons set up the players through inicializarJuego and switch at once.
 * xDesplazamiento, controlTiempo2 and the two direction flags form the shared animation state and
 * are reset whenever a slide starts or ends. While a level is loading, ShowIt only draws a splash
 * and StateUpdate sets the music situation to None.
 */
using Assets.Code.Interfaces;
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Characters;

using Assets.Code.Sonido;

namespace Assets.Code.States
{
	public class TutorialState : IStateBase
	{
		private StateManager manager;

		/// <summary>
		/// Pixels moved in the current slide; it grows in 3-pixel steps and goes back to 0 when a
		/// slide starts or finishes.
		/// </summary>
		private float xDesplazamiento;

		/// <summary>
		/// Time gathered since the last 3-pixel step. The 0.0001 s threshold is far below a normal
		/// frame time, so in practice every pass with a positive frame delta moves the menu one
		/// step.
		/// </summary>
		private float controlTiempo2;

		/// <summary>
		/// True only during the slide-in. Nothing in this class sets it true again, so once the
		/// menu has arrived it stays interactive for this instance.
		/// </summary>
		private bool moverMenuHaciaIzquierda;

		/// <summary>
		/// True while the buttons take clicks; a click sets it false, which starts the slide-out
		/// for Tutorial and Back.
		/// </summary>
		private bool moverMenuHaciaDerecha;

		/// <summary>
		/// Normal-size rectangles, recomputed on each slide step and left at their last values
		/// while the menu rests; they double as the hover test areas.
		/// </summary>
		private Rect rectGame_Boss;

		private Rect rectGame_All;

		private Rect rectGame_Level1;

		private Rect rectGame_Back;

		/// <summary>
		/// Hover rectangles are 35 px further left, 5 px higher, 75 px wider and 15 px taller than
		/// the normal ones, and only the slide-in updates them.
		/// </summary>
		private Rect rectGame_Boss_hover;

		private Rect rectGame_All_hover;

		private Rect rectGame_Level1_hover;

		private Rect rectGame_Back_hover;

		/// <summary>
		/// 250 px at an 800 px wide screen, scaled in proportion to Screen.width.
		/// </summary>
		private float widthButtonMenuPauseNew;

		/// <summary>
		/// Equals the button height, so the four buttons stack with no gap between them.
		/// </summary>
		private float offset;

		/// <summary>
		/// 45 px at a 600 px tall screen, scaled in proportion to Screen.height.
		/// </summary>
		private float heightButtonMenuPauseNew;

		/// <summary>
		/// 1 after Tutorial and 3 after Back; it picks which state follows the slide-out.
		/// </summary>
		private int boto;

		public TutorialState(StateManager managerRef)
		{
			this.manager = managerRef;
			if (Application.loadedLevelName != "Scene0")
			{
				Application.LoadLevel("Scene0");
			}
			// Both flags start true: the slide-in runs first, and once it ends the buttons are
			// clickable.
			this.moverMenuHaciaDerecha = true;
			this.moverMenuHaciaIzquierda = true;
			this.controlTiempo2 = 0f;
			this.xDesplazamiento = 0f;
		}

		public void StateUpdate()
		{
			if (!Application.isLoadingLevel)
			{
				Cursor.SetCursor(this.manager.gameDataRef.imgCurNormal, Vector2.zero, CursorMode.Auto);
				this.manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.Menu;
			}
			else
			{
				this.manager.GetComponent<ControlSonidoBackGround>().dondeEstamos = situacionJuego.None;
			}
		}

		public void ShowIt()
		{
			if (!Application.isLoadingLevel)
			{
				if (this.moverMenuHaciaIzquierda)
				{
					this.MoverMenuIzquierda();
					// Stops when xDesplazamiento >= width + 60. At 1024 px wide the width is 320,
					// so it stops at 381 after 127 steps, leaving the left edge at 643.
					if ((float)Screen.width - this.xDesplazamiento <= (float)Screen.width - this.widthButtonMenuPauseNew - 60f)
					{
						this.moverMenuHaciaIzquierda = false;
					}
				}
				else
				{
					// The shared GUIStyle gets its normal and hover textures again before each
					// button is drawn.
					this.manager.gameDataRef.customBotonNormalTutorial.normal.background = this.manager.gameDataRef.imgBotonNormalTutorial;
					this.manager.gameDataRef.customBotonNormalTutorial.hover.background = this.manager.gameDataRef.imgBotonSeleccTutorial;
					if (this.moverMenuHaciaDerecha)
					{
						// Input.mousePosition has its origin at the bottom-left, while GUI rects
						// use the top-left, so y is flipped as Screen.height minus y before
						// testing the normal rect.
						if (Input.mousePosition.x >= this.rectGame_All.xMin && Input.mousePosition.x <= this.rectGame_All.xMax && (float)Screen.height - Input.mousePosition.y <= this.rectGame_All.yMax && (float)Screen.height - Input.mousePosition.y >= this.rectGame_All.yMin)
						{
							// Under the cursor the button is drawn enlarged in the hover rect, and
							// only this call's click result is acted on; the plain draw below
							// throws its return value away.
							if (GUI.Button(this.rectGame_All_hover, string.Empty, this.manager.gameDataRef.customBotonNormalTutorial))
							{
								this.moverMenuHaciaDerecha = false;
								this.controlTiempo2 = 0f;
								this.xDesplazamiento = 0f;
								this.boto = 1;
							}
						}
						else
						{
							GUI.Button(this.rectGame_All, string.Empty, this.manager.gameDataRef.customBotonNormalTutorial);
						}
					}
					else
					{
						// During the slide-out, both this branch and the Back branch call
						// MoverMenuDerecha, so each pass moves the menu twice, 6 px in all.
						this.MoverMenuDerecha();
						// True once xDesplazamiento >= width + 60, which puts the left edge at or
						// past the right side of the screen.
						if ((float)Screen.width - this.widthButtonMenuPauseNew - 60f + this.xDesplazamiento >= (float)Screen.width && this.boto == 1)
						{
							// The flags and counters are reset before switching, so the rest of
							// this pass runs with the flag true again.
							this.moverMenuHaciaDerecha = true;
							this.xDesplazamiento = 0f;
							this.controlTiempo2 = 0f;
							this.manager.SwitchState(new TutorialState2(this.manager));
						}
					}
					this.manager.gameDataRef.customBotonNormalLevel1.normal.background = this.manager.gameDataRef.imgBotonNormalLevel1;
					this.manager.gameDataRef.customBotonNormalLevel1.hover.background = this.manager.gameDataRef.imgBotonSeleccLevel1;
					if (this.moverMenuHaciaDerecha)
					{
						if (Input.mousePosition.x >= this.rectGame_Level1.xMin && Input.mousePosition.x <= this.rectGame_Level1.xMax && (float)Screen.height - Input.mousePosition.y <= this.rectGame_Level1.yMax && (float)Screen.height - Input.mousePosition.y >= this.rectGame_Level1.yMin)
						{
							if (GUI.Button(this.rectGame_Level1_hover, string.Empty, this.manager.gameDataRef.customBotonNormalLevel1))
							{
								this.moverMenuHaciaDerecha = false;
								this.controlTiempo2 = 0f;
								this.xDesplazamiento = 0f;
								// There is no slide-out for this button; the game is set up and
								// the state switched in this same pass.
								this.inicializarJuego();
								this.manager.gameDataRef.IdEscenaActual = 1;

								// The values 1 to 3 pick the matching scene-1 state. Any other
								// value switches nothing here.
								if (!this.manager.gameDataRef.mostrarTravelling)
								{
									switch (this.manager.gameDataRef.playerSeleccInicioJuego)
									{
										case 1:
											this.manager.SwitchState(new PlayStateScene1_1(this.manager));
											break;
										case 2:
											this.manager.SwitchState(new PlayStateScene1_2(this.manager));
											break;
										case 3:
											this.manager.SwitchState(new PlayStateScene1_3(this.manager));
											break;
									}
								}
								else
								{
									this.manager.SwitchState(new PlayStateScene1_5(this.manager));
								}
							}
						}
						else
						{
							GUI.Button(this.rectGame_Level1, string.Empty, this.manager.gameDataRef.customBotonNormalLevel1);
						}
					}
					this.manager.gameDataRef.customBotonNormalJugarLevel2.normal.background = this.manager.gameDataRef.imgBotonNormalJugarLevel2;
					this.manager.gameDataRef.customBotonNormalJugarLevel2.hover.background = this.manager.gameDataRef.imgBotonSeleccJugarLevel2;
					if (this.moverMenuHaciaDerecha)
					{
						// rectGame_Boss holds the level 2 button.
						if (Input.mousePosition.x >= this.rectGame_Boss.xMin && Input.mousePosition.x <= this.rectGame_Boss.xMax && (float)Screen.height - Input.mousePosition.y <= this.rectGame_Boss.yMax && (float)Screen.height - Input.mousePosition.y >= this.rectGame_Boss.yMin)
						{
							if (GUI.Button(this.rectGame_Boss_hover, string.Empty, this.manager.gameDataRef.customBotonNormalJugarLevel2))
							{
								this.moverMenuHaciaDerecha = false;
								this.controlTiempo2 = 0f;
								this.xDesplazamiento = 0f;
								this.inicializarJuego();
								this.manager.gameDataRef.IdEscenaActual = 2;
								this.manager.SwitchState(new PlayStateScene2_TravellingInicial(this.manager));
							}
						}
						else
						{
							GUI.Button(this.rectGame_Boss, string.Empty, this.manager.gameDataRef.customBotonNormalJugarLevel2);
						}
					}
					this.manager.gameDataRef.customBotonNormalVolver.normal.background = this.manager.gameDataRef.imgBotonNormalVolver;
					this.manager.gameDataRef.customBotonNormalVolver.hover.background = this.manager.gameDataRef.imgBotonSeleccVolver;
					if (this.moverMenuHaciaDerecha)
					{
						if (Input.mousePosition.x >= this.rectGame_Back.xMin && Input.mousePosition.x <= this.rectGame_Back.xMax && (float)Screen.height - Input.mousePosition.y <= this.rectGame_Back.yMax && (float)Screen.height - Input.mousePosition.y >= this.rectGame_Back.yMin)
						{
							if (GUI.Button(this.rectGame_Back_hover, string.Empty, this.manager.gameDataRef.customBotonNormalVolver))
							{
								this.moverMenuHaciaDerecha = false;
								this.xDesplazamiento = 0f;
								this.controlTiempo2 = 0f;
								this.boto = 3;
							}
						}
						else
						{
							GUI.Button(this.rectGame_Back, string.Empty, this.manager.gameDataRef.customBotonNormalVolver);
						}
					}
					else
					{
						// The slide-out for Back, sharing its animation with the Tutorial branch
						// above.
						this.MoverMenuDerecha();
						if ((float)Screen.width - this.widthButtonMenuPauseNew - 60f + this.xDesplazamiento >= (float)Screen.width && this.boto == 3)
						{
							this.moverMenuHaciaDerecha = true;
							this.xDesplazamiento = 0f;
							this.controlTiempo2 = 0f;
							this.manager.SwitchState(new BeginState(this.manager));
						}
					}
				}
			}
			else
			{
				// Stretches the loading image over the whole screen in place of the menu.
				GUI.DrawTexture(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height), this.manager.gameDataRef.loadingStateSplash2, ScaleMode.StretchToFill);
			}
		}

		/// <summary>
		/// Hides the GUI camera's object, then activates the three players, places them at (0, 500,
		/// 0) and sets their energy to 100. After that it tells controlDeCamaras the game scene is
		/// loaded and turns off collisions between the two named layers.
		/// </summary>
		private void inicializarJuego()
		{
			((Component)((Component)this.manager.gameDataRef.camaraGUI).camera).gameObject.SetActive(false);
			this.manager.gameDataRef.player1.SetActive(true);
			this.manager.gameDataRef.player2.SetActive(true);
			this.manager.gameDataRef.player3.SetActive(true);
			this.manager.gameDataRef.player1.transform.position = new Vector3(0f, 500f, 0f);
			this.manager.gameDataRef.player2.transform.position = new Vector3(0f, 500f, 0f);
			this.manager.gameDataRef.player3.transform.position = new Vector3(0f, 500f, 0f);
			this.manager.gameDataRef.player1.GetComponent<StatePlayer>().setEnergia(100f);
			this.manager.gameDataRef.player2.GetComponent<StatePlayer>().setEnergia(100f);
			this.manager.gameDataRef.player3.GetComponent<StatePlayer>().setEnergia(100f);
			this.manager.gameDataRef.controlDeCamaras.OnGameSceneLoaded();
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("CabezaG4R"), LayerMask.NameToLayer("Ignore Raycast"));
		}

		/// <summary>
		/// Each call takes at most one 3-pixel step, then rebuilds every rectangle from the screen
		/// size and draws plain textures, so no clicks register while the menu is moving.
		/// </summary>
		private void MoverMenuIzquierda()
		{
			this.controlTiempo2 += Time.deltaTime;
			if (this.controlTiempo2 > 0.0001f)
			{
				this.xDesplazamiento += 3f;
				this.controlTiempo2 = 0f;
			}
			// Example at 1024x768: both scale factors are 1.28, giving buttons 320 by 57.6.
			float num = (float)Screen.width / 800f;
			this.widthButtonMenuPauseNew = 250f * num;
			num = (float)Screen.height / 600f;
			this.heightButtonMenuPauseNew = 45f * num;
			this.offset = this.heightButtonMenuPauseNew;
			// The top edge is Screen.height/2, an integer division, minus two button heights,
			// which keeps the four-button column centred. At 768 px tall the buttons span 268.8 to
			// 499.2.
			this.rectGame_All = new Rect((float)Screen.width - this.xDesplazamiento, (float)(Screen.height / 2) - this.heightButtonMenuPauseNew * 2f, this.widthButtonMenuPauseNew, this.heightButtonMenuPauseNew);
			// The hover rects follow the same slide and are left where the slide-in ends.
			this.rectGame_All_hover = new Rect((float)Screen.width - this.xDesplazamiento - 35f, (float)(Screen.height / 2) - this.heightButtonMenuPauseNew * 2f - 5f, this.widthButtonMenuPauseNew + 75f, this.heightButtonMenuPauseNew + 15f);
			this.rectGame_Level1 = new Rect((float)Screen.width - this.xDesplazamiento, (float)(Screen.height / 2) + this.offset - this.heightButtonMenuPauseNew * 2f, this.widthButtonMenuPauseNew, this.heightButtonMenuPauseNew);
			this.rectGame_Level1_hover = new Rect((float)Screen.width - this.xDesplazamiento - 35f, (float)(Screen.height / 2) + this.offset - this.heightButtonMenuPauseNew * 2f - 5f, this.widthButtonMenuPauseNew + 75f, this.heightButtonMenuPauseNew + 15f);
			this.rectGame_Boss = new Rect((float)Screen.width - this.xDesplazamiento, (float)(Screen.height / 2) + this.offset * 2f - this.heightButtonMenuPauseNew * 2f, this.widthButtonMenuPauseNew, this.heightButtonMenuPauseNew);
			this.rectGame_Boss_hover = new Rect((float)Screen.width - this.xDesplazamiento - 35f, (float)(Screen.height / 2) + this.offset * 2f - this.heightButtonMenuPauseNew * 2f - 5f, this.widthButtonMenuPauseNew + 75f, this.heightButtonMenuPauseNew + 15f);
			this.rectGame_Back = new Rect((float)Screen.width - this.xDesplazamiento, (float)(Screen.height / 2) + this.offset * 3f - this.heightButtonMenuPauseNew * 2f, this.widthButtonMenuPauseNew, this.heightButtonMenuPauseNew);
			this.rectGame_Back_hover = new Rect((float)Screen.width - this.xDesplazamiento - 35f, (float)(Screen.height / 2) + this.offset * 3f - this.heightButtonMenuPauseNew * 2f - 5f, this.widthButtonMenuPauseNew + 75f, this.heightButtonMenuPauseNew + 15f);
			GUI.DrawTexture(this.rectGame_All, this.manager.gameDataRef.imgBotonNormalTutorial, ScaleMode.StretchToFill);
			GUI.DrawTexture(this.rectGame_Level1, this.manager.gameDataRef.imgBotonNormalLevel1, ScaleMode.StretchToFill);
			GUI.DrawTexture(this.rectGame_Boss, this.manager.gameDataRef.imgBotonNormalJugarLevel2, ScaleMode.StretchToFill);
			GUI.DrawTexture(this.rectGame_Back, this.manager.gameDataRef.imgBotonNormalVolver, ScaleMode.StretchToFill);
		}

		/// <summary>
		/// Starts from the resting spot Screen.width - width - 60 and moves right by
		/// xDesplazamiento. Only the normal rects are updated, since no buttons are drawn while the
		/// menu slides out.
		/// </summary>
		private void MoverMenuDerecha()
		{
			this.controlTiempo2 += Time.deltaTime;
			if (this.controlTiempo2 > 0.0001f)
			{
				this.xDesplazamiento += 3f;
				this.controlTiempo2 = 0f;
			}
			float num = (float)Screen.width / 800f;
			this.widthButtonMenuPauseNew = 250f * num;
			num = (float)Screen.height / 600f;
			this.heightButtonMenuPauseNew = 45f * num;
			this.offset = this.heightButtonMenuPauseNew;
			this.rectGame_All = new Rect((float)Screen.width - this.widthButtonMenuPauseNew - 60f + this.xDesplazamiento, (float)(Screen.height / 2) - this.heightButtonMenuPauseNew * 2f, this.widthButtonMenuPauseNew, this.heightButtonMenuPauseNew);
			this.rectGame_Level1 = new Rect((float)Screen.width - this.widthButtonMenuPauseNew - 60f + this.xDesplazamiento, (float)(Screen.height / 2) + this.offset - this.heightButtonMenuPauseNew * 2f, this.widthButtonMenuPauseNew, this.heightButtonMenuPauseNew);
			this.rectGame_Boss = new Rect((float)Screen.width - this.widthButtonMenuPauseNew - 60f + this.xDesplazamiento, (float)(Screen.height / 2) + this.offset * 2f - this.heightButtonMenuPauseNew * 2f, this.widthButtonMenuPauseNew, this.heightButtonMenuPauseNew);
			this.rectGame_Back = new Rect((float)Screen.width - this.widthButtonMenuPauseNew - 60f + this.xDesplazamiento, (float)(Screen.height / 2) + this.offset * 3f - this.heightButtonMenuPauseNew * 2f, this.widthButtonMenuPauseNew, this.heightButtonMenuPauseNew);
			// Only textures are drawn here, so the menu stays inert until the state switches.
			GUI.DrawTexture(this.rectGame_All, this.manager.gameDataRef.imgBotonNormalTutorial, ScaleMode.StretchToFill);
			GUI.DrawTexture(this.rectGame_Level1, this.manager.gameDataRef.imgBotonNormalLevel1, ScaleMode.StretchToFill);
			GUI.DrawTexture(this.rectGame_Boss, this.manager.gameDataRef.imgBotonNormalJugarLevel2, ScaleMode.StretchToFill);
			GUI.DrawTexture(this.rectGame_Back, this.manager.gameDataRef.imgBotonNormalVolver, ScaleMode.StretchToFill);
		}
	}
}
