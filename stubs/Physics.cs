// Stands in for the Unity engine's physics: bodies, box and sphere colliders seen as axis-aligned boxes,
// raycasts and the contact messages. No bounces, materials or spin: a stand-in, not a physics engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public enum CollisionDetectionMode { Discrete, ContinuousDynamic }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1, drag;
        public bool useGravity = true, isKinematic;
        public CollisionDetectionMode collisionDetectionMode;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += mode switch
        {
            ForceMode.Force => force * (Time.fixedDeltaTime / mass),
            ForceMode.Acceleration => force * Time.fixedDeltaTime,
            ForceMode.Impulse => force / mass,
            _ => force,
        };
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector3 Center => transform.position;
        internal virtual Vector3 Half => Vector3.zero;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new(1, 1, 1);
        internal override Vector3 Center => transform.position + center;
        internal override Vector3 Half => size / 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Half => new(radius, radius, radius);
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        /// <summary>
        /// Fixed in this stub; Unity's Physics.gravity has the same default but is public and can
        /// be set.
        /// </summary>
        static readonly Vector3 gravity = new(0, -9.81f, 0);
        static List<(Collider, Collider)> contacts = new();

        static List<Collider> Colliders() => Engine.Live<Collider>().Where(c => c.enabled).ToList();

        // The nearest enabled solid collider that the ray enters; a box that holds the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            var d = direction.normalized;
            // Triggers are always skipped here; Unity's Raycast hits them by default, because its
            // queriesHitTriggers setting starts on.
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                Vector3 lo = c.Center - c.Half, hi = c.Center + c.Half;
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] >= lo[i] && origin[i] <= hi[i];
                    if (d[i] == 0)
                    {
                        if (origin[i] < lo[i] || origin[i] > hi[i]) far = -1;
                        continue;
                    }
                    float a = (lo[i] - origin[i]) / d[i], b = (hi[i] - origin[i]) / d[i];
                    near = System.MathF.Max(near, System.MathF.Min(a, b));
                    far = System.MathF.Min(far, System.MathF.Max(a, b));
                }
                if (!inside && near <= far && near < hitInfo.distance)
                    hitInfo = new RaycastHit { distance = near, point = origin + d * near };
            }
            return hitInfo.distance < float.PositiveInfinity;
        }

        // The step after FixedUpdate: gravity, drag and motion, resting on the ground below, then contacts.
        internal static void Simulate()
        {
            float dt = Time.fixedDeltaTime;
            var bodies = Engine.Live<Rigidbody>();
            foreach (var rb in bodies.Where(b => !b.isKinematic))
            {
                if (rb.useGravity) rb.velocity += gravity * dt;
                rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt);
                rb.transform.position += rb.velocity * dt;
                var own = rb.GetComponent<Collider>();
                if (own != null && Raycast(own.Center, Vector3.down, out var hit) && hit.distance <= own.Half.y + 1e-4f)
                {
                    rb.transform.position += Vector3.up * (own.Half.y - hit.distance);
                    if (rb.velocity.y < 0) rb.velocity.y = 0;
                }
            }

            var all = Colliders();
            var now = new List<(Collider, Collider)>();
            foreach (var a in bodies.SelectMany(b => b.gameObject.components.OfType<Collider>()).Where(all.Contains))
                foreach (var b in all.Where(b => b.gameObject != a.gameObject && Touch(a, b)))
                {
                    var pair = a.id < b.id ? (a, b) : (b, a);
                    if (!now.Contains(pair)) now.Add(pair);
                }
            var before = contacts;
            contacts = now;
            foreach (var p in now.Except(before)) Tell(p, "Enter");
            foreach (var p in before.Except(now)) Tell(p, "Exit");
        }

        static bool Touch(Collider a, Collider b)
        {
            Vector3 gap = a.Center - b.Center, reach = a.Half + b.Half;
            return System.MathF.Abs(gap.x) <= reach.x + 1e-4f && System.MathF.Abs(gap.y) <= reach.y + 1e-4f && System.MathF.Abs(gap.z) <= reach.z + 1e-4f;
        }

        static void Tell((Collider a, Collider b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger;
            foreach (var (self, other) in new[] { (p.a, p.b), (p.b, p.a) })
                if (!self.destroyed)
                    foreach (var m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Engine.Send(m, (trigger ? "OnTrigger" : "OnCollision") + phase, trigger ? other : new Collision { gameObject = other.gameObject });
        }
    }
}
