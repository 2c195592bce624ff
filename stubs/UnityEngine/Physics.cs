// Stand-in for the game engine's physics: colliders with world bounds, raycasts, trigger and
// collision messages, and rigidbodies that fall under gravity and rest on what is under them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Collider : Component {
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
        public bool isTrigger;
        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
        internal bool Live => _enabled && !destroyed && gameObject.activeInHierarchy;
        /// <summary>World bounds: the box of the collider's eight rotated corners.</summary>
        public Bounds bounds {
            get {
                Vector3 h = LocalSize * 0.5f, c = LocalCenter, min = Vector3.zero, max = Vector3.zero;
                for (int i = 0; i < 8; i++) {
                    Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                    min = i == 0 ? p : Vector3.Min(min, p); max = i == 0 ? p : Vector3.Max(max, p);
                }
                return new Bounds(min, max);
            }
        }
    }
    public class BoxCollider : Collider {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }
    /// <summary>
    /// Bounds and raycasts treat this collider as a box with sides of twice the radius. Unity tests
    /// the sphere itself, so here a ray can hit the box's empty corners.
    /// </summary>
    public class SphereCollider : Collider {
        public Vector3 center;
        public float radius = 0.5f;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => Vector3.one * radius * 2;
    }
    /// <summary>A mesh collider is treated as a box of the given size.</summary>
    public class MeshCollider : Collider {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    public class Rigidbody : Component {
        public bool isKinematic, useGravity = true;
        public Vector3 velocity;
    }

    /// <summary>
    /// This stub's Collision carries only the other collider. Unity's Collision also gives contact
    /// points and relative velocity.
    /// </summary>
    public class Collision {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit {
        public Vector3 point;
        public float distance;
        public Collider collider;
        /// <summary>The hit body's transform when the collider has a rigidbody, else the collider's.</summary>
        public Transform transform => collider == null ? null : ((Component)collider.attachedRigidbody ?? collider).transform;
    }

    public static class Physics {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public static bool Raycast(Ray ray, out RaycastHit hit) {
            hit = default;
            float best = float.MaxValue;
            foreach (Collider c in Engine.Colliders()) {
                if (c.gameObject.layer == 2) continue;
                // Each collider is tested through its world axis-aligned bounds. Unity tests the
                // collider's actual shape, so here a rotated or round collider can be hit where
                // its shape has no surface.
                if (RayBox(ray, c.bounds, out float d) && d < best) {
                    best = d;
                    hit = new RaycastHit { point = ray.origin + ray.direction * d, distance = d, collider = c };
                }
            }
            return hit.collider != null;
        }
        static bool RayBox(Ray r, Bounds b, out float dist) {
            float tmin = 0, tmax = float.MaxValue;
            dist = 0;
            // A ray that starts inside a collider does not hit it.
            if (b.Contains(r.origin)) return false;
            for (int i = 0; i < 3; i++) {
                float o = i == 0 ? r.origin.x : i == 1 ? r.origin.y : r.origin.z;
                float d = i == 0 ? r.direction.x : i == 1 ? r.direction.y : r.direction.z;
                float lo = i == 0 ? b.min.x : i == 1 ? b.min.y : b.min.z, hi = i == 0 ? b.max.x : i == 1 ? b.max.y : b.max.z;
                if (System.Math.Abs(d) < 1e-9f) { if (o < lo || o > hi) return false; continue; }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = System.Math.Max(tmin, t1); tmax = System.Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            dist = tmin;
            return true;
        }
    }

    public static partial class Engine {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Colliders() =>
            Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();

        static void ResetPhysics() { touching.Clear(); hovered = pressed = pointed = null; }
        static void ComponentRemoved(Component c) {
            if (c is Collider col) touching.RemoveWhere(p => p.Item1 == col || p.Item2 == col);
        }

        static void PhysicsStep() {
            List<Collider> all = Colliders().ToList();
            float dt = Time.deltaTime;
            foreach (Rigidbody rb in Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) {
                if (rb.isKinematic || dt == 0) continue;
                if (rb.useGravity) rb.velocity += Physics.gravity * dt;
                Transform t = rb.transform;
                Vector3 next = t.position + rb.velocity * dt;
                Collider own = rb.GetComponent<Collider>();
                // Only a downward move is stopped, by the highest solid collider under the body.
                // Unlike Unity, moves sideways or upward pass through other colliders, and there
                // is no bounce or rotation.
                if (own != null && own.Live && rb.velocity.y < 0) {
                    Bounds b = own.bounds;
                    float drop = t.position.y - next.y, bottom = b.min.y;
                    Collider floor = all.Where(o => !o.isTrigger && o.attachedRigidbody != rb).Where(o => {
                        Bounds ob = o.bounds;
                        return ob.max.y <= bottom + 1e-3f && ob.max.y >= bottom - drop - 1e-3f &&
                            b.min.x <= ob.max.x && b.max.x >= ob.min.x && b.min.z <= ob.max.z && b.max.z >= ob.min.z;
                    }).OrderByDescending(o => o.bounds.max.y).FirstOrDefault();
                    if (floor != null) {
                        next.y = t.position.y + floor.bounds.max.y - bottom;
                        rb.velocity = new Vector3(rb.velocity.x, 0, rb.velocity.z);
                    }
                }
                t.position = next;
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<Collider> bodies = all.Where(c => c.attachedRigidbody != null).ToList();
            Dictionary<Collider, Bounds> bounds = all.ToDictionary(c => c, c => c.bounds);
            Dictionary<Collider, int> order = all.Select((c, i) => (c, i)).ToDictionary(x => x.c, x => x.i);
            foreach (Collider a in bodies)
                foreach (Collider b in all) {
                    if (a == b || a.transform.root == b.transform.root && a.attachedRigidbody == b.attachedRigidbody) continue;
                    if (!Touching(bounds[a], bounds[b])) continue;
                    // the pair in scene order, so messages go out in the same order every run
                    var key = order[a] < order[b] ? (a, b) : (b, a);
                    now.Add(key);
                }
            foreach (var p in now.ToList()) {
                // An ongoing contact gets a stay message only when a trigger is involved. Unity
                // also sends OnCollisionStay every physics step for solid contacts.
                if (touching.Contains(p)) { if (p.Item1.isTrigger || p.Item2.isTrigger) Pair(p, "OnTriggerStay"); }
                else Pair(p, p.Item1.isTrigger || p.Item2.isTrigger ? "OnTriggerEnter" : "OnCollisionEnter");
            }
            foreach (var p in touching.ToList())
                if (!now.Contains(p)) Pair(p, p.Item1.isTrigger || p.Item2.isTrigger ? "OnTriggerExit" : "OnCollisionExit");
            touching = now;
        }

        /// <summary>Overlap, or contact within a millimetre: a body resting on another keeps touching it
        /// through the rounding of its moves.</summary>
        static bool Touching(Bounds a, Bounds b) {
            const float e = 1e-3f;
            return a.min.x <= b.max.x + e && a.max.x >= b.min.x - e && a.min.y <= b.max.y + e && a.max.y >= b.min.y - e && a.min.z <= b.max.z + e && a.max.z >= b.min.z - e;
        }

        static void Pair((Collider a, Collider b) p, string message) {
            bool trigger = message.StartsWith("OnTrigger");
            Deliver(p.a, p.b, message, trigger);
            Deliver(p.b, p.a, message, trigger);
        }
        static void Deliver(Collider self, Collider other, string message, bool trigger) {
            if (self.destroyed || other.destroyed) return;
            object arg = trigger ? other : (object)new Collision { collider = other };
            Send(self.gameObject, message, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Send(rb.gameObject, message, arg);
        }
    }
}
