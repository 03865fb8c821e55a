// Stand-in for the Unity engine's physics, done plainly: colliders are tested by their axis-aligned
// bounds, rigidbodies move by their velocity each fixed step, and overlaps are reported as contacts
// with no push-back. The NavMesh stand-in is here too: agents walk straight to their destination.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// ForceMode has only Force and Impulse, with Unity's values; Acceleration and VelocityChange
    /// are absent.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1 }
    public enum QueryTriggerInteraction { UseGlobal, Ignore }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center;
        internal virtual Vector3 Size => Vector3.one;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }

        internal (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(Size, transform.lossyScale) / 2f;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            return (c - s, c + s);
        }
    }

    public class BoxCollider : Collider { public Vector3 size = Vector3.one; internal override Vector3 Size => size; }
    public class SphereCollider : Collider { public float radius = 0.5f; internal override Vector3 Size => Vector3.one * 2f * radius; }
    /// <summary>
    /// A mesh collider's bounds are a unit box scaled by its transform, whatever the mesh, where
    /// Unity uses the mesh's shape.
    /// </summary>
    public class MeshCollider : Collider { public bool convex; }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f, height = 2f;
        internal override Vector3 Size => new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>A force acts over one fixed step on a body of mass 1; an impulse at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
            => velocity += mode == ForceMode.Force ? force * Time.fixedDeltaTime : force;

        /// <summary>Pushes away from the blast, weaker with distance and nothing past the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
        {
            Vector3 d = position - explosionPosition;
            float falloff = explosionRadius > 0 ? 1f - d.magnitude / explosionRadius : 1f;
            // upwardsModifier is added to the push direction here; Unity instead lowers the
            // apparent blast point by that amount.
            if (falloff > 0) AddForce((d.normalized + Vector3.up * upwardsModifier).normalized * explosionForce * falloff);
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            Vector3 d = velocity * dt;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) d.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) d.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) d.z = 0;
            position += d;
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public const int AllLayers = -1;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Colliders(int mask, QueryTriggerInteraction q) => Host.Live(typeof(Collider)).Cast<Collider>()
            .Where(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0 && !(c.isTrigger && q == QueryTriggerInteraction.Ignore));

        /// <summary>The nearest collider the ray enters within maxDistance; colliders it starts inside are not hit.</summary>
        static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float maxDistance, int mask, QueryTriggerInteraction q)
        {
            hit = default;
            hit.distance = float.MaxValue;
            Vector3 dir = direction.normalized;
            foreach (Collider c in Colliders(mask, q))
            {
                var (min, max) = c.Bounds();
                min -= Vector3.one * radius;
                max += Vector3.one * radius;
                float near = 0, far = maxDistance;
                int axis = -1;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-8f)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i]) far = -1;
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                    if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (axis < 0 || near > far || near >= hit.distance) continue;
                Vector3 n = Vector3.zero;
                if (axis == 0) n.x = -Math.Sign(dir.x); else if (axis == 1) n.y = -Math.Sign(dir.y); else n.z = -Math.Sign(dir.z);
                hit = new RaycastHit { point = origin + dir * near, normal = n, distance = near, collider = c };
            }
            return hit.collider != null;
        }

        /// <summary>
        /// The default mask hits every layer, where Unity's default, DefaultRaycastLayers, leaves
        /// out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.MaxValue,
            int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask, q);

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.MaxValue,
            int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask, q);

        public static bool SphereCast(Ray ray, float radius, float maxDistance = float.MaxValue, int layerMask = AllLayers,
            QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Cast(ray.origin, ray.direction, radius, out _, maxDistance, layerMask, q);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
            => Colliders(layerMask, QueryTriggerInteraction.UseGlobal).Where(c =>
            {
                var (min, max) = c.Bounds();
                return (Vector3.Max(min, Vector3.Min(position, max)) - position).sqrMagnitude <= radius * radius;
            }).ToArray();

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b)
            => a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;

        /// <summary>One fixed step: rigidbodies move, then each overlap that involves a rigidbody is
        /// reported to both objects as a collision (enter, then stay) or a trigger (enter, exit).</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Host.Live(typeof(Rigidbody)).Cast<Rigidbody>()) rb.Step(dt);
            var all = Colliders(AllLayers, QueryTriggerInteraction.UseGlobal).Select(c => (c, b: c.Bounds(), rb: c.attachedRigidbody)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].rb || all[j].rb) && all[i].rb != all[j].rb && Overlap(all[i].b, all[j].b))
                        now.Add((all[i].c, all[j].c));
            foreach (var (a, b) in now)
            {
                bool entered = !contacts.Contains((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    if (entered) { Notify(a, "OnTriggerEnter", b); Notify(b, "OnTriggerEnter", a); }
                }
                else
                {
                    // No OnCollisionExit or OnTriggerStay is ever sent, unlike Unity; and a
                    // kinematic body touching a static or kinematic collider still gets collision
                    // messages here, which Unity does not send.
                    string m = entered ? "OnCollisionEnter" : "OnCollisionStay";
                    Notify(a, m, new Collision { collider = b });
                    Notify(b, m, new Collision { collider = a });
                }
            }
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                Notify(a, "OnTriggerExit", b);
                Notify(b, "OnTriggerExit", a);
            }
            contacts = now;
        }

        static void Notify(Collider c, string message, object info)
        {
            if (!c) return;
            c.gameObject.SendMessage(message, info);
            Rigidbody rb = c.attachedRigidbody;
            if (rb && rb.gameObject != c.gameObject) rb.gameObject.SendMessage(message, info);
        }

        internal static void Reset() => contacts.Clear();
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit { public Vector3 position; }

    public static class NavMesh
    {
        /// <summary>The ground is the plane y = 0, so the point on it is straight below or above.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // maxDistance and areaMask are ignored and the result is always true, whereas Unity
            // returns false when no point on the mesh lies within maxDistance.
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool updatePosition = true, updateRotation = true;
        Vector3 destination;
        bool hasPath;

        public Vector3 velocity { get; private set; }
        public Vector3 desiredVelocity => velocity;
        public float remainingDistance => hasPath ? Flat(destination - transform.position).magnitude : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        /// <summary>Walks straight toward the destination at speed, stopping at stoppingDistance.</summary>
        internal void Step(float dt)
        {
            float left = remainingDistance - stoppingDistance;
            Vector3 dir = Flat(destination - transform.position).normalized;
            // Velocity jumps straight to full speed and the agent faces its heading at once;
            // Unity's agent speeds up by acceleration and turns at angularSpeed.
            velocity = left > 0 ? dir * speed : Vector3.zero;
            if (left <= 0) return;
            if (updatePosition) transform.position += dir * Math.Min(speed * dt, left);
            if (updateRotation) transform.rotation = Quaternion.LookRotation(dir);
        }
    }
}
