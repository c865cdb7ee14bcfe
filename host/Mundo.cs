using UnityEngine;
using Assets.Code.Ascensores;
using Assets.Code.Enemigos;
using Assets.Code.Otros;
using Assets.Code.Otros.Trampas;
using Assets.Code.Puentes;
using Assets.Code.Puertas;
using Assets.Code.Puertas2;
using Assets.Code.PuertaTorreSpawn;
using Assets.Code.Sonido;
using Assets.Code.VallasElectrificadas;
using IA = Assets.Code.Enemigos.IA;
using JB = Assets.Code.Boss;
using Assets.Code.Boss.Gadgets;

namespace Host
{
    // The level builders' part for enemies, boss, traps and world objects.
    public static partial class Escenas
    {
        static void Mundo1()
        {
            // A guard with a spear that patrols in front of the spawn, and one with a gun beside it.
            GameObject e1 = Enemigo("Enemigo1", IA.tipoEnemigo.Enemigo1, new Vector3(0f, 0f, 30f),
                new[] { new Vector3(-6f, 0f, 30f), new Vector3(6f, 0f, 30f) });
            Enemigo("Enemigo2", IA.tipoEnemigo.Enemigo2, new Vector3(30f, 0f, 30f),
                new[] { new Vector3(24f, 0f, 30f), new Vector3(36f, 0f, 30f) });
            GameObject spawn = Objeto("SpawnEnemigos", new Vector3(0f, 0f, 40f));
            spawn.transform.forward = Vector3.back;
            spawn.AddComponent<ControlSpawnEnemigos>().tEnemigos = new[] { e1 };

            // East of the start a row of traps with their levers, north-west the gates and the
            // bridge, east the elevator; a crystal beside the guard's beat.
            Trampas(new Vector3(12f, 0f, 10f));
            Puertas(new Vector3(-12f, 0f, 24f));
            Ascensor("Ascensor", new Vector3(30f, 0f, 0f), 6f);
            Cristal("Cristal", new Vector3(-6f, 0f, 20f));

            // Scenery south of the start: a character who walks up to it from the north stands
            // behind it as her camera looks (from the south), and the camera pulls in
            // (Metodos.controlCamaraZoomAutomatico).
            GameObject muro = Objeto("Decorado Muro", new Vector3(-3f, 0f, -6f));
            muro.AddComponent<MeshRenderer>();
            Caja(muro, new Vector3(4f, 3f, 0.4f), false).center = Vector3.up * 1.5f;
        }

        /// <summary>
        /// A fire trap and a gas trap (both lit, driven by their levers), a spike trap on its own
        /// cycle with its lever, and an electric fence with its lever. The characters' part
        /// (Interaccion.cs) leaves the levers to this one.
        /// </summary>
        static void Trampas(Vector3 o)
        {
            TrampaFuego(o, o + new Vector3(-2f, 0f, -4f));
            TrampaGas(o + new Vector3(6f, 0f, 0f), o + new Vector3(4f, 0f, -4f));
            TrampaPuas(o + new Vector3(12f, 0f, 0f), o + new Vector3(10f, 0f, -4f));

            GameObject valla = Objeto("VallaElectrica", o + new Vector3(0f, 0f, 8f));
            valla.AddComponent<Identidad>().id = "VallaElectrica";
            Caja(valla, new Vector3(6f, 2f, 0.4f), true).center = Vector3.up;
            valla.AddComponent<AudioSource>();
            valla.AddComponent<ControlSonido>();
            valla.AddComponent<ControlVallasElectricas>();
            AccionarPalanacaVallasElectricas vallaPalanca = Palanca<AccionarPalanacaVallasElectricas>("PalancaVallaElectrica", o + new Vector3(-4f, 0f, 6f), out Transform vallaPalancaPuesto);
            vallaPalanca.vallaElectrica = new[] { valla };
            vallaPalanca.posicionAccionPalanca = vallaPalancaPuesto;
        }

