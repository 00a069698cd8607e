// Stand-in for UnityEngine.GameObject (Unity engine): a named object holding components, with activation, layer and tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;          // a prefab or placeholder: in no scene, never wakes
        internal bool blank;            // stands for a prefab whose content we do not have
        internal int fillDepth;
        internal StandIn.SceneData scene;
        internal int serial;
        private Transform _transform;

        public int layer { get; set; }

        public string tag { get; set; }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            // Every object gets a RectTransform here, while in Unity a plain object gets a
            // Transform and only UI objects get a RectTransform.
            _transform = new RectTransform();
            _transform.go = this;
            components.Add(_transform);
            StandIn.Engine.Register(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed || !active)
                {
                    return false;
                }
                Transform parent = _transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        internal bool awake
        {
            get { return !dying && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (active != value)
            {
                active = value;
                StandIn.Engine.Refresh(this);
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return StandIn.Engine.AddComponent(this, type, false);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component) && !component.destroyed)
                {
                    return component;
                }
            }
            // On a blank object, a missing concrete component is added and returned here, where
            // Unity's GetComponent would return null.
            if (blank && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            {
                return StandIn.Engine.AddComponent(this, type, true);
            }
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject go in _transform.Tree())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is T && !component.destroyed)
                        {
                            return (T)(object)component;
                        }
                    }
                }
            }
            // On a blank object this falls back to that same adding, where Unity would return
            // null.
            return blank ? GetComponent<T>() : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject go in _transform.Tree())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component component in go.components)
                    {
                        if (component is T && !component.destroyed)
                        {
                            found.Add((T)(object)component);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }
}
