/*
 * Wraps a Unity NavMeshAgent, kept on its own GameObject, so that a player sprite can plan paths
 * and detect off-mesh links. The agent's speed, acceleration and angular speed are zero, so it
 * does not move itself; callers drive it with warpPosition, move and updatePosition, and read
 * waypoints through getNextPosition and moveOn. Waypoints come either from an explicit list
 * (m_path) or from the agent's own path corners, and setDestination can queue a list in m_nextPath
 * for moveOn to switch to once the corners run out. Off-mesh links are found by getOffLink, marked
 * by activeCurrentOffLink and finished by completeCurrentOffLink. Until initGameAgent creates the
 * agent, most getters return zero, false or null, and positions pass through
 * GameFunction.filterPositionInSyncMode on the way in and out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    public class SGameAgent : IFightAgent
    {
        /// <summary>
        /// Per-axis tolerance used with equalsVector3 when comparing the agent's position or path
        /// corners with off-mesh link endpoints; the y allowance is larger than x and z.
        /// </summary>
        public static Vector3 OfflinkDistanceInaccuracy = new Vector3(0.05f, 0.099f, 0.05f);

        SPlayerSprite m_playerSprite;

        RoleData m_roleData;

        NavMeshAgent m_agent;

        /// <summary>
        /// Set by active and cleared by deactive; while true, updatePosition ignores positions that
        /// are not forced.
        /// </summary>
        bool m_activated = false;

        /// <summary>
        /// Target handed out by getNextPosition once the waypoint index passes the end; when
        /// setDestination gets a path, this becomes that path's first point instead of the final
        /// target.
        /// </summary>
        Vector3 m_destination = Vector3.zero;

        /// <summary>
        /// Final target kept so that moveOn can call setDestination with it again after an explicit
        /// list is used up.
        /// </summary>
        Vector3 m_nextDestination = Vector3.zero;

        bool m_movingOfflink = false;

        bool m_lockOfflink = false;

        /// <summary>
        /// Index of the waypoint currently being headed for; reset to 1 because entry 0 is the
        /// starting point.
        /// </summary>
        int m_currentDestIndex = 0;

        bool m_isMoveEnd = false;

        /// <summary>
        /// Explicit waypoint list; when non-null it takes precedence over the agent's path corners
        /// in every waypoint getter and in moveOn.
        /// </summary>
        List<Vector3> m_path = null;

        /// <summary>
        /// List waiting to be adopted by moveOn after the agent's own corners are exhausted.
        /// </summary>
        List<Vector3> m_nextPath = null;

        SceneTriggerOffLink m_currentOffLink = null;

        /// <summary>
        /// Direction chosen by activeCurrentOffLink: 0 means crossing towards the link's end
        /// transform, any other value towards its start.
        /// </summary>
        int m_currentOffLinkDir = 0;

        public SGameAgent(SPlayerSprite playerSprite, RoleData roleData)
        {
            m_playerSprite = playerSprite;
            m_roleData = roleData;
        }

        public void setPlayerSprite(SPlayerSprite playerSprite)
        {
            m_playerSprite = playerSprite;
        }

        public void show()
        {
            if (m_agent != null)
            {
            }
        }

        public void hide()
        {
            if (m_agent != null)
            {
                deactive();
            }
        }

        /// <summary>
        /// Creates the agent only once, at the host position when createSafety is set and at the
        /// sprite's position otherwise. If active ran before this, m_activated is already true and
        /// the updatePosition call below is ignored.
        /// </summary>
        public void initGameAgent(bool createSafety = false)
        {
            if (m_agent == null)
            {
                GameObject agentObject = NGUITools.AddChild(null);
                NGUITools.SetLayer(agentObject, GameCommonInfo.GAME_LAYER_DEFINE_Role);
                if (createSafety)
                {
                    agentObject.transform.position = GameDistanceInfo.m_hostPos;
                }
                else
                {
                    agentObject.transform.position = m_playerSprite.getPosition();
                }
                agentObject.transform.localScale = Vector3.one;
                agentObject.name = string.Format("Agent_{0}", m_roleData.uniqueID);
                m_agent = agentObject.AddComponent<NavMeshAgent>();
                m_agent.walkableMask = m_playerSprite.getWalkableMask();
                m_agent.radius = m_playerSprite.getRadius();
                m_agent.height = m_playerSprite.getHeight();
                // Links are not crossed automatically, so each crossing has to be finished through
                // completeCurrentOffLink.
                m_agent.autoTraverseOffMeshLink = false;
                // With all motion values at zero the agent only plans paths and stays put.
                m_agent.angularSpeed = 0.0f;
                m_agent.speed = 0.0f;
                m_agent.acceleration = 0.0f;
                m_agent.baseOffset = 0.0f;
                if (createSafety)
                {
                    updatePosition(GameDistanceInfo.m_hostPos);
                }
                else
                {
                    updatePosition(m_playerSprite.getPosition());
                }
            }
        }

        /// <summary>
        /// Moves the transform directly instead of calling Warp, and only while inactive unless
        /// forced is set.
        /// </summary>
        public void updatePosition(Vector3 position, bool forced = false)
        {
            if (m_agent == null)
            {
                return;
            }
            if (!forced)
            {
                if (m_activated)
                {
                    return;
                }
            }
            GameFunction.filterPositionInSyncMode(ref position);
            m_agent.transform.position = position;
        }

        /// <summary>
        /// Returns the result of Warp, or false when no agent exists.
        /// </summary>
        public bool warpPosition(Vector3 position)
        {
            if (m_agent == null)
            {
                return false;
            }
            GameFunction.filterPositionInSyncMode(ref position);
            return m_agent.Warp(position);
        }

        /// <summary>
        /// The flag is set before the agent check, so calling this before initGameAgent still marks
        /// the agent active.
        /// </summary>
        public void active(Vector3 position)
        {
            if (m_activated)
            {
                return;
            }
            m_activated = true;
            if (m_agent == null)
            {
                return;
            }
            GameFunction.filterPositionInSyncMode(ref position);
            m_agent.Warp(position);
            m_agent.Resume();
        }

        /// <summary>
        /// The flag is cleared first; Stop is called only when the agent holds a path that is not
        /// invalid.
        /// </summary>
        public void deactive()
        {
            if (!m_activated)
            {
                return;
            }
            m_activated = false;
            if (m_agent == null)
            {
                return;
            }
            if (!m_agent.hasPath)
            {
                return;
            }
            if (m_agent.pathStatus == NavMeshPathStatus.PathInvalid)
            {
                return;
            }
            m_agent.Stop(true);
        }

        /// <summary>
        /// Destroys the agent's GameObject; afterwards the getters fall back to their zero or null
        /// results.
        /// </summary>
        public void release()
        {
            m_currentOffLink = null;
            m_playerSprite = null;
            m_roleData = null;
            if (m_agent != null)
            {
                UnityEngine.Object.Destroy(m_agent.gameObject);
                m_agent = null;
            }
        }

        public void move(Vector3 offset)
        {
            if (m_agent != null)
            {
                m_agent.Move(offset);
            }
        }

        public Vector3 getPosition()
        {
            if (m_agent != null)
            {
                Vector3 currentPosition = m_agent.transform.position;
                GameFunction.filterPositionInSyncMode(ref currentPosition);
                return currentPosition;
            }
            return Vector3.zero;
        }

        public Vector3 getDestination()
        {
            if (m_agent != null)
            {
                Vector3 currentDestination = m_agent.destination;
                GameFunction.filterPositionInSyncMode(ref currentDestination);
                return currentDestination;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// On a link, a manual link refreshes the cached component only when the link differs from
        /// the cached one, and any other link type clears the cache. Off a link, the next link
        /// counts only when the agent stands within tolerance of one of its ends and the current
        /// corner lies at the opposite end. For example, standing at startPos while
        /// corners[m_currentDestIndex] equals endPos returns that link for a forward crossing.
        /// </summary>
        public SceneTriggerOffLink getOffLink()
        {
            if (m_agent != null)
            {
                if (m_agent.isOnOffMeshLink)
                {
                    if(m_agent.currentOffMeshLinkData.linkType == OffMeshLinkType.LinkTypeManual)
                    {
                        if (m_currentOffLink == null || !m_currentOffLink.offlink.Equals(m_agent.currentOffMeshLinkData.offMeshLink))
                        {
                            m_currentOffLink = m_agent.currentOffMeshLinkData.offMeshLink.GetComponent<SceneTriggerOffLink>();
                        }
                    }
                    else
                    {
                        m_currentOffLink = null;
                    }
                }
                else
                {
                    if (m_agent.nextOffMeshLinkData.valid)
                    {
                        Vector3 currentPosition = m_agent.transform.position;
                        bool isStartPositionReached = UIWrapperHelper.instance.equalsVector3(currentPosition, m_agent.nextOffMeshLinkData.startPos, OfflinkDistanceInaccuracy);
                        bool isEndPositionReached = UIWrapperHelper.instance.equalsVector3(currentPosition, m_agent.nextOffMeshLinkData.endPos, OfflinkDistanceInaccuracy);
                        if (isStartPositionReached || isEndPositionReached)
                        {
                            // An index past the corners means the current corner cannot be
                            // checked, so no link is reported.
                            if (m_currentDestIndex < m_agent.path.corners.Length)
                            {
                                Vector3 corner = m_agent.path.corners[m_currentDestIndex];
                                if (isStartPositionReached)
                                {
                                    if (UIWrapperHelper.instance.equalsVector3(corner, m_agent.nextOffMeshLinkData.endPos, OfflinkDistanceInaccuracy))
                                    {
                                        m_currentOffLink = m_agent.nextOffMeshLinkData.offMeshLink.GetComponent<SceneTriggerOffLink>();
                                        return m_currentOffLink;
                                    }
                                }
                                if (isEndPositionReached)
                                {
                                    if (UIWrapperHelper.instance.equalsVector3(corner, m_agent.nextOffMeshLinkData.startPos, OfflinkDistanceInaccuracy))
                                    {
                                        m_currentOffLink = m_agent.nextOffMeshLinkData.offMeshLink.GetComponent<SceneTriggerOffLink>();
                                        return m_currentOffLink;
                                    }
                                }
                                m_currentOffLink = null;
                                return m_currentOffLink;
                            }
                            else
                            {
                                m_currentOffLink = null;
                                return m_currentOffLink;
                            }
                        }
                        else
                        {
                            m_currentOffLink = null;
                            return m_currentOffLink;
                        }
                    }
                    else
                    {
                        m_currentOffLink = null;
                        return m_currentOffLink;
                    }
                }
            }
            else
            {
                m_currentOffLink = null;
                return m_currentOffLink;
            }
            return m_currentOffLink;
        }

        /// <summary>
        /// Only records the crossing and its direction; the agent is not moved here.
        /// </summary>
        public void activeCurrentOffLink(int dir)
        {
            m_movingOfflink = true;
            m_currentOffLinkDir = dir;
            return;
        }

        public bool isOfflinkMoving()
        {
            return m_movingOfflink;
        }

        /// <summary>
        /// Needed because automatic link traversal is off; it also ends the crossing state that
        /// moveOn checks.
        /// </summary>
        public void completeCurrentOffLink()
        {
            m_lockOfflink = false;
            if (m_agent != null)
            {
                m_agent.CompleteOffMeshLink();
            }
            m_movingOfflink = false;
        }

        public void lockOfflink()
        {
            m_lockOfflink = true;
        }

        /// <summary>
        /// Warps the agent to the sprite's current position before planning, so the agent is moved
        /// as a side effect. Both branches return true only for a complete path, and a failed warp
        /// gives false.
        /// </summary>
        public bool canMoveTo(Vector3 destination)
        {
            if (m_agent != null)
            {
                NavMeshPath cacheNavMeshPath = new NavMeshPath();
                if (warpPosition(m_playerSprite.getPosition()))
                {
                    if (m_agent.CalculatePath(destination, cacheNavMeshPath))
                    {
                        return cacheNavMeshPath.status == NavMeshPathStatus.PathComplete;
                    }
                    else
                    {
                        return cacheNavMeshPath.status == NavMeshPathStatus.PathComplete;
                    }
                }
            }
            return false;
        }

        public bool isStraightPath(Vector3 destination)
        {
            if (m_agent != null)
            {
                NavMeshHit hit;
                return m_agent.Raycast(destination, out hit);
            }
            return false;
        }

        /// <summary>
        /// Without an agent, hit is left unchanged and false is returned.
        /// </summary>
        public bool findClosestEdgePoint(ref NavMeshHit hit)
        {
            if (m_agent != null)
            {
                return m_agent.FindClosestEdge(out hit);
            }
            return false;
        }

        public bool isMoveEnd()
        {
            return m_isMoveEnd;
        }

        /// <summary>
        /// Prefers the first entry of the explicit list, then the agent's first corner, and falls
        /// back to the agent's current position when either source is empty.
        /// </summary>
        public Vector3 getFirstPosition()
        {
            if (m_agent != null)
            {
                Vector3 position = Vector3.zero;
                if (m_path != null)
                {
                    if (m_path.Count > 0)
                    {
                        position = m_path[0];
                    }
                    else
                    {
                        position = m_agent.transform.position;
                    }
                }
                else
                {
                    if (m_agent.path.corners.Length > 0)
                    {
                        position = m_agent.path.corners[0];
                    }
                    else
                    {
                        position = m_agent.transform.position;
                    }
                }
                GameFunction.filterPositionInSyncMode(ref position);
                return position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Returns the waypoint at m_currentDestIndex and falls back to m_destination when the
        /// index is out of range. For example, with a three-point list and an index of 3, the
        /// result is m_destination.
        /// </summary>
        public Vector3 getNextPosition()
        {
            if (m_agent != null)
            {
                Vector3 position = Vector3.zero;
                if (m_path != null)
                {
                    if (m_currentDestIndex >= 0 && m_currentDestIndex < m_path.Count)
                    {
                        position = m_path[m_currentDestIndex];
                    }
                    else
                    {
                        position = m_destination;
                    }
                }
                else
                {
                    if (m_currentDestIndex >= 0 && m_currentDestIndex < m_agent.path.corners.Length)
                    {
                        position = m_agent.path.corners[m_currentDestIndex];
                    }
                    else
                    {
                        position = m_destination;
                    }
                }
                GameFunction.filterPositionInSyncMode(ref position);
                return position;
            }
            return Vector3.zero;
        }

        /// <summary>
        /// The index is advanced before anything else, and a link crossing in progress is completed
        /// first. In list mode, using up the list calls setDestination with m_nextDestination,
        /// which clears m_path and plans to the final target. In corner mode with four corners, the
        /// index goes 1, 2, 3, 4; at 4 a queued list is adopted through setPath, and otherwise the
        /// move ends.
        /// </summary>
        public void moveOn()
        {
            m_currentDestIndex += 1;
            if (m_agent != null)
            {
                if (m_movingOfflink)
                {
                    completeCurrentOffLink();
                }
                if (m_path != null)
                {
                    if (m_currentDestIndex >= m_path.Count)
                    {
                        setDestination(m_nextDestination);
                    }
                }
                else
                {
                    if (m_currentDestIndex >= m_agent.path.corners.Length)
                    {
                        if (m_nextPath != null)
                        {
                            setPath(m_nextDestination, m_nextPath);
                        }
                        else
                        {
                            m_isMoveEnd = true;
                        }
                    }
                }
            }
            else
            {
                m_isMoveEnd = true;
            }
        }

        public bool hasNextPath()
        {
            return m_nextPath != null;
        }

        /// <summary>
        /// m_nextPath is cleared even when the list is rejected; a null or empty list leaves every
        /// other field unchanged.
        /// </summary>
        public void setPath(Vector3 destination, List<Vector3> path)
        {
            m_nextPath = null;
            if (path == null)
            {
                return;
            }
            if (path.Count <= 0)
            {
                return;
            }
            m_destination = destination;
            if (m_agent != null)
            {
                m_isMoveEnd = false;
                // Starts at 1 because entry 0 is taken as the starting point.
                m_currentDestIndex = 1;
                m_path = path;
            }
        }

        /// <summary>
        /// With a path, the agent first plans only to the path's first point and the list waits in
        /// m_nextPath for moveOn. If that planning fails without a complete path, the list is used
        /// at once. Without a path, a failed and incomplete plan ends the move immediately.
        /// </summary>
        public void setDestination(Vector3 destination, List<Vector3> path = null)
        {
            m_destination = destination;
            m_nextDestination = destination;
            m_path = null;
            m_nextPath = path;
            if (m_agent != null)
            {
                m_isMoveEnd = false;
                m_currentDestIndex = 1;
                if (path != null)
                {
                    // Throws for an empty non-null list, since path[0] is read before any count
                    // check.
                    m_destination = path[0];
                    if (!m_agent.SetDestination(m_destination))
                    {
                        if (m_agent.path.status != NavMeshPathStatus.PathComplete)
                        {
                            setPath(destination, path);
                        }
                    }
                }
                else
                {
                    if (!m_agent.SetDestination(m_destination))
                    {
                        if (m_agent.path.status != NavMeshPathStatus.PathComplete)
                        {
                            m_isMoveEnd = true;
                        }
                    }
                }
            }
        }

        public bool isActivated()
        {
            return m_activated;
        }

        /// <summary>
        /// Picks the link transform that matches m_currentOffLinkDir and falls back to the next
        /// waypoint when no link is cached.
        /// </summary>
        public Vector3 getCurrentOffLinkEndPoint()
        {
            if (m_currentOffLink != null)
            {
                Vector3 endPoint = Vector3.zero;
                if (m_currentOffLinkDir == 0)
                {
                    endPoint = m_currentOffLink.offlink.endTransform.position;
                }
                else
                {
                    endPoint = m_currentOffLink.offlink.startTransform.position;
                }
                GameFunction.filterPositionInSyncMode(ref endPoint);
                return endPoint;
            }
            return getNextPosition();
        }

        /// <summary>
        /// Returns null before initGameAgent and after release.
        /// </summary>
        public GameObject getVisualObject()
        {
            if (m_agent != null)
            {
                return m_agent.gameObject;
            }
            return null;
        }

        public NavMeshAgent getNavMeshAgent()
        {
            return m_agent;
        }
    }
}
