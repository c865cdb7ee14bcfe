using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Assets.Code.Mouse;
using Assets.Code.Camaras;
using Assets.Code.Otros;

namespace Assets.Code.Data 
{
	/// <summary>
	/// Central scene store. Start finds the players and sibling scripts and works every GUI
	/// rectangle out from Screen.width/height once, so the layout does not follow later changes in
	/// resolution.
	/// </summary>
	public class GameData : MonoBehaviour 
	{
		//	OBJETOS
		public GameObject 		FonsMenu;
		public GameObject 		Characters;

		// Menu precious.
		public bool mostrarVideoInicial     	 = false;
		public bool mostrarTravelling 		 	 = false;
		public bool mostrarPreparacionLevel2     = false;
		public int  playerSeleccInicioJuego;

		//	INVENTARIO PLAYERS
		public Otros.tipoItem[] tSlotsP1;
		public Otros.tipoItem[] tSlotsP2;
		public Otros.tipoItem[] tSlotsP3;
		public Otros.tipoItem[] tSlotsP3Secundary;

		/****************** IMAGENES EN DISCO ***********************************/
		public Texture2D beginStateSplash;
		public Texture2D beginStateSplash2;
		public Texture2D helpStateSplash;
		public Texture2D creditsStateSplash;
		public Texture2D keysStateSplash;

		public Texture2D charactersStateSplashSasha;
		public Texture2D charactersStateSplashVykos;
		public Texture2D charactersStateSplashG4R;

		public Texture2D tutotialStateSplash;
		public Texture2D lostStateSplash;
		public Texture2D wonStateSplash;
		public Texture2D loadingStateSplash1;
		public Texture2D loadingStateSplash2;
		public Texture2D loadingStateSplash3;
				
		//LEVEL1
		public Texture2D[] loadingBackgroundSplash1;
		public Texture2D loadingNubesSplash1;
		public Texture2D loadingIslaBaseSplash1;
		public Texture2D loadingPlayerSplash1;
		public Texture2D loadingIslasSplash1;

		//LEVEL2
		public Texture2D[] loadingBackgroundSplash2;
		public Texture2D loadingNubesSplash2;
		public Texture2D loadingIslaBaseSplash2;
		public Texture2D loadingPlayerSplash2;
		public Texture2D loadingIslasSplash2;

		//LEVEL3	
		public Texture2D[] loadingBackgroundSplash3;
		public Texture2D loadingNubesSplash3;
		public Texture2D loadingIslaBaseSplash3;
		public Texture2D loadingPlayerSplash3;
		public Texture2D loadingIslasSplash3;
		//*********************************************************


		//PAUSE STATE
		public Texture2D screenState_Pause;

		//Labels.
		public Texture2D labelSkipTravelling;
		public Texture2D labelSkipVideo;

		//	CAMARAS
		[HideInInspector]
		public int playerSeleccionado;						//	Variable para gestionar la seleccion de player.
		[HideInInspector]
		public bool seleccionMultipleHabilitada;					//	Variable para gestionar los 'linked cameras'.
		[HideInInspector]			
		public bool [] tPlayerSeleccionado;

		//	ESCENA
		[HideInInspector]
		public int IdEscenaActual;								//	Variable para saber la escena actual.

		//	PLAYERS
		public GameObject player0;
		public GameObject player1;
		public GameObject player2;
		public GameObject player3;
		public GameObject playerTravelling;						//	Nota: No debe tener script 'Pathhouse'.

		//	SCRIPTS
		public CamerasController 	controlDeCamaras;
		public Camera				camaraGUI;
		public ControlMouse			mouseController;