        /// <summary>A lit fire trap at o, driven by its lever at palanca.</summary>
        static GameObject TrampaFuego(Vector3 o, Vector3 palanca)
        {
            GameObject fuego = Trampa("TrampaFuego", o);
            fuego.AddComponent<ControlTrampaFuego>();
            AccionarPalancaTrampaFuego fuegoPalanca = Palanca<AccionarPalancaTrampaFuego>("PalancaTrampaFuego", palanca, out Transform fuegoPalancaPuesto);
            fuegoPalanca.conjutoTrampaFuego = new[] { fuego };
            fuegoPalanca.posicionAccionPalanca = fuegoPalancaPuesto;
            return fuego;
        }

        /// <summary>A lit gas trap at o, driven by its lever at palanca.</summary>
        static GameObject TrampaGas(Vector3 o, Vector3 palanca)
        {
            GameObject gas = Trampa("TrampaGas", o);
            gas.AddComponent<ControlTrampaGas>();
            AccionarPalancaTrampaGas gasPalanca = Palanca<AccionarPalancaTrampaGas>("PalancaTrampaGas", palanca, out Transform gasPalancaPuesto);
            gasPalanca.conjutoTrampaGas = new[] { gas };
            gasPalanca.posicionAccionPalanca = gasPalancaPuesto;
            return gas;
        }

        /// <summary>A spike trap at o on its own cycle, with its lever at palanca.</summary>
        static GameObject TrampaPuas(Vector3 o, Vector3 palanca)
        {
            GameObject puas = Trampa("TrampaPuas", o);
            puas.GetComponent<Animation>()["PuasArriba"].length = 0.5f;
            puas.GetComponent<Animation>()["PuasAbajo"].length = 1.11f;
            puas.AddComponent<ControlTrampaPuas>().tiempoEnReposo = 2f;
            AccionarPalancaTrampaPuas puasPalanca = Palanca<AccionarPalancaTrampaPuas>("PalancaTrampaPuas", palanca, out Transform puasPalancaPuesto);
            puasPalanca.trampaPuas = puas;
            puasPalanca.posicionAccionPalanca = puasPalancaPuesto;
            return puas;
        }

        /// <summary>A trap on the Trampa layer: a trigger box, its flames or spikes and its sound.</summary>
        static GameObject Trampa(string id, Vector3 posicion)
        {
            GameObject t = Objeto(id, posicion);
            t.layer = LayerMask.NameToLayer("Trampa");
            t.AddComponent<Identidad>().id = id;
            Caja(t, new Vector3(2f, 2f, 2f), true).center = Vector3.up;
            t.AddComponent<Animation>();
            t.AddComponent<AudioSource>();
            t.AddComponent<ControlSonido>();
            for (int i = 0; i < 2; i++) Objeto("Unidad" + i, posicion + new Vector3(i - 0.5f, 0f, 0f), t.transform).AddComponent<ParticleSystem>();
            return t;
        }

        /// <summary>
        /// A lever the characters click (its Identidad), with its animation, its sound and the
        /// point they stand on to pull it.
        /// </summary>
        static T Palanca<T>(string id, Vector3 posicion, out Transform puesto) where T : Component
        {
            GameObject p = Objeto(id, posicion);
            p.AddComponent<Identidad>().id = id;
            Caja(p, new Vector3(0.6f, 1.4f, 0.6f), false).center = Vector3.up * 0.7f;
            p.AddComponent<Animation>();
            p.AddComponent<AudioSource>();
            p.AddComponent<ControlSonido>();
            puesto = Objeto("PosicionAccion", posicion + new Vector3(0f, 0f, -1f), p.transform).transform;
            return p.AddComponent<T>();
        }

