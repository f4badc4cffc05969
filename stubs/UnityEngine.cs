// Stand-in for the Unity engine (UnityEngine): only the members that src/ and the example host
// call. Objects live in the one loaded scene; EngineLoop (at the bottom) builds scenes and steps
// the frames as Unity's player loop would for these scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineLoop.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public static GameObject Find(string name)
        {
            // The name is matched exactly, so a name containing '/' is looked up as it stands,
            // whereas Unity reads it as a path through the hierarchy.
            return EngineLoop.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
            {
                EngineLoop.Enable(component);
            }
            return component;
        }

        public void SetActive(bool value)
        {
            // Unity sends OnEnable or OnDisable to every object below this one whose state changes.
            List<GameObject> below = EngineLoop.Objects.Where(o => o.IsUnder(this)).ToList();
            List<bool> before = below.Select(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            for (int i = 0; i < below.Count; i++)
            {
                if (below[i].activeInHierarchy == before[i]) continue;
                foreach (Component c in below[i].components.ToList())
                {
                    if (value) EngineLoop.Enable(c); else EngineLoop.Call(c, "OnDisable");
                }
            }
        }

        bool IsUnder(GameObject other)
        {
            return this == other || (transform.parent != null && transform.parent.gameObject.IsUnder(other));
        }

        // Calls the named method, private ones too, on each script of this object: the host's way
        // to deliver contacts (OnTriggerEnter, OnCollisionEnter).
        public void SendMessage(string methodName, object value)
        {
            // A method that is missing, or that takes other parameters than the one value, is
            // silently skipped here; Unity logs an error when no script receives the message, and
            // it also calls a matching method that takes no parameters.
            foreach (Component c in components.ToList())
            {
                EngineLoop.Call(c, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Debug.Log(message);
        }

        public void Invoke(string methodName, float time)
        {
            EngineLoop.Invokes.Add(new EngineLoop.Invocation { target = this, method = methodName, time = time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.Invokes.Add(new EngineLoop.Invocation { target = this, method = methodName, time = time, repeat = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            EngineLoop.Invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A child's position does not change when its parent moves, unlike Unity, where children
        /// follow their parent's transform.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0f) { }
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }

        public override string ToString() { return "(" + x.ToString("0.##") + ", " + y.ToString("0.##") + ", " + z.ToString("0.##") + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Does nothing here; Unity clears the developer console.
        /// </summary>
        public static void ClearDeveloperConsole() { }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip)
        {
            // Only logs the clip's name, with a note when the source is muted; Unity plays the
            // clip through the source, and a muted source plays it silently.
            Debug.Log("Sound: " + clip.name + (mute ? " (muted)" : ""));
        }
    }

    public class Material : Object
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // A unit mass: an impulse adds itself to the velocity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // ForceMode.Force leaves the velocity unchanged here, while Unity applies that force
            // as acceleration over each physics step.
            if (mode == ForceMode.Impulse)
            {
                velocity = velocity + force;
            }
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }

        public Collision(Collider collider) { this.collider = collider; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    // Not part of Unity: the stand-in's player loop. The host registers a builder for each scene,
    // loads one and steps the frames, 60 a second.
    public static class EngineLoop
    {
        public const float FrameTime = 1f / 60f;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        // A tween takes the frame's scaled time and says whether it has ended.
        internal static readonly List<Func<float, bool>> Tweens = new List<Func<float, bool>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pendingScene;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float time, repeat = -1f;
        }

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        internal static void LoadScene(string name) { pendingScene = name; }

        public static void Wait(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Step();
        }

        public static void Step()
        {
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                foreach (GameObject o in Objects.ToList())
                {
                    // Scripts of the unloaded scene get OnDisable but never OnDestroy, whereas
                    // Unity also calls OnDestroy on each of them.
                    o.SetActive(false);
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                }
                Objects.Clear();
                Invokes.Clear();
                Tweens.Clear();
                builders[name]();
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            List<MonoBehaviour> scripts = Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started && s.gameObject.activeInHierarchy))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (MonoBehaviour s in scripts.Where(s => s != null && s.gameObject.activeInHierarchy))
            {
                Call(s, "Update");
            }
            foreach (Invocation i in Invokes.ToList())
            {
                i.time -= Time.deltaTime;
                if (i.time > 0f || !Invokes.Contains(i)) continue;
                if (i.repeat < 0f) Invokes.Remove(i); else i.time += i.repeat;
                Call(i.target, i.method);
            }
            Tweens.RemoveAll(tween => tween(Time.deltaTime));
        }

        internal static void Enable(Component c)
        {
            MonoBehaviour s = c as MonoBehaviour;
            if (s != null && !s.awoken)
            {
                s.awoken = true;
                Call(s, "Awake");
            }
            Call(c, "OnEnable");
        }

        internal static void Call(Component target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            m?.Invoke(target, args);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene changes before the next frame, as in Unity.
        public static void LoadScene(string sceneName) { EngineLoop.LoadScene(sceneName); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
    }
}
