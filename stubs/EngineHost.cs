// The one class of the engine stand-in that holds what the host program needs and Unity has no API
// for: run a frame, register scene builders and prefabs, set the input, start afresh. It also keeps
// the engine's own books: the objects of the scene, the life cycle, coroutines, Destroy and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.05f;
        public static readonly StringBuilder Output = new StringBuilder();
        public static int Errors { get; private set; }
        public static string Scene { get; private set; }
        public static int Loads { get; private set; }

        internal static int assets;
        static int hold;
        internal static double now;
        internal static readonly string dataPath;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(GameObject target, double at)> doomed = new List<(GameObject, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static string nextScene;

        // Unity runs in the project folder, the one that holds Assets.
        static EngineHost()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir.Parent != null && !Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources"))) dir = dir.Parent;
            Environment.CurrentDirectory = dir.FullName;
            dataPath = Path.Combine(dir.FullName, "Assets");
        }

        public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null).ToList(); } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // Builds a prefab outside the scene; a path makes it loadable through Resources.Load.
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            assets++;
            try
            {
                var prefab = build();
                if (path != null) prefabs[path] = prefab;
                return prefab;
            }
            finally
            {
                assets--;
            }
        }

        // A blank placeholder for missing art or sound.
        public static T Blank<T>(string name) where T : Object
        {
            var blank = (T)Activator.CreateInstance(typeof(T), true);
            blank.name = name;
            return blank;
        }

        // Creates objects as a scene file or Instantiate would: Awake and OnEnable run once all of
        // them exist.
        public static void Build(Action build)
        {
            hold++;
            try
            {
                Run(build);
            }
            finally
            {
                hold--;
            }
            foreach (var root in Roots) Refresh(root);
        }

        public static void Button(int button, bool down)
        {
            Input.held[button] = down;
            (down ? Input.down : Input.up)[button] = true;
        }

        public static void Key(KeyCode key, bool down)
        {
            if (down) Input.keys.Add(key); else Input.keys.Remove(key);
            (down ? Input.keysDown : Input.keysUp).Add(key);
        }

        public static void Point(Vector3 screenPosition) { Input.mousePosition = screenPosition; }

        public static void Frame()
        {
            now += FrameTime;
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours)
            {
                if (b.live && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (var b in behaviours)
            {
                if (b.live && b.started && !b.destroyed) Call(b, "Update");
            }
            foreach (var c in coroutines.ToArray())
            {
                if (now >= c.resumeAt - 1e-6) Step(c);
            }
            foreach (var d in doomed.ToArray())
            {
                if (now >= d.at - 1e-6)
                {
                    doomed.Remove(d);
                    Kill(d.target);
                }
            }
            Input.EndFrame();
            if (nextScene != null) LoadNow();
        }

        // Removes every object, setting and input of the run, as a new start of the program would.
        public static void Reset()
        {
            foreach (var root in Roots) Kill(root);
            doomed.Clear();
            coroutines.Clear();
            nextScene = null;
            now = 0;
            Errors = 0;
            Output.Clear();
            PlayerPrefs.DeleteAll();
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance = new GoogleMobileAds.Api.RewardBasedVideoAd();
            Input.keys.Clear();
            Array.Clear(Input.held);
            Input.EndFrame();
        }

        public static void Print(string text)
        {
            Output.AppendLine(text);
            Console.WriteLine(text);
        }

        // Runs script code; an exception is printed as Unity prints it, and the frame goes on.
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors++;
                Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
            }
        }

        internal static void Call(MonoBehaviour behaviour, string name)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method != null) Run(() => method.Invoke(behaviour, null));
        }

        internal static void Created(GameObject gameObject)
        {
            if (assets > 0) gameObject.asset = true; else objects.Add(gameObject);
        }

        internal static GameObject Find(string name)
        {
            return objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        // Runs Awake, OnEnable and OnDisable as the object and its children become active or not.
        internal static void Refresh(GameObject gameObject)
        {
            if (hold > 0 || gameObject.asset || gameObject.destroyed) return;
            bool active = gameObject.activeInHierarchy;
            foreach (var component in gameObject.components.ToArray())
            {
                if (!(component is MonoBehaviour b) || b.live == active) continue;
                b.live = active;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                Call(b, active ? "OnEnable" : "OnDisable");
            }
            foreach (var child in gameObject.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void Destroy(GameObject target, float delay)
        {
            if (target != null) doomed.Add((target, now + delay));
        }

        static void Kill(GameObject target)
        {
            if (target.destroyed) return;
            target.transform.parent?.children.Remove(target.transform);
            KillTree(target);
        }

        static void KillTree(GameObject target)
        {
            foreach (var component in target.components)
            {
                // Only OnDisable runs on the way out; Unity also calls OnDestroy on each destroyed
                // script that had awoken, which this stub never does.
                if (component is MonoBehaviour b && b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                }
                component.destroyed = true;
            }
            target.destroyed = true;
            objects.Remove(target);
            foreach (var child in target.transform.children) KillTree(child.gameObject);
        }

        internal static void LoadScene(string name) { nextScene = name; }

        // At the end of the frame: every object not kept by DontDestroyOnLoad goes, and the scene's
        // builder runs.
        static void LoadNow()
        {
            var name = nextScene;
            nextScene = null;
            foreach (var root in Roots)
            {
                if (!root.keep) Kill(root);
            }
            Scene = name;
            Loads++;
            // By this point the old scene's objects are already gone and Scene and Loads already
            // changed, whereas Unity keeps the current scene when a scene name cannot be loaded.
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            Build(build);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        // A coroutine stops with its owner; WaitForSeconds counts game time, anything else a frame.
        static void Step(Coroutine c)
        {
            bool more = false;
            // A routine whose owner is inactive simply ends here with no message, while Unity logs
            // an error when a coroutine is started on an inactive object.
            if (c.owner && c.owner.gameObject.activeInHierarchy) Run(() => more = c.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // A routine started during a frame's Start or Update gets resumeAt equal to now, so
            // the coroutine loop of that same frame steps it again; in Unity a yield of null
            // resumes only on the next frame.
            c.resumeAt = now + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }
}
