// Engine stand-in: game objects and the components on them, with the engine's life-cycle messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Only RequireReceiver exists in this stub, so it is also the only value the options argument
    /// can take; Unity's enum adds DontRequireReceiver.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool keptOnLoad;
        bool m_active = true;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform { get; internal set; }

        public bool activeSelf { get { return m_active; } }

        public bool activeInHierarchy
        {
            get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal void SetActiveQuiet(bool value)
        {
            m_active = value;
        }

        internal bool live { get { return !isAsset && !destroyed && !Player.building; } }

        public void SetActive(bool value)
        {
            if (value == m_active)
                return;
            List<GameObject> tree = Tree(true);
            bool[] before = tree.Select(g => g.activeInHierarchy).ToArray();
            m_active = value;
            for (int i = 0; i < tree.Count; i++)
            {
                if (!tree[i].live || before[i] == tree[i].activeInHierarchy)
                    continue;
                if (value)
                    tree[i].Wake();
                else
                    foreach (Behaviour b in tree[i].components.OfType<Behaviour>().ToArray())
                        if (b.enabled)
                            Player.Call(b, "OnDisable");
            }
        }

        internal List<GameObject> Tree(bool includeInactive)
        {
            var list = new List<GameObject>();
            if (!includeInactive && !activeInHierarchy)
                return list;
            list.Add(this);
            foreach (Transform child in transform.children)
                list.AddRange(child.gameObject.Tree(includeInactive));
            return list;
        }

        internal void Wake()
        {
            foreach (Component c in components.ToArray())
                Player.Awaken(c);
            foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
                if (b.enabled && !b.destroyed && activeInHierarchy)
                    Player.Call(b, "OnEnable");
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
                if (GetComponent(r.type) == null)
                    AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                Transform old = transform;
                transform = t;
                if (old != null)
                {
                    t.Take(old);
                    components[components.IndexOf(old)] = t;
                    return t;
                }
            }
            components.Add(c);
            if (live && activeInHierarchy && c is Behaviour b)
            {
                b.Awaken();
                if (b.enabled && !b.destroyed)
                    Player.Call(b, "OnEnable");
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                received |= !c.destroyed && Player.Call(c, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        bool m_enabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (value == m_enabled)
                    return;
                m_enabled = value;
                if (awoken && gameObject.live && gameObject.activeInHierarchy)
                    Player.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal void Awaken()
        {
            if (awoken || destroyed)
                return;
            awoken = true;
            Player.Call(this, "Awake");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add(new Player.Invocation { owner = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke()
        {
            Player.invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            Player.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            // On an inactive object, Step returns before the first MoveNext, so the routine never
            // runs and nothing is logged, whereas Unity logs an error that the coroutine couldn't
            // be started because the object is inactive.
            c.Step();
            return c;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Player.Find(GetType(), methodName, 0);
            return StartCoroutine((System.Collections.IEnumerator)m.Invoke(this, null));
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            // No Awake or OnEnable reaches the new instance in this stub, while Unity calls both
            // when it creates a ScriptableObject.
            return (ScriptableObject)Activator.CreateInstance(type);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class WaitForEndOfFrame { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;

        internal void Step()
        {
            if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy)
                return;
            // Any yielded value other than WaitForEndOfFrame resumes on the next frame here,
            // including a nested IEnumerator, a Coroutine or a timed wait, whereas Unity holds the
            // routine until that yield is done.
            if (routine.MoveNext())
                (routine.Current is WaitForEndOfFrame ? Player.endOfFrame : Player.nextFrame).Add(this);
        }
    }
}
