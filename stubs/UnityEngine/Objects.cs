/*
 * Stand-in for the game engine's object model: Object (Destroy, Instantiate), GameObject,
 * Component, Transform, RectTransform and the script attributes. Instantiate copies what the
 * engine serializes (public and [SerializeField] fields), pointing references inside the copied
 * hierarchy at their copies. Activation, messages and the frame loop live in Host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool _destroyed;

        /// <summary>False once the object has been destroyed, as the engine's objects are.</summary>
        public static implicit operator bool(Object o) => o != null && !o._destroyed;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.Destroy(obj);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, copies);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(copies))
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, copies);
                }
            }
            clone.name = source.name + "(Clone)";
            clone.transform.SetParent(parent, false);
            clone.SetActive(source.activeSelf);
            return (T)copies[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> copies)
        {
            GameObject clone = new GameObject(source.name, source.transform.GetType());
            clone.activeSelf = false;
            clone.tag = source.tag;
            copies[source] = clone;
            foreach (Component component in source._components)
            {
                copies[component] = component is Transform ? clone.transform : clone.Attach(component.GetType());
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject childClone = CloneTree(child.gameObject, copies);
                childClone.transform.SetParent(clone.transform, false);
                childClone.activeSelf = child.gameObject.activeSelf;
            }
            return clone;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> copies)
        {
            for (Type type = source.GetType(); type != null; type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (serialized && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.IsInitOnly && Copyable(field.FieldType))
                    {
                        field.SetValue(target, Copy(field.GetValue(source), copies));
                    }
                }
            }
        }

        static bool Copyable(Type type)
        {
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : type;
            return element.IsValueType || element == typeof(string) || typeof(Object).IsAssignableFrom(element) || element.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Copy(object value, Dictionary<object, object> copies)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (copies.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is Object)
            {
                return value;
            }
            if (value is IList list)
            {
                IList listCopy = value is Array array ? Array.CreateInstance(array.GetType().GetElementType(), array.Length) : (IList)Activator.CreateInstance(value.GetType());
                copies[value] = listCopy;
                for (int i = 0; i < list.Count; i++)
                {
                    if (listCopy.IsFixedSize) listCopy[i] = Copy(list[i], copies);
                    else listCopy.Add(Copy(list[i], copies));
                }
                return listCopy;
            }
            copy = Activator.CreateInstance(value.GetType(), true);
            copies[value] = copy;
            CopyFields(value, copy, copies);
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        public string name;
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws when a tag that is not defined
        /// in the project is set or searched for.
        /// </summary>
        public string tag = "Untagged";
        [NonSerialized] internal readonly List<Component> _components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A Transform subclass among components (RectTransform) takes the Transform's place.</summary>
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            Type transformType = Array.Find(components, c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
            transform = (Transform)Attach(transformType);
            Host._objects.Add(this);
            foreach (Type type in components)
            {
                if (type != transformType)
                {
                    AddComponent(type);
                }
            }
        }

        internal Component Attach(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            _components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                Host.Enable(behaviour);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component component in _components)
            {
                if (component is T match) found.Add(match);
            }
            foreach (Transform child in transform._children)
            {
                child.gameObject.Collect(found);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Host.Activate(this, value);
            }
        }

        /// <summary>Calls every script method of that name; inactive objects get no messages.</summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component component in _components.ToArray())
                {
                    received |= component is MonoBehaviour && Host.Call(component, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        /// <summary>The first active object with that tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host._objects.Find(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
    }

    /// <summary>
    /// Local position, rotation and scale under a parent. World values are worked out from the
    /// parents and kept until something above or here moves, so a value set is read back exactly.
    /// </summary>
    public class Transform : Component
    {
        [SerializeField] Vector3 _localPosition;
        [SerializeField] Quaternion _localRotation = Quaternion.identity;
        [SerializeField] Vector3 _localScale = Vector3.one;
        Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        Vector3? _position;
        Quaternion? _rotation;

        public Vector3 localPosition
        {
            get => _localPosition;
            set { _localPosition = value; _position = null; Moved(_children); }
        }

        public Quaternion localRotation
        {
            get => _localRotation;
            set { _localRotation = value; _rotation = null; Moved(_children); }
        }

        public Vector3 localScale
        {
            get => _localScale;
            set { _localScale = value; Moved(_children); }
        }

        public Vector3 position
        {
            get => _position ??= _parent ? _parent.TransformPoint(_localPosition) : _localPosition;
            set { localPosition = _parent ? _parent.InverseTransformPoint(value) : value; _position = value; }
        }

        public Quaternion rotation
        {
            get => _rotation ??= _parent ? _parent.rotation * _localRotation : _localRotation;
            set { localRotation = _parent ? Quaternion.Inverse(_parent.rotation) * value : value; _rotation = value; }
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Transform parent => _parent;

        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];

        static void Moved(List<Transform> transforms)
        {
            foreach (Transform t in transforms)
            {
                t._position = null;
                t._rotation = null;
                Moved(t._children);
            }
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            _parent?._children.Remove(this);
            _parent = parent;
            _parent?._children.Add(this);
            Moved(new List<Transform> { this });
            // Only the world position and rotation are kept here; Unity also changes localScale so
            // that the world scale stays the same under the new parent.
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            if (wasActive != gameObject.activeInHierarchy)
            {
                Host.Activate(gameObject, !wasActive);
            }
        }

        public void SetAsFirstSibling()
        {
            // A transform with no parent throws a NullReferenceException here, while in Unity a
            // root object is moved first among the scene's root objects.
            _parent._children.Remove(this);
            _parent._children.Insert(0, this);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 inParent = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return _parent ? _parent.TransformPoint(inParent) : inParent;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(_localRotation) * ((_parent ? _parent.InverseTransformPoint(point) : point) - _localPosition);
            return new Vector3(local.x / _localScale.x, local.y / _localScale.y, local.z / _localScale.z);
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }
    }

    /// <summary>A UI transform: the position of its top-left corner in its parent, and its size.</summary>
    public class RectTransform : Transform
    {
        /// <summary>
        /// This is a plain field here, and setting it leaves localPosition and position unchanged,
        /// while in Unity setting anchoredPosition moves the transform.
        /// </summary>
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, so adding the script adds no other component, while Unity adds
        /// the required component along with the script.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName, int order = 0) { }
    }
}
