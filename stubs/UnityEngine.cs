// Plain stand-in for the Unity engine, not Unity itself: the engine members that the game's
// scripts call, live objects with Unity's life cycle, scene loads and a frame loop that the host
// drives through Host. Nothing is drawn; sounds and opened pages are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object's transform values and its components' fields; the copy is as active
        /// as the original.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = false };
            copy.transform.localPosition = original.transform.position;
            copy.transform.eulerAngles = original.transform.eulerAngles;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            if (!worldPositionStays)
                copy.transform.localPosition = original.transform.localPosition;
            // Only the object's own components are copied, and their fields are copied shallowly.
            // Children are not cloned and references to the original's parts are not remapped,
            // both of which Unity's Instantiate does.
            foreach (var c in original.components.Skip(1))
            {
                var n = copy.Add(c.GetType());
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(n, f.GetValue(c));
            }
            copy.SetActive(original.activeSelf);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Destroying a component does nothing here, whereas Unity removes it. A GameObject is
            // destroyed at once rather than after the frame, and OnDestroy is never sent.
            if (!(obj is GameObject go) || !go)
                return;
            foreach (var child in go.transform.children.ToArray())
                Destroy(child.gameObject);
            go.transform.parent?.children.Remove(go.transform);
            go.destroyed = true;
            go.components.ForEach(c => c.destroyed = true);
            Host.Sync();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (!(t.parent is null))
                t = t.parent;
            t.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object => Host.Live<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Add(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Host.Sync();
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Add(typeof(T));
            Host.Sync();
            return c;
        }

        internal Component Add(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType))
                    Add(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is skipped silently, whereas Unity's default
            // RequireReceiver option logs an error.
            foreach (var m in components.OfType<MonoBehaviour>().ToArray())
                m.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, on;
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it sends no OnEnable or OnDisable until the next
        /// Sync. Unity's enabled property sends them at once.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke() => Host.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
        /// <summary>
        /// Only WaitForSeconds is understood. Any other yielded value, a nested IEnumerator
        /// included, waits one frame, whereas Unity first runs a nested routine to its end.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Resume((this, routine, 0, 0));
        public void StopAllCoroutines() => Host.routines.RemoveAll(r => ReferenceEquals(r.target, this));

        // Calls the engine message of that name, whatever its access, as Unity does.
        internal void Send(string message, object value = null)
        {
            var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Host side, not Unity API: the engine's own part of building scenes and running frames.
    /// </summary>
    public static class Host
    {
        /// <summary>Builds a scene's objects, as Unity loads them from the scene file.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour target, IEnumerator routine, int frame, float at)> routines = new List<(MonoBehaviour, IEnumerator, int, float)>();
        internal static int? sceneToLoad;
        static int frame;
        static bool syncing, again;

        /// <summary>One frame: a pending scene load, Start, Update, due Invokes, coroutines, tweens.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            if (sceneToLoad is int scene)
            {
                sceneToLoad = null;
                foreach (var go in objects.ToArray())
                    if (!Root(go).kept)
                        Object.Destroy(go);
                Scenes[scene]();
            }
            foreach (var m in Running())
                if (!m.started && m)
                {
                    m.started = true;
                    m.Send("Start");
                }
            // Update is the only per-frame message sent. Unity also sends FixedUpdate and
            // LateUpdate, which are never called here.
            foreach (var m in Running())
                if (m.started && m)
                    m.Send("Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToArray())
                if (invokes.Remove(i) && i.target)
                    i.target.Send(i.method);
            foreach (var r in routines.ToArray())
                if (r.frame < frame && r.at <= Time.time && routines.Remove(r) && r.target && r.target.gameObject.activeInHierarchy)
                    Resume(r);
            DG.Tweening.Tween.StepAll(deltaTime);
        }

        public static void Run(float seconds, float deltaTime = 1 / 60f)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--)
                Frame(deltaTime);
        }

        /// <summary>A fresh start: no objects, timers, tweens or stored prefs, and online.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                Object.Destroy(go);
            invokes.Clear();
            routines.Clear();
            DG.Tweening.Tween.All.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            sceneToLoad = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }

        internal static void Resume((MonoBehaviour target, IEnumerator routine, int frame, float at) r)
        {
            if (r.routine.MoveNext())
                routines.Add((r.target, r.routine, frame, Time.time + ((r.routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static GameObject Root(GameObject go) => go.transform.parent is null ? go : Root(go.transform.parent.gameObject);

        /// <summary>The components of type T on live, active objects.</summary>
        internal static IEnumerable<T> Live<T>() => objects.Where(o => o && o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        static MonoBehaviour[] Running() => Live<MonoBehaviour>().Where(m => m.enabled).ToArray();

        /// <summary>Calls Awake, OnEnable and OnDisable where an object's state has changed.</summary>
        internal static void Sync()
        {
            if (syncing)
            {
                again = true;
                return;
            }
            syncing = true;
            try
            {
                do
                {
                    again = false;
                    foreach (var go in objects.ToArray())
                        foreach (var m in go.components.OfType<MonoBehaviour>().ToArray())
                        {
                            if (m && go.activeInHierarchy && !m.awoken)
                            {
                                m.awoken = true;
                                m.Send("Awake");
                            }
                            bool run = m && go.activeInHierarchy && m.enabled;
                            if (run != m.on)
                            {
                                m.on = run;
                                m.Send(run ? "OnEnable" : "OnDisable");
                            }
                        }
                    objects.RemoveAll(o => !o);
                } while (again);
            }
            finally
            {
                syncing = false;
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        /// <summary>
        /// One rotation serves as both local and world rotation, whereas Unity's eulerAngles
        /// includes the parents' rotation.
        /// </summary>
        public Vector3 eulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        /// <summary>Setting it keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            // The world position adds the parent's position without its rotation or scale, unlike
            // Unity. For example, a child at local (1,0,0) under a parent at (0,5,0) with scale 2
            // is at (1,5,0) here, not (2,5,0).
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        public Vector3 up
        {
            get
            {
                // Only the z angle counts, whereas Unity uses the full rotation. A z of 90 gives
                // (-1, 0, 0).
                double z = eulerAngles.z * Math.PI / 180;
                return new Vector3((float)-Math.Sin(z), (float)Math.Cos(z), 0);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -1 * b;
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(d * a.x, d * a.y, d * a.z);
        public static Vector3 operator *(Vector3 a, float d) => d * a;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public Color color = Color.white;
    }

    public class Rigidbody2D : Component
    {
        public float rotation;
    }

    public class Collider2D : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop is called, even after the clip would have ended,
            // unlike Unity.
            isPlaying = true;
            Debug.Log("[Audio] plays " + clip?.name);
        }

        public void Stop()
        {
            if (isPlaying)
                Debug.Log("[Audio] stops " + clip?.name);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log($"[Audio] plays {clip.name} once at {volumeScale}");
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The version of the game's scripts, built as Assembly-CSharp.</summary>
        public static string version => Assembly.Load("Assembly-CSharp").GetName().Version.ToString(3);
        /// <summary>The host may set it, to play the device on or off line.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) => Debug.Log("[Application] opens " + url);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
        /// <summary>
        /// The maximum is never returned, because NextDouble stays below 1, while Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>As in Unity, the load happens on the next frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.sceneToLoad = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }
}

// Only imported by the scripts: one type each lets the import compile.
namespace UnityEngine.Events
{
    public class UnityEvent { }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    public class Leaderboard { }
}
