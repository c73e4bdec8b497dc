// Stand-in for the game engine's Transform: world position and rotation, a parent and children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        private Vector3 worldPosition;

        // Moving a parent moves its children by as much; turning it leaves them as they are.
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                Vector3 by = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children)
                {
                    child.position += by;
                }
            }
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        // Parents do not turn their children, so local rotation is the world rotation.
        public Quaternion localRotation => rotation;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Transform parent { get; private set; }
        public Transform root => parent is null ? this : parent.root;
        public int childCount => children.Count;

        public void SetParent(Transform p)
        {
            Attach(p);
            gameObject.SyncTree();
        }

        internal void Attach(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t is null)
                {
                    return null;
                }
            }
            return t;
        }

        // Turns forward to the point with no roll: pitch about X, then yaw about Y.
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
