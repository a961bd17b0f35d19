// Stand-in of the Unity engine's API (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform)
// for running the game's scripts without Unity. Written from the API shapes the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroys at the end of the current frame.</summary>
        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        /// <summary>
        /// This does nothing here; Unity keeps the target's root object alive when a new scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>Deep copy of a GameObject hierarchy (or of a component's GameObject), see Engine.Clone.</summary>
        public static Object Instantiate(Object original) { return Engine.Clone(original); }

        /// <summary>The first component of the type on an active object in the scene.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInScene)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool active = true;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Engine.Register(this);
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored here; Unity accepts only layers 0 to 31 and reports an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined in its tag
        /// manager.
        /// </summary>
        public string tag { get { return objectTag; } set { objectTag = value; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return active && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Active in hierarchy and not part of an asset (see Engine.MakeAsset).</summary>
        internal bool activeInScene
        {
            get
            {
                Transform p = transform.parent;
                return active && (p == null ? !isAsset : p.gameObject.activeInScene);
            }
        }

        /// <summary>OnEnable/OnDisable (and a first Awake) to the behaviours of the subtree whose state changes.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.RefreshTree(this);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T) list.Add((T)(object)c);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, includeInactive, list);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds required components first; Awake then OnEnable when the object is active in hierarchy.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            Component c = Engine.NewComponent(type, this);
            Engine.RefreshBehaviour(c as MonoBehaviour);
            return c;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        /// <summary>
        /// Read-only here; in Unity a component's tag can also be set, which changes its
        /// GameObject's tag.
        /// </summary>
        public string tag { get { return owner.tag; } }
        public Renderer renderer { get { return owner.renderer; } }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
    }

    /// <summary>Only a base type in the scripts; nothing disables a behaviour, so each runs while its object is active.</summary>
    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        /// <summary>Runs the first step now; the rest once a frame (see Engine.Frame).</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        /// <summary>Starts the coroutine method of that name (any visibility, at most one parameter-less).</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo m = Engine.FindMessage(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        /// <summary>Setting keeps the world position, rotation and (approximately) scale.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// No check stops a transform from becoming its own parent or a descendant's child, which
        /// Unity refuses with an error; here such a loop makes the position and rotation getters
        /// recurse without end.
        /// </summary>
        public void SetParent(Transform value, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(value);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = value != null ? value.lossyScale : Vector3.one;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.RefreshTree(gameObject);
        }

        internal void Attach(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
        }

        static float Div(float a, float b) { return b != 0 ? a / b : a; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
                return parentTransform == null ? local : parentTransform.localToWorldMatrix * local;
            }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        /// <summary>Rotates around the local axes (z, then x, then y).</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }
}
