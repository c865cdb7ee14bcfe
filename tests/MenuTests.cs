/*
 * Partida holds the menu paths that both test classes share. AlMenu boots the host and skips the
 * intro, and Pulsar clicks a drawn button and then waits a number of frames. Nivel1, Nivel2 and
 * Tutorial chain these two to reach play in each level. MenuTests checks the menu screens, level
 * loading, pause, restart, game over and character switching, asserting on the host's state name,
 * the loaded scene, the music name, Time.timeScale and component fields. The frame counts given to
 * Pulsar are waits sized for slides, splashes and travellings; a count too small leaves the state
 * in the middle of a transition.
 */
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Mouse;
using Assets.Code.Tutorial;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The way a player goes through the menus, as the host joins the game.</summary>
    static class Partida
    {
        /// <summary>
        /// Both properties look the component up again on each access, so they keep working after a
        /// scene reload.
        /// </summary>
        public static GameData Datos { get { return GameObject.Find("GameManager").GetComponent<GameData>(); } }
        public static StateSistema Sistema { get { return GameObject.Find("ControlSistema").GetComponent<StateSistema>(); } }

        /// <summary>Boots, skips the intro and waits until the main menu's buttons have slid in.</summary>
        public static void AlMenu()
        {
            Juego.Iniciar();
            // FramesArranque boot frames run first, Escape skips the intro, and 60 frames let the
            // main menu buttons slide in.
            Juego.Frames(Juego.FramesArranque);
            Juego.Tecla("Escape");
            Juego.Frames(60);
        }

        /// <summary>Clicks a drawn button, then lets the screen slide out and the next one slide in.</summary>
        public static void Pulsar(string boton, int frames = 120)
        {
            // Frames defaults to 120, enough for an ordinary screen change; callers pass more for
            // splashes and travellings.
            Juego.PulsarBoton(boton);
            Juego.Frames(frames);
        }

        /// <summary>Main menu → Jugar → Nivel 1 without the travelling: character 1 in play once the splash is gone.</summary>
        public static void Nivel1()
        {
            AlMenu();
            Pulsar("imgBotonNormalJugar");
            // Set before the level button is pressed, so Scene1 starts without its intro
            // travelling.
            Datos.mostrarTravelling = false;
            Pulsar("imgBotonNormalLevel1", 220);
        }

        /// <summary>Main menu → Jugar → Nivel 2: character 1 in play once the travelling has run.</summary>
        public static void Nivel2()
        {
            AlMenu();
            Pulsar("imgBotonNormalJugar");
            // 1000 frames cover Scene2's intro travelling, which PlayStateScene2_1 follows.
            Pulsar("imgBotonNormalJugarLevel2", 1000);
        }

        /// <summary>Main menu → Jugar → Tutorial → Todos: the tutorial in play once the splash is gone.</summary>
        public static void Tutorial()
        {
            AlMenu();
            Pulsar("imgBotonNormalJugar");
            Pulsar("imgBotonNormalTutorial");
            Pulsar("imgBotonNormalTutorialTodos", 220);
        }
    }

    public class MenuTests
    {
        [Theory]
        [InlineData("imgBotonNormalJugar", "TutorialState")]
        [InlineData("imgBotonNormalAyuda", "HelpState")]
        [InlineData("imgBotonNormalCreditos", "CreditsState")]
        public void MainMenuButtonsOpenTheirScreenAfterTheSlideOut(string boton, string estado)
        {
            Partida.AlMenu();
            Juego.PulsarBoton(boton);
            // Right after the click the menu is still in BeginState; the target screen arrives
            // only after the 60-frame slide-out.
            Assert.Equal("BeginState", Juego.Estado());
            Juego.Frames(60);
            Assert.Equal(estado, Juego.Estado());
            Assert.StartsWith("Menu", Juego.Musica());
        }

        [Fact]
        public void SalirAsksToQuit()
        {
            Partida.AlMenu();
            Juego.PulsarBoton("imgBotonNormalSalir");
            // The test only checks that Engine.QuitAsked is set.
            Assert.True(Engine.QuitAsked);
        }

        [Fact]
        public void AClickCountsOnlyOnceTheButtonsHaveSlidIn()
        {
            // Unlike AlMenu, there is no 60-frame wait after Escape, so the first click lands
            // while the buttons are still sliding.
            Juego.Iniciar();
            Juego.Frames(Juego.FramesArranque);
            Juego.Tecla("Escape");
            // Where Jugar comes to rest; while sliding the buttons are only pictures.
            Juego.Raton(634, 232);
            Juego.Click(0);
            Juego.Frames(60);
            Assert.Equal("BeginState", Juego.Estado());
            // The same spot is clicked again after the slide, and this time it opens
            // TutorialState.
            Juego.Click(0);
            Juego.Frames(60);
            Assert.Equal("TutorialState", Juego.Estado());
        }

        [Fact]
        public void HelpScreensShowTheKeysAndEachCharacter()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalAyuda");
            Partida.Pulsar("imgBotonNormalTeclado");
            Assert.Equal("KeysState", Juego.Estado());
            Partida.Pulsar("imgBotonNormalVolver");
            Assert.Equal("HelpState", Juego.Estado());

            // 400 frames let the Characters screen come in with its models.
            Partida.Pulsar("imgBotonNormalPersonajes", 400);
            Assert.Equal("CharactersState", Juego.Estado());
            GameData d = Partida.Datos;
            // The Characters object is active on this screen.
            Assert.True(d.Characters.activeSelf);
            string[] textos = { "charactersStateSplashSasha", "charactersStateSplashVykos", "charactersStateSplashG4R" };
            string[] botones = { "imgBotonNormalSasha", "imgBotonNormalVykos", "imgBotonNormalG4R" };
            GameObject[] modelos = { d.player1, d.player2, d.player3 };
            // Vykos last: leaving must take his model away too.
            foreach (int i in new[] { 0, 2, 1 })
            {
                Partida.Pulsar(botones[i], 2);
                // Only the selected character's model is active, and it stands at (-9, 1, 0.5).
                for (int j = 0; j < 3; j++) Assert.Equal(i == j, modelos[j].activeSelf);
                Assert.Equal(new Vector3(-9f, 1f, 0.5f), modelos[i].transform.position);
                Assert.Contains(GUI.LastFrame, x => x.texture == textos[i]);
            }

            // Going back deactivates Characters and all three models.
            Partida.Pulsar("imgBotonNormalVolver", 400);
            Assert.Equal("HelpState", Juego.Estado());
            Assert.False(d.Characters.activeSelf);
            foreach (GameObject m in modelos) Assert.False(m.activeSelf);
            Partida.Pulsar("imgBotonNormalVolver");
            Assert.Equal("BeginState", Juego.Estado());
        }

        [Fact]
        public void CreditsGoBackToTheMainMenu()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalCreditos", 200);
            Partida.Pulsar("imgBotonNormalVolver");
            Assert.Equal("BeginState", Juego.Estado());
        }

        [Theory]
        [InlineData(true, 1, "PlayStateScene1_5")]
        [InlineData(false, 2, "PlayStateScene1_2")]
        public void Nivel1LoadsScene1WithItsCamerasAndFirstState(bool travelling, int personaje, string estado)
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Datos.mostrarTravelling = travelling;
            Partida.Datos.playerSeleccInicioJuego = personaje;
            // Only 5 frames are run, so the scene's first state is read before any travelling can
            // finish.
            Partida.Pulsar("imgBotonNormalLevel1", 5);
            Assert.Equal("Scene1", Application.loadedLevelName);
            // With the travelling, Scene1 starts in state _5. Without it, play goes straight to
            // the character set in playerSeleccInicioJuego, for example _2.
            Assert.Equal(estado, Juego.Estado());
            Assert.Equal(1, Partida.Datos.IdEscenaActual);
            // Scene1 sets up five game cameras, and camera index 4 is used later during game over.
            Assert.Equal(5, Partida.Datos.controlDeCamaras.gameCameras.Count);
            Juego.Frames(600);
            Assert.Equal("PlayStateScene1_" + personaje, Juego.Estado());
            Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void Nivel2LoadsScene2WithItsTravelling()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Pulsar("imgBotonNormalJugarLevel2", 5);
            Assert.Equal("Scene2", Application.loadedLevelName);
            Assert.Equal("PlayStateScene2_TravellingInicial", Juego.Estado());
            Assert.Equal(2, Partida.Datos.IdEscenaActual);
            Juego.Frames(1000);
            Assert.Equal("PlayStateScene2_1", Juego.Estado());
        }

        [Fact]
        public void PlayMenuOpensTheTutorialMenuAndGoesBack()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Pulsar("imgBotonNormalTutorial");
            // TutorialState2 is the tutorial mode menu, and Volver steps back one screen at a
            // time.
            Assert.Equal("TutorialState2", Juego.Estado());
            Partida.Pulsar("imgBotonNormalVolver");
            Assert.Equal("TutorialState", Juego.Estado());
            Partida.Pulsar("imgBotonNormalVolver");
            Assert.Equal("BeginState", Juego.Estado());
        }

        [Theory]
        [InlineData("imgBotonNormalTutorialTodos", 0, "PlayStateSceneTutorial_1")]
        [InlineData("imgBotonNormalSasha", 1, "PlayStateSceneTutorial_1")]
        [InlineData("imgBotonNormalVykos", 2, "PlayStateSceneTutorial_2")]
        [InlineData("imgBotonNormalG4R", 3, "PlayStateSceneTutorial_3")]
        public void TutorialModesStartTheTutorial(string boton, int modo, string estado)
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Pulsar("imgBotonNormalTutorial");
            Partida.Pulsar(boton, 300);
            Assert.Equal("SceneTutorial", Application.loadedLevelName);
            Assert.Equal(estado, Juego.Estado());
            // Mode 0 starts with character 1. Each single-character mode starts on that
            // character's play state.
            Assert.Equal(modo, Juego.Manager().GetComponent<GameDataTutorial>().tipoModalidadTutorial);
            Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
        }

        [Theory]
        [InlineData("Scene1", "PlayStateScene1_1", "PauseStateScene1", origenLlamada.RestartLevel1, "PlayStateScene1_5")]
        [InlineData("Scene2", "PlayStateScene2_1", "PauseStateScene2", origenLlamada.RestartLevel2, "PlayStateScene2_TravellingInicial")]
        [InlineData("SceneTutorial", "PlayStateSceneTutorial_1", "PauseStateSceneTutorial", origenLlamada.RestartTutorialModoCompleto, "PlayStateSceneTutorial_1")]
        public void PauseContinuesRestartsAndGoesToTheMenu(string nivel, string juego, string pausa, origenLlamada origen, string reinicio)
        {
            // Each level is reached through its own Partida path and must be in its play state
            // before Escape is pressed.
            if (nivel == "Scene1") Partida.Nivel1(); else if (nivel == "Scene2") Partida.Nivel2(); else Partida.Tutorial();
            Assert.Equal(juego, Juego.Estado());

            Juego.Tecla("Escape");
            Assert.Equal(pausa, Juego.Estado());
            // Pause sets timeScale to 0.0001 rather than zero and disables ControlMouse; Continuar
            // restores 1 and re-enables ControlMouse.
            Assert.Equal(0.0001f, Time.timeScale);
            Assert.False(Juego.Manager().GetComponent<ControlMouse>().enabled);
            // 100 frames let the pause menu come in before its button is clicked.
            Juego.Frames(100);
            Partida.Pulsar("imgButtonContinuar_Pause_NO_Selecc", 100);
            Assert.Equal(juego, Juego.Estado());
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Juego.Manager().GetComponent<ControlMouse>().enabled);

            // The corner button opens it too; Reiniciar reloads Scene0 and restarts the level.
            Partida.Pulsar("imgBotonMenuPrincipal", 100);
            Assert.Equal(pausa, Juego.Estado());
            Partida.Pulsar("imgButtonRestartLevel_Pause_NO_Selecc", 5);
            // Restart records its origin in StateSistema.origen, reloads the level and starts it
            // in its first state with timeScale back at 1.
            Assert.Equal(origen, Partida.Sistema.origen);
            Assert.Equal(nivel, Application.loadedLevelName);
            Assert.Equal(reinicio, Juego.Estado());
            Assert.Equal(1f, Time.timeScale);

            // After 1000 frames the restarted level must have reached its play state again.
            Juego.Frames(1000);
            Assert.Equal(juego, Juego.Estado());
            Juego.Tecla("Escape");
            Juego.Frames(100);
            // Going to the menu loads Scene0 and ends in BeginState.
            Partida.Pulsar("imgButtonIrMenu_Pause_NO_Selecc");
            Assert.Equal("Scene0", Application.loadedLevelName);
            Assert.Equal("BeginState", Juego.Estado());
            Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void SalirInThePauseMenuAsksToQuit()
        {
            Partida.Nivel1();
            Juego.Tecla("Escape");
            Juego.Frames(100);
            Juego.PulsarBoton("imgButtonSalir_Pause_NO_Selecc");
            Assert.True(Engine.QuitAsked);
        }

        [Fact]
        public void APlayersDeathEndsInTheLostScreenAndTheMenu()
        {
            Partida.Nivel1();
            // Taking 200 energy from player 2 sets game over within one frame.
            Partida.Datos.player2.GetComponent<StatePlayer>().quitarEnergia(200f);
            Juego.Frames(1);
            Assert.True(Partida.Datos.getGameOver());
            Juego.Frames(100);
            // After 100 frames the game-over travelling runs on camera index 4. After 400 more,
            // the lost screen shows in Scene0 with music whose name starts with "PantallaLost".
            Assert.Equal("TravellingGameOver", Juego.Estado());
            Assert.Same(Partida.Datos.controlDeCamaras.gameCameras[4].GetComponent<Camera>(), Camera.main);
            Juego.Frames(400);
            Assert.Equal("LostStateScene1", Juego.Estado());
            Assert.Equal("Scene0", Application.loadedLevelName);
            Assert.StartsWith("PantallaLost", Juego.Musica());
            // Scene0 came back with the manager alive: its copy went, leaving no second players.
            Assert.Single(Engine.AllObjects(), o => o.name == "GameManager");
            Assert.Single(Engine.AllObjects(), o => o.tag == "Player2");
            Partida.Pulsar("imgBotonNormalVolverMenuPrincipal");
            Assert.Equal("BeginState", Juego.Estado());

            // The next game starts with players made afresh.
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Datos.mostrarTravelling = false;
            // A new game with the travelling off reaches play for character 1 with game over
            // cleared.
            Partida.Pulsar("imgBotonNormalLevel1", 300);
            Assert.Equal("PlayStateScene1_1", Juego.Estado());
            Assert.False(Partida.Datos.getGameOver());
        }

        [Fact]
        public void KeysPortraitsAndClicksSwitchCharacters()
        {
            Partida.Nivel1();
            // Clicking another character's portrait selects that character, and a number key
            // selects it as well.
            Partida.Pulsar("imgPlayer2NOSelectNOAlarm", 2);
            Assert.Equal("PlayStateScene1_2", Juego.Estado());
            Partida.Pulsar("imgPlayer3NOSelectNOAlarm", 2);
            Assert.Equal("PlayStateScene1_3", Juego.Estado());
            Juego.Tecla("1");
            Assert.Equal("PlayStateScene1_1", Juego.Estado());

            // Own portrait: the free camera.
            Partida.Pulsar("imgPlayer1SelectNOAlarm", 2);
            Assert.Equal("PlayStateScene1_0", Juego.Estado());
            Assert.Same(Partida.Datos.controlDeCamaras.gameCameras[0].GetComponent<Camera>(), Camera.main);
            // A click on a character in the world selects it.
            Juego.Apuntar(Partida.Datos.player3.transform.position + Vector3.up);
            Juego.Click(0);
            Assert.Equal("PlayStateScene1_3", Juego.Estado());
            Juego.Tecla("1");
            Assert.Equal("PlayStateScene1_1", Juego.Estado());

            // Right click on another portrait: both selected as a group.
            GUI.Drawn b = Juego.Boton("imgPlayer2NOSelectNOAlarm");
            // The right click lands 10 pixels inside the portrait's drawn rectangle. It gives
            // state _4, and entries 1 and 2 of tPlayerSeleccionado are then both set.
            Juego.Raton(b.rect.x + 10f, b.rect.y + 10f);
            Juego.Click(1);
            Assert.Equal("PlayStateScene1_4", Juego.Estado());
            Assert.True(Partida.Datos.tPlayerSeleccionado[1] && Partida.Datos.tPlayerSeleccionado[2]);
        }
    }
}