		//	INTERFAZ
		//	posiciones GUI con sus rectangulos de detección del 'mouse'		
		[HideInInspector]
		public GUIStyle customBotonNormalAyuda;
		[HideInInspector]
		public GUIStyle customBotonNormalCreditos;
		[HideInInspector]
		public GUIStyle customBotonNormalG4R;
		[HideInInspector]
		public GUIStyle customBotonNormalJugar;
		[HideInInspector]
		public GUIStyle customBotonNormalJugarLevel2;
		[HideInInspector]
		public GUIStyle customBotonNormalLevel1;
		[HideInInspector]
		public GUIStyle customBotonNormalTutorial;
		[HideInInspector]
		public GUIStyle customBotonNormalPersonajes;
		[HideInInspector]
		public GUIStyle customBotonNormalSalir;
		[HideInInspector]
		public GUIStyle customBotonNormalSasha;
		[HideInInspector]
		public GUIStyle customBotonNormalTeclado;
		[HideInInspector]
		public GUIStyle customBotonNormalVolver;
		[HideInInspector]
		public GUIStyle customBotonNormalVykos;
		[HideInInspector]
		public GUIStyle customBotonNormalVolverMenuPrincipal;
		[HideInInspector]
		public GUIStyle customBotonNormalTutorialTodos;
		[HideInInspector]
		public GUIStyle customBotonNormalTutorialSasha;
		[HideInInspector]
		public GUIStyle customBotonNormalTutorialVykos;
		[HideInInspector]
		public GUIStyle customBotonNormalTutorialG4R;
		[HideInInspector]
		public GUIStyle customButtonContinuar_Pause;
		[HideInInspector]
		public GUIStyle customButtonRestartLevel_Pause;
		[HideInInspector]
		public GUIStyle customButtonIrMenu_Pause;
		[HideInInspector]
		public GUIStyle customButtonSalir_Pause;
		[HideInInspector]
		public GUIStyle customButton1;
		[HideInInspector]
		public GUIStyle customButton2;
		[HideInInspector]
		public GUIStyle customButton3;
		[HideInInspector]
		public GUIStyle customButtonMap;
		[HideInInspector]
		public GUIStyle customButtonRestaurarDistanciaCamara;
		[HideInInspector]
		public GUIStyle customButtonSubirInclinacionCamara;
		[HideInInspector]
		public GUIStyle customButtonBajarInclinacionCamara;
		[HideInInspector]
		public GUIStyle customButtonMenuPrincipal;
		[HideInInspector]
		public GUIStyle customButtonItem0;
		[HideInInspector]
		public GUIStyle customButtonItem1;
		[HideInInspector]
		public GUIStyle customButtonItem2;
		[HideInInspector]
		public GUIStyle customButtonItem3;
		[HideInInspector]
		public GUIStyle customButtonItem4;
		[HideInInspector]
		public GUIStyle customButtonItem5;
		[HideInInspector]
		public GUIStyle customButtonItem6;
		[HideInInspector]
		public GUIStyle customButtonItem7;
		[HideInInspector]
		public GUIStyle customButtonItem8;
		[HideInInspector]
		public GUIStyle customButtonItem9;

		//	IMAGENES (en disco) de los botones del 'customStyle'
		public Texture2D imgBotonNormalAyuda;
		public Texture2D imgBotonNormalCreditos;
		public Texture2D imgBotonNormalG4R;
		public Texture2D imgBotonNormalJugar;
		public Texture2D imgBotonNormalJugarLevel2;
		public Texture2D imgBotonNormalLevel1;
		public Texture2D imgBotonNormalTutorial;
		public Texture2D imgBotonNormalPersonajes;
		public Texture2D imgBotonNormalSalir;
		public Texture2D imgBotonNormalSasha;
		public Texture2D imgBotonNormalTeclado;
		public Texture2D imgBotonNormalVolver;
		public Texture2D imgBotonNormalVykos;
		public Texture2D imgBotonNormalVolverMenuPrincipal;
		public Texture2D imgBotonNormalTutorialTodos;
		public Texture2D imgBotonNormalTutorialSasha;
		public Texture2D imgBotonNormalTutorialVykos;
		public Texture2D imgBotonNormalTutorialG4R;
		public Texture2D imgBotonSeleccAyuda;
		public Texture2D imgBotonSeleccCreditos;
		public Texture2D imgBotonSeleccG4R;
		public Texture2D imgBotonSeleccJugar;
		public Texture2D imgBotonSeleccJugarLevel2;
		public Texture2D imgBotonSeleccLevel1;
		public Texture2D imgBotonSeleccTutorial;
		public Texture2D imgBotonSeleccPersonajes;
		public Texture2D imgBotonSeleccSalir;
		public Texture2D imgBotonSeleccSasha;
		public Texture2D imgBotonSeleccTeclado;
		public Texture2D imgBotonSeleccVolver;
		public Texture2D imgBotonSeleccVykos;
		public Texture2D imgBotonSeleccVolverMenuPrincipal;
		public Texture2D imgBotonSeleccTutorialTodos;
		public Texture2D imgBotonSeleccTutorialSasha;
		public Texture2D imgBotonSeleccTutorialVykos;
		public Texture2D imgBotonSeleccTutorialG4R;
		public Texture2D imgPlayer1SelectAlarm;
		public Texture2D imgPlayer1NOSelectAlarm;
		public Texture2D imgPlayer1SelectNOAlarm;
		public Texture2D imgPlayer1NOSelectNOAlarm;
		public Texture2D imgPlayer2SelectAlarm;
		public Texture2D imgPlayer2NOSelectAlarm;
		public Texture2D imgPlayer2SelectNOAlarm;
		public Texture2D imgPlayer2NOSelectNOAlarm;
		public Texture2D imgPlayer3SelectAlarm;
		public Texture2D imgPlayer3NOSelectAlarm;
		public Texture2D imgPlayer3SelectNOAlarm;
		public Texture2D imgPlayer3NOSelectNOAlarm;

