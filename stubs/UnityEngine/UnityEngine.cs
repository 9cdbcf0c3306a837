// A plain stand-in for the Unity engine, so that the game's scripts build and run outside Unity.
// It is not Unity: it holds only the members the scripts call, and the engine's own part of running them
// (scenes, frames, messages, physics, visibility, input, timers), which a host drives through Player.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The Unity player's own part: the host registers scene builders, loads a scene and plays frames.
    public static class Player
    {
        // The view of a default 2D camera at the origin: orthographic size 5 at 16:9.
        const float viewHalfWidth = 5 * 16 / 9f, viewHalfHeight = 5;

        static readonly Dictionary<string, Action> scenes = new();
        static readonly HashSet<MonoBehaviour> started = new();
        static readonly HashSet<SpriteRenderer> seen = new();
        internal static readonly List<GameObject> objects = new();
        internal static readonly HashSet<GameObject> doomed = new();
        internal static readonly List<(MonoBehaviour target, string method, float at)> invokes = new();
        internal static bool building;
        internal static string activeScene = "", nextScene;
        internal static float time;

        public static bool HasQuit { get; internal set; }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        public static void Load(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Console.WriteLine("Error: scene '" + name + "' is not in the build and can't be loaded");
                return;
            }
            objects.RemoveAll(o => !o.kept);
            activeScene = name;
            int first = objects.Count;
            building = true;
            build();
            building = false;
            foreach (var o in objects.Skip(first).ToList()) Message(o, "Awake");
            Sweep();
        }

        public static void Frame(float seconds, string keys)
        {
            Input.inputString = keys;
            float step = seconds * Time.timeScale;
            time += step;
            // Bodies move by velocity alone, with no gravity or collisions, unlike Unity, where a
            // Rigidbody2D falls under gravity by default.
            foreach (var body in Live<Rigidbody2D>())
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * step, p.y + body.velocity.y * step);
            }
            var behaviours = Live<MonoBehaviour>();
            foreach (var b in behaviours)
                if (started.Add(b)) Send(b, "Start");
            foreach (var b in behaviours) Send(b, "Update");
            foreach (var call in invokes.Where(c => c.at <= time).ToList())
            {
                invokes.Remove(call);
                if (objects.Contains(call.target.gameObject)) Send(call.target, call.method);
            }
            foreach (var renderer in Live<SpriteRenderer>())
            {
                var p = renderer.transform.position;
                // Visibility tests only the object's position against the view box, not the
                // sprite's bounds as Unity does.
                if (Math.Abs(p.x) <= viewHalfWidth && Math.Abs(p.y) <= viewHalfHeight) seen.Add(renderer);
                else if (seen.Remove(renderer)) Message(renderer.gameObject, "OnBecameInvisible");
            }
            Sweep();
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        static void Sweep()
        {
            objects.RemoveAll(doomed.Contains);
            doomed.Clear();
            started.RemoveWhere(b => !objects.Contains(b.gameObject));
            seen.RemoveWhere(r => !objects.Contains(r.gameObject));
        }

        internal static List<Component> Live(Type type) =>
            objects.Where(o => o.activeSelf).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToList();

        static IEnumerable<T> Live<T>() => Live(typeof(T)).Cast<T>();

        internal static void Message(GameObject o, string method)
        {
            if (o.activeSelf)
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, method);
        }

        static void Send(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
    }

    public class Object
    {
        public string name;

        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)original.Copy();
            copy.components = original.components.Select(c =>
            {
                var component = (Component)c.Copy();
                component.gameObject = copy;
                return component;
            }).ToList();
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.position = position;
            Player.objects.Add(copy);
            Player.Message(copy, "Awake");
            return copy;
        }

        /// <summary>
        /// Only GameObjects can be destroyed here; a component or asset fails the cast, unlike
        /// Unity, which destroys those too.
        /// </summary>
        public static void Destroy(Object obj) => Player.doomed.Add((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Object => Player.Live(typeof(T)).OfType<T>().FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type) => Player.Live(type).ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            // An object made outside a scene build is not in the scene and gets no frames, unlike
            // Unity, where a new GameObject always joins the active scene.
            if (Player.building) Player.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; internal set; }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake is sent to a component added at run time, unlike Unity, which calls it at
            // once.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes here; Unity would also send OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Player.invokes.Add((this, methodName, Player.time + time));
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    // The speaker: playing a clip prints its name.
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Console.WriteLine("Play " + clip.name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0;
        }

        public static float Distance(Vector3 a, Vector3 b) =>
            MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Random
    {
        static readonly System.Random random = new();

        /// <summary>
        /// NextDouble stays below 1, so maxInclusive itself never comes back, unlike Unity's float
        /// Range.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public enum KeyCode { A = 'a', C = 'c', G = 'g', T = 't' }

    // The keys the host pressed down in this frame.
    public static class Input
    {
        public static string inputString { get; internal set; } = "";
        public static bool anyKeyDown => inputString != "";

        public static bool GetKeyDown(KeyCode key) => inputString.ToLowerInvariant().Contains((char)key);
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Application
    {
        public static void Quit() => Player.HasQuit = true;
    }

    public class SerializeField : Attribute { }

    namespace SceneManagement
    {
        public struct Scene
        {
            public string name;
        }

        public static class SceneManager
        {
            public static Scene GetActiveScene() => new Scene { name = Player.activeScene };

            public static void LoadScene(string sceneName) => Player.nextScene = sceneName;
        }
    }

    namespace UI
    {
        public class Text : Component
        {
            public string text;
        }
    }
}
