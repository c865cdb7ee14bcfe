using UnityEngine;
using Assets.Code.Boss;
using Assets.Code.Camaras;
using Assets.Code.Otros;
using Assets.Code.Otros.Level2.Controles;
using Assets.Code.Sonido;
using Assets.Code.Tutorial;

namespace Host
{
    // The level builders' part for the levels flow (tutorial, level 1, level 2): spawn points,
    // travelling paths, the end platform, the level 2 controls and the tutorial islands and arrows.
    public static partial class Escenas
    {
        /// <summary>Level 1: the players start at the origin, the end platform lies 20 units west (away from the guards).</summary>
        static void Nivel1()
        {
            Suelo("Suelo", Vector3.zero, 400f);
            Puntos("SpawnPlayer", new Vector3(0f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(4f, 0f, 0f));

            // The intro travelling: a loop over the level that ends back at the start.
            Recorrido("Travelling", 1f, 1000f, new Vector3(2f, 0f, -10f), new Vector3(2f, 0f, 10f), new Vector3(20f, 0f, 20f),
                new Vector3(20f, 0f, 40f), new Vector3(2f, 0f, 40f), new Vector3(2f, 0f, 30f), new Vector3(2f, 0f, 0f));
            Recorrido("TravellingFinal", 1f, 1000f, new Vector3(-20f, 0f, 14f), new Vector3(-20f, 0f, 8f));

            GameObject plataforma = Zona("PlataformaFinal", new Vector3(-20f, 0f, 10f), new Vector3(8f, 2f, 8f));
            plataforma.AddComponent<MeshRenderer>();
            plataforma.AddComponent<ControlFinalNivel>();
            Puntos("DestinoFinalPortalPlayer", new Vector3(-22f, 0f, 13f), new Vector3(-20f, 0f, 13f), new Vector3(-18f, 0f, 13f));
        }

        /// <summary>
        /// Level 2: the players start at the south end and run their paths north; control1 lies
        /// ahead of player 1's last path point, the boss further north.
        /// </summary>
        static void Nivel2()
        {
            Suelo("Suelo", Vector3.zero, 400f);
            Puntos("SpawnPlayer", new Vector3(0f, 0f, 0f), new Vector3(2f, 0f, 0f), new Vector3(4f, 0f, 0f));
            for (int i = 1; i <= 3; i++)
            {
                GameObject t = Objeto("TrayectoriaPlayer" + i, Vector3.zero);
                Objeto("Punto1", new Vector3(2f * (i - 1), 0f, 5f), t.transform);
                Objeto("Punto2", new Vector3(2f * (i - 1), 0f, 10f), t.transform);
            }

            // The players start running their paths once the camera passes point 15: the last
            // points look on while they run.
            Vector3[] inicial = new Vector3[19];
            for (int i = 0; i < inicial.Length; i++) inicial[i] = new Vector3(i % 2 == 0 ? -2f : 6f, 0f, 3f * i);
            GameObject recorrido = Recorrido("TravellingInicial", 0.2f, 40f, inicial);
            for (int i = 16; i < inicial.Length; i++) recorrido.transform.GetChild(i).GetComponent<ControlTravelling>().tiempoEspera = 1.5f;
            Recorrido("TravellingPreparacion", 0.5f, 20f, new Vector3(2f, 0f, 20f), new Vector3(2f, 0f, 8f));

            Zona("control1", new Vector3(0f, 0f, 20f), new Vector3(4f, 2f, 4f)).AddComponent<control1>();
            GameObject flecha = Objeto("Flecha1", new Vector3(0f, 2f, 20f));
            flecha.AddComponent<MeshRenderer>();
            flecha.AddComponent<controlFlecha>();

            Jefe(new Vector3(2f, 0f, 40f));
        }

        /// <summary>
        /// The Boss-tagged boss, with only what the level 2 flow reads: its state machine
        /// (NPCController, one patrol point), StateEnemy, its sounds, animations and effects, and
        /// the bullet spawn as first child. The boss's fight (Mundo.cs) may give it more.
        /// </summary>
        static GameObject Jefe(Vector3 posicion)
        {
            GameObject jefe = Objeto("Boss", posicion);
            jefe.tag = "Boss";
            Objeto("SpawnBalas", posicion + Vector3.up * 2f, jefe.transform);
            Caja(jefe, new Vector3(2f, 4f, 2f), false).center = Vector3.up * 2f;
            jefe.AddComponent<NavMeshAgent>();
            jefe.AddComponent<Animation>();
            jefe.AddComponent<AudioSource>();
            jefe.AddComponent<ControlSonido>();
            jefe.AddComponent<StateEnemy>();
            jefe.AddComponent<AnimationEnemigosController>();
            EfectosEnemy efectos = jefe.AddComponent<EfectosEnemy>();
            for (int i = 1; i <= 2; i++)
            {
                GameObject gas = Objeto("AreaGas" + i, posicion, jefe.transform);
                gas.AddComponent<ParticleSystem>();
                gas.AddComponent<MeshCollider>().isTrigger = true;
                if (i == 1) efectos.areaGas1 = gas; else efectos.areaGas2 = gas;
            }
            var npc = jefe.AddComponent<Assets.Code.Boss.IA.NPCController>();
            npc.origenVisor = jefe.transform.GetChild(0).gameObject;
            npc.pointListPatrol = new[] { Objeto("PuntoPatrullaBoss", posicion) };
            npc.timeWaitPointPatrol = new[] { 1f };
            npc.pointListEscape = new Transform[0];
            npc.pointListLost = new Transform[0];
            return jefe;
        }

        /// <summary>
        /// The tutorial: one lane a character, from its spawn along the way its camera first looks
        /// (PlayStateSceneTutorial_1..3: Sasha 0°, Vykos 240°, G4R 335°): its islands 6 units
        /// apart (Tutorial.cs), its final island 6 units past the last, its final spawn 8 and its
        /// portal 11 units beyond that.
        /// </summary>
        static void NivelTutorial()
        {
            Suelo("Suelo", Vector3.zero, 400f);
            Vector3[] inicio = InicioCarril;
            Vector3[] rumbo = new Vector3[3];
            float[] fin = new float[3];
            for (int i = 0; i < 3; i++)
            {
                rumbo[i] = Rumbo(i);
                fin[i] = 6f * IdsIslas[i].Length;
            }
            Puntos("SpawnPlayer", inicio);
            Puntos("SpawnFinalPlayer", inicio[0] + rumbo[0] * (fin[0] + 8f), inicio[1] + rumbo[1] * (fin[1] + 8f), inicio[2] + rumbo[2] * (fin[2] + 8f));
            Puntos("DestinoFinalPortalPlayer", inicio[0] + rumbo[0] * (fin[0] + 11f), inicio[1] + rumbo[1] * (fin[1] + 11f), inicio[2] + rumbo[2] * (fin[2] + 11f));

            // Travellings: 1 from Sasha's end to Vykos' start and 2 from Vykos' end to G4R's start,
            // each leaving the camera at the next character's angle; 0 over the portals; 3 over
            // Vykos' Hamelin island (16).
            Recorrido("TravellingTipo1", 0.5f, 1000f, inicio[0] + rumbo[0] * (fin[0] + 4f), inicio[1]).transform.GetChild(1).GetComponent<ControlTravelling>().anguloRotacionParado = AnguloCarril[1];
            Recorrido("TravellingTipo2", 0.5f, 1000f, inicio[1] + rumbo[1] * (fin[1] + 4f), inicio[2]).transform.GetChild(1).GetComponent<ControlTravelling>().anguloRotacionParado = AnguloCarril[2];
            Recorrido("TravellingTipo0", 1f, 1000f, inicio[2] + rumbo[2] * (fin[2] + 4f), inicio[2] + rumbo[2] * (fin[2] + 12f));
            float hamelin = 6f * System.Array.IndexOf(IdsIslas[1], 16);
            Recorrido("TravellingTipo3", 0.5f, 20f, inicio[1] + rumbo[1] * hamelin + Vector3.right * 6f, inicio[1] + rumbo[1] * (hamelin + 4f));

            // Each island shows the arrows its hint reads (PlayStateSceneTutorial_1..3) and hides
            // those of the island before; the last one also shows the arrow to the final island.
            GameObject[][] flechas = new GameObject[3][];
            for (int i = 0; i < 3; i++)
            {
                flechas[i] = Flechas(GrupoFlechas[i], inicio[i], NumeroFlechas[i]);
                Carril(i + 1, inicio[i], rumbo[i], flechas[i], IdsIslas[i], FlechasIslas[i], FlechaFinal[i]);
            }

            for (int i = 0; i < 3; i++)
            {
                GameObject final = Zona("IslaFinalPlayer" + (i + 1), inicio[i] + rumbo[i] * fin[i], new Vector3(4f, 2f, 4f));
                ControlIslaFinalTutorial c = final.AddComponent<ControlIslaFinalTutorial>();
                c.flechaPlayer1 = flechas[0][FlechaFinal[0]];
                c.flechaPlayer2 = flechas[1][FlechaFinal[1]];
                c.flechaPlayer3 = flechas[2][FlechaFinal[2]];
            }
        }

        /// <summary>
        /// A character's lane of islands IslaPlayerN_1.., 6 units apart from its spawn along
        /// rumbo, each with its idIsla and the arrows it shows; on entry it hides those of the
        /// island before that it does not show again (a hidden arrow stays hidden).
        /// </summary>
        static void Carril(int player, Vector3 inicio, Vector3 rumbo, GameObject[] flechas, int[] ids, int[][] mostrar, int flechaFinal)
        {
            GameObject[] anteriores = new GameObject[0];
            for (int i = 0; i < ids.Length; i++)
            {
                GameObject isla = Zona("IslaPlayer" + player + "_" + (i + 1), inicio + rumbo * (6f * i), new Vector3(4f, 2f, 4f));
                // Shots and bombs pass through the islands by this id (Bullet, Bomb).
                isla.AddComponent<Identidad>().id = "ControlIslaTutorial";
                ControlIslaTutorial c = isla.AddComponent<ControlIslaTutorial>();
                c.idIsla = ids[i];
                c.playerPropietario = player;
                bool ultima = i == ids.Length - 1;
                c.tFlechasMostrarAlEntrar = new GameObject[mostrar[i].Length + (ultima ? 1 : 0)];
                for (int k = 0; k < mostrar[i].Length; k++)
                {
                    c.tFlechasMostrarAlEntrar[k] = flechas[mostrar[i][k]];
                    flechas[mostrar[i][k]].transform.position = inicio + rumbo * (6f * i + 3f) + Vector3.up;
                }
                if (ultima)
                {
                    c.tFlechasMostrarAlEntrar[mostrar[i].Length] = flechas[flechaFinal];
                    flechas[flechaFinal].transform.position = inicio + rumbo * (6f * ids.Length) + Vector3.up;
                }
                c.tFlechasOcultarAlEntrar = System.Array.FindAll(anteriores, f => System.Array.IndexOf(c.tFlechasMostrarAlEntrar, f) < 0);
                c.tFlechasOcultarAlSalir = new GameObject[0];
                c.tFlechasMostrarAlSalir = new GameObject[0];
                anteriores = c.tFlechasMostrarAlEntrar;
            }
        }

        /// <summary>A group of tutorial arrows with idFlecha 0..n-1, each a model of type Tipo1, set aside from the lane.</summary>
        static GameObject[] Flechas(string grupo, Vector3 junto, int n)
        {
            GameObject padre = Objeto(grupo, junto);
            GameObject[] flechas = new GameObject[n];
            for (int i = 0; i < n; i++)
            {
                flechas[i] = Objeto("Flecha" + i, junto + new Vector3(-8f, 1f, i), padre.transform);
                ControlFlechaTutorial f = flechas[i].AddComponent<ControlFlechaTutorial>();
                f.idFlecha = i;
                f.tipoFlecha = TipoFlecha.Tipo1;
                GameObject modelo = Objeto("Modelo", flechas[i].transform.position, flechas[i].transform);
                modelo.AddComponent<MeshRenderer>();
                modelo.AddComponent<IdTipoFlecha>().tipo = TipoFlecha.Tipo1;
            }
            return flechas;
        }

        /// <summary>A trigger volume on the Ignore Raycast layer, so that clicks reach the ground through it.</summary>
        static GameObject Zona(string nombre, Vector3 posicion, Vector3 tamano)
        {
            GameObject z = Objeto(nombre, posicion);
            z.layer = LayerMask.NameToLayer("Ignore Raycast");
            Caja(z, tamano, true);
            return z;
        }

        /// <summary>Points named prefix1..3 (SpawnPlayer1, ...).</summary>
        static void Puntos(string prefijo, params Vector3[] posiciones)
        {
            for (int i = 0; i < posiciones.Length; i++) Objeto(prefijo + (i + 1), posiciones[i]);
        }

        /// <summary>
        /// A travelling path: children with ControlTravelling in order, each waiting espera seconds,
        /// moving at velocidad (1000: the state's default), camera angle and distance unchanged (1000).
        /// </summary>
        static GameObject Recorrido(string nombre, float espera, float velocidad, params Vector3[] puntos)
        {
            GameObject r = Objeto(nombre, puntos[0]);
            for (int i = 0; i < puntos.Length; i++)
            {
                ControlTravelling t = Objeto("Punto" + i, puntos[i], r.transform).AddComponent<ControlTravelling>();
                t.tiempoEspera = espera;
                t.velocidadMovimiento = velocidad;
                t.distanciaParado = 1000f;
                t.anguloRotacionParado = 1000f;
                t.distanciaMovimiento = 1000f;
                t.anguloRotacionMovimento = 1000f;
            }
            return r;
        }
    }
}