        /// <summary>
        /// The gates: a sliding door on its lever (ControlPuerta), a key door with its two orbs
        /// (ControlPuerta2), and the spawn-tower doors that open for whoever stands in them.
        /// </summary>
        static void Puertas(Vector3 o)
        {
            GameObject puerta = Objeto("Puerta", o);
            puerta.AddComponent<MeshRenderer>();
            Caja(puerta, new Vector3(3f, 3f, 0.3f), false).center = Vector3.up * 1.5f;
            ControlPuerta cp = puerta.AddComponent<ControlPuerta>();
            // It opens sliding backward 3 units (the script's "cerrada" end), and closes back.
            cp.limitePosicionCerrada = Objeto("LimitePuertaAbierta", o + new Vector3(0f, 0f, -3f)).transform;
            cp.limitePosicionAbierta = Objeto("LimitePuertaCerrada", o).transform;
            InteraccionPuerta puertaPalanca = Palanca<InteraccionPuerta>("PalancaPuerta", o + new Vector3(3f, 0f, -2f), out Transform puertaPalancaPuesto);
            puertaPalanca.puerta = puerta;
            puertaPalanca.posicionAccionPalanca = puertaPalancaPuesto;

            PuertaLlave(o + new Vector3(-8f, 0f, 0f));

            GameObject torre = Objeto("PuertaTorreSpawn", o + new Vector3(-16f, 0f, 0f));
            torre.AddComponent<Animation>();
            Caja(torre, new Vector3(3f, 3f, 3f), true).center = Vector3.up * 1.5f;
            torre.AddComponent<ControlPuertaTorreSpawn>();

            GameObject torre2 = Objeto("PuertaTorreSpawn2", o + new Vector3(-24f, 0f, 0f));
            torre2.AddComponent<Animation>();
            Caja(torre2, new Vector3(3f, 3f, 3f), true).center = Vector3.up * 1.5f;
            ControlPuertaTorreSpawn2 c2 = torre2.AddComponent<ControlPuertaTorreSpawn2>();
            c2.puertaIzquierda = Objeto("PuertaIzquierda", torre2.transform.position + new Vector3(-0.75f, 0f, 0f), torre2.transform);
            c2.puertaDerecha = Objeto("PuertaDerecha", torre2.transform.position + new Vector3(0.75f, 0f, 0f), torre2.transform);

            GameObject puente = Objeto("Puente", o + new Vector3(0f, 0f, 8f));
            puente.AddComponent<MeshRenderer>();
            Caja(puente, new Vector3(3f, 0.3f, 6f), false);
            ControlPuente pt = puente.AddComponent<ControlPuente>();
            pt.limitePosicion1 = Objeto("LimitePuente1", puente.transform.position).transform;
            pt.limitePosicion2 = Objeto("LimitePuente2", puente.transform.position + new Vector3(0f, 0f, -6f)).transform;
            pt.prohibidoPasar = Objeto("ProhibidoPasar", puente.transform.position + new Vector3(0f, 0f, -6f)).AddComponent<NavMeshObstacle>();
            InteraccionPuente puentePalanca = Palanca<InteraccionPuente>("PalancaPuente", o + new Vector3(3f, 0f, 6f), out Transform puentePalancaPuesto);
            puentePalanca.puente = puente;
            puentePalanca.posicionAccionPalanca = puentePalancaPuesto;
        }

        /// <summary>A key door at o with its two orbs, and its lock (the point the key is put at) ahead and to the east.</summary>
        static GameObject PuertaLlave(Vector3 o)
        {
            GameObject puerta2 = Objeto("Puerta2", o);
            puerta2.AddComponent<Animation>();
            Caja(puerta2, new Vector3(3f, 3f, 3f), true).center = Vector3.up * 1.5f;
            puerta2.AddComponent<AudioSource>();
            puerta2.AddComponent<ControlSonido>();
            puerta2.AddComponent<ControlPuerta2>();
            InteraccionPuerta2 cerradura = Palanca<InteraccionPuerta2>("Cerradura", o + new Vector3(3f, 0f, -2f), out Transform llave);
            cerradura.puerta = puerta2;
            cerradura.posicionPonerLlave = llave;
            cerradura.necesitaLlave = true;
            cerradura.orb = Objeto("Orb", o + new Vector3(2f, 2.5f, 0f), puerta2.transform).AddComponent<MeshRenderer>();
            cerradura.orb1 = Objeto("Orb1", o + new Vector3(-2f, 2.5f, 0f), puerta2.transform).AddComponent<MeshRenderer>();
            return cerradura.gameObject;
        }

