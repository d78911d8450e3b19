// Stand-in for the Unity engine: the player loop that the host drives. It keeps the scene's objects,
// sends the MonoBehaviour messages, runs coroutines, destroys objects at the end of the frame, clones
// prefabs and loads scenes through builders that the host registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        internal static bool building, makingPrefab, constructing;
        static string pendingScene;
        public static string sceneName = "";
        public static bool quitRequested;
        /// <summary>Exceptions thrown by the game's messages, logged as Unity logs them and kept here.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        /// <summary>The scene names loaded so far, in order.</summary>
        public static readonly List<string> loadedScenes = new List<string>();

        /// <summary>Makes a component; as in Unity, its constructor may not use PlayerPrefs.</summary>
        internal static Component Construct(Type type)
        {
            constructing = true;
            try { return (Component)Activator.CreateInstance(type); }
            finally { constructing = false; }
        }

        /// <summary>Registers the builder that makes the objects of a scene.</summary>
        public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

        /// <summary>Objects made inside this call are prefabs: kept outside any scene, they get no messages.</summary>
        public static GameObject Prefab(string name, Action<GameObject> fill)
        {
            bool was = makingPrefab;
            makingPrefab = true;
            try { var go = new GameObject(name); if (fill != null) fill(go); return go; }
            finally { makingPrefab = was; }
        }

        /// <summary>Forgets every object and the frame clock, as a new start of the player does.</summary>
        public static void Reset()
        {
            foreach (var r in roots.ToArray()) DestroyNow(r, false);
            roots.Clear(); toDestroy.Clear(); errors.Clear(); loadedScenes.Clear();
            pendingScene = null; sceneName = ""; quitRequested = false;
            Time.Reset(); Input.Reset(); Resources.Clear();
        }

        internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void RemoveRoot(GameObject go) { roots.Remove(go); }
        internal static IEnumerable<GameObject> Roots() { return roots.ToArray(); }
        internal static IEnumerable<Transform> Walk(Transform t)
        {
            foreach (var c in t.children.ToArray())
            {
                yield return c;
                foreach (var d in Walk(c)) yield return d;
            }
        }
        /// <summary>Every object of the scene in hierarchy order, active or not.</summary>
        public static IEnumerable<GameObject> All()
        {
            foreach (var r in Roots())
            {
                yield return r;
                foreach (var t in Walk(r.transform)) yield return t.gameObject;
            }
        }
        static IEnumerable<Component> ActiveComponents()
        {
            return All().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.ToArray()).Where(c => !c.destroyed);
        }
        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject)) return All().Where(g => g.activeInHierarchy).Cast<Object>();
            return ActiveComponents().Where(c => type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled)).Cast<Object>();
        }

        // ---- messages ----
        static MethodInfo Method(Type t, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!methods.TryGetValue(t, out byName)) methods[t] = byName = new Dictionary<string, MethodInfo>();
            MethodInfo m;
            if (byName.TryGetValue(name, out m)) return m;
            for (Type s = t; s != null && m == null; s = s.BaseType)
                m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            byName[name] = m;
            return m;
        }
        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is Behaviour)) return;
            var b = c as MonoBehaviour;
            var m = Method(c.GetType(), message);
            if (m == null) return;
            try
            {
                object[] a = m.GetParameters().Length == 0 ? null : (args.Length > 0 ? args : new object[] { null });
                object r = m.Invoke(c, a);
                if (r is IEnumerator && b != null) b.StartCoroutine((IEnumerator)r);
            }
            catch (TargetInvocationException e) { LogError(e.InnerException); }
        }
        /// <summary>Calls a method by name on every MonoBehaviour of an object, as SendMessage and animation events do.</summary>
        public static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (var c in go.components.ToArray())
                if (c is Behaviour && ((Behaviour)c).enabled) Send(c, message, args);
        }
        internal static void LogError(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Wake(Component c)
        {
            var b = c as Behaviour;
            if (b == null || b.awoken || c.destroyed) return;
            b.awoken = true;
            Send(c, "Awake");
            if (b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }
        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (nowActive) { WakeAndEnable(go); return; }
            foreach (var g in new[] { go }.Concat(Walk(go.transform).Select(t => t.gameObject)))
                foreach (var c in g.components.ToArray())
                {
                    var b = c as Behaviour;
                    if (b == null || !b.awoken || !b.enabled) continue;
                    Send(c, "OnDisable");
                    if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
                }
        }
        /// <summary>Awake and OnEnable for components not yet awake in an active tree, OnEnable for the others.</summary>
        static void WakeAndEnable(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                var b = c as Behaviour;
                if (b == null) continue;
                if (!b.awoken) Wake(c);
                else if (b.enabled) Send(c, "OnEnable");
            }
            foreach (var t in go.transform.children.ToArray()) WakeAndEnable(t.gameObject);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float t) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        internal static void DestroyNow(Object obj) { DestroyNow(obj, true); }
        static void DestroyNow(Object obj, bool messages)
        {
            if (obj.destroyed) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                // Destroying a Transform takes its whole GameObject down here, while Unity refuses
                // to destroy a Transform component and logs an error instead.
                if (c is Transform) { DestroyNow(c.gameObject, messages); return; }
                Teardown(c, messages);
                c.gameObject.components.Remove(c);
                return;
            }
            foreach (var t in go.transform.children.ToArray()) DestroyNow(t.gameObject, messages);
            foreach (var c in go.components.ToArray()) Teardown(c, messages);
            go.destroyed = true;
            var p = go.transform.parentT;
            if (p != null) p.children.Remove(go.transform);
            roots.Remove(go);
        }

        /// <summary>OnDisable and OnDestroy for an awake component (prefabs never wake), and its coroutines stop.</summary>
        static void Teardown(Component c, bool messages)
        {
            var b = c as Behaviour;
            if (messages && b != null && b.awoken)
            {
                if (b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                Send(c, "OnDestroy");
            }
            if (b is MonoBehaviour) ((MonoBehaviour)b).StopAllCoroutines();
            c.destroyed = true;
        }

        // ---- clone ----
        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original is Component ? ((Component)original).gameObject : original as GameObject;
            // An Object that is neither a GameObject nor a Component, such as a Material, comes
            // back as the same instance here, while Unity's Instantiate returns a copy of it.
            if (srcGo == null) return original;
            var map = new Dictionary<Object, Object>();
            bool intoPrefab = makingPrefab;
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(srcGo, map, intoPrefab);
                if (!intoPrefab) AddRoot(copy);
                foreach (var pair in map.ToArray())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                var dst = copy.transform;
                copy.name = srcGo.name + "(Clone)";
                if (parent != null) dst.SetParent(parent, false);
                if (placed) { dst.position = position; dst.rotation = rotation; }
            }
            finally { building = wasBuilding; }
            if (!building && copy.InScene) WakeAndEnable(copy);
            return map[original];
        }
        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, bool prefab)
        {
            bool was = makingPrefab;
            makingPrefab = true;
            var go = new GameObject(src.name);
            makingPrefab = was;
            go.isPrefab = prefab;
            go.active = src.active;
            go.tag = src.tag;
            map[src] = go;
            var srcT = src.transform; var dstT = go.transform;
            map[srcT] = dstT;
            var srcRect = srcT as RectTransform;
            if (srcRect != null) ((RectTransform)dstT).sizeDelta = srcRect.sizeDelta;
            dstT.localPosition = srcT.localPosition; dstT.localRotation = srcT.localRotation; dstT.localScale = srcT.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var n = Construct(c.GetType());
                n.go = go;
                go.components.Add(n);
                map[c] = n;
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
            }
            foreach (var child in srcT.children)
            {
                var cg = CopyTree(child.gameObject, map, prefab);
                cg.transform.parentT = dstT;
                dstT.children.Add(cg.transform);
            }
            return go;
        }
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] CopiedFields(Type t)
        {
            FieldInfo[] f;
            if (fieldCache.TryGetValue(t, out f)) return f;
            var list = new List<FieldInfo>();
            for (Type s = t; s != null && s != typeof(Component) && s != typeof(Behaviour) && s != typeof(MonoBehaviour); s = s.BaseType)
                foreach (var fi in s.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = s.Namespace != null && s.Namespace.StartsWith("UnityEngine");
                    bool serialized = (fi.IsPublic && !fi.IsNotSerialized) || fi.IsDefined(typeof(SerializeField), false);
                    if ((engine || serialized) && !fi.IsInitOnly) list.Add(fi);
                }
            return fieldCache[t] = list.ToArray();
        }
        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in CopiedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }
        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            var o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var t = v.GetType();
            if (t.IsArray)
            {
                var a = (Array)v;
                var n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)v;
                var n = (IList)Activator.CreateInstance(t);
                foreach (var e in l) n.Add(CopyValue(e, map));
                return n;
            }
            if (t.IsClass && t != typeof(string) && t.IsSerializable && !(v is Delegate) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                var n = Activator.CreateInstance(t);
                for (Type s = t; s != null && s != typeof(object); s = s.BaseType)
                    foreach (var f in s.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsInitOnly) f.SetValue(n, CopyValue(f.GetValue(v), map));
                return n;
            }
            // A delegate field is copied here and rebound to the cloned component when its target
            // lies in the copied tree. Unity does not serialize delegates, so its clone does not
            // take them from the original.
            if (v is Delegate && ((Delegate)v).Target is Object)
            {
                var d = (Delegate)v;
                Object m;
                if (map.TryGetValue((Object)d.Target, out m)) return Delegate.CreateDelegate(d.GetType(), m, d.Method);
            }
            // Any other value is shared with the original here, including an instance of a class
            // without [Serializable]. Unity does not serialize such a value, so its clone keeps
            // whatever the field's initializer made.
            return v;
        }

        // ---- scenes ----
        internal static void LoadScene(string name)
        {
            if (!builders.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            pendingScene = name;
        }
        /// <summary>Loads a scene now: destroys the scene's objects but the persistent ones, builds the new one and wakes it.</summary>
        public static void LoadSceneNow(string name)
        {
            pendingScene = null;
            foreach (var r in roots.ToArray()) if (!r.persistent) DestroyNow(r, true);
            sceneName = name;
            loadedScenes.Add(name);
            Debug.Log("[scene] " + name);
            var before = new HashSet<GameObject>(roots);
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (var r in roots.ToArray()) if (!before.Contains(r)) WakeAndEnable(r);
            foreach (var r in before) if (!r.destroyed)
                foreach (var c in r.GetComponentsInChildren<MonoBehaviour>()) Send(c, "OnLevelWasLoaded", 0);
            DestroyDue();
        }

        // ---- frame ----
        public static void Frame()
        {
            Time.Advance();
            // Physics steps once a frame by the frame's delta here, and this loop sends no
            // FixedUpdate message. Unity runs FixedUpdate and physics at a fixed timestep, zero or
            // more times a frame.
            Physics2D.Simulate(Time.deltaTime);
            foreach (var c in ActiveComponents().ToArray())
            {
                var b = c as Behaviour;
                if (b != null && b.awoken && !b.started && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) { b.started = true; Send(c, "Start"); }
            }
            Each("Update");
            foreach (var c in ActiveComponents().OfType<MonoBehaviour>().ToArray())
                foreach (var co in c.coroutines.ToArray()) Resume(co);
            foreach (var a in ActiveComponents().OfType<Animator>().ToArray()) a.Advance(Time.deltaTime);
            Each("LateUpdate");
            Each("OnGUI");
            DestroyDue();
            Input.EndFrame();
            if (pendingScene != null) LoadSceneNow(pendingScene);
        }
        static void DestroyDue()
        {
            foreach (var d in toDestroy.ToArray())
                if (d.Value <= Time.time) { toDestroy.Remove(d); DestroyNow(d.Key, true); }
        }
        static void Each(string message)
        {
            foreach (var c in ActiveComponents().ToArray())
            {
                var b = c as Behaviour;
                if (b != null && b.started && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, message);
            }
        }
        /// <summary>Sends a message to every MonoBehaviour, as the player does on quit and pause.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var c in ActiveComponents().ToArray()) Send(c, message, args);
        }

        // ---- coroutines ----
        static bool Ready(Coroutine co)
        {
            var w = co.waiting;
            if (w == null) return true;
            if (w is WaitForSeconds) return Time.time >= co.waitUntil;
            if (w is WWW) return ((WWW)w).isDone;
            if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
            if (w is Coroutine) return ((Coroutine)w).done;
            return true;
        }
        static void Resume(Coroutine co)
        {
            if (co.done || !Ready(co)) return;
            Step(co);
        }
        internal static void Step(Coroutine co)
        {
            co.waiting = null;
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogError(e); Finish(co); return; }
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
                co.waiting = y;
                return;
            }
            Finish(co);
        }
        static void Finish(Coroutine co)
        {
            co.done = true;
            co.owner.coroutines.Remove(co);
        }
    }
}
