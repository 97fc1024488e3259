// Engine stand-in: the player loop that the host (the example, the tests) drives: scenes, frames, time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    public static class Player
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        public const float frameStep = 0.02f;
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> nextFrame = new List<Coroutine>();
        internal static List<Coroutine> endOfFrame = new List<Coroutine>();
        internal static List<Object> pendingDestroys = new List<Object>();
        static Dictionary<string, Action> scenes;
        static string pendingScene;
        static int asyncFrames;
        static float fixedTime;
        internal static int buildDepth;

        public static bool building { get { return buildDepth > 0; } }
        public static bool quit { get; private set; }
        public static string activeScene { get; private set; }
        public static int sceneLoads { get; private set; }

        public static void Start(Dictionary<string, Action> sceneTable, string firstScene, string dataFolder)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                DestroyNow(go);
            GameObject.all.Clear();
            invokes.Clear();
            nextFrame.Clear();
            endOfFrame.Clear();
            pendingDestroys.Clear();
            pendingScene = null;
            quit = false;
            buildDepth = 0;
            Time.Reset();
            Application.persistentDataPath = dataFolder;
            PlayerPrefs.Open(dataFolder);
            scenes = sceneTable;
            Assembly game = Assembly.Load("Assembly-CSharp");
            ResetStatics(game);
            foreach (Type t in game.GetTypes())
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>() != null && !t.ContainsGenericParameters)
                        m.Invoke(null, null);
            LoadNow(firstScene);
        }

        static void ResetStatics(Assembly game)
        {
            var types = new HashSet<Type>();
            foreach (Type t in game.GetTypes())
                for (Type b = t; b != null && b.Assembly == game; b = b.BaseType)
                    if (!b.ContainsGenericParameters)
                        types.Add(b);
            foreach (Type t in types)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer == null)
                    continue;
                var rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, t.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
        }

        public static GameObject Prefab(Func<GameObject> build)
        {
            buildDepth++;
            try
            {
                GameObject root = build();
                foreach (GameObject g in root.Tree(true))
                    g.isAsset = true;
                return root;
            }
            finally
            {
                buildDepth--;
            }
        }

        internal static void LoadScene(string name, int framesLater)
        {
            pendingScene = name;
            asyncFrames = framesLater;
        }

        static void LoadNow(string name)
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (!go.isAsset && !go.destroyed && go.transform.parent == null && !go.keptOnLoad)
                    DestroyNow(go);
            activeScene = name;
            sceneLoads++;
            buildDepth++;
            try
            {
                scenes[name]();
            }
            finally
            {
                buildDepth--;
            }
            var woken = GameObject.all.Where(g => g.live && g.activeInHierarchy).SelectMany(g => g.components).ToList();
            var behaviours = woken.OfType<Behaviour>().Where(b => !b.awoken).ToList();
            // Every Awake of the scene runs here before any OnEnable, whereas Unity gives each
            // script its OnEnable right after its own Awake before it wakes the next script.
            foreach (Component c in woken)
                Awaken(c);
            foreach (Behaviour b in behaviours)
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, "OnEnable");
        }

        // Engine components that are not behaviours (a particle system) are told each time they wake.
        internal static void Awaken(Component c)
        {
            if (c is Behaviour b)
                b.Awaken();
            else
                Call(c, "Awake");
        }

        // One frame; the host's input (a tap, a click) is handled after the new behaviours' Start.
        public static void Frame(Action input = null)
        {
            if (quit)
                return;
            GUI.labels.Clear();
            Time.Advance(frameStep);
            foreach (Behaviour b in Live())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            input?.Invoke();
            fixedTime += Time.deltaTime;
            float delta = Time.deltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedTime -= Time.fixedDeltaTime;
                // Only deltaTime is swapped for the fixed step, so Time.time keeps the frame's
                // value inside FixedUpdate, whereas Unity's Time.time there reads as the fixed
                // time.
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
            }
            Time.deltaTime = delta;
            Send("Update");
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Remove(i) || Object.IsNull(i.owner))
                    continue;
                Call(i.owner, i.method);
            }
            Resume(nextFrame);
            Send("LateUpdate");
            Send("OnGUI");
            Resume(endOfFrame);
            EndOfFrame();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f && !quit; t += frameStep)
                Frame();
        }

        static void EndOfFrame()
        {
            while (pendingDestroys.Count > 0)
            {
                Object o = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene != null && asyncFrames-- <= 0)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        static void Resume(List<Coroutine> list)
        {
            Coroutine[] due = list.ToArray();
            list.Clear();
            foreach (Coroutine c in due)
                c.Step();
        }

        static IEnumerable<Behaviour> Live()
        {
            return GameObject.all.ToArray().Where(g => g.live && g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Behaviour>().ToArray())
                .Where(b => b.enabled && b.awoken && !b.destroyed);
        }

        static void Send(string message)
        {
            foreach (Behaviour b in Live())
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    Call(b, message);
        }

        // Every behaviour of the object and its children hears OnDisable and OnDestroy while all of
        // them still stand; only then are they gone.
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed)
                return;
            if (o is GameObject go)
            {
                List<GameObject> tree = go.Tree(true);
                foreach (GameObject g in tree)
                {
                    bool active = g.activeInHierarchy;
                    foreach (Component c in g.components.ToArray())
                        Tell(c, active);
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components)
                        Gone(c);
                    g.destroyed = true;
                    GameObject.all.Remove(g);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (o is Component c)
            {
                Tell(c, c.gameObject.activeInHierarchy);
                Gone(c);
                c.gameObject.components.Remove(c);
            }
            else
                o.destroyed = true;
        }

        static void Tell(Component c, bool active)
        {
            if (c is Behaviour b && b.awoken && !c.destroyed && c.gameObject.live)
            {
                if (active && b.enabled)
                    Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
        }

        static void Gone(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.owner == c);
        }

        public static void SendToAll(string message, object value = null)
        {
            foreach (Behaviour b in Live())
                Call(b, message, value);
        }

        internal static void Quit()
        {
            SendToAll("OnApplicationQuit");
            quit = true;
        }

        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            return Methods(type, name).FirstOrDefault(m => m.GetParameters().Length == parameters);
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        internal static bool Call(Component c, string name, object value = null)
        {
            MethodInfo[] candidates = Methods(c.GetType(), name);
            MethodInfo m = candidates.FirstOrDefault(x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? candidates.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null)
                return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            return true;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 with no setter in this stub; Unity's fixedDeltaTime defaults to 0.02 but
        /// can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale = 1;

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0;
            timeScale = 1;
        }

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
            // realtimeSinceStartup grows by the unscaled frame step, so it counts simulated
            // frames, unlike Unity's, which follows the real clock.
            realtimeSinceStartup += step;
        }
    }
}
