// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects, components and
// transforms, with only what the project's code calls. The engine itself is not rebuilt here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static readonly MethodInfo s_memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public string name { get; set; }

        /// <summary>
        /// Clones the original's hierarchy with its components under the parent; references that
        /// point inside the original point at the clones.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject l_source = original as GameObject ?? (original as Component).gameObject;
            var l_map = new Dictionary<Object, Object>();
            CloneTree(l_source, parent, l_map);
            foreach (var l_clone in l_map.Values.OfType<Component>().Where(x => !(x is Transform)).ToList())
                RemapFields(l_clone, l_map);
            return (T)l_map[original];
        }

        /// <summary>Takes the object out of its parent (a game object) or off its game object (a component).</summary>
        public static void Destroy(Object obj)
        {
            // Takes effect at once and the object stays usable and non-null, unlike Unity, which
            // destroys it after the current update loop and then makes it compare equal to null.
            if (obj is GameObject l_gameObject) l_gameObject.transform.SetParent(null);
            else if (obj is Component l_component) l_component.gameObject.RemoveComponent(l_component);
        }

        private static void CloneTree(GameObject p_source, Transform p_parent, Dictionary<Object, Object> p_map)
        {
            var l_clone = new GameObject(p_source.name);
            l_clone.SetActive(p_source.activeSelf);
            l_clone.transform.SetParent(p_parent);
            l_clone.transform.localScale = p_source.transform.localScale;
            p_map[p_source] = l_clone;
            p_map[p_source.transform] = l_clone.transform;
            foreach (var l_component in p_source.Components.Where(x => !(x is Transform)))
            {
                // A shallow copy of every field, serialized or not, with no Awake call, unlike
                // Unity, which copies serialized fields only and runs Awake on the new behaviours.
                var l_copy = (Component)s_memberwiseClone.Invoke(l_component, null);
                l_clone.AddExisting(l_copy);
                p_map[l_component] = l_copy;
            }

            for (int i = 0; i < p_source.transform.childCount; i++)
                CloneTree(p_source.transform.GetChild(i).gameObject, l_clone.transform, p_map);
        }

        private static void RemapFields(object p_target, Dictionary<Object, Object> p_map)
        {
            for (var l_type = p_target.GetType(); l_type != null && l_type != typeof(object); l_type = l_type.BaseType)
                foreach (var l_field in l_type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    l_field.SetValue(p_target, Remap(l_field.GetValue(p_target), p_map));
        }

        private static object Remap(object p_value, Dictionary<Object, Object> p_map)
        {
            switch (p_value)
            {
                case null:
                case string:
                    return p_value;
                case Delegate:
                    // Runtime subscriptions are not copied, as the engine's serializer does not copy them.
                    return null;
                case Object l_object:
                    return p_map.TryGetValue(l_object, out var l_clone) ? l_clone : l_object;
                case Array l_array:
                    var l_arrayCopy = (Array)l_array.Clone();
                    for (int i = 0; i < l_arrayCopy.Length; i++) l_arrayCopy.SetValue(Remap(l_arrayCopy.GetValue(i), p_map), i);
                    return l_arrayCopy;
                case IList l_list:
                    var l_listCopy = (IList)Activator.CreateInstance(l_list.GetType());
                    foreach (var l_item in l_list) l_listCopy.Add(Remap(l_item, p_map));
                    return l_listCopy;
            }

            if (!p_value.GetType().IsClass || !p_value.GetType().IsDefined(typeof(SerializableAttribute), false)) return p_value;
            var l_copy = s_memberwiseClone.Invoke(p_value, null);
            RemapFields(l_copy, p_map);
            return l_copy;
        }
    }

    public sealed class GameObject : Object
    {
        private readonly List<Component> _components = new List<Component>();
        private bool _active = true;

        /// <summary>Every object here is a UI object, so its transform is a RectTransform.</summary>
        public GameObject(string p_name)
        {
            name = p_name;
            AddComponent<RectTransform>();
        }

        internal IEnumerable<Component> Components => _components;

        public Transform transform => (Transform)_components[0];
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { _active = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var l_component = new T();
            AddExisting(l_component);
            return l_component;
        }

        public T GetComponent<T>() { return _components.OfType<T>().FirstOrDefault(); }

        /// <summary>Depth-first, this object first; inactive objects are skipped unless asked for.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l_found = new List<T>();
            if (includeInactive || activeInHierarchy) Collect(transform, includeInactive, l_found);
            return l_found.ToArray();
        }

        internal void AddExisting(Component p_component)
        {
            p_component.GameObjectField = this;
            _components.Add(p_component);
        }

        internal void RemoveComponent(Component p_component) { _components.Remove(p_component); }

        private static void Collect<T>(Transform p_transform, bool p_includeInactive, List<T> p_found)
        {
            p_found.AddRange(p_transform.gameObject._components.OfType<T>());
            for (int i = 0; i < p_transform.childCount; i++)
                if (p_includeInactive || p_transform.GetChild(i).gameObject.activeSelf)
                    Collect(p_transform.GetChild(i), p_includeInactive, p_found);
        }
    }

    public class Component : Object
    {
        private GameObject _gameObject;

        internal GameObject GameObjectField { set { _gameObject = value; } }

        public GameObject gameObject => _gameObject;
        public Transform transform => _gameObject.transform;

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Only a flag: changing it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount => _children.Count;
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Transform GetChild(int index) { return _children[index]; }

        public void SetParent(Transform p_parent)
        {
            parent?._children.Remove(this);
            parent = p_parent;
            p_parent?._children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parent == null) return;
            parent._children.Remove(this);
            parent._children.Insert(Math.Min(index, parent._children.Count), this);
        }
    }

    public class RectTransform : Transform
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Every camera ever constructed stays in this list; main picks by creation order and
        /// active object only, unlike Unity, whose Camera.main returns an enabled camera tagged
        /// MainCamera.
        /// </summary>
        private static readonly List<Camera> s_cameras = new List<Camera>();

        public Camera() { s_cameras.Add(this); }

        /// <summary>The camera created last whose object is active.</summary>
        public static Camera main => s_cameras.LastOrDefault(x => x.gameObject.activeInHierarchy);
    }
}
