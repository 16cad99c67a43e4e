// Stand-in for Unity's engine: the scene loader, the message calls and the frame loop (the
// non-Unity part the host drives), with Time, Input, PlayerPrefs, Debug, Application and Screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Frame advances by this fixed 0.02 s, unlike Unity, where deltaTime follows the
        /// real frame time.
        /// </summary>
        public const float step = 0.02f;
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string sceneName;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static string pendingScene;
        static float fixedTime;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void LoadNow(string name)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToArray()) go.DestroyTree();
            objects.Clear();
            Physics.touching.Clear();
            pendingScene = null;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            sceneName = name;
            foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy) Activate(go, new List<GameObject>());
        }

        public static void Frame()
        {
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.unscaledTime += step;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Running()) if (!b.started) { b.started = true; Send(b, "Start"); }
            fixedTime += Time.deltaTime;
            while (fixedTime >= step - 0.0001f)
            {
                fixedTime -= step;
                foreach (Behaviour b in Running()) Send(b, "FixedUpdate");
                Physics.Step();
            }
            foreach (Behaviour b in Running()) if (b.started) Send(b, "Update");
            Input.EndFrame();
            if (pendingScene != null) LoadNow(pendingScene);
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds / step); i++) Frame();
        }

        static List<Behaviour> Running()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Behaviour>().ToArray())
                .Where(b => b.enabled && b.awoken).ToList();
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (c.destroyed && message != "OnDestroy") return;
            MethodInfo m;
            if (!methods.TryGetValue((c.GetType(), message), out m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                methods[(c.GetType(), message)] = m;
            }
            if (m != null)
            {
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        internal static void Wake(Component c)
        {
            c.awoken = true;
            Send(c, "Awake");
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && c.gameObject.activeInHierarchy && !c.destroyed) Send(c, "OnEnable");
        }

        internal static List<GameObject> ActiveTree(GameObject root)
        {
            List<GameObject> tree = new List<GameObject>();
            Tree(root, tree);
            return tree.Where(g => g.activeInHierarchy).ToList();
        }
        static void Tree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children) Tree(child.gameObject, list);
        }

        internal static void Activate(GameObject root, List<GameObject> before = null)
        {
            foreach (GameObject go in ActiveTree(root))
            {
                if (before != null && before.Contains(go)) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!go.activeInHierarchy) break;
                    if (!c.awoken) Wake(c);
                    else if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
                }
            }
        }

        internal static void Deactivate(List<GameObject> before)
        {
            foreach (GameObject go in before)
            {
                if (go.activeInHierarchy) continue;
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                    if (b.enabled && b.awoken) Send(b, "OnDisable");
            }
        }
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, unscaledTime, timeScale = 1f;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Return, Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool[] mouseDown = new bool[3], mouseUp = new bool[3];

        /// <summary>
        /// An axis that was never set gives 0 here, and set values are returned unsmoothed. Unity
        /// throws for an axis missing from its input settings and smooths keyboard axes.
        /// </summary>
        public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = new bool[3];
            mouseUp = new bool[3];
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the process and only ints are kept, unlike Unity, which
        /// saves PlayerPrefs to disk across runs.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Application
    {
        public static string companyName = "", productName = "", bundleIdentifier = "";
        /// <summary>
        /// Only prints the address, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here, unlike Unity, where these report the real window or device size.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
    }
}
