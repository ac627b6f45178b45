// Stand-in for the Unity engine (UnityEngine): the frame loop, messages, coroutines, Invoke, cloning, time, log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        /// <summary>While above zero a scene or a clone is being built: Awake/OnEnable wait for its end.</summary>
        static int building;
        static readonly List<Component> awaiting = new List<Component>();

        internal sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float rate;
        }

        internal static void Register(GameObject go) => objects.Add(go);

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && !g.IsPrefab).ToList();

        public static IEnumerable<T> Components<T>() => Live().SelectMany(g => g.components.OfType<T>());

        internal static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform.children.ToList())
                foreach (var g in Subtree(c.gameObject)) yield return g;
        }

        internal static void BeginBuild() => building++;

        internal static void EndBuild()
        {
            if (--building > 0) return;
            var list = awaiting.ToList();
            awaiting.Clear();
            foreach (var c in list)
                if (!c.destroyed && c is MonoBehaviour m && !m.awoken && c.gameObject.activeInHierarchy && !c.gameObject.IsPrefab) Wake(m);
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour m) || c.gameObject.IsPrefab) return;
            if (building > 0) awaiting.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(m);
        }

        static void Wake(MonoBehaviour m)
        {
            m.awoken = true;
            m.Call("Awake");
            if (m.enabled && m.gameObject.activeInHierarchy) m.Call("OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building > 0 || go.IsPrefab) return;
            foreach (var m in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (m.destroyed || !go.activeInHierarchy && nowActive) continue;
                if (nowActive && !m.awoken) Wake(m);
                else if (m.enabled && m.awoken) m.Call(nowActive ? "OnEnable" : "OnDisable");
            }
            if (!nowActive) StopCoroutines(c => c.owner.gameObject == go);
        }

        // ---------------------------------------------------------------- destroy

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // A Transform passed here is passed over without any message, while Unity refuses to
            // destroy a Transform and logs an error.
            if (obj is GameObject go)
            {
                var all = Subtree(go).Reverse().ToList();
                var scripts = all.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.awoken).ToList();
                foreach (var m in scripts.Where(m => m.enabled && m.gameObject.activeInHierarchy)) m.Call("OnDisable");
                foreach (var m in scripts) m.Call("OnDestroy");
                foreach (var g in all)
                {
                    g.components.ForEach(Gone);
                    g.destroyed = true;
                }
                go.transform.parentT?.children.Remove(go.transform);
                objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour m && m.awoken)
                {
                    if (m.enabled && c.gameObject.activeInHierarchy) m.Call("OnDisable");
                    m.Call("OnDestroy");
                }
                Gone(c);
                c.gameObject.components.Remove(c);
            }
        }

        static void Gone(Component c)
        {
            c.destroyed = true;
            coroutines.RemoveAll(x => x.owner == c);
            invokes.RemoveAll(x => x.owner == c);
        }

        // ---------------------------------------------------------------- coroutines and invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var c in coroutines.Where(c => match(c))) c.done = true;
            coroutines.RemoveAll(match);
        }

        /// <summary>Runs a coroutine until its next wait; returns when it waits or ends.</summary>
        static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); more = false; co.stack.Clear(); }
                if (co.done) return;
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitingFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.timeD + w.seconds;
                return;
            }
            co.done = true;
            coroutines.Remove(co);
        }

        /// <summary>
        /// Any yielded value other than WaitForSeconds or a Coroutine, null included, resumes on
        /// the next frame's coroutine pass; Unity instead resumes WaitForEndOfFrame later in the
        /// same frame and an AsyncOperation only once it is done.
        /// </summary>
        static bool Ready(Coroutine co) => co.waitingFor switch
        {
            WaitForSeconds _ => Time.timeD >= co.resumeAt - 1e-6,
            Coroutine other => other.done,
            _ => true,
        };

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.timeD + time, rate = rate });

        // ---------------------------------------------------------------- the frame

        internal static void Frame(float step)
        {
            float dt = step * Time.timeScale;
            Time.Advance(dt);
            Input.BeginFrame();
            // Physics advances once per frame by the scaled frame step, while Unity by default
            // steps it zero or more times per frame at a fixed timestep.
            Physics2D.Step(dt);
            EasyTouch.Tick();

            var scripts = Components<MonoBehaviour>().Where(m => m.awoken && m.enabled && m.gameObject.activeInHierarchy).ToList();
            foreach (var m in scripts.Where(m => !m.started))
                if (!m.destroyed && m.enabled && m.gameObject.activeInHierarchy) { m.started = true; m.Call("Start"); }
            // Only Start and Update are sent each frame; Unity also sends FixedUpdate and
            // LateUpdate, which scripts never receive in this stub.
            foreach (var m in scripts)
                if (m.started && !m.destroyed && m.enabled && m.gameObject.activeInHierarchy) m.Call("Update");

            foreach (var i in invokes.Where(i => Time.timeD >= i.at - 1e-6).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
                if (!i.owner.destroyed) i.owner.Call(i.method);
            }
            foreach (var co in coroutines.ToList())
                if (!co.done && co.stack.Count > 0 && Ready(co) && co.owner.gameObject.activeInHierarchy) Step(co);

            DG.Tweening.DOTween.Tick(dt);
            foreach (var c in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList())
                if (!c.destroyed) c.EngineTick(dt, step);
            EndOfFrame();
            Input.EndFrame();
        }

        internal static void EndOfFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            SceneManagement.SceneManager.LoadPending();
        }

        // ---------------------------------------------------------------- Instantiate

        internal static T Clone<T>(T original, Transform parent, bool placed, (Vector3 pos, Quaternion rot)? at) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject
                ?? throw new ArgumentException("Instantiate: not a GameObject or component");
            var map = new Dictionary<Object, Object>();
            BeginBuild();
            GameObject copy = CloneTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            else { copy.transform.position = src.transform.position; copy.transform.rotation = src.transform.rotation; }
            if (at.HasValue) { copy.transform.position = at.Value.pos; copy.transform.rotation = at.Value.rot; }
            copy.name = src.name + "(Clone)";
            EndBuild();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            copy.SetActive(src.activeSelf);
            map[src] = copy;
            if (src.transform is RectTransform) copy.components[0] = new RectTransform { go = copy };
            map[src.transform] = copy.transform;
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                map[c] = n;
                awaiting.Add(n);
            }
            foreach (Transform child in src.transform.children.ToList())
                CloneTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        static bool IsStub(Type t) => t.Assembly == typeof(Engine).Assembly;

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f, IsStub(t))) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool Serialized(FieldInfo f, bool stub) =>
            !f.IsInitOnly && !f.IsNotSerialized && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (stub || f.IsPublic || f.IsDefined(typeof(SerializeField)));

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) l.Add(CopyValue(e, map));
                    return l;
            }
            Type type = v.GetType();
            if (type.IsValueType || !type.IsDefined(typeof(SerializableAttribute), false) || IsStub(type)) return v;
            object copy = Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Serialized(f, false)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
            return copy;
        }

        internal static void ResetAll()
        {
            foreach (var g in objects.ToList()) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            awaiting.Clear();
            building = 0;
        }
    }

    public static class Time
    {
        internal static double timeD;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time => (float)timeD;

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            timeD += dt;
        }

        internal static void Reset()
        {
            timeD = 0;
            timeScale = 1;
            deltaTime = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log("log", message?.ToString());
        public static void LogWarning(object message) => Host.Log("warning", message?.ToString());
        public static void LogError(object message) => Host.Log("error", message?.ToString());
        public static void LogException(Exception e) => Host.Log("error", e.ToString());
        /// <summary>
        /// Draws nothing; Unity shows the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Saved settings: a key=value file named by the host, or memory only.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>();
        static string file;

        /// <summary>Host: load from (and save to) the given file; null keeps a fresh in-memory store.</summary>
        public static void UseFile(string path)
        {
            values.Clear();
            file = path;
            if (path != null && System.IO.File.Exists(path))
                foreach (var line in System.IO.File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) =>
            values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());

        static void Set(string key, string value)
        {
            values[key] = value;
            Host.Log("prefs", key + "=" + value);
            // Every set is written to the file at once, while Unity keeps changes in memory until
            // Save is called or the application quits.
            Save();
        }

        public static void Save()
        {
            if (file != null) System.IO.File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }

        internal static IEnumerable<string> Dump() => values.Select(p => p.Key + "=" + p.Value);
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Only Single is offered; Unity also has Additive, which keeps the scenes already loaded.
    /// </summary>
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static string pending;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => active;

        /// <summary>Loads at the end of the current frame, as Unity does.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            // An unknown scene throws here; Unity logs an error and loads nothing.
            if (!Host.scenes.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            foreach (var g in Engine.Live().Where(g => g.transform.parent == null && !g.keep).ToList()) Engine.DestroyNow(g);
            foreach (var g in Engine.objects.Where(g => g.prefab).ToList()) Engine.DestroyNow(g);
            Scene previous = active;
            active = new Scene { name = sceneName };
            Host.Log("scene", sceneName);
            Engine.BeginBuild();
            try { Host.scenes[sceneName](); }
            finally { Engine.EndBuild(); }
            activeSceneChanged?.Invoke(previous, active);
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            activeSceneChanged = null;
        }
    }
}
