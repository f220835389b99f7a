// Stands in for the Unity engine: the frame loop, scenes, messages, time, input, saved prefs and the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.InputSystem;

namespace UnityEngine
{
    // The engine's part that the host drives: the build list of scenes and one frame at a time.
    public static class Engine
    {
        public static readonly List<(string name, Action layout)> scenes = new();
        internal static readonly List<GameObject> objects = new();
        internal static int frame, scene = -1;
        internal static int? next;
        internal static double time, realTime;
        internal static bool loading, quit;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();

        internal static List<T> Live<T>() =>
            objects.Where(g => !g.dying && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();

        static IEnumerable<MonoBehaviour> Scripts() =>
            Live<MonoBehaviour>().Where(b => b.awake && b.enabled && !b.gameObject.dying && b.gameObject.activeInHierarchy);

        // One frame: a fixed step of 0.02 s of scaled time, then Update, then coroutines, then the destroyed objects go.
        public static void Step()
        {
            if (next is int n) Load(n);
            frame++;
            // Every frame here lasts exactly fixedDeltaTime times timeScale, 0.02 s at scale 1; in
            // Unity deltaTime follows real frame time.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            time += Time.deltaTime;
            realTime += Time.fixedDeltaTime;
            foreach (var b in Scripts().Where(b => !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs once a frame, or not at all while paused; Unity runs it as many
            // times as elapsed time calls for, zero or more.
            if (Time.timeScale > 0)
            {
                foreach (var b in Scripts()) Send(b, "FixedUpdate");
                Physics.Simulate();
            }
            InputAction.Fire();
            foreach (var b in Scripts()) Send(b, "Update");
            foreach (var b in Live<MonoBehaviour>())
                foreach (var r in b.routines.ToList())
                    if (r.frame < frame && b.routines.Contains(r) && r.ready() && !r.Next()) b.routines.Remove(r);
            while (objects.FirstOrDefault(g => g.dying) is GameObject g) Kill(g);
            Input.Clear();
        }

        // A clean engine: every object gone, time at zero, prefs read again from their file.
        public static void Reset()
        {
            foreach (var g in objects.ToList()) if (!g.destroyed) Kill(g);
            frame = 0;
            time = realTime = 0;
            scene = -1;
            next = null;
            quit = false;
            Time.timeScale = 1;
            Cursor.visible = true;
            AudioListener.volume = 1;
            Input.Clear();
            InputAction.live.Clear();
            PlayerPrefs.data = null;
        }

        static void Load(int n)
        {
            next = null;
            foreach (var g in objects.Where(g => !Root(g).kept).ToList()) if (!g.destroyed) Kill(g);
            scene = n;
            loading = true;
            int first = objects.Count;
            scenes[n].layout();
            loading = false;
            Console.WriteLine("scene: " + scenes[n].name);
            foreach (var g in objects.Skip(first).Where(g => g.activeInHierarchy).ToList())
                foreach (var b in g.components.OfType<Behaviour>().ToList()) Wake(b);
        }

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        static void Kill(GameObject g)
        {
            foreach (var c in g.transform.children.ToList()) Kill(c.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            bool active = g.activeInHierarchy;
            foreach (var b in g.components.OfType<Behaviour>().Where(b => b.awake).ToList())
            {
                if (active && b.enabled) Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
            g.dying = false;
            objects.Remove(g);
        }

        internal static void Activate(GameObject g, bool on)
        {
            if (loading) return;
            foreach (var b in g.components.OfType<Behaviour>().ToList())
            {
                if (on) Wake(b);
                else if (b.awake && b.enabled) Send(b, "OnDisable");
                if (!on && b is MonoBehaviour m) m.routines.Clear();
            }
            foreach (var c in g.transform.children.ToList()) if (c.gameObject.activeSelf) Activate(c.gameObject, on);
        }

        internal static void Wake(Behaviour b)
        {
            if (loading) return;
            if (!b.awake)
            {
                b.awake = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        // Messages are found by name at any access level; an exception is logged and the frame goes on.
        internal static void Send(Component c, string message, object arg = null)
        {
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1, fixedDeltaTime = 0.02f;
        public static float time => (float)Engine.time;
    }

    /// <summary>
    /// Only C, L and Escape exist here; Unity's KeyCode has a value for every key.
    /// </summary>
    public enum KeyCode { C, L, Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new();
        internal static readonly Dictionary<string, float> axes = new();
        internal static bool down, up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Only the left button, 0, is ever reported; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// An axis name not set this frame gives 0; Unity throws ArgumentException for an axis not
        /// defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        internal static void Clear()
        {
            keys.Clear();
            axes.Clear();
            down = up = false;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
            Console.WriteLine("game: quit");
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    // Saved settings, kept in a file so that they outlast the program.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MiniGolf", "PlayerPrefs.tsv");
        static Dictionary<string, object> saved;
        static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

        internal static Dictionary<string, object> data
        {
            get => saved ??= !File.Exists(path) ? new() : File.ReadLines(path).Select(l => l.Split('\t', 3)).ToDictionary(
                p => p[0], p => p[1] == "f" ? float.Parse(p[2], invariant) : p[1] == "i" ? int.Parse(p[2]) : (object)p[2]);
            set => saved = value;
        }

        public static bool HasKey(string key) => data.ContainsKey(key);
        public static float GetFloat(string key, float defaultValue = 0) => data.GetValueOrDefault(key) is float v ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => data.GetValueOrDefault(key) is int v ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => data.GetValueOrDefault(key) as string ?? defaultValue;
        public static void SetFloat(string key, float value) => data[key] = value;
        public static void SetInt(string key, int value) => data[key] = value;
        public static void SetString(string key, string value) => data[key] = value;

        /// <summary>
        /// Set calls change memory only, and Reset drops them unless Save ran first; Unity also
        /// writes prefs to disk when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, data.Select(p => string.Join('\t', p.Key, p.Value is float ? "f" : p.Value is int ? "i" : "s", Convert.ToString(p.Value, invariant))));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    // Loads take effect at the start of the next frame.
    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.scenes.Count;
        public static Scene GetActiveScene() => new Scene { name = Engine.scenes[Engine.scene].name, buildIndex = Engine.scene };
        public static void LoadScene(int sceneBuildIndex) => Engine.next = sceneBuildIndex;

        public static void LoadScene(string sceneName)
        {
            int i = Engine.scenes.FindIndex(s => s.name == sceneName);
            if (i < 0) Debug.LogError($"Scene '{sceneName}' couldn't be loaded: it is not in the build list");
            else LoadScene(i);
        }
    }
}
