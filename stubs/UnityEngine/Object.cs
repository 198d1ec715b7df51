// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour and
// MonoBehaviour, with the hierarchy, components, Instantiate (a deep copy), Destroy and the
// lifecycle messages that Engine sends.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string objectName = string.Empty;
        internal bool destroyed;

        public Object() { }

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { bool an = isNull(a), bn = isNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !isNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
            // Unity places the clone at position and rotation before it sends Awake. Here
            // Instantiate(original) has already sent Awake, so Awake sees the original's position
            // and rotation.
            if (t != null) { t.position = position; t.rotation = rotation; }
            return copy;
        }
        /// <summary>
        /// A GameObject (or a component's GameObject) is copied with its children and components;
        /// fields that point into the copied hierarchy, in lists, arrays and dictionaries too, point at
        /// the copies, and each copy has its own lists, arrays and dictionaries.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.id = ++nextId;
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var nodes = new List<GameObject>();
            collect(source, nodes);
            foreach (GameObject go in nodes)
            {
                map[go] = (Object)go.MemberwiseClone();
                foreach (Component c in go.components) map[c] = (Object)c.MemberwiseClone();
            }
            // Unity's Instantiate copies only serialized fields, so private fields without
            // SerializeField, and dictionaries, start at their initial values there. Here every
            // instance field of each clone is carried over: references into the hierarchy are
            // remapped, collections are copied, and only delegate fields are cleared.
            foreach (var pair in map) remapFields(pair.Value, map);
            foreach (GameObject go in nodes)
            {
                var copy = (GameObject)map[go];
                copy.id = ++nextId;
                foreach (Component c in copy.components) { c.id = ++nextId; if (c is MonoBehaviour) ((MonoBehaviour)c).resetLifecycle(); }
                Engine.register(copy);
            }
            var root = (GameObject)map[source];
            root.transform.parentTransform = null;
            root.name = source.name + "(Clone)";
            root.keepOnLoad = false;
            foreach (GameObject go in nodes) ((GameObject)map[go]).awakeIfActive();
            return map[original];
        }

        static void collect(GameObject go, List<GameObject> nodes)
        {
            nodes.Add(go);
            foreach (Transform child in go.transform.children) collect(child.gameObject, nodes);
        }

        static IEnumerable<FieldInfo> fieldsOf(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static void remapFields(Object copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in fieldsOf(copy.GetType()))
            {
                object value = f.GetValue(copy);
                if (value == null) continue;
                if (value is Delegate) { f.SetValue(copy, null); continue; }
                f.SetValue(copy, remap(value, map));
            }
        }

        static object remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : value; }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) { object e = copy.GetValue(i); if (e is Object) copy.SetValue(remap(e, map), i); }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object e in (IList)value) list.Add(e is Object ? remap(e, map) : e);
                return list;
            }
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                foreach (DictionaryEntry e in dictionary) copy[e.Key is Object ? remap(e.Key, map) : e.Key] = e.Value is Object ? remap(e.Value, map) : e.Value;
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Engine.destroyLater(obj, t);
        }
        public static void DestroyImmediate(Object obj)
        {
            if (obj == null) return;
            Engine.destroyNow(obj);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.gameObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool active = true;
        internal bool keepOnLoad;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Transform t = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            t.gameObject = this;
            this.components.Add(t);
            transformComponent = t;
            Engine.register(this);
            foreach (Type type in components) if (type != typeof(RectTransform) && type != typeof(Transform)) AddComponent(type);
        }

        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Unity starts every GameObject with the tag "Untagged". Here the tag is null until it is
        /// set.
        /// </summary>
        public string tag { get; set; }
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) awakeIfActive();
        }

        /// <summary>Sends Awake to this object's and its children's behaviours that are active and not yet awake.</summary>
        internal void awakeIfActive()
        {
            if (!activeInHierarchy || destroyed) return;
            foreach (Component c in components.ToArray()) { var mb = c as MonoBehaviour; if (mb != null) mb.awake(); }
            foreach (Transform child in transform.children.ToArray()) child.gameObject.awakeIfActive();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1 })
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
            if (type == typeof(RectTransform)) return toRectTransform();
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy) mb.awake();
            return c;
        }

        RectTransform toRectTransform()
        {
            var old = transform;
            if (old is RectTransform) return (RectTransform)old;
            var rt = new RectTransform { gameObject = this };
            rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
            rt.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rt;
            rt.children = old.children;
            foreach (Transform child in rt.children) child.parentTransform = rt;
            components[components.IndexOf(old)] = rt;
            transformComponent = rt;
            old.destroyed = true;
            return rt;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            collectInChildren(found, includeInactive);
            return found.ToArray();
        }
        void collectInChildren<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children) child.gameObject.collectInChildren(found, includeInactive);
        }

        public static GameObject Find(string name)
        {
            // Only an exact match on the name is found here. Unity also takes a path with '/'
            // separators to reach a child.
            return Engine.gameObjects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            for (Transform t = transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.components.ToArray()) if (c is MonoBehaviour) received |= Engine.send(c, methodName) != Engine.NoMethod;
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject attachedTo;
        public GameObject gameObject { get { return attachedTo; } internal set { attachedTo = value; } }
        public Transform transform { get { return attachedTo.transform; } }
        public override string name { get { return attachedTo.name; } set { attachedTo.name = value; } }
        public string tag { get { return attachedTo.tag; } set { attachedTo.tag = value; } }
        public T GetComponent<T>() { return attachedTo.GetComponent<T>(); }
        public Component GetComponent(Type type) { return attachedTo.GetComponent(type); }
        public T[] GetComponents<T>() { return attachedTo.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return attachedTo.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return attachedTo.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver) { attachedTo.SendMessageUpwards(methodName, options); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        /// <summary>
        /// Setting enabled only changes the flag here. Unity also sends OnEnable or OnDisable when
        /// the value changes on an active object.
        /// </summary>
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void resetLifecycle() { awoken = false; started = false; }

        internal void awake()
        {
            if (awoken) return;
            awoken = true;
            Engine.sendSafely(this, "Awake");
        }

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.startCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName)
        {
            object result = Engine.send(this, methodName);
            return result is IEnumerator ? StartCoroutine((IEnumerator)result) : null;
        }

        public void Invoke(string methodName, float time) { Engine.invoke(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invoke(this, methodName, time, repeatRate); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    public class ExecuteInEditMode : Attribute { }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    public class TooltipAttribute : Attribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
    public class RangeAttribute : Attribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
}
