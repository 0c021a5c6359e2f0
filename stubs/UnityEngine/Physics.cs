// Stand-in for the engine's physics. Colliders are axis-aligned boxes: a plain stand-in that
// leaves rotation out of bounds (scale is applied). Rays find the nearest entry point within their
// length and ignore colliders that hold their origin; masks test 1 << layer; disabled colliders
// take part in nothing. After each FixedUpdate, trigger exit/enter and collision enter/stay
// messages go to the behaviours on both sides of each pair that has a Rigidbody or a
// CharacterController on at least one side, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 scale = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
                return new Bounds(transform.position + Vector3.Scale(s, center), Vector3.Scale(scale, size));
            }
        }
    }

    /// <summary>A box of radius-wide, height-tall around its center that moves by Move and stops
    /// at solid colliders.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
        public float height = 2;
        public bool isGrounded;

        public override Bounds bounds
        {
            get { return new Bounds(transform.position + center, new Vector3(radius * 2, height, radius * 2)); }
        }

        /// <summary>
        /// Move returns nothing and sends no OnControllerColliderHit, unlike Unity, whose Move
        /// returns CollisionFlags and sends that message for each collider it hits.
        /// </summary>
        public void Move(Vector3 motion)
        {
            isGrounded = false;
            for (int axis = 0; axis < 3; axis++)
            {
                int index = axis == 0 ? 1 : axis == 1 ? 0 : 2;
                float step = motion[index];
                if (step == 0) continue;
                Vector3 delta = Vector3.zero;
                delta[index] = step;
                transform.position += delta;
                Bounds mine = bounds;
                foreach (Collider other in Physics.Live())
                {
                    if (other.isTrigger || other.gameObject == gameObject) continue;
                    Bounds theirs = other.bounds;
                    if (!Physics.Overlap(mine, theirs, 1e-4f)) continue;
                    Vector3 fix = Vector3.zero;
                    fix[index] = step > 0 ? theirs.min[index] - mine.max[index] : theirs.max[index] - mine.min[index];
                    transform.position += fix;
                    mine = bounds;
                    if (index == 1 && step < 0) isGrounded = true;
                }
            }
        }
    }

    /// <summary>Marks a body that the physics moves: trigger and collision messages need one on
    /// at least one side of a pair, as in the engine.</summary>
    public class Rigidbody : Component
    {
        /// <summary>
        /// It starts true, unlike Unity, where a new Rigidbody is not kinematic.
        /// </summary>
        public bool isKinematic = true;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~(1 << 2);

        static readonly HashSet<(Collider, Collider)> triggering = new HashSet<(Collider, Collider)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Clear() { triggering.Clear(); touching.Clear(); }

        internal static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
                foreach (Component c in go.components)
                {
                    Collider col = c as Collider;
                    if ((object)col != null && col.enabled && !col.destroyed) list.Add(col);
                }
            return list;
        }

        internal static bool Overlap(Bounds a, Bounds b, float skin)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x - skin && amax.x > bmin.x + skin && amin.y < bmax.y - skin && amax.y > bmin.y + skin
                && amin.z < bmax.z - skin && amax.z > bmin.z + skin;
        }

        static bool Hit(Collider c, Vector3 origin, Vector3 dir, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Bounds b = c.bounds;
            if (b.Contains(origin)) return false;
            float tmin = 0, tmax = maxDistance;
            int face = -1;
            for (int i = 0; i < 3; i++)
            {
                float o = origin[i], d = dir[i], lo = b.min[i], hi = b.max[i];
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < lo || o > hi) return false;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
                if (t1 > tmin) { tmin = t1; face = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (face < 0) return false;
            Vector3 normal = Vector3.zero;
            normal[face] = dir[face] > 0 ? -1 : 1;
            hit.point = origin + dir * tmin;
            hit.normal = normal;
            hit.distance = tmin;
            hit.collider = c;
            return true;
        }

        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 dir = direction.normalized;
            foreach (Collider c in Live())
            {
                RaycastHit hit;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Hit(c, origin, dir, distance, out hit)) hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, distance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
            return hits.Length > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Live())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && (c.bounds.ClosestPoint(position) - position).sqrMagnitude <= radius * radius)
                    found.Add(c);
            return found.ToArray();
        }

        /// <summary>Sends the trigger and collision messages of this physics step.</summary>
        internal static void Step()
        {
            List<Collider> live = Live();
            var nowTriggering = new HashSet<(Collider, Collider)>();
            var nowTouching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject || !(Moves(a) || Moves(b))) continue;
                    Bounds ba = a.bounds, bb = b.bounds;
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (Overlap(ba, bb, 0)) nowTriggering.Add((a, b));
                    }
                    else if (Overlap(ba, bb, -1e-3f)) nowTouching.Add((a, b));
                }
            // No OnTriggerStay or OnCollisionExit is ever sent here, unlike Unity, which sends
            // both.
            foreach (var pair in triggering)
                if (!nowTriggering.Contains(pair) && !pair.Item1.destroyed && !pair.Item2.destroyed && pair.Item1.enabled && pair.Item2.enabled)
                    Both(pair, "OnTriggerExit", false);
            foreach (var pair in nowTriggering)
                if (!triggering.Contains(pair)) Both(pair, "OnTriggerEnter", false);
            foreach (var pair in nowTouching)
                Both(pair, touching.Contains(pair) ? "OnCollisionStay" : "OnCollisionEnter", true);
            triggering.Clear();
            triggering.UnionWith(nowTriggering);
            touching.Clear();
            touching.UnionWith(nowTouching);
        }

        static bool Moves(Collider c)
        {
            return c is CharacterController || (object)c.GetComponent<Rigidbody>() != null;
        }

        static void Both((Collider, Collider) pair, string message, bool collision)
        {
            Send(pair.Item1, pair.Item2, message, collision);
            Send(pair.Item2, pair.Item1, message, collision);
        }

        static void Send(Collider to, Collider other, string message, bool collision)
        {
            if (to.destroyed || other.destroyed) return;
            object arg = collision ? (object)new Collision { collider = other } : other;
            foreach (Component c in to.gameObject.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                // Disabled behaviours get no message here, unlike Unity, which sends trigger and
                // collision messages to disabled MonoBehaviours too.
                if ((object)b != null && !b.destroyed && b.enabled) Messages.Send(b, message, arg);
            }
        }
    }
}
