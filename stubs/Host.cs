// Stand-in for the Unity engine's player loop and services (Time, Screen, Input, PlayerPrefs,
// Resources, Application, Debug). Host is for the program that plays the engine's part only: it
// registers the scenes and prefabs, and steps the frames; Input.values holds the input.
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public Action action;
            public float due, rate;
        }

        internal static bool building;
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<(MonoBehaviour owner, Coroutine co)> coroutines = new List<(MonoBehaviour, Coroutine)>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Prefab> prefabs = new Dictionary<string, Prefab>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void AddScene(string name, Action build) => scenes[name] = build;

        // build returns the prefab's root with its components wired; Instantiate wakes it.
        public static void AddPrefab(string path, Func<GameObject> build) =>
            prefabs[path] = new Prefab { name = path.Split('/').Last(), build = () => Build(build) };

        internal static T Build<T>(Func<T> build)
        {
            bool was = building;
            building = true;
            try { return build(); } finally { building = was; }
        }

        internal static void Later(float delay, Action action) => invokes.Add(new Timer { action = action, due = Time.time + delay });

        internal static void Wake(Component c)
        {
            if (c.awake || c.destroyed) return;
            c.awake = true;
            Call(c, "Awake");
        }

        internal static void WakeAll(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var child in go.transform.children.ToArray()) WakeAll(child.gameObject);
        }

        // Calls a script's method by name, private ones too, as the engine calls its messages; an
        // exception is printed and the frame goes on.
        internal static void Call(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method, args.Length);
            if (!methods.TryGetValue(key, out var info))
            {
                for (var t = target.GetType(); info == null && t != null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                methods[key] = info;
            }
            if (info == null) return;
            try { info.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException + "\n  (in " + target.GetType().Name + "." + method + ")"); }
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>
        /// FixedUpdate runs exactly once per step with the same time as Update, whereas Unity calls
        /// it on its fixed timestep, zero or several times in a frame.
        /// </summary>
        public static void Step(float dt)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = GameObject.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(Runs).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var b in live.Where(Runs)) Call(b, message);
            foreach (var (owner, co) in coroutines.ToArray())
                if (!Runs(owner) || !co.routine.MoveNext()) coroutines.Remove((owner, co));
            foreach (var t in invokes.ToArray())
            {
                if (t.due > Time.time + 1e-4f) continue;
                if (t.rate > 0 && t.owner) t.due += t.rate; else invokes.Remove(t);
                if (t.action != null) t.action();
                else if (t.owner) Call(t.owner, t.method);
            }
            foreach (var b in live.Where(Runs)) Call(b, "LateUpdate");
            DG.Tweening.DOTween.Tick(Time.deltaTime, dt);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            Debug.Log($"[screen] {w}x{h}{(fullscreen ? " fullscreen" : "")}");
        }
    }

    public static class Input
    {
        // Axes and buttons by name, as the host sets them; a button is down when not 0.
        public static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// A name that was never set reads 0 here, where Unity throws for an axis that is not
        /// defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => values.GetValueOrDefault(axisName);
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) ? (float)v : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // A prefab that the host registered, or a text file under Resources/ beside the program.
        public static Object Load(string path)
        {
            if (Host.prefabs.TryGetValue(path, out var prefab)) return prefab;
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
        }

        // Inactive objects too.
        public static T[] FindObjectsOfTypeAll<T>() where T : class =>
            GameObject.all.OfType<T>().Concat(GameObject.all.SelectMany(g => g.components.OfType<T>())).ToArray();
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            // Every root object is destroyed: nothing here is kept across a load the way
            // DontDestroyOnLoad objects are in Unity.
            foreach (var go in GameObject.all.Where(g => g.transform.parent == null).ToArray()) Object.Destroy(go);
            Host.invokes.Clear();
            Host.coroutines.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            loadedLevelName = name;
            Debug.Log("[scene] " + name);
            Host.Build(() => { Host.scenes[name](); return 0; });
            foreach (var go in GameObject.all.Where(g => g.transform.parent == null).ToArray()) Host.WakeAll(go);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