		public Texture2D imgBrujula;
		public Texture2D imgMostrarMap;
		public Texture2D imgRestaurarDistanciaCamara;
		public Texture2D imgSubirInclinacionCamara;
		public Texture2D imgBajarInclinacionCamara;
		public Texture2D imgMap2D;
		public Texture2D imgPlayer1Map2D;
		public Texture2D imgPlayer2Map2D;
		public Texture2D imgPlayer3Map2D;
		public Texture2D imgDestinoFinalMap2D;
		public Texture2D imgPlayerLocalizado;
		public Texture2D imgItemBase;
		public Texture2D imgItemBasePlayer1;
		public Texture2D imgItemBasePlayer2;
		public Texture2D imgItemBasePlayer3;
		public Texture2D imgItemBaseBarEnergyPlayer1;
		public Texture2D imgItemBaseBarEnergyPlayer2;
		public Texture2D imgItemBaseBarEnergyPlayer3;
		public Texture2D imgItem2DUnselected;	// Seria los cuadros que aparecen en la parte baja de la pantalla
		public Texture2D imgItem2DSelected;		// cuando se ha seleccionado un item.
		public List<Texture2D> imgItemBottles;
		public List<Texture2D> imgItemQuesoSelected;
		public List<Texture2D> imgItemQuesoUnselected;
		public List<Texture2D> imgItemBombGasSelected;
		public List<Texture2D> imgItemBombGasUnselected;
		public List<Texture2D> imgItemCarpetBombSelected;
		public List<Texture2D> imgItemCarpetBombUnselected;
		public List<Texture2D> imgItemTorretaSelected;
		public List<Texture2D> imgItemTorretaUnselected;
		public List<Texture2D> imgItemCepoSelected;
		public List<Texture2D> imgItemCepoUnselected;
		

		// ------ ITEMS DISHABILITADOS ---------------------//
		// Items disponibles en Player 2 y 3
		public Texture2D imgItemTeletransporteDeshabilitada;
		public Texture2D imgItemGun1Deshabilitada;
		public Texture2D imgItemGun2Deshabilitada;

		// Items disponibles en Player 1
		public Texture2D imgItemInvisibleDeshabilitada;
		public Texture2D imgItemHipnosisDeshabilitada;
		public Texture2D imgItemHamelinDeshabilitada;

		// items disponibles en Player 3
		public Texture2D imgItemFastRunDeshabilitada;
		public Texture2D imgItemCampoCurativoDeshabilitada;
		public Texture2D imgItemFlyDeshabilitada;
		public Texture2D imgItemSaltoDeshabilitada;
		public Texture2D imgItemPiedraDeshabilitada;
		// --------------------------------------------------//

		public Texture2D imgItemKeyCardActivo;
		public Texture2D imgItemKeyCardDesactivado;
		public Texture2D imgItemHologramaDeshabilitada;
		public Texture2D imgItemMissileDeshabilitada;
		public Texture2D imgItemCarpetBombDeshabilitada;
		public Texture2D imgItemCarpetBombDetonador;
		public Texture2D imgItemAcoplar;
		public Texture2D imgItemDesacoplar;
		public Texture2D imgItemTorreta;
		public Texture2D imgItemTorretaDeshabilitada;
		public Texture2D imgItemPunchGround;
		
		//EL ORDEN DE LOS ITEMS TIENE QUE SER ESPECIFICO
		public Texture2D[] tImgItemsSelected;
		public Texture2D[] tImgItemsUnselected;

		public Texture2D imgBarSlot;
		public Texture2D imgBarFrameSlot;
		public Texture2D imgBarSlotBackground;

		public ArrayList listaRectGUI;	// Lista con las pocisiones en pantalla de aquellos elementos que aparecerán en el GUI
		public Texture2D imgBotonMenuPrincipal;
		public Texture2D imgBotonMenuPrincipalSelecc;

		//PAUSE STATE
		public Texture2D imgFondoPantalla_Pause;
		public Texture2D imgButtonContinuar_Pause_Selecc;
		public Texture2D imgButtonContinuar_Pause_NO_Selecc;
		public Texture2D imgButtonRestartLevel_Pause_Selecc;
		public Texture2D imgButtonRestartLevel_Pause_NO_Selecc;
		public Texture2D imgButtonIrMenu_Pause_Selecc;
		public Texture2D imgButtonIrMenu_Pause_NO_Selecc;
		public Texture2D imgButtonSalir_Pause_Selecc;
		public Texture2D imgButtonSalir_Pause_NO_Selecc;

		//	CURSORES
		public Texture2D imgCurManoCerrada;
		public Texture2D imgCurManoAbierta;
		public Texture2D imgCurNormal;
		public Texture2D imgCurLoading;
		public Texture2D imgCurPuntoMira1;
		public Texture2D imgCurPuntoMira2;
		
		//CERRAMOS LAS BARRAS
		[HideInInspector]	public posGUI	rectSwitchPlayer1;
		[HideInInspector]	public posGUI	rectSwitchPlayer2;
		[HideInInspector]	public posGUI	rectSwitchPlayer3;
		[HideInInspector]	public Rect		posMiniBarraEnergiaPlayer1;
		[HideInInspector]	public Rect		posMiniBarraEnergiaPlayer2;
		[HideInInspector]	public Rect 	posMiniBarraEnergiaPlayer3;