        /// <summary>An elevator: a platform that carries whoever stands on it between two heights, with its lever.</summary>
        static GameObject Ascensor(string nombre, Vector3 o, float altura)
        {
            GameObject a = Objeto(nombre, o);
            // Its trigger stays out of the mouse's way: clicks go to its lever and the ground.
            a.layer = LayerMask.NameToLayer("Ignore Raycast");
            Caja(a, new Vector3(3f, 1f, 3f), true).center = Vector3.up * 0.5f;
            a.AddComponent<AudioSource>();
            a.AddComponent<ControlSonido>();
            ControlPlataformas c = a.AddComponent<ControlPlataformas>();
            c.posicionInicial = ControlPlataformas.posicionAscensor.Abajo;
            c.plataforma = a.transform;
            c.posicion1 = Objeto("PosicionAbajo", o).transform;
            c.posicion2 = Objeto("PosicionArriba", o + Vector3.up * altura).transform;
            c.limitePlataforma = Objeto("LimitePlataforma", o);
            c.limitePlataforma.AddComponent<NavMeshObstacle>();
            c.tVarandillasInferiores = new[] { Objeto("Varandilla", o + new Vector3(0f, 0f, -1.5f)) };
            c.tVarandillasInferiores[0].AddComponent<NavMeshObstacle>();
            // Its lever rides on it, so whoever pulls it rides too.
            AccionarPalanacaAscensor ascensorPalanca = Palanca<AccionarPalanacaAscensor>("PalancaAscensor", o + new Vector3(1f, 0f, 0.5f), out Transform ascensorPalancaPuesto);
            ascensorPalanca.transform.parent = a.transform;
            ascensorPalanca.plataforma = a;
            ascensorPalanca.posicionAccionPalanca = ascensorPalancaPuesto;
            return a;
        }

        /// <summary>A crystal: hit by a missile, the mace or a bullet it bursts and throws back whoever stands by it.</summary>
        static GameObject Cristal(string nombre, Vector3 posicion)
        {
            GameObject c = Objeto(nombre, posicion + Vector3.up);
            c.AddComponent<Identidad>().id = "Cristal";
            SphereCollider s = c.AddComponent<SphereCollider>();
            s.isTrigger = true;
            c.AddComponent<Animation>();
            c.AddComponent<AudioSource>();
            c.AddComponent<ControlSonido>();
            c.AddComponent<ControlCristal>().tiempoRegeneracion = 5f;
            return c;
        }

        static void Mundo2()
        {
            GameObject boss = GameObject.FindGameObjectWithTag("Boss");
            if (boss == null) return;
            Artilugios(boss);
            // Crystals that stun the boss when they burst beside its beat, and columns its mace breaks.
            Vector3 o = boss.transform.position;
            Cristal("CristalBoss1", o + new Vector3(-3f, 0f, -3f));
            Cristal("CristalBoss2", o + new Vector3(3f, 0f, -3f));
            Columna("Columna1", o + new Vector3(-10f, 0f, 5f), tipoColumna.Media);
            Columna("Columna2", o + new Vector3(10f, 0f, 5f), tipoColumna.Top);

            // Raised ground beside its beat, too high for it to climb: a player who jumps up there
            // stands above the boss, which may then strike with its fourth attack (ChaseState).
            BoxCollider alto = Suelo("SueloElevado", o + new Vector3(-9f, 1.5f, -6f), 4f).GetComponent<BoxCollider>();
            alto.size = new Vector3(4f, 1.5f, 4f);
            alto.center = new Vector3(0f, -0.75f, 0f);
        }

