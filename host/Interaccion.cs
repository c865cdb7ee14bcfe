using UnityEngine;
using Assets.Code.Audio;
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Mouse;
using Assets.Code.Otros;
using Assets.Code.Otros.ControlHolograma;
using Assets.Code.Otros.Torreta;
using Assets.Code.Sonido;
using Assets.Code.Tirolinas;
using ItemJuego = Assets.Code.Otros.Item;

namespace Host
{
    // The level builders' part for what the characters act on, and the parts and prefabs the
    // characters, the mouse and the items use (their inspector values).
    public static partial class Escenas
    {
        /// <summary>
        /// Level 1 (the players start at x 0..4, z 0; the guards patrol at z 30; the levers, doors,
        /// traps and elevator are the world's part, Mundo.cs, further east and north), all in the
        /// view from the start: the items, the chest and the barrel ahead, the zipline to the
        /// north-east, running east between the traps and the fence.
        /// </summary>
        static void Interaccion1()
        {
            // Sasha's to the north-west, Vykos's behind them, G4R's to the north-east.
            PrefabRecogible("ItemBottle", new Vector3(0.5f, 0f, 4f));
            PrefabRecogible("Queso", new Vector3(-1f, 0f, 4f));
            PrefabRecogible("ItemBombGas", new Vector3(-2.5f, 0f, 4f));
            // Gun2's ammunition, for a loadout with the gun (the host's `slots` command).
            PrefabRecogible("ItemMunition2", new Vector3(-4f, 0f, 4f));
            PrefabRecogible("ItemKeyCard", new Vector3(-1f, 0f, 8f));
            PrefabRecogible("ItemCarpetBomb", new Vector3(-2.5f, 0f, 8f));
            PrefabRecogible("ItemTorreta", new Vector3(6f, 0f, 4f));
            PrefabRecogible("ItemMunition1", new Vector3(7.5f, 0f, 4f));
            PrefabPiedra(new Vector3(7f, 0f, 12f));

            // The chest gives Sasha's cheese and gas bomb and a bottle, in front of it.
            Cofre(new Vector3(3f, 0f, 12f), tipoItem.Cheese, tipoItem.BombGas, tipoItem.Bottle);
            Barril(new Vector3(-1f, 0f, 13f));

            // The zipline: the carrier hangs at its upper end and slides down to the lower one, where
            // the rider (hung 1.8 below it) touches the ground.
            GameObject tirolina = Objeto("Tirolina", new Vector3(8f, 2.8f, 14f));
            tirolina.AddComponent<Identidad>().id = "Tirolina";
            Caja(tirolina, new Vector3(1f, 1f, 1f), false);
            tirolina.AddComponent<AudioSource>();
            tirolina.AddComponent<ControlSonido>();
            ControlTirolina ct = tirolina.AddComponent<ControlTirolina>();
            ct.posicionSubirEnTirolina = Objeto("SubirTirolina", new Vector3(8f, 0f, 12.5f)).transform;
            ct.posicion1 = Objeto("TirolinaInicio", new Vector3(8f, 2.8f, 14f)).transform;
            ct.posicion2 = Objeto("TirolinaFinal", new Vector3(22f, 1.8f, 14f)).transform;
        }

        /// <summary>A chest: opened from the point in front of it (south), it drops its gifts further south.</summary>
        static GameObject Cofre(Vector3 o, params tipoItem[] regalos)
        {
            GameObject cofre = Objeto("Cofre", o);
            cofre.AddComponent<Identidad>().id = "Cofre";
            Caja(cofre, new Vector3(1.2f, 1f, 0.8f), false).center = new Vector3(0f, 0.5f, 0f);
            cofre.AddComponent<Animation>();
            cofre.AddComponent<AudioSource>();
            cofre.AddComponent<ControlSonido>();
            ControlCofre cc = cofre.AddComponent<ControlCofre>();
            cc.puntoApertura = Objeto("PuntoApertura", o + new Vector3(0f, 0f, -1.5f), cofre.transform).transform;
            cc.posicionEfectAbrirCofre = Objeto("EfectoApertura", o + Vector3.up, cofre.transform);
            cc.tRegalos = regalos;
            cc.tPosiciones = new Transform[regalos.Length];
            for (int i = 0; i < regalos.Length; i++) cc.tPosiciones[i] = Objeto("Regalo" + i, o + new Vector3(-1.5f + 1.5f * i, 0f, -3.5f), cofre.transform).transform;
            cc.itemBombaGas = PrefabRecogible("ItemBombGas", null);
            cc.itemQueso = PrefabRecogible("Queso", null);
            cc.itemBottle = PrefabRecogible("ItemBottle", null);
            cc.itemMunition1 = PrefabRecogible("ItemMunition1", null);
            cc.itemMunition2 = PrefabRecogible("ItemMunition2", null);
            cc.itemDisfraz = PrefabRecogible("ItemDisfraz", null);
            cc.itemCarpetBomb = PrefabRecogible("ItemCarpetBomb", null);
            cc.itemKey = PrefabRecogible("ItemKeyCard", null);
            cc.itemCepo = PrefabRecogible("TrampaRatones", null);
            cc.itemTorreta = PrefabRecogible("ItemTorreta", null);
            return cofre;
        }