		[HideInInspector]
		public posGUI	rectBotonSubirInclinacionCamara;
		[HideInInspector]
		public posGUI	rectBotonBajarInclinacionCamara;
		[HideInInspector]
		public posGUI	rectBotonMenuPrincipal;
		[HideInInspector]
		public posGUI	rectBotonMenuPrincipal_hover;
		[HideInInspector]
		public posGUI	rectItemBase;
		[HideInInspector]
		public posGUI	rectItemBasePlayer;
		[HideInInspector]
		public posGUI	rectItemBaseBarEnergy;
		[HideInInspector]		
		public posGUI	rectItem0;
		[HideInInspector]	public posGUI	rectItem1;
		[HideInInspector]	public posGUI	rectItem2;
		[HideInInspector]	public posGUI	rectItem3;
		[HideInInspector]	public posGUI	rectItem4;
		[HideInInspector]	public posGUI	rectItem5;
		[HideInInspector]	public posGUI	rectItem6;
		[HideInInspector]	public posGUI	rectItem7;
		[HideInInspector]	public posGUI	rectItem8;
		[HideInInspector]	public posGUI	rectItem9;

		//PAUSE STATE
		[HideInInspector]
		public Rect rectResumeGame_Pause;
		[HideInInspector]
		public Rect	rectResumeGame_Pause_hover;

		[HideInInspector]
		public Rect	rectRestartLevel_Pause;
		[HideInInspector]
		public Rect	rectQuitToMainMenu_Pause;
		[HideInInspector]
		public Rect	rectQuitToDesktop_Pause;
		[HideInInspector]
		public Rect	rectRestartLevel_Pause_hover;
		[HideInInspector]
		public Rect	rectQuitToMainMenu_Pause_hover;
		[HideInInspector]
		public Rect	rectQuitToDesktop_Pause_hover;

		//	IMAGENES(en disco) con indicacion, barras, items, ....
		public Texture2D imgEnergyMiniBarPlayer1;
		public Texture2D imgEnergyMiniBarPlayer2;
		public Texture2D imgEnergyMiniBarPlayer3;
		
		public Texture2D imgEnergyBarPlayer1;
		public Texture2D imgEnergyBarPlayer2;
		public Texture2D imgEnergyBarPlayer3;
		public Texture2D imgEnergyBarEnemy;
		public Texture2D imgEnergyBarFrame;
		public Texture2D imgEnergyBarBackground;
		
		public Texture2D imgLabelPlayer1;
		public Texture2D imgLabelPlayer2;
		public Texture2D imgLabelPlayer3;
		public Texture2D imgLabelBullet;
		public Texture2D imgLabelItemBottle;
		public Texture2D imgLabelPalanca;
		public Texture2D imgLabelLock;
		public Texture2D imgLabelEscondite;
		public Texture2D imgLabelTirolina;
		public Texture2D imgLabelMunitionGun1;
		public Texture2D imgLabelMunitionGun2;
		public Texture2D imgLabelMissile;
		public Texture2D imgLabelCepo;
		public Texture2D imgLabelBombGas;
		public Texture2D imgLabelCheese;
		public Texture2D imgLabelCofre;
		public Texture2D imgLabelDisfraz;
		public Texture2D imgLabelTorreta;
		public Texture2D imgLabelRock;
		public Texture2D imgLabelCarpetBomb;
		public Texture2D imgLabelKeyCard;
		public Texture2D imgLabelEnemy;
		public Texture2D imgLabelCristal;
		public Texture2D imgBallBossEnergy;

		//	PARTICULAS
		[HideInInspector]
		public GameObject efectHitBullet; 							//	Nota: Estos elementos ademas de ser necesarios en mas de un script, se cargan
		[HideInInspector]
		public GameObject efectCatchBottle; 						//	mediante 'Resources' de esta forma los optimizamos.

		//ESTADO DEL JUEGO
		[HideInInspector]
		public ArrayList listaEnemigos;							//	Nos ahorramos uns porrón de codigo usando esto para la logica de los GUI.
		[HideInInspector]
		public GameObject boss;

		public ControlTravelling[]		tTravellingFinalLevel1;
		private bool gameOver;

		//ESTADOS CINEMATICAS
		private byte estadoLevel2;

		// En vez de gastar un iTween para mover a jugador, lo preparo desatendido y me largo.

		[HideInInspector]
		public Transform[] trayectoriaPlayer1Level2Preparacion;

		[HideInInspector]
		public Transform[] trayectoriaPlayer2Level2Preparacion;

		[HideInInspector]
		public Transform[] trayectoriaPlayer3Level2Preparacion;

		//Loading TextBox:
		[HideInInspector]
		public MostrarLoadingScreen		load;
		public Texture2D imgTextBox1;

		//para el 'nodo'
		public List<GameObject> cameras;


