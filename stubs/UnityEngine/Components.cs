// Engine stand-in (not the Unity engine): the built-in components the scripts read and drive:
// animation, audio, particles, renderers, rigidbody and camera. Nothing is rendered or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public string name;
        public float length = 1f;
        public float speed = 1f;
        public float time;
        public WrapMode wrapMode;
        internal bool enabled;
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
    }

    /// <summary>Named clips; a clip the scene does not hold is a blank placeholder of default length.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        public WrapMode wrapMode;
        public string clipInicial;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // A name with no clip gets a new blank state here and never null; Unity gives null
                // for a clip the Animation does not hold.
                if (!clips.TryGetValue(name, out s)) clips[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
                return s;
            }
        }
        public bool IsPlaying(string name) { AnimationState s; return clips.TryGetValue(name, out s) && s.enabled; }
        public bool Play() { return clipInicial != null && Play(clipInicial); }
        public bool Play(string name)
        {
            foreach (AnimationState s in clips.Values) s.enabled = false;
            AnimationState a = this[name];
            if (!a.enabled) a.time = 0f;
            a.enabled = true;
            return true;
        }
        /// <summary>
        /// This switches clips at once with no blend, unlike Unity, which fades over 0.3 seconds by
        /// default.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void Stop() { foreach (AnimationState s in clips.Values) { s.enabled = false; s.time = 0f; } }
        public void Rewind(string name) { this[name].time = 0f; }

        /// <summary>The names of the clips playing now (for the host's display).</summary>
        public string[] Playing() { return clips.Values.Where(s => s.enabled).Select(s => s.name).ToArray(); }

        internal void Tick(float dt)
        {
            foreach (AnimationState s in clips.Values.Where(c => c.enabled).ToList())
            {
                s.time += dt * s.speed;
                WrapMode w = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                // PingPong wraps like Loop here, starting over from 0; Unity plays a PingPong clip
                // forward and then back.
                if (w == WrapMode.Loop || w == WrapMode.PingPong) { if (s.time >= s.length) s.time -= s.length; }
                else if (w == WrapMode.ClampForever) { if (s.time > s.length) s.time = s.length; }
                else if (s.time >= s.length) { s.enabled = false; s.time = 0f; }
            }
        }
    }

    public class Animator : Behaviour { }

    public class AudioListener : Behaviour { }
    public class GUILayer : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float minDistance = 1f, maxDistance = 500f, pan;
        float inicio = -1f;
        /// <summary>Played and not stopped: a looping source plays on, another until its clip's length of game time has passed.</summary>
        public bool isPlaying { get { return inicio >= 0f && clip != null && (loop || Time.time - inicio < clip.length); } }
        public void Play() { inicio = Time.time; }
        public void Stop() { inicio = -1f; }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Hijos(withChildren)) p.isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Hijos(withChildren)) p.isPlaying = false; }
        /// <summary>
        /// Pause acts as Stop here, and Clear does nothing; in Unity, Pause freezes the live
        /// particles and Clear removes them.
        /// </summary>
        public void Pause() { isPlaying = false; }
        public void Pause(bool withChildren) { Stop(withChildren); }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        ParticleSystem[] Hijos(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        /// <summary>
        /// Both names reach one Material here; in Unity, reading material gives the renderer its
        /// own copy, unlike sharedMaterial.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class Projector : Behaviour { }

    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public float drag;
        public bool freezeRotation, isKinematic, useGravity = true;
        public RigidbodyInterpolation interpolation;
        public float mass = 1f;
        public Vector3 velocity;
        public void AddForce(Vector3 force) { velocity += force / mass * Time.fixedDeltaTime; }

        // A body that is not kinematic moves by its velocity, falls with gravity, slows with its
        // drag and rests on the solid collider under it; no collisions beyond that.
        internal void Tick(float dt)
        {
            if (isKinematic || dt <= 0f) return;
            if (useGravity) velocity += new Vector3(0f, -9.81f, 0f) * dt;
            velocity *= Mathf.Clamp01(1f - drag * dt);
            Vector3 p = transform.position;
            Vector3 siguiente = p + velocity * dt;
            float apoyo;
            if (velocity.y <= 0f && Physics.Apoyo(gameObject, p, siguiente.y, out apoyo)) { siguiente.y = apoyo; velocity.y = 0f; }
            transform.position = siguiente;
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float fieldOfView = 60f;

        /// <summary>The enabled camera tagged MainCamera, else the first enabled camera of an active object.</summary>
        public static Camera main
        {
            get
            {
                // Unlike Unity, which returns null when no enabled camera is tagged MainCamera,
                // this falls back to another enabled camera.
                Camera primera = null;
                foreach (GameObject go in Engine.Objects())
                    if (go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c == null || !c.enabled) continue;
                        if (go.tag == "MainCamera") return c;
                        if (primera == null) primera = c;
                    }
                return primera;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float x = (2f * position.x / Screen.width - 1f) * tan * aspect;
            float y = (2f * position.y / Screen.height - 1f) * tan;
            Vector3 dir = transform.rotation * new Vector3(x, y, 1f);
            return new Ray(transform.position, dir);
        }

        /// <summary>Where a world point falls on the screen (the host aims the mouse with it).</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((v.x / (v.z * tan * aspect) + 1f) * 0.5f * Screen.width, (v.y / (v.z * tan) + 1f) * 0.5f * Screen.height, v.z);
        }
    }
}
