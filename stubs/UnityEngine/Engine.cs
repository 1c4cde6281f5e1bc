/*
 * Stand-in for the game engine's player loop (UnityEngine): scene loading, the lifecycle messages,
 * coroutines, Invoke, delayed Destroy, animation clips' end events, Instantiate and game time.
 * Engine is the host's side of it: Load a scene, run a Frame, list the scene's objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Frame advances scaled game time by one step. It then runs, in this order, Start where due,
    /// FixedUpdate and a physics step while time runs, Update, due coroutines, due Invokes, due
    /// destroys, finished animator clips and any pending scene load. Behaviours join the live list
    /// when their object is first walked active, which Load does for active roots and SetActive or
    /// Clone do later; Kill takes them out.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes =
            new List<(MonoBehaviour, string, double)>();
        static readonly Dictionary<GameObject, double> doomed = new Dictionary<GameObject, double>();
        static readonly Dictionary<Animator, double> clips = new Dictionary<Animator, double>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static double now;
        internal static int frame;
        const double Early = 1e-6;

        /// <summary>Every object of the loaded scene, active or not, parents first.</summary>
        public static IEnumerable<GameObject> Objects => roots.ToArray().SelectMany(r => Tree(r, false));

        internal static IEnumerable<GameObject> Live() => roots.ToArray().SelectMany(r => Tree(r, true));

        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.activeSelf) yield break;
            yield return g;
            foreach (var c in g.transform.children.ToArray())
                foreach (var d in Tree(c.gameObject, activeOnly)) yield return d;
        }

        /// <summary>Takes a built object out of the scene, to be used only as Instantiate's template.</summary>
        public static GameObject Template(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        /// <summary>Replaces every object with the scene that the build index names, then wakes it.</summary>
        public static void Load(int index)
        {
            foreach (var r in roots.ToArray()) Kill(r);
            Physics2D.contacts.Clear();
            SceneManager.current = index;
            SceneManager.pending = -1;
            SceneManager.async = null;
            loading = true;
            try { SceneManager.scenes[index].build(); }
            finally { loading = false; }
            foreach (var r in roots.ToArray()) if (r.activeSelf) Walk(r, true);
        }

        /// <summary>One frame: 1/50 s of game time times timeScale.</summary>
        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly 0.02 s times timeScale and runs FixedUpdate at most once,
            // whereas Unity's frame length varies and FixedUpdate runs on its own fixed step, zero
            // or more times a frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            now += Time.deltaTime;
            Input.NextFrame();
            Each(null);
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (var r in routines.ToArray()) if (!r.done && frame > r.since && now + Early >= r.at) r.Step();
            foreach (var c in invokes.ToArray())
                if (c.at <= now + Early && invokes.Remove(c) && c.owner) Send(c.owner, c.method);
            foreach (var d in doomed.Where(d => d.Value <= now + Early).ToList()) Kill(d.Key);
            foreach (var c in clips.Where(c => c.Value <= now + Early).ToList())
                if (clips.Remove(c.Key) && c.Key)
                    foreach (var m in c.Key.gameObject.GetComponents<MonoBehaviour>()) Send(m, c.Key.clipEndEvent);
            var a = SceneManager.async;
            if (a != null && a.allowSceneActivation) SceneManager.pending = a.index;
            if (SceneManager.pending >= 0) Load(SceneManager.pending);
        }

        static void Each(string message)
        {
            foreach (var m in live.ToArray())
            {
                if (!Runs(m)) continue;
                if (!m.started)
                {
                    m.started = true;
                    Send(m, "Start");
                }
                if (message != null && Runs(m)) Send(m, message);
            }
        }

        static bool Runs(MonoBehaviour m) => m && m.enabled && m.gameObject.activeInHierarchy;

        /// <summary>Calls the named method, whatever its access, if the behaviour has it; an exception is logged.</summary>
        internal static void Send(MonoBehaviour m, string name, object arg = null)
        {
            var key = (m.GetType(), name);
            if (!methods.TryGetValue(key, out var mi))
                methods[key] = mi = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (mi == null) return;
            try { mi.Invoke(m, mi.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Fault(e.InnerException, m, name); }
        }

        internal static void Fault(Exception e, MonoBehaviour m, string where) =>
            Debug.Log(e.GetType().Name + ": " + e.Message + " (" + m.GetType().Name + "." + where + ")");

        /// <summary>Awake, OnEnable and its animator's clip when an object becomes active; OnDisable, its coroutines and clip stopped when not.</summary>
        internal static void Activated(GameObject go, bool on)
        {
            if (!loading) Walk(go, on);
        }

        static void Walk(GameObject g, bool on)
        {
            foreach (var a in g.components.OfType<Animator>())
                if (on && a.enabled && a.clipEndEvent != null) clips[a] = now + a.clipLength;
                else clips.Remove(a);
            foreach (var m in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (on)
                {
                    if (!m.awoken)
                    {
                        m.awoken = true;
                        live.Add(m);
                        Send(m, "Awake");
                    }
                    if (m.enabled) Send(m, "OnEnable");
                }
                else
                {
                    if (m.awoken && m.enabled) Send(m, "OnDisable");
                    StopRoutines(r => r.owner == m);
                }
            }
            foreach (var c in g.transform.children.ToArray())
                if (c.gameObject.activeSelf) Walk(c.gameObject, on);
        }

        internal static void Toggled(MonoBehaviour m)
        {
            if (!loading && m.awoken && m.gameObject.activeInHierarchy) Send(m, m.enabled ? "OnEnable" : "OnDisable");
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Coroutine { owner = owner, it = it };
            routines.Add(r);
            r.Step();
            return r;
        }

        internal static void StopRoutines(Predicate<Coroutine> which)
        {
            foreach (var r in routines.Where(r => which(r))) r.done = true;
            routines.RemoveAll(which);
        }

        /// <summary>The earliest time asked for stands.</summary>
        internal static void DestroyLater(GameObject go, float t)
        {
            double at = now + t;
            if (!doomed.TryGetValue(go, out var was) || at < was) doomed[go] = at;
        }

        internal static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Walk(go, false);
            foreach (var g in Tree(go, false).ToList())
            {
                g.destroyed = true;
                doomed.Remove(g);
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour m) live.Remove(m);
                }
            }
            invokes.RemoveAll(c => !c.owner);
            go.transform.parent?.children.Remove(go.transform);
            roots.Remove(go);
        }

        /// <summary>Copies a template with its children and its components' fields, then wakes the copy.</summary>
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            // Only fields that refer directly to an object in the copied tree are remapped.
            // MemberwiseClone also copies private fields and shares arrays with the template,
            // whereas Unity remaps references inside arrays, gives the copy its own arrays and
            // resets the fields it does not serialize.
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mine)) f.SetValue(c, mine);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) Activated(copy, true);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(o.name) { tag = o.tag, active = o.active };
            if (parent != null) g.transform.SetParent(parent);
            g.transform.position = o.transform.position;
            g.transform.rotation = o.transform.rotation;
            g.transform.localScale = o.transform.localScale;
            map[o] = g;
            map[o.transform] = g.transform;
            foreach (var c in o.components.Where(c => !(c is Transform)))
            {
                var k = c.CopyFor(g);
                g.components.Add(k);
                map[c] = k;
            }
            foreach (var ch in o.transform.children) Copy(ch.gameObject, g.transform, map);
            return g;
        }
    }

    /// <summary>A running coroutine: resumed in a later frame, once its wait in scaled time is over.</summary>
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator it;
        internal double at;
        internal int since;
        internal bool done;

        internal void Step()
        {
            try
            {
                if (it.MoveNext())
                {
                    since = Engine.frame;
                    // Any yield other than WaitForSeconds, including a nested Coroutine, resumes
                    // on the next frame here, whereas Unity waits for a yielded Coroutine to
                    // finish.
                    at = it.Current is WaitForSeconds w ? Engine.now + w.seconds : 0;
                    return;
                }
            }
            catch (Exception e) { Engine.Fault(e, owner, "coroutine"); }
            done = true;
            Engine.routines.Remove(this);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.now;
    }

    public class AsyncOperation
    {
        public bool allowSceneActivation = true;
        internal int index;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>The host registers each scene, in build-index order, with the code that builds it.</summary>
    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int current = -1, pending = -1;
        internal static AsyncOperation async;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static Scene GetActiveScene() => new Scene { name = scenes[current].name };

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        /// <summary>
        /// An unknown name gives index -1, which Frame reads as no pending load, so nothing happens
        /// and nothing is logged, whereas Unity logs an error.
        /// </summary>
        public static void LoadScene(string sceneName) => pending = scenes.FindIndex(s => s.name == sceneName);

        /// <summary>Loads at the end of a frame in which allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            async = new AsyncOperation { index = scenes.FindIndex(s => s.name == sceneName) };
    }
}
