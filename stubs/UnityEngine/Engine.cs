// Stand-in for the Unity engine's player loop: builds scenes through the host's build list, runs
// frames on a simulated clock, sends the scripts' messages by reflection and runs coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 1f / 60f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> building;

        /// <summary>The host's build list: index = build index.</summary>
        public static List<string> BuildList = new List<string>();
        /// <summary>The host's scene builder: creates the named scene's objects.</summary>
        public static Action<string> SceneBuilder = _ => { };
        /// <summary>Where Debug.Log, scene loads, OpenURL and Quit are reported.</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions thrown by the scripts' messages, which the player logs and survives.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;
        public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
        internal static string pendingLevel;
        internal static AsyncOperation pendingAsync;
        public static string LoadedLevelName { get; private set; } = "";
        /// <summary>What the last frame drew: the screen.</summary>
        public static List<GUI.Drawn> Drawn => GUI.lastFrame;
        /// <summary>The objects at the top of the hierarchy, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots => objects.Where(g => g.transform.parent == null).ToList();

        /// <summary>Clears every object and static engine state; the game's own statics stay.</summary>
        public static void Reset(int seed = 1)
        {
            foreach (var g in objects.ToList()) g.destroyed = true;
            objects.Clear(); coroutines.Clear(); doomed.Clear(); Errors.Clear();
            QuitRequested = false; pendingLevel = null; pendingAsync = null; LoadedLevelName = "";
            Time.Reset(); Input.Reset(); GUI.Reset();
            Random.InitState(seed);
        }

        /// <summary>Takes the object out of the scene: a prefab, kept only to be instantiated.</summary>
        public static T Prefab<T>(T g) where T : Object
        {
            var go = g as GameObject;
            foreach (var t in go.GetComponentsInChildrenAll()) objects.Remove(t.gameObject);
            return g;
        }

        public static void LoadScene(string name)
        {
            // A scene missing from the build list throws here; Unity instead logs an error and
            // loads nothing.
            if (!BuildList.Contains(name)) throw new ArgumentException("scene not in the build list: " + name);
            foreach (var g in objects.ToList())
                if (!g.transform.root.gameObject.persistent) DestroyNow(g);
            coroutines.RemoveAll(c => c.owner.destroyed);
            LoadedLevelName = name;
            Output("[scene] " + name);
            building = new List<Component>();
            SceneBuilder(name);
            var built = building;
            building = null;
            foreach (var c in built) Added(c);
        }

        /// <summary>One frame: input, Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, then destroys and loads.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            var live = Started();
            // FixedUpdate runs exactly once per frame, just before Update. Unity runs it zero or
            // more times per frame to keep a fixed timestep.
            foreach (var b in live) if (Alive(b) && b.started) Send(b, "FixedUpdate");
            foreach (var b in live) if (Alive(b) && b.started) Send(b, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && (c.waiting == null || c.waiting())) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var b in Behaviours().Where(b => b.started)) if (Alive(b)) Send(b, "LateUpdate");
            foreach (var cam in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Camera>().Where(Alive).ToList())
                foreach (var b in cam.gameObject.components.OfType<MonoBehaviour>().Where(b => Alive(b) && b.started).ToList())
                {
                    Send(b, "OnPreCull"); Send(b, "OnPreRender");
                    // OnRenderImage gets null for both its source and destination textures and
                    // nothing is rendered, where Unity passes the camera's render textures.
                    if (FindMessage(b.GetType(), "OnRenderImage") is MethodInfo m && m.GetParameters().Length == 2)
                        Invoke(b, m, new object[] { null, null });
                }
            GUI.RunFrame(Behaviours().Where(b => b.started && FindMessage(b.GetType(), "OnGUI") != null).ToList());
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
            UnityEngine.Screen.ApplyPending();
            PlayerPrefs.Flush();
            if (pendingLevel != null)
            {
                string level = pendingLevel; var op = pendingAsync;
                pendingLevel = null; pendingAsync = null;
                LoadScene(level);
                if (op != null) op.isDone = true;
            }
        }

        public static void Quit()
        {
            QuitRequested = true;
            foreach (var b in Behaviours()) Send(b, "OnApplicationQuit");
            PlayerPrefs.Flush();
        }

        /// <summary>The live scripts, each started first: Start runs at the beginning of the frame after a script is enabled, before its first Update, LateUpdate or OnGUI.</summary>
        static List<MonoBehaviour> Started()
        {
            var live = Behaviours();
            foreach (var b in live) if (Alive(b) && !b.started) { b.started = true; Send(b, "Start"); }
            return Behaviours();
        }

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled && !b.destroyed).ToList();
        static bool Alive(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Added(Component c)
        {
            if (building != null) { building.Add(c); return; }
            if (c is MonoBehaviour b && c.gameObject.activeInHierarchy && objects.Contains(c.gameObject)) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.onEnableCalled && b.gameObject.activeInHierarchy && !b.destroyed) { b.onEnableCalled = true; Send(b, "OnEnable"); }
        }

        static void Sleep(MonoBehaviour b)
        {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Send(b, "OnDisable");
        }

        internal static void ActivationChanged(GameObject g, bool nowActive)
        {
            var all = new List<MonoBehaviour>();
            void Collect(GameObject o)
            {
                if (o != g && !o.activeSelf) return;
                all.AddRange(o.components.OfType<MonoBehaviour>());
                foreach (var t in o.transform.children.ToList()) Collect(t.gameObject);
            }
            Collect(g);
            if (building != null && nowActive) return;
            foreach (var b in all)
            {
                if (nowActive) { if (b.gameObject.activeInHierarchy) Wake(b); }
                else { Sleep(b); coroutines.RemoveAll(c => c.owner == b); }
            }
        }

        internal static void EnabledChanged(Behaviour c)
        {
            if (!(c is MonoBehaviour b) || building != null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Wake(b); else Sleep(b);
        }

        internal static MethodInfo FindMessage(Type t, string name)
        {
            if (messages.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && k != typeof(MonoBehaviour) && m == null; k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return messages[(t, name)] = m;
        }

        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            var m = FindMessage(b.GetType(), name);
            if (m == null) return;
            int n = m.GetParameters().Length;
            if (n == 0) Invoke(b, m, new object[0]);
            else if (n == args.Length) Invoke(b, m, args);
        }

        static void Invoke(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try
            {
                if (m.Invoke(b, args) is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e) { Fail(b, m.Name, e.InnerException); }
        }

        static void Fail(MonoBehaviour b, string where, Exception e)
        {
            Errors.Add(e);
            Output("[error] " + b.GetType().Name + "." + where + ": " + e.GetType().Name + ": " + e.Message);
        }

        /// <summary>Sends a message with arguments to every script on the object (OnTriggerEnter, the page's SendMessage).</summary>
        public static void SendToObject(GameObject g, string name, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(Alive).ToList()) Send(b, name, args);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.waiting = null;
            while (c.stack.Count > 0)
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Fail(c.owner, "coroutine", e); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    case WaitForSeconds w: float until = Time.time + w.seconds; c.waiting = () => Time.time >= until; return;
                    case Coroutine other: c.waiting = () => other.done; return;
                    case AsyncOperation op: c.waiting = () => op.isDone; return;
                    case WWW www: c.waiting = www.Wait; return;
                    // Any other yielded value, null included, resumes the coroutine after the next
                    // frame's Update. Unity gives some yield instructions, such as
                    // WaitForEndOfFrame and WaitForFixedUpdate, other points in the frame.
                    default: return;
                }
            }
            c.done = true;
        }

        internal static void ScheduleDestroy(Object o, float at) => doomed.Add((o, at));

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var t in g.transform.children.ToList()) DestroyNow(t.gameObject);
                foreach (var b in g.components.OfType<MonoBehaviour>()) Sleep(b);
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) Sleep(b);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
            coroutines.RemoveAll(k => k.owner.destroyed);
        }

        /// <summary>Instantiate: copies the object, its children and components with their fields; references inside the copy point at the copy.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // An original that is neither a GameObject nor a Component comes back as the same
            // instance unless it implements ICloneable, while Unity's Instantiate always returns a
            // new object.
            if (source == null) return original is ICloneable k ? (Object)k.Clone() : original;
            var map = new Dictionary<Object, Object>();
            var pending = building;
            building = new List<Component>();
            var copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            var woken = building;
            building = pending;
            foreach (var c in woken) Added(c);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { layer = source.layer, tag = source.tag, selfActive = source.selfActive };
            map[source] = g;
            g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            map[source.transform] = g.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
                building.Add(n);
            }
            foreach (var t in source.transform.children) CopyTree(t.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                if (t != typeof(MonoBehaviour))
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && t.Assembly != typeof(Component).Assembly) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) v = mapped;
                    else if (v is Array a && !(v is string))
                    {
                        var arr = (Array)a.Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) is Object e && map.TryGetValue(e, out var me)) arr.SetValue(me, i);
                        v = arr;
                    }
                    else if (v is ICloneable cl && !(v is string)) v = cl.Clone();
                    // Reference values that are not engine objects, arrays or ICloneable, such as
                    // a List, end up shared between original and copy, where Unity's serialization
                    // gives the copy its own list. Public fields are copied even when marked
                    // NonSerialized, which Unity skips.
                    f.SetValue(to, v);
                }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
