// A plain stand-in for the Unity engine: box physics. Colliders are their world-space boxes (spheres and capsules by their
// extents); queries test those boxes, and each fixed step moves the rigidbodies, holds jointed bodies together (a hinged
// wheel rolls and its motor drives it), pushes them out of static colliders and sends the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;

        public int value { get { return mask; } set { mask = value; } }

        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int i) => new LayerMask { mask = i };
    }

    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum PhysicMaterialCombine { Average = 0, Minimum = 2 }

    /// <summary>A body sliding on a static collider is slowed by the average dynamicFriction of the two (0.6 without a material),
    /// or by the smaller one where either material combines by Minimum.</summary>
    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; } = 0.6f;
        public PhysicMaterialCombine frictionCombine { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public Transform transform { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public Vector3 impulse { get; internal set; }
    }

    public class Collider : Component
    {
        [NonSerialized] internal Vector3 lo, hi;
        [NonSerialized] internal Rigidbody body;
        [NonSerialized] internal int seen;

        public Collider() { Physics.Register(this); }

        bool on = true;
        public bool enabled { get { return on; } set { if (on != value) Physics.Changed(); on = value; } }
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; }
        public Rigidbody attachedRigidbody => Physics.BodyOf(go.transform);

        public Bounds bounds
        {
            get
            {
                World(out Vector3 center, out Vector3 extents);
                return new Bounds(center, extents * 2f);
            }
        }

        internal virtual void LocalBox(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
        }

        internal void World(out Vector3 center, out Vector3 extents) => World(Quaternion.identity, out center, out extents);

        /// <summary>The world centre, and the half extents of the box around the collider on the axes of a frame turned by frame.</summary>
        internal void World(Quaternion frame, out Vector3 center, out Vector3 extents)
        {
            LocalBox(out Vector3 c, out Vector3 size);
            Physics.Pose(go.transform, c, out center, out Quaternion rotation, out Vector3 scale);
            if (this is SphereCollider)
            {
                float r = Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z))) * Math.Abs(size.x) * 0.5f;
                extents = new Vector3(r, r, r);
            }
            else extents = Physics.Extents(Quaternion.Inverse(frame) * rotation, Vector3.Scale(size, scale) * 0.5f);
        }

        internal void UpdateBox()
        {
            World(out Vector3 center, out Vector3 extents);
            lo = center - extents;
            hi = center + extents;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            c = center;
            s = size;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            float d = 2f * Math.Abs(radius);
            c = center;
            s = new Vector3(d, d, d);
        }
    }

    /// <summary>direction: 0 = X, 1 = Y, 2 = Z, as in Unity.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;

        internal override void LocalBox(out Vector3 c, out Vector3 s)
        {
            float d = 2f * Math.Abs(radius);
            c = center;
            s = new Vector3(d, d, d);
            s[Mathf.Clamp(direction, 0, 2)] = Math.Max(d, Math.Abs(height));
        }
    }

    /// <summary>Holds its values; as a box it is the point at its transform.</summary>
    public class WheelCollider : Collider
    {
        public float motorTorque { get; set; }
    }

    public class Rigidbody : Component
    {
        [NonSerialized] internal Vector3 acceleration, velocityChange, angularAcceleration, angularVelocityChange, preVelocity;
        [NonSerialized] internal bool live;
        internal readonly List<Collider> carried = new List<Collider>();
        [NonSerialized] internal Collider foot, ground;
        [NonSerialized] internal int restStamp;
        /// <summary>Held by a joint: the joint, and the body at the end of the chain that carries it; on that body, the
        /// bodies it carries, nearest first.</summary>
        [NonSerialized] internal Joint heldBy;
        [NonSerialized] internal Rigidbody carrier;
        [NonSerialized] internal int depth;
        internal readonly List<Rigidbody> held = new List<Rigidbody>();

        public Rigidbody() { Physics.Register(this); }

        [field: NonSerialized] public Vector3 velocity { get; set; }
        [field: NonSerialized] public Vector3 angularVelocity { get; set; }
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        internal float Mass => Math.Max(mass, 1E-07f);

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => Add(force, mode, ref acceleration, ref velocityChange);
        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(go.transform.rotation * force, mode);
        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddRelativeForce(new Vector3(x, y, z), mode);

        /// <summary>Inertia is taken as the mass: a torque in Force or Impulse mode is divided by it.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) =>
            Add(go.transform.rotation * torque, mode, ref angularAcceleration, ref angularVelocityChange);

        public void AddRelativeTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddRelativeTorque(new Vector3(x, y, z), mode);

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            Add(Vector3.Cross(position - go.transform.position, force), mode, ref angularAcceleration, ref angularVelocityChange);
        }

        void Add(Vector3 amount, ForceMode mode, ref Vector3 perSecond, ref Vector3 now)
        {
            switch (mode)
            {
                case ForceMode.Force: perSecond += amount / Mass; break;
                case ForceMode.Acceleration: perSecond += amount; break;
                case ForceMode.Impulse: now += amount / Mass; break;
                default: now += amount; break;
            }
        }
    }

    /// <summary>
    /// The plainest joint: its object's Rigidbody (added with the joint when missing, as Unity's RequireComponent does) is
    /// held to the connected body where it was when the joint first stepped, turning with it, and the two share their
    /// momentum, so that a drag or a push on either moves both. Bodies held to one another move as one: the body at the end
    /// of the chain (the one held to no other) carries the rest, and a push out of a collider moves them all. A joint
    /// with no connected body does nothing.
    /// </summary>
    public class Joint : Component
    {
        [NonSerialized] internal Rigidbody heldTo;
        [NonSerialized] internal Vector3 heldAt;
        [NonSerialized] internal Quaternion heldTurn;
        [NonSerialized] internal float spinAngle, spinRate;

        public Joint() { Physics.Register(this); }

        public Rigidbody connectedBody { get; set; }

        /// <summary>The hinge axis, in the joint's own space: its right (no caller sets another).</summary>
        internal Vector3 axis => Vector3.right;

        internal Rigidbody body => go.GetComponent<Rigidbody>();
    }

    public struct JointMotor
    {
        public float force { get; set; }
        public float targetVelocity { get; set; }
        public bool freeSpin { get; set; }
    }

    /// <summary>
    /// A joint whose body may also spin about its axis. A hinged body with a collider that rests on a surface is a wheel:
    /// it grips across its axis and rolls freely along it, and while useMotor is set its motor drives its rolling toward
    /// targetVelocity (degrees a second, at most the angular velocity cap) with at most its force (torque at the wheel's
    /// radius, against the whole of what the wheel is held to), within the grip of the surface.
    /// </summary>
    public class HingeJoint : Joint
    {
        public JointMotor motor { get; set; }
        public bool useMotor { get; set; }
    }

    public static class Physics
    {
        sealed class Contact
        {
            internal Collider a, b;
            internal int stamp;
        }

        struct Message
        {
            internal Collider self;
            internal string name;
            internal object arg;
        }

        const int DefaultRaycastLayers = ~(1 << 2);
        const int AllLayers = ~0;
        const float Touching = 1E-03f;
        const float StepUp = 0.02f;
        const float GripReach = 0.3f;
        const float MaxAngularVelocity = 7f;
        const float DefaultFriction = 0.6f;

        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly List<Joint> joints = new List<Joint>();
        static readonly List<Rigidbody> carriers = new List<Rigidbody>();
        static readonly HashSet<long> ignored = new HashSet<long>();
        static readonly Dictionary<long, Contact> triggers = new Dictionary<long, Contact>();
        static readonly Dictionary<long, Contact> touching = new Dictionary<long, Contact>();
        static readonly List<Collider> active = new List<Collider>();
        static readonly List<KeyValuePair<Collider, Collider>> pushes = new List<KeyValuePair<Collider, Collider>>();
        static readonly List<Message> messages = new List<Message>();
        static readonly List<long> ended = new List<long>();
        static readonly Comparison<Collider> byLeftEdge = (a, b) => a.lo.x.CompareTo(b.lo.x);
        static int stamp;
        static float stepTime;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        static Physics() { Engine.Resetting += Reset; }

        static void Reset()
        {
            colliders.Clear();
            bodies.Clear();
            joints.Clear();
            carriers.Clear();
            liveColliders.Clear();
            changed = true;
            ignored.Clear();
            triggers.Clear();
            touching.Clear();
            active.Clear();
            pushes.Clear();
            messages.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        static readonly List<Collider> liveColliders = new List<Collider>();
        static bool changed = true;

        /// <summary>An object was activated, deactivated or destroyed, or a collider switched: the live lists are made again.</summary>
        internal static void Changed() { changed = true; }

        /// <summary>The enabled colliders and the bodies on active objects, in the order they were made.</summary>
        static List<Collider> Live()
        {
            if (!changed) return liveColliders;
            changed = false;
            colliders.RemoveAll(c => c.destroyed || c.go == null || c.go.isAsset);
            bodies.RemoveAll(b => b.destroyed || b.go == null || b.go.isAsset);
            joints.RemoveAll(j => j.destroyed || j.go == null || j.go.isAsset);
            liveColliders.Clear();
            foreach (Collider c in colliders) if (c.enabled && c.go.activeInHierarchy) liveColliders.Add(c);
            foreach (Rigidbody b in bodies) b.live = b.go.activeInHierarchy;
            return liveColliders;
        }

        internal static void Register(Collider c) { colliders.Add(c); changed = true; }
        internal static void Register(Rigidbody r) { bodies.Add(r); changed = true; }
        internal static void Register(Joint j) { joints.Add(j); changed = true; }

        internal static Rigidbody BodyOf(Transform t)
        {
            for (; t != null; t = t.parentTransform)
            {
                Rigidbody r = t.go.GetComponent<Rigidbody>();
                if (r != null) return r;
            }
            return null;
        }

        /// <summary>A local point carried to the world, with the world rotation and scale, in one walk up the hierarchy.</summary>
        internal static void Pose(Transform t, Vector3 local, out Vector3 point, out Quaternion rotation, out Vector3 scale)
        {
            point = local;
            rotation = Quaternion.identity;
            scale = Vector3.one;
            for (; t != null; t = t.parentTransform)
            {
                point = t.localRot * Vector3.Scale(t.localScl, point) + t.localPos;
                rotation = t.localRot * rotation;
                scale = Vector3.Scale(t.localScl, scale);
            }
        }

        /// <summary>The half extents of the axis-aligned box around a box of half extents h turned by r.</summary>
        internal static Vector3 Extents(Quaternion r, Vector3 h)
        {
            Vector3 ax = r * new Vector3(h.x, 0f, 0f), ay = r * new Vector3(0f, h.y, 0f), az = r * new Vector3(0f, 0f, h.z);
            return new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
        }

        static long Key(Collider a, Collider b)
        {
            int ia = a.InstanceID, ib = b.InstanceID;
            return ia < ib ? ((long)ia << 32) | (uint)ib : ((long)ib << 32) | (uint)ia;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) return;
            if (ignore) ignored.Add(Key(collider1, collider2));
            else ignored.Remove(Key(collider1, collider2));
        }

        // ---------------------------------------------------------------- queries

        static bool Queryable(Collider c, int layerMask, QueryTriggerInteraction q)
        {
            if (c.destroyed || c.go == null || c.go.isAsset || !c.enabled) return false;
            if ((layerMask & (1 << c.go.layer)) == 0) return false;
            if (c.isTrigger && q == QueryTriggerInteraction.Ignore) return false;
            return c.go.activeInHierarchy;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(origin, direction, Vector3.zero, Quaternion.identity, maxDistance, layerMask, queryTriggerInteraction, null, out hitInfo);

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(start, end - start, Vector3.zero, Quaternion.identity, (end - start).magnitude, layerMask, queryTriggerInteraction, null, out RaycastHit _);

        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(center, direction, halfExtents, orientation, maxDistance, layerMask, queryTriggerInteraction, null, out hitInfo);

        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> all = new List<RaycastHit>();
            Cast(center, direction, halfExtents, orientation, maxDistance, layerMask, queryTriggerInteraction, all, out RaycastHit _);
            return all.ToArray();
        }

        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<RaycastHit> all = new List<RaycastHit>();
            Vector3 half = Abs(point2 - point1) * 0.5f + Vector3.one * Math.Abs(radius);
            Cast((point1 + point2) * 0.5f, direction, half, Quaternion.identity, maxDistance, layerMask, queryTriggerInteraction, all, out RaycastHit _);
            return all.ToArray();
        }

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layermask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 e = Extents(orientation, halfExtents);
            return AnyInBox(center - e, center + e, layermask, queryTriggerInteraction);
        }

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layermask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            Vector3 r = Vector3.one * Math.Abs(radius);
            return AnyInBox(Vector3.Min(start, end) - r, Vector3.Max(start, end) + r, layermask, queryTriggerInteraction);
        }

        /// <summary>The colliders whose boxes the sphere touches.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            List<Collider> found = new List<Collider>();
            List<Collider> live = Live();
            for (int i = 0; i < live.Count; i++)
            {
                Collider c = live[i];
                if (!Queryable(c, layerMask, queryTriggerInteraction)) continue;
                c.World(out Vector3 center, out Vector3 e);
                Vector3 outside = Vector3.Max(Abs(position - center) - e, Vector3.zero);
                if (outside.sqrMagnitude <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }

        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));

        static bool AnyInBox(Vector3 lo, Vector3 hi, int layerMask, QueryTriggerInteraction q)
        {
            List<Collider> live = Live();
            for (int i = 0; i < live.Count; i++)
            {
                Collider c = live[i];
                if (!Queryable(c, layerMask, q)) continue;
                c.World(out Vector3 center, out Vector3 e);
                Vector3 clo = center - e, chi = center + e;
                if (clo.x <= hi.x && chi.x >= lo.x && clo.y <= hi.y && chi.y >= lo.y && clo.z <= hi.z && chi.z >= lo.z) return true;
            }
            return false;
        }

        /// <summary>
        /// Sweeps a box of half extents half, turned by orientation (zero for a ray), along direction: each collider's box,
        /// grown by the box around the turned one, against the ray. A turned box is swept on its own axes too, against the
        /// box around the collider there, and hits only while both sweeps overlap the collider, from the later entry: a
        /// collider turned as the box is met where the turned box meets it, as Unity's oriented box does, and one that it
        /// passes by corner to corner is not met. A collider the shape starts in is left out,
        /// except by the …All forms, which report it at distance 0 with the normal against the sweep, as Unity does.
        /// </summary>
        static bool Cast(Vector3 origin, Vector3 direction, Vector3 half, Quaternion orientation, float maxDistance, int layerMask,
            QueryTriggerInteraction q, List<RaycastHit> all, out RaycastHit nearest)
        {
            nearest = default(RaycastHit);
            float length = direction.magnitude;
            if (length < 1E-07f || !(maxDistance >= 0f)) return false;
            Vector3 d = direction / length, ext = Extents(orientation, half);
            Quaternion back = Quaternion.Inverse(orientation);
            bool turned = ext != half;
            bool found = false;
            List<Collider> live = Live();
            for (int i = 0; i < live.Count; i++)
            {
                Collider c = live[i];
                if (!Queryable(c, layerMask, q)) continue;
                c.World(out Vector3 center, out Vector3 e);
                if (!Slab(origin, d, center - e - ext, center + e + ext, out float t, out float exit, out int axis) || t > maxDistance) continue;
                Vector3 n = Vector3.zero;
                if (axis >= 0) n[axis] = d[axis] > 0f ? -1f : 1f;
                float reach = axis >= 0 ? ext[axis] : 0f;
                if (turned)
                {
                    c.World(orientation, out Vector3 _, out Vector3 fe);
                    Vector3 fo = back * (origin - center), fd = back * d;
                    if (!Slab(fo, fd, -fe - half, fe + half, out float ft, out float fexit, out int faxis) || ft > maxDistance || ft > exit || t > fexit) continue;
                    if (faxis >= 0 && (axis < 0 || ft > t))
                    {
                        t = ft;
                        axis = faxis;
                        Vector3 fn = Vector3.zero;
                        fn[faxis] = fd[faxis] > 0f ? -1f : 1f;
                        n = orientation * fn;
                        reach = half[faxis];
                    }
                }
                RaycastHit hit;
                if (axis < 0)
                {
                    if (all == null) continue;
                    hit = new RaycastHit { collider = c, distance = 0f, normal = -d, point = Vector3.zero };
                }
                else hit = new RaycastHit { collider = c, distance = t, normal = n, point = origin + d * t - n * reach };
                all?.Add(hit);
                if (!found || hit.distance < nearest.distance)
                {
                    nearest = hit;
                    found = true;
                }
            }
            return found;
        }

        /// <summary>Ray against box: the distances at which it enters and leaves, and the axis of the face it enters by; axis -1
        /// when it starts inside.</summary>
        static bool Slab(Vector3 o, Vector3 d, Vector3 lo, Vector3 hi, out float t, out float far, out int axis)
        {
            float near = float.NegativeInfinity;
            far = float.PositiveInfinity;
            t = 0f;
            axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) { near = t1; axis = i; }
                if (t2 < far) far = t2;
                if (near > far) return false;
            }
            if (far < 0f) return false;
            if (near < 0f) axis = -1;
            else t = near;
            return true;
        }

        // ---------------------------------------------------------------- the fixed step

        internal static void Step(float dt)
        {
            stamp++;
            stepTime = dt;
            Hold();
            Integrate(dt);
            ShareMomentum(dt);
            Gather();
            PushOut();
            Roll();
            Follow();
            FindContacts();
            Dispatch();
        }

        static bool Dynamic(Rigidbody r) => (object)r != null && !r.isKinematic;

        static void Integrate(float dt)
        {
            Live();
            foreach (Rigidbody b in bodies)
            {
                Vector3 accel = b.acceleration, dv = b.velocityChange, angularAccel = b.angularAcceleration, dw = b.angularVelocityChange;
                b.acceleration = b.velocityChange = b.angularAcceleration = b.angularVelocityChange = Vector3.zero;
                b.carried.Clear();
                if (b.isKinematic || !b.live) continue;
                Vector3 v = b.velocity + accel * dt + dv;
                if (b.useGravity) v += gravity * dt;
                v *= Mathf.Clamp01(1f - b.drag * dt);
                Vector3 w = b.angularVelocity + angularAccel * dt + dw;
                w *= Mathf.Clamp01(1f - b.angularDrag * dt);
                if (w.sqrMagnitude > MaxAngularVelocity * MaxAngularVelocity) w = w.normalized * MaxAngularVelocity;
                RigidbodyConstraints k = b.constraints;
                if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
                if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
                if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
                if ((k & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
                if ((k & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
                if ((k & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
                // A body standing on a surface, or still within a grip's reach above it, is slowed by its friction before it
                // moves, as a solver that finds contacts before it moves the bodies does: it slides, and leaves an edge or the
                // ground, at its slowed speed. (A wheel grips in Roll.)
                Collider ground = b.carrier == null ? Below(b.foot) : null;
                if (ground != null)
                {
                    Rest(b, b.foot, ground);
                    Vector3 along = Slowed(b.foot, ground, new Vector3(v.x, 0f, v.z), gravity.y * dt);
                    v = new Vector3(along.x, v.y, along.z);
                }
                b.velocity = v;
                b.angularVelocity = w;
                b.preVelocity = v;
                Transform t = b.go.transform;
                if (v.sqrMagnitude > 0f) t.position += v * dt;
                float angle = w.magnitude * dt * Mathf.Rad2Deg;
                if (angle > 0f) t.rotation = Quaternion.AngleAxis(angle, w) * t.rotation;
            }
        }

        /// <summary>The enabled colliders on active objects, each with its world box and its rigidbody; a moving body
        /// carries every collider under it, so that a push moves their boxes too.</summary>
        static void Gather()
        {
            active.Clear();
            foreach (Collider c in Live())
            {
                if (c.destroyed) continue;
                c.seen = stamp;
                c.body = null;
                for (Transform t = c.go.transform; t != null; t = t.parentTransform)
                {
                    List<Component> parts = t.go.components;
                    for (int k = 1; k < parts.Count; k++)
                    {
                        if (!(parts[k] is Rigidbody r) || r.destroyed) continue;
                        if (c.body == null) c.body = r;
                        if (!r.isKinematic) r.carried.Add(c);
                        break;
                    }
                }
                c.UpdateBox();
                active.Add(c);
            }
        }

        /// <summary>A body is not stopped by colliders under it, nor by the body it sits under (a ragdoll's parts).</summary>
        static bool Related(Collider a, Collider b) =>
            (a.body != null && b.go.transform.IsChildOf(a.body.go.transform)) ||
            (b.body != null && a.go.transform.IsChildOf(b.body.go.transform));

        static void PushOut()
        {
            active.Sort(byLeftEdge);
            pushes.Clear();
            for (int i = 0; i < active.Count; i++)
            {
                Collider a = active[i];
                if (a.isTrigger) continue;
                for (int j = i + 1; j < active.Count && active[j].lo.x < a.hi.x; j++)
                {
                    Collider b = active[j];
                    if (b.isTrigger || Dynamic(a.body) == Dynamic(b.body)) continue;
                    if (a.lo.y >= b.hi.y || b.lo.y >= a.hi.y || a.lo.z >= b.hi.z || b.lo.z >= a.hi.z) continue;
                    if (Related(a, b) || ignored.Contains(Key(a, b))) continue;
                    pushes.Add(Dynamic(a.body) ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a));
                }
            }
            foreach (KeyValuePair<Collider, Collider> p in pushes) Resolve(p.Key, p.Value);
        }

        /// <summary>Moves the body of c (with whatever it carries or is held to) out of s, stops its motion into the
        /// surface and slows its sliding by friction. The way out is upward when the overlap is less than a small step (so
        /// that a body walks over the seam of two floor boxes); for a body that moved farther in the step than it overlaps,
        /// back along its motion through the face it came in by (the face it crossed last), so that a fast body that
        /// sank deep into a thin collider is not pushed out of its far side or its flank; else along the axis of least
        /// penetration. A hinged body (a wheel) is not slowed here: it grips and rolls in Roll.</summary>
        static void Resolve(Collider c, Collider s)
        {
            Vector3 depth = Vector3.Min(c.hi, s.hi) - Vector3.Max(c.lo, s.lo);
            if (depth.x <= 0f || depth.z <= 0f) return;
            Rigidbody body = c.body, mover = body.carrier ?? body;
            if (depth.y <= 0f)
            {
                // A wheel that another wheel's push lifted off the surface in this step still rests on it.
                if (depth.y > -Touching && c.lo.y >= s.hi.y - Touching && body.heldBy is HingeJoint) Rest(body, c, s);
                return;
            }
            int axis;
            float sign, push;
            if (depth.y <= StepUp && c.lo.y + c.hi.y >= s.lo.y + s.hi.y)
            {
                axis = 1;
                sign = 1f;
                push = depth.y;
            }
            else if (!CameThrough(c, s, depth, mover.preVelocity * stepTime, out axis, out sign, out push))
            {
                axis = Shallowest(depth);
                sign = c.lo[axis] + c.hi[axis] >= s.lo[axis] + s.hi[axis] ? 1f : -1f;
                push = depth[axis];
            }
            Vector3 delta = Vector3.zero;
            delta[axis] = sign * push;
            // A body that overhangs the edge of what it stands on slips off it, as a round bottom does; one that stood here
            // was slowed before it moved.
            bool resting = axis == 1 && sign > 0f, slips = resting && !Over(c, s), slowedBefore = resting && body.restStamp == stamp;
            if (resting && !slips) Rest(body, c, s);
            Vector3 v = mover.velocity;
            float into = v[axis] * sign;
            if (into < 0f)
            {
                v[axis] = 0f;
                Vector3 slowed = (body.heldBy is HingeJoint && body.carrier != null) || slips || slowedBefore ? v : Slowed(c, s, v, into);
                mover.velocity = slowed;
                delta += (slowed - v) * stepTime;
            }
            Move(mover, delta);
        }

        static void Rest(Rigidbody body, Collider c, Collider s)
        {
            body.foot = c;
            body.ground = s;
            body.restStamp = stamp;
        }

        /// <summary>For a body whose motion in the step (m) is longer than its overlap with s: the face of s it came in by,
        /// which is the one it needs the shortest way back along its motion to leave, and how far that is.</summary>
        static bool CameThrough(Collider c, Collider s, Vector3 depth, Vector3 m, out int axis, out float sign, out float push)
        {
            axis = -1;
            sign = push = 0f;
            if (m.magnitude <= Math.Min(depth.x, Math.Min(depth.y, depth.z))) return false;
            float best = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(m[i]) < 1E-06f) continue;
                float back = m[i] > 0f ? -1f : 1f;
                float need = back > 0f ? s.hi[i] - c.lo[i] : c.hi[i] - s.lo[i];
                float t = need / Math.Abs(m[i]);
                if (t >= best) continue;
                best = t;
                axis = i;
                sign = back;
                push = need;
            }
            return axis >= 0;
        }

        /// <summary>The static collider whose top lies under the middle of the foot, from a small step above it to a grip's
        /// reach below, in the boxes of the step before.</summary>
        static Collider Below(Collider foot)
        {
            if (foot == null || foot.destroyed || foot.seen != stamp - 1) return null;
            foreach (Collider s in active)
            {
                float gap = foot.lo.y - s.hi.y;
                if (!s.isTrigger && !Dynamic(s.body) && !s.destroyed && gap >= -StepUp && gap <= GripReach && Over(foot, s)) return s;
            }
            return null;
        }

        static bool Over(Collider c, Collider s)
        {
            float x = (c.lo.x + c.hi.x) * 0.5f, z = (c.lo.z + c.hi.z) * 0.5f;
            return x >= s.lo.x && x <= s.hi.x && z >= s.lo.z && z <= s.hi.z;
        }

        /// <summary>The sliding velocity v slowed by friction for a press of into (negative) against the surface.</summary>
        static Vector3 Slowed(Collider c, Collider s, Vector3 v, float into)
        {
            float speed = v.magnitude;
            return speed > 0f ? v * (Math.Max(0f, speed + Friction(c, s) * into) / speed) : v;
        }

        /// <summary>Moves a body, the bodies held to it and the boxes of their colliders.</summary>
        static void Move(Rigidbody body, Vector3 delta)
        {
            Transform t = body.go.transform;
            t.position += delta;
            foreach (Collider moved in body.carried)
            {
                moved.lo += delta;
                moved.hi += delta;
            }
            foreach (Rigidbody h in body.held)
            {
                // One under the carrier or under another held body moves with it, its colliders' boxes too.
                if (MovesWith(h, body)) continue;
                h.go.transform.position += delta;
                foreach (Collider moved in h.carried)
                {
                    moved.lo += delta;
                    moved.hi += delta;
                }
            }
        }

        /// <summary>Whether a held body's object sits under its carrier's or under another held body's (and so moves with it).</summary>
        static bool MovesWith(Rigidbody h, Rigidbody carrier)
        {
            for (Transform p = h.go.transform.parentTransform; p != null; p = p.parentTransform)
            {
                if (p == carrier.go.transform) return true;
                foreach (Rigidbody other in carrier.held)
                {
                    if (other != h && p == other.go.transform) return true;
                }
            }
            return false;
        }

        // ---------------------------------------------------------------- joints

        /// <summary>Before the step: each live joint whose body and connected body are on active objects holds its body
        /// (taking where it is against the connected body the first time), and each chain of held bodies gets its carrier.</summary>
        static void Hold()
        {
            Live();
            foreach (Rigidbody b in carriers) b.held.Clear();
            carriers.Clear();
            foreach (Rigidbody b in bodies)
            {
                b.heldBy = null;
                b.carrier = null;
            }
            foreach (Joint j in joints)
            {
                Rigidbody b = j.body, to = j.connectedBody;
                if (!j.go.activeInHierarchy || b == null || to == null || to.destroyed || to == b || !b.live || !to.live || !Dynamic(b) || b.heldBy != null) continue;
                if (!ReferenceEquals(j.heldTo, to))
                {
                    Transform bt = b.go.transform, tt = to.go.transform;
                    Quaternion back = Quaternion.Inverse(tt.rotation);
                    j.heldTo = to;
                    j.heldAt = back * (bt.position - tt.position);
                    j.heldTurn = back * bt.rotation;
                    j.spinAngle = j.spinRate = 0f;
                }
                b.heldBy = j;
            }
            foreach (Rigidbody b in bodies)
            {
                if (b.heldBy == null) continue;
                Rigidbody top = b;
                int depth = 0;
                while (top.heldBy != null && depth <= bodies.Count)
                {
                    top = top.heldBy.heldTo;
                    depth++;
                }
                if (top.heldBy != null) { b.heldBy = null; continue; }
                b.carrier = top;
                b.depth = depth;
                if (top.held.Count == 0) carriers.Add(top);
                top.held.Add(b);
            }
            foreach (Rigidbody c in carriers) c.held.Sort((x, y) => x.depth.CompareTo(y.depth));
        }

        /// <summary>After the bodies moved: a dynamic carrier and what it holds share their momentum (the carrier taking the
        /// velocity they have together, as if from the start of the step), and the held bodies are put back where they are
        /// held, turning and moving with the carrier.</summary>
        static void ShareMomentum(float dt)
        {
            foreach (Rigidbody c in carriers)
            {
                if (Dynamic(c) && c.live)
                {
                    Vector3 momentum = c.velocity * c.Mass;
                    float mass = c.Mass;
                    foreach (Rigidbody h in c.held)
                    {
                        momentum += h.velocity * h.Mass;
                        mass += h.Mass;
                    }
                    Vector3 v = momentum / mass;
                    c.go.transform.position += (v - c.velocity) * dt;
                    c.velocity = c.preVelocity = v;
                }
                foreach (Rigidbody h in c.held)
                {
                    Joint j = h.heldBy;
                    Transform to = j.heldTo.go.transform, t = h.go.transform;
                    j.spinAngle = (j.spinAngle + j.spinRate * dt * Mathf.Rad2Deg) % 360f;
                    Quaternion turn = to.rotation * j.heldTurn;
                    t.position = to.position + to.rotation * j.heldAt;
                    t.rotation = turn * Quaternion.AngleAxis(j.spinAngle, j.axis);
                    h.angularVelocity = c.angularVelocity + turn * j.axis * j.spinRate;
                }
            }
            Follow();
        }

        /// <summary>The held bodies move with their carrier: its velocity, and its turning at where they are.</summary>
        static void Follow()
        {
            foreach (Rigidbody c in carriers)
            {
                Vector3 at = c.go.transform.position;
                foreach (Rigidbody h in c.held)
                {
                    h.velocity = h.preVelocity = c.velocity + Vector3.Cross(c.angularVelocity, h.go.transform.position - at);
                }
            }
        }

        /// <summary>The wheels: each hinged body that rests on a surface takes its share of the grip of the surface (the
        /// friction of the two against the weight, split among the wheels that rest) to stop its carrier sliding across
        /// its axis and, while its motor runs, to drive its rolling toward the motor's speed; with no motor it rolls on,
        /// slowed only by its angular drag. Its push goes into the carrier's velocity and, at the wheel's place, into its
        /// turning about the vertical (the stand-in's inertia being the mass, as for AddForceAtPosition). It spins as fast
        /// as it rolls.</summary>
        static void Roll()
        {
            foreach (Rigidbody c in carriers)
            {
                if (!Dynamic(c) || !c.live) continue;
                int resting = 0;
                float mass = c.Mass;
                foreach (Rigidbody h in c.held)
                {
                    mass += h.Mass;
                    if (Rests(h)) resting++;
                }
                if (resting == 0) continue;
                Vector3 up = Vector3.up, at = c.go.transform.position;
                foreach (Rigidbody h in c.held)
                {
                    if (!Rests(h)) continue;
                    HingeJoint hinge = (HingeJoint)h.heldBy;
                    Vector3 axis = h.heldBy.heldTo.go.transform.rotation * hinge.heldTurn * hinge.axis;
                    Vector3 across = axis - up * axis.y;
                    if (across.sqrMagnitude < 1E-06f) continue;
                    across.Normalize();
                    Vector3 along = Vector3.Cross(across, up), r = h.go.transform.position - at;
                    float radius = Math.Max(0.01f, (h.foot.hi.y - h.foot.lo.y) * 0.5f);
                    float grip = Friction(h.foot, h.ground) * Math.Abs(gravity.y) * stepTime / resting;
                    Grip(c, r, across, -Vector3.Dot(PointVelocity(c, r), across), grip);
                    if (hinge.useMotor)
                    {
                        JointMotor m = hinge.motor;
                        float target = Mathf.Clamp(m.targetVelocity * Mathf.Deg2Rad, -MaxAngularVelocity, MaxAngularVelocity) * radius;
                        float most = Math.Min(grip, Math.Max(0f, m.force) / radius / mass * stepTime);
                        Grip(c, r, along, target - Vector3.Dot(PointVelocity(c, r), along), most);
                    }
                    else
                    {
                        float rolling = Vector3.Dot(PointVelocity(c, r), along);
                        Grip(c, r, along, -rolling * Mathf.Clamp01(h.angularDrag * stepTime) / resting, grip);
                    }
                    hinge.spinRate = Vector3.Dot(PointVelocity(c, r), along) / radius;
                }
            }
        }

        static bool Rests(Rigidbody h) => h.heldBy is HingeJoint && h.restStamp == stamp && h.foot != null && h.ground != null;

        static Vector3 PointVelocity(Rigidbody c, Vector3 r) => c.velocity + Vector3.Cross(c.angularVelocity, r);

        /// <summary>Changes the velocity of the carrier at r along the flat direction d by up to most, as a push there
        /// (moving the carrier by it for the step, as friction before motion) and a turn about the vertical.</summary>
        static void Grip(Rigidbody c, Vector3 r, Vector3 d, float wanted, float most)
        {
            float arm = Vector3.Cross(r, d).y;
            float push = Mathf.Clamp(wanted / (1f + arm * arm), -most, most);
            c.velocity += d * push;
            c.preVelocity += d * push;
            if ((c.constraints & RigidbodyConstraints.FreezeRotationY) == 0) c.angularVelocity += new Vector3(0f, arm * push, 0f);
            Move(c, d * (push * stepTime));
        }

        static int Shallowest(Vector3 depth) => depth.x <= depth.y && depth.x <= depth.z ? 0 : depth.y <= depth.z ? 1 : 2;

        static float Friction(Collider a, Collider b)
        {
            float fa = a.material != null ? a.material.dynamicFriction : DefaultFriction;
            float fb = b.material != null ? b.material.dynamicFriction : DefaultFriction;
            if (a.material?.frictionCombine == PhysicMaterialCombine.Minimum || b.material?.frictionCombine == PhysicMaterialCombine.Minimum) return Math.Min(fa, fb);
            return (fa + fb) * 0.5f;
        }

        static void FindContacts()
        {
            active.Sort(byLeftEdge);
            for (int i = 0; i < active.Count; i++)
            {
                Collider a = active[i];
                for (int j = i + 1; j < active.Count && active[j].lo.x <= a.hi.x + Touching; j++)
                {
                    Collider b = active[j];
                    if (a.lo.y > b.hi.y + Touching || b.lo.y > a.hi.y + Touching || a.lo.z > b.hi.z + Touching || b.lo.z > a.hi.z + Touching) continue;
                    if (a.body != null && ReferenceEquals(a.body, b.body)) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (a.body == null && b.body == null) continue;
                        if (ignored.Contains(Key(a, b))) continue;
                        if (Track(triggers, a, b)) Both(a, b, "OnTriggerStay");
                        else Both(a, b, "OnTriggerEnter");
                    }
                    else
                    {
                        if (!Dynamic(a.body) && !Dynamic(b.body)) continue;
                        if (Related(a, b) || ignored.Contains(Key(a, b))) continue;
                        if (!Track(touching, a, b)) Collide(a, b);
                    }
                }
            }
            foreach (Contact k in Ended(triggers))
            {
                if (k.a.seen == stamp && k.b.seen == stamp) Both(k.a, k.b, "OnTriggerExit");
            }
            Ended(touching);
        }

        /// <summary>Marks the pair as touching in this step; true when it already touched in the step before.</summary>
        static bool Track(Dictionary<long, Contact> pairs, Collider a, Collider b)
        {
            long key = Key(a, b);
            if (pairs.TryGetValue(key, out Contact k))
            {
                k.stamp = stamp;
                return true;
            }
            pairs[key] = new Contact { a = a, b = b, stamp = stamp };
            return false;
        }

        static List<Contact> Ended(Dictionary<long, Contact> pairs)
        {
            List<Contact> gone = new List<Contact>();
            ended.Clear();
            foreach (KeyValuePair<long, Contact> p in pairs)
            {
                if (p.Value.stamp == stamp) continue;
                ended.Add(p.Key);
                gone.Add(p.Value);
            }
            foreach (long key in ended) pairs.Remove(key);
            return gone;
        }

        static void Both(Collider a, Collider b, string message)
        {
            messages.Add(new Message { self = a, name = message, arg = b });
            messages.Add(new Message { self = b, name = message, arg = a });
        }

        static Vector3 VelocityOf(Collider c) => Dynamic(c.body) ? c.body.preVelocity : Vector3.zero;

        /// <summary>relativeVelocity is the velocity of each side against the other before the push-out; impulse is the
        /// momentum that stops it along the contact normal (vertical for a shallow overlap, else the axis of least overlap).</summary>
        static void Collide(Collider a, Collider b)
        {
            Vector3 overlap = Vector3.Min(a.hi, b.hi) - Vector3.Max(a.lo, b.lo);
            int axis = overlap.y <= StepUp ? 1 : Shallowest(overlap);
            Vector3 n = Vector3.zero;
            n[axis] = a.lo[axis] + a.hi[axis] >= b.lo[axis] + b.hi[axis] ? 1f : -1f;
            Vector3 relative = VelocityOf(a) - VelocityOf(b);
            float mass = !Dynamic(b.body) ? a.body.Mass : !Dynamic(a.body) ? b.body.Mass : a.body.Mass * b.body.Mass / (a.body.Mass + b.body.Mass);
            Vector3 impulse = n * (Math.Max(0f, -Vector3.Dot(relative, n)) * mass);
            messages.Add(new Message { self = a, name = "OnCollisionEnter", arg = Hit(b, relative, impulse) });
            messages.Add(new Message { self = b, name = "OnCollisionEnter", arg = Hit(a, -relative, -impulse) });
        }

        static Collision Hit(Collider other, Vector3 relative, Vector3 impulse) => new Collision
        {
            collider = other,
            transform = other.body != null ? other.body.go.transform : other.go.transform,
            relativeVelocity = relative,
            impulse = impulse
        };

        static void Dispatch()
        {
            if (messages.Count == 0) return;
            Message[] list = messages.ToArray();
            messages.Clear();
            foreach (Message m in list)
            {
                if (m.self == null) continue;
                Deliver(m.self.go, m.name, m.arg);
                Rigidbody r = m.self.body;
                if (r != null && !r.destroyed && r.go != m.self.go) Deliver(r.go, m.name, m.arg);
            }
        }

        static void Deliver(GameObject g, string message, object arg)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && g.activeInHierarchy) Engine.CallByName(mb, message, arg, true);
            }
        }
    }
}
