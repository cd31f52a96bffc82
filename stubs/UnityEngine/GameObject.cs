// Stand-in for UnityEngine.GameObject: active state, tag, components. A scene object (made by a scene
// builder or to fill a scene field) attaches a component on the first GetComponent<T>() that asks for it,
// as a scene object has the components its scripts expect; objects the game makes itself are strict.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Besides these members, Unity's GameObject also has Find, SendMessage and
    /// GetComponentInChildren, none of which exist in this stub.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool persistent;
        internal bool sceneObject;
        internal bool panel;
        private Transform transformComponent;

        /// <summary>
        /// A plain field that takes any string, unlike Unity, whose tag property throws when set to
        /// a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            sceneObject = Engine.building;
            // Every object gets a RectTransform in this stub, unlike Unity, where a new GameObject
            // has a plain Transform.
            transformComponent = new RectTransform();
            transformComponent.Attach(this);
            components.Add(transformComponent);
            Engine.Register(this);
        }

        public Transform transform
        {
            get { return transformComponent; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfFlag) return false;
                Transform p = transformComponent.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            List<GameObject> affected = new List<GameObject>();
            if (!value) CollectActive(affected);
            activeSelfFlag = value;
            if (value)
            {
                CollectActive(affected);
                foreach (GameObject go in affected) go.Activated();
            }
            else
            {
                foreach (GameObject go in affected) go.Deactivated();
            }
        }

        internal void CollectActive(List<GameObject> into)
        {
            if (!activeInHierarchy) return;
            into.Add(this);
            foreach (Transform child in transformComponent.children) child.gameObject.CollectActive(into);
        }

        internal void Activated()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) Engine.Activate(b);
        }

        internal void Deactivated()
        {
            foreach (Component c in components.ToArray())
                if (c is Behaviour b) Engine.Deactivate(b);
        }

        public bool CompareTag(string value)
        {
            return tag == value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.Attach(this);
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            if (sceneObject && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                return AddComponent(type);
            return null;
        }
    }
}
