// Stand-in for the Unity engine: objects, a frame loop, Invoke, coroutines, messages and scenes, written from
// what src/ calls. No physics, rendering, sound or animation: the host reports contacts and moves objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b && this == b;
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unity names the copy after the original with "(Clone)" appended and gives it the
            // original's active state. This stub keeps the bare name, always activates the copy,
            // and copies only the public and SerializeField fields of each component.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(false);
            copy.transform.position = position;
            foreach (var c in original.components.Skip(1))
            {
                var n = copy.Add(c.GetType());
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) f.SetValue(n, f.GetValue(c));
            }
            copy.SetActive(true);
            return copy;
        }
        public static void Destroy(GameObject obj, float t = 0)
        {
            if (t > 0)
            {
                Engine.timers.Add(new Engine.Timer { doomed = obj, left = t });
                return;
            }
            // Destruction happens at once here, whereas Unity's Destroy delays it until after the
            // current Update loop.
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(obj);
            Engine.StopRoutines(obj);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeSelf) (c as MonoBehaviour)?.Wake();
            return c;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value) Engine.StopRoutines(this);
            else foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Wake();
        }
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped silently; Unity's SendMessage by default
            // logs an error when it finds no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                if (activeSelf && !destroyed) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        bool awake;
        internal bool started;

        internal void Wake()
        {
            if (!awake) { awake = true; Call("Awake"); }
        }
        internal void Call(string method, object value = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (Exception e) { Console.Error.WriteLine(e.InnerException ?? e); }
        }
        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { who = this, method = methodName, left = time });
        }
        public void CancelInvoke(string methodName)
        {
            Engine.timers.RemoveAll(t => t.who == this && t.method == methodName);
        }
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(new Engine.Timer { who = this, routine = routine });
        }
    }

    /// <summary>
    /// The host's side of the engine: the scenes in build order and how to build one, the frame loop, and contacts.
    /// </summary>
    public static class Engine
    {
        public static string[] scenes;
        public static Action<string> build;
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> timers = new List<Timer>();

        internal class Timer
        {
            public MonoBehaviour who;
            public string method;
            public IEnumerator routine;
            public GameObject doomed;
            public float left;
        }

        public static void Step(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var b in live)
                if (!b.started && b.gameObject.activeSelf && b != null) { b.started = true; b.Call("Start"); }
            // FixedUpdate runs once per Step here, not on Unity's separate fixed timestep.
            foreach (var method in new[] { "FixedUpdate", "Update" })
                foreach (var b in live)
                    if (b.started && b.gameObject.activeSelf && b != null) b.Call(method);
            foreach (var t in timers.ToArray())
            {
                if ((t.left -= Time.deltaTime) > 0 || !timers.Remove(t)) continue;
                if (t.doomed != null) Object.Destroy(t.doomed);
                else if (t.routine != null) Resume(t);
                else if (t.who != null) t.who.Call(t.method);
            }
        }
        internal static void Resume(Timer t)
        {
            try
            {
                if (!t.routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            t.left = (t.routine.Current as WaitForSeconds)?.seconds ?? 0;
            timers.Add(t);
        }
        internal static void StopRoutines(GameObject g)
        {
            timers.RemoveAll(t => t.routine != null && ReferenceEquals(t.who.gameObject, g));
        }
        /// <summary>
        /// A contact as the physics engine reports it; the first-named side is told first.
        /// </summary>
        public static void Contact(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            bool trigger = ca?.isTrigger == true || cb?.isTrigger == true;
            if (trigger) a.SendMessage("OnTriggerEnter2D", cb);
            else a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
            if (trigger) b.SendMessage("OnTriggerEnter2D", ca);
            else b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float time;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>
        /// Unity's float Range can return max; NextDouble never reaches 1, so this one never
        /// returns max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    /// <summary>
    /// Keeps its values in a small text file in the working directory, one "key=value" a line.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, float> Load() => !File.Exists(file) ? new Dictionary<string, float>() :
            File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0) => Load().TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetFloat(string key, float value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector3 force;
        /// <summary>
        /// Keeps only the latest force, whereas Unity adds the forces to the body and moves it;
        /// nothing moves here.
        /// </summary>
        public void AddForce(Vector3 force) => this.force = force;
    }

    public class Animator : Component
    {
        public string trigger;
        public void SetTrigger(string name) => trigger = name;
    }

    public class AudioSource : Component
    {
        public AudioClip played;
        public void PlayOneShot(AudioClip clip) => played = clip;
    }

    /// <summary>
    /// A blank placeholder with a name.
    /// </summary>
    public class AudioClip : Object { }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Engine.scenes[sceneBuildIndex]);
        public static void LoadScene(string sceneName)
        {
            // The new scene is built at once inside this call, whereas Unity finishes a LoadScene
            // only in the next frame.
            foreach (var g in Engine.objects.ToArray()) Object.Destroy(g);
            Engine.timers.Clear();
            active = new Scene { name = sceneName, buildIndex = Array.IndexOf(Engine.scenes, sceneName) };
            Engine.build(sceneName);
        }
    }
}
