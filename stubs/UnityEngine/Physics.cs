// Stand-in for the Unity engine's physics, plainly: box colliders as axis-aligned boxes,
// CharacterController.Move stopping on them (characters pass through each other and their boxes),
// trigger entry sent as OnTriggerEnter, rays against boxes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal virtual (Vector3 min, Vector3 max) Bounds => (transform.position, transform.position);
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                var s = Vector3.Scale(transform.lossyScale, size);
                s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
                var c = transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, center);
                return (c - s / 2, c + s / 2);
            }
        }
    }

    [Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f;
        public Vector3 center;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        readonly HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();

        internal override (Vector3 min, Vector3 max) Bounds
        {
            get
            {
                var c = transform.position + center;
                var half = new Vector3(radius, height / 2, radius);
                return (c - half, c + half);
            }
        }

        public CollisionFlags Move(Vector3 motion)
        {
            var start = transform.position;
            var flags = CollisionFlags.None;
            var solids = Physics.Colliders().Where(c => !c.isTrigger && c.gameObject.GetComponent<CharacterController>() == null).ToList();
            for (int axis = 0; axis < 3; axis++)
            {
                float d = Get(motion, axis);
                if (d == 0) continue;
                var before = Bounds;
                transform.position += Axis(axis, d);
                foreach (var solid in solids)
                {
                    var b = solid.Bounds; var me = Bounds;
                    var swept = (Vector3.Min(before.min, me.min), Vector3.Max(before.max, me.max));
                    if (Physics.Overlap(before, b, 0.01f) || !Physics.Overlap(swept, b)) continue;
                    transform.position += Axis(axis, d > 0 ? Get(b.min, axis) - Get(me.max, axis) : Get(b.max, axis) - Get(me.min, axis));
                    flags |= axis == 1 ? (d < 0 ? CollisionFlags.Below : CollisionFlags.Above) : CollisionFlags.Sides;
                }
            }
            isGrounded = (flags & CollisionFlags.Below) != 0;
            collisionFlags = flags;
            velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
            var mine = gameObject.GetComponents(typeof(Collider)).Cast<Collider>().Where(c => c.Live && !c.isTrigger).ToList();
            foreach (var t in Physics.Colliders().Where(c => c.isTrigger && c.gameObject != gameObject).ToList())
                foreach (var c in mine)
                {
                    bool now = Physics.Overlap(c.Bounds, t.Bounds);
                    if (now && inside.Add((c, t)))
                    {
                        Engine.SendToObject(t.gameObject, "OnTriggerEnter", c);
                        Engine.SendToObject(gameObject, "OnTriggerEnter", t);
                    }
                    else if (!now) inside.Remove((c, t));
                }
            return flags;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        static Vector3 Axis(int axis, float d) => axis == 0 ? new Vector3(d, 0, 0) : axis == 1 ? new Vector3(0, d, 0) : new Vector3(0, 0, d);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// This stub takes the mass as 1. Unity's default force mode divides the force by the
        /// body's mass before adding it to the velocity.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders() =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.Live);

        /// <summary>True when the boxes overlap by more than e on every axis.</summary>
        internal static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b, float e = 0) =>
            a.min.x < b.max.x - e && a.max.x > b.min.x + e && a.min.y < b.max.y - e && a.max.y > b.min.y + e && a.min.z < b.max.z - e && a.max.z > b.min.z + e;

        /// <summary>The nearest solid box the ray meets within distance (slab test).</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
        {
            hit = default;
            var dir = direction.normalized;
            float best = distance;
            bool found = false;
            // This stub always skips triggers, while Unity's raycasts hit triggers by default
            // (Physics.queriesHitTriggers is true unless changed).
            foreach (var c in Colliders().Where(c => !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var (min, max) = c.Bounds;
                // A ray that starts inside a box does not hit it.
                if (origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z) continue;
                float t0 = 0, t1 = best;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, d = i == 0 ? dir.x : i == 1 ? dir.y : dir.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-7f) { miss = o < lo || o > hi; continue; }
                    float a = (lo - o) / d, b = (hi - o) / d;
                    if (a > b) (a, b) = (b, a);
                    t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
                    miss = t0 > t1;
                }
                if (miss || t0 > best) continue;
                best = t0; found = true;
                hit = new RaycastHit { point = origin + dir * t0, distance = t0, collider = c };
            }
            return found;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) =>
            Raycast(start, end - start, out _, (end - start).magnitude, layerMask);
    }
}
