using System;
using UnityEngine;
using Assets.Code.Ascensores;
using Assets.Code.Otros;
using Assets.Code.Tutorial;
using IA = Assets.Code.Enemigos.IA;

namespace Host
{
    // The tutorial's tables, one row a lane (Sasha, Vykos, G4R): the islands each play state
    // (PlayStateSceneTutorial_1..3) gives a hint for, in the order their ids run, the arrows each
    // hint reads (shown on entry), and the lessons: the arrows whose hint waits on something
    // being done, with what ControlFlechaTutorial reads to hide them.
    public static partial class Escenas
    {
        static readonly Vector3[] InicioCarril = { new Vector3(0f, 0f, 0f), new Vector3(40f, 0f, 0f), new Vector3(80f, 0f, 0f) };
        static readonly float[] AnguloCarril = { 0f, 240f, 335f };
        static readonly string[] GrupoFlechas = { "FlechasSasha", "FlechasVykos", "FlechasG4R" };
        static readonly int[] NumeroFlechas = { 19, 28, 15 };
        // The arrow to the final island: Sasha's island 19 reads it; Vykos's and G4R's are arrows no hint reads.
        static readonly int[] FlechaFinal = { 17, 26, 8 };

        static readonly int[][] IdsIslas =
        {
            new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 13, 14, 15, 16, 17, 18, 19 },
            new[] { 1, 2, 30, 31, 4, 5, 60, 61, 70, 71, 8, 9, 100, 101, 102, 11, 13, 14, 15, 16, 17, 18, 19, 20, 21 },
            new[] { 1, 2, 3, 4, 5, 6, 70, 71, 8, 9 },
        };

        // An island keeps the arrows of the one before that its hint still reads (Sasha's 13 and 14,
        // 16 and 17; Vykos's 14 and 15, 16 and 17).
        static readonly int[][][] FlechasIslas =
        {
            new[] { new[] { 1 }, new[] { 3 }, new[] { 4 }, new[] { 5 }, new[] { 6 }, new[] { 7 }, new int[0], new[] { 8 }, new[] { 9 },
                new[] { 10 }, new[] { 0 }, new[] { 11, 12 }, new[] { 11, 12 }, new[] { 18 }, new[] { 13, 14, 15 }, new[] { 15, 16 }, new int[0], new int[0] },
            new[] { new[] { 0 }, new[] { 1 }, new[] { 2 }, new[] { 4 }, new[] { 5 }, new[] { 6, 7 }, new int[0], new[] { 9 }, new int[0], new int[0],
                new[] { 10 }, new[] { 11 }, new[] { 12 }, new[] { 13 }, new[] { 27 }, new[] { 14 }, new[] { 15 }, new[] { 16 }, new[] { 16 },
                new[] { 18 }, new[] { 18 }, new[] { 19 }, new[] { 20 }, new[] { 21, 22 }, new[] { 23 } },
            new[] { new[] { 0 }, new[] { 1, 2 }, new[] { 5 }, new int[0], new int[0], new[] { 13, 4, 3 }, new[] { 7 }, new[] { 10, 14 }, new[] { 9, 11 }, new[] { 12 } },
        };

        // The lessons: lane, arrow, what hides it, and the arrow whose island it stands by (its own,
        // or that of the lesson it follows: the elevator ridden back up, the gas trap the fire
        // trap's lever hands on to). Sasha hides in two barrels, opens the chest for cheese and
        // gas bombs and throws them at two guards; leaving island 17 wakes the guard of island 18.
        // Vykos calls the elevator down and rides it up, opens the key door (only Sasha rides
        // ziplines: the arrow after the door is walked on), switches off the spikes, the fire trap and the gas trap, leads a guard with Hamelin,
        // opens the chest for carpet bombs and blows a guard up. G4R lifts the rock, knocks a
        // guard back, opens the chest for missiles, hits a guard and the crystal with them, lures
        // a guard with the hologram and burns one with the turret.
        static readonly (int carril, int flecha, TipoAccion accion, int junto)[] Temario =
        {
            (0, 11, TipoAccion.Accion1, 11), (0, 12, TipoAccion.Accion1, 12), (0, 13, TipoAccion.Accion2, 13),
            (0, 14, TipoAccion.Accion4, 14), (0, 15, TipoAccion.Accion4, 15), (0, 16, TipoAccion.Accion18, 16),
            (1, 2, TipoAccion.Accion13, 2), (1, 3, TipoAccion.Accion14, 2), (1, 6, TipoAccion.Accion12, 6),
            (1, 9, TipoAccion.Accion15, 9), (1, 10, TipoAccion.Accion16, 10), (1, 25, TipoAccion.Accion17, 10),
            (1, 18, TipoAccion.Accion20, 18), (1, 21, TipoAccion.Accion2, 21), (1, 23, TipoAccion.Accion10, 23),
            (2, 1, TipoAccion.Accion9, 1), (2, 2, TipoAccion.Accion5, 2), (2, 13, TipoAccion.Accion2, 13), (2, 4, TipoAccion.Accion6, 4),
            (2, 3, TipoAccion.Accion7, 3), (2, 7, TipoAccion.Accion11, 7), (2, 10, TipoAccion.Accion8, 10),
        };

