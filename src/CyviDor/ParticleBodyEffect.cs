/*
 * Drives the particle systems under this object so they track a follow target's position and
 * rotation, mirroring the rotation when facing left. OnEnable finds the child systems once and
 * requests a restart, and the next LateUpdate restarts every system from a clean state. Each
 * LateUpdate then compares the global EffectState.paused flag with its own m_paused. It pauses or
 * resumes the systems only when this object has no parent. Only after that does it copy the
 * target's transform.
 */
using UnityEngine;

namespace CyviDor
{
    class ParticleBodyEffect : MonoBehaviour
    {
        /// <summary>
        /// Transform whose position and rotation are copied every LateUpdate; nothing is tracked
        /// while it is null.
        /// </summary>
        protected Transform m_tFollowTarget = null;

        public Transform followTarget
        {
            set
            {
                m_tFollowTarget = value;
            }
        }

        protected bool m_bFaceLeft = false;
        public bool bFaceLeft
        {
            set 
            {
                m_bFaceLeft = value;
            }
        }

        /// <summary>
        /// Chooses which of the two mirror formulas updateTargetPosition uses when m_bFaceLeft is
        /// set.
        /// </summary>
        public bool m_bDirectionX = true;
        private Vector3 targetAngle;

        private ParticleSystem[] aParticles;
        private int nParticlesCount = 0;
        private bool bInit = false;
        void LateUpdate()
        {
            if (!bInit)
            {
                bInit = true;
                // Simulate(0), Stop, Clear and Play in that order wipe any particles left from a
                // previous use, so each system starts empty after a re-enable.
                for (int i = 0; i < nParticlesCount; i++)
                {
                    aParticles[i].Simulate(0);
                    aParticles[i].Stop();
                    aParticles[i].Clear();
                    aParticles[i].Play();
                }
            }
            // While the global flag is set, this returns before tracking. A parented object skips
            // the pause() call and keeps emitting. Once the flag clears, a parented object that is
            // still marked paused tracks again but is not resumed.
            if (m_paused)
            {
                if (EffectState.paused)
                {
                    return;
                }
                else
                {
                    if (transform.parent == null)
                    {
                        resume();
                    }
                }
            }
            else
            {
                if (EffectState.paused)
                {
                    if (transform.parent == null)
                    {
                        pause();
                    }
                    return;
                }
            }

            if (gameObject.activeSelf)
            {
                updateTargetPosition();
            }
        }

        public void updateTargetPosition()
        {
            if (m_tFollowTarget != null)
            {
                if (m_bFaceLeft)
                {
                    targetAngle = m_tFollowTarget.rotation.eulerAngles;

                    // Mirrors by negating yaw and roll: a target at (10, 30, 5) gives (10, -30,
                    // -5).
                    if (m_bDirectionX)
                    {
                        transform.rotation = Quaternion.Euler(targetAngle.x, -targetAngle.y, -targetAngle.z);
                    }
                    else
                    {
                        // Reflects yaw around 180 instead: a target at (10, 30, 5) gives (10, 150,
                        // 5).
                        transform.rotation = Quaternion.Euler(targetAngle.x, 180.0f - targetAngle.y, targetAngle.z);
                    }
                }
                else
                {
                    transform.rotation = m_tFollowTarget.rotation;
                }
                transform.position = m_tFollowTarget.position;
            }
        }

        void OnEnable()
        {
            // The child search runs only while the count is zero, so an object with no particle
            // systems searches again on every enable.
            if (nParticlesCount == 0)
            {
                aParticles = gameObject.GetComponentsInChildren<ParticleSystem>();
                nParticlesCount = aParticles.Length;
            }
            bInit = false;
            m_paused = false;
        }

        /// <summary>
        /// Cleared by OnEnable, so a re-enabled effect always starts unpaused.
        /// </summary>
        public bool m_paused = false;

        public void pause()
        {
            // pause and resume return early when already in the requested state, so repeated calls
            // do not re-pause or restart the systems.
            if (m_paused)
            {
                return;
            }
            m_paused = true;
            for (int i = 0; i < nParticlesCount; i++)
            {
                aParticles[i].Pause();
            }
        }

        public void resume()
        {
            if (!m_paused)
            {
                return;
            }
            m_paused = false;
            for (int i = 0; i < nParticlesCount; i++)
            {
                aParticles[i].Play();
            }
        }
    }
}
