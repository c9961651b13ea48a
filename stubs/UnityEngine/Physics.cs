// Part of the engine stand-in (UnityEngine): colliders, character controller, rigidbody and physics queries; nothing is simulated and queries hit nothing,
// except that a character controller moving down stands on the top of a solid box collider under it (the ground; the UI layer 5 is not ground), a
// ray going down hits that top, and a character controller moving into or out of a trigger collider sends OnTriggerEnter/OnTriggerExit to both.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum CollisionDetectionMode { Discrete = 0, Continuous = 1, ContinuousDynamic = 2 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
        public float bounciness { get; set; }
        public PhysicMaterialCombine frictionCombine { get; set; }
        public PhysicMaterialCombine bounceCombine { get; set; }
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
    }

    public class Collider : Component
    {
        private bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }
        public float contactOffset { get; set; }
        public PhysicMaterial material { get; set; }
        public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        /// <summary>
        /// The zero-size box at the transform position stands in for the bounds of any collider
        /// type that does not override this, such as TerrainCollider and WheelCollider; Unity gives
        /// the world-space box around the real shape.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero); } }
        /// <summary>
        /// Always misses in this stub; Unity tests the ray against this one collider's shape.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
        /// <summary>
        /// The answer is the nearest point on the axis-aligned bounds, not on the collider's shape
        /// as in Unity, so for a sphere or capsule it can lie off the surface near the box corners.
        /// </summary>
        public Vector3 ClosestPoint(Vector3 position) { return bounds.ClosestPoint(position); }

        internal Bounds LocalBoundsToWorld(Vector3 center, Vector3 size)
        {
            if (transform == null) return new Bounds(center, size);
            return MeshRenderer.TransformBounds(new Bounds(center, size), Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
        public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
        public BoxCollider() { size = Vector3.one; }
        public override Bounds bounds { get { return LocalBoundsToWorld(center, size); } }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; }
        public SphereCollider() { radius = 0.5f; }
        public override Bounds bounds { get { return LocalBoundsToWorld(center, Vector3.one * radius * 2f); } }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; }
        public float height { get; set; }
        public int direction { get; set; }
        public CapsuleCollider() { radius = 0.5f; height = 2f; direction = 1; }
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.one * radius * 2f;
                s[direction] = Math.Max(height, radius * 2f);
                return LocalBoundsToWorld(center, s);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
        public bool convex { get; set; }
        public bool smoothSphereCollisions { get; set; }
        public override Bounds bounds { get { return sharedMesh != null ? LocalBoundsToWorld(sharedMesh.bounds.center, sharedMesh.bounds.size) : base.bounds; } }
    }

    public class TerrainCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float radius { get; set; }
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
    }

    // Moves by exactly the motion given: there is nothing here to collide with but the ground and trigger colliders.
    public class CharacterController : Collider
    {
        private Vector3 m_Velocity;
        private CollisionFlags m_Flags;
        private readonly List<Collider> m_Triggers = new List<Collider>();

        public CharacterController() { height = 2f; radius = 0.5f; slopeLimit = 45f; stepOffset = 0.3f; skinWidth = 0.08f; minMoveDistance = 0.001f; detectCollisions = true; }

        public Vector3 center { get; set; }
        public float radius { get; set; }
        public float height { get; set; }
        public float slopeLimit { get; set; }
        public float stepOffset { get; set; }
        public float skinWidth { get; set; }
        public float minMoveDistance { get; set; }
        public bool detectCollisions { get; set; }
        public bool enableOverlapRecovery { get; set; }
        public Vector3 velocity { get { return m_Velocity; } }
        public CollisionFlags collisionFlags { get { return m_Flags; } }
        public bool isGrounded { get { return (m_Flags & CollisionFlags.Below) != 0; } }

        public CollisionFlags Move(Vector3 motion)
        {
            m_Flags = CollisionFlags.None;
            if (transform != null && motion.y < 0f)
            {
                Bounds self = bounds;
                foreach (BoxCollider ground in FindObjectsOfType<BoxCollider>())
                {
                    Bounds g = ground.bounds;
                    // Unlike Unity's controller, only box tops stop downward motion. The motion is
                    // cut so the bottom lands on the top. Example: bottom at 1.0, top at 0.5 and
                    // motion.y of -0.8 gives 0.2, which is below the top, so motion.y becomes
                    // -0.5. A bottom already under the top, or a step that ends above it, is
                    // skipped.
                    if (!IsGroundAt(ground, self.center) || self.min.y < g.max.y - 0.001f || self.min.y + motion.y >= g.max.y)
                        continue;
                    motion.y = g.max.y - self.min.y;
                    m_Flags |= CollisionFlags.Below;
                }
            }
            if (transform != null)
            {
                if (motion.sqrMagnitude >= minMoveDistance * minMoveDistance)
                    transform.position = transform.position + motion;
                float dt = Time.deltaTime;
                m_Velocity = dt > 0f ? motion / dt : Vector3.zero;
                // Trigger messages are sent only from here, when this controller moves; there is
                // no OnTriggerStay, and a trigger that moves onto a resting controller sends
                // nothing until the next Move.
                TouchTriggers();
            }
            return m_Flags;
        }

        /// <summary>As Unity's physics does for a moved controller: each trigger collider its bounds come to overlap (or stop
        /// overlapping) gets OnTriggerEnter (OnTriggerExit) with the controller, and the controller's object with the trigger.</summary>
        private void TouchTriggers()
        {
            Bounds self = bounds;
            foreach (Collider trigger in FindObjectsOfType<Collider>())
            {
                bool inside = trigger.isTrigger && trigger.enabled && self.Intersects(trigger.bounds);
                if (inside == m_Triggers.Contains(trigger))
                    continue;
                if (inside)
                    m_Triggers.Add(trigger);
                else
                    m_Triggers.Remove(trigger);
                string message = inside ? "OnTriggerEnter" : "OnTriggerExit";
                EngineHost.SendMessageTo(trigger.gameObject, message, this);
                EngineHost.SendMessageTo(gameObject, message, trigger);
            }
        }

        /// <summary>A solid box collider off the UI layer whose top spans the point's x and z: ground to stand on.</summary>
        internal static bool IsGroundAt(BoxCollider ground, Vector3 point)
        {
            Bounds g = ground.bounds;
            return ground.enabled && !ground.isTrigger && !OnUILayer(ground.transform)
                && point.x >= g.min.x && point.x <= g.max.x && point.z >= g.min.z && point.z <= g.max.z;
        }

        private static bool OnUILayer(Transform t)
        {
            for (; t != null; t = t.parent)
                if (t.gameObject.layer == 5)
                    return true;
            return false;
        }

        /// <summary>
        /// Unity's SimpleMove applies gravity. Here the y part is dropped and no gravity is added,
        /// so Move never sees a downward motion, never checks the ground, and the result is always
        /// false.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            speed.y = 0f;
            Move(speed * Time.deltaTime);
            return isGrounded;
        }

        public override Bounds bounds { get { return LocalBoundsToWorld(center, new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f)); } }
    }

    public class Rigidbody : Component
    {
        public Rigidbody() { mass = 1f; angularDrag = 0.05f; useGravity = true; detectCollisions = true; maxAngularVelocity = 7f; }

        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float drag { get; set; }
        public float angularDrag { get; set; }
        public float mass { get; set; }
        public bool useGravity { get; set; }
        public bool isKinematic { get; set; }
        public bool freezeRotation { get; set; }
        public RigidbodyConstraints constraints { get; set; }
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public RigidbodyInterpolation interpolation { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Vector3 worldCenterOfMass { get { return transform != null ? transform.TransformPoint(centerOfMass) : centerOfMass; } }
        public Vector3 inertiaTensor { get; set; }
        public Quaternion inertiaTensorRotation { get; set; }
        public bool detectCollisions { get; set; }
        public float maxAngularVelocity { get; set; }
        public float sleepThreshold { get; set; }
        public int solverIterations { get; set; }

        public Vector3 position
        {
            get { return transform != null ? transform.position : Vector3.zero; }
            set { if (transform != null) transform.position = value; }
        }
        public Quaternion rotation
        {
            get { return transform != null ? transform.rotation : Quaternion.identity; }
            set { if (transform != null) transform.rotation = value; }
        }

        /// <summary>
        /// Sets the transform at once; Unity applies this at the next physics step.
        /// </summary>
        public void MovePosition(Vector3 position) { this.position = position; }
        public void MoveRotation(Quaternion rot) { rotation = rot; }
        /// <summary>
        /// Each AddForce, AddTorque and AddExplosionForce overload is empty, so velocity and
        /// angularVelocity change only when set directly; in Unity they change the body's
        /// velocities at the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) { }
        public void AddForce(Vector3 force, ForceMode mode) { }
        public void AddForce(float x, float y, float z) { }
        public void AddForce(float x, float y, float z, ForceMode mode) { }
        public void AddRelativeForce(Vector3 force) { }
        public void AddRelativeForce(Vector3 force, ForceMode mode) { }
        public void AddTorque(Vector3 torque) { }
        public void AddTorque(Vector3 torque, ForceMode mode) { }
        public void AddRelativeTorque(Vector3 torque) { }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
        /// <summary>
        /// Sleeping is only a flag that IsSleeping reports back; nothing ever wakes the body by
        /// itself.
        /// </summary>
        public void Sleep() { m_Sleeping = true; }
        public void WakeUp() { m_Sleeping = false; }
        public bool IsSleeping() { return m_Sleeping; }
        private bool m_Sleeping;
        /// <summary>
        /// Unity works the centre of mass out again from the attached colliders; here it becomes
        /// the local origin.
        /// </summary>
        public void ResetCenterOfMass() { centerOfMass = Vector3.zero; }
        public void ResetInertiaTensor() { }
        /// <summary>
        /// Unity adds the spin from angularVelocity about the centre of mass; here every point gets
        /// the linear velocity.
        /// </summary>
        public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity; }
        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public bool SweepTest(Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
    }

    public struct ContactPoint
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal Collider m_ThisCollider;
        internal Collider m_OtherCollider;
        internal float m_Separation;
        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
        public Collider thisCollider { get { return m_ThisCollider; } }
        public Collider otherCollider { get { return m_OtherCollider; } }
        public float separation { get { return m_Separation; } }
    }

    public class Collision
    {
        internal ContactPoint[] m_Contacts = new ContactPoint[0];
        internal Collider m_Collider;
        internal Rigidbody m_Rigidbody;
        internal Vector3 m_RelativeVelocity;
        internal Vector3 m_Impulse;

        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
        public Rigidbody rigidbody { get { return m_Rigidbody; } }
        public Collider collider { get { return m_Collider; } }
        public Transform transform { get { return m_Rigidbody != null ? m_Rigidbody.transform : (m_Collider != null ? m_Collider.transform : null); } }
        public GameObject gameObject { get { return m_Rigidbody != null ? m_Rigidbody.gameObject : (m_Collider != null ? m_Collider.gameObject : null); } }
        public ContactPoint[] contacts { get { return m_Contacts; } }
        public Vector3 impulse { get { return m_Impulse; } }
    }

    public class ControllerColliderHit
    {
        internal CharacterController m_Controller;
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal Vector3 m_MoveDirection;
        internal float m_MoveLength;

        public CharacterController controller { get { return m_Controller; } }
        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        public GameObject gameObject { get { return m_Collider != null ? m_Collider.gameObject : null; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
        public Vector3 point { get { return m_Point; } }
        public Vector3 normal { get { return m_Normal; } }
        public Vector3 moveDirection { get { return m_MoveDirection; } }
        public float moveLength { get { return m_MoveLength; } }
    }

    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Vector3 m_Normal;
        internal float m_Distance;
        internal Vector2 m_UV;
        internal int m_TriangleIndex;
        internal Collider m_Collider;

        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public Vector3 barycentricCoordinate { get; set; }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public int triangleIndex { get { return m_TriangleIndex; } }
        public Vector2 textureCoord { get { return m_UV; } }
        public Vector2 textureCoord2 { get { return m_UV; } }
        public Vector2 lightmapCoord { get { return m_UV; } }
        public Collider collider { get { return m_Collider; } }
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
        public Transform transform
        {
            get
            {
                Rigidbody rb = rigidbody;
                if (rb != null) return rb.transform;
                return m_Collider != null ? m_Collider.transform : null;
            }
        }
    }

    // No physics scene exists here: every query finds nothing but the ground a ray going down meets.
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 4;
        public const int DefaultRaycastLayers = -5;
        public const int AllLayers = -1;

        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
        public static float bounceThreshold { get; set; } = 2f;
        public static float sleepThreshold { get; set; } = 0.005f;
        public static float defaultContactOffset { get; set; } = 0.01f;
        public static int defaultSolverIterations { get; set; } = 6;
        public static bool queriesHitTriggers { get; set; } = true;
        public static bool autoSimulation { get; set; } = true;

        private static readonly HashSet<long> s_IgnoredLayers = new HashSet<long>();

        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return Raycast(origin, direction, out hitInfo, maxDistance, layerMask); }

        /// <summary>A ray going down hits the top of a solid box collider under it (the ground, as the character controller
        /// stands on it; the UI layer is not ground); nothing else is hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir.y >= 0f)
                return false;
            foreach (BoxCollider ground in Object.FindObjectsOfType<BoxCollider>())
            {
                Bounds g = ground.bounds;
                float distance = (g.max.y - origin.y) / dir.y;
                Vector3 point = origin + dir * distance;
                // Example: an origin at y 3 aimed straight down, above a box whose top is at 0.5,
                // gives a distance of 2.5. The hit needs the box's layer in the mask, a distance
                // from 0 to maxDistance, and a point inside the top; of several such boxes, the
                // nearest is kept.
                if ((layerMask & (1 << ground.gameObject.layer)) == 0 || distance < 0f || distance > maxDistance
                    || (hitInfo.m_Collider != null && distance >= hitInfo.m_Distance) || !CharacterController.IsGroundAt(ground, point))
                    continue;
                hitInfo.m_Point = point;
                hitInfo.m_Normal = Vector3.up;
                hitInfo.m_Distance = distance;
                hitInfo.m_Collider = ground;
            }
            return hitInfo.m_Collider != null;
        }

        public static bool Raycast(Ray ray) { return Raycast(ray.origin, ray.direction); }
        public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray.origin, ray.direction, maxDistance); }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return Raycast(ray.origin, ray.direction, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask); }

        /// <summary>
        /// Every RaycastAll and RaycastNonAlloc overload finds nothing, even where Raycast would
        /// hit the ground.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return new RaycastHit[0]; }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return new RaycastHit[0]; }
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results) { return 0; }
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance) { return 0; }
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask) { return 0; }
        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask) { return 0; }

        /// <summary>
        /// Linecast is always false, even for a segment that crosses the ground.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end) { return false; }
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) { hitInfo = new RaycastHit(); return false; }

        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static bool SphereCast(Ray ray, float radius) { return false; }
        public static bool SphereCast(Ray ray, float radius, float maxDistance) { return false; }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius) { return new RaycastHit[0]; }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance) { return new RaycastHit[0]; }
        public static RaycastHit[] SphereCastAll(Ray ray, float radius, float maxDistance, int layerMask) { return new RaycastHit[0]; }
        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask) { return new RaycastHit[0]; }
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction) { return false; }
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, Quaternion orientation, float maxDistance, int layerMask) { hitInfo = new RaycastHit(); return false; }

        public static Collider[] OverlapSphere(Vector3 position, float radius) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction) { return new Collider[0]; }
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results) { return 0; }
        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask) { return 0; }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) { return new Collider[0]; }
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) { return new Collider[0]; }
        public static Collider[] OverlapCapsule(Vector3 point0, Vector3 point1, float radius, int layerMask) { return new Collider[0]; }
        public static bool CheckSphere(Vector3 position, float radius) { return false; }
        public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return false; }
        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius) { return false; }
        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask) { return false; }
        public static bool CheckBox(Vector3 center, Vector3 halfExtents) { return false; }

        /// <summary>
        /// Has no effect; the ignored layer pairs that are stored below are never read by Move or
        /// Raycast.
        /// </summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
        public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            long key = ((long)Math.Min(layer1, layer2) << 32) | (uint)Math.Max(layer1, layer2);
            if (ignore) s_IgnoredLayers.Add(key); else s_IgnoredLayers.Remove(key);
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return s_IgnoredLayers.Contains(((long)Math.Min(layer1, layer2) << 32) | (uint)Math.Max(layer1, layer2));
        }
        /// <summary>
        /// Does nothing: nothing is simulated, so calling this moves no bodies.
        /// </summary>
        public static void Simulate(float step) { }
        public static void SyncTransforms() { }
    }

    // The project's layers are not in a settings file here: the engine's built-in names, the rest unnamed.
    public struct LayerMask
    {
        private static readonly string[] s_Names = new string[32];
        static LayerMask()
        {
            s_Names[0] = "Default";
            s_Names[1] = "TransparentFX";
            s_Names[2] = "Ignore Raycast";
            s_Names[4] = "Water";
            s_Names[5] = "UI";
        }

        private int m_Mask;
        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? (s_Names[layer] ?? "") : ""; }
        public static int NameToLayer(string layerName)
        {
            // Only the built-in names resolve. A project's own layer names give -1, and GetMask
            // skips them, so a mask built only from such names is 0.
            for (int i = 0; i < 32; i++) if (s_Names[i] != null && s_Names[i] == layerName) return i;
            return -1;
        }
        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            if (layerNames == null) return 0;
            foreach (string n in layerNames)
            {
                int l = NameToLayer(n);
                if (l != -1) mask |= 1 << l;
            }
            return mask;
        }
    }
}
