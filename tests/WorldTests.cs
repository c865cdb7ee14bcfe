/*
 * Plays levels 1 and 2 through the Partida and Juego hosts and checks guards, the boss, traps,
 * doors, the bridge, the elevator, music and sounds. Most tests place characters with Poner and
 * drop thrown objects made by Lanzado. They then run frames with Hasta until a condition holds,
 * recording each change in an enemy's or the boss's state in visto. The assertions compare that
 * recorded sequence and energies read from StatePlayer and StateEnemy. Many tests end by checking
 * that no Engine.Log line starts with Exception. xUnit builds a new instance for each test, so
 * visto starts empty in every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Ascensores;
using Assets.Code.Boss.Gadgets;
using Assets.Code.Characters;
using Assets.Code.Enemigos;
using Assets.Code.Otros;
using Assets.Code.Otros.Trampas;
using Assets.Code.Puentes;
using Assets.Code.Puertas;
using Assets.Code.Puertas2;
using Assets.Code.Sonido;
using Assets.Code.VallasElectrificadas;
using Host;
using UnityEngine;
using Xunit;
using IA = Assets.Code.Enemigos.IA;
using Jefe = Assets.Code.Boss;

namespace Tests
{
    /// <summary>The enemies, the boss, the traps and world objects, and the music and sounds.</summary>
    public class WorldTests
    {
        /// <summary>
        /// Holds the order of states that Anotar has seen, keeping a state only when it differs
        /// from the last entry. A run seen as Patrol, Patrol, Notice, Patrol is stored as Patrol,
        /// Notice, Patrol.
        /// </summary>
        readonly List<string> visto = new List<string>();

        /// <summary>
        /// GameObject.Find returns only active objects. The fallback searches Engine.AllObjects by
        /// name so that inactive ones are found too, and First throws if no object has that name.
        /// </summary>
        static GameObject Objeto(string nombre) { return GameObject.Find(nombre) ?? Engine.AllObjects().First(o => o.name == nombre); }
        static GameObject Jugador(int i) { return GameObject.FindGameObjectWithTag("Player" + i); }
        static float Energia(int i) { return Jugador(i).GetComponent<StatePlayer>().getEnergia(); }
        /// <summary>
        /// Returns the class name of the guard's current AI state, so assertions compare strings
        /// such as PatrolState.
        /// </summary>
        static string Estado(GameObject enemigo) { return enemigo.GetComponent<IA.NPCController>().CurrentState.GetType().Name; }
        static float Energia(GameObject enemigo) { return enemigo.GetComponent<StateEnemy>().getEnergia(); }
        /// <summary>
        /// Looked up on every access, so it follows a boss that appears after the level loads and
        /// gives null before that.
        /// </summary>
        static GameObject Boss { get { return GameObject.FindGameObjectWithTag("Boss"); } }
        static string EstadoBoss() { return Boss.GetComponent<Jefe.IA.NPCController>().CurrentState.GetType().Name; }
        static Jefe.StateEnemy Vida { get { return Boss.GetComponent<Jefe.StateEnemy>(); } }
        static void SinExcepciones() { Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception")); }

        /// <summary>Level 1 in play, the other two characters far off so only Sasha meets the guards.</summary>
        static void Nivel1()
        {
            Partida.Nivel1();
            // The state is checked before any character is moved, so the level is confirmed to be
            // in play.
            Assert.Equal("PlayStateScene1_1", Juego.Estado());
            Poner(2, new Vector3(-60f, 0f, -40f));
            Poner(3, new Vector3(-70f, 0f, -40f));
        }

        /// <summary>Level 2 once the boss watches (PlayStateScene2_1), the characters away from it.</summary>
        static void Nivel2()
        {
            Partida.Nivel2();
            // Steps one frame at a time, for up to 1000 frames, until the boss watch state
            // appears. A timeout does not fail here; the later checks fail instead.
            for (int i = 0; i < 1000 && Juego.Estado() != "PlayStateScene2_1"; i++) Juego.Frames(1);
            // Puts players 1 to 3 at x = -50, -60 and -70, ten units apart, so none stands on
            // another.
            for (int i = 1; i <= 3; i++) Poner(i, new Vector3(-40f - 10f * i, 0f, -40f));
            Juego.Frames(5);
        }

        /// <summary>Puts a character on a spot, its walk forgotten, as the game does when it moves one.</summary>
        static GameObject Poner(int jugador, Vector3 lugar)
        {
            NavMeshAgent a = Jugador(jugador).GetComponent<NavMeshAgent>();
            // The agent is switched off while the transform moves, so it does not hold the
            // character to its old spot. Turning it back on and calling ResetPath drops any walk
            // it had.
            a.enabled = false;
            Jugador(jugador).transform.position = lugar;
            a.enabled = true;
            a.ResetPath();
            return Jugador(jugador);
        }

        /// <summary>Something the player's abilities throw (missile, cheese, bomb...): a small trigger with its Identidad.</summary>
        static GameObject Lanzado(string id, Vector3 lugar, float lado = 0.4f)
        {
            GameObject g = new GameObject(id);
            // The object is named by its id and also carries it in Identidad. Its trigger box has
            // side lado, 0.4 by default, and no Rigidbody is added.
            g.AddComponent<Identidad>().id = id;
            BoxCollider b = g.AddComponent<BoxCollider>();
            b.isTrigger = true;
            b.size = Vector3.one * lado;
            g.transform.position = lugar;
            return g;
        }

        /// <summary>Runs frames until the condition holds (or the limit), noting each new state of the enemy or boss.</summary>
        void Hasta(Func<bool> condicion, int max, Func<string> estado = null)
        {
            // The state is noted before the first frame too, so a state already present counts.
            // The loop stops when the condition holds or after max frames without failing, and the
            // caller's assertions catch a timeout.
            Anotar(estado);
            for (int i = 0; i < max && !condicion(); i++)
            {
                Juego.Frames(1);
                Anotar(estado);
            }
        }

        void Anotar(Func<string> estado)
        {
            // A null estado records nothing, which lets Hasta serve as a plain wait.
            string e = estado == null ? null : estado();
            if (e != null && (visto.Count == 0 || visto[visto.Count - 1] != e)) visto.Add(e);
        }

        // ---- Enemies ----

        [Fact]
        public void GuardPatrolsThenNoticesChasesAndSpearsAVisiblePlayer()
        {
            Nivel1();
            GameObject guardia = Objeto("Enemigo1");
            Vector3 antes = guardia.transform.position;
            // Fifty frames let the guard start its patrol and move from where it began.
            Juego.Frames(50);
            Assert.Equal("PatrolState", Estado(guardia));
            Assert.NotEqual(antes, guardia.transform.position);

            // Player 1 goes six units along the guard's forward vector, straight in front of it.
            // The wait ends at the first hit: the spear takes 20, from 100 to 80, and the guard is
            // within 1.5 units.
            Poner(1, guardia.transform.position + guardia.transform.forward * 6f);
            Hasta(() => Energia(1) <= 80f, 600, () => Estado(guardia));

            // Take(4) checks only the first four distinct states, so whatever follows the first
            // attack is not checked.
            Assert.Equal(new[] { "PatrolState", "NoticeState", "Chase1State", "AttackState" }, visto.Take(4));
            Assert.Equal(80f, Energia(1));
            Assert.True(Vector3.Distance(guardia.transform.position, Jugador(1).transform.position) <= 1.5f);

            // The swing's sound ends with its clip, and the next swing plays it again.
            AudioSource sonido = guardia.GetComponent<AudioSource>();
            Assert.True(sonido.isPlaying);
            // The swing sound must stop within 100 frames and start again within 200, which shows
            // that a second swing happens.
            Hasta(() => !sonido.isPlaying, 100);
            Assert.False(sonido.isPlaying);
            Hasta(() => sonido.isPlaying, 200);
            Assert.True(sonido.isPlaying);
            SinExcepciones();
        }

        [Fact]
        public void GunnerStopsToShootAndEachBulletCostsTen()
        {
            Nivel1();
            GameObject tirador = Objeto("Enemigo2");
            Poner(1, tirador.transform.position + tirador.transform.forward * 6f);
            // The wait ends at the first energy loss. Exactly 90 means one bullet, costing 10.
            Hasta(() => Energia(1) < 100f, 600, () => Estado(tirador));

            Assert.Equal(new[] { "PatrolState", "NoticeState", "Chase2State", "ShootState" }, visto.Take(4));
            Assert.Equal(90f, Energia(1));

            // A bomb that empties it while it shoots kills it.
            Assert.Equal("ShootState", Estado(tirador));
            // Bomb is passed as its integer value, the same entry point the next test uses with
            // plain codes. The death is read with no frame in between.
            tirador.GetComponent<IA.NPCController>().recibeInteraccion((int)tipoEnemyInteraction.Bomb);
            Assert.Equal("DeadState", Estado(tirador));
            SinExcepciones();
        }

        [Theory]
        [InlineData(0, "DamageState", 90f)]
        [InlineData(1, "DesactivateState", 100f)]
        [InlineData(5, "EscapeState", 100f)]
        [InlineData(6, "DeadState", 0f)]
        [InlineData(7, "DeadState", 0f)]
        [InlineData(8, "DeadState", 0f)]
        [InlineData(9, "HologramaState", 100f)]
        [InlineData(10, "BurnState", 100f)]
        [InlineData(13, "BurnState", 100f)]
        [InlineData(16, "PatrolState", 95f)]
        public void InteractionCodeSendsThePatrollingGuardToItsStateAndTakesItsEnergy(int codigo, string estado, float energia)
        {
            Nivel1();
            GameObject guardia = Objeto("Enemigo1");
            guardia.GetComponent<IA.NPCController>().recibeInteraccion(codigo);
            Assert.Equal(estado, Estado(guardia));
            Assert.Equal(energia, Energia(guardia));
        }

        [Fact]
        public void GuardLeavesEachStateOnItsCondition()
        {
            Nivel1();
            GameObject guardia = Objeto("Enemigo1");
            Func<string> estado = () => Estado(guardia);

            // Seen, then out of sight before the chase: back to the patrol.
            Poner(1, guardia.transform.position + guardia.transform.forward * 6f);
            // The guard must reach NoticeState within 50 frames. Player 1 is then moved far off to
            // (-50, 0, -40) before any chase can start.
            Hasta(() => Estado(guardia) == "NoticeState", 50, estado);
            Poner(1, new Vector3(-50f, 0f, -40f));
            Hasta(() => Estado(guardia) == "PatrolState", 50, estado);

            // Cheese under its nose: it walks to it, eats it, and patrols again.
            GameObject queso = Lanzado("Queso", guardia.transform.position + guardia.transform.forward * 2f, 4f);
            Hasta(() => !queso, 800, estado);

            // A hit: damage, a full search of the area, then the patrol.
            guardia.GetComponent<IA.NPCController>().recibeInteraccion(2);
            Hasta(() => Estado(guardia) == "PatrolState", 800, estado);

            // A gas bubble: it flees, searches, patrols.
            guardia.GetComponent<IA.NPCController>().recibeInteraccion(5);
            Hasta(() => Estado(guardia) == "PatrolState", 1200, estado);

            // Hypnosis: it stands deactivated, then patrols.
            guardia.GetComponent<IA.NPCController>().recibeInteraccion(1);
            Hasta(() => Estado(guardia) == "PatrolState", 1200, estado);

            // The whole sequence is compared, not a prefix, so any extra state in between fails
            // the test. The energy ends at 90, ten below full, after the hit from code 2.
            Assert.Equal(new[] { "PatrolState", "NoticeState", "PatrolState", "SmellState", "PatrolState", "DamageState", "ReviewFullState", "PatrolState",
                "EscapeState", "ReviewFullState", "PatrolState", "DesactivateState", "PatrolState" }, visto);
            Assert.Equal(90f, Energia(guardia));
            SinExcepciones();
        }

        [Fact]
        public void VykosHamelinFieldLeadsTheGuardAndHerHypnosisStopsHim()
        {
            Nivel1();
            // Player 1 is moved away, so only Vykos, player 2, stands three units in front of the
            // guard.
            Poner(1, new Vector3(-70f, 0f, -30f));
            GameObject guardia = Objeto("Enemigo1");
            GameObject vykos = Poner(2, guardia.transform.position + guardia.transform.forward * 3f);
            vykos.GetComponent<ControlPersonaje>().efectoHamelin(true);
            Juego.Frames(5);
            Assert.Equal("HamelinState", Estado(guardia));

            // He follows her while the field is on, and stands deactivated once it goes off.
            vykos.GetComponent<NavMeshAgent>().SetDestination(vykos.transform.position + new Vector3(-8f, 0f, -8f));
            Juego.Frames(200);
            Assert.Equal("HamelinState", Estado(guardia));
            Assert.True(Vector3.Distance(guardia.transform.position, vykos.transform.position) < 3f);
            vykos.GetComponent<ControlPersonaje>().efectoHamelin(false);
            Juego.Frames(5);
            Assert.Equal("DesactivateState", Estado(guardia));
            // Waiting for the patrol first makes the DesactivateState below come from the
            // hypnosis, not from the earlier field.
            Hasta(() => Estado(guardia) == "PatrolState", 1000);

            // Her hypnosis, in sight of him, deactivates him again.
            Poner(2, guardia.transform.position + guardia.transform.forward * 3f);
            vykos.GetComponent<ControlPersonaje>().campoHipnosis(true);
            Juego.Frames(5);
            Assert.Equal("DesactivateState", Estado(guardia));
            SinExcepciones();
        }

        [Fact]
        public void MissileKillsTheGuardWhoLeavesSpiritAndLootThenTheSpawnBringsHimBack()
        {
            Nivel1();
            GameObject guardia = Objeto("Enemigo1");
            // The missile is placed at the centre of the guard's collider bounds, so the two
            // overlap at once. Its forward is set to world +z, and after one frame it is destroyed
            // with the impact already applied.
            GameObject misil = Lanzado("Missile", guardia.GetComponent<Collider>().bounds.center);
            misil.transform.forward = Vector3.forward;
            Juego.Frames(1);
            UnityEngine.Object.Destroy(misil);
            Assert.Equal("ImpactMissileState", Estado(guardia));

            // Waits for an object whose name starts with EspirituEnemigo before checking the death
            // and the dropped ItemBottle clone.
            Hasta(() => Engine.AllObjects().Any(o => o.name.StartsWith("EspirituEnemigo")), 400);
            Assert.Equal("DeadState", Estado(guardia));
            Assert.Contains(Engine.AllObjects(), o => o.name == "ItemBottle(Clone)");
            Hasta(() => !guardia.activeSelf, 50);
            Assert.False(guardia.activeSelf);

            // The spawn point sends a fresh guard out after the dead one's respawn time (5 s).
            Hasta(() => Engine.AllObjects().Any(o => o.name == "Enemigo1(Clone)"), 400);
            GameObject nuevo = Objeto("Enemigo1(Clone)");
            Juego.Frames(20);
            Assert.True(nuevo.activeSelf);
            Assert.Equal("PatrolState", Estado(nuevo));
            Assert.Equal(100f, Energia(nuevo));
            SinExcepciones();
        }

        // ---- The boss ----

        [Fact]
        public void BossPlaysItsIntroThenChasesAndItsFlameAndMaceHurtPlayers()
        {
            Partida.AlMenu();
            // Reaches level 2 through the menu buttons rather than Partida.Nivel2, so the opening
            // travelling and the boss intro run.
            Partida.Pulsar("imgBotonNormalJugar");
            Juego.PulsarBoton("imgBotonNormalJugarLevel2");
            Hasta(() => Boss != null && Boss.GetComponent<Animation>().IsPlaying("Intro"), 600);
            Assert.Equal("PlayStateScene2_TravellingInicial", Juego.Estado());
            // The position is taken while the intro plays and must be the same when the watch
            // state begins, so the boss does not move through the intro.
            Vector3 quieto = Boss.transform.position;
            Hasta(() => Juego.Estado() == "PlayStateScene2_1", 1000);
            Assert.Equal(quieto, Boss.transform.position);
            for (int i = 1; i <= 3; i++) Poner(i, new Vector3(-40f - 10f * i, 0f, -40f));

            // Seen 15 units ahead, within its 20 units of sight: the chase.
            Poner(1, Boss.transform.position + Boss.transform.forward * 15f);
            Hasta(() => EstadoBoss() == "ChaseState", 100, EstadoBoss);
            Assert.Equal("ChaseState", EstadoBoss());

            // In sight 8 units ahead: the flamethrower; close in: the mace throws her back.
            Poner(1, Boss.transform.position + Boss.transform.forward * 8f);
            Hasta(() => Energia(1) < 100f, 400, EstadoBoss);
            Assert.Equal("Attack1State", EstadoBoss());
            Hasta(() => EstadoBoss() == "ChaseState", 400);
            // tras holds the energy left after the flame. The mace below must take exactly 10
            // more.
            float tras = Energia(1);
            Assert.True(tras < 100f);
            Poner(1, Boss.transform.position + Boss.transform.forward * 4f);
            // The throw shows as player 1 rising above 0.5 on y and then landing below 0.01.
            // Twenty frames let her settle before the energy is read.
            Hasta(() => Jugador(1).transform.position.y > 0.5f, 400, EstadoBoss);
            Hasta(() => Jugador(1).transform.position.y < 0.01f, 400);
            Juego.Frames(20);

            Assert.Equal(new[] { "PatrolState", "ChaseState", "Attack1State", "ChaseState" }, visto.Take(4));
            // Attack2State or Attack3State may come up for the mace, so only the presence of one
            // of them is checked.
            Assert.Contains(visto, e => e == "Attack2State" || e == "Attack3State");
            Assert.Equal(tras - 10f, Energia(1));
            SinExcepciones();
        }

        [Fact]
        public void APlayerOnTheRaisedGroundDrawsTheBossesFourthAttack()
        {
            Nivel2();
            // Above the boss, in front of it: attack 4 or 1 (never the mace's 2 or 3), until a 4.
            Vector3 alto = Objeto("SueloElevado").transform.position;
            for (int i = 0; i < 6 && !visto.Contains("Attack4State"); i++)
            {
                Poner(1, alto);
                Hasta(() => EstadoBoss().StartsWith("Attack"), 1000, EstadoBoss);
                Hasta(() => EstadoBoss() == "ChaseState", 400, EstadoBoss);
            }
            // The state recorded right after Attack4State must be ChaseState, and the boss must be
            // back at ground height, y = 0.
            Assert.Equal("ChaseState", visto[visto.IndexOf("Attack4State") + 1]);
            Assert.DoesNotContain(visto, e => e == "Attack2State" || e == "Attack3State");
            Assert.Equal(0f, Boss.transform.position.y);
            SinExcepciones();
        }

        [Fact]
        public void BossIsBeatenOnlyByAStunnedHitAfterTwoStolenBalls()
        {
            Nivel2();
            Jefe.EfectosEnemy efectos = Boss.GetComponent<Jefe.EfectosEnemy>();
            GameObject cristal = Objeto("CristalBoss1");
            // Three rounds: the first two each end with a stolen energy ball. The third breaks out
            // after its hit, and that hit kills.
            for (int ronda = 0; ronda < 3; ronda++)
            {
                // A missile meets the detection field first: the boss shields itself, unhurt.
                GameObject misil = Lanzado("Missile", Boss.transform.position + Boss.transform.forward * 4f + Vector3.up * 2f);
                Juego.Frames(2);
                UnityEngine.Object.Destroy(misil);
                Assert.Equal("ProtectState", EstadoBoss());
                Hasta(() => EstadoBoss() == "PatrolState", 600);
                Assert.Equal(100f, Vida.getEnergia());

                // A crystal bursting beside it stuns it; then a missile gets through.
                NavMeshAgent agente = Boss.GetComponent<NavMeshAgent>();
                // The agent is switched off while the boss is moved beside the crystal, one unit
                // below it and three along +z.
                agente.enabled = false;
                Boss.transform.position = cristal.transform.position + new Vector3(0f, -1f, 3f);
                agente.enabled = true;
                // The crystal must be at rest with its sphere collider on before a missile can
                // burst it and stun the boss.
                Hasta(() => cristal.GetComponent<ControlCristal>().getEnReposo() && cristal.GetComponent<SphereCollider>().enabled, 600);
                UnityEngine.Object.Destroy(Lanzado("Missile", cristal.transform.position));
                Juego.Frames(3);
                Assert.Equal("StunState", EstadoBoss());
                // Sixty frames into the stun, a missile at the centre of the boss's collider
                // bounds gets through.
                Juego.Frames(60);
                UnityEngine.Object.Destroy(Lanzado("Missile", Boss.GetComponent<Collider>().bounds.center));
                Juego.Frames(2);
                // On the third round the hit is the fatal one, so the ball checks are skipped.
                if (ronda == 2) break;

                // Beaten down, not dead: it sits with its balls takeable; a character takes one.
                Assert.Equal("DesactivateState", EstadoBoss());
                Assert.Equal(0f, Vida.getEnergia());
                Juego.Frames(200);
                // Round 0 takes bolaEnergia1 and round 1 takes bolaEnergia2, so the stolen count
                // must read 1 and then 2. The energy refills to 100 before the patrol resumes.
                GameObject bola = ronda == 0 ? efectos.bolaEnergia1 : efectos.bolaEnergia2;
                Assert.True(bola.GetComponent<SphereCollider>().enabled);
                bola.GetComponent<ControlBolaEnergiaBoss>().quitarBola();
                Assert.Equal(ronda + 1, Vida.getNumeroDeBolasRobadas());
                Hasta(() => EstadoBoss() == "PatrolState", 1000);
                Assert.Equal(100f, Vida.getEnergia());
            }

            // After two stolen balls the third stunned hit leaves the boss dead, and the game
            // moves on to the TravellingBossDead state.
            Assert.Equal("DeadState", EstadoBoss());
            Hasta(() => Juego.Estado() == "TravellingBossDead", 400);
            Assert.True(Vida.estaMuerto());
            SinExcepciones();
        }

        // ---- Traps and world objects ----

        [Fact]
        public void LeverSwitchesTheFireTrapThatBurnsGuardsAndPushesPlayers()
        {
            Nivel1();
            GameObject trampa = Objeto("TrampaFuego");
            ControlTrampaFuego fuego = trampa.GetComponent<ControlTrampaFuego>();
            AccionarPalancaTrampaFuego palanca = Objeto("PalancaTrampaFuego").GetComponent<AccionarPalancaTrampaFuego>();
            Assert.True(fuego.estaFuegoEncendido());

            // The lever turns it off once its animation has run; a guard walks through unharmed.
            palanca.accionarPalanca();
            // Forty frames let the lever's animation finish before the fire's state is read.
            Juego.Frames(40);
            Assert.False(fuego.estaFuegoEncendido());
            GameObject guardia = Objeto("Enemigo1");
            // The guard's transform is set directly onto the trap, with no agent handling. Five
            // frames later he is still patrolling because the fire is off.
            guardia.transform.position = trampa.transform.position;
            Juego.Frames(5);
            Assert.Equal("PatrolState", Estado(guardia));

            // Lit again, it sets the guard burning and pushes a player out for 5 energy.
            palanca.accionarPalanca();
            Juego.Frames(40);
            Assert.True(fuego.estaFuegoEncendido());
            Assert.Equal("BurnState", Estado(guardia));
            // Player 1 stands half a unit along -z from the trap and must be pushed that way. Her
            // Rigidbody becomes non-kinematic with negative z velocity and her agent is off.
            // Within 10 frames she moves more than 0.5 units further.
            Poner(1, trampa.transform.position + Vector3.back * 0.5f);
            Juego.Frames(2);
            Assert.Equal(95f, Energia(1));
            Rigidbody cuerpo = Jugador(1).GetComponent<Rigidbody>();
            Assert.False(cuerpo.isKinematic);
            Assert.True(cuerpo.velocity.z < 0f);
            Assert.False(Jugador(1).GetComponent<NavMeshAgent>().enabled);
            float z = Jugador(1).transform.position.z;
            Juego.Frames(10);
            Assert.True(Jugador(1).transform.position.z < z - 0.5f);
            SinExcepciones();
        }

        [Fact]
        public void SpikesCycleGasDrainsAndTheFenceShocksUntilItsLeverTurnsItOff()
        {
            Nivel1();
            ControlTrampaPuas puas = Objeto("TrampaPuas").GetComponent<ControlTrampaPuas>();
            // While the spikes rise they hurt. Once they stop rising they no longer do.
            Hasta(() => puas.provocaDolor(), 200);
            Assert.True(puas.estanLasPuasSubiendo());
            Hasta(() => !puas.estanLasPuasSubiendo(), 100);
            Assert.False(puas.provocaDolor());

            // The spike lever stops the cycle; it rises no more.
            Objeto("PalancaTrampaPuas").GetComponent<AccionarPalancaTrampaPuas>().accionarPalanca();
            Juego.Frames(40);
            Assert.False(puas.getActivada());
            // This wait is meant to time out: for 300 frames after the lever, the spikes must not
            // rise.
            Hasta(() => puas.estanLasPuasSubiendo(), 300);
            Assert.False(puas.estanLasPuasSubiendo());

            // Spikes rising under a guard throw him (and kill him when he lands).
            Objeto("PalancaTrampaPuas").GetComponent<AccionarPalancaTrampaPuas>().accionarPalanca();
            Juego.Frames(40);
            Assert.True(puas.getActivada());
            GameObject otro = Objeto("Enemigo2");
            // Waits until the next rise is under 0.05 s away, then puts the other guard on the
            // spikes so the rise throws him.
            Hasta(() => puas.tiempoProximoEncendido() < 0.05f, 200);
            otro.transform.position = puas.transform.position;
            Hasta(() => Estado(otro) != "PatrolState", 20);
            Assert.Equal("ImpactPuasState", Estado(otro));

            // A guard standing in the lit gas loses 5 energy each step.
            GameObject guardia = Objeto("Enemigo1");
            guardia.transform.position = Objeto("TrampaGas").transform.position;
            Juego.Frames(5);
            // Five frames in the lit gas leave the guard at 80, which is 20 below full.
            Assert.Equal(80f, Energia(guardia));

            // The fence takes 2 from whoever walks into it, until its lever switches it off.
            Poner(1, Objeto("VallaElectrica").transform.position + Vector3.back * 0.5f);
            Juego.Frames(2);
            Assert.Equal(98f, Energia(1));
            Objeto("PalancaVallaElectrica").GetComponent<AccionarPalanacaVallasElectricas>().accionarPalanca();
            Juego.Frames(40);
            // The lever switches off the fence object itself. Objeto's fallback still finds it
            // while it is inactive.
            Assert.False(Objeto("VallaElectrica").activeSelf);
            SinExcepciones();
        }

        [Fact]
        public void DoorsBridgeAndElevatorFollowTheirLeversAndWhoStandsInThem()
        {
            Nivel1();
            GameObject puerta = Objeto("Puerta");
            Vector3 cerrada = puerta.transform.position;
            Objeto("PalancaPuerta").GetComponent<InteraccionPuerta>().accionarPuerta();
            Juego.Frames(200);
            // The door must come within 0.1 of the LimitePuertaAbierta marker. A second press
            // brings it back within 0.1 of where it started.
            Assert.True(Vector3.Distance(puerta.transform.position, Objeto("LimitePuertaAbierta").transform.position) < 0.1f);
            Objeto("PalancaPuerta").GetComponent<InteraccionPuerta>().accionarPuerta();
            Juego.Frames(200);
            Assert.True(Vector3.Distance(puerta.transform.position, cerrada) < 0.1f);

            // The key door opens from its lock; its orbs turn green.
            InteraccionPuerta2 cerradura = Objeto("Cerradura").GetComponent<InteraccionPuerta2>();
            // The orb's material name shows the lock's state: orbRojo before it opens and orbVerde
            // after.
            Assert.Equal("orbRojo", cerradura.orb.material.name);
            cerradura.accionarPuerta();
            Juego.Frames(5);
            Assert.Equal("orbVerde", cerradura.orb.material.name);

            // The spawn-tower doors open for a character standing in them.
            Poner(1, Objeto("PuertaTorreSpawn").transform.position);
            Juego.Frames(5);
            Assert.True(Objeto("PuertaTorreSpawn").GetComponent<Animation>().IsPlaying("Obrir"));
            Poner(1, Objeto("PuertaTorreSpawn2").transform.position);
            Juego.Frames(100);
            // After 100 frames the left door's local x must reach at least 0.05, which is 0.8
            // minus 0.75.
            Assert.True(Objeto("PuertaIzquierda").transform.localPosition.x >= 0.8f - 0.75f);

            // The bridge slides into place and lets the way through.
            Objeto("PalancaPuente").GetComponent<InteraccionPuente>().accionarPuente();
            Juego.Frames(100);
            Assert.True(Vector3.Distance(Objeto("Puente").transform.position, Objeto("LimitePuente2").transform.position) < 0.1f);
            // With the ProhibidoPasar obstacle switched off, the navmesh lets characters through
            // once the bridge is in place.
            Assert.False(Objeto("ProhibidoPasar").GetComponent<NavMeshObstacle>().enabled);

            // The elevator carries the character standing on it up, and lets her walk there.
            GameObject ascensor = Objeto("Ascensor");
            Poner(1, ascensor.transform.position);
            Juego.Frames(5);
            Objeto("PalancaAscensor").GetComponent<AccionarPalanacaAscensor>().accionarPalanca();
            Juego.Frames(30);
            // Thirty frames after the lever the platform reports subiendo. The wait ends at
            // parado, with the platform at Arriba, the character between 6.2 and 6.4 in height and
            // her agent back on.
            Assert.Equal("subiendo", ascensor.GetComponent<ControlPlataformas>().getAccionActual());
            Hasta(() => ascensor.GetComponent<ControlPlataformas>().getAccionActual() == "parado", 400);
            Assert.Equal(ControlPlataformas.posicionAscensor.Arriba, ascensor.GetComponent<ControlPlataformas>().getUbicacionActual());
            Assert.InRange(Jugador(1).transform.position.y, 6.2f, 6.4f);
            Assert.True(Jugador(1).GetComponent<NavMeshAgent>().enabled);
            SinExcepciones();
        }

        [Fact]
        public void MaceBreaksColumnsCrystalsBurstAndRegrowAndBombsKillGuards()
        {
            Nivel1();
            // A bullet bursts the crystal, which throws back the guard beside it, then regrows.
            ControlCristal cristal = Objeto("Cristal").GetComponent<ControlCristal>();
            GameObject guardia = Objeto("Enemigo1");
            // The guard stands two units along x and one unit below the crystal, inside the radius
            // of 4 it takes when it bursts.
            guardia.transform.position = cristal.transform.position + new Vector3(2f, -1f, 0f);
            UnityEngine.Object.Destroy(Lanzado("Bullet", cristal.transform.position));
            Juego.Frames(2);
            Assert.False(cristal.getEnReposo());
            Assert.Equal(4f, cristal.GetComponent<SphereCollider>().radius);
            Assert.Equal("KnockBackState", Estado(guardia));
            Hasta(() => cristal.getEnReposo(), 600);
            Assert.True(cristal.GetComponent<SphereCollider>().enabled);
            // Regrown, the crystal is at rest with its collider on and the radius back to 0.5.
            Assert.Equal(0.5f, cristal.GetComponent<SphereCollider>().radius);

            // Vykos sets off her carpet bomb beside a guard who stands hypnotised: a bomb falls on
            // him and he dies before the blast itself goes off; the one above her passes through her.
            guardia = Objeto("Enemigo2");
            // Code 1 hypnotises the gunner, so he stands still where the bombs will fall.
            guardia.GetComponent<IA.NPCController>().recibeInteraccion(1);
            Vector3 area = guardia.transform.position + Vector3.back;
            ControlPersonaje vykos = Poner(2, area + Vector3.right).GetComponent<ControlPersonaje>();
            // The bomb area is one unit along -z from the guard. Vykos stands one unit along +x
            // from that area.
            vykos.ponerCarpetBomb(area, Quaternion.identity);
            Juego.Frames(1);
            vykos.detonarCarpetBomb();
            GameObject explosion = Objeto("ExplosionCarpetBomb(Clone)");
            // Picks the bomb whose x and z together lie within 0.1 of Vykos's position, the one
            // that falls on her.
            Transform bomba = explosion.GetComponentsInChildren<Bomb>().Select(b => b.transform).First(b => Mathf.Abs(b.position.x - vykos.transform.position.x) + Mathf.Abs(b.position.z - vykos.transform.position.z) < 0.1f);
            Hasta(() => Estado(guardia) == "DeadState", 250);
            Assert.Equal(0f, Energia(guardia));
            // The explosion's sphere collider is still off when the guard dies, so the death comes
            // from a falling bomb and not the blast.
            Assert.False(explosion.GetComponent<SphereCollider>().enabled);
            Hasta(() => bomba.position.y < 0.5f, 50);
            // That bomb stays visible until it drops below 0.5 and hides its renderer within 10
            // frames of landing.
            Assert.True(bomba.GetComponent<MeshRenderer>().enabled);
            Juego.Frames(10);
            Assert.False(bomba.GetComponent<MeshRenderer>().enabled);

            // In level 2 the boss's mace breaks a column it meets.
            Nivel2();
            ControlColumna columna = Objeto("Columna1").GetComponent<ControlColumna>();
            // A Mazo trigger one unit across, placed one unit above the column, stands for the
            // boss's mace meeting it.
            UnityEngine.Object.Destroy(Lanzado("Mazo", columna.transform.position + Vector3.up, 1f));
            Juego.Frames(1);
            Assert.True(columna.getColumnaDestruida());
            Assert.True(columna.GetComponent<Animation>().IsPlaying("RomperColumna"));
            SinExcepciones();
        }

        // ---- Music and sound ----

        [Fact]
        public void MusicFollowsTheLevelAndStopsWhilePaused()
        {
            Partida.AlMenu();
            // Juego.Musica reports the track and its clip as "track (clip)".
            Assert.Equal("Menu (tablaAudio0_Menu)", Juego.Musica());
            Partida.Pulsar("imgBotonNormalJugar");
            Juego.PulsarBoton("imgBotonNormalLevel1");
            // Waits for both the first travelling state and its music, then up to 3000 frames for
            // play to begin.
            Hasta(() => Juego.Estado() == "PlayStateScene1_5" && Juego.Musica().StartsWith("TravellingLevel1"), 400);
            Assert.Equal("TravellingLevel1 (tablaAudio6_TravellingLevel1)", Juego.Musica());
            Hasta(() => Juego.Estado() == "PlayStateScene1_1", 3000);
            Juego.Frames(2);
            Assert.Equal("Level1 (tablaAudio1_Level1)", Juego.Musica());
            Assert.True(GameObject.Find("GameManager").GetComponent<AudioSource>().loop);

            Juego.Tecla("Escape");
            Assert.Equal("PauseStateScene1", Juego.Estado());
            // While paused the track is still named, but its clip reads as silence.
            Assert.Equal("Level1 (silence)", Juego.Musica());
            Juego.Frames(100);
            Partida.Pulsar("imgButtonContinuar_Pause_NO_Selecc", 100);
            Assert.Equal("PlayStateScene1_1", Juego.Estado());
            Assert.Equal("Level1 (tablaAudio1_Level1)", Juego.Musica());
        }

        [Fact]
        public void EachSituationPlaysItsTrackNoneIsSilentAndSoIsAnyOtherTimeScale()
        {
            // The background music script as the GameManager carries it, on its own so that no
            // state sets the situation meanwhile.
            Juego.Iniciar();
            ControlSonidoBackGround manager = GameObject.Find("GameManager").GetComponent<ControlSonidoBackGround>();
            // The GameManager is switched off so that only the new Musica object's copy of the
            // script drives a source.
            GameObject.Find("GameManager").SetActive(false);
            GameObject go = new GameObject("Musica");
            AudioSource fuente = go.AddComponent<AudioSource>();
            ControlSonidoBackGround musica = go.AddComponent<ControlSonidoBackGround>();
            musica.tablaAudio = manager.tablaAudio;
            // Every situation is tried at time scale 1 and at 0.0001. The source must play only at
            // scale 1, and never for None.
            foreach (float escala in new[] { 1f, 0.0001f })
                foreach (situacionJuego s in Enum.GetValues(typeof(situacionJuego)))
                {
                    Time.timeScale = escala;
                    musica.dondeEstamos = s;
                    Juego.Frames(1);
                    bool suena = s != situacionJuego.None && escala == 1f;
                    Assert.Equal(suena, fuente.isPlaying);
                    // The clip for situation s is tablaAudio[(int)s - 1], so the situation with
                    // value 1 plays index 0.
                    if (suena) Assert.Equal(manager.tablaAudio[(int)s - 1], fuente.clip);
                }
        }

        [Fact]
        public void GunnerAndItsBulletPlayTheirSounds()
        {
            Nivel1();
            GameObject tirador = Objeto("Enemigo2");
            Poner(1, tirador.transform.position + tirador.transform.forward * 6f);
            // The first Bullet(Clone) object marks the shot.
            Hasta(() => Engine.AllObjects().Any(o => o.name == "Bullet(Clone)"), 600);

            // The shot: the gunner's ControlSonido sets its source and plays clip 0; the bullet its first sound.
            AudioSource fuente = tirador.GetComponent<AudioSource>();
            Assert.True(fuente.isPlaying);
            Assert.Equal("tablaAudio0", fuente.clip.name);
            // The gunner's source has a minDistance of 20 and plays tablaAudio0. The bullet plays
            // listaSonidos0 once, not looped.
            Assert.Equal(20f, fuente.minDistance);
            AudioSource bala = Objeto("Bullet(Clone)").GetComponent<AudioSource>();
            Assert.True(bala.isPlaying);
            Assert.Equal("listaSonidos0", bala.clip.name);
            Assert.False(bala.loop);
        }
    }
}
