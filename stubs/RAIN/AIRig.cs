// Stand-in for the AI navigation middleware: an AIRig with a working memory that walks its body
// toward "moveTarget" (into a building by its front doors) or along the waypoints of
// "OneWayRoute". It never reports arrival: the scripts learn of it from their own trigger messages.
using System.Collections.Generic;
using UnityEngine;

namespace RAIN.Memory {
    public class WorkingMemory {
        internal Dictionary<string, object> items = new Dictionary<string, object>();
        internal int waypoint;
        public void SetItem<T>(string name, T value) {
            if (name == "OneWayRoute") waypoint = -1;
            items[name] = value;
        }
        public T GetItem<T>(string name) => items.TryGetValue(name, out object v) && v is T t ? t : default;
        public void RemoveItem(string name) {
            if (name == "movePath") waypoint = -1;
            items.Remove(name);
        }
    }
}

namespace RAIN.Core {
    public class AI {
        public RAIN.Memory.WorkingMemory WorkingMemory = new RAIN.Memory.WorkingMemory();
    }

    public class AIRig : MonoBehaviour {
        public const float WalkSpeed = 2.5f, StopRadius = 0.05f;
        public AI AI = new AI();
        /// <summary>The body the rig moves: its own object, or the root that carries it when it drives a car.</summary>
        public Transform body;

        protected override void OnCloned(System.Func<object, object> remap) {
            AI copy = new AI();
            foreach (var item in AI.WorkingMemory.items) copy.WorkingMemory.items[item.Key] = remap(item.Value);
            copy.WorkingMemory.waypoint = AI.WorkingMemory.waypoint;
            AI = copy;
        }

        void Update() {
            Transform t = body != null ? body : transform;
            RAIN.Memory.WorkingMemory m = AI.WorkingMemory;
            GameObject route = m.GetItem<GameObject>("OneWayRoute");
            if (route != null) {
                Transform r = route.transform;
                if (r.childCount == 0) return;
                if (m.waypoint < 0) m.waypoint = Nearest(r, t.position);
                if (m.waypoint >= r.childCount) return;
                if (Step(t, r.GetChild(m.waypoint).position, false, 0)) m.waypoint++;
                return;
            }
            GameObject target = m.GetItem<GameObject>("moveTarget");
            if (target == null) return;
            if (target != leg) { leg = target; door = Entrance(target.transform, t); last = t.position; }
            if (door != null && t.position == last && !Step(t, door.position, true, StopRadius)) { last = t.position; return; }
            door = null;
            Step(t, target.transform.position, true, StopRadius);
        }

        // The way into a building, as the middleware's navigation mesh leads: a body outside the
        // building that holds its target first walks to the building's "FrontDoors". A move by
        // the scripts (a teleport) ends that part of the way.
        GameObject leg;
        Transform door;
        Vector3 last;

        static Transform Entrance(Transform target, Transform body) {
            Transform root = target.root, doors = root.Find("FrontDoors");
            if (doors == null || body.root == root) return null;
            Collider ground = root.GetComponent<Collider>();
            if (ground == null) return doors;
            Bounds b = ground.bounds;
            Vector3 p = body.position;
            return p.x >= b.min.x && p.x <= b.max.x && p.z >= b.min.z && p.z <= b.max.z ? null : doors;
        }

        static int Nearest(Transform route, Vector3 p) {
            int best = 0;
            for (int i = 1; i < route.childCount; i++)
                if ((route.GetChild(i).position - p).sqrMagnitude < (route.GetChild(best).position - p).sqrMagnitude) best = i;
            return best;
        }

        /// <summary>Moves toward the point (horizontally when flat) and faces it, stopping short by
        /// the radius; true once there.</summary>
        static bool Step(Transform t, Vector3 goal, bool flat, float stop) {
            if (flat) goal.y = t.position.y;
            Vector3 d = goal - t.position;
            float dist = d.magnitude, step = WalkSpeed * Time.deltaTime;
            if (dist <= stop + 1e-4f) return true;
            Vector3 face = new Vector3(d.x, 0, d.z);
            if (face.sqrMagnitude > 1e-6f) t.rotation = Quaternion.LookRotation(face);
            if (step < dist - stop) { t.position += d / dist * step; return false; }
            t.position = goal - d / dist * stop;
            return true;
        }
    }
}

// The other namespaces the scripts import; nothing in them is used.
namespace RAIN.Action { static class Namespace { } }
namespace RAIN.BehaviorTrees { static class Namespace { } }
namespace RAIN.Belief.Objects { static class Namespace { } }
namespace RAIN.Entities { static class Namespace { } }
namespace RAIN.Navigation { static class Namespace { } }
namespace RAIN.Perception { static class Namespace { } }
namespace RAIN.Representation { static class Namespace { } }
namespace RAIN.Service { static class Namespace { } }
namespace RAIN { static class Namespace { } }
