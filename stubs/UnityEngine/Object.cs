// Stand-in for the Unity 4 engine's object model (UnityEngine.dll): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, run headless by Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model for headless runs: a destroyed Object compares equal to null,
    /// each new GameObject registers with Engine, and destruction, instantiation, activation,
    /// enable changes and messages are handed to Engine.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }

    public class Object
    {
        string objName = "";
        internal bool destroyed;
        public virtual string name { get { return objName; } set { objName = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (Dead(a) || Dead(b)) return Dead(a) && Dead(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Engine.Destroy(obj, 0f); }
        public static void DestroyObject(Object obj) { Engine.Destroy(obj, 0f); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfField = true, keep;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.Register(this);
        }
        public bool activeSelf { get { return activeSelfField; } }
        public bool activeInHierarchy
        {
            get { return activeSelfField && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (value == activeSelfField) return;
            bool was = activeInHierarchy;
            if (was) Engine.Deactivating(this);
            activeSelfField = value;
            if (!was && activeInHierarchy) Engine.Activated(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }
        public T GetComponentInChildren<T>() { return transform.ChildComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return transform.ChildComponents<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.ChildComponents<T>(includeInactive); }
        public void SendMessage(string method, object value) { Engine.Send(this, method, value); }
        // Unity 4 shortcut properties.
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.Live()) if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.Live()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                object c = t.gameObject.GetComponent(typeof(T));
                if (c != null && t.gameObject.activeInHierarchy) return (T)c;
            }
            return default(T);
        }
        public void SendMessage(string method, object value) { Engine.Send(gameObject, method, value); }

        // Unity 4 shortcut properties.
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (value == enabledField) return;
                enabledField = value;
                if (this is MonoBehaviour && ((MonoBehaviour)this).awoken && gameObject.activeInHierarchy)
                    Engine.Call((MonoBehaviour)this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awoken;
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Transform : Component
    {
        Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Unity keeps world position, rotation and scale when the parent changes; this stub keeps
        /// only world position, so local rotation and scale carry over unchanged under the new
        /// parent.
        /// </summary>
        public Transform parent
        {
            get { return parentField; }
            set
            {
                Vector3 p = position;
                if (parentField != null) parentField.children.Remove(this);
                parentField = value;
                if (value != null) value.children.Add(this);
                position = p;
            }
        }
        internal void SetParentRaw(Transform p) { parentField = p; p.children.Add(this); }
        public Transform root { get { return parentField == null ? this : parentField.root; } }
        public Transform GetChild(int i) { return children[i]; }
        public Vector3 lossyScale
        {
            get { return parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale); }
        }
        public Quaternion rotation
        {
            get { return parentField == null ? localRotation : parentField.rotation * localRotation; }
            set { localRotation = parentField == null ? value : parentField.rotation.inverse * value; }
        }
        public Vector3 position
        {
            get { return parentField == null ? localPosition : parentField.TransformPoint(localPosition); }
            set
            {
                if (parentField == null) { localPosition = value; return; }
                Vector3 s = parentField.lossyScale;
                Vector3 d = parentField.rotation.inverse * (value - parentField.position);
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        /// <summary>
        /// Moves by the local rotation in parent space, so a scaled parent scales the step; Unity
        /// moves along the transform's own axes in world units.
        /// </summary>
        public void Translate(Vector3 t) { localPosition += localRotation * t; }
        /// <summary>
        /// Matches only a direct child's whole name; Unity's Transform.Find also takes a path such
        /// as a/b that goes down several levels.
        /// </summary>
        public Transform Find(string name)
        {
            foreach (Transform c in children) if (c.gameObject.name == name) return c;
            return null;
        }

        internal void Walk(List<Transform> into)
        {
            into.Add(this);
            foreach (Transform c in children) c.Walk(into);
        }
        internal T ChildComponent<T>()
        {
            List<Transform> all = new List<Transform>();
            Walk(all);
            foreach (Transform t in all)
                if (t.gameObject.activeInHierarchy)
                {
                    object c = t.gameObject.GetComponent(typeof(T));
                    if (c != null) return (T)c;
                }
            return default(T);
        }
        internal T[] ChildComponents<T>(bool includeInactive)
        {
            List<Transform> all = new List<Transform>();
            Walk(all);
            List<T> found = new List<T>();
            foreach (Transform t in all)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components)
                        if (c is T && !c.destroyed) found.Add((T)(object)c);
            return found.ToArray();
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal Coroutine waitFor;
        internal float waitUntil;
        internal int lastFrame;
        internal bool done;
    }
}
