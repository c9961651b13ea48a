/*
 * Moves a point along a polyline of waypoints and reports progress as the fraction of total path
 * length covered. Each axis moves toward the next waypoint independently, at its own speed per
 * second. Callers build the route with addPoint or setPoint, plus optional per-segment speed
 * additives and delays. They then call reset to place the point on the first waypoint and call
 * update each frame until isComplete. When additives are enabled they accelerate m_speed, which
 * m_minSpeed floors per axis. Delays are stored, but isDelayComplete always returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CyviDor
{
    public class RouteUpdater
    {
        /// <summary>
        /// m_currentCache is the moving position; m_currentIndex is the last waypoint it reached,
        /// and it equals or exceeds the waypoint count once the route is finished.
        /// </summary>
        List<Vector3> m_routes = new List<Vector3>();
        Vector3 m_currentCache = Vector3.zero;
        int m_currentIndex = 0;
        bool m_updating = false;

        /// <summary>
        /// Units per second per axis. Additives change it in place, and neither reset nor clear
        /// restores it.
        /// </summary>
        Vector3 m_speed = Vector3.zero;
        Vector3 m_minSpeed = Vector3.zero;
        List<Vector3> m_speedAdditives = new List<Vector3>();
        List<float> m_delays = new List<float>();
        bool m_useSpeedAdditive = false;
        public bool useSpeedAdditive
        {
            get { return m_useSpeedAdditive; }
            set { m_useSpeedAdditive = value; }
        }
        public void setSpeed(Vector3 value)
        {
            m_speed = value;
        }
        public void setMinSpeed(Vector3 value)
        {
            m_minSpeed = value;
        }

        public void addSpeedAdditive(Vector3 speed)
        {
            m_speedAdditives.Add(speed);
        }

        /// <summary>
        /// A negative index is ignored; a larger index pads with zero vectors first. Example: index
        /// 3 on an empty list adds three zeros, then stores the value at index 3. setDelay and
        /// setPoint pad the same way.
        /// </summary>
        public void setSpeedAdditive(int index, Vector3 speed)
        {
            if (index < 0) return;

            while (index >= m_speedAdditives.Count)
            {
                addSpeedAdditive(Vector3.zero);
            }

            m_speedAdditives[index] = speed;
        }

        public void addDelay(float delay)
        {
            m_delays.Add(delay);
        }

        public void setDelay(int index, float delay)
        {
            if (index < 0) return;

            while (index >= m_delays.Count)
            {
                addDelay(0);
            }
            m_delays[index] = delay;
        }


        public void addPoint(Vector3 point)
        {
            m_routes.Add(point);
        }

        /// <summary>
        /// Padding points are real waypoints at the origin, so they add their distance from the
        /// origin to the route length.
        /// </summary>
        public void setPoint(int index ,Vector3 point)
        {
            if (index < 0) return;

            while (index >= m_routes.Count)
            {
                addPoint(Vector3.zero);
            }

            m_routes[index] = point;
        }

        /// <summary>
        /// Leaves m_currentIndex and m_currentCache as they were, so call reset after rebuilding
        /// the route.
        /// </summary>
        public void clear()
        {
            m_routes.Clear();
            m_speedAdditives.Clear();
            m_delays.Clear();
        }

        /// <summary>
        /// On an empty route only the index is reset; the cached position is left unchanged.
        /// </summary>
        public void reset()
        {
            if (m_routes.Count > 0)
            {
                m_currentCache = m_routes[0];
            }
            m_currentIndex = 0;
        }

        public float update(float deltaTime)
        {
            // With fewer than two waypoints there is no segment to travel, so this returns 1
            // without moving.
            if (m_routes.Count <= 0)
            {
                return 1.0f;
            }

            if (m_routes.Count <= 1)
            {
                return 1.0f;
            }
            float currentPercent = 0;

            int nextIndex = m_currentIndex + 1;

            if(nextIndex < m_routes.Count)
            {
                Vector3 target = m_routes[nextIndex];
                // A squared distance of 0.00001 (about 0.003 units) counts as arrival.
                if (Vector3.SqrMagnitude(m_currentCache - target) > 0.00001f)
                {

                    // Each axis steps at most deltaTime times its speed. Example: speed.x 2,
                    // deltaTime 0.5, moving from x 0 toward 3 gives x 1. With equal axis speeds,
                    // the shorter axis of a diagonal segment arrives first, so the motion bends.
                    m_currentCache.x = Mathf.MoveTowards(m_currentCache.x, target.x, deltaTime * m_speed.x);
                    m_currentCache.y = Mathf.MoveTowards(m_currentCache.y, target.y, deltaTime * m_speed.y);
                    m_currentCache.z = Mathf.MoveTowards(m_currentCache.z, target.z, deltaTime * m_speed.z);

                    // The additive is picked by the current segment index; segments past the end
                    // of the list get no acceleration.
                    if (m_useSpeedAdditive && m_speedAdditives.Count > 0 && m_currentIndex < m_speedAdditives.Count)
                    {

                        Vector3 speedAdditiveValue = Vector3.zero;

                        if (m_currentIndex < m_speedAdditives.Count)
                        {
                            speedAdditiveValue = m_speedAdditives[m_currentIndex];
                        }
                        else
                        {
                            speedAdditiveValue = m_speedAdditives[m_speedAdditives.Count - 1];
                        }

                        // The additive acts as an acceleration. Example: speed.x 2, additive -4,
                        // deltaTime 0.5 gives 0, which is then raised to m_minSpeed.x.
                        m_speed.x += speedAdditiveValue.x * deltaTime;
                        m_speed.y += speedAdditiveValue.y * deltaTime;
                        m_speed.z += speedAdditiveValue.z * deltaTime;

                        if (m_speed.x < m_minSpeed.x) m_speed.x = m_minSpeed.x;
                        if (m_speed.y < m_minSpeed.y) m_speed.y = m_minSpeed.y;
                        if (m_speed.z < m_minSpeed.z) m_speed.z = m_minSpeed.z;
                    }

                    // Arrival is tested after the move, so the index advances in the same frame
                    // the waypoint is reached.
                    if (Vector3.SqrMagnitude(m_currentCache - target) < 0.00001f)
                    {
                        if (isDelayComplete(m_currentIndex, deltaTime))
                            m_currentIndex++;
                    }
                }
                else
                {
                    // Already on the target, for example after two equal consecutive waypoints, so
                    // the index advances without moving.
                    if (isDelayComplete(m_currentIndex, deltaTime))
                        m_currentIndex++;
                }
                currentPercent = getRoutePercent();
            }
            else
            {
                // At the last waypoint this returns 1 and moves the index to the count, which
                // makes isComplete true. Later calls keep returning 1.
                currentPercent = 1.0f;
                if (isDelayComplete(m_currentIndex, deltaTime))
                    m_currentIndex++;
            }
            return currentPercent;
        }

        /// <summary>
        /// Ignores both arguments, so no stored delay ever holds a segment back.
        /// </summary>
        protected bool isDelayComplete(int index,float deltaTime)
        {
            return true;
        }


        public float getRoutePercent()
        {
            float currentDistance = getCurrentDistance();
            float totalDistance = getTotalDistance();

            // A zero-length route, such as one whose waypoints are all equal, reports 0 rather
            // than dividing by zero.
            if (totalDistance <= 0)
            {
                return 0;
            }
            else
            {
                return currentDistance / totalDistance;
            }
        }

        /// <summary>
        /// Sums the segment lengths up to the current waypoint, then adds the distance from it to
        /// the moving point. Example: waypoints (0,0,0), (3,0,0), (3,4,0), index 1, position
        /// (3,2,0) gives 3 + 2 = 5 of a total of 7.
        /// </summary>
        public float getCurrentDistance()
        {
            if (m_routes.Count > 0)
            {
                // Past the end, the full length is returned, so the progress fraction becomes
                // exactly 1.
                if (m_currentIndex >= m_routes.Count)
                {
                    return getTotalDistance();
                }
                else
                {
                    float result = 0;
                    for (int i = 0; i <= m_currentIndex; ++i)
                    {
                        if (i > 0)
                        {
                            result += Vector3.Distance(m_routes[i], m_routes[i - 1]);
                        }
                    }
                    result += Vector3.Distance(m_routes[m_currentIndex], m_currentCache);
                    return result;
                }
            }
            return 0;
        }

        public float getTotalDistance()
        {
            if (m_routes.Count > 0)
            {
                float result = 0;
                int nCount = m_routes.Count;
                for (int i = 0; i < nCount; ++i)
                {
                    if (i > 0)
                    {
                        result += Vector3.Distance(m_routes[i], m_routes[i - 1]);
                    }
                }
                return result;
            }
            return 0;
        }

        public bool isComplete()
        {
            return m_currentIndex >= m_routes.Count;
        }

    }
}
