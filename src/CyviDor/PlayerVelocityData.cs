/*
 * Holds a velocity, an acceleration and an optional time limit, and steps the velocity forward
 * each time updateTime is called with a frame delta. With a positive total time, the run time is
 * clamped so the last step applies only the time that remains. With a total time of zero or less,
 * the motion never ends.
 */
using UnityEngine;


namespace CyviDor
{
    /// <summary>
    /// Missile Updater velocity update class.
    /// </summary>
    public class PlayerVelocityData 
    {
        public Vector3 velocoty;
        public Vector3 accelerationSpeed;
        public float m_friction = 0;
        public float m_totalTime;
        public float m_runTime;
        public float m_deltaTime;

        public PlayerVelocityData(Vector3 v, Vector3 a, float frcition = 0, float totalTime = 0)
        {
            velocoty = v;
            accelerationSpeed = a;
            m_friction = frcition;
            m_totalTime = totalTime;
            m_runTime = 0;
        }
        /// <summary>
        /// 根据加速度和横向附加加速度更新速度，有总时长时超出部分不计。
        /// </summary>
        public void updateTime(float deltaTime, float appaenda, bool antiacc = false)
        {
            if (m_totalTime > 0)
            {
                if(m_runTime >= m_totalTime)
                {
                    return;
                }
                m_runTime += deltaTime;
                if (m_runTime > m_totalTime)
                {
                    // This trims the step to what was left: with a total of 1.0, a run time of 0.9
                    // and a delta of 0.2, the run time becomes 1.1 and the step becomes 0.1.
                    deltaTime -= m_runTime - m_totalTime;
                }
            }
            else
                m_runTime += deltaTime;
            // antiacc skips the stored acceleration but not the extra X term below.
            if (Vector3.zero != accelerationSpeed && !antiacc)
            {
                velocoty += accelerationSpeed * deltaTime;
            }

            if (appaenda != 0)
            {
                velocoty.x += appaenda * deltaTime;
            }
            m_deltaTime = deltaTime;
        }

        public bool isEnd()
        {
            if (m_totalTime > 0 && m_runTime >= m_totalTime)
                return true;

            return false;
        }
    }
}
