/*
 * Tweens a Vector3 in one of three modes chosen by calculateValue. If roundLimit was set in the
 * constructor, it treats components as angles in degrees and goes the short way around when start
 * and end differ by more than 180. Otherwise, after setHandles, it blends through two handle
 * points. Otherwise it lerps in a straight line. roundLimit takes precedence over the handles.
 * reset turns the handle mode off but keeps roundLimit.
 */
using UnityEngine;

namespace CyviDor
{
    public class Vector3Updater : ValueUpdater<Vector3>
    {
        private bool m_roundLimit = false;
        private bool m_useHandles = false;
        private Vector3 m_leftHandle = Vector3.zero;
        private Vector3 m_rightHandle = Vector3.zero;

        public Vector3Updater(bool roundLimit = false) 
        {
            m_roundLimit = roundLimit;
        }

        protected override Vector3 calculateValue(Vector3 toVal, float percent)
        {
            if (m_roundLimit)
            {
                // Axes whose difference is 180 or less keep this plain lerp; only wider axes are
                // recomputed below.
                Vector3 vRestult = Vector3.Lerp(m_from, toVal, percent);
                Vector3 vLeft = m_from;
                Vector3 vRight = toVal;

                // Example: from.x 350, to.x 10. The difference of 340 exceeds 180, and 350 > 180
                // becomes −10, so the halfway point is 0 instead of 180. Only one shift applies
                // per axis, and the start is tested before the end.
                if (Mathf.Abs(vLeft.x - vRight.x) > 180f)
                {
                    if (vLeft.x < 0f)
                    {
                        vLeft.x += 360f;
                    }
                    else if (vLeft.x > 180f)
                    {
                        vLeft.x -= 360f;
                    }
                    else if (vRight.x < 0f)
                    {
                        vRight.x += 360f;
                    }
                    else if (vRight.x > 180f)
                    {
                        vRight.x -= 360f;
                    }

                    // The result can leave the 0–360 range. From −90 to 170, the start becomes 270
                    // and the halfway point is 220.
                    vRestult.x = Mathf.Lerp(vLeft.x, vRight.x, percent);
                }

                // Same shift rule as the x axis, applied to y.
                if (Mathf.Abs(vLeft.y - vRight.y) > 180f)
                {
                    if (vLeft.y < 0f)
                    {
                        vLeft.y += 360f;
                    }
                    else if (vLeft.y > 180f)
                    {
                        vLeft.y -= 360f;
                    }
                    else if (vRight.y < 0f)
                    {
                        vRight.y += 360f;
                    }
                    else if (vRight.y > 180f)
                    {
                        vRight.y -= 360f;
                    }

                    vRestult.y = Mathf.Lerp(vLeft.y, vRight.y, percent);
                }

                // Same shift rule as the x axis, applied to z.
                if (Mathf.Abs(vLeft.z - vRight.z) > 180f)
                {
                    if (vLeft.z < 0f)
                    {
                        vLeft.z += 360f;
                    }
                    else if (vLeft.z > 180f)
                    {
                        vLeft.z -= 360f;
                    }
                    else if (vRight.z < 0f)
                    {
                        vRight.z += 360f;
                    }
                    else if (vRight.z > 180f)
                    {
                        vRight.z -= 360f;
                    }

                    vRestult.z = Mathf.Lerp(vLeft.z, vRight.z, percent);
                }

                return vRestult;
            }
            else if (m_useHandles)
            {
                // At percent 0 this returns m_from and at 1 toVal. At 0.5 it returns the average
                // of start, both handles and target: (from + lh + rh + to) / 4.
                Vector3 vLeft = Vector3.Lerp(m_from, m_leftHandle, percent);
                Vector3 vRight = Vector3.Lerp(m_rightHandle, toVal, percent);
                return Vector3.Lerp(vLeft, vRight, percent);
            }
            else
            {
                return Vector3.Lerp(m_from, toVal, percent);
            }
        }

        public override void reset()
        {
            base.reset();
            m_useHandles = false;
        }

        /// <summary>
        /// Handle mode stays on for later motions until reset clears it; set it again after each
        /// reset.
        /// </summary>
        public void setHandles(Vector3 lh, Vector3 rh)
        {
            m_useHandles = true;
            m_leftHandle = lh;
            m_rightHandle = rh;
        }

        /// <summary>
        /// Uses UtilityFunction.equalsVector3 instead of the boxed Equals in the base class.
        /// </summary>
        protected override bool isFromEqualsTo()
        {
            return UtilityFunction.equalsVector3(m_from, m_to);
        }
    }
}
