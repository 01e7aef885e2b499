// A plain stand-in for the Unity engine, not the engine: only the members that the game's scripts
// call, and a player loop that a host (the example or a test) drives one frame at a time. It draws
// nothing and plays no sound; a sound played and a line logged are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        // A hidden panel hides what it holds.
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            // Awake is not called here, unlike Unity, which runs it at once for a script added to
            // an active object; Engine.Open calls it after the builder.
            if (component is MonoBehaviour script) Engine.scripts.Add(script);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable runs, as it would in Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Transform : Component
    {
        private Vector3 angles;
        public Vector3 position { get; set; }
        public Transform parent { get; set; }

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            eulerAngles = new Vector3(angles.x + xAngle, angles.y + yAngle, angles.z + zAngle);

        private static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }

    public sealed class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal bool destroyed;

        public Coroutine StartCoroutine(string methodName) =>
            destroyed ? null : StartCoroutine((IEnumerator)Engine.Call(this, methodName));

        // Runs the body at once up to its first yield, as Unity does.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed) return null;
            Engine.Resume(new Engine.Routine { owner = this, body = routine });
            return new Coroutine();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (destroyed) return;
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.clock + time, rate = repeatRate });
        }
    }

    /// <summary>
    /// The player loop. The host registers each scene's builder (the build settings), asks for a
    /// scene and runs frames; a scene asked for opens at the start of the next frame.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int resumeFrame;
        }

        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float rate;
        }

        private const double Epsilon = 1e-6;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static double clock;
        private static int frame;
        private static string requested;
        private static AsyncOperation loading;

        public static string activeScene { get; private set; } = "";
        public static IReadOnlyList<GameObject> sceneObjects => objects;

        public static void RegisterScene(string sceneName, Action build) => scenes[sceneName] = build;

        public static AsyncOperation LoadScene(string sceneName)
        {
            // An unregistered name throws here, whereas Unity logs an error and loads nothing.
            if (!scenes.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build settings.");
            requested = sceneName;
            return loading = new AsyncOperation();
        }

        public static void Frame(float deltaTime)
        {
            if (requested != null) Open();
            frame++;
            clock += deltaTime;
            Time.deltaTime = deltaTime;

            foreach (MonoBehaviour script in Shown().Where(s => !s.started).ToList())
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (GameObject o in objects.ToList())
            {
                Rigidbody2D body = o.GetComponent<Rigidbody2D>();
                if (body != null) o.transform.Rotate(0, 0, body.angularVelocity * deltaTime);
            }
            foreach (MonoBehaviour script in Shown().ToList())
            {
                if (!script.destroyed) Call(script, "Update");
            }
            foreach (Timer timer in timers.Where(t => t.due <= clock + Epsilon).ToList())
            {
                if (timer.owner.destroyed) continue;
                if (timer.rate > 0) timer.due += timer.rate;
                else timers.Remove(timer);
                Call(timer.owner, timer.method);
            }
            // A routine keeps running while its object is hidden, unlike Unity, which stops a
            // GameObject's coroutines when the object is deactivated.
            foreach (Routine routine in routines.Where(r => r.resumeFrame <= frame && r.resumeAt <= clock + Epsilon).ToList())
            {
                routines.Remove(routine);
                if (!routine.owner.destroyed) Resume(routine);
            }
        }

        /// <summary>Closes the open scene and stops the clock, so a test starts from nothing.</summary>
        public static void Reset()
        {
            Close();
            requested = null;
            activeScene = "";
            clock = 0;
            frame = 0;
        }

        internal static void Resume(Routine routine)
        {
            if (!routine.body.MoveNext()) return;
            routine.resumeFrame = frame + 1;
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
            routines.Add(routine);
        }

        internal static object Call(MonoBehaviour script, string methodName)
        {
            MethodInfo method = null;
            for (Type type = script.GetType(); method == null && type != null; type = type.BaseType)
                method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (method == null) return null;
            try
            {
                return method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static IEnumerable<MonoBehaviour> Shown() =>
            scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy);

        private static void Open()
        {
            string sceneName = requested;
            AsyncOperation operation = loading;
            requested = null;
            Close();
            activeScene = sceneName;
            scenes[sceneName]();
            // Awake runs on every script, those on hidden objects too, whereas Unity waits until
            // an object is first active.
            foreach (MonoBehaviour script in scripts.ToList()) Call(script, "Awake");
            operation.isDone = true;
        }

        private static void Close()
        {
            foreach (MonoBehaviour script in scripts.ToList())
            {
                script.destroyed = true;
                Call(script, "OnDestroy");
            }
            objects.Clear();
            scripts.Clear();
            routines.Clear();
            timers.Clear();
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // Reachable by default; the host sets it to play a device going offline.
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        public static void InitState(int seed) => generator = new System.Random(seed);

        // The maximum is excluded.
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0);
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        // The length of the current state's clip, which the scene sets (Unity reads it from the clip).
        public float stateLength;

        /// <summary>
        /// The trigger is ignored, so the state never changes, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public class Rigidbody2D : Component
    {
        // Degrees per second; the player loop turns the object by it every frame.
        public float angularVelocity { get; set; }
        /// <summary>
        /// Torque is added straight to the angular velocity in degrees per second, whereas Unity
        /// applies it through the body's inertia.
        /// </summary>
        public void AddTorque(float torque) => angularVelocity += torque;
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip sound)
        {
            // isPlaying stays true until Stop, since no clip ever ends here, unlike Unity.
            isPlaying = true;
            Console.WriteLine("[sound] " + name + ": " + sound.name);
        }

        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Saved settings, kept in a plain file that Save writes and the first use reads. The
    /// PLAYERPREFS_FILE environment variable names the file; a new name starts a store of its own.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string loadedPath;
        private static Dictionary<string, object> values;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values != null && loadedPath == FilePath) return values;
                loadedPath = FilePath;
                values = new Dictionary<string, object>();
                if (File.Exists(loadedPath))
                {
                    foreach (string[] entry in File.ReadAllLines(loadedPath).Select(l => l.Split('\t', 3)))
                    {
                        values[entry[1]] = entry[0] == "int" ? int.Parse(entry[2], CultureInfo.InvariantCulture)
                            : entry[0] == "float" ? float.Parse(entry[2], CultureInfo.InvariantCulture)
                            : (object)entry[2];
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;

        /// <summary>
        /// Only this call writes the file; Unity also saves PlayerPrefs when the application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(loadedPath ?? FilePath, Values.Select(kv =>
                (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + kv.Key + "\t" +
                Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        /// <summary>
        /// Finishes on the next frame like LoadScene, whereas Unity's asynchronous load may take
        /// several frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
