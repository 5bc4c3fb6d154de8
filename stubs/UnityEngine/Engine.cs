// A stand-in for the Unity engine: its player loop. A program registers a builder for each scene's
// build index, loads one and steps frames; the scripts see the frame loop, the fixed steps, the
// invokes, the coroutines, simple box triggers and the scene loads that Unity would give them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1 / 60f, FixedTime = 0.02f;

        /// <summary>The builder of each scene, by build index.</summary>
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static int scene = -1;
        public static bool quit;
        /// <summary>The labels of the OnGUI buttons drawn in the last frame.</summary>
        public static List<string> guiLabels = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroying = new HashSet<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Routine> coroutines = new List<Routine>();
        internal static int? loadPending;
        internal static AsyncOperation loading;
        internal static string clicked;
        internal static double time;
        static double fixedTime;
        static int frame;
        static bool building;
        static List<string> drawing = new List<string>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly HashSet<string> logged = new HashSet<string>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal sealed class Invocation
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal readonly float repeat;
            internal double at;

            internal Invocation(MonoBehaviour owner, string method, float delay, float repeat)
            {
                this.owner = owner; this.method = method; this.repeat = repeat; at = time + delay;
            }
        }

        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            internal string name;
            internal int frame;
            internal double resume;
            internal Func<bool> until;
        }

        /// <summary>The loaded scene's objects, prefabs left out.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Keeps an object and its children out of the scene, for Instantiate to copy.</summary>
        public static T Prefab<T>(T original) where T : Object
        {
            SetInScene(original as GameObject ?? ((Component)(Object)original).gameObject, false);
            return original;
        }

        /// <summary>GUI.Button with this label returns true in the next frame.</summary>
        public static void Click(string label) => clicked = label;

        /// <summary>Destroys every scene object, then builds the scene and wakes its active objects.</summary>
        public static void Load(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Kill(go);
            destroying.Clear();
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            loadPending = null;
            loading = null;
            scene = index;
            building = true;
            scenes[index]();
            building = false;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) Enable(go);
        }

        public static void Run(float seconds)
        {
            double end = time + seconds - 1e-6;
            while (!quit && time < end) Step();
        }

        /// <summary>One frame: the fixed steps that fall in it, each followed by the triggers, then Update, the invokes, the coroutines, OnGUI and the end of the frame.</summary>
        public static void Step()
        {
            frame++;
            double end = time + FrameTime;
            while (fixedTime + FixedTime <= end + 1e-6)
            {
                time = fixedTime += FixedTime;
                Time.deltaTime = FixedTime;
                Starts();
                Send("FixedUpdate");
                Triggers();
            }
            time = end;
            Time.deltaTime = FrameTime;
            Starts();
            Send("Update");
            RunInvokes();
            RunCoroutines();
            drawing = new List<string>();
            Send("OnGUI");
            guiLabels = drawing;
            clicked = null;
            foreach (GameObject go in destroying.ToArray()) Kill(go);
            destroying.Clear();
            CrossPlatformInputManager.EndFrame();
            if (loading != null)
            {
                if (loading.progress >= 0.9f) loadPending = loading.scene;
                else loading.progress += 0.45f;
            }
            if (loadPending.HasValue) Load(loadPending.Value);
        }

        internal static bool Button(string label)
        {
            drawing.Add(label);
            return label == clicked;
        }

        internal static void SetInScene(GameObject go, bool inScene)
        {
            var list = new List<GameObject>();
            GameObject.Collect(go, list, false);
            foreach (GameObject g in list)
            {
                g.inScene = inScene;
                if (inScene) objects.Add(g); else objects.Remove(g);
            }
            if (inScene && !building)
                foreach (GameObject g in list)
                    if (g.activeInHierarchy) Enable(g);
        }

        internal static void Enable(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken) { behaviour.awoken = true; Call(behaviour, "Awake"); }
                if (behaviour.enabled) Call(behaviour, "OnEnable");
            }
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().ToArray())
                if (behaviour.enabled && behaviour.awoken) Call(behaviour, "OnDisable");
            coroutines.RemoveAll(coroutine => coroutine.owner.gameObject == go);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (GameObject g in go.ActiveHierarchy()) Disable(g);
            var list = new List<GameObject>();
            GameObject.Collect(go, list, false);
            go.transform.parentTransform?.children.Remove(go.transform);
            foreach (GameObject g in list)
            {
                g.destroyed = true;
                foreach (Component component in g.components) component.destroyed = true;
                objects.Remove(g);
            }
            invokes.RemoveAll(invocation => invocation.owner.destroyed);
            coroutines.RemoveAll(coroutine => coroutine.owner.destroyed);
        }

        internal static MethodInfo Method(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            try { Method(behaviour.GetType(), name, args.Length)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Log(e); }
        }

        /// <summary>Each distinct error is printed once, as Unity's console collapses them.</summary>
        static void Log(Exception e)
        {
            string error = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0];
            if (logged.Add(error)) Console.Error.WriteLine(error);
        }

        static IEnumerable<MonoBehaviour> Behaviours(bool started) =>
            objects.ToArray().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray())
                .Where(behaviour => behaviour.enabled && behaviour.started == started && behaviour.gameObject.activeInHierarchy);

        static void Starts()
        {
            foreach (MonoBehaviour behaviour in Behaviours(false).ToArray())
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy) { behaviour.started = true; Call(behaviour, "Start"); }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours(true)) Call(behaviour, message);
        }

        static Vector3 Extent(Collider collider)
        {
            Vector3 size = Vector3.Scale(collider.Size, collider.transform.lossyScale);
            return new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)) / 2;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 gap = a.transform.position - b.transform.position, reach = Extent(a) + Extent(b);
            // Boxes are compared as axis-aligned at the object's position, so rotation plays no
            // part, unlike Unity's oriented colliders.
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }

        static List<Collider> Colliders() =>
            objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToList();

        internal static bool Blocked(Collider mover) =>
            Colliders().Any(other => other != mover && !other.isTrigger && Overlap(mover, other));

        /// <summary>OnTriggerEnter on both sides on the first step two colliders overlap, OnTriggerStay on the steps after.</summary>
        static void Triggers()
        {
            // Every pair of overlapping enabled colliders gets these messages, solid or trigger,
            // with or without a Rigidbody, and nothing is sent when they part. Unity needs a
            // trigger and a Rigidbody in the pair and sends OnTriggerExit.
            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
            HashSet<(Collider, Collider)> before = touching;
            touching = now;
            foreach ((Collider a, Collider b) in now)
            {
                string message = before.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                Message(a, message, b);
                Message(b, message, a);
            }
        }

        static void Message(Collider to, string message, Collider other)
        {
            if (to.destroyed) return;
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(behaviour, message, other);
        }

        static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.ToArray())
                while (invocation.at <= time + 1e-6 && invokes.Contains(invocation))
                {
                    if (invocation.repeat > 0) invocation.at += invocation.repeat;
                    else invokes.Remove(invocation);
                    Call(invocation.owner, invocation.method);
                }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            // An inactive owner gets null here with no message, where Unity logs an error.
            if (!owner.gameObject.activeInHierarchy) return null;
            var coroutine = new Routine { owner = owner, routine = routine, name = name };
            if (Advance(coroutine)) coroutines.Add(coroutine);
            return new Coroutine();
        }

        /// <summary>Runs the coroutine to its next yield; false once it has ended.</summary>
        static bool Advance(Routine coroutine)
        {
            try { if (!coroutine.routine.MoveNext()) return false; }
            catch (Exception e) { Log(e); return false; }
            object wait = coroutine.routine.Current;
            coroutine.frame = frame;
            coroutine.until = (wait as WaitUntil)?.predicate;
            // Any other yielded value, a nested Coroutine included, resumes on the next frame,
            // whereas Unity waits for a nested coroutine to finish.
            coroutine.resume = wait is WaitForSeconds seconds ? time + seconds.seconds : 0;
            return true;
        }

        static void RunCoroutines()
        {
            foreach (Routine coroutine in coroutines.ToArray())
            {
                if (!coroutines.Contains(coroutine) || coroutine.frame >= frame) continue;
                if (coroutine.until != null ? !coroutine.until() : time + 1e-6 < coroutine.resume) continue;
                if (!Advance(coroutine)) coroutines.Remove(coroutine);
            }
        }
    }

    public static class Time
    {
        /// <summary>1/60 s in a frame, 0.02 s inside FixedUpdate.</summary>
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
    }

    public static class Application
    {
        /// <summary>
        /// Never read: frames here always last 1/60 s, while Unity caps its frame rate with this
        /// value.
        /// </summary>
        public static int targetFrameRate;

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.loadPending = index;

        public static void Quit() => Engine.quit = true;
    }

    public sealed class AsyncOperation
    {
        internal int scene;
        public float progress;
        /// <summary>
        /// isDone is never set here, while Unity's becomes true once the load completes.
        /// </summary>
        public bool isDone;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, while Unity reports the real window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class GUI
    {
        /// <summary>True in the frame after the program clicked this label (Engine.Click).</summary>
        public static bool Button(Rect position, string text) => Engine.Button(text);
    }

    public static class Handheld
    {
        /// <summary>No device: does nothing.</summary>
        public static void Vibrate() { }
    }

    /// <summary>Kept in a small text file, a "key value" line each, so that they outlive the program.</summary>
    public static class PlayerPrefs
    {
        public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-stand-in", "PlayerPrefs.txt");
        static Dictionary<string, int> values;
        static string readFrom;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null && readFrom == path) return values;
                readFrom = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(line => line.Split(' ')).ToDictionary(part => part[0], part => int.Parse(part[1]))
                    : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        /// <summary>
        /// Every SetInt writes the file at once, while Unity writes on quit or on PlayerPrefs.Save;
        /// only ints are kept.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            File.WriteAllLines(path, values.Select(pair => pair.Key + " " + pair.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Progress moves 0.45 a frame; the scene is replaced at the end of the frame after it reaches 0.9.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) =>
            Engine.loading = new AsyncOperation { scene = sceneBuildIndex };
    }
}
