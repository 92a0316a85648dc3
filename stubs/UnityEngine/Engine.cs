// Stand-in for the Unity player loop: scene table and loading, object life cycle (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), Invoke, coroutines,
// deferred Destroy, Instantiate and trigger physics. The host (host/) registers scenes and steps
// frames; nothing here is the game's own logic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The length of a frame of the host loop; each frame runs the fixed steps that are
        /// due (one when Time.fixedDeltaTime equals it, as by default).</summary>
        public const float FrameTime = 0.02f;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<GameObject> objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<Collider> colliders = new List<Collider>();
        static List<InvokeEntry> invokes = new List<InvokeEntry>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static HashSet<long> contacts = new HashSet<long>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static int suspend;
        static long fixedSteps;
        static string pendingScene;
        internal static bool buildingAssets;
        internal static readonly List<string> guiTexts = new List<string>();

        public static string SceneName { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }
        public static int Frame { get; private set; }
        /// <summary>Every line the game logs (Debug.Log and script exceptions).</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Exceptions thrown by scripts, logged and swallowed as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>The texts drawn by GUI.Label in the last OnGUI pass.</summary>
        public static IReadOnlyList<string> GuiTexts => guiTexts;
        /// <summary>Where Application.persistentDataPath points; the host or a test sets it.</summary>
        public static string DataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "snake-game");
        /// <summary>Folder searched by Resources.Load for data files.</summary>
        public static string ResourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Builds a prefab: objects made inside are assets, outside every scene and life cycle.</summary>
        public static GameObject Asset(Func<GameObject> build)
        {
            bool was = buildingAssets;
            buildingAssets = true;
            try { return build(); } finally { buildingAssets = was; }
        }

        /// <summary>Clears all objects, timers and state: a new process, for tests.</summary>
        public static void Reset(int seed = 1)
        {
            foreach (GameObject go in objects) MarkDestroyed(go.transform);
            objects = new List<GameObject>(); behaviours = new List<MonoBehaviour>(); colliders = new List<Collider>();
            invokes = new List<InvokeEntry>(); coroutines = new List<Coroutine>();
            destroyQueue = new List<KeyValuePair<Object, float>>(); contacts = new HashSet<long>();
            scenes.Clear(); guiTexts.Clear(); Errors.Clear();
            suspend = 0; fixedSteps = 0; pendingScene = null; SceneName = ""; QuitRequested = false; Frame = 0;
            Time.time = Time.deltaTime = 0f; Time.inFixed = false; Time.fixedDeltaTime = FrameTime;
            Screen.orientation = ScreenOrientation.Landscape;
            Random.InitState(seed);
        }

        /// <summary>Loads a scene now (the first scene at start); later loads wait for the frame's end.</summary>
        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in Live())
                if (go.transform.parentT == null && !go.dontDestroy) DestroyNow(go);
            Compact();
            SceneName = name;
            suspend++;
            try { build(); }
            finally { suspend--; }
            foreach (MonoBehaviour b in behaviours.ToArray()) if (!b.awoken) Activate(b);
        }
        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Runs one frame of FrameTime seconds.</summary>
        public static void Step()
        {
            // A Destroy from a typed command (a button's handler runs in Unity's Update) is done
            // before the next frame's physics, as at the end of that frame.
            FlushDestroys();
            Frame++;
            // Fixed steps: FixedUpdate, then the trigger pass, as many as Time.fixedDeltaTime fits
            // in the time so far (one a frame when it equals the frame time).
            Time.inFixed = true;
            Time.time += FrameTime;
            RunStarts();
            while ((fixedSteps + 1) * (double)Time.fixedDeltaTime <= Frame * (double)FrameTime + 1e-6)
            {
                fixedSteps++;
                foreach (MonoBehaviour b in Snapshot()) if (b.isActiveAndEnabled && b.started) Fast(b, 0);
                PhysicsStep();
                RunStarts();
            }
            Time.inFixed = false;
            Time.deltaTime = FrameTime;
            RunStarts();
            foreach (MonoBehaviour b in Snapshot()) if (b.isActiveAndEnabled && b.started) Fast(b, 1);
            RunInvokes();
            ResumeCoroutines(null);
            foreach (MonoBehaviour b in Snapshot()) if (b.isActiveAndEnabled && b.started) Fast(b, 2);
            guiTexts.Clear();
            // OnGUI runs once a frame here, after LateUpdate. Unity calls OnGUI once per GUI
            // event, so a script's OnGUI runs at least twice each frame, for Layout and for
            // Repaint.
            foreach (MonoBehaviour b in Snapshot()) if (b.isActiveAndEnabled && b.started) Fast(b, 3);
            ResumeCoroutines(typeof(WaitForEndOfFrame));
            FlushDestroys();
            Compact();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadScene(s); }
        }

        /// <summary>Runs frames for the given game time, stopping early when the game quits.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        public static IEnumerable<GameObject> Live()
        {
            for (int i = 0; i < objects.Count; i++) if (!objects[i].destroyed) yield return objects[i];
        }

        /// <summary>True for objects kept across scene loads (DontDestroyOnLoad).</summary>
        public static bool IsKept(GameObject go) => go.transform.root.gameObject.dontDestroy;

        static MonoBehaviour[] Snapshot() => behaviours.ToArray();

        static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            invokes.RemoveAll(e => e.owner.destroyed || e.done);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset) return;
            if (c is Collider col) colliders.Add(col);
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (suspend == 0) Activate(b);
            }
        }

        static void Activate(MonoBehaviour b)
        {
            if (b.destroyed) return;
            bool act = b.gameObject.activeInHierarchy;
            if (act && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.destroyed) return;
            bool en = act && b.enabledFlag && b.awoken;
            if (en && !b.onEnabled) { b.onEnabled = true; Call(b, "OnEnable"); }
            else if (!en && b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            if (!act) StopCoroutines(b, null);
        }

        internal static void RefreshActivation(GameObject go)
        {
            if (go.isAsset || suspend > 0) return;
            var list = new List<MonoBehaviour>();
            CollectBehaviours(go.transform, list);
            foreach (MonoBehaviour b in list) Activate(b);
        }

        static void CollectBehaviours(Transform t, List<MonoBehaviour> list)
        {
            foreach (Component c in t.gameObject.components.ToArray()) if (c is MonoBehaviour b) list.Add(b);
            foreach (Transform ch in t.children.ToArray()) CollectBehaviours(ch, list);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in Snapshot())
            {
                if (b.started || !b.awoken || !b.isActiveAndEnabled) continue;
                b.started = true;
                object r = Call(b, "Start");
                if (r is IEnumerator e) StartCoroutine(b, e);
            }
        }

        // ---- reflection calls ----
        /// <summary>The script's instance method of that name and argument count, of any access, its own or inherited.</summary>
        public static MethodInfo FindMethod(Type t, string name, int args)
        {
            var key = (t, name, args);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type x = t; x != null && m == null; x = x.BaseType)
                foreach (MethodInfo mi in x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
            return methodCache[key] = m;
        }

        /// <summary>Calls a message method if the script has it; exceptions are logged, as in Unity.</summary>
        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args.Length);
            if (m == null) return null;
            try { return m.Invoke(b, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        static readonly string[] frameMessages = { "FixedUpdate", "Update", "LateUpdate", "OnGUI" };

        /// <summary>The per-frame messages, through delegates made once per script.</summary>
        static void Fast(MonoBehaviour b, int which)
        {
            if (b.frameCalls == null)
            {
                b.frameCalls = new Action[4];
                for (int i = 0; i < 4; i++)
                {
                    MethodInfo m = FindMethod(b.GetType(), frameMessages[i], 0);
                    if (m != null && m.ReturnType == typeof(void)) b.frameCalls[i] = (Action)Delegate.CreateDelegate(typeof(Action), b, m);
                }
            }
            Action a = b.frameCalls[which];
            if (a == null) return;
            try { a(); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            Errors.Add(e);
            Output(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- Invoke ----
        class InvokeEntry { public MonoBehaviour owner; public string name; public MethodInfo method; public float time, rate; public bool done; }

        internal static void AddInvoke(MonoBehaviour b, string name, float time, float rate)
        {
            MethodInfo m = FindMethod(b.GetType(), name, 0);
            if (m == null) { Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called."); return; }
            invokes.Add(new InvokeEntry { owner = b, name = name, method = m, time = Time.time + time, rate = rate });
        }
        internal static void CancelInvoke(MonoBehaviour b, string name)
        {
            foreach (InvokeEntry e in invokes) if (e.owner == b && (name == null || e.name == name)) e.done = true;
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (e.done || e.owner.destroyed || e.time > Time.time) continue;
                if (e.rate > 0f) e.time += e.rate; else e.done = true;
                try { e.method.Invoke(e.owner, null); }
                catch (TargetInvocationException x) { LogException(x.InnerException); }
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            var c = new Coroutine { routine = routine, owner = b };
            if (!b.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; LogException(e); return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.waitFor = Time.time + w.seconds;
            else if (y is IEnumerator inner && !(y is CustomYieldInstruction)) c.waitFor = StartCoroutine(c.owner, inner);
            else c.waitFor = y ?? (object)Frame;
        }

        /// <summary>Resumes the coroutines waiting for this phase (null: the phase after Update).</summary>
        static void ResumeCoroutines(Type phase)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed) continue;
                object w = c.waitFor;
                bool go;
                if (phase != null) go = w != null && w.GetType() == phase;
                else if (w is WaitForEndOfFrame) go = false;
                else if (w is float t) go = Time.time >= t - 1e-4f;
                else if (w is int f) go = Frame > f;
                else if (w is Coroutine inner) go = inner.done;
                else if (w is CustomYieldInstruction cy) go = !cy.keepWaiting;
                else go = true;
                if (go) Advance(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour b, object which)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == b && (which == null || which == c || which == c.routine)) c.done = true;
        }

        // ---- Destroy ----
        static void FlushDestroys()
        {
            for (int i = 0; i < destroyQueue.Count; i++)
                if (destroyQueue[i].Value <= Time.time) { Object o = destroyQueue[i].Key; destroyQueue.RemoveAt(i--); if (o) DestroyNow(o); }
        }

        internal static void QueueDestroy(Object o, float t) => destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t));

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var list = new List<MonoBehaviour>();
                CollectBehaviours(go.transform, list);
                foreach (MonoBehaviour b in list) EndBehaviour(b);
                MarkDestroyed(go.transform);
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (o is Transform) Debug.LogError("Can't destroy Transform component.");
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) EndBehaviour(b);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void EndBehaviour(MonoBehaviour b)
        {
            if (b.onEnabled) { b.onEnabled = false; Call(b, "OnDisable"); }
            if (b.awoken) Call(b, "OnDestroy");
        }

        static void MarkDestroyed(Transform t)
        {
            t.gameObject.destroyed = true;
            foreach (Component c in t.gameObject.components) c.destroyed = true;
            foreach (Transform ch in t.children) MarkDestroyed(ch);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool assets = buildingAssets;
            buildingAssets = false;
            suspend++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map);
                copy.name = src.name + "(Clone)";
                CopyFields(map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (pos.HasValue) copy.transform.position = pos.Value;
                if (rot.HasValue) copy.transform.rotation = rot.Value;
            }
            finally { suspend--; buildingAssets = assets; }
            RefreshActivation(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.lp = src.transform.lp; go.transform.lr = src.transform.lr; go.transform.ls = src.transform.ls;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject cc = CloneTree(ch.gameObject, map);
                cc.transform.parentT = go.transform;
                go.transform.children.Add(cc.transform);
            }
            return go;
        }

        static void CopyFields(Dictionary<Object, Object> map)
        {
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                Behaviour sb = pair.Key as Behaviour;
                if (sb != null) ((Behaviour)pair.Value).enabledFlag = sb.enabledFlag;
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
                {
                    bool stub = t.Assembly == typeof(Engine).Assembly;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // A private field of a game script is never copied into the clone here,
                        // even when it is marked [SerializeField]. Unity serializes such fields,
                        // so in Unity the clone gets their values.
                        if (!stub && !f.IsPublic) continue;
                        if (f.IsInitOnly || f.IsNotSerialized) continue;
                        if (!stub && !Serializable(f.FieldType)) continue;
                        f.SetValue(pair.Value, CopyValue(f.GetValue(pair.Key), map));
                    }
                }
            }
        }

        /// <summary>Unity copies only what it serializes: plain values, objects, and lists of them.</summary>
        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // This test passes nested containers, such as an array of arrays or a list of lists,
            // and it also passes arrays of more than one dimension. Unity serializes none of
            // these.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsSerializable;
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l) n.Add(CopyValue(x, map));
                return n;
            }
            // An instance of a [Serializable] class is returned as the same reference here, so the
            // original and the clone share one object. Unity serializes such a field by value, so
            // each clone gets its own copy.
            return v;
        }

        // ---- trigger physics ----
        const float Cell = 1f;

        static void PhysicsStep()
        {
            var live = new List<Collider>();
            var grid = new Dictionary<long, List<int>>();
            foreach (Collider c in colliders)
            {
                if (c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                c.Refresh();
                int id = live.Count;
                live.Add(c);
                for (int gx = (int)Math.Floor((c.min.x) / Cell); gx <= (int)Math.Floor(c.max.x / Cell); gx++)
                    for (int gy = (int)Math.Floor(c.min.y / Cell); gy <= (int)Math.Floor(c.max.y / Cell); gy++)
                    {
                        long key = ((long)gx << 32) ^ (uint)gy;
                        if (!grid.TryGetValue(key, out List<int> cell)) grid[key] = cell = new List<int>();
                        cell.Add(id);
                    }
            }
            var now = new HashSet<long>();
            var pairs = new List<(Collider, Collider, long)>();
            foreach (List<int> cell in grid.Values)
                for (int i = 0; i < cell.Count; i++)
                    for (int j = i + 1; j < cell.Count; j++)
                    {
                        Collider a = live[cell[i]], b = live[cell[j]];
                        // Here, two colliders on different objects form a pair whenever one of
                        // them is a trigger, and only the colliders' own objects get the messages.
                        // Unity sends trigger messages only when one of the two objects has a
                        // Rigidbody, and it also sends them to the object that holds that
                        // Rigidbody.
                        if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                        if (a.instanceId > b.instanceId) { Collider t = a; a = b; b = t; }
                        long key = ((long)a.instanceId << 32) | (uint)b.instanceId;
                        if (now.Contains(key) || !a.Overlaps(b)) continue;
                        now.Add(key);
                        pairs.Add((a, b, key));
                    }
            pairs.Sort((p, q) => p.Item3.CompareTo(q.Item3));
            foreach (var p in pairs)
            {
                string msg = contacts.Contains(p.Item3) ? "OnTriggerStay" : "OnTriggerEnter";
                Trigger(p.Item1, p.Item2, msg);
            }
            var byId = new Dictionary<int, Collider>();
            foreach (Collider c in colliders) if (!c.destroyed) byId[c.instanceId] = c;
            foreach (long key in contacts)
            {
                if (now.Contains(key)) continue;
                byId.TryGetValue((int)(key >> 32), out Collider a);
                byId.TryGetValue((int)(uint)key, out Collider b);
                if (a != null && b != null && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Trigger(a, b, "OnTriggerExit");
            }
            contacts = now;
        }

        static void Trigger(Collider a, Collider b, string msg)
        {
            if (a.destroyed || b.destroyed) return;
            SendTrigger(a.gameObject, b, msg);
            if (!a.destroyed && !b.destroyed) SendTrigger(b.gameObject, a, msg);
        }

        static void SendTrigger(GameObject go, Collider other, string msg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.awoken) Call(b, msg, other);
        }
    }
}
