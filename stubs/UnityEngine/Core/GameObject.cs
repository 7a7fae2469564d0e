// Stand-in for UnityEngine.GameObject: a named, taggable holder of components in a hierarchy that
// can be switched on and off; switching on wakes its behaviours (Awake/OnEnable), off sends OnDisable.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;
        internal bool _dontDestroyOnLoad;
        private string _tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool isAsset, bool register = true)
        {
            this.name = name;
            _isAsset = isAsset;
            var t = new Transform();
            t._gameObject = this;
            _components.Add(t);
            if (register && !isAsset)
                World.Register(this);
        }

        public Transform transform
        {
            get { return (Transform)_components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return _tag; }
            // Any string is stored here, while Unity throws when the tag is not defined in the
            // project's tag list.
            set { _tag = value; }
        }

        public bool CompareTag(string tag)
        {
            // This is only a string comparison, so an undefined tag just gives false; Unity also
            // logs an error for an undefined tag.
            return _tag == tag;
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        /// <summary>Active itself and all its parents, and part of the live world (prefabs never are).</summary>
        public bool activeInHierarchy
        {
            get { return !_isAsset && ActiveInTree; }
        }

        internal bool ActiveInTree
        {
            get
            {
                var parent = transform.parent;
                return _activeSelf && (ReferenceEquals(parent, null) || parent.gameObject.ActiveInTree);
            }
        }

        public void SetActive(bool value)
        {
            if (value == _activeSelf)
                return;
            var was = activeInHierarchy;
            _activeSelf = value;
            World.OnActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
                return transform is RectTransform || componentType == typeof(Transform) ? transform : ReplaceTransform();

            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type) == null)
                    AddComponent(required.m_Type);
            }

            var component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            if (activeInHierarchy && !World.Building)
                World.Wake(component);
            return component;
        }

        /// <summary>Gives the object a RectTransform in place of its Transform, as Unity does for UI objects.</summary>
        private RectTransform ReplaceTransform()
        {
            var old = transform;
            var rect = new RectTransform();
            rect._gameObject = this;
            rect.CopyLocalFrom(old);
            rect._parent = old._parent;
            if (!ReferenceEquals(old._parent, null))
                old._parent._children[old._parent._children.IndexOf(old)] = rect;
            rect._children.AddRange(old._children);
            foreach (var child in rect._children)
                child._parent = rect;
            _components[0] = rect;
            old._destroyed = true;
            return rect;
        }

        public T GetComponent<T>()
        {
            foreach (var component in _components)
            {
                if (component is T && !component._destroyed)
                    return (T)(object)component;
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var component in _components)
            {
                if (type.IsInstanceOfType(component) && !component._destroyed)
                    return component;
            }
            return null;
        }

        /// <summary>The first T on this object or an active child (depth first).</summary>
        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>All T on this object and its active children, depth first; inactive branches are skipped.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var result = new List<T>();
            Collect(this, result);
            return result.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> result)
        {
            if (!go._activeSelf)
                return;
            foreach (var component in go._components)
            {
                if (component is T && !component._destroyed)
                    result.Add((T)(object)component);
            }
            foreach (var child in go.transform._children)
                Collect(child.gameObject, result);
        }

        /// <summary>
        /// Calls methodName on every MonoBehaviour of this object (the physics messages use it).
        /// As in Unity, disabled behaviours get the message too.
        /// </summary>
        internal void Broadcast(string methodName, object arg)
        {
            foreach (var component in _components.ToArray())
            {
                var behaviour = component as MonoBehaviour;
                if (!ReferenceEquals(behaviour, null) && !behaviour._destroyed)
                    Messages.Send(behaviour, methodName, arg, true);
            }
        }
    }
}