        /// <summary>The barrel one character hides in, entered from its south side.</summary>
        static GameObject Barril(Vector3 o)
        {
            GameObject barril = Objeto("Barril", o);
            barril.AddComponent<Identidad>().id = "Escondite";
            Caja(barril, new Vector3(1f, 1.4f, 1f), false).center = new Vector3(0f, 0.7f, 0f);
            barril.AddComponent<Animation>();
            ControlEscondite esc = barril.AddComponent<ControlEscondite>();
            esc.maxPersonajesPermitidos = 1;
            esc.posicionEntradaBarril = Objeto("EntradaBarril", o + new Vector3(0f, 0f, -1.5f), barril.transform).transform;
            return barril;
        }

        // Level 2's energy balls are the boss's (Mundo.cs).
        static void Interaccion2() {  }

        /// <summary>The tutorial's barrels, chests and rock, beside the arrows of their lessons (Tutorial.cs).</summary>
        static void InteraccionTutorial() { Lecciones(false); }

        static int CapaMascara(string nombre) { return 1 << LayerMask.NameToLayer(nombre); }

        /// <summary>
        /// An item the characters pick up by its Identidad: placed in the level at posicion, or a
        /// prefab (posicion null) for the chest and the abilities to instantiate.
        /// </summary>
        static GameObject PrefabRecogible(string id, Vector3? posicion)
        {
            GameObject p = posicion.HasValue ? Objeto(id, posicion.Value) : Engine.NewPrefab(id);
            p.AddComponent<Identidad>().id = id;
            Caja(p, new Vector3(0.8f, 0.8f, 0.8f), true).center = new Vector3(0f, 0.4f, 0f);
            p.AddComponent<MeshRenderer>();
            p.AddComponent<Animation>();
            p.AddComponent<ItemJuego>().efectPickUp = PrefabEfecto("EfectoPickUp", true);
            if (!posicion.HasValue) Placeholders.Fill(p);
            return p;
        }

        /// <summary>A rock G4R lifts and throws (Rock, EstadoPiedra, thrown by controlObjetoLanzado).</summary>
        static GameObject PrefabPiedra(Vector3 posicion)
        {
            GameObject p = Objeto("Piedra", posicion);
            p.AddComponent<Identidad>().id = "Rock";
            // A trigger: thrown, it strikes the enemies it passes through (NPCController).
            Caja(p, new Vector3(1f, 1f, 1f), true).center = new Vector3(0f, 0.5f, 0f);
            p.AddComponent<MeshRenderer>();
            p.AddComponent<AudioSource>();
            p.AddComponent<ControlSonido>();
            p.AddComponent<NavMeshObstacle>();
            p.AddComponent<EstadoPiedra>().idPiedra = 1;
            p.AddComponent<ItemJuego>();
            p.AddComponent<controlObjetoLanzado>();
            return p;
        }

        /// <summary>A blank effect prefab (particles), with its sound when the scripts play one on it.</summary>
        static GameObject PrefabEfecto(string nombre, bool sonido)
        {
            GameObject p = Placeholders.Prefab(nombre);
            if (sonido)
            {
                p.AddComponent<AudioSource>();
                p.AddComponent<ControlSonido>();
            }
            Placeholders.Fill(p);
            return p;
        }

        /// <summary>A part of a prefab, kept out of the scene with it.</summary>
        static GameObject PiezaDe(GameObject padre, string nombre, Vector3 local)
        {
            GameObject p = Engine.NewPrefab(nombre);
            p.transform.parent = padre.transform;
            p.transform.localPosition = local;
            return p;
        }

