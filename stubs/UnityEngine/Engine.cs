// Stand-in for the Unity engine's player loop: the life cycle (Awake, OnEnable, Start, Update),
// coroutines on virtual game time, Instantiate, Destroy and scene loading. Not a Unity type: the
// host (example/) drives it through Frame() and hears what changed through Reported.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time that one frame advances, before Time.timeScale.</summary>
        public const float Step = 0.1f;
        public static int FrameCount { get; private set; }
        internal static double time, unscaledTime;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static int? sceneToLoad;

        /// <summary>Builds the scene of a build index; set by the host.</summary>
        public static Action<int> SceneBuilder;
        internal static int SceneIndex;
        /// <summary>(kind, key, value): "text", "sound", "log", ... for the host to print.</summary>
        public static event Action<string, string, string> Reported;

        public static void Report(string kind, string key, string value) { Reported?.Invoke(kind, key, value); }

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.live && !o.destroyed).ToList(); } }

        /// <summary>The object's path; rows of the same name under one parent are told apart by #n.</summary>
        public static string PathOf(GameObject go)
        {
            string path = null;
            for (var t = go.transform; t != null; t = t.parent)
            {
                string part = t.gameObject.name;
                var twins = t.parent == null ? null : t.parent.children.FindAll(c => c.gameObject.name == part);
                if (twins != null && twins.Count > 1) part += "#" + twins.IndexOf(t);
                path = path == null ? part : part + "/" + path;
            }
            return path;
        }

        /// <summary>Clears everything: objects, time, pending work (between tests).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Kill(go);
            objects.Clear(); toDestroy.Clear(); sceneToLoad = null;
            time = unscaledTime = 0; FrameCount = 0; Time.timeScale = 1f;
            Input.Clear();
        }

        /// <summary>Builds a scene as a load does: objects made inside are woken together at the end.</summary>
        public static void LoadScene(int buildIndex)
        {
            SceneIndex = buildIndex;
            foreach (var go in objects.ToArray()) if (!go.transform.root.gameObject.keepOnLoad) Kill(go);
            objects.RemoveAll(o => o.destroyed);
            loading = true;
            try { SceneBuilder?.Invoke(buildIndex); }
            finally { loading = false; }
            foreach (var go in objects.ToArray()) if (!go.live) MakeLive(go);
        }
        static bool loading;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (!loading) MakeLive(go);
        }

        static void MakeLive(GameObject go)
        {
            go.live = true;
            if (go.activeInHierarchy) foreach (var c in go.components.ToArray()) Wake(c);
        }

        // ---- life cycle ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => string.Equals(x.Name, name, StringComparison.Ordinal) && x.GetParameters().Length == args);
            return methods[key] = m;
        }

        static void Call(Component c, string message)
        {
            var m = FindMethod(c.GetType(), message, 0);
            if (m == null) return;
            try { m.Invoke(c, null); }
            catch (Exception e) { LogException(e); }
        }

        public static void LogException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Report("log", "", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.destroyed || !c.owner.live) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static void Enabled(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && b.owner.live) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive || !go.live) return;
            foreach (var g in Tree(go))
            {
                if (!g.active) continue;
                foreach (var c in g.components.ToArray())
                {
                    if (now) Wake(c);
                    else if (c is MonoBehaviour mb) foreach (var co in mb.coroutines.ToArray()) Stop(co);
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        // ---- the frame ----
        public static void Frame()
        {
            FrameCount++;
            // In this stub a frame always advances game time by Step × timeScale, which is 0.1 s
            // at scale 1. Unity's Time.deltaTime follows the real time each frame took.
            float dt = Step * Time.timeScale;
            Time.deltaTime = dt;
            time += dt; unscaledTime += Step;

            var live = objects.Where(o => o.live && !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var mb in live)
                if (!mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in live)
                if (mb.started && mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) Call(mb, "Update");

            foreach (var co in live.SelectMany(m => m.coroutines).ToList())
                if (!co.done && co.steppedFrame < FrameCount && Ready(co)) MoveNext(co);

            Input.NextFrame();
            foreach (var o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();
            if (sceneToLoad != null) { int index = sceneToLoad.Value; sceneToLoad = null; LoadScene(index); }
        }

        internal static void RequestScene(int index) { sceneToLoad = index; }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (!owner.owner.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            owner.coroutines.Add(co);
            MoveNext(co);
            return co;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case null: return true;
                case WaitForSeconds _: return time >= co.resumeAt - 1e-6;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void MoveNext(Coroutine co)
        {
            co.steppedFrame = FrameCount;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (co.done) return;
            if (!more) { Stop(co); return; }
            var y = co.routine.Current;
            if (y is IEnumerator nested) y = co.owner.StartCoroutine(nested);
            co.wait = y;
            if (y is WaitForSeconds w) co.resumeAt = time + w.seconds;
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            co.owner.coroutines.Remove(co);
        }

        // ---- Instantiate and Destroy ----
        internal static Object Instantiate(Object original)
        {
            var go = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(go, null, map);
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            // Only a GameObject original gets "(Clone)" added to its name here. Unity also names
            // the copied GameObject with "(Clone)" when a component is passed.
            if (original is GameObject) copy.name = go.name + "(Clone)";
            foreach (var g in Tree(copy)) Register(g);
            return map[original];
        }

        static GameObject CopyTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
        {
            var tf = (Transform)go.transform.CloneRaw();
            tf.children = new List<Transform>();
            tf.parentTf = parent;
            if (parent != null) parent.children.Add(tf);
            var copy = new GameObject(go.name, tf) { active = go.active };
            map[go] = copy; map[go.transform] = tf;
            foreach (var c in go.components)
            {
                if (c == go.transform || c.destroyed) continue;
                // MemberwiseClone copies every field, private and non-serialized ones included.
                // Unity's Instantiate copies only serialized fields and leaves the rest at their
                // initial values.
                var cc = (Component)c.CloneRaw();
                cc.owner = copy;
                if (cc is MonoBehaviour mb) { mb.awoken = mb.started = false; mb.coroutines = new List<Coroutine>(); }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in go.transform.children) CopyTree(child.gameObject, tf, map);
            return copy;
        }

        // Fields that point inside the copied tree point at the copies; events and lists are not shared.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" || f.Name == "parentTf" || f.Name == "coroutines") continue;
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var to)) f.SetValue(c, to);
                    else if (v is Events.UnityEventBase) f.SetValue(c, Activator.CreateInstance(v.GetType()));
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var te)) na.SetValue(te, i);
                        f.SetValue(c, na);
                    }
                    else if (v is IList list && v.GetType().IsGenericType)
                    {
                        var nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (var e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out var te) ? te : e);
                        f.SetValue(c, nl);
                    }
                }
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        /// <summary>True once Destroy was called on the object or an object above it.</summary>
        public static bool IsDying(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent) if (toDestroy.Contains(t.gameObject)) return true;
            return go.destroyed;
        }

        /// <summary>
        /// No OnDisable or OnDestroy is called when an object or component is destroyed here,
        /// unlike Unity, which calls both.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                go.transform.parent?.children.Remove(go.transform);
                go.transform.parentTf = null;
                Kill(go);
                objects.RemoveAll(o => o.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) foreach (var co in mb.coroutines.ToArray()) Stop(co);
                c.destroyed = true;
                c.owner.components.Remove(c);
            }
        }

        static void Kill(GameObject go)
        {
            foreach (var g in Tree(go).ToList())
            {
                foreach (var c in g.components)
                {
                    if (c is MonoBehaviour mb) foreach (var co in mb.coroutines.ToArray()) Stop(co);
                    c.destroyed = true;
                }
                g.destroyed = true;
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal object wait;
        internal double resumeAt;
        internal int steppedFrame;
        internal bool done;
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float time { get { return (float)Engine.time; } }
        public static float unscaledTime { get { return (float)Engine.unscaledTime; } }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at Step in this stub; in Unity it is the measured real time of the last frame.
        /// </summary>
        public static float unscaledDeltaTime { get { return Engine.Step; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get { return Engine.SceneIndex; } }
    }

    public static class SceneManager
    {
        /// <summary>Rebuilds the scene at the end of the frame, as Unity does; objects kept with DontDestroyOnLoad stay.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestScene(sceneBuildIndex); }
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
