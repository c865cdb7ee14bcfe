/*
 * Checks how the game boots from Scene0 and where each boot leads. Each test starts the game with
 * Juego.Iniciar, moves it on with frames, key presses or direct calls, and compares the state name
 * from Juego.Estado with the expected one. It also checks music, the loaded scene and the players.
 * Partida.Sistema.origen and Partida.Datos are set after Iniciar but before any frame runs, so
 * those values decide the boot's path. Restart4 is called on a live StateManager. The test then
 * checks that the old manager is gone and that the reload leaves one ControlSistema and one
 * Player1 object.
 */
using System.Linq;
using System.Reflection;
using Assets.Code.Data;
using Assets.Code.Tutorial;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void Scene0BootsIntoTheIntroAndEscapeReachesTheMenu()
        {
            // Five frames are enough to reach the intro state and create the GameManager. After
            // 110 more frames the camera's AudioSource is playing.
            Juego.Iniciar();
            Juego.Frames(5);
            Assert.Equal("VideoInicialState", Juego.Estado());
            Assert.NotNull(GameObject.Find("GameManager"));
            Juego.Frames(110);
            AudioSource sonido = Camera.main.GetComponent<AudioSource>();
            Assert.True(sonido.isPlaying);
            // Escape is checked with no frame in between. The switch to BeginState, the stopped
            // camera source and the Menu track all follow from the key press alone.
            Juego.Tecla("Escape");
            Assert.Equal("BeginState", Juego.Estado());
            Assert.False(sonido.isPlaying);
            Assert.StartsWith("Menu", Juego.Musica());
            Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
        }

        [Fact]
        public void TheIntroEndsIntoTheMenu()
        {
            Juego.Iniciar();
            // Running ten frames past the boot frames still leaves the intro playing. The 200
            // frames after that let it end on its own into BeginState, with no key pressed.
            Juego.Frames(Juego.FramesArranque + 10);
            Assert.Equal("VideoInicialState", Juego.Estado());
            Juego.Frames(200);
            Assert.Equal("BeginState", Juego.Estado());
            Assert.StartsWith("Menu", Juego.Musica());
        }

        /// <summary>StateManager.Start, as the engine calls it on Scene0's GameManager, picks the state from origen.</summary>
        [Theory]
        [InlineData(origenLlamada.PantallaMenu, true, "VideoInicialState")]
        [InlineData(origenLlamada.PantallaMenu, false, "BeginState")]
        [InlineData(origenLlamada.PantallaJuego, true, "BeginState")]
        [InlineData(origenLlamada.PantallaTutorial, true, "TutorialState")]
        [InlineData(origenLlamada.RestartLevel1, true, "RestartLevel1State")]
        [InlineData(origenLlamada.RestartLevel2, true, "RestartLevel2State")]
        [InlineData(origenLlamada.RestartTutorialModoCompleto, true, "RestartLevelTutorialTodo")]
        [InlineData(origenLlamada.RestartTutorialModoPlayer1, true, "RestartLevelTutorial_1")]
        [InlineData(origenLlamada.RestartTutorialModoPlayer2, true, "RestartLevelTutorial_2")]
        [InlineData(origenLlamada.RestartTutorialModoPlayer3, true, "RestartLevelTutorial_3")]
        public void StartPicksTheStateFromOrigen(origenLlamada origen, bool video, string estado)
        {
            Juego.Iniciar();
            Partida.Sistema.origen = origen;
            Partida.Datos.mostrarVideoInicial = video;
            // Start is private, so it is found by reflection with NonPublic and Instance and
            // invoked on the manager after origen and the video flag are set. The rows vary the
            // flag only for PantallaMenu: true leads to the intro and false to the menu.
            typeof(StateManager).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Juego.Manager(), null);
            Assert.Equal(estado, Juego.Estado());
        }

        /// <summary>A boot after a Restart goes through its Restart state to the level, players made ready.</summary>
        [Theory]
        [InlineData(origenLlamada.RestartLevel1, "Scene1", "PlayStateScene1_5", -1)]
        [InlineData(origenLlamada.RestartLevel2, "Scene2", "PlayStateScene2_TravellingInicial", -1)]
        [InlineData(origenLlamada.RestartTutorialModoCompleto, "SceneTutorial", "PlayStateSceneTutorial_1", 0)]
        [InlineData(origenLlamada.RestartTutorialModoPlayer1, "SceneTutorial", "PlayStateSceneTutorial_1", 1)]
        [InlineData(origenLlamada.RestartTutorialModoPlayer2, "SceneTutorial", "PlayStateSceneTutorial_2", 2)]
        [InlineData(origenLlamada.RestartTutorialModoPlayer3, "SceneTutorial", "PlayStateSceneTutorial_3", 3)]
        public void RestartBootsReachTheLevel(origenLlamada origen, string nivel, string estado, int modo)
        {
            Juego.Iniciar();
            Partida.Sistema.origen = origen;
            GameData d = Partida.Datos;
            // Player 2 is switched off before the boot frames. The assertion below then shows that
            // the Restart path turns all three characters back on.
            d.player2.SetActive(false);
            Juego.Frames(3);
            Assert.Equal(nivel, Application.loadedLevelName);
            Assert.Equal(estado, Juego.Estado());
            Assert.True(d.player1.activeSelf && d.player2.activeSelf && d.player3.activeSelf);
            // Player 2 must also have its energy back at the full 100, and the camera control must
            // hold five cameras.
            Assert.Equal(100f, d.player2.GetComponent<Assets.Code.Characters.StatePlayer>().getEnergia());
            Assert.Equal(5, d.controlDeCamaras.gameCameras.Count);
            // A modo of -1 marks the two level rows, which have no tutorial mode to check.
            if (modo >= 0) Assert.Equal(modo, Juego.Manager().GetComponent<GameDataTutorial>().tipoModalidadTutorial);
        }

        /// <summary>Restart4 records the tutorial mode as origen (others leave it), then reloads Scene0.</summary>
        [Theory]
        [InlineData(0, origenLlamada.RestartTutorialModoCompleto, "PlayStateSceneTutorial_1")]
        [InlineData(1, origenLlamada.RestartTutorialModoPlayer1, "PlayStateSceneTutorial_1")]
        [InlineData(2, origenLlamada.RestartTutorialModoPlayer2, "PlayStateSceneTutorial_2")]
        [InlineData(3, origenLlamada.RestartTutorialModoPlayer3, "PlayStateSceneTutorial_3")]
        [InlineData(7, origenLlamada.RestartTutorialModoPlayer2, "PlayStateSceneTutorial_2")]
        public void Restart4MapsTheTutorialMode(int modo, origenLlamada origen, string estado)
        {
            Juego.Iniciar();
            // The boot first goes to a tutorial level with origen Player2, so that a StateManager
            // exists to call Restart4 on.
            Partida.Sistema.origen = origenLlamada.RestartTutorialModoPlayer2;
            Juego.Frames(3);
            StateManager viejo = Juego.Manager();
            viejo.Restart4(modo);
            // Unity's overloaded == makes a destroyed object equal null, so this shows that
            // Restart4 destroys the manager within the call itself.
            Assert.True(viejo == null);
            // Mode 7 is outside 0 to 3. It leaves origen at the RestartTutorialModoPlayer2 set
            // above, which is why that row expects Player2's state.
            Assert.Equal(origen, Partida.Sistema.origen);
            Juego.Frames(3);
            Assert.Equal(estado, Juego.Estado());
            // Exactly one ControlSistema and one Player1 must exist after the reload, so the
            // reload leaves no copies of them.
            Assert.Single(Engine.AllObjects(), o => o.name == "ControlSistema");
            Assert.Single(Engine.AllObjects(), o => o.tag == "Player1");
        }
    }
}