        /// <summary>A trajectory marker: its mesh takes the arc's colours.</summary>
        static GameObject PrefabVisor(string nombre)
        {
            GameObject p = Placeholders.Prefab(nombre);
            p.AddComponent<MeshRenderer>();
            return p;
        }

        /// <summary>The landing target of an arc: it plays its "Play" clip.</summary>
        static GameObject PrefabDiana(string nombre)
        {
            GameObject p = Placeholders.Prefab(nombre);
            p.AddComponent<Animation>();
            return p;
        }

        /// <summary>A shot: Bullet with its trigger, mesh, trail particles and sound; the missile as the scripts read it.</summary>
        static GameObject PrefabProyectil(string nombre, string id, int tipo)
        {
            GameObject p = Engine.NewPrefab(nombre);
            p.layer = LayerMask.NameToLayer("Ignore Raycast");
            p.AddComponent<Identidad>().id = id;
            if (tipo == 6)
            {
                CapsuleCollider c = p.AddComponent<CapsuleCollider>();
                c.radius = 0.2f;
                c.height = 0.6f;
                c.isTrigger = true;
            }
            else
            {
                SphereCollider s = p.AddComponent<SphereCollider>();
                s.radius = 0.2f;
                s.isTrigger = true;
            }
            p.AddComponent<MeshRenderer>();
            p.AddComponent<AudioSource>();
            p.AddComponent<ControlSonido>();
            p.AddComponent<AudioControllerBullet>();
            PiezaDe(p, "Estela", Vector3.zero).AddComponent<ParticleSystem>();
            p.AddComponent<Bullet>().tipoBullet = tipo;
            Placeholders.Fill(p);
            return p;
        }

        /// <summary>
        /// A falling bomb of the carpet bomb's blast (Bomb): its trigger, mesh, and the trail and
        /// burst particles it finds by id; out of the mouse's way.
        /// </summary>
        static GameObject PrefabBomba(GameObject explosion, Vector3 local)
        {
            GameObject b = PiezaDe(explosion, "Bomb", local);
            b.layer = LayerMask.NameToLayer("Ignore Raycast");
            b.AddComponent<Identidad>().id = "Bomb1";
            Caja(b, new Vector3(0.3f, 0.3f, 0.3f), true);
            b.AddComponent<MeshRenderer>();
            foreach (string id in new[] { "estelaBomba", "explosionBomba" })
            {
                GameObject e = PiezaDe(b, id, Vector3.zero);
                e.AddComponent<Identidad>().id = id;
                e.AddComponent<ParticleSystem>();
            }
            b.AddComponent<Bomb>();
            return b;
        }

