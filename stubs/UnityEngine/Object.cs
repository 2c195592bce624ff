// Stand-in for the game engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        string _name;
        internal bool destroyed, destroyQueued;
        public virtual string name { get => _name; set => _name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original) => Engine.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) {
            Object o = Engine.Instantiate(original, position, rotation);
            Engine.TransformOf(o).SetParent(parent, true);
            return o;
        }
        public static Object Instantiate(Object original, Transform parent) {
            Object o = Engine.Instantiate(original, null, null);
            Engine.TransformOf(o).SetParent(parent, false);
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Instantiate(original, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
    }

    public sealed class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal Transform _transform;
        internal bool isTemplate, awakened;
        bool _active = true;
        /// <summary>
        /// Any string is accepted as a tag here, and a tag that no object has makes the tag
        /// searches return null or an empty array. Unity throws when a tag that is not defined is
        /// set or searched for.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types) {
            this.name = name;
            isTemplate = Engine.BuildingTemplate;
            bool rect = types.Contains(typeof(RectTransform));
            _transform = rect ? new RectTransform() : new Transform();
            _transform.Attach(this);
            components.Add(_transform);
            Engine.Register(this);
            foreach (Type t in types) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value) {
            if (_active == value) return;
            bool was = activeInHierarchy;
            _active = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        public Component AddComponent(Type t) {
            if (t == typeof(RectTransform) && !(_transform is RectTransform)) {
                RectTransform rt = new RectTransform();
                rt.CopyFrom(_transform);
                components[components.IndexOf(_transform)] = rt;
                _transform = rt;
                rt.Attach(this);
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(t);
            c.Attach(this);
            components.Add(c);
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type r in new[] { rc.m_Type0, rc.m_Type1 }) if (r != null && GetComponent(r) == null) AddComponent(r);
            Engine.ComponentAdded(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type t) => components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray();
        /// <summary>
        /// Inactive objects are searched here too, while Unity's GetComponentInParent skips
        /// components on inactive objects unless asked to include them.
        /// </summary>
        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        /// <summary>An active object by name, or by path "Parent/Child".</summary>
        public static GameObject Find(string name) {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject g in Engine.Objects.Where(g => g.name == parts[0] && g.activeInHierarchy && (parts.Length == 1 || g.transform.parent == null))) {
                Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object {
        GameObject _gameObject;
        internal void Attach(GameObject g) { _gameObject = g; }
        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject?.transform;
        public override string name { get => _gameObject.name; set => _gameObject.name = value; }
        public string tag { get => _gameObject.tag; set => _gameObject.tag = value; }
        public bool CompareTag(string t) => _gameObject.tag == t;
        public Component GetComponent(Type t) => _gameObject.GetComponent(t);
        public T GetComponent<T>() => _gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => _gameObject.GetComponents<T>();
        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
        /// <summary>Called on a copy made by Instantiate, to re-point what the component holds outside its fields.</summary>
        protected internal virtual void OnCloned(Func<object, object> remap) { }
    }

    public class Behaviour : Component {
        bool _enabled = true;
        public bool enabled {
            get => _enabled;
            set {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy && !gameObject.isTemplate)
                    Engine.EnabledChanged(mb, value);
                if (this is AudioSource a && gameObject != null && !gameObject.isTemplate) Engine.Sound(new[] { a }, value);
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool started, awoken, enabledSent;
        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        /// <summary>
        /// Only two required types are held here, while Unity's attribute also takes a third.
        /// </summary>
        public Type m_Type0, m_Type1;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t2) { m_Type0 = t; m_Type1 = t2; }
    }

    public static class Debug {
        /// <summary>Where log lines go; the host prints them.</summary>
        public static Action<string> Sink = Console.WriteLine;
        public static void Log(object m) => Sink(m?.ToString() ?? "Null");
        /// <summary>
        /// Warnings and errors reach the one sink as text with a prefix. Unity keeps them as
        /// separate log types and does not add the prefix to the message.
        /// </summary>
        public static void LogWarning(object m) => Sink("Warning: " + m);
        public static void LogError(object m) => Sink("Error: " + m);
    }
}
