// Stand-in of the Unity engine's API (the frame loop, messages, coroutines, Time, WWW) for running the
// game's scripts without Unity. Engine is this stand-in's own host API (not Unity's): the host program
// calls Engine.Frame once a frame and Engine.Reset between runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        static List<GameObject> objects = new List<GameObject>();
        static List<Object> destroyQueue = new List<Object>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        static readonly Dictionary<Type, bool> editMode = new Dictionary<Type, bool>();
        const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Forgets every object (they then compare equal to null, as after a scene unload) and clears
        /// Time, Input, Screen size, Random and play mode; PlayerPrefs are read anew (from their file, if any).</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                foreach (Component c in go.components) c.destroyed = true;
                go.destroyed = true;
            }
            objects = new List<GameObject>();
            destroyQueue = new List<Object>();
            coroutines = new List<Coroutine>();
            Physics.Reset();
            Time.Reset();
            Input.Reset();
            Screen.width = 1280;
            Screen.height = 720;
            Random.Reset();
            Application.playing = true;
            PlayerPrefs.Reset();
        }

        /// <summary>
        /// Removes a hierarchy from the scene, as a prefab asset: no messages, not found, not hit. Instantiate
        /// of it gives live scene objects. Call it before adding behaviours.
        /// </summary>
        public static GameObject MakeAsset(GameObject root)
        {
            root.isAsset = true;
            RefreshTree(root);
            return root;
        }

        /// <summary>One frame: Time, Start, FixedUpdate, Update, coroutines, physics, LateUpdate,
        /// OnPostRender, OnAudioFilterRead, then the queued Destroys.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            bool playing = Application.isPlaying;
            List<MonoBehaviour> list = LiveBehaviours();
            foreach (MonoBehaviour b in list)
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, whatever deltaTime and fixedDeltaTime
            // are; Unity runs it zero or more times a frame to keep a fixed time step.
            if (playing) Call(list, "FixedUpdate");
            Call(list, "Update");
            if (playing)
            {
                StepCoroutines();
                Physics.Step(Time.deltaTime);
            }
            Call(list, "LateUpdate");
            if (playing)
            {
                foreach (GameObject go in SceneObjects())
                    if (go.activeInScene && go.GetComponent<Camera>() != null)
                        SendToLive(go, "OnPostRender");
                foreach (GameObject go in SceneObjects())
                    if (go.activeInScene && go.GetComponent<AudioSource>() != null)
                        SendToLive(go, "OnAudioFilterRead", new float[2048], 2);
            }
            List<Object> queue = destroyQueue;
            destroyQueue = new List<Object>();
            foreach (Object o in queue) DestroyNow(o);
        }

        static void Call(List<MonoBehaviour> list, string message)
        {
            foreach (MonoBehaviour b in list)
                if (b.live && b.started) Send(b, message);
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in SceneObjects())
                if (go.activeInScene)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b && b.live && Runs(b)) list.Add(b);
            return list;
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static GameObject[] SceneObjects() { return objects.ToArray(); }

        static bool Runs(MonoBehaviour b)
        {
            if (Application.isPlaying) return true;
            Type t = b.GetType();
            bool e;
            if (!editMode.TryGetValue(t, out e))
                editMode[t] = e = t.IsDefined(typeof(ExecuteInEditMode), true);
            return e;
        }

        internal static void RefreshAll()
        {
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null) RefreshTree(go);
        }

        internal static void RefreshTree(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Component c in go.components.ToArray())
                RefreshBehaviour(c as MonoBehaviour);
            foreach (Transform child in go.transform.children.ToArray())
                RefreshTree(child.gameObject);
        }

        /// <summary>Awake once the object is active in the scene, then OnEnable/OnDisable as that changes;
        /// coroutines stop when the object goes inactive.</summary>
        internal static void RefreshBehaviour(MonoBehaviour b)
        {
            if ((object)b == null || b.destroyed) return;
            GameObject go = b.gameObject;
            if (!go.activeInScene) StopCoroutines(b);
            if (!Runs(b)) return;
            if (!b.awoken && go.activeInScene)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            bool should = !b.destroyed && go.activeInScene;
            if (should && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
            }
            else if (!should && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
        }

        internal static Component NewComponent(Type type, GameObject go)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            return c;
        }

        // ---- messages ----

        /// <summary>The method of that name on the most derived type declaring it, any visibility.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!messages.TryGetValue(type, out byName)) messages[type] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                    if (m.Name == name) { found = m; break; }
            byName[name] = found;
            return found;
        }

        /// <summary>Calls the message if the behaviour has it; an exception is logged, as Unity does.</summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMessage(b.GetType(), message);
            if (m == null) return;
            int n = m.GetParameters().Length;
            if (n != 0 && n != args.Length) return;
            try
            {
                object result = m.Invoke(b, n == 0 ? null : args);
                // Any message whose method returns an IEnumerator is started as a coroutine,
                // Update and Awake included; Unity does this only for some messages, such as
                // Start.
                if (result is IEnumerator routine) StartCoroutine(b, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        /// <summary>To every live behaviour of the object.</summary>
        internal static void SendToLive(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour b && b.live) Send(b, message, args);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInScene)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, routine = routine };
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
            catch (Exception e)
            {
                Debug.LogError(e);
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            c.frame = Time.frameCount;
            c.wait = y;
            if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator nested) c.wait = StartCoroutine(c.owner, nested);
        }

        static bool Ready(Coroutine c)
        {
            if (Time.frameCount <= c.frame) return false;
            if (c.wait is WaitForSeconds) return Time.time >= c.resumeAt;
            if (c.wait is WWW www) return www.isDone;
            if (c.wait is Coroutine k) return k.done;
            return true;
        }

        static void StepCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInScene) c.done = true;
                else if (Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner) c.done = true;
        }

        // ---- destruction and copies ----

        internal static void QueueDestroy(Object obj)
        {
            if (obj && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                Transform p = go.transform.parent;
                DestroyTree(go);
                if (p != null) p.children.Remove(go.transform);
            }
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                EndBehaviour(c as MonoBehaviour);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) EndBehaviour(c as MonoBehaviour);
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void EndBehaviour(MonoBehaviour b)
        {
            if ((object)b == null || b.destroyed) return;
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            if (b.awoken) Send(b, "OnDestroy");
            StopCoroutines(b);
        }

        /// <summary>
        /// Copies the GameObject hierarchy of a GameObject or component: objects, transforms and components
        /// with their fields (not delegates or [NonSerialized] ones, which keep their initial values); references to objects of the original hierarchy point into the copy (in
        /// arrays and lists too); other references are kept. The copy gets Awake/OnEnable when active.
        /// </summary>
        internal static Object Clone(Object original)
        {
            if (original is Material mat) return new Material(mat);
            GameObject root = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(root, null, map);
            copy.name = root.name + "(Clone)";
            copy.transform.localPosition = root.transform.position;
            copy.transform.localRotation = root.transform.rotation;
            // The clone takes the original's lossy (world) scale as its local scale; Unity's
            // Instantiate copies the original's local scale.
            copy.transform.localScale = root.transform.lossyScale;
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component src && !(src is Transform))
                    CopyFields(src, pair.Value, map);
            RefreshTree(copy);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name);
            go.layer = src.layer;
            go.tag = src.tag;
            go.active = src.activeSelf;
            map[src] = go;
            Transform t = go.transform;
            map[src.transform] = t;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            if (parent != null) t.Attach(parent);
            foreach (Component c in src.components)
                if (!(c is Transform)) map[c] = NewComponent(c.GetType(), go);
            foreach (Transform child in src.transform.children)
                CopyTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            // All instance fields of any visibility are copied, not only serialized ones. Values
            // that are neither engine objects, one-dimensional arrays nor List<T> are shared with
            // the original, whereas Unity's serializer makes separate copies of serializable
            // classes.
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (value is Array a && a.Rank == 1)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup adds the host's unscaled deltaTime each frame instead of reading a
        /// clock, so it stays still between Frame calls, unlike Unity's wall-clock value.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// frameCount is internal here, so game code can't read it; Unity's Time.frameCount is
        /// public.
        /// </summary>
        internal static int frameCount { get; private set; }
        /// <summary>
        /// fixedDeltaTime is fixed at 0.02 with no setter; in Unity it defaults to 0.02 and can be
        /// set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal bool done;
    }

    /// <summary>Waits in scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real HTTP GET (10 s timeout); error is set on any failure, a non-2xx status included.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        byte[] data;
        string failure;

        public WWW(string url)
        {
            task = Task.Run(() => Fetch(url));
        }

        async Task Fetch(string address)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(address))
                {
                    data = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? failure : null; } }
        public string text { get { return isDone && data != null ? Encoding.UTF8.GetString(data) : ""; } }
    }
}
