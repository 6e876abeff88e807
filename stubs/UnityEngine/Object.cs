// Stand-in for Unity's scene graph (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour): objects with their components, the hierarchy, active state, Destroy with Unity's
// fake null, Instantiate that copies a hierarchy, and coroutines. EngineHost runs the life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.objectName : objectName; }
            set { if (this is Component c) c.gameObject.objectName = value; else objectName = value; }
        }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && Dead(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the bare name, where Unity adds the type in brackets, as in "Cube
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// A component passed here reaches the host as null, since only a GameObject survives the
        /// as cast; Unity would remove just that component.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) { EngineHost.Destroy(obj as GameObject, t); }
        public static void DontDestroyOnLoad(Object target) { ((target as Component)?.gameObject ?? (GameObject)target).keep = true; }

        public static T Instantiate<T>(T original) where T : Object { return Copy(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, null, t => { t.position = position; t.rotation = rotation; });
        }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original, parent, t => t.localPosition = ((GameObject)(Object)original).transform.position);
        }

        static T Copy<T>(T original, Transform parent, Action<Transform> place) where T : Object
        {
            // Only a GameObject can be copied. A component passed in fails this cast with
            // InvalidCastException, where Unity copies its GameObject and returns the matching
            // component of the copy.
            var source = (GameObject)(Object)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            EngineHost.Build(() =>
            {
                copy = source.Clone(map);
                foreach (var pair in map)
                {
                    if (pair.Key is Component from && !(from is Transform)) ((Component)pair.Value).CopyFields(from, map);
                }
                copy.name = source.name + "(Clone)";
                copy.transform.parent = parent;
                place?.Invoke(copy.transform);
            });
            return (T)(Object)copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, asset;

        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            EngineHost.Created(this);
            foreach (var type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            EngineHost.Refresh(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T found) return found;
            }
            return default;
        }

        /// <summary>
        /// Searches inactive children too, where Unity's GetComponentInChildren without
        /// includeInactive skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T GetComponentInParent<T>()
        {
            var found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            EngineHost.Refresh(this);
        }

        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour) EngineHost.Call(behaviour, methodName);
            }
        }

        public static GameObject Find(string name) { return EngineHost.Find(name); }

        internal GameObject Clone(Dictionary<object, object> map)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.activeSelf = activeSelf;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var component in components)
            {
                if (component is Transform) continue;
                var twin = (Component)Activator.CreateInstance(component.GetType(), true);
                twin.gameObject = copy;
                copy.components.Add(twin);
                map[component] = twin;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Clone(map).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        // Instantiate's copy of a component: every field of the script, references into the copied
        // hierarchy pointed at the copy, events and arrays copied.
        internal void CopyFields(Component from, Dictionary<object, object> map)
        {
            // Private fields without serialisation are copied as well, while Unity copies only
            // serialised fields and leaves the rest at their defaults.
            for (var type = GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(from);
                    if (value != null && map.TryGetValue(value, out var twin)) value = twin;
                    else if (value is Events.UnityEventBase unityEvent) value = unityEvent.Copy();
                    else if (value is Array array) value = array.Clone();
                    field.SetValue(this, value);
                }
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, live, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        Vector3 worldPosition;

        /// <summary>
        /// Plain values: changing rotation or localScale on a parent neither turns, scales nor
        /// moves its children, and localPosition ignores both, unlike Unity's hierarchy.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        // Kept as a world position; moving a transform moves its children with it.
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                var delta = value - worldPosition;
                worldPosition = value;
                foreach (var child in children) child.position += delta;
            }
        }

        public Vector3 localPosition
        {
            get { return parentTransform == null ? worldPosition : worldPosition - parentTransform.worldPosition; }
            set { position = parentTransform == null ? value : parentTransform.worldPosition + value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // Keeps the world position, as Unity's parent setter does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
                EngineHost.Refresh(gameObject);
            }
        }

        // Finds a descendant by a path of names, active or not.
        public Transform Find(string path)
        {
            var found = this;
            foreach (var part in path.Split('/'))
            {
                found = found.children.Find(child => child.name == part);
                if (found == null) return null;
            }
            return found;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
