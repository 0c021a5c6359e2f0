// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour):
// destroyed objects compare equal to null, Instantiate copies a hierarchy as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661 // == treats a destroyed object as null; Equals stays by reference
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { Component c = this as Component; return c != null && (object)c.gameObject != null ? c.gameObject.name : objectName; }
            set { Component c = this as Component; if (c != null && (object)c.gameObject != null) c.gameObject.name = value; else objectName = value; }
        }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject;
            if ((object)go == null) go = ((Component)original).gameObject;
            GameObject clone = Cloner.Copy(go);
            clone.name = go.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (original is Component) return clone.GetComponent(original.GetType());
            return clone;
        }

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if ((object)obj != null) Engine.QueueDestroy(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        Transform transform_;

        /// <summary>
        /// Any string can be stored as the tag here, unlike Unity, which throws when a tag that is
        /// not defined in the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform_ = new Transform();
            transform_.gameObject_ = this;
            components.Add(transform_);
            Engine.Register(this);
        }

        public Transform transform { get { return transform_; } }
        public GameObject gameObject { get { return this; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject_ = this;
            Serializer.FillDefaults(c);
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>Matches the named type or any subclass of it.</summary>
        public Component GetComponent(string type)
        {
            foreach (Component c in components)
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    if (!c.destroyed && t.Name == type) return c;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if ((object)b != null && !b.destroyed && Messages.Send(b, methodName, value)) received = true;
            }
            if (!received) Engine.Report("error", "SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// The whole name is matched as one string, unlike Unity, which reads '/' in the name as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.name == name) return go;
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.tag == tag) return go;
            return null;
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
    }

    public class Component : Object
    {
        internal GameObject gameObject_;

        public GameObject gameObject { get { return gameObject_; } }
        public Transform transform { get { return gameObject_.transform; } }
        public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }

        public T GetComponent<T>() where T : Component { return gameObject_.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
        public Component GetComponent(string type) { return gameObject_.GetComponent(type); }

        public Renderer renderer { get { return gameObject_.renderer; } }
        public Collider collider { get { return gameObject_.collider; } }
        public AudioSource audio { get { return gameObject_.audio; } }
        public Camera camera { get { return gameObject_.camera; } }
        public ParticleEmitter particleEmitter { get { return gameObject_.particleEmitter; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it calls no OnEnable or OnDisable, unlike Unity,
        /// whose enabled property calls them.
        /// </summary>
        public bool enabled = true;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    /// <summary>What the engine's inspector leaves in a new component's public fields.</summary>
    static class Serializer
    {
        internal static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
                && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && t.GetConstructor(Type.EmptyTypes) != null;
        }

        internal static void FillDefaults(object target) { FillDefaults(target, 0); }

        static void FillDefaults(object target, int depth)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly || f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value == null)
                {
                    if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(t);
                    else if (t == typeof(string)) value = "";
                    else if (IsSerializableClass(t)) value = Activator.CreateInstance(t);
                    f.SetValue(target, value);
                }
                if (value != null && IsSerializableClass(t)) FillDefaults(value, depth + 1);
            }
        }
    }

    /// <summary>Instantiate's copy: components with their fields, serialized classes and arrays
    /// copied deep, references into the original hierarchy pointed at the clone's own parts.</summary>
    static class Cloner
    {
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> originals = new List<GameObject>();
            Collect(original.transform, originals);
            foreach (GameObject o in originals)
            {
                GameObject c = new GameObject(o.name);
                c.tag = o.tag;
                c.layer = o.layer;
                map[o] = c;
                map[o.transform] = c.transform;
                foreach (Component oc in o.components)
                {
                    if (oc is Transform || oc.destroyed) continue;
                    Component cc = (Component)Activator.CreateInstance(oc.GetType());
                    cc.gameObject_ = c;
                    c.components.Add(cc);
                    map[oc] = cc;
                }
            }
            foreach (GameObject o in originals)
            {
                Transform ot = o.transform, ct = ((GameObject)map[o]).transform;
                if ((object)ot.parent != null && o != original) ct.SetParentLocal((Transform)map[ot.parent]);
                ct.localPosition = ot.localPosition;
                ct.localRotation = ot.localRotation;
                ct.localScale = ot.localScale;
                foreach (Component oc in o.components)
                    if (!(oc is Transform) && !oc.destroyed) CopyFields(oc, map[oc], typeof(Component), map);
            }
            return (GameObject)map[original];
        }

        static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), into);
        }

        static void CopyFields(object from, object to, Type stopAt, Dictionary<object, object> map)
        {
            // Private and non-serialized fields are copied too, unlike Unity, which copies only
            // serialized fields and leaves the rest as the new component's constructor and
            // initializers set them.
            for (Type t = from.GetType(); t != null && t != stopAt && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            Type t = value.GetType();
            // Every Material reached gets a new copy, unlike Unity, whose Instantiate keeps
            // references to materials as they are.
            if (value is Material)
            {
                Material m = new Material((Material)value);
                map[value] = m;
                return m;
            }
            if (value is Object || t.IsPrimitive || t.IsEnum || value is string) return value;
            if (t.IsArray)
            {
                Array source = (Array)value;
                Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (Serializer.IsSerializableClass(t))
            {
                object copy = Activator.CreateInstance(t);
                // Recording the copy keeps an object that two fields reach shared in the clone,
                // unlike Unity, whose serialization gives each field its own copy.
                map[value] = copy;
                CopyFields(value, copy, typeof(object), map);
                return copy;
            }
            return value;
        }
    }
}
