// Stand-in for the Unity engine (UnityEngine): EngineHost, not a Unity API but the driver of this
// stand-in, used by the host program and the tests: it steps frames, presses keys, registers
// scene builders and resources, and resets everything between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static readonly List<AsyncOperation> pendingLoadOps = new List<AsyncOperation>();
        static string pendingScene;
        static bool inStep;

        /// <summary>Exceptions thrown by game code run from the engine (Awake, Update, coroutines ...);
        /// like Unity, they are logged and the frame goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Length in seconds of the silent AudioClips made by Resources.Load.</summary>
        public static float AudioClipLength = 1f;


        // ================= public host API =================

        /// <summary>Advances one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt)
        {
            Input.BeginFrame();
            Time.Advance(dt);
            inStep = true;
            try
            {
                List<GameObject> objects = SceneSnapshot();
                // Only Start, Update and LateUpdate are called in a Step; FixedUpdate, which Unity
                // calls on its fixed physics clock, is never called here.
                foreach (MonoBehaviour mb in Behaviours(objects))
                    if (mb.live && !mb.started && !mb.destroyed)
                    {
                        mb.started = true;
                        CallMessage(mb, "Start");
                    }
                foreach (MonoBehaviour mb in Behaviours(objects))
                    if (mb.live && mb.started && !mb.destroyed) CallMessage(mb, "Update");
                RunCoroutines();
                foreach (GameObject go in objects)
                    if (!go.destroyed && go.activeInHierarchy)
                        foreach (Component c in go.components.ToArray())
                            if (!c.destroyed) c.EngineTick(Time.deltaTime);
                foreach (MonoBehaviour mb in Behaviours(objects))
                    if (mb.live && mb.started && !mb.destroyed) CallMessage(mb, "LateUpdate");
                // Triggers are checked once per Step, after LateUpdate; Unity reports them from
                // its physics step, which runs before Update.
                ProcessTriggers();
                ProcessDestroys();
                if (pendingScene != null)
                {
                    string name = pendingScene;
                    pendingScene = null;
                    DoLoad(name);
                }
            }
            finally { inStep = false; }
        }

        static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>();

        internal static void ForgetOverlaps(Collider collider) { triggerPairs.RemoveWhere(p => p.Item1 == collider || p.Item2 == collider); }

        // Two enabled colliders of active objects, one of them a trigger, whose bounds start to
        // overlap this frame: each object gets OnTriggerEnter with the other collider. (Unity also
        // asks for a rigid body on one of them; this stand-in does not.)
        static void ProcessTriggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in SceneSnapshot())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.enabled && !col.destroyed) colliders.Add(col);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Overlap is tested on the axis-aligned bounds alone, so a rotated or round
                    // collider can touch sooner here than in Unity, which tests the colliders'
                    // real shapes.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                    if (!triggerPairs.Contains((a, b)) && !triggerPairs.Contains((b, a))) entered.Add((a, b));
                }
            triggerPairs = now;
            // Only OnTriggerEnter is sent here; Unity also sends OnTriggerStay while a pair keeps
            // overlapping and OnTriggerExit when it parts.
            foreach ((Collider a, Collider b) in entered)
            {
                if (a.enabled && b.enabled && !a.destroyed && !b.destroyed) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (a.enabled && b.enabled && !a.destroyed && !b.destroyed) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>Steps frames of dt until `seconds` of game time have passed.</summary>
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            double end = Time.timeD + seconds;
            int frozenFrames = 0, maxFrozen = (int)Math.Ceiling(seconds / dt);
            while (Time.timeD < end - 1e-6)
            {
                if (Time.timeScale <= 0f && ++frozenFrames > maxFrozen) break;
                Step(dt);
            }
        }

        /// <summary>Holds the key down during the next Step only.</summary>
        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

        /// <summary>Registers the builder that creates the objects of a scene, for Application.LoadLevel.</summary>
        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

        /// <summary>Makes Resources.Load(path) return this asset (a GameObject becomes a prefab, out of the scene).</summary>
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                go.transform.SetParent(null, true);
                foreach (Transform t in Subtree(go)) { scene.Remove(t.gameObject); t.gameObject.isAsset = true; }
                RefreshTree(go);
            }
            resources[path] = asset;
        }

        /// <summary>Seeds UnityEngine.Random.</summary>
        public static void SeedRandom(int seed) { Random.InitState(seed); }

        /// <summary>Destroys every object (DontDestroyOnLoad ones too) and clears all engine state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in SceneSnapshot())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            scene.Clear();
            triggerPairs.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            sceneBuilders.Clear();
            resources.Clear();
            pendingLoadOps.Clear();
            pendingScene = null;
            Exceptions.Clear();
            AudioClipLength = 1f;
            Time.ResetClock();
            Input.ResetKeys();
            Social.Reports.Clear();
            QualitySettings.ResetState();
        }

        // ================= scene bookkeeping =================

        internal static void AddToScene(GameObject go) { if (!go.isAsset && !scene.Contains(go)) scene.Add(go); }
        internal static List<GameObject> SceneSnapshot() { return new List<GameObject>(scene); }

        // The transform of go and all below it, parents first (a snapshot).
        internal static List<Transform> Subtree(GameObject go)
        {
            var list = new List<Transform>();
            void Walk(Transform t) { list.Add(t); foreach (Transform c in t.children) Walk(c); }
            Walk(go.transform);
            return list;
        }

        static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> objects)
        {
            foreach (GameObject go in objects)
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour mb) yield return mb;
            }
        }

        // Calls Awake / OnEnable / OnDisable as the behaviour's object and enabled state require.
        internal static void UpdateLive(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.gameObject == null) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake");
                if (mb.destroyed) return;
                active = mb.gameObject.activeInHierarchy;
            }
            bool want = active && mb.enabled;
            if (want && !mb.live) { mb.live = true; CallMessage(mb, "OnEnable"); }
            else if (!want && mb.live) { mb.live = false; CallMessage(mb, "OnDisable"); }
            if (!active) mb.StopAllCoroutines();
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go == null) return;
            foreach (Transform t in Subtree(go))
                foreach (Component c in t.gameObject.components.ToArray())
                    if (c is MonoBehaviour mb) UpdateLive(mb);
        }

        // ================= destroy =================

        internal static void QueueDestroy(Object obj, float delay)
        {
            destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
        }

        static void ProcessDestroys()
        {
            while (true)
            {
                var due = destroyQueue.FindAll(e => e.Value <= Time.timeD + 1e-9);
                if (due.Count == 0) return;
                destroyQueue.RemoveAll(e => e.Value <= Time.timeD + 1e-9);
                foreach (var e in due) if (!e.Key.destroyed) DestroyNow(e.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<Transform> all = Subtree(go);
                foreach (Transform t in all)
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb) Retire(mb);
                go.transform.parentValue?.children.Remove(go.transform);
                go.transform.parentValue = null;
                foreach (Transform t in all)
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    scene.Remove(t.gameObject);
                }
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) Retire(mb);
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Retire(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (mb.live) { mb.live = false; CallMessage(mb, "OnDisable"); }
            if (mb.awoken) CallMessage(mb, "OnDestroy");
            mb.StopAllCoroutines();
        }

        // ================= scene loading =================

        internal static void LoadScene(string name, AsyncOperation op)
        {
            if (op != null) pendingLoadOps.Add(op);
            if (inStep) pendingScene = name;
            else DoLoad(name);
        }

        static void DoLoad(string name)
        {
            // Current objects are destroyed before the builder is looked up, so a name with no
            // builder leaves an empty scene; Unity logs an error and keeps the current scene.
            foreach (GameObject go in SceneSnapshot())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) DestroyNow(go);
            if (sceneBuilders.TryGetValue(name, out Action builder))
            {
                try { builder(); } catch (Exception e) { Report(e); }
            }
            else Debug.LogError("Scene '" + name + "' couldn't be loaded (no builder registered); loaded an empty scene.");
            foreach (AsyncOperation op in pendingLoadOps) op.done = true;
            pendingLoadOps.Clear();
        }

        // ================= coroutines =================

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished) continue;
                if (co.owner.destroyed) { co.Stop(); continue; }
                if (co.Ready()) co.Advance();
            }
        }

        // ================= reflection helpers =================

        // A parameterless method of this name, public or not, declared on the script's classes.
        internal static MethodInfo FindLifeMethod(Type type, string name)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|0";
            if (methodCache.TryGetValue(key, out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == 0 && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        // The method SendMessage calls: one taking the value if there is one, else a parameterless one.
        internal static MethodInfo FindMessageMethod(Type type, string name, object value)
        {
            MethodInfo withArg = null, noArg = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) { if (noArg == null) noArg = m; }
                    else if (ps.Length == 1 && withArg == null)
                    {
                        Type pt = ps[0].ParameterType;
                        if (value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value))
                            withArg = m;
                    }
                }
            }
            if (value != null) return withArg ?? noArg;
            return noArg ?? withArg;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); return null; }
        }

        static void CallMessage(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindLifeMethod(mb.GetType(), name);
            if (m == null) return;
            object result = Call(mb, m, null);
            // Any life method that returns an IEnumerator, Awake, OnEnable or OnDestroy too, is
            // started as a coroutine here; Unity allows this for Start only.
            if (result is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }
    }
}