        /// <summary>
        /// What the boss the level flow builds (Niveles.cs: Boss tag, NPCController, StateEnemy,
        /// sound) needs to fight: its eyes and mace points, the flamethrower, the mace, the
        /// knock-back blast, the missile detection field, the two energy balls, the gas areas and
        /// the foot smoke (Boss EfectosEnemy), its clips and its patrol.
        /// </summary>
        static void Artilugios(GameObject boss)
        {
            Vector3 o = boss.transform.position;
            boss.transform.forward = Vector3.back;
            Con<Identidad>(boss).id = "Boss";
            Animation an = Con<Animation>(boss);
            an["Intro"].length = 3f;
            an["AtaqueFuego"].length = 2f;
            an["AtaqueVertical"].length = 2f;
            an["AtaqueHorizontalBajo"].length = 1.5f;
            an["AtaqueHorizontalMedio"].length = 1.5f;
            an["Proteccion"].length = 1.5f;
            Con<NavMeshAgent>(boss).speed = 3f;
            Con<JB.AnimationEnemigosController>(boss);
            JB.EfectosEnemy ef = Con<JB.EfectosEnemy>(boss);

            JB.IA.NPCController npc = boss.GetComponent<JB.IA.NPCController>();
            npc.anguloVision = 120;
            npc.distanciaVision = 20;
            npc.speedPatrol = 3f;
            npc.tipPatrulla = JB.IA.TipoPatrulla.PredeterminadaInverso;
            npc.pointListPatrol = new[] { Objeto("PuntoPatrullaBoss1", o + new Vector3(-4f, 0f, 0f)), Objeto("PuntoPatrullaBoss2", o + new Vector3(4f, 0f, 0f)) };
            npc.timeWaitPointPatrol = new[] { 2f, 2f };
            npc.origenVisor = Objeto("OrigenVisor", o + new Vector3(0f, 3.5f, -1.2f), boss.transform);
            npc.origenGolpeMazoVertical = Objeto("OrigenGolpeMazo", o + new Vector3(0f, 1f, -3f), boss.transform);

            // The flame reaches 10 units ahead: its capsule lies along the boss's forward.
            GameObject llamas = Objeto("LanzaLlamas", o + new Vector3(0f, 1.5f, -5f), boss.transform);
            llamas.transform.up = Vector3.back;
            CapsuleCollider cl = llamas.AddComponent<CapsuleCollider>();
            cl.isTrigger = true;
            cl.radius = 1.5f;
            cl.height = 10f;
            cl.enabled = false;
            Objeto("Llamas", llamas.transform.position, llamas.transform).AddComponent<ParticleSystem>();
            // The flame's aim starts inside its own capsule, as a ray does not hit what it starts in.
            llamas.AddComponent<ControlLanzaLlamas>().origenLanzallamas = Objeto("OrigenLanzaLlamas", o + new Vector3(0f, 1.5f, -1.5f), llamas.transform).transform;
            ef.efectoLanzaLlamas = llamas;

            // The mace sweeps from 1.5 to 5.5 units ahead.
            GameObject mazo = Objeto("Mazo", o + new Vector3(0f, 1f, -3.5f), boss.transform);
            mazo.AddComponent<Identidad>().id = "Mazo";
            CapsuleCollider cm = mazo.AddComponent<CapsuleCollider>();
            cm.isTrigger = true;
            cm.radius = 2f;
            cm.height = 4f;
            cm.enabled = false;
            mazo.AddComponent<ControlMazo>().posicionBoss = boss.transform;
            ef.controlDelMazo = mazo;

            GameObject golpe = Engine.NewPrefab("KnockBackBoss");
            golpe.AddComponent<SphereCollider>().isTrigger = true;
            golpe.GetComponent<SphereCollider>().radius = 3f;
            golpe.AddComponent<ParticleSystem>();
            golpe.AddComponent<KnockBackBoss>();
            golpe.AddComponent<ControlKnockBackBoss>();
            ef.efectoknockBackBoss = golpe;

            ef.limitadorNavegacion = Objeto("LimitadorNavegacion", o, boss.transform);
            NavMeshObstacle limite = ef.limitadorNavegacion.AddComponent<NavMeshObstacle>();
            limite.enabled = false;

            GameObject campo = Objeto("CampoDeteccionAtaques", o + Vector3.up * 2f, boss.transform);
            // Out of the mouse's way, so aims at the crystals and the boss inside it go through.
            campo.layer = LayerMask.NameToLayer("Ignore Raycast");
            campo.AddComponent<Identidad>().id = "AreaDeteccionBoss";
            SphereCollider sc = campo.AddComponent<SphereCollider>();
            sc.isTrigger = true;
            sc.radius = 6f;
            campo.AddComponent<ControlDeteccionAtaques>();
            ef.campoDeteccionAtaques = campo;

            ef.bolaEnergia1 = Bola("BolaEnergia1", boss, o + new Vector3(-1f, 2f, 1f));
            ef.bolaEnergia2 = Bola("BolaEnergia2", boss, o + new Vector3(1f, 2f, 1f));
            ef.areaGas1 = AreaGas(ef.areaGas1, "AreaGas1", boss, o, 4f);
            ef.areaGas2 = AreaGas(ef.areaGas2, "AreaGas2", boss, o, 8f);
            ef.efectHumoCentral = Objeto("HumoCentral", o, boss.transform);
            ef.efectHumoPieIzquierdo = Objeto("HumoPieIzquierdo", o + Vector3.left, boss.transform);
            ef.efectHumoPieDerecho = Objeto("HumoPieDerecho", o + Vector3.right, boss.transform);
            foreach (GameObject h in new[] { ef.efectHumoCentral, ef.efectHumoPieIzquierdo, ef.efectHumoPieDerecho }) h.AddComponent<ParticleSystem>();
            Placeholders.Fill(golpe);
        }

