// Engine stand-in (not the Unity engine): time, input, screen, application, debug and resources,
// with values the host or a test sets before a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Engine statics that the host sets before each frame. Unlike Unity, deltaTime is always Step
    /// times timeScale, added once per frame by Advance rather than measured from the real frame
    /// time, so at timeScale 0.5 each frame adds 0.01 to time.
    /// </summary>
    public static class Time
    {
        /// <summary>The stand-in's fixed frame step, before timeScale.</summary>
        public const float Step = 0.02f;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = Step;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        internal static void Reset() { timeScale = 1f; fixedDeltaTime = Step; deltaTime = 0f; time = 0f; }
        internal static void Advance() { deltaTime = Step * timeScale; time += deltaTime; }
    }

    /// <summary>
    /// Only a subset of keys, numbered from 0 in order. Unity's KeyCode values follow character
    /// codes (A is 97 there), so casts between ints and keys differ.
    /// </summary>
    public enum KeyCode
    {
        None, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Escape, Space, Return, Tab, LeftShift, RightShift, LeftControl, RightControl, LeftAlt,
        UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] botones = new bool[3], botonesDown = new bool[3], botonesUp = new bool[3];
        static readonly Dictionary<string, float> ejes = new Dictionary<string, float>();
        static readonly List<Event> eventos = new List<Event>();
        public static Vector3 mousePosition;
        static Vector3 anterior;

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); ejes.Clear(); eventos.Clear(); mousePosition = anterior = Vector3.zero;
            for (int i = 0; i < 3; i++) botones[i] = botonesDown[i] = botonesUp[i] = false;
        }

        // Set by the host or a test before a frame.
        // As in the engine, the mouse buttons are keys too (Mouse0..Mouse2).
        public static void PressKey(KeyCode k)
        {
            if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2) { PressMouse(k - KeyCode.Mouse0, 1); return; }
            if (held.Add(k)) down.Add(k);
            eventos.Add(new Event { type = EventType.KeyDown, keyCode = k });
        }
        public static void ReleaseKey(KeyCode k)
        {
            if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse2) { ReleaseMouse(k - KeyCode.Mouse0); return; }
            if (held.Remove(k)) up.Add(k);
            eventos.Add(new Event { type = EventType.KeyUp, keyCode = k });
        }
        public static void PressMouse(int button, int clickCount)
        {
            // The press happens where the mouse is: a move before it is no drag.
            botones[button] = true; botonesDown[button] = true; anterior = mousePosition;
            eventos.Add(new Event { type = EventType.MouseDown, button = button, clickCount = clickCount, mousePosition = GuiPoint() });
        }
        public static void ReleaseMouse(int button)
        {
            botones[button] = false; botonesUp[button] = true;
            eventos.Add(new Event { type = EventType.MouseUp, button = button, clickCount = 1, mousePosition = GuiPoint() });
        }
        public static void SetAxis(string name, float value) { ejes[name] = value; }
        static Vector2 GuiPoint() { return new Vector2(mousePosition.x, Screen.height - mousePosition.y); }

        internal static List<Event> FrameEvents() { return new List<Event>(eventos); }
        internal static void EndFrame()
        {
            down.Clear(); up.Clear(); eventos.Clear(); ejes.Clear(); anterior = mousePosition;
            for (int i = 0; i < 3; i++) botonesDown[i] = botonesUp[i] = false;
        }

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKey(string name) { return held.Contains(Parse(name)); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return up.Contains(k); }
        public static bool GetMouseButton(int b) { return botones[b]; }
        public static bool GetMouseButtonDown(int b) { return botonesDown[b]; }
        public static bool GetMouseButtonUp(int b) { return botonesUp[b]; }
        /// <summary>An axis set this frame; else "Mouse X"/"Mouse Y" follow the mouse's move since the last frame.</summary>
        public static float GetAxis(string name)
        {
            float v;
            if (ejes.TryGetValue(name, out v)) return v;
            if (name == "Mouse X") return (mousePosition.x - anterior.x) * 0.1f;
            if (name == "Mouse Y") return (mousePosition.y - anterior.y) * 0.1f;
            // A name that is neither set this frame nor a mouse axis gives 0 here, whereas Unity
            // throws an ArgumentException for an axis that is not set up.
            return 0f;
        }

        /// <summary>A key by its KeyCode name or its engine name ("1", "escape", "left shift").</summary>
        public static KeyCode Parse(string name)
        {
            KeyCode k;
            string n = name.Replace(" ", "");
            if (n.Length == 1 && char.IsDigit(n[0])) n = "Alpha" + n;
            if (Enum.TryParse(n, true, out k)) return k;
            if (n.StartsWith("left", StringComparison.OrdinalIgnoreCase) || n.StartsWith("right", StringComparison.OrdinalIgnoreCase))
                if (Enum.TryParse(n.Replace("ctrl", "Control"), true, out k)) return k;
            throw new ArgumentException("Unknown key " + name);
        }
    }

    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, Used }

    public class Event
    {
        public EventType type;
        public int button;
        public int clickCount;
        public KeyCode keyCode;
        public Vector2 mousePosition;
        public static Event current;
        /// <summary>Marks the event as used: later OnGUI code in the pass sees EventType.Used.</summary>
        public void Use() { type = EventType.Used; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, writable 800 by 600 values, unlike Unity, where these report the real window
        /// size.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        /// <summary>The cursor texture set last (the stand-in keeps it so it can be shown).</summary>
        public static Texture2D current;
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isLoadingLevel { get; internal set; }
        public static void LoadLevel(string name) { Engine.nivelPendiente = name; isLoadingLevel = true; }
        public static void Quit() { Engine.QuitAsked = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.Add(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Log.Add("Warning: " + message); }
        public static void LogError(object message) { Engine.Log.Add("Error: " + message); }
        /// <summary>
        /// Empty here, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Resources
    {
        /// <summary>Returns a blank placeholder named after the path.</summary>
        public static Object Load(string path) { return Engine.NewPrefab(path); }
    }
}
