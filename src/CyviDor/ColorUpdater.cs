/*
 * Tweens a Color from the stored start to a target by interpolating each channel on its own.
 * Whether start and end are equal is decided by UtilityFunction.equalsColor instead of exact
 * comparison.
 */
using UnityEngine;

namespace CyviDor
{
    public class ColorUpdater : ValueUpdater<Color>
    {
        public ColorUpdater() { }

        /// <summary>
        /// r, g, b and a each use Mathf.Lerp, which clamps percent to 0–1.
        /// </summary>
        protected override Color calculateValue(Color toVal, float percent)
        {
            return new Color()
            {
                a = Mathf.Lerp(m_from.a, toVal.a, percent),
                r = Mathf.Lerp(m_from.r, toVal.r, percent),
                g = Mathf.Lerp(m_from.g, toVal.g, percent),
                b = Mathf.Lerp(m_from.b, toVal.b, percent)
            };
        }

        protected override bool isFromEqualsTo()
        {
            return UtilityFunction.equalsColor(m_from, m_to);
        }
    }
}
