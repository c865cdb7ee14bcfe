using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Code.Camaras;
using Assets.Code.Characters;
using Assets.Code.Data;
using Assets.Code.Mouse;
using Assets.Code.Otros;
using Assets.Code.Sonido;
using Assets.Code.Tutorial;

namespace Host
{
    /// <summary>
    /// The scenes, built by code with what the scripts look up, each object named and tagged as
    /// the scripts name it. The stand-in calls these builders when a level loads.
    /// </summary>
    public static partial class Escenas
    {
        public static void Registrar()
        {
            // The user layers the scripts name, from layer 8 on.
            string[] capas = { "Floor", "Trampa", "SubFloor", "BossLayer", "CabezaG4R", "Fuego", "SueloDecorado" };
            for (int i = 0; i < capas.Length; i++) LayerMask.SetLayerName(8 + i, capas[i]);
            Engine.SceneBuilders["Scene0"] = Scene0;
            Engine.SceneBuilders["Scene1"] = Scene1;
            Engine.SceneBuilders["Scene2"] = Scene2;
            Engine.SceneBuilders["SceneTutorial"] = SceneTutorial;
        }

        public static GameObject Objeto(string nombre, Vector3 posicion, Transform padre = null)
        {
            GameObject go = new GameObject(nombre);
            if (padre != null) go.transform.parent = padre;
            go.transform.position = posicion;
            return go;
        }

        public static T Con<T>(GameObject go) where T : Component
        {
            T c = go.GetComponent<T>();
            return c != null ? c : go.AddComponent<T>();
        }

        public static BoxCollider Caja(GameObject go, Vector3 tamano, bool trigger)
        {
            BoxCollider b = go.AddComponent<BoxCollider>();
            b.size = tamano;
            b.isTrigger = trigger;
            return b;
        }

        /// <summary>A flat ground on the Floor layer that the mouse ray can hit.</summary>
        public static GameObject Suelo(string nombre, Vector3 centro, float lado)
        {
            GameObject s = Objeto(nombre, centro);
            s.layer = LayerMask.NameToLayer("Floor");
            // Its top is at the centre's height, where the characters stand.
            Caja(s, new Vector3(lado, 0.2f, lado), false).center = new Vector3(0f, -0.1f, 0f);
            // The walkable pieces are platforms: a thrown arc or a jump may end on them (TiroParabolico).
            s.AddComponent<Identidad>().id = "Plataforma";
            return s;
        }

        static void Scene0() { Nivel(Escena0); }

