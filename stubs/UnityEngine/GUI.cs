// Engine stand-in (not the Unity engine): immediate-mode GUI that records what was drawn, and the
// asset types the scripts hold (textures, clips, materials).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public static class GUI
    {
        /// <summary>One thing drawn in the last frame: a button or a texture, its rect and texture name.</summary>
        public class Drawn
        {
            public bool button;
            public Rect rect;
            public string texture;
        }

        public static Color color = Color.white;
        internal static bool repaint;
        static List<Drawn> dibujados = new List<Drawn>(), anteriores = new List<Drawn>();

        /// <summary>What the last frame drew, in order.</summary>
        public static IReadOnlyList<Drawn> LastFrame { get { return anteriores; } }

        internal static void Reset() { color = Color.white; dibujados.Clear(); anteriores.Clear(); pase = null; caliente = -1; }
        internal static void BeginFrame() { dibujados = new List<Drawn>(); }
        /// <summary>Once the frame's OnGUI calls are done, what they drew is the last frame's.</summary>
        internal static void EndFrame() { anteriores = dibujados; }

        public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image, scaleMode, true, 0f); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image, scaleMode, alphaBlend, 0f); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            if (repaint) dibujados.Add(new Drawn { rect = position, texture = image == null ? "" : image.name });
        }

        // A button's control id is its place among the buttons of an event's OnGUI pass; the hot
        // one took the last press.
        static Event pase;
        static int siguiente, caliente = -1;

        /// <summary>
        /// As in the engine: a press inside the rect (GUI y runs down) makes the button hot and is
        /// used, and the release that ends it is used too and returns true when inside the rect.
        /// Any mouse button counts. OnGUI code later in the pass sees the used event as Used.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Texture2D fondo = style == null || style.normal == null ? null : style.normal.background;
            if (repaint) dibujados.Add(new Drawn { button = true, rect = position, texture = fondo == null ? text : fondo.name });
            Event e = Event.current;
            if (e == null) return false;
            if (e != pase)
            {
                pase = e;
                siguiente = 0;
                if (e.type == EventType.MouseDown) caliente = -1;
            }
            int id = siguiente++;
            if (e.type == EventType.MouseDown && position.Contains(e.mousePosition)) { caliente = id; e.Use(); }
            else if (e.type == EventType.MouseUp && caliente == id) { caliente = -1; e.Use(); return position.Contains(e.mousePosition); }
            return false;
        }
        public static bool Button(Rect position, string text) { return Button(position, text, null); }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
    }

    public class Texture : Object
    {
        public int width = 1, height = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A movie placeholder: it plays for `duration` seconds of game time, then ends.</summary>
    public class MovieTexture : Texture
    {
        public float duration = 3f;
        float inicio = -1f;
        public void Play() { inicio = Time.time; }
        public bool isPlaying { get { return inicio >= 0f && Time.time - inicio < duration; } }
    }

    /// <summary>A sound placeholder: a blank clip lasts a default length, as a blank animation clip does.</summary>
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }
}
