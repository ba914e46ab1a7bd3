// A plain stand-in for the engine: the frame loop, time, coroutines, invokes, input, screen, scenes, resources,
// player prefs, application and debug output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The real time of one frame.
        public static float FrameStep = 1f / 60f;
        // Exceptions thrown by scripts; the engine prints them and goes on.
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> comps = new List<Component>();
        internal static List<Object> doomed = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Timed> invokes = new List<Timed>();
        internal static bool inFrame, inFixed, building;
        internal static int frame;
        internal static double now, fixedTime;
        internal static string pendingScene;
        static Dictionary<(Type, string), (MethodInfo, bool)> methods = new Dictionary<(Type, string), (MethodInfo, bool)>();

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Frame()
        {
            inFrame = true;
            frame++;
            now += Time.deltaTime;
            Input.Edges();
            foreach (Component c in comps.ToArray())
                if (c.live && !c.started && c.Active) { c.started = true; Send(c, "Start"); }
            Each("Update");
            foreach (Routine r in routines.ToArray()) if (r.Ready()) r.Step();
            foreach (Timed t in invokes.ToArray())
                if (t.due <= now + 1e-6 && !t.owner.destroyed && invokes.Contains(t))
                {
                    if (t.repeat > 0) t.due += t.repeat; else invokes.Remove(t);
                    Send(t.owner, t.method);
                }
            Physics.Agents();
            Each("LateUpdate");
            for (fixedTime += Time.deltaTime; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
            {
                inFixed = true;
                Each("FixedUpdate");
                Physics.Step();
                inFixed = false;
                Flush();
            }
            Flush();
            inFrame = false;
            if (pendingScene != null) Load(pendingScene);
        }

        static void Flush()
        {
            while (doomed.Count > 0) { Object o = doomed[0]; doomed.RemoveAt(0); Kill(o); }
        }

        static void Each(string message)
        {
            foreach (Component c in comps.ToArray())
                if (c.live && c.started && c.Active) Send(c, message);
        }

        public static void Reset()
        {
            // Scene objects end as in a scene load, so their OnDisable/OnDestroy let go of static events.
            EndScene();
            foreach (GameObject g in objects) g.destroyed = true;
            foreach (Component c in comps) c.destroyed = true;
            objects.Clear(); comps.Clear(); doomed.Clear(); routines.Clear(); invokes.Clear(); Errors.Clear();
            Resources.assets.Clear();
            pendingScene = null;
            inFrame = inFixed = building = false;
            Time.timeScale = 1;
            now = fixedTime = 0;
            Input.Clear();
        }

        // Runs a message (a method of that name, public or not) on a script; a script that throws is reported.
        internal static void Send(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour)) return;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out var found))
            {
                for (Type t = type; found.Item1 == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (x.Name == name && x.GetParameters().Length <= 1) { found = (x, x.GetParameters().Length == 1); break; }
                methods[(type, name)] = found;
            }
            (MethodInfo m, bool withArg) = found;
            if (m == null) return;
            try { m.Invoke(c, withArg ? new[] { arg } : null); }
            catch (TargetInvocationException x) { Fail(x.InnerException); }
        }

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        // Wakes what has not woken (unless a scene is being built), then sends OnEnable / OnDisable where the
        // component's state changed.
        internal static void Refresh(List<Component> list)
        {
            if (!building)
                foreach (Component c in list)
                    if (!c.awoken && c.Active) { c.awoken = true; Send(c, "Awake"); }
            foreach (Component c in list)
            {
                bool want = c.awoken && c.On && c.Active;
                if (want != c.live) { c.live = want; Send(c, want ? "OnEnable" : "OnDisable"); }
            }
        }

        internal static void Kill(Object o)
        {
            if (o.destroyed || o is Transform) return;
            List<Component> list = o is GameObject g ? g.Tree() : new List<Component> { (Component)o };
            foreach (Component c in list)
            {
                if (c.live) { c.live = false; Send(c, "OnDisable"); }
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                StopRoutines(c, true);
                c.go.components.Remove(c);
            }
            if (o is GameObject root)
            {
                root.transform.par?.kids.Remove(root.transform);
                foreach (Component c in list) c.go.destroyed = true;
            }
            comps.RemoveAll(c => c.destroyed);
            objects.RemoveAll(x => x.destroyed);
        }

        // Destroys every scene object (assets and kept objects stay).
        static void EndScene()
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.IsAsset && !g.kept && !g.destroyed && g.transform.par == null) Kill(g);
        }

        internal static void Load(string name)
        {
            pendingScene = null;
            if (!SceneManagement.SceneManager.builders.TryGetValue(name, out Action build))
                throw new ArgumentException("No scene builder registered for " + name);
            EndScene();
            SceneManagement.SceneManager.current = name;
            building = true;
            try { build(); }
            finally { building = false; }
            Refresh(new List<Component>(comps));
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e)
        {
            if (!owner.Active) return null;
            var r = new Routine { owner = owner, e = e, frame = frame };
            routines.Add(r);
            r.Step();
            return r;
        }

        internal static void StopRoutines(Component owner, bool andInvokes)
        {
            foreach (Routine r in routines) if (r.owner == owner) r.done = true;
            routines.RemoveAll(r => r.owner == owner);
            if (andInvokes) invokes.RemoveAll(t => t.owner == owner);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add(new Timed { owner = owner, method = method, due = now + time, repeat = repeat });

        internal class Timed
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
        }

        // A coroutine resumes once a frame, after Update, when its WaitForSeconds (in scaled time) is over.
        internal class Routine : Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator e;
            public int frame;
            public double until;
            public bool done;

            public bool Ready() => !done && frame < Engine.frame && now + 1e-6 >= until;

            public void Step()
            {
                frame = Engine.frame;
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Fail(x); more = false; }
                if (!more) { done = true; routines.Remove(this); return; }
                until = e.Current is WaitForSeconds w ? now + w.seconds : 0;
            }
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : Engine.FrameStep * timeScale;
        /// <summary>
        /// Always the fixed FrameStep here, while Unity measures the real time the last frame took.
        /// </summary>
        public static float unscaledDeltaTime => Engine.FrameStep;
    }

    public enum KeyCode { Space, A, D, S, W, Mouse0 = 323 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    // Set by whoever plays the engine's part; read by the scripts.
    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), cur = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
        public static void SetMouseButton(int button, bool held) => SetKey(KeyCode.Mouse0 + button, held);

        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => cur.Contains(KeyCode.Mouse0 + button) && !last.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => !cur.Contains(KeyCode.Mouse0 + button) && last.Contains(KeyCode.Mouse0 + button);

        internal static void Edges() { last = cur; cur = new HashSet<KeyCode>(keys); }

        internal static void Clear()
        {
            keys.Clear(); cur.Clear(); last.Clear();
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 here, while Unity reports the size of the actual window or display.
        /// </summary>
        public static int width = 800, height = 480;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // Makes the object a prefab: out of the scene, kept across scene loads, given back by Load.
        public static void Register(string name, Object asset)
        {
            assets[name] = asset;
            if (asset is GameObject g) g.asset = true;
        }

        /// <summary>
        /// Gives back only objects passed to Register, while Unity loads assets from the project's
        /// Resources folders by path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) =>
            assets.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;

    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        // Loads the file if it exists; from then on every change is written to it.
        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.LastIndexOf('\t');
                    if (tab > 0) values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// Each call rewrites the whole file at once here, while Unity keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var p in values) lines.Add(p.Key + "\t" + p.Value);
            if (file != null) File.WriteAllLines(file, lines);
        }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address here, while Unity opens it in the browser or the app for its
        /// scheme.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing in this stub, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string current;

        public static void Register(string name, Action build) => builders[name] = build;

        // Inside a frame the load happens at the end of the frame; outside one, at once.
        public static void LoadScene(string sceneName)
        {
            // Unity always finishes the load during the next frame, while here a call made outside
            // Frame loads the scene at once.
            if (Engine.inFrame) Engine.pendingScene = sceneName;
            else Engine.Load(sceneName);
        }

        public static Scene GetActiveScene() => new Scene { name = current };
    }
}