        /// <summary>An energy ball on the boss's back, takeable (its trigger on) while the boss sits beaten.</summary>
        static GameObject Bola(string nombre, GameObject boss, Vector3 posicion)
        {
            GameObject b = Objeto(nombre, posicion, boss.transform);
            b.AddComponent<Identidad>().id = "BolaEnergiaBoss";
            SphereCollider s = b.AddComponent<SphereCollider>();
            s.isTrigger = true;
            s.enabled = false;
            ControlBolaEnergiaBoss c = b.AddComponent<ControlBolaEnergiaBoss>();
            c.meshBall = Objeto("Mesh", posicion, b.transform);
            c.meshBall.AddComponent<SkinnedMeshRenderer>();
            c.posicionInteraccion = Objeto("PosicionInteraccion", posicion + new Vector3(0f, -2f, 2f), b.transform).transform;
            c.boss = boss;
            return b;
        }

        /// <summary>A gas area round the boss that drains the players standing in it.</summary>
        static GameObject AreaGas(GameObject g, string nombre, GameObject boss, Vector3 centro, float lado)
        {
            if (g == null)
            {
                g = Objeto(nombre, centro, boss.transform);
                Objeto("Gas", centro, g.transform).AddComponent<ParticleSystem>();
            }
            g.transform.localScale = new Vector3(lado, 2f, lado);
            Con<MeshCollider>(g).isTrigger = true;
            Con<ControlGas>(g);
            return g;
        }

        /// <summary>A column the boss's mace breaks.</summary>
        static GameObject Columna(string nombre, Vector3 posicion, tipoColumna tipo)
        {
            GameObject c = Objeto(nombre, posicion);
            CapsuleCollider cc = c.AddComponent<CapsuleCollider>();
            cc.center = Vector3.up;
            cc.height = 4f;
            c.AddComponent<Animation>();
            c.AddComponent<AudioSource>();
            c.AddComponent<ControlSonido>();
            c.AddComponent<ControlColumna>().tipo = tipo;
            return c;
        }

        /// <summary>The tutorial's guards, traps, key door, elevator and crystal, beside the arrows of their lessons (Tutorial.cs).</summary>
        static void MundoTutorial() { Lecciones(true); }

