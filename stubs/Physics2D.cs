/*
 * Stand-in for UnityEngine.Physics2D: the plain physics step that DESIGN.md describes (gravity,
 * axis-aligned boxes, pushing dynamic bodies out of solid ones, sleep, trigger and collision
 * messages) and the queries that test boxes of enabled colliders on active objects.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// In each fixed step, awake dynamic bodies get gravity and their accumulated force, then move
    /// along x, then y. Each overlap with a solid collider pushes the body back and zeroes that
    /// axis's velocity, and new contacts send OnCollisionEnter2D. A body slower than 0.01 for 0.5 s
    /// sleeps. Trigger pairs are then rebuilt, with stay messages sent only while a body of the
    /// pair is awake.
    /// </summary>
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        internal static HashSet<(Collider2D, Collider2D)> triggerPairs = new HashSet<(Collider2D, Collider2D)>();

        private const float Skin = 1e-4f;

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction = direction.normalized;
            var best = new RaycastHit2D { distance = float.MaxValue };
            foreach (Collider2D collider in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Bounds box = collider.bounds;
                float near = 0f;
                float far = distance;
                for (int axis = 0; axis < 2 && near <= far; axis++)
                {
                    if (Mathf.Abs(direction[axis]) < 1e-8f)
                    {
                        far = origin[axis] < box.min[axis] || origin[axis] > box.max[axis] ? -1f : far;
                        continue;
                    }
                    float a = (box.min[axis] - origin[axis]) / direction[axis];
                    float b = (box.max[axis] - origin[axis]) / direction[axis];
                    near = Mathf.Clamp(a < b ? a : b, near, float.MaxValue);
                    far = Mathf.Clamp(a < b ? b : a, float.MinValue, far);
                }
                if (near <= far && near < best.distance)
                {
                    best = new RaycastHit2D { collider = collider, distance = near, point = origin + direction * near };
                }
            }
            return best.collider ? best : default;
        }

        /// <summary>
        /// The angle is ignored here, so the box stays axis-aligned, unlike Unity, which rotates it
        /// by that many degrees.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
        {
            var box = new Bounds(point, size);
            return Colliders().Where(c => Overlap(c.bounds, box)).ToArray();
        }

        /// <summary>
        /// One fixed step: dynamic bodies fall and move along x, then y, out of solid colliders
        /// without a dynamic body; then trigger pairs send enter or stay messages.
        /// </summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider2D> colliders = Colliders();
            var solid = colliders.Where(c => !c.isTrigger && (c.attachedRigidbody == null || c.attachedRigidbody.isKinematic)).ToList();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (!body || body.isKinematic || !body.simulated || body.sleeping)
                {
                    continue;
                }
                body.currentVelocity += (gravity + body.force / body.mass) * dt;
                body.force = Vector2.zero;
                var own = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body).ToList();
                List<ContactPoint2D> before = body.contacts;
                body.contacts = new List<ContactPoint2D>();
                Move(body, own, solid, 0);
                Move(body, own, solid, 1);
                foreach (ContactPoint2D contact in body.contacts.Where(c => !before.Any(b => b.collider == c.collider)).ToList())
                {
                    var collision = new Collision2D { relativeVelocity = contact.relativeVelocity };
                    SendAll(body.gameObject, "OnCollisionEnter2D", collision);
                    SendAll(contact.collider.gameObject, "OnCollisionEnter2D", collision);
                }
                body.restTime = body.velocity.magnitude < 0.01f ? body.restTime + dt : 0f;
                body.sleeping = body.restTime >= 0.5f;
            }

            colliders = Colliders();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var pairs = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && bodies[i] != bodies[j] && Overlap(colliders[i].bounds, colliders[j].bounds))
                    {
                        pairs.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in pairs)
            {
                bool stays = triggerPairs.Contains((a, b));
                Rigidbody2D bodyA = a.attachedRigidbody;
                Rigidbody2D bodyB = b.attachedRigidbody;
                bool awake = bodyA && !bodyA.sleeping || bodyB && !bodyB.sleeping;
                foreach ((Collider2D target, Collider2D other) in new[] { (a, b), (b, a) })
                {
                    // A message to the first may have disabled or destroyed either one.
                    if ((!stays || awake) && a.isActiveAndEnabled && b.isActiveAndEnabled)
                    {
                        SendAll(target.gameObject, stays ? "OnTriggerStay2D" : "OnTriggerEnter2D", other);
                    }
                }
            }
            triggerPairs = pairs;
        }

        private static List<Collider2D> Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled && (c.attachedRigidbody == null || c.attachedRigidbody.simulated)).ToList();
        }

        private static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x - Skin && a.max.x > b.min.x + Skin && a.min.y < b.max.y - Skin && a.max.y > b.min.y + Skin;
        }

        private static void Move(Rigidbody2D body, List<Collider2D> own, List<Collider2D> solid, int axis)
        {
            float distance = body.currentVelocity[axis] * Time.fixedDeltaTime;
            if (distance == 0f)
            {
                return;
            }
            body.transform.position += Along(axis, distance);
            foreach (Collider2D collider in own)
            {
                foreach (Collider2D surface in solid.Where(s => Overlap(collider.bounds, s.bounds)))
                {
                    Bounds box = collider.bounds;
                    body.transform.position += Along(axis, distance > 0f ? surface.bounds.min[axis] - box.max[axis] : surface.bounds.max[axis] - box.min[axis]);
                    body.contacts.Add(new ContactPoint2D { normal = Along(axis, -Mathf.Sign(distance)), collider = surface, relativeVelocity = body.currentVelocity });
                    body.currentVelocity = axis == 0 ? new Vector2(0f, body.currentVelocity.y) : new Vector2(body.currentVelocity.x, 0f);
                }
            }
        }

        private static Vector3 Along(int axis, float distance) => axis == 0 ? new Vector3(distance, 0f) : new Vector3(0f, distance);

        private static void SendAll(GameObject target, string message, object argument)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Send(b, message, argument));
        }
    }
}
