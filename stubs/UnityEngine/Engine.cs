// Stand-in for the game engine's runtime: scenes, prefabs, lifecycle messages, Invoke, coroutines,
// Instantiate and Destroy, and the frame loop. The host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine {
    public static partial class Engine {
        internal static List<GameObject> Objects = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static List<(Object obj, float at)> timedDestroys = new List<(Object, float)>();
        static List<Object> pendingDestroys = new List<Object>();
        static List<Invocation> invokes = new List<Invocation>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static string pendingScene;
        static bool loading;
        internal static bool BuildingTemplate;

        public static string SceneName { get; private set; }
        public static int FrameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }
        /// <summary>Every scene object, active or not.</summary>
        public static IEnumerable<GameObject> SceneObjects => Objects;

        class Invocation { public MonoBehaviour target; public string method; public float at; }

        // ---- registration (the host's part) ----
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabBuilders[path] = build; }

        internal static GameObject Prefab(string path) {
            if (prefabs.TryGetValue(path, out GameObject g)) return g;
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            bool was = BuildingTemplate;
            BuildingTemplate = true;
            try { g = build(); } finally { BuildingTemplate = was; }
            return prefabs[path] = g;
        }

        /// <summary>Clears everything: objects, prefabs, timers, time and input; registrations stay.</summary>
        public static void Reset() {
            Objects.Clear(); behaviours.Clear(); prefabs.Clear(); timedDestroys.Clear(); pendingDestroys.Clear();
            invokes.Clear(); coroutines.Clear(); pendingScene = null; SceneName = null; FrameCount = 0; QuitRequested = false; Exceptions.Clear();
            Time.Reset(); Input.Reset(); ResetPhysics();
        }

        public static void LoadSceneNow(string name) {
            if (!scenes.TryGetValue(name, out Action build)) {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered with the host.");
                return;
            }
            // Unity writes the preferences to disk only at quit or on an explicit
            // PlayerPrefs.Save, but this stub also saves them on every scene load.
            PlayerPrefs.Save();
            // Every root object and its children are destroyed and all the lists are emptied, so
            // nothing outlives a load here; Unity keeps objects marked with DontDestroyOnLoad
            // across a scene load.
            foreach (GameObject g in Objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(g);
            Objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); timedDestroys.Clear(); pendingDestroys.Clear();
            ResetPhysics();
            SceneName = name;
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (MonoBehaviour mb in behaviours.ToList()) Wake(mb);
            Sound(Objects.SelectMany(g => g.components.OfType<AudioSource>()), true);
        }
        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Ends the game: OnApplicationQuit to every script, then the preferences are saved.</summary>
        public static void Quit() {
            // Only OnApplicationQuit is sent, and only to scripts that were already awoken; Unity
            // follows it with OnDisable and OnDestroy as it tears the scene down, which this stub
            // leaves out, so the objects stay in place.
            foreach (MonoBehaviour mb in behaviours.ToList()) if (mb.awoken && !mb.destroyed) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        // ---- objects ----
        internal static void Register(GameObject g) { if (!g.isTemplate) Objects.Add(g); }

        internal static void ComponentAdded(Component c) {
            if (c.gameObject.isTemplate || !(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (!loading) Wake(mb);
        }

        static void Wake(MonoBehaviour mb) {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.enabledSent && !mb.destroyed) { mb.enabledSent = true; Call(mb, "OnEnable"); }
        }
        static void Sleep(MonoBehaviour mb) {
            if (mb.enabledSent) { mb.enabledSent = false; Call(mb, "OnDisable"); }
            coroutines.RemoveAll(c => c.owner == mb);
        }

        internal static void ActivationChanged(GameObject g, bool now) {
            if (g.isTemplate) return;
            foreach (GameObject o in Tree(g)) {
                if (now && !o.activeInHierarchy) continue;
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList()) {
                    if (now) Wake(mb); else Sleep(mb);
                }
                Sound(o.components.OfType<AudioSource>(), now);
            }
        }
        /// <summary>
        /// Disabling a script goes through Sleep, which also drops its coroutines; Unity keeps a
        /// disabled script's coroutines running and stops them only when its object is deactivated
        /// or the script is destroyed.
        /// </summary>
        internal static void EnabledChanged(MonoBehaviour mb, bool now) { if (now) Wake(mb); else Sleep(mb); }
        /// <summary>Sources play on awake: when their object wakes active or they are enabled again; they stop when either ends.</summary>
        internal static void Sound(IEnumerable<AudioSource> sources, bool now) {
            foreach (AudioSource a in sources.ToList())
                if (!now) a.Stop(); else if (a.playOnAwake && a.enabled && a.gameObject.activeInHierarchy) a.Play();
        }

        internal static IEnumerable<GameObject> Tree(GameObject g) {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                foreach (GameObject d in Tree(c.gameObject)) yield return d;
        }

        internal static Transform TransformOf(Object o) => o is GameObject g ? g.transform : ((Component)o).transform;

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation) {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool was = BuildingTemplate;
            BuildingTemplate = false;
            GameObject copy;
            try { copy = CloneTree(source, null, map); } finally { BuildingTemplate = was; }
            Func<object, object> remap = o => o != null && map.TryGetValue(o, out object n) ? n : o;
            foreach (object c in map.Values.ToList()) if (c is Component comp && !(c is Transform)) { FixFields(comp, remap); comp.OnCloned(remap); }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            if (!source.isTemplate || copy.activeInHierarchy)
                foreach (GameObject g in Tree(copy)) {
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
                    Sound(g.components.OfType<AudioSource>(), true);
                }
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map) {
            GameObject g = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            g.tag = src.tag; g.layer = src.layer;
            if (!src.activeSelf) g.SetActive(false);
            Transform t = g.transform, st = src.transform;
            if (st is RectTransform srt) { ((RectTransform)t).offsetMin = srt.offsetMin; ((RectTransform)t).offsetMax = srt.offsetMax; }
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            if (parent != null) t.SetParent(parent, false);
            map[src] = g; map[st] = t;
            foreach (Component c in src.components) {
                if (c is Transform || c.destroyed) continue;
                // The shallow copy carries over every field, private and non-serialized ones too,
                // and FixFields then gives arrays and lists fresh copies; Unity's Instantiate
                // copies only serialized fields, so in Unity the other fields start at their
                // initial values.
                Component cc = (Component)c.ShallowCopy();
                cc.destroyed = false; cc.destroyQueued = false;
                cc.Attach(g);
                if (cc is MonoBehaviour mb) { mb.started = mb.awoken = mb.enabledSent = false; behaviours.Add(mb); }
                g.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in st.children) CloneTree(child.gameObject, t, map);
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] FieldsOf(Type t) {
            if (fieldCache.TryGetValue(t, out FieldInfo[] fs)) return fs;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type b = t; b != typeof(Component) && b != null; b = b.BaseType)
                list.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.FieldType.IsPrimitive && f.FieldType != typeof(string) && !f.FieldType.IsEnum));
            return fieldCache[t] = list.ToArray();
        }

        /// <summary>Re-points the copy's fields (and its arrays' and lists' elements) that refer inside the copied hierarchy.</summary>
        internal static void FixFields(object target, Func<object, object> remap) {
            foreach (FieldInfo f in FieldsOf(target.GetType())) {
                object v = f.GetValue(target);
                if (v is Object) f.SetValue(target, remap(v));
                else if (v is Array arr) {
                    Array copy = (Array)arr.Clone();
                    if (!arr.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(remap(copy.GetValue(i)), i);
                    f.SetValue(target, copy);
                } else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
                    IList copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object o in list) copy.Add(remap(o));
                    f.SetValue(target, copy);
                }
            }
        }

        internal static void Destroy(Object obj, float t) {
            if (obj == null || obj.destroyQueued) return;
            if (t > 0) { timedDestroys.Add((obj, Time.time + t)); return; }
            obj.destroyQueued = true;
            pendingDestroys.Add(obj);
        }

        internal static void DestroyNow(Object obj) {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g) {
                foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
                foreach (Component c in g.components.ToList()) DestroyComponent(c);
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = true;
                Objects.Remove(g);
            } else if (obj is Component c) {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            } else obj.destroyed = true;
        }
        static void DestroyComponent(Component c) {
            if (c is MonoBehaviour mb) {
                if (mb.gameObject.activeInHierarchy) Sleep(mb);
                if (mb.awoken) Call(mb, "OnDestroy");
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.target == mb);
                coroutines.RemoveAll(co => co.owner == mb);
            }
            ComponentRemoved(c);
            c.destroyed = true;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<MethodInfo, Action<object>> calls = new Dictionary<MethodInfo, Action<object>>();

        internal static MethodInfo Method(Type t, string name, int args) {
            if (methods.TryGetValue((t, name, args), out MethodInfo m)) return m;
            for (Type b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType) {
                MethodInfo[] found = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && !x.IsGenericMethodDefinition).ToArray();
                m = found.FirstOrDefault(x => x.GetParameters().Length == args) ?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
            }
            return methods[(t, name, args)] = m;
        }

        /// <summary>Exceptions thrown by the scripts' messages: logged, as the engine does, and the frame goes on.</summary>
        public static List<Exception> Exceptions = new List<Exception>();

        internal static void Call(MonoBehaviour mb, string name, object arg = null) {
            MethodInfo m = Method(mb.GetType(), name, arg == null ? 0 : 1);
            if (m == null) return;
            try {
                if (m.GetParameters().Length == 0) {
                    if (!calls.TryGetValue(m, out Action<object> a)) {
                        ParameterExpression p = Expression.Parameter(typeof(object));
                        a = calls[m] = Expression.Lambda<Action<object>>(Expression.Call(Expression.Convert(p, m.DeclaringType), m), p).Compile();
                    }
                    a(mb);
                } else m.Invoke(mb, new[] { arg });
            } catch (Exception e) {
                Exception inner = e is TargetInvocationException t ? t.InnerException : e;
                Exceptions.Add(inner);
                Debug.LogError(inner.GetType().Name + ": " + inner.Message + " in " + mb.GetType().Name + "." + name + "\n" + inner.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            }
        }

        /// <summary>Sends a message to every script on the object, enabled or not.</summary>
        internal static void Send(GameObject g, string name, object arg = null) {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && mb.awoken) Call(mb, name, arg);
        }

        // ---- Invoke and coroutines ----
        internal static void AddInvoke(MonoBehaviour mb, string name, float time) {
            invokes.Add(new Invocation { target = mb, method = name, at = Time.time + time });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name) =>
            invokes.RemoveAll(i => i.target == mb && (name == null || i.method == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Exists(i => i.target == mb && i.method == name);

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine) {
            Coroutine c = new Coroutine { owner = mb };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }
        static void Advance(Coroutine c) {
            while (c.stack.Count > 0) {
                IEnumerator e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); } catch (Exception x) {
                    // logged as the engine does; the coroutine ends, the frame goes on
                    Exceptions.Add(x);
                    Debug.LogError(x.GetType().Name + ": " + x.Message + " in " + c.owner.GetType().Name + " (coroutine)\n" + x.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
                    c.stack.Clear();
                    break;
                }
                if (!more) { c.stack.Pop(); continue; }
                object y = e.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                c.waiting = y is WaitForSeconds w ? Time.time + w.seconds : y;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }
        static bool Ready(Coroutine c) {
            switch (c.waiting) {
                case float at: return Time.time >= at;
                case WWW www: return www.Finish();
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        // ---- the frame ----
        public static void Step() {
            FrameCount++;
            Time.Advance();
            for (int guard = 0; guard < 10; guard++) {
                List<MonoBehaviour> toStart = behaviours.Where(b => !b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy).ToList();
                if (toStart.Count == 0) break;
                foreach (MonoBehaviour mb in toStart) if (!mb.started && !mb.destroyed) { mb.started = true; Call(mb, "Start"); }
            }
            PhysicsStep();
            MouseEvents();
            Each("Update");
            foreach (Invocation i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList()) {
                if (!invokes.Remove(i) || i.target.destroyed) continue;
                MethodInfo m = Method(i.target.GetType(), i.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                else Call(i.target, i.method);
            }
            foreach (Coroutine c in coroutines.ToList()) if (coroutines.Contains(c) && Ready(c)) Advance(c);
            AnimateStep();
            Each("LateUpdate");
            foreach (var d in timedDestroys.Where(d => d.at <= Time.time).ToList()) { timedDestroys.Remove(d); Destroy(d.obj, 0); }
            while (pendingDestroys.Count > 0) {
                List<Object> list = pendingDestroys.ToList();
                pendingDestroys.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            Input.EndFrame();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; LoadSceneNow(s); }
        }

        static void Each(string message) {
            foreach (MonoBehaviour mb in behaviours.ToList())
                if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, message);
        }
    }
}
