// Stand-in for the game engine's player loop: messages, object life cycle, one frame, Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool holding;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && !g.IsAsset && g.activeInHierarchy).ToList();

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.destroyed)
                {
                    Call(b, message, arg);
                }
            }
        }

        // Calls an instance method by name (private ones and base classes' too); exceptions are logged, as the engine does.
        internal static object Call(object target, string name, object arg = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            try
            {
                return m?.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        // Brings a behaviour's Awake/OnEnable/OnDisable in line with its state; held back while a scene builds.
        internal static void Sync(MonoBehaviour b)
        {
            GameObject go = b.gameObject;
            if (holding || b.destroyed)
            {
                return;
            }
            bool active = !go.IsAsset && go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool on = active && b.enabled && !b.destroyed;
            if (on != b.live)
            {
                b.live = on;
                Call(b, on ? "OnEnable" : "OnDisable");
            }
            if (!active)
            {
                Coroutine.Stop(c => ReferenceEquals(c.owner, b));
            }
        }

        internal static void Build(Action build)
        {
            holding = true;
            try
            {
                build();
            }
            finally
            {
                holding = false;
            }
            for (int i = 0; i < behaviours.Count; i++)
            {
                Sync(behaviours[i]);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed)
            {
                return;
            }
            if (o is GameObject go)
            {
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.Attach(null);
                go.transform.destroyed = true;
            }
            else if (o is Transform)
            {
                // Destroying a Transform on its own is silently ignored here, while Unity logs an
                // error and keeps the component.
                return;
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.live)
                    {
                        b.live = false;
                        Call(b, "OnDisable");
                    }
                    if (b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                    Coroutine.Stop(r => ReferenceEquals(r.owner, b));
                }
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>
        /// Physics steps after Update and coroutines, and no FixedUpdate or LateUpdate message is
        /// ever sent; Unity runs physics and FixedUpdate before Update and calls LateUpdate after
        /// it.
        /// </summary>
        internal static void Frame()
        {
            frame++;
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                if (behaviours[i].live && behaviours[i].started)
                {
                    Call(behaviours[i], "Update");
                }
            }
            Coroutine.Run();
            Physics.Step(Time.deltaTime);
            foreach (KeyCode key in Input.keys.Downs().Where(k => k < KeyCode.Mouse0))
            {
                // OnGUI runs only once for each key pressed this frame, with a key event; Unity
                // also calls it for layout and repaint events every frame.
                Event.current = new Event { isKey = true, keyCode = key };
                for (int i = 0; i < behaviours.Count; i++)
                {
                    if (behaviours[i].live)
                    {
                        Call(behaviours[i], "OnGUI");
                    }
                }
            }
            Event.current = null;
            while (doomed.Count > 0)
            {
                Object[] batch = doomed.ToArray();
                doomed.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            SceneManager.EndOfFrame();
            Compact();
        }

        internal static void Compact()
        {
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }
    }
}
