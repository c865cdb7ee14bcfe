/*
 * Drives a game run from typed lines. Iniciar empties the world, registers the scene builders and
 * loads Scene0. Ejecutar splits each line into words and turns them into simulated mouse, key,
 * wheel or item-slot input, stepping the engine with Frames so the input takes effect. After a
 * command, Informe reports the active state, level, music, last-frame buttons and the engine log.
 * It then clears the log, so each report holds only new messages. Mostrar instead prints one
 * object's simple component values, read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Assets.Code.Data;
using Assets.Code.Otros;
using Assets.Code.Sonido;

namespace Host
{
    /// <summary>
    /// Does the engine's part: loads Scene0, runs frames, and turns typed lines into input.
    /// </summary>
    public static class Juego
    {
        /// <summary>
        /// Ejecutar answers with this text for a blank line, an unknown command, or arguments that
        /// fail to parse.
        /// </summary>
        public const string Uso = "usage: mouse X Y | point X Y Z | click | rclick | dclick | key NAME | hold NAME | release NAME | wheel N | frames N | show NAME | slots 1..3 ITEM ITEM ITEM ITEM | quit";

        /// <summary>Frames the start runs before the first prompt: Scene0's splash, into the intro.</summary>
        public const int FramesArranque = 110;

        /// <summary>Starts the game afresh: an empty world, the scene builders, Scene0 loaded.</summary>
        public static void Iniciar()
        {
            Engine.Reset();
            Escenas.Registrar();
            Engine.LoadScene("Scene0");
        }

        /// <summary>
        /// Stops early once the game asks to quit, so "frames 500" after a quit runs fewer steps;
        /// zero or a negative count runs none.
        /// </summary>
        public static void Frames(int n) { for (int i = 0; i < n && !Engine.QuitAsked; i++) Engine.Step(); }

        public static StateManager Manager()
        {
            GameObject gm = GameObject.Find("GameManager");
            // Null until a scene has built an object named GameManager; Estado and Musica then
            // report "-".
            return gm == null ? null : gm.GetComponent<StateManager>();
        }

        /// <summary>The class name of the active state.</summary>
        public static string Estado()
        {
            StateManager m = Manager();
            if (m == null) return "-";
            // activeState is private, so it is read by reflection; the report shows only its
            // runtime class name.
            object s = typeof(StateManager).GetField("activeState", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m);
            return s == null ? "-" : s.GetType().Name;
        }

        /// <summary>Aims the mouse at a GUI point (y runs down from the top, as the printed rects).</summary>
        public static void Raton(float x, float y) { Input.mousePosition = new Vector3(x, Screen.height - y, 0f); }

        /// <summary>Aims the mouse where the active camera sees a world point.</summary>
        public static void Apuntar(Vector3 punto)
        {
            Camera cam = Camera.main;
            if (cam == null) throw new InvalidOperationException("no active camera");
            Vector3 p = cam.WorldToScreenPoint(punto);
            // Only the screen x and y are kept; the depth WorldToScreenPoint returns in z is
            // zeroed, as in the positions Raton sets.
            Input.mousePosition = new Vector3(p.x, p.y, 0f);
        }

        /// <summary>
        /// Press and release each get their own frame, so scripts see the button down in one frame
        /// and up in the next; a click costs two frames.
        /// </summary>
        public static void Click(int boton)
        {
            Input.PressMouse(boton, 1); Frames(1);
            Input.ReleaseMouse(boton); Frames(1);
        }

        public static void DobleClick()
        {
            Input.PressMouse(0, 1); Frames(1);
            Input.ReleaseMouse(0); Frames(1);
            // Four frames in all; this second press passes a count of 2 where single clicks pass
            // 1.
            Input.PressMouse(0, 2); Frames(1);
            Input.ReleaseMouse(0); Frames(1);
        }

        public static void Tecla(string nombre)
        {
            // The name may hold spaces, as Ejecutar joins every word after the command.
            KeyCode k = Input.Parse(nombre);
            Input.PressKey(k); Frames(1);
            Input.ReleaseKey(k); Frames(1);
        }

        /// <summary>The first button drawn in the last frame whose texture name is given.</summary>
        public static GUI.Drawn Boton(string textura)
        {
            // Null when no button with exactly this texture name was drawn in the last frame.
            return GUI.LastFrame.FirstOrDefault(d => d.button && d.texture == textura);
        }

        /// <summary>Moves the mouse onto a drawn button and clicks it.</summary>
        public static void PulsarBoton(string textura)
        {
            GUI.Drawn b = Boton(textura);
            if (b == null) throw new InvalidOperationException("no button " + textura + " in " + Botones());
            // The rect is in GUI coordinates with y down, which Raton flips: a rect at x 100, y
            // 50, 200 by 40 aims at (200, 70), so mousePosition.y is Screen.height - 70.
            Raton(b.rect.x + b.rect.width / 2, b.rect.y + b.rect.height / 2);
            Click(0);
        }

        public static string Botones()
        {
            return string.Join(", ", GUI.LastFrame.Where(d => d.button).Select(d => d.texture + " " + d.rect));
        }

        public static string Musica()
        {
            GameObject gm = GameObject.Find("GameManager");
            if (gm == null) return "-";
            AudioSource a = gm.GetComponent<AudioSource>();
            // The clip name is shown only while the source is playing; otherwise "silence".
            string pista = a != null && a.isPlaying && a.clip != null ? a.clip.name : "silence";
            return gm.GetComponent<ControlSonidoBackGround>().dondeEstamos + " (" + pista + ")";
        }

        /// <summary>What a player sees after a line: state, level, music, buttons, log.</summary>
        public static string Informe()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("state: " + Estado() + "   level: " + Application.loadedLevelName + "   music: " + Musica());
            sb.AppendLine("buttons: " + Botones());
            // Identical log lines are merged with their count, so three equal lines print once
            // with " (x3)"; GroupBy keeps the order of first appearance.
            foreach (var g in Engine.Log.GroupBy(l => l)) sb.AppendLine("log: " + g.Key + (g.Count() > 1 ? " (x" + g.Count() + ")" : ""));
            Engine.Log.Clear();
            if (Engine.QuitAsked) sb.AppendLine("Application.Quit asked");
            return sb.ToString().TrimEnd();
        }

        /// <summary>An object's position, whether it is active, and its components' simple values.</summary>
        public static string Mostrar(string nombre)
        {
            // When Find returns null, this falls back to the first of Engine.AllObjects with
            // exactly that name.
            GameObject go = GameObject.Find(nombre) ?? Engine.AllObjects().FirstOrDefault(o => o.name == nombre);
            if (go == null) return "no object " + nombre;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(go.name + " at " + go.transform.position + " active " + go.activeInHierarchy);
            foreach (Component c in Engine.Components(go))
            {
                sb.Append("  " + c.GetType().Name + ":");
                Type t = c.GetType();
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (Simple(f.FieldType)) sb.Append(" " + f.Name + "=" + Texto(f.GetValue(c)));
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    if (Simple(p.PropertyType) && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(UnityEngine.Object) && p.DeclaringType != typeof(Component))
                        sb.Append(" " + p.Name + "=" + Texto(p.GetValue(c)));
                    // The game's own objects (an enemy's current state) show as their kind.
                    else if (p.PropertyType.Namespace != null && p.PropertyType.Namespace.StartsWith("Assets.") && p.PropertyType.IsClass && p.GetIndexParameters().Length == 0)
                        sb.Append(" " + p.Name + "=" + (p.GetValue(c)?.GetType().Name ?? "null"));
                // Only public methods declared on the component's own class count. IsSpecialName
                // drops the get_ property accessors already listed above. Invoking the rest runs
                // game code.
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (m.Name.StartsWith("get") && m.GetParameters().Length == 0 && Simple(m.ReturnType) && !m.IsSpecialName)
                        sb.Append(" " + m.Name + "()=" + Texto(m.Invoke(c, null)));
                if (c is Animation an) sb.Append(" playing=" + string.Join("|", an.Playing()));
                sb.AppendLine();
            }
            return sb.ToString().TrimEnd();
        }

        static bool Simple(Type t) { return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector3); }
        /// <summary>
        /// Floats print invariantly with at most two decimals: 1.5 gives "1.5", 3 gives "3", 0.126
        /// gives "0.13".
        /// </summary>
        static string Texto(object v) { return v is float f ? f.ToString("0.##", CultureInfo.InvariantCulture) : v == null ? "null" : v.ToString(); }

        /// <summary>Runs one typed line. Returns false for quit.</summary>
        public static bool Ejecutar(string linea, out string respuesta)
        {
            respuesta = null;
            // A null separator splits on any whitespace and empty entries are dropped: "  mouse 10
            // 20 " gives mouse, 10, 20.
            string[] p = linea.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0) { respuesta = Uso; return true; }
            try
            {
                switch (p[0].ToLowerInvariant())
                {
                    // Quit runs no frame and builds no report, leaving respuesta null.
                    case "quit": return false;
                    case "mouse": Raton(Num(p[1]), Num(p[2])); Frames(1); break;
                    case "point": Apuntar(new Vector3(Num(p[1]), Num(p[2]), Num(p[3]))); Frames(1); break;
                    case "click": Click(0); break;
                    case "rclick": Click(1); break;
                    case "dclick": DobleClick(); break;
                    case "key": Tecla(string.Join(" ", p.Skip(1))); break;
                    case "hold": Input.PressKey(Input.Parse(string.Join(" ", p.Skip(1)))); Frames(1); break;
                    case "release": Input.ReleaseKey(Input.Parse(string.Join(" ", p.Skip(1)))); Frames(1); break;
                    case "wheel": Input.SetAxis("Mouse ScrollWheel", Num(p[1])); Frames(1); break;
                    case "frames": Frames(int.Parse(p[1], CultureInfo.InvariantCulture)); break;
                    // Show runs no frame and skips Informe, so the log is not cleared.
                    case "show": respuesta = Mostrar(string.Join(" ", p.Skip(1))); return true;
                    case "slots": Ranuras(p); break;
                    default: respuesta = Uso; return true;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException)
            {
                respuesta = Uso;
                return true;
            }
            respuesta = Informe();
            // A command whose frames made the game ask to quit returns false after its report.
            return !Engine.QuitAsked;
        }

        /// <summary>
        /// Sets a character's four item slots while the game runs, as the inspector sets them
        /// (GameData.tSlotsP1..3, in place: the scripts keep those arrays). Nothing changes unless
        /// all of the line reads.
        /// </summary>
        static void Ranuras(string[] p)
        {
            // p[1] is read before the length check; a bare "slots" throws
            // IndexOutOfRangeException, which Ejecutar catches. Six words means the command, the
            // character and four items.
            int jugador = int.Parse(p[1], CultureInfo.InvariantCulture);
            if (p.Length != 6 || jugador < 1 || jugador > 3) throw new ArgumentException("slots");
            // Item names match tipoItem names case-insensitively. ToArray resolves all four before
            // any slot is written, so one bad name leaves every slot unchanged.
            tipoItem[] items = p.Skip(2).Select(n => Enum.GetValues<tipoItem>().First(t => t.ToString().Equals(n, StringComparison.OrdinalIgnoreCase))).ToArray();
            GameData datos = GameObject.Find("GameManager").GetComponent<GameData>();
            tipoItem[] ranuras = jugador == 1 ? datos.tSlotsP1 : jugador == 2 ? datos.tSlotsP2 : datos.tSlotsP3;
            // Copies into the existing array rather than replacing it, so components holding that
            // array see the new items.
            items.CopyTo(ranuras, 0);
        }

        /// <summary>
        /// Invariant culture, so "1.5" reads the same on every locale, while "1,5" throws
        /// FormatException.
        /// </summary>
        static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
