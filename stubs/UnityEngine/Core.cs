// Stand-in for the Unity engine (UnityEngine): objects, components, messages, coroutines, scene
// loading and the frame loop, only as far as the game's scripts use them. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Takes effect at once and sends no OnDestroy, unlike Unity, which destroys after the
        /// current frame's update loop and calls OnDestroy; a destroyed component only gets
        /// OnDisable here.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g) g.Remove();
            else if (o is Component c && !c.destroyed)
            {
                Host.Disable(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy) Host.Enable(c);
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            if (was) Host.ForTree(this, Host.Disable);
            active = value;
            if (!was && activeInHierarchy) Host.ForTree(this, Host.Enable);
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            bool received = false;
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) received |= Host.Call(c, methodName, value);
            if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name + "!");
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal void Remove()
        {
            if (destroyed) return;
            if (activeInHierarchy) components.ForEach(Host.Disable);
            foreach (var child in transform.children.ToList()) child.gameObject.Remove();
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Host.objects.Remove(this);
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain stored value in this stub. It does not follow the parent, and SetParent leaves
        /// it unchanged, unlike Unity, where position is in world space and a child moves with its
        /// parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it sends no OnEnable or OnDisable, unlike Unity, which sends
        /// them when enabled changes on an active object.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.Resume(new Host.Routine { owner = this, steps = routine });
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>
    /// The host's part, stand-in only: the scenes in build order, the frame loop at a fixed step
    /// and a reset of the whole world for tests.
    /// </summary>
    public static class Host
    {
        public const float Step = 0.02f;
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static IEnumerable<GameObject> Objects => objects;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        internal static int? pending;
        static double time;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public double wakeAt;
        }

        /// <summary>Runs frames for that many seconds at the fixed step, at least one frame.</summary>
        public static void Run(float seconds)
        {
            for (int n = Math.Max(1, (int)Math.Round(seconds / Step)); n > 0; n--)
            {
                frame++;
                time += Time.deltaTime;
                foreach (var c in Behaviours()) if (Running(c) && !c.started) { c.started = true; Call(c, "Start"); }
                foreach (var c in Behaviours()) if (Running(c) && c.started) Call(c, "Update");
                // A coroutine keeps running while its owner's object is inactive and is dropped
                // only once the owner is destroyed, unlike Unity, which stops an object's
                // coroutines when the object is deactivated.
                foreach (var r in routines.ToList())
                    if (r.owner.destroyed) routines.Remove(r);
                    else if (r.frame < frame && time >= r.wakeAt) Resume(r);
                if (pending is int index) { pending = null; Load(index); }
            }
        }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            routines.Clear();
            pending = null;
            time = frame = 0;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Application.platform = RuntimePlatform.LinuxPlayer;
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        static bool Running(MonoBehaviour c) => c.awoken && c.isActiveAndEnabled;

        static void Load(int index)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) g.Remove();
            int kept = objects.Count;
            building = true;
            Scenes[index].build();
            building = false;
            foreach (var g in objects.Skip(kept).ToList()) if (g.activeInHierarchy) g.components.ToList().ForEach(Enable);
            Console.WriteLine("[host] scene " + Scenes[index].name + " loaded");
            foreach (var c in Behaviours()) if (Running(c)) Call(c, "OnLevelWasLoaded", index);
        }

        internal static void ForTree(GameObject g, Action<Component> action)
        {
            if (!g.activeInHierarchy) return;
            g.components.ToList().ForEach(action);
            foreach (var child in g.transform.children.ToList()) ForTree(child.gameObject, action);
        }

        // Awake then OnEnable the first time an object comes alive; OnEnable when it comes back.
        internal static void Enable(Component c)
        {
            if (building || !(c is MonoBehaviour m) || m.destroyed) return;
            bool first = !m.awoken;
            m.awoken = true;
            if (first) Call(m, "Awake");
            if (m.enabled && !m.destroyed) Call(m, "OnEnable");
        }

        internal static void Disable(Component c)
        {
            if (c is MonoBehaviour m && m.awoken && m.enabled && !m.destroyed) Call(m, "OnDisable");
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a message on a script; one that returns IEnumerator runs as a coroutine.
        internal static bool Call(MonoBehaviour c, string name, object argument = null)
        {
            var m = Method(c.GetType(), name);
            if (m == null || c.destroyed) return false;
            try
            {
                if (m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument }) is IEnumerator routine) c.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in " + c.GetType().Name + "." + name + ": " + (e.InnerException ?? e));
            }
            return true;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled game time.
        internal static void Resume(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine("Exception in coroutine of " + r.owner.GetType().Name + ": " + e); more = false; }
            routines.Remove(r);
            if (!more || r.owner.destroyed) return;
            r.frame = frame;
            r.wakeAt = time + (r.steps.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }
    }
}
