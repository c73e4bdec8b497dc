// Stand-in for the game engine's physics: box colliders, raycasts, triggers, layers, rigid bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;

        internal abstract void Box(out Vector3 min, out Vector3 max);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // The world box: position + center, size; rotation and scale are ignored.
        internal override void Box(out Vector3 min, out Vector3 max)
        {
            min = transform.position + center - size * 0.5f;
            max = min + size;
        }
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7f;
        public Vector3 angularVelocity;
        private Vector3 torque;

        // Mass and inertia are 1; the torque acts for one step.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // The mode is ignored here: every torque goes into the next Step scaled by dt, while
            // Unity applies Impulse and VelocityChange at once.
            this.torque += transform.rotation * torque;
        }

        internal void Step(float dt)
        {
            angularVelocity += torque * dt;
            torque = Vector3.zero;
            float speed = angularVelocity.magnitude;
            if (speed > maxAngularVelocity)
            {
                angularVelocity = angularVelocity / speed * maxAngularVelocity;
                speed = maxAngularVelocity;
            }
            if (speed > 0f)
            {
                transform.rotation = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, angularVelocity / speed) * transform.rotation;
            }
        }
    }

    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer))
            {
                // An unknown name gets the next number from 8 up here; Unity returns -1 for a
                // layer name that is not defined.
                layer = layers.Count + 8;
                layers[layerName] = layer;
            }
            return layer;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                mask |= 1 << NameToLayer(name);
            }
            return mask;
        }
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                // A box the ray starts in is hit at distance 0 here; Unity's Raycast does not
                // detect colliders that contain its origin.
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Enter(ray, c, maxDistance, out float t) && (!found || t < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
                    found = true;
                }
            }
            return found;
        }

        internal static void Step(float dt)
        {
            foreach (GameObject go in Engine.Live())
            {
                foreach (Rigidbody body in go.GetComponents<Rigidbody>())
                {
                    body.Step(dt);
                }
            }
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i];
                    Collider b = all[j];
                    // Trigger messages go to any such pair here with no Rigidbody needed; Unity
                    // sends them only when one of the two has a Rigidbody.
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && Overlap(a, b))
                    {
                        now.Add((a, b));
                        string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        Engine.Send(a.gameObject, message, b);
                        Engine.Send(b.gameObject, message, a);
                    }
                }
            }
            var live = new HashSet<GameObject>(Engine.Live());
            foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair)))
            {
                if (live.Contains(a.gameObject))
                {
                    Engine.Send(a.gameObject, "OnTriggerExit", b);
                }
                if (live.Contains(b.gameObject))
                {
                    Engine.Send(b.gameObject, "OnTriggerExit", a);
                }
            }
            touching = now;
        }

        private static List<Collider> Colliders() =>
            Engine.Live().SelectMany(go => go.GetComponents<Collider>()).ToList();

        private static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        // Slab test: t is where the ray enters the box (0 when it starts inside).
        private static bool Enter(Ray ray, Collider c, float maxDistance, out float t)
        {
            c.Box(out Vector3 min, out Vector3 max);
            t = 0f;
            float far = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float o = Axis(ray.origin, i);
                float d = Axis(ray.direction, i);
                if (MathF.Abs(d) < 1e-9f)
                {
                    if (o < Axis(min, i) || o > Axis(max, i))
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (Axis(min, i) - o) / d;
                float t2 = (Axis(max, i) - o) / d;
                t = MathF.Max(t, MathF.Min(t1, t2));
                far = MathF.Min(far, MathF.Max(t1, t2));
            }
            return t <= far;
        }

        private static bool Overlap(Collider a, Collider b)
        {
            a.Box(out Vector3 amin, out Vector3 amax);
            b.Box(out Vector3 bmin, out Vector3 bmax);
            for (int i = 0; i < 3; i++)
            {
                if (Axis(amin, i) >= Axis(bmax, i) || Axis(bmin, i) >= Axis(amax, i))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
