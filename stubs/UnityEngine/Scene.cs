// A stand-in for the Unity engine: the one scene, its life cycle and the player loop's frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Scene
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> all = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static int suspended;
        // The frame clock. Kept in double, Time.time read from it: a float sum of frames drifts with
        // the time already run, so the frame at which a wait ends would depend on what came before.
        static double clock;

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double at;
        }

        internal static void Reset()
        {
            roots.Clear();
            all.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            Resources.Clear();
            clock = 0;
        }

        internal static void Register(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
        internal static void Unroot(GameObject go) { roots.Remove(go); }
        internal static IEnumerable<GameObject> Roots() { return roots.ToArray(); }
        internal static IEnumerable<Component> AllComponents() { return all.ToArray(); }

        static void Subtree(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform c in g.transform.children) Subtree(c.go, list);
        }

        internal static List<GameObject> ActiveSubtree(GameObject g)
        {
            List<GameObject> list = new List<GameObject>();
            if (g.activeInHierarchy) ActiveBelow(g, list);
            return list;
        }

        static void ActiveBelow(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (Transform c in g.transform.children)
                if (c.go.activeSelfFlag && !c.go.destroyed) ActiveBelow(c.go, list);
        }

        internal static Transform TransformOf(Object o)
        {
            if (o is GameObject) return ((GameObject)o).transform;
            return ((Component)o).transform;
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            if (c.go.isAsset) return;
            all.Add(c);
            if (suspended == 0 && c.go.activeInHierarchy) Wake(c);
        }

        static void Wake(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && mb.go.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable");
        }

        internal static void ActivationChanged(List<GameObject> before, List<GameObject> after)
        {
            if (suspended > 0) return;
            foreach (GameObject g in before)
                if (!after.Contains(g))
                    foreach (Component c in g.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb == null || !mb.awoken) continue;
                        StopCoroutines(mb, null);
                        if (mb.enabled) Call(mb, "OnDisable");
                    }
            foreach (GameObject g in after)
                if (!before.Contains(g))
                {
                    if (g.isAsset) continue;
                    foreach (Component c in g.components.ToArray())
                        if (!all.Contains(c)) all.Add(c);
                    foreach (Component c in g.components.ToArray()) Wake(c);
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !mb.go.activeInHierarchy) return;
            if (!mb.awoken) { Wake(mb); return; }
            if (mb.enabled) Call(mb, "OnEnable");
            else { StopCoroutines(mb, null); Call(mb, "OnDisable"); }
        }

        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo m;
            if (methodCache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a message method; as in Unity, an exception is logged and the loop goes on.</summary>
        internal static object Call(Component c, string name, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            // As in the engine, a message method may leave out its parameter.
            if (m == null && args.Length > 0)
            {
                m = FindMethod(c.GetType(), name, 0);
                args = new object[0];
            }
            if (m == null) return null;
            try
            {
                object r = m.Invoke(c, args);
                // An Awake that returns an enumerator is also run as a coroutine here; Unity runs
                // Start that way but not Awake.
                if (r is IEnumerator && (name == "Start" || name == "Awake")) StartCoroutine((MonoBehaviour)c, (IEnumerator)r);
                return r;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, clock + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            GameObject g = obj as GameObject;
            if (g == null)
            {
                Component c = obj as Component;
                // A Transform is only flagged, so it then equals null while its GameObject still
                // holds it. Unity refuses to destroy a Transform and logs an error.
                if (c == null || c is Transform) { obj.destroyed = true; return; }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && c.go.activeInHierarchy && mb.enabled) Call(mb, "OnDisable");
                if (mb != null && mb.awoken) Call(mb, "OnDestroy");
                if (mb != null) { StopCoroutines(mb, null); CancelInvoke(mb); }
                c.destroyed = true;
                c.go.components.Remove(c);
                all.Remove(c);
                return;
            }
            List<GameObject> active = ActiveSubtree(g);
            List<GameObject> subtree = new List<GameObject>();
            Subtree(g, subtree);
            foreach (GameObject o in active)
                foreach (Component c in o.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.awoken && mb.enabled) Call(mb, "OnDisable");
                }
            foreach (GameObject o in subtree)
                foreach (Component c in o.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.awoken) Call(mb, "OnDestroy");
                    if (mb != null) { StopCoroutines(mb, null); CancelInvoke(mb); }
                }
            if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
            else roots.Remove(g);
            foreach (GameObject o in subtree)
            {
                o.destroyed = true;
                foreach (Component c in o.components) { c.destroyed = true; all.Remove(c); }
            }
        }

        // ---- instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            if (original is GameObject || original is Component)
            {
                GameObject src = original is GameObject ? (GameObject)original : ((Component)original).go;
                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                suspended++;
                GameObject copy;
                try
                {
                    copy = CopyTree(src, parent, map);
                    foreach (KeyValuePair<Object, Object> pair in map)
                        if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
                    copy.name = src.name + "(Clone)";
                }
                finally { suspended--; }
                ActivationChanged(new List<GameObject>(), ActiveSubtree(copy));
                return map[original];
            }
            // Any other Object becomes a shallow field copy that keeps its name; Unity adds
            // (Clone) to the name of every instantiated object.
            Object clone = (Object)CloneMember.Invoke(original, null);
            return clone;
        }

        static readonly MethodInfo CloneMember = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(src.name, false);
            copy.placeholder = src.placeholder;
            copy.activeSelfFlag = src.activeSelfFlag;
            map[src] = copy;
            map[src.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in src.transform.children)
                if (!child.go.destroyed) CopyTree(child.go, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields. References into the copied
        /// hierarchy point at the copies; a UnityEvent keeps only its persistent (prefab-wired) calls.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
                    object v = f.GetValue(from);
                    Type ft = f.FieldType;
                    // Only UnityEvents, value types, strings, Objects and arrays of Objects are
                    // copied. A List, an int[] or a [Serializable] class field keeps what the
                    // copy's initialisers gave, whereas Unity copies those too.
                    if (v is UnityEventBase)
                        f.SetValue(to, ((UnityEventBase)v).CopyPersistent(map));
                    else if (ft.IsValueType || ft == typeof(string))
                        f.SetValue(to, v);
                    else if (v is Object)
                        f.SetValue(to, Remap((Object)v, map));
                    else if (v is Array && typeof(Object).IsAssignableFrom(ft.GetElementType()))
                    {
                        Array a = (Array)((Array)v).Clone();
                        for (int i = 0; i < a.Length; i++) a.SetValue(Remap((Object)a.GetValue(i), map), i);
                        f.SetValue(to, a);
                    }
                }
        }

        internal static Object Remap(Object o, Dictionary<Object, Object> map)
        {
            Object r;
            return !ReferenceEquals(o, null) && map.TryGetValue(o, out r) ? r : o;
        }

        internal static Transform MakePlaceholderChild(Transform parent, string name)
        {
            GameObject child = new GameObject(name, parent.go.isAsset);
            child.placeholder = true;
            // A blank placeholder fills its parent.
            ((RectTransform)child.transform).sizeDelta = ((RectTransform)parent).sizeDelta;
            child.transform.SetParent(parent, false);
            return child.transform;
        }

        // ---- coroutines and invokes ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine();
            co.owner = owner;
            if (routine == null) { co.done = true; return co; }
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    break;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.waitFor = y;
                if (y is WaitForSeconds) co.resumeAt = clock + ((WaitForSeconds)y).seconds;
                return;
            }
            coroutines.Remove(co);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            // The snapshot includes coroutines started earlier in this frame, so one started in
            // Update that yields null resumes in this same frame; Unity resumes it only in the
            // next frame.
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || !coroutines.Contains(co)) continue;
                object w = co.waitFor;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = Reached(co.resumeAt);
                else if (w is Coroutine) ready = ((Coroutine)w).done;
                else ready = true;
                if (ready) Step(co);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner != owner) continue;
                IEnumerator first = c.stack.Count > 0 ? c.stack.ToArray()[c.stack.Count - 1] : null;
                if (routine != null && first != routine) continue;
                c.done = true;
                coroutines.Remove(c);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { target = target, method = method, at = clock + time });
        }

        internal static void CancelInvoke(MonoBehaviour target)
        {
            invokes.RemoveAll(i => i.target == target);
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || !Reached(inv.at)) continue;
                if (!inv.target || !inv.target.go.activeInHierarchy) { if (!inv.target) invokes.Remove(inv); continue; }
                invokes.Remove(inv);
                Call(inv.target, inv.method);
            }
        }

        // ---- the frame ----

        /// <summary>A time is reached at the frame that comes to it within a microsecond: three frames of 1/30 s end a wait of 0.1 s.</summary>
        static bool Reached(double at) { return clock + 1e-6 >= at; }

        static bool Runs(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            return mb != null && mb.awoken && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy;
        }

        internal static void Frame()
        {
            // Every frame lasts exactly 1/targetFrameRate s, or 1/30 s when no rate is set, times
            // timeScale, whereas Unity measures the real time a frame took. With timeScale 0.5 and
            // no rate set, dt is 1/60 s.
            double dt = 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30) * Time.timeScale;
            Time.deltaTime = (float)dt;
            clock += dt;
            Time.time = (float)clock;

            Component[] snapshot = all.ToArray();
            foreach (Component c in snapshot)
                if (Runs(c) && !((MonoBehaviour)c).started)
                {
                    ((MonoBehaviour)c).started = true;
                    Call(c, "Start");
                }
            foreach (Component c in snapshot)
                if (Runs(c) && ((MonoBehaviour)c).started) Call(c, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Component c in snapshot)
                if (Runs(c) && ((MonoBehaviour)c).started) Call(c, "LateUpdate");
            RunCoroutines(true);
            foreach (KeyValuePair<Object, double> d in pendingDestroy.ToArray())
                if (Reached(d.Value))
                {
                    pendingDestroy.Remove(d);
                    DestroyNow(d.Key);
                }
            Input.EndFrame();
        }

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (Component c in all.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken && !c.destroyed) Call(c, message, args);
        }
    }
}
