// A plain stand-in for the part of the Unity engine that the game's scripts call, with the engine's
// frame loop, a minimal 2D physics step and scene loading. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    public struct Color
    {
        public float r, g, b;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // A random hue, saturation and value, turned into RGB
        public static Color ColorHSV()
        {
            float h = (float)random.NextDouble() * 6, s = (float)random.NextDouble(), v = (float)random.NextDouble();
            Func<float, float> channel = n =>
            {
                float k = (n + h) % 6;
                return v - v * s * Math.Clamp(Math.Min(k, 4 - k), 0, 1);
            };
            return new Color(channel(5), channel(3), channel(1));
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => fixedDeltaTime;
    }

    // Written to standard error, so that the game's own output stays readable
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public enum KeyCode { Space, Escape }

    public static class Input
    {
        // Set by the host: the axes held, and the keys pressed this frame only
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public class GameObject
    {
        public string name;
        public string tag;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType))
                    AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // The object itself first, then its children
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? Engine.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);

        // As in the engine, an exception in a script is logged and the frame goes on
        internal void Call(string method, params object[] args)
        {
            try
            {
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum ForceMode2D { Force }

    public class Rigidbody2D : Component
    {
        internal Vector3 velocity;

        // Mass 1, no drag: a force changes the velocity by force × step
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += new Vector3(force.x, force.y) * Time.fixedDeltaTime;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
    }

    // The host's side: the scenes it registers, the loaded scene's objects and one call that runs a frame
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        public static string scene;
        internal static string pending;
        static int frame;
        static List<(IEnumerator routine, int due)> routines = new List<(IEnumerator, int)>();
        static HashSet<(Rigidbody2D, Rigidbody2D)> touching = new HashSet<(Rigidbody2D, Rigidbody2D)>();

        public static void Load(string name)
        {
            objects.Clear();
            routines.Clear();
            touching.Clear();
            pending = null;
            scene = name;
            scenes[name]();
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, frame + (routine.Current is WaitForSeconds wait ? (int)Math.Round(wait.seconds / Time.fixedDeltaTime) : 1)));
        }

        // Start once before a behaviour's first frame, then FixedUpdate, the physics step, Update and
        // the coroutines that are due; a scene loaded during the frame replaces this one at its end
        public static void Frame()
        {
            frame++;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in behaviours)
                b.Call("FixedUpdate");
            Step();
            foreach (var b in behaviours)
                b.Call("Update");
            foreach (var r in routines.Where(r => r.due <= frame).ToList())
            {
                routines.Remove(r);
                Run(r.routine);
            }
            Input.keysDown.Clear();
            if (pending != null)
                Load(pending);
        }

        // Moves each body by its velocity, and sends OnCollisionEnter2D once per touch (within 1 unit)
        // to each of the two, with the other's gameObject
        static void Step()
        {
            var bodies = objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList();
            foreach (var b in bodies)
                b.transform.position += b.velocity * Time.fixedDeltaTime;
            foreach (var a in bodies)
                foreach (var b in bodies.Where(b => b != a))
                {
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= 1)
                        touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                        foreach (var m in a.gameObject.components.OfType<MonoBehaviour>())
                            m.Call("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                }
        }
    }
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
    public static class SceneManager
    {
        // The scene swaps at the end of the frame, for what the host registered under that name
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