        /// <summary>
        /// G4R's flying head: ControlEstadoHead and its effect children, thrown back by
        /// controlObjetoLanzado, the hologram it projects and the turret it drops.
        /// </summary>
        static GameObject PrefabCabeza()
        {
            GameObject h = Engine.NewPrefab("CabezaG4R");
            h.layer = LayerMask.NameToLayer("CabezaG4R");
            h.AddComponent<Identidad>().id = "Player3Head";
            Caja(h, new Vector3(0.6f, 0.6f, 0.6f), false);
            h.AddComponent<MeshRenderer>();
            // Light and damped, as the flight code's small forces need: it rises near the height it
            // is sent to, flies to the clicked point and settles there.
            Rigidbody cuerpo = h.AddComponent<Rigidbody>();
            cuerpo.mass = 0.1f;
            cuerpo.drag = 5f;
            h.AddComponent<AudioSource>();
            h.AddComponent<ControlSonido>();
            foreach (string id in new[] { "EfectoHolograma", "EfectoPropulsor", "EfectoPropulsor2", "EfectoSombra" })
            {
                GameObject e = PiezaDe(h, id, Vector3.zero);
                e.AddComponent<Identidad>().id = id;
                if (id == "EfectoHolograma") PiezaDe(e, "Particulas", Vector3.zero).AddComponent<ParticleSystem>();
                else if (id != "EfectoSombra") e.AddComponent<ParticleSystem>();
                if (id == "EfectoPropulsor")
                {
                    e.AddComponent<AudioSource>();
                    e.AddComponent<ControlSonido>();
                }
            }
            h.AddComponent<ControlEstadoHead>();
            h.AddComponent<controlObjetoLanzado>();

            // The decoy: walks on the ground, and enemies in its wide trigger that see its body follow
            // it. Its body reaches over the head that rides on it, so the head still looks down on
            // the floor (the turret drops from there).
            GameObject holo = Engine.NewPrefab("Holograma");
            holo.AddComponent<Identidad>().id = "Holograma";
            holo.AddComponent<SphereCollider>().isTrigger = true;
            Caja(holo, new Vector3(0.8f, 2.4f, 0.8f), true).center = new Vector3(0f, 1.2f, 0f);
            holo.AddComponent<NavMeshAgent>();
            holo.AddComponent<Animation>();
            holo.AddComponent<HologramaController>();
            holo.AddComponent<AnimationHologramaController>();
            Placeholders.Fill(holo);
            Holograma hg = h.AddComponent<Holograma>();
            hg.holograma = holo;
            hg.mask = CapaMascara("Floor");

            // The turret: it falls to the ground, unfolds and fires at the nearest enemy.
            GameObject torreta = Engine.NewPrefab("Torreta");
            torreta.AddComponent<Animation>();
            GameObject cabezal = PiezaDe(torreta, "Cabezal", new Vector3(0f, 1f, 0f));
            cabezal.AddComponent<AudioSource>();
            cabezal.AddComponent<ControlSonido>();
            PiezaDe(cabezal, "Canyon", new Vector3(0f, 0f, 0.5f)).AddComponent<Identidad>().id = "Canyon";
            ControlTorreta ctor = cabezal.AddComponent<ControlTorreta>();
            ctor.objetoPadre = torreta;
            ctor.projectileSrcPoint = PiezaDe(cabezal, "SalidaBala", new Vector3(0f, 0f, 1f));
            ctor.projectile = PrefabProyectil("BulletTorreta", "BulletTorreta", 1);
            ctor.efectDestruirTorreta = PrefabEfecto("EfectoDestruirTorreta", true);
            Placeholders.Fill(torreta);
            GameObject caer = Engine.NewPrefab("CaerTorreta");
            caer.AddComponent<AudioSource>();
            caer.AddComponent<ControlSonido>();
            PiezaDe(caer, "Estela", Vector3.zero).AddComponent<ParticleSystem>();
            CaerTorreta ca = caer.AddComponent<CaerTorreta>();
            ca.mask = CapaMascara("Floor");
            ca.torreta = torreta;
            Placeholders.Fill(caer);
            h.AddComponent<Torreta>().caerTorreta = caer;
            Placeholders.Fill(h);
            return h;
        }

