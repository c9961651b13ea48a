/*
 * Tweens one float from the stored start to a target with Mathf.Lerp, and counts exactly equal
 * start and end as no motion.
 */
using UnityEngine;

namespace CyviDor
{
    public class FloatUpdater : ValueUpdater<float>
    {
        public FloatUpdater() { }

        protected override float calculateValue(float toVal, float percent)
        {
            return Mathf.Lerp(m_from, toVal, percent);
        }

        protected override bool isFromEqualsTo()
        {
            return m_from == m_to;
        }
    }
}
