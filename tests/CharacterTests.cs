/*
 * These tests drive one level through Partida and Juego as a player would: they click points the
 * camera shows, press slot and character keys, press HUD buttons and step frames. Then they assert
 * on the characters' agents, animation clips, StatePlayer counters and spawned clones. The helpers
 * look objects up by tag or name each time they are called, so a destroyed object reads as null.
 * Hasta waits frame by frame without failing by itself, so the assertion after it is what catches
 * a timeout. Every test starts a level and ends with SinExcepciones.
 */
using System;
using System.Linq;
using Assets.Code.Characters;
using Assets.Code.Otros;
using Assets.Code.Otros.Trampas;
using Assets.Code.Puertas2;
using Host;
using UnityEngine;
using Xunit;
using Jefe = Assets.Code.Boss;

namespace Tests
{
    /// <summary>Playing a character: move, interact on arrival, items and HUD, abilities.</summary>
    public class CharacterTests
    {
        /// <summary>
        /// The tag is built from the index, so i = 2 looks for "Player2". The tests use 1 for
        /// Sasha, 2 for Vykos and 3 for G4R.
        /// </summary>
        static GameObject Jugador(int i) { return GameObject.FindGameObjectWithTag("Player" + i); }
        /// <summary>
        /// GameObject.Find is tried first. If it finds nothing, every object in Engine.AllObjects
        /// is scanned for an exact name match and the first one wins. Null means neither found it,
        /// which is how the tests check that a picked-up item or a bomb is gone.
        /// </summary>
        static GameObject Objeto(string nombre) { return GameObject.Find(nombre) ?? Engine.AllObjects().FirstOrDefault(o => o.name == nombre); }
        static StatePlayer Estado(int i) { return Jugador(i).GetComponent<StatePlayer>(); }
        static NavMeshAgent Agente(int i) { return Jugador(i).GetComponent<NavMeshAgent>(); }
        static bool Clip(GameObject go, string clip) { return go.GetComponent<Animation>().IsPlaying(clip); }
        static int Cuantos(string nombre) { return Engine.AllObjects().Count(o => o.name == nombre); }
        /// <summary>
        /// This gives the class name of the guard's current AI state, so tests compare against
        /// strings such as "SmellState" or "HamelinState".
        /// </summary>
        static string EstadoDe(GameObject enemigo) { return enemigo.GetComponent<Assets.Code.Enemigos.IA.NPCController>().CurrentState.GetType().Name; }
        /// <summary>
        /// This fails if any Engine.Log line starts with "Exception", so an error logged during any
        /// frame the test ran is caught even when every other assertion passes.
        /// </summary>
        static void SinExcepciones() { Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception")); }

        /// <summary>Clicks (or double-clicks) where the camera shows a point, then lets some frames run.</summary>
        static void Clic(Vector3 punto, int frames = 1, bool doble = false)
        {
            Juego.Apuntar(punto);
            // The projected mouse must fall on screen. If it did not, the click would land
            // somewhere other than the point, and the test would fail later with a less clear
            // cause.
            Assert.InRange(Input.mousePosition.x, 0f, Screen.width);
            Assert.InRange(Input.mousePosition.y, 0f, Screen.height);
            if (doble) Juego.DobleClick(); else Juego.Click(0);
            Juego.Frames(frames);
        }

        /// <summary>
        /// The condition is checked before each frame, so no frame runs if it already holds. With
        /// max = 200, at most 200 frames run. Reaching the limit is not a failure in itself.
        /// </summary>
        static void Hasta(Func<bool> condicion, int max) { for (int i = 0; i < max && !condicion(); i++) Juego.Frames(1); }

        /// <summary>Selects a character by its key and lets its camera settle behind it.</summary>
        static void Elegir(int i) { Juego.Tecla(i.ToString()); Juego.Frames(40); }

        // ---- Move ----

        [Fact]
        public void ClickWalksThereDoubleClickRunsAndAQuickRightClickStops()
        {
            Partida.Nivel1();
            Clic(new Vector3(0f, 0f, 6f), 5);
            // A single click is expected to walk at 2.8. The double click further down is expected
            // to run at 7.
            Assert.Equal(2.8f, Agente(1).speed);
            Assert.True(Clip(Jugador(1), "Walk"));
            // After the agent drops its path, two more frames run before the position (within 0.1
            // of the target) and the Idle clip are checked.
            Hasta(() => !Agente(1).hasPath, 200);
            Juego.Frames(2);
            Assert.True(Vector3.Distance(new Vector3(0f, 0f, 6f), Jugador(1).transform.position) < 0.1f);
            Assert.True(Clip(Jugador(1), "Idle"));

            Clic(new Vector3(0f, 0f, 16f), 5, true);
            Assert.Equal(7f, Agente(1).speed);
            Assert.True(Clip(Jugador(1), "Run"));
            // The stop position is read right after the right click and compared exactly after 20
            // frames. Any drift would show that the stop was not immediate.
            Juego.Click(1);
            Vector3 parada = Jugador(1).transform.position;
            Juego.Frames(20);
            Assert.False(Agente(1).hasPath);
            Assert.Equal(parada, Jugador(1).transform.position);
            Assert.True(Clip(Jugador(1), "Idle"));
            SinExcepciones();
        }

        [Fact]
        public void AGroupWalksOnAClickAndRunsOnADoubleClickTheNearestStoppingOnThePoint()
        {
            Partida.Nivel1();
            // A right click on Vykos's portrait joins her to Sasha.
            Rect retrato = Partida.Datos.rectSwitchPlayer2.rect;
            // The mouse is put in the middle of Vykos's portrait rect from GameData, so the right
            // click lands on the HUD and not in the world.
            Juego.Raton(retrato.x + retrato.width / 2, retrato.y + retrato.height / 2);
            Juego.Click(1);
            Assert.Equal("PlayStateScene1_4", Juego.Estado());

            Vector3 punto = new Vector3(3f, 0f, 8f);
            Clic(punto, 5);
            Assert.Equal(2.8f, Agente(1).speed);
            // Each character has her own walk speed (Sasha 2.8, Vykos 2.1) and run speed (Sasha 7,
            // Vykos 5.8).
            Assert.Equal(2.1f, Agente(2).speed);
            Hasta(() => !Agente(1).hasPath && !Agente(2).hasPath, 300);
            // Vykos started nearer: she stops on the point, Sasha 2 units short of it.
            Assert.True(Vector3.Distance(punto, Jugador(2).transform.position) < 0.01f);
            // The range 1.9 to 2.1 allows for a 2-unit stop short of the point, with 0.1 of slack
            // on either side.
            Assert.InRange(Vector3.Distance(punto, Jugador(1).transform.position), 1.9f, 2.1f);

            Clic(new Vector3(3f, 0f, 16f), 5, true);
            Assert.Equal(7f, Agente(1).speed);
            Assert.Equal(5.8f, Agente(2).speed);
            Assert.True(Clip(Jugador(1), "Run") && Clip(Jugador(2), "Run"));
            // G4R is not in the group, so he is expected to stay at his start, (4, 0, 0).
            Assert.Equal(new Vector3(4f, 0f, 0f), Jugador(3).transform.position);
            SinExcepciones();
        }

        // ---- Interact on arrival ----

        [Fact]
        public void ClickedObjectsAreWorkedOnArrival()
        {
            Partida.Nivel1();
            GameObject barril = Objeto("Barril");
            Clic(barril.transform.position + Vector3.up * 0.7f);
            Hasta(() => Estado(1).getEscondido(), 400);
            // While hidden, Sasha is expected at the barrel's exact position with her box collider
            // off. The second click on the barrel puts her out at its posicionEntradaBarril.
            Assert.Equal(barril.transform.position, Jugador(1).transform.position);
            Assert.False(Jugador(1).GetComponent<BoxCollider>().enabled);
            Clic(barril.transform.position + Vector3.up * 0.7f, 3);
            Assert.False(Estado(1).getEscondido());
            Assert.Equal(barril.GetComponent<ControlEscondite>().posicionEntradaBarril.position, Jugador(1).transform.position);

            GameObject cofre = Objeto("Cofre");
            Clic(cofre.transform.position + Vector3.up * 0.5f);
            Hasta(() => cofre.GetComponent<ControlCofre>().getEstaCofreAbierto(), 400);
            // Opening the chest is checked by its contents: a cheese clone and a gas bomb clone
            // must exist.
            Assert.NotNull(Objeto("Queso(Clone)"));
            Assert.NotNull(Objeto("ItemBombGas(Clone)"));

            // Sasha rides the zipline to its end.
            GameObject tirolina = Objeto("Tirolina");
            Vector3 fin = GameObject.Find("TirolinaFinal").transform.position;
            Clic(tirolina.transform.position);
            Hasta(() => Clip(Jugador(1), "Tirolina"), 400);
            // The agent is off during the ride and comes back on at the end. Her position is
            // compared with the end point at y = 0, within 0.5.
            Assert.False(Agente(1).enabled);
            Hasta(() => Agente(1).enabled, 200);
            Assert.True(Vector3.Distance(new Vector3(fin.x, 0f, fin.z), Jugador(1).transform.position) < 0.5f);

            // G4R pulls the fire trap's lever: the fire goes out.
            Elegir(3);
            GameObject palanca = GameObject.Find("PalancaTrampaFuego");
            Clic(palanca.transform.position + Vector3.up * 0.7f);
            // The fire trap is reached through the first entry of the lever's conjutoTrampaFuego
            // list.
            ControlTrampaFuego fuego = palanca.GetComponent<AccionarPalancaTrampaFuego>().conjutoTrampaFuego[0].GetComponent<ControlTrampaFuego>();
            Hasta(() => !fuego.estaFuegoEncendido(), 600);
            Assert.False(fuego.estaFuegoEncendido());

            // Vykos takes the key card and opens the key door's lock with it.
            Elegir(2);
            Clic(Objeto("ItemKeyCard").transform.position + Vector3.up * 0.4f);
            Hasta(() => Estado(2).getKey(), 300);

            // The lock lies to the west: a drag with the right button turns her camera to it.
            GameObject cerradura = GameObject.Find("Cerradura");
            // The aim point three units north of Vykos keeps the mouse on screen while the right
            // button is held.
            Juego.Apuntar(Jugador(2).transform.position + new Vector3(0f, 0f, 3f));
            Input.PressMouse(1, 1);
            for (int i = 0; i < 10; i++)
            {
                // The axis is set again before each of the 10 frames. The 80 frames after the
                // release let the camera settle before the lock is clicked.
                Input.SetAxis("Mouse X", -1f);
                Juego.Frames(1);
            }
            Input.ReleaseMouse(1);
            Juego.Frames(80);
            Clic(cerradura.transform.position + Vector3.up * 0.2f);
            Hasta(() => cerradura.GetComponent<InteraccionPuerta2>().estaPuertaAccionada(), 700);
            Assert.True(Clip(cerradura.GetComponent<InteraccionPuerta2>().puerta, "Obrir"));
            SinExcepciones();
        }

        [Fact]
        public void VykosTakesTheBeatenBossesEnergyBall()
        {
            Partida.Nivel2();
            // Level 2 may take up to 1000 frames to reach PlayStateScene2_1. The loop does not
            // assert, so the lookup of the Boss tag below is what fails if it never gets there.
            for (int i = 0; i < 1000 && Juego.Estado() != "PlayStateScene2_1"; i++) Juego.Frames(1);
            GameObject boss = GameObject.FindGameObjectWithTag("Boss");
            // A crystal's burst stuns it and a missile beats it down: it sits with its balls out.
            Jefe.IA.NPCController npc = boss.GetComponent<Jefe.IA.NPCController>();
            npc.recibeInteraccion(14);
            Juego.Frames(30);
            npc.recibeInteraccion(12);
            GameObject bola = boss.GetComponent<Jefe.EfectosEnemy>().bolaEnergia1;
            // The energy ball's sphere collider turning on is taken as the sign that the ball can
            // be taken.
            Hasta(() => bola.GetComponent<SphereCollider>().enabled, 400);

            Elegir(2);
            Vector3 puesto = bola.GetComponent<Jefe.Gadgets.ControlBolaEnergiaBoss>().posicionInteraccion.position;
            // A double click runs Vykos to a point 8 units south of the ball's interaction spot.
            // She stops there before the ball itself is clicked.
            Clic(new Vector3(puesto.x, 0f, puesto.z - 8f), 1, true);
            Hasta(() => !Agente(2).hasPath, 600);
            Clic(bola.transform.position);
            Hasta(() => bola.GetComponent<Jefe.Gadgets.ControlBolaEnergiaBoss>().seHaQuitado(), 300);
            // One stolen ball is counted, and the ball's collider goes off, so it cannot be taken
            // twice.
            Assert.Equal(1, boss.GetComponent<Jefe.StateEnemy>().getNumeroDeBolasRobadas());
            Assert.False(bola.GetComponent<SphereCollider>().enabled);
            SinExcepciones();
        }

        [Fact]
        public void ArrivalWorksOnlyTheLastClickedObjectAndOnlyForWhoCanUseIt()
        {
            Partida.Nivel1();
            GameObject cofre = Objeto("Cofre"), barril = Objeto("Barril");
            // Thirty frames let Sasha set off toward the chest before the barrel click replaces
            // that target. The 60 extra frames after she hides give a stale chest action time to
            // show.
            Clic(cofre.transform.position + Vector3.up * 0.5f, 30);
            Clic(barril.transform.position + Vector3.up * 0.7f);
            Hasta(() => Estado(1).getEscondido(), 400);
            Juego.Frames(60);
            Assert.False(cofre.GetComponent<ControlCofre>().getEstaCofreAbierto());
            Assert.True(barril.GetComponent<ControlEscondite>().getEstaPlayer1());

            // Vykos cannot hide: she walks to the barrel and only stands there.
            Clic(barril.transform.position + Vector3.up * 0.7f, 3);
            // Sasha is sent from the barrel out to (3, 0, 14) before Vykos is chosen.
            Clic(new Vector3(3f, 0f, 14f));
            Hasta(() => !Agente(1).hasPath, 200);
            Elegir(2);
            Clic(barril.transform.position + Vector3.up * 0.7f);
            Hasta(() => !Jugador(2).GetComponent<ControlPersonaje>().getAccionAproximacion(), 400);
            Assert.True(Vector3.Distance(barril.GetComponent<ControlEscondite>().posicionEntradaBarril.position, Jugador(2).transform.position) < 0.1f);
            Assert.False(Estado(2).getEscondido());
            Assert.False(barril.GetComponent<ControlEscondite>().getEstaPlayer2());
            SinExcepciones();
        }

        [Fact]
        public void AnItemIsCountedOnceAndLeftWhereItLiesWhenTheCarryLimitIsReached()
        {
            Partida.Nivel1();
            Clic(Objeto("Queso").transform.position + Vector3.up * 0.4f);
            Hasta(() => !Jugador(1).GetComponent<ControlPersonaje>().getAccionAproximacion(), 300);
            // The first pick-up raises the count from 0 to 1 and destroys the item that lay in the
            // scene.
            Assert.Equal(1, Estado(1).getNumeroQuesos());
            Assert.Null(Objeto("Queso"));

            // The count is set straight to 5, which this test treats as the carry limit. The
            // chest's cheese should then stay where it lands and the count should stay 5.
            Estado(1).setNumeroQuesos(5);
            GameObject cofre = Objeto("Cofre");
            Clic(cofre.transform.position + Vector3.up * 0.5f);
            Hasta(() => Objeto("Queso(Clone)") != null, 400);
            Clic(Objeto("Queso(Clone)").transform.position + Vector3.up * 0.4f);
            Hasta(() => !Jugador(1).GetComponent<ControlPersonaje>().getAccionAproximacion(), 300);
            Assert.Equal(5, Estado(1).getNumeroQuesos());
            Assert.NotNull(Objeto("Queso(Clone)"));
            SinExcepciones();
        }

        [Fact]
        public void AnAbilityIsRefusedWithoutItsItemOrCharge()
        {
            Partida.Nivel1();
            // No cheese yet: its key leaves the slot off, and a click walks instead of throwing.
            Juego.Tecla("W");
            // W is the second slot (index 1), Q is the first (index 0). With no cheese, the slot
            // stays unselected.
            Assert.False(Estado(1).itemSeleccionado(1));
            Clic(new Vector3(0f, 0f, 6f), 3);
            Assert.Equal(0, Cuantos("QuesoLanzado(Clone)"));
            // The click is expected to start a walk and to throw no cheese.
            Assert.True(Agente(1).hasPath);

            // G4R with his missiles spent and no turret: neither slot does anything.
            Elegir(3);
            // With the missile count at 0, W leaves slot 1 unselected. E detaches G4R's head, and
            // the W after it, which drops a turret in that loadout in the head test below, must
            // create neither the falling turret nor the turret.
            Estado(3).setNumMunitionMissile(0);
            Juego.Tecla("W");
            Assert.False(Estado(3).itemSeleccionado(1));
            Juego.Tecla("E");
            Assert.False(Estado(3).getAcoplado());
            Juego.Tecla("W");
            Juego.Frames(60);
            Assert.Null(Objeto("CaerTorreta(Clone)"));
            Assert.Null(Objeto("Torreta(Clone)"));
            SinExcepciones();
        }

        // ---- Items and HUD ----

        [Fact]
        public void TheHudSitsOnGameDatasRectsAndSlotKeysAndButtonsSelectItems()
        {
            Partida.Nivel1();
            var datos = Partida.Datos;
            // Each HUD texture is drawn at the rect GameData gives it. The texture name carries
            // the selection, the alarm state and, for item slots, the count shown.
            Assert.Equal(datos.rectSwitchPlayer1.rect, Juego.Boton("imgPlayer1SelectNOAlarm").rect);
            Assert.Equal(datos.rectSwitchPlayer3.rect, Juego.Boton("imgPlayer3NOSelectNOAlarm").rect);
            Assert.Equal(datos.rectItem0.rect, Juego.Boton("tImgItemsUnselected10").rect);
            Assert.Equal(datos.rectItem1.rect, Juego.Boton("imgItemQuesoUnselected0").rect);
            Assert.Equal(datos.rectItem2.rect, Juego.Boton("imgItemBombGasUnselected0").rect);
            Assert.Contains(GUI.LastFrame, d => d.texture == "imgEnergyMiniBarPlayer1" && d.rect.width == datos.posMiniBarraEnergiaPlayer1.width);

            Juego.Tecla("Q");
            Assert.True(Estado(1).itemSeleccionado(0));
            Assert.NotNull(Juego.Boton("tImgItemsSelected10"));
            Juego.Tecla("Q");
            Assert.False(Estado(1).itemSeleccionado(0));
            // PulsarBoton selects the slot in the same way as its key does.
            Juego.PulsarBoton("tImgItemsUnselected10");
            Assert.True(Estado(1).itemSeleccionado(0));
            // The button takes the click: the jump selected makes no jump toward it.
            Juego.PulsarBoton("tImgItemsSelected10");
            Juego.Frames(50);
            Assert.False(Estado(1).itemSeleccionado(0));
            // Sasha still stands at the origin after 50 frames, which shows the click on the
            // selected button went to the HUD and started no jump.
            Assert.Equal(Vector3.zero, Jugador(1).transform.position);

            // A pick-up changes the count the slot shows; the slot's key then selects it.
            Clic(Objeto("Queso").transform.position + Vector3.up * 0.4f);
            Hasta(() => Estado(1).getNumeroQuesos() == 1, 300);
            Juego.Frames(1);
            // The count of 1 shows up as the suffix of the slot's texture name, one frame after
            // the pick-up.
            Assert.NotNull(Juego.Boton("imgItemQuesoUnselected1"));
            Juego.Tecla("W");
            Assert.NotNull(Juego.Boton("imgItemQuesoSelected1"));

            // A hit shortens Sasha's energy bar.
            Estado(1).quitarEnergia(50);
            Juego.Frames(1);
            // Taking 50 energy halves the bar's width, so the bar is expected to scale with energy
            // out of 100, and Sasha to start full.
            Assert.Contains(GUI.LastFrame, d => d.texture == "imgEnergyMiniBarPlayer1" && d.rect.width == datos.posMiniBarraEnergiaPlayer1.width / 2);

            // A click on a portrait switches the character and sends nobody walking.
            Vector3 sasha = Jugador(1).transform.position;
            Juego.PulsarBoton("imgPlayer2NOSelectNOAlarm");
            Juego.Frames(50);
            Assert.Equal("PlayStateScene1_2", Juego.Estado());
            Assert.Equal(sasha, Jugador(1).transform.position);
            // Vykos is expected at her start, (2, 0, 0), and Sasha where she stood, so the
            // portrait click moved neither.
            Assert.Equal(new Vector3(2f, 0f, 0f), Jugador(2).transform.position);
            SinExcepciones();
        }

        // ---- Abilities ----

        [Fact]
        public void SashaJumpsAlongTheArcAndHerCheeseAndGasBombLandAndAct()
        {
            Partida.Nivel1();
            GameObject guardia = Objeto("Enemigo1");
            Clic(Objeto("Queso").transform.position + Vector3.up * 0.4f);
            Hasta(() => Estado(1).getNumeroQuesos() == 1, 300);
            Clic(Objeto("ItemBombGas").transform.position + Vector3.up * 0.4f);
            Hasta(() => Estado(1).getNumeroBombGas() == 1, 300);

            Juego.Tecla("Q");
            Vector3 destino = new Vector3(-2.5f, 0f, 10f);
            Clic(destino, 5);
            // During the jump the agent is off and Sasha is above y = 0.5. She must land within
            // 0.01 of the target and use less than 200 of her jump distance.
            Assert.False(Agente(1).enabled);
            Assert.True(Jugador(1).transform.position.y > 0.5f);
            Hasta(() => Agente(1).enabled, 200);
            Assert.True(Vector3.Distance(destino, Jugador(1).transform.position) < 0.01f);
            Assert.True(Estado(1).getDistanciaSalto() < 200f);

            // The gas bomb lands, its cloud grows, then it is gone.
            Juego.Tecla("E");
            Clic(new Vector3(2f, 0f, 16f), 3);
            GameObject bomba = Objeto("BombaGasLanzada(Clone)");
            Assert.NotNull(bomba);
            Hasta(() => bomba.GetComponent<SphereCollider>().radius >= 3f, 300);
            Assert.True(Vector3.Distance(new Vector3(2f, 0f, 16f), bomba.transform.position) < 0.01f);
            // After it is destroyed, the held reference converts to false through
            // UnityEngine.Object's boolean operator, so this waits for the bomb's removal.
            Hasta(() => !bomba, 200);
            Assert.Null(Objeto("BombaGasLanzada(Clone)"));

            // The cheese lands, spreads its smell and draws the guard.
            Juego.Tecla("W");
            Clic(new Vector3(-2f, 0f, 24f), 3);
            Assert.Equal(0, Estado(1).getNumeroQuesos());
            GameObject queso = Objeto("QuesoLanzado(Clone)");
            // The thrown cheese's smell collider is expected to reach a radius of exactly 12. The
            // guard then switches to SmellState.
            Hasta(() => queso.GetComponent<SphereCollider>().radius == 12f, 200);
            Assert.True(Vector3.Distance(new Vector3(-2f, 0f, 24f), queso.transform.position) < 0.01f);
            Hasta(() => EstadoDe(guardia) == "SmellState", 400);
            Assert.Equal("SmellState", EstadoDe(guardia));
            SinExcepciones();
        }

        [Fact]
        public void VykosTurnsInvisibleDetonatesACarpetBombAndLeadsTheGuardWithHamelin()
        {
            Partida.Nivel1();
            Elegir(2);
            Juego.Tecla("Q");
            Assert.True(Estado(2).getInvisible());
            Juego.Frames(50);
            // After 50 frames the disguise time must have dropped below 30, and a right click ends
            // the invisibility.
            Assert.True(Estado(2).getTiempoDisponibleDisfraz() < 30f);
            Juego.Apuntar(new Vector3(2f, 0f, 6f));
            Juego.Click(1);
            Assert.False(Estado(2).getInvisible());

            Clic(Objeto("ItemCarpetBomb").transform.position + Vector3.up * 0.4f);
            Hasta(() => Estado(2).getNumCarpetBombs() == 1, 300);
            Juego.Tecla("E");
            Clic(Jugador(2).transform.position + new Vector3(0f, 0f, 1.5f), 3);
            Assert.NotNull(Objeto("AreaCarpetBomb(Clone)"));
            Assert.Equal(0, Estado(2).getNumCarpetBombs());
            // The detonator button replaces the bomb in the slot, and pressing it creates an
            // explosion whose collider comes on.
            Juego.PulsarBoton("imgItemCarpetBombDetonador");
            GameObject explosion = Objeto("ExplosionCarpetBomb(Clone)");
            Hasta(() => explosion.GetComponent<SphereCollider>().enabled, 300);
            Assert.True(explosion.GetComponent<SphereCollider>().enabled);

            // With an item in her fourth slot too, the carpet bomb's own key detonates it.
            Partida.Datos.tSlotsP2[3] = tipoItem.FastRun;
            Estado(2).setNumCarpetBombs(1);
            Juego.Tecla("E");
            Clic(Jugador(2).transform.position + new Vector3(1.5f, 0f, 0f), 3);
            Juego.Tecla("E");
            // Two explosion clones show that this second bomb was detonated by E as well,
            // alongside the first one.
            Assert.Equal(2, Cuantos("ExplosionCarpetBomb(Clone)"));
            Partida.Datos.tSlotsP2[3] = tipoItem.Key;

            // Her Hamelin field takes the guard she walks up to.
            Juego.Tecla("W");
            Assert.True(Jugador(2).transform.Find("CampoHamelin").gameObject.activeSelf);
            // Vykos is walked to (1, 0, 18), and then on toward (1, 0, 25), so her Hamelin field
            // reaches Enemigo1.
            Clic(new Vector3(1f, 0f, 18f));
            Hasta(() => !Agente(2).hasPath, 600);
            Clic(new Vector3(1f, 0f, 25f));
            GameObject guardia = Objeto("Enemigo1");
            Hasta(() => EstadoDe(guardia) == "HamelinState", 400);
            Assert.Equal("HamelinState", EstadoDe(guardia));
            Assert.Equal(1, Estado(2).getNumSeguidoresHamelin());
            SinExcepciones();
        }

        [Fact]
        public void G4RPunchesTheGroundFiresAMissileAndThrowsARock()
        {
            Partida.Nivel1();
            Elegir(3);
            Juego.Tecla("Q");
            Hasta(() => Objeto("EfectoPunchGround(Clone)") != null, 60);
            // The effect is named by its Identidad id, "knockback". The test then waits up to 200
            // frames for it to go away.
            Assert.Equal("knockback", Objeto("EfectoPunchGround(Clone)").GetComponent<Identidad>().getId());
            Hasta(() => Objeto("EfectoPunchGround(Clone)") == null, 200);

            // The missile flies to the crystal it is aimed at and bursts on it.
            GameObject cristal = GameObject.Find("Cristal");
            Clic(new Vector3(0f, 0f, 6f));
            Hasta(() => !Agente(3).hasPath, 400);
            Juego.Tecla("W");
            Clic(cristal.transform.position, 3);
            GameObject misil = Objeto("BulletMissile(Clone)");
            Assert.NotNull(misil);
            // One missile fired takes the count to 9, so G4R is expected to start with 10.
            Assert.Equal(9, Estado(3).getNumMunitionMissile());
            Hasta(() => !misil.GetComponent<CapsuleCollider>().enabled, 200);
            // The missile's capsule collider going off marks the burst. It must happen within 1
            // unit of the crystal and leave the crystal no longer at rest.
            Assert.True(Vector3.Distance(cristal.transform.position, misil.transform.position) < 1f);
            Assert.False(cristal.GetComponent<ControlCristal>().getEnReposo());
            // W is pressed again to deselect the missile slot, so the next click picks up the rock
            // instead of firing.
            Juego.Tecla("W");

            GameObject piedra = Objeto("Piedra");
            Clic(piedra.transform.position + Vector3.up * 0.5f);
            Hasta(() => Estado(3).getPiedraEncimaPlayer(), 500);
            Juego.Frames(2);
            // Held overhead, the rock is above y = 1.5. After the throw it is in the air, and it
            // lands within 0.01 of (6, 0, 18).
            Assert.True(piedra.transform.position.y > 1.5f);
            Clic(new Vector3(6f, 0f, 18f), 3);
            Assert.Equal(estadoDeLaPiedra.enElAire, piedra.GetComponent<EstadoPiedra>().getEstado());
            Hasta(() => piedra.GetComponent<EstadoPiedra>().getEstado() == estadoDeLaPiedra.enElSuelo, 300);
            Assert.True(Vector3.Distance(new Vector3(6f, 0f, 18f), piedra.transform.position) < 0.01f);
            SinExcepciones();
        }

        [Fact]
        public void G4RsHeadFliesOffProjectsAWalkingHologramDropsAFiringTurretAndComesBack()
        {
            Partida.Nivel1();
            Elegir(3);
            Clic(Objeto("ItemTorreta").transform.position + Vector3.up * 0.4f);
            Hasta(() => Estado(3).getNumTorretas() == 1, 300);

            Juego.Tecla("E");
            Assert.False(Estado(3).getAcoplado());
            GameObject cabeza = Objeto("CabezaG4R(Clone)");
            Assert.NotNull(cabeza);
            // With the head off, slot 0 holds Holograma. Once the head is back it holds
            // PunchGround again.
            Assert.Equal(tipoItem.Holograma, Partida.Datos.tSlotsP3[0]);

            Juego.Tecla("Q");
            GameObject holograma = Objeto("Holograma(Clone)");
            Assert.NotNull(holograma);
            Vector3 destino = new Vector3(6f, 0f, 10f);
            Clic(destino, 5);
            Assert.Equal(3f, holograma.GetComponent<NavMeshAgent>().speed);
            Hasta(() => !holograma.GetComponent<NavMeshAgent>().hasPath, 300);
            Assert.True(Vector3.Distance(destino, holograma.transform.position) < 0.1f);
            // The head is expected to follow the hologram on x and z exactly, so their ground
            // positions are equal.
            Assert.Equal(new Vector2(holograma.transform.position.x, holograma.transform.position.z), new Vector2(cabeza.transform.position.x, cabeza.transform.position.z));

            // The turret falls, unfolds and fires at the guard, the nearest enemy.
            GameObject guardia = Objeto("Enemigo1");
            Juego.Tecla("W");
            Assert.Equal(0, Estado(3).getNumTorretas());
            Hasta(() => Objeto("Torreta(Clone)") != null, 100);
            Hasta(() => Objeto("BulletTorreta(Clone)") != null, 400);
            GameObject bala = Objeto("BulletTorreta(Clone)");
            // The turret's bullet must point within 10 degrees of a point one unit above the
            // guard.
            Assert.True(Vector3.Angle(bala.transform.forward, guardia.transform.position + Vector3.up - bala.transform.position) < 10f);

            Juego.Tecla("E");
            Hasta(() => Estado(3).getAcoplado(), 300);
            Assert.Equal(tipoItem.PunchGround, Partida.Datos.tSlotsP3[0]);
            SinExcepciones();
        }

        [Fact]
        public void OtherLoadoutsShootHealRunFastHypnotiseAndLevitate()
        {
            Partida.Nivel1();
            // The inspector may give other abilities to the slots, as the host's command does.
            Juego.Ejecutar("slots 1 FastRun CampoCurativo Gun2 None", out _);
            Juego.Ejecutar("slots 2 Invisible Hipnosis CarpetBomb Key", out _);
            Juego.Ejecutar("slots 3 Fly Missile AcoplarDesacoplar Piedra", out _);
            Clic(Objeto("ItemMunition2").transform.position + Vector3.up * 0.4f);
            // The pick-up is expected to bring the gun to 10 rounds.
            Hasta(() => Estado(1).getNumMunitionGun2() == 10, 300);

            // The gun fires while the button is held, a bullet a shot.
            Juego.Tecla("E");
            Juego.Apuntar(new Vector3(0f, 0f, 10f));
            // The left button is held for 32 frames. One bullet appears within 2 frames, and 2 to
            // 5 rounds are spent in all. The count must not change in the 30 frames after the
            // release.
            Input.PressMouse(0, 1);
            Juego.Frames(2);
            Assert.Equal(1, Cuantos("BulletTipo2(Clone)"));
            Juego.Frames(30);
            Input.ReleaseMouse(0);
            Juego.Frames(1);
            int balas = Estado(1).getNumMunitionGun2();
            Assert.InRange(balas, 5, 8);
            Juego.Frames(30);
            Assert.Equal(balas, Estado(1).getNumMunitionGun2());
            Juego.Tecla("E");

            // The heal field heals who stands in it.
            Estado(1).quitarEnergia(30f);
            Juego.Tecla("W");
            Clic(Jugador(1).transform.position + Vector3.forward, 3);
            Assert.NotNull(Objeto("CampoCurativo(Clone)"));
            Juego.Frames(100);
            // Energy goes from 100 to 70 after the hit. Staying 100 frames in the field must raise
            // it above 72.
            Assert.True(Estado(1).getEnergia() > 72f);

            Juego.Tecla("Q");
            Clic(new Vector3(0f, 0f, 14f), 5);
            // Fast run is expected at speed 25 with the "Run 1" clip, and it spends the run energy
            // bar.
            Assert.Equal(25f, Agente(1).speed);
            Assert.True(Clip(Jugador(1), "Run 1"));
            Assert.True(Estado(1).getEnergiaSuperRun() < 100f);

            Elegir(2);
            Juego.Tecla("W");
            Assert.True(Jugador(2).transform.Find("CampoHipnosis").gameObject.activeSelf);
            Juego.Frames(50);
            // After 50 frames, the hypnosis time must have dropped below 15 while the field is
            // shown.
            Assert.True(Estado(2).getTiempoDisponibleHipnosis() < 15f);

            Elegir(3);
            Juego.Tecla("Q");
            Juego.Frames(2);
            Assert.True(Estado(3).getLevitando());
            // Flying turns the agent off and plays "Despegar". After 60 more frames G4R is above y
            // = 1.
            Assert.False(Agente(3).enabled);
            Assert.True(Clip(Jugador(3), "Despegar"));
            Juego.Frames(60);
            Assert.True(Jugador(3).transform.position.y > 1f);
            SinExcepciones();
        }
    }
}
