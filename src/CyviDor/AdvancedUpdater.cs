/*
 * Adds an easing curve and an untyped payload to the delay-and-duration timer it extends. Callers
 * choose a curve with setMethod and advance the clock with update. Derived value updaters pass the
 * 0–1 timer progress through sample before they interpolate. The payload is stored as object and
 * read back through typed getters, which return false, 0 or an empty string when the stored type
 * does not match. reset clears the payload together with the timer state.
 */
using UnityEngine;

namespace CyviDor
{
    public class AdvancedUpdater : TimeUpdater
    {
        /// <summary>
        /// Null means no payload is set, which is what hasParam tests; reset returns it to null.
        /// </summary>
        protected object m_param = null;
        /// <summary>
        /// Holds the enum's default value until setMethod is called; sample leaves the progress
        /// linear for any method it does not list.
        /// </summary>
        protected UITweener.Method m_method;

        public AdvancedUpdater() { }

        public void setMethod(UITweener.Method value) 
        {
            m_method = value;
        }

        public bool hasParam() 
        {
            return m_param != null; 
        }

        public void setParam(object value) 
        { 
            m_param = value; 
        }

        public object getParam()
        { 
            return m_param;
        }

        /// <summary>
        /// True for a boxed bool true or a boxed int of exactly 1; a boxed int 2, a string or null
        /// all give false.
        /// </summary>
        public bool getParamBool() 
        {
            if (m_param is bool)
            {
                return (bool)m_param;
            }
            else if (m_param is int)
            {
                return ((int)m_param) == 1;
            }

            return false;
        }

        /// <summary>
        /// Matches only a boxed int, so a boxed float 2.5 returns 0 rather than 2.
        /// </summary>
        public int getParamInt() 
        {
            if (m_param is int)
            {
                return (int)m_param;
            }

            return 0;
        }

        /// <summary>
        /// A boxed int 3 also returns 0 here, because a boxed int does not pass the float type
        /// test.
        /// </summary>
        public float getParamFloat() 
        {
            if (m_param is float)
            {
                return (float)m_param;
            }

            return 0;
        }

        public string getParamString() 
        {
            if (m_param is string)
            {
                return (string)m_param;
            }

            return string.Empty;
        }

        public override void reset()
        {
            base.reset();
            m_param = null;
        }

        /// <summary>
        /// Returns at once when the time is up, so calls after the end leave the clock where it
        /// stopped.
        /// </summary>
        public void update(float vDeltaTime)
        {
            if (isTimeUp())
            {
                return;
            }

            updateTime(vDeltaTime);

            float vPercent = getTimePercent();

            vPercent = sample(vPercent);
        }

        /// <summary>
        /// The input is clamped to 0–1 first, and every curve keeps 0 at 0 and 1 at 1. At t = 0.5,
        /// EaseIn gives 1 − sin(π/4) ≈ 0.293 and EaseOut gives sin(π/4) ≈ 0.707. At t = 0.25,
        /// EaseInOut gives 0.25 − 1/(2π) ≈ 0.091. BounceOut mirrors BounceLogic around the
        /// midpoint.
        /// </summary>
        protected float sample(float percent)
        {
            float vVal = Mathf.Clamp01(percent);

            if (m_method == UITweener.Method.EaseIn)
            {
                vVal = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - vVal));
            }
            else if (m_method == UITweener.Method.EaseOut)
            {
                vVal = Mathf.Sin(0.5f * Mathf.PI * vVal);
            }
            else if (m_method == UITweener.Method.EaseInOut)
            {
                vVal -= Mathf.Sin(vVal * 2f * Mathf.PI) / (2f * Mathf.PI);
            }
            else if (m_method == UITweener.Method.BounceIn)
            {
                vVal = BounceLogic(vVal);
            }
            else if (m_method == UITweener.Method.BounceOut)
            {
                vVal = 1f - BounceLogic(1f - vVal);
            }

            return vVal;
        }

        /// <summary>
        /// Piecewise curve in four ranges, each a parabola offset from a constant. At val = 0.5 the
        /// second branch applies: n2 = −0.045454, and 7.5625 × 0.002066 + 0.75 ≈ 0.7656.
        /// </summary>
        private float BounceLogic(float val)
        {
            if (val < 0.363636f)
            {
                val = 7.5685f * val * val;
            }
            else if (val < 0.727272f)
            {
                float n1 = 7.5625f;
                float n2 = val - 0.545454f;
                // Setting val to n2 turns the next line into n1·n2², a parabola whose lowest point
                // is the branch's added constant.
                val = n2;
                val = (n1 * n2 * val) + 0.75f;
            }
            else if (val < 0.90909f)
            {
                float n1 = 7.5625f;
                float n2 = val - 0.818181f;
                val = n2;
                val = (n1 * n2 * val) + 0.9375f;
            }
            else
            {
                float n1 = 7.5625f;
                float n2 = val - 0.9545454f;
                val = n2;
                val = (n1 * n2 * val) + 0.984375f;
            }

            return val;
        }
    }
}