        /// <summary>
        /// An enemy as the level's prefabs are: tagged Enemy, its first child the point its shots
        /// leave from, the effect children its states look up by Identidad, and its patrol points.
        /// </summary>
        static GameObject Enemigo(string nombre, IA.tipoEnemigo tipo, Vector3 posicion, Vector3[] puntos)
        {
            GameObject e = Objeto(nombre, posicion);
            e.tag = "Enemy";
            e.transform.forward = Vector3.back;
            GameObject origen = Objeto("OrigenDisparo", posicion + new Vector3(0f, 1.2f, 0.5f), e.transform);
            foreach (string id in new[] { "EfectoBurn", "EfectoLove", "EfectoFinalKnockBack", "EfectoEstelaKnockBack" })
            {
                GameObject ef = Objeto(id, posicion + Vector3.up, e.transform);
                ef.AddComponent<Identidad>().id = id;
                ef.AddComponent<ParticleSystem>();
            }
            GameObject signo = Objeto("SignoExclamacion", posicion + Vector3.up * 2.5f, e.transform);
            signo.SetActive(false);

            e.AddComponent<Identidad>().id = "Enemigo";
            BoxCollider caja = Caja(e, new Vector3(0.8f, 2f, 0.8f), false);
            caja.center = new Vector3(0f, 1f, 0f);
            e.AddComponent<Rigidbody>().isKinematic = true;
            e.AddComponent<NavMeshAgent>().speed = 2f;
            Animation an = e.AddComponent<Animation>();
            // Clip lengths as the models' clips: the states act at fractions of them.
            an["Attack"].length = 1.2f;
            an["Shoot"].length = 1.2f;
            an["Die"].length = 2f;
            e.AddComponent<AudioSource>();
            e.AddComponent<ControlSonido>();
            e.AddComponent<StateEnemy>().tiempoRespawn = 5;
            e.AddComponent<AnimationEnemigosController>();
            EfectosEnemy ef2 = e.AddComponent<EfectosEnemy>();
            ef2.tipoItemRegalo = tipoItem.Bottle;
            ef2.itemRegalo = PrefabRecogible("ItemBottle", null);
            ef2.efectoSignoExclamacion = signo;
            ef2.espirituEnemigo = Espiritu();

            IA.NPCController npc = e.AddComponent<IA.NPCController>();
            npc.TipoEnem = tipo;
            npc.speedPatrol = 2f;
            npc.anguloVision = 90;
            npc.distanciaVision = 10;
            npc.tipPatrulla = IA.TipoPatrulla.PredeterminadaInverso;
            GameObject ruta = Objeto("Ruta" + nombre, posicion);
            npc.pointListPatrol = new GameObject[puntos.Length];
            npc.timeWaitPointPatrol = new float[puntos.Length];
            for (int i = 0; i < puntos.Length; i++)
            {
                npc.pointListPatrol[i] = Objeto("Punto" + i, puntos[i], ruta.transform);
                npc.timeWaitPointPatrol[i] = 1f;
            }
            npc.pointListEscape = new[] { Objeto("Escape", posicion + new Vector3(0f, 0f, 12f), ruta.transform).transform };
            npc.pointListLost = new[] { Objeto("Perdido", posicion + new Vector3(0f, 0f, 6f), ruta.transform).transform };
            npc.origenShooter = origen;
            npc.tipoBullet = 1;
            npc.Bullet = Bala();
            return e;
        }

        /// <summary>Puts a prefab's part under it (a prefab's parts stay out of the scene too).</summary>
        static GameObject Hijo(GameObject parte, GameObject padre)
        {
            parte.transform.parent = padre.transform;
            parte.transform.localPosition = Vector3.zero;
            return parte;
        }

        /// <summary>The spirit a dead enemy releases; it rises and leaves a puff with its sound.</summary>
        static GameObject Espiritu()
        {
            GameObject p = Engine.NewPrefab("EspirituEnemigo");
            p.AddComponent<MeshRenderer>();
            ControlEspirituEnemigo c = p.AddComponent<ControlEspirituEnemigo>();
            c.efectPuffFinal = Engine.NewPrefab("PuffFinal");
            c.efectPuffFinal.AddComponent<AudioSource>();
            c.efectPuffFinal.AddComponent<ControlSonido>();
            Placeholders.Fill(p);
            Placeholders.Fill(c.efectPuffFinal);
            return p;
        }

        /// <summary>The ranged enemy's shot: a bullet with its trail and sound.</summary>
        static GameObject Bala()
        {
            GameObject p = Engine.NewPrefab("Bullet");
            p.AddComponent<Identidad>().id = "Bullet";
            Caja(p, new Vector3(0.2f, 0.2f, 0.2f), true);
            p.AddComponent<MeshRenderer>();
            p.AddComponent<AudioSource>();
            p.AddComponent<Assets.Code.Audio.AudioControllerBullet>();
            Hijo(Engine.NewPrefab("Estela"), p).AddComponent<ParticleSystem>();
            p.AddComponent<Bullet>();
            Placeholders.Fill(p);
            return p;
        }
    }
}
