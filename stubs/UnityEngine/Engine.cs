// The stand-in's own driver (not a Unity API): scene wake-up, frame loop, message dispatch, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<GameObject> assets = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        static bool building, inFrame, eofDone;
        static int suspend;

        public static event Action Frame;

        public static void BeginScene() => building = true;

        public static void EndScene()
        {
            building = false;
            foreach (Transform t in roots.ToArray()) Refresh(t.gameObject);
        }

        public static T MakeAsset<T>(T obj) where T : Object
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go == null) return obj;
            go.transform.SetParent(null, false);
            roots.Remove(go.transform);
            foreach (GameObject g in Subtree(go)) g.isAsset = true;
            assets.Add(go);
            Refresh(go);
            return obj;
        }

        public static void RegisterResource(string path, Object asset) => resources[path] = asset;
        internal static Object Resource(string path) => resources.TryGetValue(path, out Object o) ? o : null;
        public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.Open(value); } }

        public static List<GameObject> SceneObjects(bool includeInactive)
        {
            var list = new List<GameObject>();
            foreach (Transform t in roots.ToArray()) Walk(t, list, includeInactive);
            return list;
        }

        static void Walk(Transform t, List<GameObject> list, bool includeInactive)
        {
            if (t.destroyed || (!includeInactive && !t.gameObject.activeSelf)) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children) Walk(c, list, includeInactive);
        }

        public static void Run(float seconds, float step = 0.02f)
        {
            for (double left = seconds; left > 1e-6; left -= step) Step((float)Math.Min(step, left));
        }

        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            Input.BeginFrame();
            inFrame = true;
            eofDone = false;
            var comps = new List<Component>();
            foreach (GameObject go in SceneObjects(false)) comps.AddRange(go.components);
            foreach (Component c in comps)
            {
                if (c.on && !c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            }
            Phase(comps, "FixedUpdate");
            Phase(comps, "Update");
            RunCoroutines(false);
            foreach (var t in invokes.ToArray())
            {
                if (Time.timeD + 1e-5 < t.due || !invokes.Remove(t)) continue;
                if (!Object.Dead(t.owner) && !Send(t.owner, t.method)) Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
            }
            foreach (Delegate a in Frame?.GetInvocationList() ?? new Delegate[0]) Guard((Action)a);
            Phase(comps, "LateUpdate");
            eofDone = true;
            RunCoroutines(true);
            for (int i = 0; i < doomed.Count; i++) DestroyNow(doomed[i]);
            doomed.Clear();
            coroutines.RemoveAll(c => c.done);
            inFrame = false;
            Input.EndFrame();
        }

        static void Phase(List<Component> comps, string message)
        {
            foreach (Component c in comps)
            {
                if (c.on && c.started && FindMethod(c.GetType(), message, 0) != null) Send(c, message);
            }
        }

        static void RunCoroutines(bool eof)
        {
            foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(eof)) c.Run();
        }

        internal static int EofTarget => inFrame && !eofDone ? Time.frameCount : Time.frameCount + 1;

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        /// <summary>Brings go and its children up to date: Awake, OnEnable or OnDisable as due (parents first).</summary>
        internal static void Refresh(GameObject go)
        {
            if (building || suspend > 0) return;
            foreach (Component c in go.components.ToArray()) RefreshComp(c);
            foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        static bool Live(Component c) => !c.destroyed && !c.dying && !c.go.dying && !c.go.isAsset && c.go.activeInHierarchy;

        internal static void RefreshComp(Component c)
        {
            if (building || suspend > 0) return;
            if (!c.awoken && Live(c))
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            bool want = Live(c) && c.EnabledFlag;
            if (want != c.on)
            {
                c.on = want;
                Send(c, want ? "OnEnable" : "OnDisable");
            }
            if (!Live(c) && c is MonoBehaviour mb && mb.routines.Count > 0) mb.StopAllCoroutines();
        }

        /// <summary>Calls a parameterless method (any access, any class of the chain) by name, as Unity sends a message;
        /// an IEnumerator result runs as a coroutine, exceptions are logged. False if there is no such method.</summary>
        internal static bool Send(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 0);
            if (m == null) return false;
            try
            {
                if (m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object) && found == null; t = t.BaseType)
            {
                found = Array.Find(t.GetMethods(Declared), m => m.Name == name && m.GetParameters().Length == argc && !m.IsGenericMethodDefinition);
            }
            return methods[(type, name, argc)] = found;
        }

        /// <summary>OnDisable, then OnDestroy (if it woke), for the object and its children; then they are null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (Object.Dead(obj)) return;
            if (obj is Transform tr) obj = tr.gameObject;
            if (obj is GameObject go)
            {
                if (go.dying) return;
                List<GameObject> all = Subtree(go);
                all.ForEach(g => g.dying = true);
                foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) RefreshComp(c);
                foreach (GameObject g in all) foreach (Component c in g.components.ToArray()) if (c.awoken) Send(c, "OnDestroy");
                go.transform.Siblings.Remove(go.transform);
                assets.Remove(go);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    g.components.ForEach(Kill);
                }
            }
            else if (obj is Component comp && !comp.dying)
            {
                comp.dying = true;
                RefreshComp(comp);
                if (comp.awoken) Send(comp, "OnDestroy");
                comp.go.components.Remove(comp);
                Kill(comp);
            }
            else obj.destroyed = true;
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.owner == mb);
            }
        }

        static List<GameObject> Subtree(GameObject go, List<GameObject> list = null)
        {
            list = list ?? new List<GameObject>();
            list.Add(go);
            foreach (Transform c in go.transform.children) Subtree(c.gameObject, list);
            return list;
        }

        /// <summary>Instantiate: clones the hierarchy asleep, copies serialized fields, places it, then wakes it.</summary>
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.ShallowClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            suspend++;
            try
            {
                root = CloneTree(src, map);
                foreach (KeyValuePair<Object, Object> kv in map) if (kv.Key is Component) CopyFields(kv.Key, kv.Value, map, 0);
                root.name = src.name + "(Clone)";
                Transform t = root.transform, s = src.transform;
                if (parent == null)
                {
                    t.localPosition = s.position;
                    t.localRotation = s.rotation;
                }
                else t.SetParent(parent, false);
                if (pos.HasValue) t.position = pos.Value;
                if (rot.HasValue) t.rotation = rot.Value;
            }
            finally
            {
                suspend--;
            }
            Refresh(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { activeFlag = src.activeFlag };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.dying) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                Transform t = CloneTree(child.gameObject, map).transform;
                roots.Remove(t);
                t.parentT = go.transform;
                go.transform.children.Add(t);
            }
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        /// <summary>References into the clone point at the clone; arrays, lists and [Serializable] objects are copied.</summary>
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object c) ? c : o;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return arr;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in l) list.Add(CopyValue(e, map, depth));
                    return list;
            }
            if (v == null || v is string || v.GetType().IsValueType || depth > 7) return v;
            object n = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, n, map, depth + 1);
            return n;
        }

        /// <summary>Fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.</summary>
        static List<FieldInfo> SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true)) list.Add(f);
                }
            }
            return fieldCache[type] = list;
        }

        /// <summary>Primitives, enums, strings, structs, engine objects, the game's [Serializable] classes, and one level
        /// of arrays / List&lt;T&gt; of those.</summary>
        static bool Serializable(Type t, bool allowList)
        {
            if (t.IsArray) return allowList && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowList && Serializable(t.GetGenericArguments()[0], false);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return !t.IsGenericType;
            return !t.IsAbstract && t.Assembly == typeof(Object).Assembly && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null;
        }
    }
}
