using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Fills the asset fields that the scene's inspector would fill (textures, styles, clips,
    /// movies, materials, prefabs) with blank placeholders named after the field.
    /// </summary>
    public static class Placeholders
    {
        /// <summary>Length given to an empty array of textures or clips.</summary>
        public const int LargoTablas = 8;

        public static void Fill(GameObject go)
        {
            foreach (Component c in go.GetComponentsInChildren<Component>(true)) Fill(c);
        }

        public static void Fill(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.IsInitOnly) continue;
                object v = f.GetValue(c);
                if (f.IsDefined(typeof(HideInInspector), false))
                {
                    // The engine still makes a hidden style, with nothing drawn in it, and an empty array.
                    if (v == null && f.FieldType == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
                    if (v == null && f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    continue;
                }
                Type t = f.FieldType;
                if (t.IsArray && t.GetElementType() != typeof(GameObject) && Asset(t.GetElementType(), "x") != null && (v == null || ((Array)v).Length == 0 || ((Array)v).GetValue(0) == null))
                {
                    int n = v == null || ((Array)v).Length == 0 ? LargoTablas : ((Array)v).Length;
                    Array a = Array.CreateInstance(t.GetElementType(), n);
                    for (int i = 0; i < n; i++) a.SetValue(Asset(t.GetElementType(), f.Name + i), i);
                    f.SetValue(c, a);
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && t.GetGenericArguments()[0] != typeof(GameObject)
                         && Asset(t.GetGenericArguments()[0], "x") != null && (v == null || ((IList)v).Count == 0))
                {
                    // A list of textures (one per item count) gets LargoTablas placeholders too.
                    IList l = (IList)Activator.CreateInstance(t);
                    for (int i = 0; i < LargoTablas; i++) l.Add(Asset(t.GetGenericArguments()[0], f.Name + i));
                    f.SetValue(c, l);
                }
                else if (v == null || (v is UnityEngine.Object o && !o))
                {
                    object nuevo = Asset(t, f.Name);
                    if (nuevo != null) f.SetValue(c, nuevo);
                }
            }
        }

        public static object Asset(Type t, string name)
        {
            if (t == typeof(Texture2D) || t == typeof(Texture)) return new Texture2D(1, 1) { name = name };
            if (t == typeof(MovieTexture)) return new MovieTexture { name = name };
            if (t == typeof(AudioClip)) return new AudioClip { name = name };
            if (t == typeof(Material)) return new Material { name = name };
            if (t == typeof(GUIStyle))
            {
                GUIStyle s = new GUIStyle();
                s.normal.background = new Texture2D(1, 1) { name = name };
                s.hover.background = new Texture2D(1, 1) { name = name + "_hover" };
                return s;
            }
            if (t == typeof(GameObject)) return Prefab(name);
            return null;
        }

        /// <summary>A blank prefab: an empty object with a particle system, as the effects are.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject p = Engine.NewPrefab(name);
            p.AddComponent<ParticleSystem>();
            return p;
        }
    }
}