        /// <summary>
        /// A character's parts and prefabs (ControlPersonaje's inspector values): the selection
        /// marks, hands, effect children and the fields Vykos's hypnosis and Hamelin cast, and the
        /// shots, fields and bombs it instantiates. NavMeshAgent and ControlPersonaje start off: the
        /// play states switch them on once the level is placed.
        /// </summary>
        static void EquiparJugador(GameObject p, int i)
        {
            Vector3 o = p.transform.position;
            Transform t = p.transform;
            string[][] partes = { new[] { "Sasha_BODY", "Sasha_HEAD1" }, new[] { "Vykos_B_Metal", "Vykos_B_Org", "Vykos_Hat", "Vykos_Head" }, new[] { "G4R_Cuerpo", "G4R_Cabeza" } };
            foreach (string n in partes[i - 1]) Objeto(n, o + Vector3.up, t).AddComponent<SkinnedMeshRenderer>();
            // The part whose id holds "Head" is the head G4R detaches; it sits ahead of the body, so the
            // detached head looks down on the floor (ControlEstadoHead.headEnPosicionCorrecta).
            if (i == 3)
            {
                Transform cabeza = t.Find("G4R_Cabeza");
                cabeza.position = o + new Vector3(0f, 1.5f, 0.7f);
                cabeza.gameObject.AddComponent<Identidad>().id = "Head";
            }

            ControlPersonaje cp = p.GetComponent<ControlPersonaje>();
            cp.enabled = false;
            p.GetComponent<NavMeshAgent>().enabled = false;
            cp.mask = CapaMascara("Floor");
            cp.maskSub = CapaMascara("SubFloor");
            cp.proyectorPlayerSeleccinado = Objeto("ProyectorSeleccion", o + Vector3.up * 3f, t);
            cp.modelo3DBasePlayerSelected = Objeto("BaseSeleccion", o, t);
            cp.modelo3DBasePlayerSelected.SetActive(false);
            cp.posicionManoDerecha = Objeto("ManoDerecha", o + new Vector3(0.4f, 1f, 0.3f), t).transform;
            cp.posicionManoIzquierdaDisparo = Objeto("ManoIzquierda", o + new Vector3(-0.4f, 1.2f, 0.5f), t).transform;
            cp.efectPropulsorLevitacionLeft = Objeto("PropulsorIzquierdo", o + Vector3.up, t);
            cp.efectPropulsorLevitacionLeft.AddComponent<ParticleSystem>();
            cp.efectPropulsorLevitacionRight = Objeto("PropulsorDerecho", o + Vector3.up, t);
            cp.efectPropulsorLevitacionRight.AddComponent<ParticleSystem>();
            // The burn plays its sound as the gas does (a fire trap's hit, golpeadoPorTrampaFuego).
            GameObject quemado = Objeto("EfectoQuemado", o + Vector3.up, t);
            quemado.AddComponent<AudioSource>();
            quemado.AddComponent<ControlSonido>();
            cp.efectBurnPlayer = quemado.AddComponent<ParticleSystem>();
            GameObject gasJugador = Objeto("EfectoGas", o + Vector3.up, t);
            gasJugador.AddComponent<AudioSource>();
            gasJugador.AddComponent<ControlSonido>();
            cp.efectGasPlayer = gasJugador.AddComponent<ParticleSystem>();
            cp.efectCamuflajeObj = Objeto("EfectoCamuflaje", o + Vector3.up, t);
            cp.efectCamuflajeObj.AddComponent<AudioSource>();
            cp.efectCamuflajeObj.AddComponent<ControlSonido>();
            cp.efectCamuflajeObj.AddComponent<ParticleSystem>();

            // Hypnosis and Hamelin: trigger fields the enemies recognise by id; off until used,
            // and out of the mouse's way (Ignore Raycast).
            cp.efectCampoHipnosis = Objeto("CampoHipnosis", o, t);
            cp.efectHamelin = Objeto("CampoHamelin", o, t);
            string[] campos = { "campoHipnosisPlayer", "campoHamelinPlayer" };
            GameObject[] objetos = { cp.efectCampoHipnosis, cp.efectHamelin };
            for (int k = 0; k < 2; k++)
            {
                objetos[k].layer = LayerMask.NameToLayer("Ignore Raycast");
                objetos[k].AddComponent<Identidad>().id = campos[k] + i;
                SphereCollider s = objetos[k].AddComponent<SphereCollider>();
                s.radius = 6f;
                s.isTrigger = true;
                objetos[k].SetActive(false);
            }

            cp.bulletTipo1 = PrefabProyectil("BulletTipo1", "Bullet", 1);
            cp.bulletTipo2 = PrefabProyectil("BulletTipo2", "Bullet", 2);
            cp.bulletMissile = PrefabProyectil("BulletMissile", "Missile", 6);
            cp.efectFinalSalto = PrefabEfecto("EfectFinalSalto", true);
            cp.visorTrayectoriaLevitacion = PrefabVisor("VisorTrayectoriaLevitacion");
            cp.targetVisorTrayectoriaLevitacion = PrefabDiana("TargetVisorTrayectoriaLevitacion");

            // The heal field: heals the players inside for its lifespan.
            GameObject campo = Placeholders.Prefab("CampoCurativo");
            campo.layer = LayerMask.NameToLayer("Ignore Raycast");
            SphereCollider sc = campo.AddComponent<SphereCollider>();
            sc.radius = 2.5f;
            sc.isTrigger = true;
            PiezaDe(campo, "Proyector", Vector3.up * 4f).AddComponent<Projector>();
            campo.AddComponent<ControlCampoCurativo>();
            cp.efectCampoCurativo = campo;

            // The carpet bomb placed on the ground, its area and the explosion that hits enemies.
            cp.carpetBomb = PrefabRecogible("ItemCarpetBomb", null);
            GameObject area = Placeholders.Prefab("AreaCarpetBomb");
            area.AddComponent<AudioSource>();
            area.AddComponent<ControlSonido>();
            GameObject explosion = Placeholders.Prefab("ExplosionCarpetBomb");
            explosion.layer = LayerMask.NameToLayer("Ignore Raycast");
            explosion.AddComponent<Identidad>().id = "CarpetBomb";
            SphereCollider se = explosion.AddComponent<SphereCollider>();
            se.radius = 4f;
            se.isTrigger = true;
            // Its damage is on only from 3.8 s to 5.8 s (ControlCarpetBomb), not as it appears.
            se.enabled = false;
            // A carpet of bombs one unit apart falls onto the middle of the area from high above
            // and reaches the ground as its damage starts (3.8 s at Bomb's 10 units a second).
            for (int x = -1; x <= 1; x++)
                for (int z = -1; z <= 1; z++) PrefabBomba(explosion, new Vector3(x, 38f, z));
            area.AddComponent<ControlCarpetBomb>().efectoExplosionCarpetBomb = explosion;
            Placeholders.Fill(area);
            cp.efectCarpetBomb = area;

            // G4R's ground punch knocks back the enemies it reaches.
            GameObject punch = PrefabEfecto("EfectoPunchGround", true);
            punch.layer = LayerMask.NameToLayer("Ignore Raycast");
            punch.AddComponent<Identidad>().id = "knockback";
            SphereCollider sp = punch.AddComponent<SphereCollider>();
            sp.radius = 3f;
            sp.isTrigger = true;
            punch.AddComponent<ControlPunchGround>();
            cp.efectPunchGround = punch;
            if (i == 3) cp.headPlayer = PrefabCabeza();
        }