		// ---- FUNCIONES DE INICIALIZACIÓN ----
		void Start () 
		{
			// Start resets the selection and game-over state on every scene load of this
			// component.
			gameOver = false;
			seleccionMultipleHabilitada = false;
			// There is one flag per tag Player0..Player3, so a player index used as an array index
			// must be 0..3.
			tPlayerSeleccionado = new bool[4];
			
			// Si esto da error, es que no ha iniciado los player de manera correcta.
			player0 	= GameObject.FindGameObjectWithTag("Player0");
			player1 	= GameObject.FindGameObjectWithTag("Player1");
			player2 	= GameObject.FindGameObjectWithTag("Player2");
			player3 	= GameObject.FindGameObjectWithTag("Player3");
			playerTravelling = GameObject.FindGameObjectWithTag("Travelling");

			//	ESCENA
			IdEscenaActual = 0; // La idea es que todas las escenas en su posicion '0' el 'GameData' se sepa su id
		
			// ASIGNAMOS LOS SCRIPT
			controlDeCamaras	= this.gameObject.GetComponent<CamerasController>();
			mouseController		= this.gameObject.GetComponent<ControlMouse>();

			// -- Valores de referencia --//
			int xSize 		=  500;
			int ySize 		=  200;
			int xOffset		=  212;
			int yOffset		=   95;
			int xBarSize	=  156;
			int yBarSize	=   34;

			// Header width is 350/3000 of the screen width with a floor of 150 px. At 1920 wide:
			// 1920*350/3000 = 224. At 1280 wide: 149, which is raised to 150.
			int xSizeNormalized 	= Screen.width * 350 / 3000;
			if(xSizeNormalized < 150)
			{
				xSizeNormalized = 150;
			}
			// Every size below is scaled from the 500x200 reference header by the clamped width,
			// so proportions hold. The product comes before the division so integer truncation
			// loses at most 1 px. At width 224: y = 200*224/500 = 89.
			int ySizeNormalized 	= ySize * xSizeNormalized / xSize;
			// The offsets and bar sizes keep the reference ratios. At 224x89: xOffset 94, yOffset
			// 42, bar 69x15.
			int xOffsetNormalized	= xSizeNormalized * xOffset / xSize;
			// This scales by the already truncated height, not by the width, so it stays
			// consistent with the drawn header.
			int yOffsetNormalized	= ySizeNormalized * yOffset / ySize;
			int xBarSizeNormalized	= xSizeNormalized * xBarSize / xSize;
			int yBarSizeNormalized	= ySizeNormalized * yBarSize / ySize;
			//	CABEZERAS: Separo el indicador de energia (xOffset & yOffset), de las cabeceras de los players
			rectSwitchPlayer1.rect 	= new Rect(5.0f ,0.0f,  	xSizeNormalized,ySizeNormalized);
			rectSwitchPlayer2.rect 	= new Rect(5.0f ,ySizeNormalized + 5,  	xSizeNormalized,ySizeNormalized);
			rectSwitchPlayer3.rect 	= new Rect(5.0f ,ySizeNormalized + ySizeNormalized + 10,  	xSizeNormalized,ySizeNormalized);

			//	BARRA DE ENERGIA:
			posMiniBarraEnergiaPlayer1 = new Rect(rectSwitchPlayer1.rect.x + xOffsetNormalized ,	rectSwitchPlayer1.rect.y + yOffsetNormalized, 	xBarSizeNormalized, yBarSizeNormalized);
			posMiniBarraEnergiaPlayer2 = new Rect(rectSwitchPlayer2.rect.x + xOffsetNormalized ,	rectSwitchPlayer2.rect.y + yOffsetNormalized, 	xBarSizeNormalized, yBarSizeNormalized);
			posMiniBarraEnergiaPlayer3 = new Rect(rectSwitchPlayer3.rect.x + xOffsetNormalized ,	rectSwitchPlayer3.rect.y + yOffsetNormalized, 	xBarSizeNormalized, yBarSizeNormalized);

			//	BARRA DE INCLINACION DE CAMARA
			rectBotonSubirInclinacionCamara.rect 	= new Rect(Screen.width - 50.0f,  100.0f, 50.0f, 50.0f);
			rectBotonBajarInclinacionCamara.rect 	= new Rect(Screen.width - 50.0f,  150.0f, 50.0f, 50.0f);
			
			//	BOTON MENÚ PRINCIPAL
			int originalWidth	= 150;
			// The main menu button width is 150/3000 of the screen width, never under 150. It only
			// grows past 150 on screens wider than 3000 px, so at 1920 it stays 150.
			int widthButton 	= Screen.width * originalWidth / 3000;
			if(widthButton < originalWidth)
			{
				widthButton = originalWidth;
			}
			// The height keeps a 2.75:1 ratio, truncated: 150/2.75 = 54.5, so the height is 54.
			int heightButton	= (int)((widthButton) / 2.75);
			// The button sits in the bottom-right corner. At 1920x1080 it is (1770, 1026, 150,
			// 54).
			rectBotonMenuPrincipal.rect 		= new Rect(Screen.width - widthButton,  Screen.height - heightButton, widthButton, heightButton);
			// The hover rect is larger than the normal one and reaches 25 px further left and 15
			// px higher, so the highlight overlaps it.
			rectBotonMenuPrincipal_hover.rect	= new Rect(Screen.width - widthButton - 25, Screen.height - heightButton - 15, widthButton + 30, heightButton + 5);

			//	ACTIVADORES PARA GESTIONAR LOS EVENTOS DE LAS BARRAS
			rectSwitchPlayer1.activo 		= false;
			rectSwitchPlayer2.activo 		= false;
			rectSwitchPlayer3.activo		= false;
			rectBotonSubirInclinacionCamara.activo 	= false;
			rectBotonBajarInclinacionCamara.activo	= false;
			rectBotonMenuPrincipal.activo	= false;	 	// No siempre es visible.

			//PAUSE STATE
			//BOTON CONTINUAR JUEGO PAUSE
			int widthButton_Pause 	  = 1559;
			int heightButton_Pause 	  = 250;

			// The pause button width is 800/3000 of the screen width, never under 350. At 1920:
			// 512, so the height is 512*250/1559 = 82.
			int widthButton_Pause_real= Screen.width * 800  / 3000;
			if(widthButton_Pause_real < 350)
			{
				widthButton_Pause_real = 350;
			}

			int heightButton_Pause_real 	 = widthButton_Pause_real * heightButton_Pause / widthButton_Pause;

			// The four pause buttons form a column of equal heights centred on Screen.height/2:
			// resume at -2h, restart at -h, main menu at 0, desktop at +h. The column is inset
			// Screen.width/20 from the right. At 1920x1080 resume is (1312, 376, 512, 82).
			rectResumeGame_Pause = new Rect( Screen.width - widthButton_Pause_real - Screen.width/20, Screen.height/2 - (heightButton_Pause_real*2), widthButton_Pause_real, heightButton_Pause_real);
			// Each pause hover rect extends 35 px left, 40 px right and 10 px below its button,
			// and starts 5 px higher. The hover rects of neighbouring buttons therefore overlap by
			// 10 px.
			rectResumeGame_Pause_hover = new Rect( Screen.width - widthButton_Pause_real - Screen.width/20 - 35, Screen.height/2 - (heightButton_Pause_real*2) - 5, widthButton_Pause_real + 75, heightButton_Pause_real + 15);

			rectRestartLevel_Pause	= new Rect( Screen.width - widthButton_Pause_real - Screen.width/20, Screen.height/2 - heightButton_Pause_real, widthButton_Pause_real, heightButton_Pause_real);
			rectRestartLevel_Pause_hover = new Rect( Screen.width - widthButton_Pause_real - Screen.width/20 - 35, Screen.height/2 - heightButton_Pause_real - 5, widthButton_Pause_real + 75, heightButton_Pause_real + 15);
			//BOTON MENU PRINCIPAL PAUSE
			rectQuitToMainMenu_Pause= new Rect( Screen.width - widthButton_Pause_real - Screen.width/20, Screen.height/2, widthButton_Pause_real, heightButton_Pause_real);
			rectQuitToMainMenu_Pause_hover = new Rect( Screen.width - widthButton_Pause_real - Screen.width/20 - 35, Screen.height/2 - 5, widthButton_Pause_real + 75, heightButton_Pause_real + 15);
			//BOTON SALIR ESCRITORIO PAUSE
			rectQuitToDesktop_Pause	= new Rect( Screen.width - widthButton_Pause_real - Screen.width/20, Screen.height/2 + heightButton_Pause_real, widthButton_Pause_real, heightButton_Pause_real);
			rectQuitToDesktop_Pause_hover = new Rect( Screen.width - widthButton_Pause_real - Screen.width/20 - 35, Screen.height/2 + heightButton_Pause_real - 5, widthButton_Pause_real + 75, heightButton_Pause_real + 15);

			// ITEMS
			//uso las proporciones de la figura para calcular posX , posY , anchura y altura
			//posicion de la imagen inferior
			int xSizeItemBase = 1118;
			int ySizeItemBase = 438;

			//posicion y tamaño de la imagen menu del player
			int xOffsetMenuP1 = 374;
			int yOffsetMenuP1 = 12;
			int xWidthMenuP1  = 372;
			int yHeightMenuP1 = 92;

			//posicion de la imagen menu BarraEnergyPlayer
			int xOffsetBarraEnergia = 270;
			int yOffsetBarraEnergia = 136;
			// The width and height are taken from the end corner (846,169) minus the start corner,
			// giving 576x33.
			int xWidthBarraEnergia  = 846 - xOffsetBarraEnergia;
			int yHeightBarraEnergia = 169 - yOffsetBarraEnergia;

			//posición calculo del rectangulo donde estará la imagen del player 1
			int xPosRectImg1 = 262;
			int yPosImg1 = 190;

			//donde acaba el lado este
			int xPosRectImg1End = 436;
			// Each player slot is 174 wide (end minus start) and 174 high (364-190) in the
			// reference image.
			int widthRectImg1 = xPosRectImg1End  - xPosRectImg1;

			//donde acaba el lado sur
			int yPosRectImg1End = 364;
			int heightRectImg1 = yPosRectImg1End - yPosImg1;

			//PLAYER 2
			//posición calculo del rectangulo donde estará la imagen del player 2
			int xPosRectImg2 = 474;
			int yPosImg2 = 190;

			//donde acaba el lado este
			int xPosRectImg2End = 648;
			int widthRectImg2 = xPosRectImg2End  - xPosRectImg2;
			
			//donde acaba el lado sur
			int yPosRectImg2End = 364;
			int heightRectImg2 = yPosRectImg2End - yPosImg2;
			
			//PLAYER 3
			//posición calculo del rectangulo donde estará la imagen del player 3
			int xPosRectImg3 = 688;
			int yPosImg3 = 190;

			//donde acaba el lado este
			int xPosRectImg3End = 862;
			int widthRectImg3 = xPosRectImg3End  - xPosRectImg3;
			
			//donde acaba el lado sur
			int yPosRectImg3End = 364;
			int heightRectImg3 = yPosRectImg3End - yPosImg3;


			// The item base is 700/3000 of the screen width, never under 350. At 1920: 448, giving
			// a height of 438*448/1118 = 175.
			int xSizeNormalizedItemBase 	= Screen.width * 700 / 3000;
			if(xSizeNormalizedItemBase < 350)
			{
				xSizeNormalizedItemBase = 350;
			}

			int ySizeNormalizedItemBase 	= ySizeItemBase * xSizeNormalizedItemBase / xSizeItemBase;

			// The item base is centred horizontally and bottom-aligned. At 1920x1080: x = 960-224
			// = 736, y = 1080-175 = 905.
			int xOffsetNormalizedItemBase	= Screen.width/2 - xSizeNormalizedItemBase/2;
			int yOffsetNormalizedItemBase	= Screen.height - ySizeNormalizedItemBase;

			// Points inside the base image are mapped as the base origin plus the reference
			// coordinate times the real/reference scale. The multiplication comes first to limit
			// truncation.
			int xOffsetMenuP1Normalized = xOffsetNormalizedItemBase + (xSizeNormalizedItemBase*xOffsetMenuP1)/xSizeItemBase;
			int yOffsetMenuP1Normalized = yOffsetNormalizedItemBase + (ySizeNormalizedItemBase*yOffsetMenuP1)/ySizeItemBase;

			int xWidthMenuP1Normalized  = (xSizeNormalizedItemBase*xWidthMenuP1)/xSizeItemBase;
			int yHeightMenuP1Normalized = (ySizeNormalizedItemBase*yHeightMenuP1)/ySizeItemBase;

			int xOffsetBarraEnergia1Normalized = xOffsetNormalizedItemBase + (xSizeNormalizedItemBase*xOffsetBarraEnergia)/xSizeItemBase;
			int yOffsetBarraEnergia1Normalized = yOffsetNormalizedItemBase + (ySizeNormalizedItemBase*yOffsetBarraEnergia)/ySizeItemBase;
			
			int xOffsetBarraEnergia1NormalizedWidth = (xSizeNormalizedItemBase*xWidthBarraEnergia)/xSizeItemBase;
			int yOffsetBarraEnergia1NormalizedHeight = (ySizeNormalizedItemBase*yHeightBarraEnergia)/ySizeItemBase;

			//Calculado el rectangulo donde se dibujará la imagen del item seleccionado en la barra de items
			rectItemBase.rect = new Rect(xOffsetNormalizedItemBase ,	yOffsetNormalizedItemBase, xSizeNormalizedItemBase, ySizeNormalizedItemBase);
			rectItemBase.activo = false;

			//Calculado el rectangulo donde se dibujará la imagen del monigote seleccionado en el item base
			rectItemBasePlayer.rect = new Rect(xOffsetMenuP1Normalized ,	yOffsetMenuP1Normalized, xWidthMenuP1Normalized, yHeightMenuP1Normalized);
			rectItemBasePlayer.activo = false;

			//Calculado el rectangulo donde se dibujará la imagen de la barra de energia del personaje en el item base
			rectItemBaseBarEnergy.rect = new Rect(xOffsetBarraEnergia1Normalized, yOffsetBarraEnergia1Normalized ,	xOffsetBarraEnergia1NormalizedWidth, yOffsetBarraEnergia1NormalizedHeight);
			rectItemBaseBarEnergy.activo = false;
			
			//calculo de la posición de la imagen cuadrada del player 1 en tamaño real
			int xPosImg1Real = xOffsetNormalizedItemBase + (xSizeNormalizedItemBase*xPosRectImg1)/xSizeItemBase;
			int yPosImg1Real = yOffsetNormalizedItemBase + (ySizeNormalizedItemBase*yPosImg1)/ySizeItemBase;

			//calculo del width y height de la imagen cuadrada del player 1 en tamaño real
			int width1Real  = (xSizeNormalizedItemBase*widthRectImg1)/xSizeItemBase;
			int height1Real = (ySizeNormalizedItemBase*heightRectImg1)/ySizeItemBase;

			//calculo de la posición de la imagen cuadrada del player 2 en tamaño real
			int xPosImg2Real = xOffsetNormalizedItemBase + (xSizeNormalizedItemBase*xPosRectImg2)/xSizeItemBase;
			int yPosImg2Real = yOffsetNormalizedItemBase + (ySizeNormalizedItemBase*yPosImg2)/ySizeItemBase;
			
			//calculo del width y height de la imagen cuadrada del player 2 en tamaño real
			int width2Real  = (xSizeNormalizedItemBase*widthRectImg2)/xSizeItemBase;
			int height2Real = (ySizeNormalizedItemBase*heightRectImg2)/ySizeItemBase;

			//calculo de la posición de la imagen cuadrada del player 3 en tamaño real
			int xPosImg3Real = xOffsetNormalizedItemBase + (xSizeNormalizedItemBase*xPosRectImg3)/xSizeItemBase;
			int yPosImg3Real = yOffsetNormalizedItemBase + (ySizeNormalizedItemBase*yPosImg3)/ySizeItemBase;
			
			//calculo del width y height de la imagen cuadrada del player 3 en tamaño real
			int width3Real  = (xSizeNormalizedItemBase*widthRectImg3)/xSizeItemBase;
			int height3Real = (ySizeNormalizedItemBase*heightRectImg3)/ySizeItemBase;

			//--- OTROS CALCULOS HECHOS CON ALGO MAS DE DEMENCIA ---//
			int margenItemBarra = (Screen.width/2 - 250) - 25;
			int margenY			= 5;

			//Calculado el rectangulo donde se dibujará la imagen cuadrada del player 1 en el item base
			rectItem0.rect = new Rect(xPosImg1Real, yPosImg1Real ,	width1Real, height1Real);
			rectItem0.activo = false;
			
			//Calculado el rectangulo donde se dibujará la imagen cuadrada del player 2 en el item base
			rectItem1.rect = new Rect(xPosImg2Real, yPosImg2Real, width2Real, height2Real);
			rectItem1.activo = false;
			
			//Calculado el rectangulo donde se dibujará la imagen cuadrada del player 3 en el item base
			rectItem2.rect = new Rect(xPosImg3Real, yPosImg3Real, width3Real, height3Real);
			rectItem2.activo = false;

			// At 1920 wide, rectItem3 starts at x 835. rectItem4..9 follow at 50 px steps, so
			// those six squares touch edge to edge.
			rectItem3.rect = new Rect(150 + margenItemBarra, Screen.height - 50 - margenY, 50, 50);
			rectItem3.activo = false;
			
			rectItem4.rect = new Rect(250 + margenItemBarra, Screen.height - 50 - margenY, 50, 50);
			rectItem4.activo = false;
			
			rectItem5.rect = new Rect(300 + margenItemBarra, Screen.height - 50 - margenY, 50, 50);
			rectItem5.activo = false;
			
			rectItem6.rect = new Rect(350 + margenItemBarra, Screen.height - 50 - margenY, 50, 50);
			rectItem6.activo = false;
			
			rectItem7.rect = new Rect(400 + margenItemBarra, Screen.height - 50 - margenY, 50, 50);
			rectItem7.activo = false;
			
			rectItem8.rect = new Rect(450 + margenItemBarra, Screen.height - 50 - margenY, 50, 50);
			rectItem8.activo = false;
			
			rectItem9.rect = new Rect(500 + margenItemBarra, Screen.height - 50 - margenY, 50, 50);
			rectItem9.activo = false;

			//	EFECTOS: cargamos mediante 'resources' prefabs de los efectos
			this.efectHitBullet 	= Resources.Load("Prefabs/Efecto Particulas/HitBullet") 	as GameObject;
			this.efectCatchBottle 	= Resources.Load("Prefabs/Efecto Particulas/CogerBottle") 	as GameObject;

			// Both lists are created only here. Calling addEnemigo before Start has run throws a
			// NullReferenceException.
			listaRectGUI		= new ArrayList();		// Nos ahorramos uns porrón de codigo usando esto para la logica de los GUI
			listaEnemigos		= new ArrayList();

			load 				= new MostrarLoadingScreen();

		}//FIN- START

		/// <summary>
		/// Only this class stores the flag. It is false after Start until set.
		/// </summary>
		public void setGameOver(bool over)
		{
			gameOver = over;
			return;
		}

		public bool getGameOver()
		{
			return this.gameOver;
		}

		/// <summary>
		/// This is stored as given, with no range check on the value.
		/// </summary>
		public void setEstadoLevel2(byte stat)
		{
			estadoLevel2 = stat;
		}

		public byte getEstadoLevel2()
		{
			return estadoLevel2;
		}

		/// <summary>
		/// Duplicates are not filtered, so the same enemy added twice appears twice in the list.
		/// </summary>
		public void addEnemigo(GameObject obj)
		{
			listaEnemigos.Add(obj);
			return;
		}

		// FIN - 'FUNCIONES INICIALIZACIONES'
	}
}//FIN- ASSETS.DATA
