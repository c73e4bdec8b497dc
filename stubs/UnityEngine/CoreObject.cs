// Stand-in for the game engine's Object: null-equality once destroyed, Instantiate, Destroy, finding.
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }
        public HideFlags hideFlags;

        static bool Alive(Object o) => o is not null && !o.destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);

        public override bool Equals(object o) => o is Object x ? this == x : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static T Instantiate<T>(T original) where T : Object => (T)Copy(original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Copy(original, position, rotation);

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go is not null)
            {
                // Marks the root even when given a child, while Unity applies this only to root
                // objects and warns otherwise.
                go.transform.root.gameObject.kept = true;
            }
        }

        public static T[] FindObjectsOfType<T>() => Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();

        // A copy of the original object's tree; each component's fields are copied as they are.
        static Object Copy(Object original, Vector3? position = null, Quaternion? rotation = null)
        {
            // A Component original fails this cast; Unity would clone its GameObject and return
            // the copied component.
            GameObject root = (GameObject)original;
            GameObject copy = CopyTree(root, null);
            copy.name = root.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            copy.SyncTree();
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, self = source.self };
            go.transform.position = source.transform.position;
            go.transform.rotation = source.transform.rotation;
            go.transform.Attach(parent);
            foreach (Component c in source.components.Where(c => c is not Transform))
            {
                // A shallow copy, so fields pointing into the original tree keep pointing there;
                // Unity redirects them to the matching copies.
                var clone = (Component)c.MemberwiseClone();
                if (clone is MonoBehaviour b)
                {
                    b.awoken = b.live = b.started = false;
                }
                go.Attach(clone);
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform);
            }
            return go;
        }
    }
}