        /// <summary>
        /// The mouse's and the inventory's inspector values: the floor and water masks, the aiming
        /// marks and the thrown cheese, gas bomb and trap; each character's item slots, as the play
        /// states draw them and Metodos.InicializarHabilidades* fill them (Sasha: jump, cheese, gas
        /// bomb; Vykos: invisibility, Hamelin, carpet bomb, and the key card, which has no button;
        /// G4R: ground punch, missile, head, and the rock he lifts, which has no button; with the
        /// head off, hologram and turret). ControlMouse starts off: the play states switch it on.
        /// </summary>
        static void ConfigurarRaton(GameObject gm)
        {
            GameData datos = gm.GetComponent<GameData>();
            datos.tSlotsP1 = new[] { tipoItem.Jump, tipoItem.Cheese, tipoItem.BombGas, tipoItem.None };
            datos.tSlotsP2 = new[] { tipoItem.Invisible, tipoItem.Hamelin, tipoItem.CarpetBomb, tipoItem.Key };
            datos.tSlotsP3 = new[] { tipoItem.PunchGround, tipoItem.Missile, tipoItem.AcoplarDesacoplar, tipoItem.Piedra };
            datos.tSlotsP3Secundary = new[] { tipoItem.Holograma, tipoItem.Torreta, tipoItem.None, tipoItem.None };
            // One slot icon per item kind (Metodos.conver gives 0..18); the placeholders fill them.
            datos.tImgItemsSelected = new Texture2D[19];
            datos.tImgItemsUnselected = new Texture2D[19];

            ControlMouse raton = gm.GetComponent<ControlMouse>();
            raton.enabled = false;
            raton.maskFloor = CapaMascara("Floor");
            raton.maskWater = CapaMascara("Water");
            raton.visorTrayectoria = PrefabVisor("VisorTrayectoria");
            raton.targetVisorTrayectoriaGreen = PrefabDiana("TargetVisorTrayectoriaGreen");
            raton.targetVisorTrayectoriaRed = PrefabDiana("TargetVisorTrayectoriaRed");

            GameObject queso = Engine.NewPrefab("QuesoLanzado");
            queso.AddComponent<Identidad>().id = "Queso";
            queso.AddComponent<SphereCollider>().isTrigger = true;
            queso.AddComponent<MeshRenderer>();
            queso.AddComponent<AudioSource>();
            queso.AddComponent<ControlSonido>();
            queso.AddComponent<ItemJuego>().efectPickUp = PrefabEfecto("EfectoPickUp", true);
            queso.AddComponent<controlObjetoLanzado>();
            Placeholders.Fill(queso);
            raton.queso = queso;

            GameObject bomba = Engine.NewPrefab("BombaGasLanzada");
            bomba.AddComponent<Identidad>().id = "BombaGas";
            bomba.AddComponent<SphereCollider>().isTrigger = true;
            bomba.AddComponent<MeshRenderer>();
            bomba.AddComponent<AudioSource>();
            bomba.AddComponent<ControlSonido>();
            PiezaDe(bomba, "Gas", Vector3.zero).AddComponent<ParticleSystem>();
            bomba.AddComponent<controlObjetoLanzado>();
            Placeholders.Fill(bomba);
            raton.bombaGas = bomba;

            raton.trampaRatones = PrefabRecogible("TrampaRatones", null);
        }
    }
}
