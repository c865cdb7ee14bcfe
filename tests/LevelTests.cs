/*
 * Drives the game through its host frame by frame, acting as a player would: it clicks spots on
 * the ground, presses keys and drawn buttons, or puts characters directly on spots. The tests then
 * assert on the state names the host reports, the loaded scene, what was drawn in the last frame
 * and component fields. Avanzar is the one stepping path that records the state trail in visto, so
 * tests that compare visto must step through Avanzar, Poner, Clic or Carril; Juego.Frames does not
 * add to it. Menu navigation comes from Partida in MenuTests.cs.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Boss;
using Assets.Code.Data;
using Assets.Code.Tutorial;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The levels played through: the tutorial, level 1 and level 2.</summary>
    public class LevelTests
    {
        /// <summary>
        /// Keeps only changes of state, in order: the states A, A, "-", B, B, A give A, B, A, while
        /// A, "-", A gives just A, because "-" is skipped without breaking the repeat check. xUnit
        /// builds a new instance for each test, so each test starts with an empty list.
        /// </summary>
        readonly List<string> visto = new List<string>();

        static GameObject Jugador(int i) { return GameObject.FindGameObjectWithTag("Player" + i); }
        /// <summary>
        /// Looked up on every access rather than kept, so it always reads whichever GameManager
        /// exists at that moment, even after a scene load.
        /// </summary>
        static GameDataTutorial Tutorial { get { return GameObject.Find("GameManager").GetComponent<GameDataTutorial>(); } }
        /// <summary>
        /// Looks only at GUI.LastFrame, so it must be called right after a frame that is expected
        /// to draw the texture.
        /// </summary>
        static bool Dibujado(string textura) { return GUI.LastFrame.Any(d => d.texture == textura); }
        /// <summary>
        /// Walks group, then the child "Flecha" plus the id, then its ControlFlechaTutorial, and
        /// asks that component whether the arrow is shown.
        /// </summary>
        static bool Visible(string grupo, int id) { return GameObject.Find(grupo).transform.Find("Flecha" + id).GetComponent<ControlFlechaTutorial>().estaFlechaVisible(); }

        /// <summary>Runs frames one by one, noting each new state (a tutorial travelling with its type; none while a restart reloads).</summary>
        void Avanzar(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Juego.Frames(1);
                string e = Juego.Estado();
                // Tutorial travellings differ only in tipoTravelling, so the type is appended, as
                // in "TravellingStateSceneTutorial:3", to tell them apart in visto.
                if (e == "TravellingStateSceneTutorial") e += ":" + Tutorial.tipoTravelling;
                if (e != "-" && (visto.Count == 0 || visto[visto.Count - 1] != e)) visto.Add(e);
            }
        }

        /// <summary>Puts any character straight on a spot and lets a few frames run.</summary>
        void Poner(int jugador, Vector3 lugar)
        {
            // Teleports the character without walking; the five frames let triggers and scripts
            // react to the new position.
            Jugador(jugador).transform.position = lugar;
            Avanzar(5);
        }

        /// <summary>A click on the ground there: the selected character walks to it.</summary>
        void Clic(Vector3 punto, int frames)
        {
            // Aims the pointer at a world point, then gives a left click.
            Juego.Apuntar(punto);
            Juego.Click(0);
            Avanzar(frames);
        }

        /// <summary>
        /// The active character is clicked along its tutorial lane island by island, each leg once
        /// play is back, until it stands on the island or play gives way.
        /// </summary>
        void Carril(int jugador)
        {
            // The first leg goes to island 2. The loop has no bound of its own and ends only after
            // a leg aimed at the final island.
            for (int k = 2; ; k++)
            {
                // When IslaPlayerN_k does not exist, the lane's final island is used instead, so a
                // lane is walked as _2, _3, … and then IslaFinal.
                GameObject isla = GameObject.Find("IslaPlayer" + jugador + "_" + k) ?? GameObject.Find("IslaFinalPlayer" + jugador);
                // Waits up to 1000 frames for a PlayState, so each click is given during play and
                // not during a travelling.
                for (int i = 0; i < 1000 && !Juego.Estado().StartsWith("PlayState"); i++) Avanzar(1);
                Clic(isla.transform.position, 1);
                // Waits up to 400 frames while play lasts and the character is more than 1 unit
                // from the island. It stops early when play gives way, for example to the
                // travelling that an island can start.
                for (int i = 0; i < 400 && Juego.Estado().StartsWith("PlayState") && Vector3.Distance(Jugador(jugador).transform.position, isla.transform.position) > 1f; i++) Avanzar(1);
                if (isla.name.StartsWith("IslaFinal")) break;
            }
        }

        /// <summary>
        /// Fails the test if any line in the engine log begins with "Exception".
        /// </summary>
        static void SinExcepciones() { Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception")); }

        [Fact]
        public void TutorialTodosChainsSashaVykosG4RThenThePortalsAndEndsInThePlayMenu()
        {
            Partida.Tutorial();
            Assert.Equal(0, Tutorial.tipoModalidadTutorial);
            for (int i = 1; i <= 3; i++) Assert.Equal(GameObject.Find("SpawnPlayer" + i).transform.position, Jugador(i).transform.position);

            // Lanes are walked in character order. The last 400 frames let the final travelling,
            // the portals and the return to the menu play out.
            Carril(1);
            Carril(2);
            Carril(3);
            Avanzar(400);

            // Lane 2 shows a travelling of type 3 partway through, with play coming back to
            // character 2 afterwards. Types 1 and 2 follow lanes 1 and 2, and type 0 follows lane
            // 3, before the portal travelling.
            Assert.Equal(new[] { "PlayStateSceneTutorial_1", "TravellingStateSceneTutorial:1", "PlayStateSceneTutorial_2",
                "TravellingStateSceneTutorial:3", "PlayStateSceneTutorial_2", "TravellingStateSceneTutorial:2", "PlayStateSceneTutorial_3",
                "TravellingStateSceneTutorial:0", "TravellingDestinoFinalPortal", "TutorialState" }, visto);
            // The trail ends in TutorialState with Scene0 loaded again.
            Assert.Equal("Scene0", Application.loadedLevelName);
            SinExcepciones();
        }

        [Theory]
        [InlineData("imgBotonNormalSasha", 1, new[] { "PlayStateSceneTutorial_1", "TravellingStateSceneTutorial:0" })]
        [InlineData("imgBotonNormalVykos", 2, new[] { "PlayStateSceneTutorial_2", "TravellingStateSceneTutorial:3", "PlayStateSceneTutorial_2", "TravellingStateSceneTutorial:0" })]
        [InlineData("imgBotonNormalG4R", 3, new[] { "PlayStateSceneTutorial_3", "TravellingStateSceneTutorial:0" })]
        public void ACharactersModePlacesTheOthersAtTheEndAndItsFinalIslandOpensThePortals(string boton, int jugador, string[] recorrido)
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Pulsar("imgBotonNormalTutorial");
            Partida.Pulsar(boton, 220);
            Assert.Equal(jugador, Tutorial.tipoModalidadTutorial);
            for (int i = 1; i <= 3; i++)
                Assert.Equal(GameObject.Find((i == jugador ? "SpawnPlayer" : "SpawnFinalPlayer") + i).transform.position, Jugador(i).transform.position);

            Carril(jugador);
            Avanzar(400);

            // Whatever the chosen lane, it ends with a type 0 travelling, then the portals and
            // TutorialState.
            Assert.Equal(recorrido.Concat(new[] { "TravellingDestinoFinalPortal", "TutorialState" }), visto);
            SinExcepciones();
        }

        [Fact]
        public void OnlyTheOwnersEntryMovesAnIslandsHintAndArrows()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Pulsar("imgBotonNormalTutorial");
            Partida.Pulsar("imgBotonNormalSasha", 220);
            Assert.Equal(1, Tutorial.islaActualPlayer1);
            Assert.True(Dibujado("imgTextBoxZoomPlayer1"));
            Assert.True(Visible("FlechasSasha", 1));

            // Vykos standing on Sasha's island 2 leaves both counters as they were: Sasha stays at
            // 1 and Vykos at 0, and arrow 1 stays shown.
            Vector3 isla2 = GameObject.Find("IslaPlayer1_2").transform.position;
            Poner(2, isla2);
            Assert.Equal(1, Tutorial.islaActualPlayer1);
            Assert.Equal(0, Tutorial.islaActualPlayer2);
            Assert.True(Visible("FlechasSasha", 1));

            // Vykos is first moved back to his end spot, then Sasha is clicked onto island 2.
            Poner(2, GameObject.Find("SpawnFinalPlayer2").transform.position);
            Clic(isla2, 120);
            // Sasha's own entry moves the counter to 2, hides arrow 1, shows arrow 3 and draws the
            // island's text box.
            Assert.Equal(2, Tutorial.islaActualPlayer1);
            Assert.False(Visible("FlechasSasha", 1));
            Assert.True(Visible("FlechasSasha", 3));
            Assert.True(Dibujado("tImagesTextBoxPlayer11"));
        }

        [Fact]
        public void G4RsGroundPunchKnocksTheLessonsGuardBackAndHidesItsArrow()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Pulsar("imgBotonNormalTutorial");
            Partida.Pulsar("imgBotonNormalG4R", 220);
            Clic(GameObject.Find("IslaPlayer3_2").transform.position, 200);
            Assert.True(Visible("FlechasG4R", 2));

            // The guard stands at its post facing away from the lane: G4R comes up behind it and punches.
            GameObject guardia = GameObject.Find("GuardiaG4R2");
            // The target is 1.5 units behind the guard, opposite its forward vector.
            Clic(guardia.transform.position - guardia.transform.forward * 1.5f, 200);
            // Before the key press the guard is still patrolling.
            Assert.Equal("PatrolState", guardia.GetComponent<Assets.Code.Enemigos.IA.NPCController>().CurrentState.GetType().Name);
            // Q is pressed, then 30 frames run before the guard's state is read again.
            Juego.Tecla("Q");
            Avanzar(30);
            Assert.Equal("KnockBackState", guardia.GetComponent<Assets.Code.Enemigos.IA.NPCController>().CurrentState.GetType().Name);
            Assert.False(Visible("FlechasG4R", 2));
            // Both the arrow's own flag and its model's MeshRenderer must be off.
            Assert.False(GameObject.Find("FlechasG4R/Flecha2/Modelo").GetComponent<MeshRenderer>().enabled);
            SinExcepciones();
        }

        [Fact]
        public void Level1TravellingThenPlayThenTheThreeOnThePlatformWinAndTheButtonGoesBackToTheMenu()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            // After 200 frames the intro travelling still runs in state PlayStateScene1_5. The
            // Travelling-tagged object has moved off Punto0, and 600 more frames reach play for
            // character 1.
            Partida.Pulsar("imgBotonNormalLevel1", 200);
            Assert.Equal("PlayStateScene1_5", Juego.Estado());
            Assert.Equal("Scene1", Application.loadedLevelName);
            Assert.True(Dibujado("imgTextBox1"));
            Assert.NotEqual(GameObject.Find("Travelling/Punto0").transform.position, GameObject.FindGameObjectWithTag("Travelling").transform.position);
            Juego.Frames(600);
            Assert.Equal("PlayStateScene1_1", Juego.Estado());

            // Each click moves the selected character, and keys 2 and 3 change the selection, so
            // the three end up side by side around (-20, 0, 10).
            Clic(new Vector3(-20f, 0f, 10f), 1);
            Juego.Tecla("2");
            Clic(new Vector3(-21f, 0f, 10f), 1);
            Juego.Tecla("3");
            Clic(new Vector3(-19f, 0f, 10f), 1000);
            // The first entry comes from the first Clic, because the earlier Juego.Frames call
            // recorded nothing.
            Assert.Equal(new[] { "PlayStateScene1_1", "PlayStateScene1_2", "PlayStateScene1_3", "TravellingFinalLevel1", "WonStateScene1" }, visto);
            Assert.StartsWith("PantallaWin", Juego.Musica());

            Juego.PulsarBoton("imgBotonNormalVolverMenuPrincipal");
            Juego.Frames(2);
            Assert.Equal("BeginState", Juego.Estado());
            SinExcepciones();
        }

        [Fact]
        public void EscapeSkipsLevel1sTravelling()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            Partida.Pulsar("imgBotonNormalLevel1", 150);
            Assert.Equal("PlayStateScene1_5", Juego.Estado());
            // A single Escape press ends the travelling and also reaches play's pause.
            Juego.Tecla("Escape");
            // Play begins at once; the same key press then reaches play's pause button.
            Assert.Equal("PauseStateScene1", Juego.Estado());
            Assert.Equal(GameObject.Find("SpawnPlayer1").transform.position, Jugador(1).transform.position);
        }

        [Fact]
        public void TheEndPlatformFiresOnlyWithAllThreeInsideTogether()
        {
            Partida.Nivel1();
            Poner(1, new Vector3(-20f, 0f, 10f));
            Poner(2, new Vector3(-21f, 0f, 10f));
            // Character 2 leaves before character 3 arrives, so all three are never inside
            // together and play goes on.
            Poner(2, new Vector3(-21f, 0f, 0f));
            Poner(3, new Vector3(-19f, 0f, 10f));
            Assert.Equal("PlayStateScene1_1", Juego.Estado());

            // When character 2 returns, all three are inside and the end travelling starts.
            Poner(2, new Vector3(-21f, 0f, 10f));
            Assert.Equal("TravellingFinalLevel1", Juego.Estado());
        }

        [Fact]
        public void Level2IntroPreparationRunAndTheBossesDeathEndInTheWonScreen()
        {
            Partida.AlMenu();
            Partida.Pulsar("imgBotonNormalJugar");
            // Clicked directly, without Partida.Pulsar's wait, so the loop below can step the
            // intro frame by frame.
            Juego.PulsarBoton("imgBotonNormalJugarLevel2");
            HashSet<string> cajas = new HashSet<string>();
            float zMaxima = 0f;
            for (int i = 0; i < 700 && Juego.Estado() == "PlayStateScene2_TravellingInicial"; i++)
            {
                Juego.Frames(1);
                // Gathers every text box texture drawn during the intro; the HashSet removes
                // repeats across frames.
                cajas.UnionWith(GUI.LastFrame.Select(d => d.texture).Where(t => t != null && t.StartsWith("imgTextBox")));
                zMaxima = Mathf.Max(zMaxima, Jugador(1).transform.position.z);
            }
            // Sorted before comparing, because a HashSet keeps no order.
            Assert.Equal(new[] { "imgTextBox1", "imgTextBox2", "imgTextBox3", "imgTextBox4" }, cajas.OrderBy(t => t));
            Assert.True(zMaxima > 5f, "the players run their paths during the intro");

            GameData datos = Partida.Datos;
            GameObject jefe = GameObject.FindGameObjectWithTag("Boss");
            Assert.Equal("PlayStateScene2_1", Juego.Estado());
            Assert.Equal(1, datos.getEstadoLevel2());
            Assert.True(jefe.GetComponent<Assets.Code.Boss.IA.NPCController>().enabled);
            // When play begins, character 1 stands at Punto2, the end of its intro path.
            Assert.Equal(GameObject.Find("TrayectoriaPlayer1/Punto2").transform.position, Jugador(1).transform.position);

            // Walking to (0, 0, 23) passes through the preparation state and back to play, without
            // changing getEstadoLevel2's value of 1.
            Clic(new Vector3(0f, 0f, 23f), 300);
            Assert.Equal(new[] { "PlayStateScene2_1", "PlayStateScene2_preparacion", "PlayStateScene2_1" }, visto);
            Assert.Equal(1, datos.getEstadoLevel2());

            // The boss falls as the game fells it: two energy balls stolen, then a knock-back.
            jefe.GetComponent<StateEnemy>().incNumeroDeBolasRobadas();
            jefe.GetComponent<StateEnemy>().incNumeroDeBolasRobadas();
            // The value 12 is passed as given to recibeInteraccion after two stolen balls, and 200
            // frames then reach TravellingBossDead.
            jefe.GetComponent<Assets.Code.Boss.IA.NPCController>().recibeInteraccion(12);
            Avanzar(200);
            Assert.Equal("TravellingBossDead", Juego.Estado());
            // Escape skips the boss travelling, and the state reached is named WonStateScene1.
            Juego.Tecla("Escape");
            Assert.Equal("WonStateScene1", Juego.Estado());

            Juego.Frames(2);
            Juego.PulsarBoton("imgBotonNormalVolverMenuPrincipal");
            Juego.Frames(2);
            Assert.Equal("BeginState", Juego.Estado());
            SinExcepciones();
        }
    }
}