        static void Escena0()
        {
            // ControlSistema is kept across loads: a reloaded Scene0 finds it.
            if (GameObject.Find("ControlSistema") == null)
            {
                GameObject sistema = new GameObject("ControlSistema");
                sistema.AddComponent<StateSistema>().origen = origenLlamada.PantallaMenu;
            }

            GameObject fons = Objeto("FonsMenu", Vector3.zero);
            fons.AddComponent<MeshRenderer>();
            GameObject characters = Objeto("Characters", Vector3.zero);
            characters.SetActive(false);

            GameObject camara = Objeto("Main Camera", new Vector3(0f, 1f, -10f));
            camara.tag = "MainCamera";
            camara.AddComponent<Camera>();
            camara.AddComponent<AudioSource>();
            GameObject camaraGUI = Objeto("CamaraGUI", new Vector3(0f, 1f, -10f));
            camaraGUI.AddComponent<Camera>();
            camaraGUI.AddComponent<Animator>();

            GameObject gm = new GameObject("GameManager");
            // The players live under GameManager: kept with it across level loads, and gone with it
            // when a Restart destroys it, so the reloaded Scene0 makes them afresh. While the old
            // manager lives (Scene0 reloaded from a level), its players stay and this copy of
            // GameManager removes itself on Awake.
            if (GameObject.FindGameObjectWithTag("Player1") == null) Jugadores(gm.transform);
            gm.AddComponent<StateManager>();
            GameData datos = gm.AddComponent<GameData>();
            datos.mostrarVideoInicial = true;
            datos.playerSeleccInicioJuego = 1;
            // Level 1 opens with its travelling (PlayStateScene1_5).
            datos.mostrarTravelling = true;
            datos.FonsMenu = fons;
            datos.Characters = characters;
            datos.camaraGUI = camaraGUI.GetComponent<Camera>();
            datos.tSlotsP1 = new tipoItem[4];
            datos.tSlotsP2 = new tipoItem[4];
            datos.tSlotsP3 = new tipoItem[4];
            datos.tSlotsP3Secundary = new tipoItem[4];
            // The portal effect of the level ends plays its sound (ControlSonido).
            GameObject portal = Placeholders.Prefab("efectoFinalPortal");
            portal.AddComponent<AudioSource>();
            Placeholders.Fill(portal.AddComponent<ControlSonido>());
            GameData2 datos2 = gm.AddComponent<GameData2>();
            datos2.efectoFinalPortal = portal;
            // The intro's sound is the intro movie's: it lasts as long (VideoInicialState plays and stops them together).
            datos2.videoInicial = new MovieTexture { name = "videoInicial" };
            datos2.audioInicial = new AudioClip { name = "audioInicial", length = datos2.videoInicial.duration };
            gm.AddComponent<GameDataLevel2>();
            // As many hint images as the tutorial states index (PlayStateSceneTutorial_1..3).
            GameDataTutorial tutorial = gm.AddComponent<GameDataTutorial>();
            tutorial.tImagesTextBoxPlayer1 = new Texture2D[26];
            tutorial.tImagesTextBoxPlayer2 = new Texture2D[34];
            tutorial.tImagesTextBoxPlayer3 = new Texture2D[17];
            CamerasController camaras = gm.AddComponent<CamerasController>();
            string[] nombresCamaras = { "CamaraLibre", "CamaraPlayer1", "CamaraPlayer2", "CamaraPlayer3", "CamaraTravelling" };
            for (int i = 0; i < 5; i++)
            {
                GameObject entrada = Engine.NewPrefab(nombresCamaras[i]);
                camaras.Cameras[i] = entrada.AddComponent<DefaultCam1>();
                camaras.Cameras[i].cameraPrefab = null;
            }
            gm.AddComponent<ControlMouse>();
            ConfigurarRaton(gm);
            gm.AddComponent<AudioSource>().loop = true;
            ControlSonidoBackGround musica = gm.AddComponent<ControlSonidoBackGround>();
            musica.tablaAudio = new AudioClip[8];
            string[] pistas = { "Menu", "Level1", "Level2", "LevelTutorial", "PantallaWin", "PantallaLost", "TravellingLevel1", "TravellingLevel2" };
            for (int i = 0; i < 8; i++) musica.tablaAudio[i] = new AudioClip { name = "tablaAudio" + i + "_" + pistas[i] };
        }

        /// <summary>Player0 (the free camera's target), the three characters and the travelling target.</summary>
        static void Jugadores(Transform gm)
        {
            GameObject p0 = Objeto("Player0", Vector3.zero, gm);
            p0.tag = "Player0";

            string[] nombres = { "Sasha", "Vykos", "G4R" };
            for (int i = 1; i <= 3; i++)
            {
                GameObject p = Objeto(nombres[i - 1], new Vector3(2f * i, 0f, 0f), gm);
                p.tag = "Player" + i;
                p.AddComponent<Identidad>().id = "Player" + i;
                BoxCollider caja = Caja(p, new Vector3(0.8f, 2f, 0.8f), false);
                caja.center = new Vector3(0f, 1f, 0f);
                p.AddComponent<Rigidbody>().isKinematic = true;
                p.AddComponent<NavMeshAgent>().speed = 3.5f;
                p.AddComponent<Animation>();
                p.AddComponent<AudioSource>();
                p.AddComponent<ControlSonido>();
                p.AddComponent<StatePlayer>();
                p.AddComponent<AnimationController>();
                p.AddComponent<EfectosPlayer>();
                p.AddComponent<ControlPersonaje>();
                EquiparJugador(p, i);
            }

            // Not named "Travelling": Scene1's travelling path has that name (PlayStateScene1_5).
            GameObject travelling = Objeto("PlayerTravelling", Vector3.zero, gm);
            travelling.tag = "Travelling";
            travelling.AddComponent<NavMeshAgent>();
        }

        // Each level: its flow objects (Niveles.cs), what the characters act on (Interaccion.cs),
        // and the enemies, boss, traps and world objects (Mundo.cs).
        static void Scene1() { Nivel(() => { Nivel1(); Interaccion1(); Mundo1(); }); }
        static void Scene2() { Nivel(() => { Nivel2(); Interaccion2(); Mundo2(); }); }
        static void SceneTutorial() { Nivel(() => { NivelTutorial(); InteraccionTutorial(); MundoTutorial(); }); }

        /// <summary>Builds a scene and gives placeholders to its new objects only: kept objects were filled when made.</summary>
        static void Nivel(Action construir)
        {
            HashSet<GameObject> antes = new HashSet<GameObject>(Engine.AllObjects());
            construir();
            foreach (GameObject go in Engine.AllObjects())
                if (!antes.Contains(go)) Placeholders.Fill(go);
        }
    }
}
