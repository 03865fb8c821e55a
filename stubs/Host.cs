// Stand-in for the Unity engine's player loop: one world of objects, scene loading, instantiation,
// script messages, invokes, coroutines and deferred destroys. Its public members are the host side
// that the example and the tests use to register scenes and prefabs, press keys and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    public static class Host
    {
        class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }
        class Routine { public MonoBehaviour owner; public IEnumerator e; public object wait; public float until; public int frame; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<GameObject> loaded;
        static AsyncOperation pendingLoad;
        static bool building;

        /// <summary>The scene loaded last.</summary>
        public static string scene { get; private set; }

        public static void AddScene(int index, string name, Action build) => scenes[name] = (index, build);
        public static void AddResource(string path, Object asset) => Resources.assets[path] = asset;
        public static void SetMemory(int megabytes) => SystemInfo.systemMemorySize = megabytes;
        public static void PressKey(KeyCode key) => Input.released[key] = Time.frameCount + 1;

        /// <summary>Builds an asset: an object outside the world that Instantiate copies.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            bool was = building;
            building = true;
            try
            {
                GameObject g = new GameObject(name);
                build?.Invoke(g);
                return g;
            }
            finally { building = was; }
        }

        /// <summary>Empties the world, restarts time and input, and keeps PlayerPrefs in the given file.</summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject g in objects.ToList()) DestroyNow(g);
            destroys.Clear();
            invokes.Clear();
            routines.Clear();
            pendingLoad = null;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
            SystemInfo.systemMemorySize = 2048;
            Input.released.Clear();
            CrossPlatformInputManager.Reset();
            Physics.Reset();
            Random.rng = new System.Random(0);
            PlayerPrefs.Open(prefsFile);
            Social.Active = null;
            PlayGamesPlatform.Instance = null;
            Advertisement.Reset();
        }

        /// <summary>Unloads what is not kept and builds the named scene; its objects wake once it is whole.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keep && (g.hideFlags & HideFlags.DontSave) == 0).ToList())
                DestroyNow(g);
            scene = name;
            Console.WriteLine("[scene] " + name);
            loaded = new List<GameObject>();
            try { scenes[name].build(); }
            finally
            {
                List<GameObject> roots = loaded.Where(g => g.transform.parent == null).ToList();
                loaded = null;
                roots.ForEach(Wake);
            }
        }

        /// <summary>Runs frames for the given seconds of frame time.</summary>
        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += Time.fixedDeltaTime) Frame();
        }

        /// <summary>One frame: a fixed step with physics, agents, Update, invokes and coroutines,
        /// LateUpdate, visibility, end-of-frame coroutines, due destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            // Frame time is fixed: deltaTime is always fixedDeltaTime times timeScale, and each
            // frame runs exactly one fixed step. Unity measures real time for each frame and may
            // run zero or several FixedUpdate steps in one frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
            }
            foreach (NavMeshAgent a in Live(typeof(NavMeshAgent)))
                if (a.enabled) a.Step(Time.deltaTime);
            Each("Update");
            foreach (Invocation i in invokes.ToList())
            {
                if (!invokes.Contains(i) || i.at > Time.time) continue;
                if (i.repeat > 0 && i.owner) i.at += i.repeat; else invokes.Remove(i);
                if (i.owner) Call(i.owner, i.method);
            }
            RunRoutines(false);
            Each("LateUpdate");
            Visibility();
            RunRoutines(true);
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            if (pendingLoad != null && pendingLoad.allowSceneActivation)
            {
                AsyncOperation op = pendingLoad;
                pendingLoad = null;
                LoadScene(op.scene);
                op.isDone = true;
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Live(typeof(MonoBehaviour)))
            {
                if (!b.enabled || !b || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
                if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
            }
        }

        /// <summary>An object is seen while it lies within the main camera's field of view.</summary>
        static void Visibility()
        {
            // Unity sends OnBecameVisible only to objects with a Renderer, as any camera's view
            // starts or stops showing it. Here, any object whose behaviour has that method counts,
            // and it is seen when its position lies within fieldOfView degrees of the main
            // camera's forward direction, so a 60-degree field gives a 120-degree cone.
            Camera cam = Camera.main;
            foreach (GameObject g in Live(typeof(GameObject)))
            {
                if (!g.components.Any(c => c is MonoBehaviour && Find(c.GetType(), "OnBecameVisible") != null)) continue;
                bool seen = cam && Vector3.Angle(cam.transform.forward, g.transform.position - cam.transform.position) <= cam.fieldOfView;
                if (seen == g.visible) continue;
                g.visible = seen;
                g.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
            }
        }

        internal static void Add(GameObject g)
        {
            if (building) { g.asset = true; return; }
            objects.Add(g);
            loaded?.Add(g);
        }

        /// <summary>Live objects of the type: in the world, active, not destroyed.</summary>
        internal static List<Object> Live(Type type) => objects.Where(g => !g.destroyed && g.activeInHierarchy)
            .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).Cast<Object>())
            .ToList();

        internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

        /// <summary>Awake, once, for each behaviour of an active object in the world and its children.</summary>
        internal static void Wake(GameObject g)
        {
            if (loaded != null || g.asset || !g.activeInHierarchy) return;
            // Only Awake is sent; Unity also sends OnEnable right after each behaviour's Awake,
            // which this loop does not.
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken && b && g.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (Transform c in g.transform.children.ToList()) Wake(c.gameObject);
        }

        static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a method by name whatever its access, as the engine sends its messages; an
        /// exception is logged and the frame goes on.</summary>
        internal static void Call(object target, string method, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), method);
            try { m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static void Invoke(MonoBehaviour b, string method, float time, float repeat)
            => invokes.Add(new Invocation { owner = b, method = method, at = Time.time + time, repeat = repeat });

        internal static void CancelInvoke(MonoBehaviour b, string method) => invokes.RemoveAll(i => ReferenceEquals(i.owner, b) && i.method == method);

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e)
        {
            Advance(new Routine { owner = b, e = e });
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            routines.Remove(r);
            try
            {
                if (!r.e.MoveNext()) return;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return;
            }
            r.wait = r.e.Current;
            r.frame = Time.frameCount;
            if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
            routines.Add(r);
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.wait is WaitForEndOfFrame ? endOfFrame : !endOfFrame && r.frame < Time.frameCount
                    && (r.wait is WaitForSeconds ? Time.time >= r.until : !(r.wait is AsyncOperation op) || op.isDone))
                    Advance(r);
            }
        }

        internal static void Destroy(Object o, float t)
        {
            if (o) destroys.Add((o, Time.time + t));
        }

        static void DestroyNow(Object o)
        {
            // Nothing is sent before removal: Unity calls OnDisable and OnDestroy on a destroyed
            // object's behaviours, but this stub calls neither.
            if (!o) return;
            if (o is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
            o.destroyed = true;
        }

        internal static AsyncOperation LoadAsync(string name) => pendingLoad = new AsyncOperation { scene = name };
        internal static string SceneName(int index) => scenes.First(s => s.Value.index == index).Key;

        /// <summary>Instantiate: a deep copy of the object with its children and components, whose
        /// references into the copied tree point at the copies; Awake runs once it is whole.</summary>
        internal static Object Clone(Object original, Transform parent, (Vector3 position, Quaternion rotation)? pose)
        {
            if (!(original is GameObject || original is Component)) return original.Copy();
            GameObject root = Owner(original);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(root, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            copy.name = root.name + "(Clone)";
            if (parent) copy.transform.SetParent(parent, false);
            if (pose != null)
            {
                copy.transform.position = pose.Value.position;
                copy.transform.rotation = pose.Value.rotation;
            }
            Wake(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject g, Dictionary<object, object> map)
        {
            GameObject c = new GameObject(g.name, g.transform.GetType()) { tag = g.tag, layer = g.layer, activeSelf = g.activeSelf };
            map[g] = c;
            map[g.transform] = c.transform;
            foreach (Component k in g.components.Skip(1))
                map[k] = c.Attach((Component)Activator.CreateInstance(k.GetType(), true));
            foreach (Transform child in g.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(c.transform, false);
            return c;
        }

        static IEnumerable<FieldInfo> Serialized(Type type, Type upTo)
        {
            for (Type t = type; t != upTo && t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serialized(from.GetType(), typeof(Component)))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>Objects of the copied tree map to their copies; arrays, lists and serializable
        /// classes of the project are copied; everything else is kept as it is.</summary>
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object c) ? c : o;
                case Delegate _: return v;
                case Array a:
                    Array n = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                    return n;
                case IList l when v.GetType().IsGenericType:
                    IList list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) list.Add(CopyValue(e, map));
                    return list;
            }
            Type t = v.GetType();
            if (t.IsValueType || !t.IsSerializable || t.Assembly == typeof(object).Assembly) return v;
            object copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, map);
            return copy;
        }
    }
}
