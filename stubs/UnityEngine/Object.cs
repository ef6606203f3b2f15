// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour),
// Destroy at the end of the frame and Instantiate by cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name, where Unity's ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null))
            {
                Player.destroyQueue.Add(obj);
            }
        }

        /// <summary>
        /// The first such component on an active object of the scene.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var obj in Player.objects)
            {
                T found = obj.GetComponent<T>();
                if (found != null && obj.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = original is GameObject ? ((GameObject)(Object)original).transform : ((Component)(Object)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        /// <summary>
        /// Clones the object with its children and components; serialized fields are copied, and
        /// references into the original point at the clone's parts.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original is GameObject ? (GameObject)(Object)original : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneObject(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Player.Wake(clone);
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            // Each clone keeps its source's name, where Unity adds "(Clone)" to the name of the
            // top object it instantiates.
            var clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.activeSelfValue = source.activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
            {
                if (!(component is Transform))
                {
                    map[component] = clone.AddComponentUnawake(component.GetType());
                }
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                GameObject child = CloneObject(source.transform.GetChild(i).gameObject, map);
                child.transform.SetParentLocal(clone.transform);
            }
            return clone;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field marked NonSerialized is copied too, where Unity's Instantiate
                    // does not carry it over.
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                    {
                        field.SetValue(to, CopyValue(field.GetValue(from), map));
                    }
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)value, out mapped) ? mapped : value;
            }
            if (value is Array)
            {
                var array = (Array)((Array)value).Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return array;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in (IList)value)
                {
                    list.Add(CopyValue(item, map));
                }
                return list;
            }
            // A copied field holding a delegate, or an instance of a class without [Serializable],
            // becomes null on the clone. Unity leaves such fields as the new component's field
            // initializers made them.
            if (value is Delegate || !value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                return null;
            }
            object copy = Activator.CreateInstance(value.GetType());
            CopyFields(value, copy, map);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        string objectName;

        /// <summary>
        /// Without a name the object is called "GameObject" here, where Unity's new GameObject() is
        /// named "New Game Object".
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            objectName = name;
            tag = "Untagged";
            AddComponentUnawake(typeof(Transform));
            Player.objects.Add(this);
        }

        public override string name { get { return objectName; } set { objectName = value; } }
        public string tag { get; set; }
        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelfValue = value;
            if (value)
            {
                Player.Wake(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)AddComponentUnawake(typeof(T));
            Player.Wake(this);
            return component;
        }

        internal Component AddComponentUnawake(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Player.behaviours.Add((MonoBehaviour)component);
            }
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (var component in components)
            {
                if (component is T && !component.destroyed)
                {
                    return (T)(object)component;
                }
            }
            return null;
        }

        /// <summary>
        /// This object's and its active children's components, depth first; inactive objects are
        /// skipped, as in Unity.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            CollectInChildren(found, true);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : null;
        }

        void CollectInChildren<T>(List<T> found, bool root) where T : class
        {
            if (!activeInHierarchy && !(root && activeSelf))
            {
                return;
            }
            foreach (var component in components)
            {
                if (component is T && !component.destroyed)
                {
                    found.Add((T)(object)component);
                }
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.CollectInChildren(found, false);
            }
        }

        /// <summary>
        /// The first active object of the scene with that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var obj in Player.objects)
            {
                // The whole name is compared, so a slash is not read as a path, while Unity's Find
                // walks paths such as "Parent/Child".
                if (obj.name == name && obj.activeInHierarchy && !obj.destroyed)
                {
                    return obj;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so changing it calls nothing at that moment, where Unity's
        /// enabled property runs OnEnable or OnDisable on a MonoBehaviour.
        /// </summary>
        public bool enabled = true;
    }
}
