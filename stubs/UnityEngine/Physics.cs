// Engine stand-in (not the Unity engine): colliders as world bounds, and ray and overlap queries
// against them that honour the layer mask they are given. No physics simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        protected virtual Vector3 LocalSize { get { return Vector3.one; } }

        /// <summary>The world box around the collider, its rotation and scale taken in.</summary>
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 h = Vector3.Scale(LocalSize, t.lossyScale) * 0.5f;
                Quaternion r = t.rotation;
                Vector3 ext = Vector3.zero;
                foreach (Vector3 eje in new[] { new Vector3(h.x, 0, 0), new Vector3(0, h.y, 0), new Vector3(0, 0, h.z) })
                {
                    Vector3 e = r * eje;
                    ext += new Vector3(Mathf.Abs(e.x), Mathf.Abs(e.y), Mathf.Abs(e.z));
                }
                return new Bounds(t.TransformPoint(LocalCenter), ext * 2f);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        protected override Vector3 LocalCenter { get { return center; } }
        protected override Vector3 LocalSize { get { return size; } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        protected override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// In this stub a sphere's bounds are its diameter box scaled per axis by lossyScale and
        /// then rotated. Unity scales a sphere collider's radius by the largest absolute scale
        /// axis, and its bounds stay a sphere's box under any rotation.
        /// </summary>
        protected override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        protected override Vector3 LocalCenter { get { return center; } }
        /// <summary>
        /// This stub has no direction setting, so the capsule always lies along local Y. In Unity a
        /// capsule can lie along X, Y or Z.
        /// </summary>
        protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); } }
    }

    /// <summary>A mesh collider stands as the unit box of its transform.</summary>
    public class MeshCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct LayerMask
    {
        public int value;
        static readonly string[] nombres = new string[32];

        static LayerMask() { DefaultLayers(); }
        internal static void DefaultLayers()
        {
            for (int i = 0; i < 32; i++) nombres[i] = null;
            nombres[0] = "Default"; nombres[1] = "TransparentFX"; nombres[2] = "Ignore Raycast"; nombres[4] = "Water"; nombres[5] = "UI";
        }

        /// <summary>Names a user layer, as the project's settings do.</summary>
        public static void SetLayerName(int layer, string name) { nombres[layer] = name; }
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < 32; i++) if (nombres[i] == layerName) return i;
            return -1;
        }
        public static string LayerToName(int layer) { return nombres[layer] ?? ""; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = ~0;
        static readonly HashSet<(int, int)> ignoradas = new HashSet<(int, int)>();

        internal static void Reset() { ignoradas.Clear(); LayerMask.DefaultLayers(); }

        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        /// <summary>
        /// In this stub the pair is only recorded for GetIgnoreLayerCollision. No query here reads
        /// it, and nothing is simulated. In Unity it stops colliders on the two layers from
        /// colliding.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore) { ignoradas.Add((layer1, layer2)); ignoradas.Add((layer2, layer1)); }
            else { ignoradas.Remove((layer1, layer2)); ignoradas.Remove((layer2, layer1)); }
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignoradas.Contains((layer1, layer2)); }

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in Engine.Objects())
                if (go.activeInHierarchy && go.layer >= 0 && (layerMask & (1 << go.layer)) != 0)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled) yield return col;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            float mejor = maxDistance;
            foreach (Collider c in Colliders(layerMask))
            {
                Bounds b = c.bounds;
                float d;
                // As in the engine, a ray does not hit a collider it starts inside, nor one whose
                // surface it starts on and leaves.
                if (Dentro(b, ray.origin) || (b.Contains(ray.origin) && !Dentro(b, ray.origin + ray.direction.normalized * 1e-3f))) continue;
                // The stub tests the ray against each collider's world box. Unity tests the
                // collider's real shape, so rays near the corners of spheres and capsules can hit
                // here where they miss in Unity.
                if (b.IntersectRay(ray, out d) && d <= mejor)
                {
                    mejor = d;
                    hit = true;
                    Vector3 p = ray.GetPoint(d);
                    hitInfo = new RaycastHit { collider = c, point = p, distance = d, normal = Normal(b, p) };
                }
            }
            return hit;
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit h;
            return Raycast(origin, direction, out h, maxDistance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return Raycast(origin, direction, maxDistance, DefaultRaycastLayers); }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), layerMask);
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }
        public static bool Linecast(Vector3 start, Vector3 end) { RaycastHit h; return Linecast(start, end, out h, DefaultRaycastLayers); }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { RaycastHit h; return Linecast(start, end, out h, layerMask); }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> l = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
                if ((c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius) l.Add(c);
            return l.ToArray();
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }

        /// <summary>The top of the highest solid collider (of the mask's layers) under a point falling from desde.y to hasta.</summary>
        internal static bool Apoyo(GameObject cuerpo, Vector3 desde, float hasta, out float y, int mascara = AllLayers)
        {
            y = float.NegativeInfinity;
            foreach (Collider c in Colliders(mascara))
            {
                if (c.isTrigger || c.transform.root == cuerpo.transform.root) continue;
                Bounds b = c.bounds;
                float tope = b.max.y;
                if (desde.x >= b.min.x && desde.x <= b.max.x && desde.z >= b.min.z && desde.z <= b.max.z && tope <= desde.y + 1e-3f && tope >= hasta && tope > y) y = tope;
            }
            return y > float.NegativeInfinity;
        }

        static bool Dentro(Bounds b, Vector3 p)
        {
            Vector3 lo = b.min, hi = b.max;
            return p.x > lo.x && p.x < hi.x && p.y > lo.y && p.y < hi.y && p.z > lo.z && p.z < hi.z;
        }

        static Vector3 Normal(Bounds b, Vector3 p)
        {
            Vector3 d = p - b.center, e = b.extents;
            float nx = e.x > 0 ? Mathf.Abs(d.x) / e.x : 0, ny = e.y > 0 ? Mathf.Abs(d.y) / e.y : 0, nz = e.z > 0 ? Mathf.Abs(d.z) / e.z : 0;
            if (nx >= ny && nx >= nz) return new Vector3(Mathf.Sign(d.x), 0, 0);
            if (ny >= nz) return new Vector3(0, Mathf.Sign(d.y), 0);
            return new Vector3(0, 0, Mathf.Sign(d.z));
        }
    }
}
