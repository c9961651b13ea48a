// Part of the engine stand-in (UnityEngine): navigation (NavMeshAgent, NavMesh, OffMeshLink). No navigation mesh is baked here: the ground is taken as open, paths are straight lines, and agents move only as told.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }
    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }
    public enum OffMeshLinkType { LinkTypeManual = 0, LinkTypeDropDown = 1, LinkTypeJumpAcross = 2 }

    public sealed class NavMeshPath
    {
        internal Vector3[] m_Corners = new Vector3[0];
        internal NavMeshPathStatus m_Status = NavMeshPathStatus.PathInvalid;
        public Vector3[] corners { get { return m_Corners; } }
        public NavMeshPathStatus status { get { return m_Status; } }
        public int GetCornersNonAlloc(Vector3[] results)
        {
            int n = Math.Min(results.Length, m_Corners.Length);
            Array.Copy(m_Corners, results, n);
            return n;
        }
        public void ClearCorners() { m_Corners = new Vector3[0]; m_Status = NavMeshPathStatus.PathInvalid; }
    }

    public struct NavMeshHit
    {
        private Vector3 m_Position;
        private Vector3 m_Normal;
        private float m_Distance;
        private int m_Mask;
        private int m_Hit;
        public Vector3 position { get { return m_Position; } set { m_Position = value; } }
        public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public int mask { get { return m_Mask; } set { m_Mask = value; } }
        public bool hit { get { return m_Hit != 0; } set { m_Hit = value ? 1 : 0; } }
    }

    public struct OffMeshLinkData
    {
        internal bool m_Valid;
        internal bool m_Activated;
        internal OffMeshLinkType m_LinkType;
        internal Vector3 m_StartPos;
        internal Vector3 m_EndPos;
        internal OffMeshLink m_Link;
        public bool valid { get { return m_Valid; } }
        public bool activated { get { return m_Activated; } }
        public OffMeshLinkType linkType { get { return m_LinkType; } }
        public Vector3 startPos { get { return m_StartPos; } }
        public Vector3 endPos { get { return m_EndPos; } }
        public OffMeshLink offMeshLink { get { return m_Link; } }
    }

    public sealed class OffMeshLink : Component
    {
        public bool activated { get; set; }
        public bool occupied { get { return false; } }
        public float costOverride { get; set; }
        public bool biDirectional { get; set; }
        public int navMeshLayer { get; set; }
        public int area { get; set; }
        public bool autoUpdatePositions { get; set; }
        public Transform startTransform { get; set; }
        public Transform endTransform { get; set; }
        public OffMeshLink() { activated = true; costOverride = -1f; biDirectional = true; }
        public void UpdatePositions() { }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        private NavMeshPath m_Path = new NavMeshPath();
        private Vector3 m_Destination;
        private bool m_Stopped;

        public NavMeshAgent()
        {
            speed = 3.5f; angularSpeed = 120f; acceleration = 8f; radius = 0.5f; height = 2f;
            stoppingDistance = 0f; autoTraverseOffMeshLink = true; autoBraking = true; autoRepath = true;
            updatePosition = true; updateRotation = true; walkableMask = -1; areaMask = -1;
        }

        public float speed { get; set; }
        public float angularSpeed { get; set; }
        public float acceleration { get; set; }
        public float radius { get; set; }
        public float height { get; set; }
        public float baseOffset { get; set; }
        public float stoppingDistance { get; set; }
        public bool autoTraverseOffMeshLink { get; set; }
        public bool autoBraking { get; set; }
        public bool autoRepath { get; set; }
        public bool updatePosition { get; set; }
        public bool updateRotation { get; set; }
        public int walkableMask { get; set; }
        public int areaMask { get; set; }
        public int avoidancePriority { get; set; }
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 desiredVelocity { get { return Vector3.zero; } }
        public Vector3 nextPosition { get { return transform != null ? transform.position : Vector3.zero; } set { if (transform != null) transform.position = value; } }
        public Vector3 steeringTarget { get { return m_Path.m_Corners.Length > 1 ? m_Path.m_Corners[1] : m_Destination; } }
        /// <summary>
        /// Always true in this stub, unlike Unity, where it is false until the agent is placed on a
        /// baked navigation mesh.
        /// </summary>
        public bool isOnNavMesh { get { return true; } }
        public bool isOnOffMeshLink { get { return false; } }
        public bool isPathStale { get { return false; } }
        /// <summary>
        /// Always false in this stub, because SetDestination builds the path at once; Unity may
        /// build paths over several frames and reports true meanwhile.
        /// </summary>
        public bool pathPending { get { return false; } }
        public bool hasPath { get { return m_Path.m_Corners.Length > 0; } }
        public bool isStopped { get { return m_Stopped; } set { m_Stopped = value; } }
        public NavMeshPathStatus pathStatus { get { return m_Path.m_Status; } }
        public OffMeshLinkData currentOffMeshLinkData { get { return new OffMeshLinkData(); } }
        public OffMeshLinkData nextOffMeshLinkData { get { return new OffMeshLinkData(); } }
        /// <summary>
        /// This stub gives the straight-line distance from the transform to the destination, or 0
        /// without a path; Unity measures along the path corners.
        /// </summary>
        public float remainingDistance { get { return hasPath ? Vector3.Distance(Position, m_Destination) : 0f; } }
        public NavMeshPath path { get { return m_Path; } set { m_Path = value ?? new NavMeshPath(); } }
        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }

        private Vector3 Position { get { return transform != null ? transform.position : Vector3.zero; } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            NavMesh.CalculatePath(Position, target, areaMask, m_Path);
            return true;
        }
        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) { return NavMesh.CalculatePath(Position, targetPosition, areaMask, path); }
        public bool SetPath(NavMeshPath path) { m_Path = path ?? new NavMeshPath(); return true; }
        public void ResetPath() { m_Path = new NavMeshPath(); }
        public bool Warp(Vector3 newPosition)
        {
            if (transform != null) transform.position = newPosition;
            m_Path = new NavMeshPath();
            return true;
        }
        /// <summary>
        /// The offset is added to the position with no limit, unlike Unity, which keeps the agent
        /// on the navigation mesh.
        /// </summary>
        public void Move(Vector3 offset) { if (transform != null) transform.position = transform.position + offset; }
        public void Stop() { m_Stopped = true; }
        public void Stop(bool stopUpdates) { m_Stopped = true; }
        public void Resume() { m_Stopped = false; }
        public void CompleteOffMeshLink() { }
        public void ActivateCurrentOffMeshLink(bool activated) { }
        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit)
        {
            hit = new NavMeshHit();
            hit.position = targetPosition;
            hit.distance = Vector3.Distance(Position, targetPosition);
            return false;
        }
        public bool FindClosestEdge(out NavMeshHit hit) { hit = new NavMeshHit(); hit.position = Position; return false; }
        public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit) { hit = new NavMeshHit(); hit.position = Position; return false; }
        public float GetAreaCost(int areaIndex) { return 1f; }
        public void SetAreaCost(int areaIndex, float areaCost) { }
        public float GetLayerCost(int layer) { return 1f; }
        public void SetLayerCost(int layer, float cost) { }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
        public float height { get; set; }
        public float radius { get; set; }
        public Vector3 velocity { get; set; }
        public bool carving { get; set; }
        public Vector3 center { get; set; }
        public Vector3 size { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        public static float avoidancePredictionTime { get; set; } = 2f;
        public static int pathfindingIterationsPerFrame { get; set; } = 100;

        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            if (path == null) return false;
            // Always a straight, complete path of two corners, and areaMask is ignored; Unity
            // searches the navigation mesh and returns false when no path exists.
            path.m_Corners = new Vector3[] { sourcePosition, targetPosition };
            path.m_Status = NavMeshPathStatus.PathComplete;
            return true;
        }
        public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = targetPosition;
            hit.distance = Vector3.Distance(sourcePosition, targetPosition);
            // Never reports a blocked ray in this stub; Unity returns true where the navigation
            // mesh edge stops the ray.
            return false;
        }
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            // Always a hit at the source position, with maxDistance and areaMask ignored; Unity
            // returns false when no mesh point lies within maxDistance.
            hit.position = sourcePosition;
            hit.hit = true;
            return true;
        }
        public static bool FindClosestEdge(Vector3 sourcePosition, out NavMeshHit hit, int areaMask) { hit = new NavMeshHit(); hit.position = sourcePosition; return false; }
        public static int GetAreaFromName(string areaName) { return areaName == "Walkable" ? 0 : areaName == "Not Walkable" ? 1 : areaName == "Jump" ? 2 : -1; }
        public static int GetNavMeshLayerFromName(string layerName) { return GetAreaFromName(layerName); }
        public static float GetAreaCost(int areaIndex) { return 1f; }
        public static void SetAreaCost(int areaIndex, float cost) { }
    }
}
