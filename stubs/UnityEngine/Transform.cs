// Stand-in for UnityEngine.Transform and RectTransform: parent and children, positions (a child's world
// position is its parent's plus its local one), scale, and the rect size UI code sets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            List<GameObject> before = new List<GameObject>();
            gameObject.CollectActive(before);
            Link(newParent);
            if (worldPositionStays) position = world;
            if (before.Count > 0 && !gameObject.activeInHierarchy)
                foreach (GameObject go in before) go.Deactivated();
            else if (before.Count == 0 && gameObject.activeInHierarchy)
            {
                List<GameObject> after = new List<GameObject>();
                gameObject.CollectActive(after);
                foreach (GameObject go in after) go.Activated();
            }
        }

        internal void Link(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
