// Stand-in for UnityEngine.Transform: parent, children in sibling order and positions without
// rotation or scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition { get; set; }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount => children.Count;

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            Siblings.Remove(this);
            parentTransform = p;
            Siblings.Add(this);
            if (worldPositionStays)
            {
                position = world;
            }
        }

        private List<Transform> Siblings => parentTransform == null ? Engine.roots : parentTransform.children;

        /// <summary>
        /// By path below this transform, inactive children too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                // Skips objects already passed to Destroy, while in Unity they stay findable until
                // the end of the frame.
                current = current.children.Find(c => c.name == part && !c.gameObject.destroyed);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return Siblings.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            Siblings.Remove(this);
            Siblings.Insert(index, this);
        }

        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
