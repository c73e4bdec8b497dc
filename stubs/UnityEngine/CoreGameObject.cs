// Stand-in for the game engine's GameObject, Component, Behaviour and MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool self = true;
        internal bool asset;
        internal bool kept;

        /// <summary>
        /// Any string can be assigned here, while Unity throws for a tag not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => asset || transform.parent is not null && transform.parent.gameObject.IsAsset;

        public void SetActive(bool value)
        {
            if (self != value)
            {
                self = value;
                SyncTree();
            }
        }

        internal void SyncTree()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Sync(b);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.SyncTree();
            }
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Engine.behaviours.Add(b);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T), true);
            Attach(c);
            if (c is MonoBehaviour b)
            {
                Engine.Sync(b);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            T found = activeInHierarchy ? GetComponent<T>() : default;
            foreach (Transform child in transform.children)
            {
                if (found is not null)
                {
                    break;
                }
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public static GameObject Find(string name)
        {
            int slash = name.IndexOf('/');
            string head = slash < 0 ? name : name.Substring(0, slash);
            foreach (GameObject go in Engine.Live().Where(g => g.name == head))
            {
                GameObject found = slash < 0 ? go : go.transform.Find(name.Substring(slash + 1))?.gameObject;
                if (found is not null && found.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject?.transform;

        public override string name => gameObject?.name;

        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found is null && transform.parent is not null ? transform.parent.GetComponentInParent<T>() : found;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                if (this is MonoBehaviour b && gameObject is not null)
                {
                    Engine.Sync(b);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool live;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => Coroutine.Start(this, Engine.Call(this, methodName) as IEnumerator, methodName);
        public void StopCoroutine(string methodName) => Coroutine.Stop(c => ReferenceEquals(c.owner, this) && c.method == methodName);
        /// <summary>
        /// This and the next overload match coroutines whichever behaviour started them, while
        /// Unity stops only those started on this same behaviour.
        /// </summary>
        public void StopCoroutine(Coroutine routine) => Coroutine.Stop(c => c == routine);
        public void StopCoroutine(IEnumerator routine) => Coroutine.Stop(c => c.routine == routine);
        public void StopAllCoroutines() => Coroutine.Stop(c => ReferenceEquals(c.owner, this));
    }
}
