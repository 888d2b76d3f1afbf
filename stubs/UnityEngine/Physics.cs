// Stand-in for the Unity engine's physics, kept plain: a Rigidbody moves by its velocity (gravity,
// drag, constraints, forces and torques with their ForceModes); colliders are boxes aligned to the
// axes, centred on their transform. Each step, pairs with at least one Rigidbody that start to
// overlap get OnTriggerEnter (one of them a trigger; then OnTriggerStay while they overlap and
// OnTriggerExit when they part) or OnCollisionEnter (both solid). A body that runs into a collider
// without a Rigidbody goes back to where it was with zero velocity, so a ship can rest on a pad;
// a pair that keeps overlapping from step to step is one contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public Vector3 velocity;
        /// <summary>Radians a second about each world axis.</summary>
        public Vector3 angularVelocity;
        internal Vector3 pendingVelocity, pendingAngular;
        internal Quaternion? pendingRotation;

        public Quaternion rotation { get { return transform.rotation; } }
        public void MoveRotation(Quaternion rot) { pendingRotation = rot; }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: pendingVelocity += force * (Time.deltaTime / mass); break;
                case ForceMode.Acceleration: pendingVelocity += force * Time.deltaTime; break;
                case ForceMode.Impulse: pendingVelocity += force / mass; break;
                default: pendingVelocity += force; break;
            }
        }
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.rotation * force, mode); }
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) { AddRelativeForce(new Vector3(x, y, z), mode); }
        /// <summary>A torque about the body's own axes; the body's inertia is taken as its mass.</summary>
        public void AddRelativeTorque(Vector3 torque)
        {
            pendingAngular += transform.rotation * torque * (Time.deltaTime / mass);
        }
    }

    public class Collider : Component
    {
        static long ids;
        internal readonly long id = ++ids;
        public bool isTrigger;
        /// <summary>The box's size; its centre is the transform's position.</summary>
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        const float MaxAngularVelocity = 7;
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<Tuple<long, long>> ignored = new HashSet<Tuple<long, long>>();
        static Dictionary<Tuple<long, long>, Tuple<Collider, Collider, bool>> contacts = new Dictionary<Tuple<long, long>, Tuple<Collider, Collider, bool>>();

        static Tuple<long, long> Key(Collider a, Collider b) { return a.id < b.id ? Tuple.Create(a.id, b.id) : Tuple.Create(b.id, a.id); }

        public static void IgnoreCollision(Collider a, Collider b) { if (a != null && b != null) ignored.Add(Key(a, b)); }

        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); Clear(); }
        internal static void Clear() { ignored.Clear(); contacts.Clear(); }

        // A body pushed back from a collider hovers up to one step's travel away from it; within
        // this distance the contact goes on.
        const float ContactSkin = 0.25f;

        static bool Overlap(Collider a, Collider b, float skin = 0)
        {
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f + new Vector3(skin, skin, skin);
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        static bool Has(RigidbodyConstraints c, RigidbodyConstraints flag) { return (c & flag) == flag; }

        static Vector3 Constrain(Vector3 v, RigidbodyConstraints c, RigidbodyConstraints fx, RigidbodyConstraints fy, RigidbodyConstraints fz)
        {
            return new Vector3(Has(c, fx) ? 0 : v.x, Has(c, fy) ? 0 : v.y, Has(c, fz) ? 0 : v.z);
        }

        internal static void Step(float dt)
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in Engine.SceneObjects())
                if (Engine.Live(go))
                    foreach (Component c in go.components) if (c is Collider && !c.destroyed) colliders.Add((Collider)c);
            Dictionary<Tuple<long, long>, Tuple<Collider, Collider, bool>> now = new Dictionary<Tuple<long, long>, Tuple<Collider, Collider, bool>>();

            foreach (Rigidbody body in colliders.Select(c => c.rigidbody).Where(b => b != null).Distinct().ToList())
            {
                Transform t = body.transform;
                Vector3 from = t.position;
                RigidbodyConstraints k = body.constraints;
                Vector3 v = body.velocity + body.pendingVelocity + (body.useGravity ? gravity * dt : Vector3.zero);
                v = Constrain(v * Mathf.Clamp01(1 - body.drag * dt), k, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
                Vector3 w = body.angularVelocity + body.pendingAngular;
                w = Constrain(Vector3.ClampMagnitude(w * Mathf.Clamp01(1 - body.angularDrag * dt), MaxAngularVelocity), k, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
                body.velocity = v;
                body.angularVelocity = w;
                t.position = from + v * dt;
                if (w.magnitude > 0)
                {
                    Vector3 turn = w * (dt * Mathf.Rad2Deg);
                    t.rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * t.rotation;
                }
                body.pendingVelocity = body.pendingAngular = Vector3.zero;
                if (body.pendingRotation.HasValue) t.rotation = body.pendingRotation.Value;
                body.pendingRotation = null;

                // Running into a collider that has no Rigidbody: back to where it was, stopped.
                Collider own = body.collider;
                if (own == null || own.isTrigger) continue;
                bool blocked = false;
                foreach (Collider other in colliders)
                    if (other.gameObject != body.gameObject && other.rigidbody == null && !other.isTrigger && !ignored.Contains(Key(own, other)) && Overlap(own, other))
                    {
                        now[Key(own, other)] = Tuple.Create(own, other, false);
                        blocked = true;
                    }
                    else if (!other.isTrigger && contacts.ContainsKey(Key(own, other)) && Overlap(own, other, ContactSkin))
                        now[Key(own, other)] = Tuple.Create(own, other, false);
                if (blocked)
                {
                    t.position = from;
                    body.velocity = Vector3.zero;
                }
            }

            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (a.rigidbody == null || b.rigidbody == null)) continue;
                    if (!ignored.Contains(Key(a, b)) && Overlap(a, b)) now[Key(a, b)] = Tuple.Create(a, b, trigger);
                }

            Dictionary<Tuple<long, long>, Tuple<Collider, Collider, bool>> before = contacts;
            contacts = now;
            foreach (KeyValuePair<Tuple<long, long>, Tuple<Collider, Collider, bool>> pair in now)
            {
                Collider a = pair.Value.Item1, b = pair.Value.Item2;
                bool old = before.ContainsKey(pair.Key);
                if (pair.Value.Item3)
                {
                    Send(a, old ? "OnTriggerStay" : "OnTriggerEnter", b);
                    Send(b, old ? "OnTriggerStay" : "OnTriggerEnter", a);
                }
                else if (!old)
                {
                    Send(a, "OnCollisionEnter", new Collision { collider = b });
                    Send(b, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            foreach (KeyValuePair<Tuple<long, long>, Tuple<Collider, Collider, bool>> pair in before)
                if (pair.Value.Item3 && !now.ContainsKey(pair.Key) && Parted(pair.Value.Item1) && Parted(pair.Value.Item2))
                {
                    Send(pair.Value.Item1, "OnTriggerExit", pair.Value.Item2);
                    Send(pair.Value.Item2, "OnTriggerExit", pair.Value.Item1);
                }
        }

        /// <summary>An object that went inactive or was destroyed leaves its triggers silently.</summary>
        static bool Parted(Collider c) { return !c.destroyed && Engine.Live(c.gameObject); }

        /// <summary>Collision and trigger messages go to every script of the object, enabled or not;
        /// an object that has gone inactive or been destroyed meanwhile gets nothing.</summary>
        static void Send(Collider to, string message, object arg)
        {
            if (to.destroyed || !Engine.Live(to.gameObject)) return;
            foreach (Component c in to.gameObject.components.ToList())
                if (c is MonoBehaviour && !c.destroyed && Engine.Live(to.gameObject)) Engine.Call(c, message, arg);
        }
    }
}
