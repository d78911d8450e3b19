// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Written from the game's calls; only the members that the game uses, with plain working behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextID = 1;
        internal bool destroyed;
        readonly int id = nextID++;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : false; }
        public override int GetHashCode() { return id; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
            // Marks the root of the hierarchy, and so everything under it, as persistent even when
            // obj is a child, whereas Unity applies DontDestroyOnLoad only to root objects and
            // warns for others.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        /// <summary>
        /// The worldPositionStays argument is ignored, so this call does the same as
        /// Instantiate(original, parent), unlike Unity, where true keeps the clone's world position
        /// under the new parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Engine.Clone(original, parent, true, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type) { return Engine.FindObjects(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Engine.FindObjects(typeof(T)).Cast<T>().ToArray(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool persistent;
        internal bool isPrefab;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isPrefab = Engine.makingPrefab;
            // Every object gets a RectTransform as its first component, unlike Unity, where an
            // object made from code gets a plain Transform.
            components.Add(new RectTransform());
            components[0].go = this;
            if (!isPrefab) Engine.AddRoot(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        internal bool InScene { get { return !isPrefab && !destroyed; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (!isPrefab && before != activeInHierarchy) Engine.ActiveChanged(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = Engine.Construct(type);
            c.go = this;
            c.name = name;
            components.Add(c);
            if (InScene && !Engine.building && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            list.AddRange(go.GetComponents<T>());
            foreach (var child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && !c.Equals(null)) return c;
            }
            return default(T);
        }


        /// <summary>
        /// Only an exact object name matches, unlike Unity, where a '/' in the argument is read as
        /// a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string path)
        {
            foreach (var root in Engine.Roots())
            {
                if (!root.activeInHierarchy) continue;
                if (root.name == path) return root;
                foreach (var t in Engine.Walk(root.transform))
                    if (t.gameObject.activeInHierarchy && t.name == path) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null && go.InScene && go.activeInHierarchy && awoken) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return isEnabled && go.activeInHierarchy; } }
        internal bool awoken, started;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waiting;
        internal float waitUntil;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            coroutines.Add(co);
            Engine.Step(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            System.Reflection.MethodInfo m = null;
            // If no class in the chain declares the method, the loop runs past object and throws
            // on a null type, where Unity logs an error and starts nothing.
            for (Type t = GetType(); m == null; t = t.BaseType)
                m = t.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine co) { if (co != null) { co.done = true; coroutines.Remove(co); } }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in coroutines.ToArray())
                if (co.stack.Contains(routine)) StopCoroutine(co);
        }
        public void StopAllCoroutines() { foreach (var co in coroutines.ToArray()) StopCoroutine(co); }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