        // The chests' gifts: Sasha's cheese and gas bomb, Vykos's carpet bomb, G4R's missiles.
        static readonly tipoItem[][] RegalosCofre = { new[] { tipoItem.Cheese, tipoItem.BombGas }, new[] { tipoItem.CarpetBomb }, new[] { tipoItem.Gun1 } };

        static Vector3 Rumbo(int carril) { return Quaternion.Euler(0f, AnguloCarril[carril], 0f) * Vector3.forward; }

        /// <summary>The lane index of the island an arrow shows at (the last that lists it, as Carril places it).</summary>
        static int IslaDe(int carril, int flecha)
        {
            int isla = -1;
            for (int i = 0; i < FlechasIslas[carril].Length; i++)
                if (Array.IndexOf(FlechasIslas[carril][i], flecha) >= 0) isla = i;
            return isla;
        }

        /// <summary>
        /// Builds the lessons of one part (the world's: guards, traps, doors, the elevator, the
        /// crystal; or what the characters act on), each to the right of its island, the k-th
        /// one there 5 + 4k units out, and sets its arrow (now above it) as ControlFlechaTutorial
        /// reads it. Guards stand at a post facing away from the lane.
        /// </summary>
        static void Lecciones(bool mundo)
        {
            for (int n = 0; n < Temario.Length; n++)
            {
                var l = Temario[n];
                bool delMundo = l.accion != TipoAccion.Accion1 && l.accion != TipoAccion.Accion2 && l.accion != TipoAccion.Accion9;
                if (delMundo != mundo) continue;
                int isla = IslaDe(l.carril, l.junto);
                int k = 0;
                for (int m = 0; m < n; m++)
                    if (Temario[m].carril == l.carril && IslaDe(l.carril, Temario[m].junto) == isla && Temario[m].accion != TipoAccion.Accion14) k++;
                Vector3 rumbo = Rumbo(l.carril);
                Vector3 lado = Vector3.Cross(Vector3.up, rumbo);
                Vector3 lugar = InicioCarril[l.carril] + rumbo * (6f * isla + 3f) + lado * (5f + 4f * k);
                string nombre = GrupoFlechas[l.carril] + "/Flecha";
                ControlFlechaTutorial f = GameObject.Find(nombre + l.flecha).GetComponent<ControlFlechaTutorial>();
                f.tipoAccion = l.accion;
                f.tEnemigos = new GameObject[0];
                f.tObjetoFlecha = new GameObject[0];
                GameObject objeto = null;
                switch (l.accion)
                {
                    case TipoAccion.Accion1: objeto = Barril(lugar); break;
                    case TipoAccion.Accion2: objeto = Cofre(lugar, RegalosCofre[l.carril]); break;
                    case TipoAccion.Accion9: objeto = PrefabPiedra(lugar); break;
                    case TipoAccion.Accion7: objeto = Cristal("Cristal", lugar); break;
                    case TipoAccion.Accion12:
                        objeto = PuertaLlave(lugar);
                        PrefabRecogible("ItemKeyCard", lugar - rumbo * 2.5f);
                        break;
                    case TipoAccion.Accion13:
                        // It waits at the top: called down (Accion13), its next arrow shows once it is down (Accion14).
                        objeto = Ascensor("Ascensor", lugar, 3f);
                        objeto.GetComponent<ControlPlataformas>().posicionInicial = ControlPlataformas.posicionAscensor.Arriba;
                        break;
                    case TipoAccion.Accion14: objeto = GameObject.Find(nombre + l.junto).GetComponent<ControlFlechaTutorial>().objetoInteraccion; break;
                    case TipoAccion.Accion15: objeto = TrampaPuas(lugar, lugar - rumbo * 2.5f); break;
                    case TipoAccion.Accion16: objeto = TrampaFuego(lugar, lugar - rumbo * 2.5f); break;
                    case TipoAccion.Accion17: objeto = TrampaGas(lugar, lugar - rumbo * 2.5f); break;
                    default:
                        GameObject guardia = Enemigo("Guardia" + GrupoFlechas[l.carril].Substring(7) + l.flecha, IA.tipoEnemigo.Enemigo1, lugar, new[] { lugar });
                        guardia.transform.forward = lado;
                        IA.NPCController npc = guardia.GetComponent<IA.NPCController>();
                        npc.tipPatrulla = IA.TipoPatrulla.Fija;
                        npc.pointListPatrol[0].transform.forward = lado;
                        // The guards a lesson wakes sleep until their arrow is hidden.
                        if (l.accion == TipoAccion.Accion18)
                        {
                            npc.enabled = false;
                            guardia.GetComponent<BoxCollider>().enabled = false;
                        }
                        f.tEnemigos = new[] { guardia };
                        break;
                }
                f.objetoInteraccion = objeto;
                f.transform.position = (objeto ?? f.tEnemigos[0]).transform.position + Vector3.up * 3f;
                // The fire trap's lever hands the hint on to the lesson that follows it.
                if (l.accion == TipoAccion.Accion16)
                    foreach (var s in Temario)
                        if (s.carril == l.carril && s.junto == l.flecha && s.flecha != l.flecha) f.tObjetoFlecha = new[] { GameObject.Find(nombre + s.flecha) };
            }
        }
    }
}
