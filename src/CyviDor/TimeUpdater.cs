/*
 * Measures elapsed time against a delay followed by a duration and turns it into a 0–1 progress.
 * updateTime adds each frame's delta and marks the timer as started. getTimePercent reports 0
 * during the delay, a linear fraction during the duration, and 1 once the total is reached.
 * isTimeUp can only become true after the first update.
 */
using UnityEngine;

namespace CyviDor
{
    public class TimeUpdater
    {
        protected float m_time = 0;
        protected float m_delay = 0;
        protected float m_timeCount = 0;
        protected bool m_timeStart = false;

        public TimeUpdater() { }   
     
        public void setTime(float time)
        {
            m_time = time; 
        }

        public void setDelay(float delay)
        {
            m_delay = Mathf.Max(0, delay);
        }

        protected float getTotalTime()
        {
            return m_delay + m_time;
        }

        /// <summary>
        /// Example: delay 1, time 2, count 2 gives (2 − 1) / 2 = 0.5. With a zero duration, the
        /// total equals the delay, so progress jumps from 0 to 1 when the delay ends.
        /// </summary>
        public float getTimePercent()
        {
            if (m_timeCount < m_delay)
            {
                return 0;
            }

            if (m_timeCount >= getTotalTime())
            {
                return 1;
            }

            if (m_time <= 0)
            {
                return 0;
            }

            return (m_timeCount - m_delay) / m_time;
        }

        public bool isTimeStart()
        {
            return m_timeStart;
        }

        /// <summary>
        /// Before the first update this is always true; after it, the total of delay and duration
        /// must be positive.
        /// </summary>
        public bool isTimeAvailable()
        {
            return !isTimeStart() || getTotalTime() > 0;
        }
        
        public bool isTimeUp()
        {
            return isTimeStart() && m_timeCount >= getTotalTime();
        }

        public virtual void reset()
        {
            m_timeStart = false;
            m_time = 0;
            m_timeCount = 0;
            m_delay = 0;
        }

        public void updateTime(float deltaTime)
        {
            m_timeStart = true;

            // Once the total is reached, further deltas are ignored, so the count overshoots by at
            // most one delta: with a total of 1 and steps of 0.3, it stops at 1.2.
            if (m_timeCount >= getTotalTime())
            {
                return;
            }

            m_timeCount += deltaTime;
        }

        public void updateTimeToEnd()
        {
            m_timeStart = true;
            m_timeCount = getTotalTime();
        }
    }
}
