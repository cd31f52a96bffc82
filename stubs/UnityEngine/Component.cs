// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour. Messages (Awake, Start, Update ...)
// are found by reflection and sent by Engine; coroutines are run by Engine on its frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject owner;

        internal void Attach(GameObject go)
        {
            owner = go;
        }

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public bool CompareTag(string value)
        {
            return owner.CompareTag(value);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        /// <summary>A copy for Instantiate: same field values, fresh engine state.</summary>
        internal virtual Component CloneFor(GameObject go)
        {
            Component copy = (Component)MemberwiseClone();
            copy.owner = go;
            copy.destroyed = false;
            return copy;
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }
    }

    public class Behaviour : Component
    {
        private bool enabledFlag = true;
        internal bool awoken;
        internal bool started;
        internal bool onEnableSent;

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (!gameObject.activeInHierarchy) return;
                if (value) Engine.Activate(this);
                else Engine.Deactivate(this);
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledFlag && gameObject.activeInHierarchy; }
        }

        internal override Component CloneFor(GameObject go)
        {
            Behaviour copy = (Behaviour)base.CloneFor(go);
            copy.awoken = false;
            copy.started = false;
            copy.onEnableSent = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines) co.done = true;
            coroutines.Clear();
        }

        internal override Component CloneFor(GameObject go)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneFor(go);
            copy.coroutines = new List<Coroutine>();
            return copy;
        }
    }
}
