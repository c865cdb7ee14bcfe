// Engine stand-in (not the Unity engine and not one of its types): the scene list and the frame
// loop that the host and the tests drive, one call per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objetos = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendientes = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> metodos = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly HashSet<(Collider, Collider)> contactos = new HashSet<(Collider, Collider)>();
        static int construyendo;
        internal static string nivelPendiente;

        /// <summary>Scene builders by scene name, called when that level loads.</summary>
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();
        /// <summary>What the scripts logged since the last call of TakeLog.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool QuitAsked;
        public static int FrameCount;

        /// <summary>Clears the whole world, input and time: a fresh start.</summary>
        public static void Reset()
        {
            // The old world's objects are destroyed, so references the scripts keep in statics
            // compare equal to null, as after the engine unloads them.
            foreach (GameObject go in objetos.ToList()) DestroyNow(go);
            objetos.Clear(); pendientes.Clear(); contactos.Clear(); Log.Clear();
            nivelPendiente = null; construyendo = 0; QuitAsked = false; FrameCount = 0;
            Application.loadedLevelName = ""; Application.isLoadingLevel = false;
            Time.Reset(); Input.Reset(); GUI.Reset(); Physics.Reset(); Random.seed = 0;
        }

        /// <summary>Loads a scene at once: its builder runs, then every new component wakes, as when the engine deserializes a scene.</summary>
        public static void LoadScene(string name)
        {
            Application.loadedLevelName = name;
            Application.isLoadingLevel = true;
            Action builder;
            if (!SceneBuilders.TryGetValue(name, out builder)) throw new ArgumentException("No builder for scene " + name);
            Build(builder);
            Application.isLoadingLevel = false;
        }

        /// <summary>Runs code that builds objects, waking their components only once it is done.</summary>
        public static void Build(Action builder)
        {
            construyendo++;
            try { builder(); }
            finally { construyendo--; }
            if (construyendo == 0) foreach (GameObject go in Objects()) if (go.activeInHierarchy) AwakeComponents(go);
        }

        internal static void Register(GameObject go) { objetos.Add(go); }

        /// <summary>A prefab: an object kept outside the scene, for Instantiate to copy.</summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name) { asset = true };
            objetos.Remove(go);
            return go;
        }
        internal static IEnumerable<GameObject> Objects() { return objetos.Where(o => !o.destroyed).ToList(); }
        public static GameObject[] AllObjects() { return Objects().ToArray(); }
        public static Component[] Components(GameObject go) { return go.components.Where(c => !c.destroyed).ToArray(); }

        internal static Type FindType(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in SafeTypes(a))
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
            return null;
        }
        static Type[] SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        internal static void Added(Component c)
        {
            if (construyendo == 0 && !c.gameObject.asset && c.gameObject.activeInHierarchy) Awake(c);
        }
        internal static void AwakeTree(GameObject go)
        {
            if (construyendo > 0) return;
            foreach (Component c in Tree(go, false).ToList()) Awake(c);
        }
        static void AwakeComponents(GameObject go) { foreach (Component c in go.components.ToList()) Awake(c); }
        static void Awake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.awoken || !mb) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static IEnumerable<Component> Tree(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            foreach (Component c in go.components.ToList()) if (!c.destroyed) yield return c;
            foreach (Transform h in go.transform.hijos.ToList())
                if (!h.go.destroyed)
                    foreach (Component c in Tree(h.go, includeInactive)) yield return c;
        }

        static MethodInfo Metodo(Type t, string name)
        {
            Dictionary<string, MethodInfo> m;
            if (!metodos.TryGetValue(t, out m)) metodos[t] = m = new Dictionary<string, MethodInfo>();
            MethodInfo mi;
            if (!m.TryGetValue(name, out mi))
            {
                for (Type b = t; b != null && mi == null; b = b.BaseType)
                    mi = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                m[name] = mi;
            }
            return mi;
        }

        internal static bool Call(Component c, string name, object arg = null)
        {
            MethodInfo mi = Metodo(c.GetType(), name);
            if (mi == null) return false;
            // As in the engine, an exception in a script is logged and the frame goes on.
            try { mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e)
            {
                Exception x = e.InnerException;
                string donde = (x.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Contains(" in ")) ?? "";
                Log.Add("Exception: " + x.GetType().Name + ": " + x.Message + " " + donde.Trim());
            }
            return true;
        }

        internal static bool Send(GameObject go, string name, object arg)
        {
            bool any = false;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour && !c.destroyed) any |= Call(c, name, arg);
            return any;
        }

        static List<MonoBehaviour> Vivos()
        {
            List<MonoBehaviour> l = new List<MonoBehaviour>();
            foreach (GameObject go in Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) l.Add(mb);
            return l;
        }

        static void Phase(string name)
        {
            foreach (MonoBehaviour mb in Vivos())
            {
                if (!mb || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                if (!mb.awoken) Awake(mb);
                if (!mb.started) { mb.started = true; Call(mb, "Start"); }
                if (name != null && mb && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, name);
            }
        }

        /// <summary>Runs one frame: Start, FixedUpdate, triggers, Update, agents and animations, LateUpdate, OnGUI, destroys, a pending load.</summary>
        public static void Step()
        {
            Time.Advance();
            Phase(null);
            // FixedUpdate runs once per Step, and bodies move by deltaTime; Unity runs FixedUpdate
            // on its fixed timestep, so zero, one or several times in a frame.
            Phase("FixedUpdate");
            foreach (GameObject go in Objects())
                if (go.activeInHierarchy && go.rigidbody != null) go.rigidbody.Tick(Time.deltaTime);
            Triggers();
            Phase("Update");
            foreach (GameObject go in Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                    {
                        // As in the engine, a disabled agent leaves the navmesh and loses its path.
                        if (c is NavMeshAgent a) { if (a.enabled) a.Tick(Time.deltaTime); else a.ResetPath(); }
                        if (c is Animation an && an.enabled) an.Tick(Time.deltaTime);
                    }
            Phase("LateUpdate");
            GUI.BeginFrame();
            // As in the engine, OnGUI runs for the layout, for each input event, then to repaint.
            IEnumerable<Event> eventos = new[] { new Event { type = EventType.Layout } }.Concat(Input.FrameEvents()).Concat(new[] { new Event { type = EventType.Repaint } });
            foreach (Event e in eventos)
            {
                Event.current = e;
                GUI.repaint = e.type == EventType.Repaint;
                foreach (MonoBehaviour mb in Vivos()) if (mb.started) Call(mb, "OnGUI");
            }
            Event.current = null;
            GUI.EndFrame();
            EndOfFrame();
            Input.EndFrame();
            FrameCount++;
        }

        static void EndOfFrame()
        {
            foreach (var p in pendientes.ToList())
                if (p.Value <= Time.time) { pendientes.Remove(p); DestroyNow(p.Key); }
            if (nivelPendiente != null)
            {
                string nivel = nivelPendiente;
                nivelPendiente = null;
                foreach (GameObject go in Objects())
                    if (!go.transform.root.gameObject.keptOnLoad) DestroyNow(go);
                LoadScene(nivel);
            }
        }

        internal static void ScheduleDestroy(Object obj, float t) { pendientes.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.destroyed) return;
                foreach (Transform h in go.transform.hijos.ToList()) DestroyNow(h.gameObject);
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.hijos.Remove(go.transform);
                objetos.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) DestroyNow(c.gameObject);
                else { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            else if (obj != null) obj.destroyed = true;
        }

        // Triggers: overlapping collider bounds where one side is a trigger.
        static void Triggers()
        {
            List<Collider> cols = new List<Collider>();
            foreach (GameObject go in Objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is Collider col && col.enabled) cols.Add(col);
            HashSet<(Collider, Collider)> ahora = new HashSet<(Collider, Collider)>();
            Bounds[] cajas = cols.Select(c => c.bounds).ToArray();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // A pair needs only a trigger on one side here; Unity also needs a Rigidbody
                    // on one of the two objects before it sends trigger messages.
                    if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject) continue;
                    // Overlap is tested on axis-aligned bounds, so a sphere or a rotated box can
                    // trigger near its corners; Unity tests the colliders' real shapes.
                    if (!cajas[i].Intersects(cajas[j])) continue;
                    if (Physics.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
                    ahora.Add((a, b));
                }
            foreach (var par in ahora)
            {
                string m = contactos.Contains(par) ? "OnTriggerStay" : "OnTriggerEnter";
                if (par.Item1 && par.Item2) Send(par.Item1.gameObject, m, par.Item2);
                if (par.Item1 && par.Item2) Send(par.Item2.gameObject, m, par.Item1);
            }
            foreach (var par in contactos.Where(p => !ahora.Contains(p)).ToList())
            {
                if (par.Item1 && par.Item2 && par.Item1.gameObject.activeInHierarchy) Send(par.Item1.gameObject, "OnTriggerExit", par.Item2);
                if (par.Item1 && par.Item2 && par.Item2.gameObject.activeInHierarchy) Send(par.Item2.gameObject, "OnTriggerExit", par.Item1);
            }
            contactos.Clear();
            contactos.UnionWith(ahora);
        }

        // Instantiate: a deep copy of the object, its children and its components' fields.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original;
            Dictionary<object, object> mapa = new Dictionary<object, object>();
            GameObject copia;
            construyendo++;
            try { copia = CopyTree(src, null, mapa); }
            finally { construyendo--; }
            foreach (var par in mapa.ToList())
                if (par.Key is Component c && !(c is Transform)) CopyFields(c, (Component)par.Value, mapa);
            copia.transform.parent = null;
            copia.keptOnLoad = false;
            copia.name = src.name + "(Clone)";
            if (position.HasValue) copia.transform.position = position.Value;
            if (rotation.HasValue) copia.transform.rotation = rotation.Value;
            if (construyendo == 0) foreach (Component c in Tree(copia, false).ToList()) Awake(c);
            return original is Component ? (Object)mapa[original] : copia;
        }

        static GameObject CopyTree(GameObject src, Transform padre, Dictionary<object, object> mapa)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activo = src.activo };
            mapa[src] = go;
            Transform t = go.transform;
            t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
            if (padre != null) { t.parent = padre; t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; }
            mapa[src.transform] = t;
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = go;
                    go.components.Add(n);
                    mapa[c] = n;
                }
            foreach (Transform h in src.transform.hijos) CopyTree(h.gameObject, t, mapa);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> mapa)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "awoken" || f.Name == "started") continue;
                    // As the engine serializes them, a script's copy takes its public fields only;
                    // its private fields keep what its constructor gives them.
                    if (t.Assembly != typeof(Engine).Assembly && (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute), false))) continue;
                    // Private fields marked SerializeField are skipped too; Unity copies those
                    // along with the public ones.
                    f.SetValue(to, Remap(f.GetValue(from), mapa));
                }
        }

        static object Remap(object v, Dictionary<object, object> mapa)
        {
            if (v == null) return null;
            object m;
            if (mapa.TryGetValue(v, out m)) return m;
            if (v is Array arr && !arr.GetType().GetElementType().IsValueType)
            {
                Array n = (Array)arr.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), mapa), i);
                return n;
            }
            if (v is Array arr2) return arr2.Clone();
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in list) n.Add(Remap(o, mapa));
                return n;
            }
            // Any other object is shared by the original and the copy, so a Dictionary or an
            // instance of a plain serializable class is the same object in both; Unity deep-copies
            // serializable classes and leaves a clone's Dictionary field at its initial value.
            return v;
        }
    }
}
