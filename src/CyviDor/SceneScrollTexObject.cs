/*
 * Scrolls a renderer's main texture by shifting its offset on each global timer tick while a
 * motion plays. The SceneObject motion hooks start and stop the scroll, and startScroll registers
 * this object with GlobalTimer until stopScroll removes it. Each tick adds scrollSpeed to the
 * offset, or subtracts it when reversed. The style then decides the outcome: Loop runs until
 * stopped, PingPong flips direction at the ends, and any other style stops itself once both axes
 * reach an end.
 */
using UnityEngine;

namespace CyviDor
{
    public class SceneScrollTexObject : SceneObject, IGlobalTimerEventListener
    {
        /// <summary>
        /// Offset change per timer tick, not per second; an axis with speed 0 never moves and
        /// counts as finished.
        /// </summary>
        public Vector2 scrollSpeed = Vector2.zero;
        public UITweener.Style scrollStyle = UITweener.Style.Loop;

        protected Material m_material;
        protected Vector2 m_scrollOffset = Vector2.zero;

        protected override void onStartInner()
        {
            base.onStartInner();

            // The material is fetched once; startScroll does nothing until it exists.
            if (m_material == null)
            {
                m_material = renderer.material;
            }
        }

        public override MotionType motionType
        {
            get
            {
                return MotionType.Scroll;
            }
        }

        protected override void onStartMotionInner(bool reverse = false, bool skip = false)
        {
            startScroll(reverse, skip);
        }

        protected override void onStopMotionInner()
        {
            stopScroll();
        }

        protected override void onClearMotionInner()
        {
            stopScroll();
        }

        protected void startScroll(bool reverse = false,  bool skip = false)
        {
            if (m_material == null)
            {
                return;
            }

            // Prevents registering the timer listener a second time.
            if (m_isPlaying)
            {
                return;
            }

            m_isPlaying = true;
            m_reverse = reverse;
            resetScrollOffset();
            GlobalTimer.getInstance().addGlobalTimerEventListener(this);
        }

        protected void stopScroll()
        {
            if (!m_isPlaying)
            {
                return;
            }

            m_isPlaying = false;
            // Keeps a PingPong direction flip from carrying over into the next run.
            m_reverse = reverseOnStart;
            GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
        }

        protected void resetScrollOffset()
        {
            // Each moving axis starts at the end it moves away from: forward, a positive speed
            // starts at 0 and a negative one at 1; reversed, these swap. An axis with zero speed
            // keeps its previous offset.
            if (m_reverse)
            {
                if (scrollSpeed.x > 0f)
                {
                    m_scrollOffset.x = 1f;
                }
                else
                if (scrollSpeed.x < 0f)
                {
                    m_scrollOffset.x = 0f;
                }

                if (scrollSpeed.y > 0f)
                {
                    m_scrollOffset.y = 1f;
                }
                else
                if (scrollSpeed.y < 0f)
                {
                    m_scrollOffset.y = 0f;
                }
            }
            else
            {
                if (scrollSpeed.x > 0f)
                {
                    m_scrollOffset.x = 0f;
                }
                else
                if (scrollSpeed.x < 0f)
                {
                    m_scrollOffset.x = 1f;
                }

                if (scrollSpeed.y > 0f)
                {
                    m_scrollOffset.y = 0f;
                }
                else
                if (scrollSpeed.y < 0f)
                {
                    m_scrollOffset.y = 1f;
                }
            }

            setTextureOffset(m_scrollOffset);
        }

        protected bool updateScrollOffset()
        {
            if (m_reverse)
            {
                m_scrollOffset -= scrollSpeed;
            }
            else
            {
                m_scrollOffset += scrollSpeed;
            }

            if (DebugInfo.DEBUG)
            {
                DebugInfo.Log(m_scrollOffset);
            }
            // Loop never clamps or finishes, so the offset keeps growing for as long as the
            // listener stays registered.
            if (scrollStyle == UITweener.Style.Loop)
            {
                return false;
            }

            bool xFinished = false;
            bool yFinished = false;
            // An axis counts as decreasing when exactly one of m_reverse and negative speed holds.
            // For example, speed.x -0.01 clamps at 0 going forward but at 1 when reversed.
            xFinished = scrollSpeed.x == 0f || isValueFinished(ref m_scrollOffset.x, m_reverse != (scrollSpeed.x < 0f));
            yFinished = scrollSpeed.y == 0f || isValueFinished(ref m_scrollOffset.y, m_reverse != (scrollSpeed.y < 0f));

            if (scrollStyle == UITweener.Style.PingPong)
            {
                // 来回，只能即时变更播放方向
                if (xFinished && yFinished)
                {
                    m_reverse = !m_reverse;
                }
                return false;
            }

            // Any other style finishes only when both axes sit at their end.
            return xFinished && yFinished;
        }

        /// <summary>
        /// Clamps inVal to 0 when decreasing or to 1 when increasing, and reports whether it has
        /// reached that bound.
        /// </summary>
        protected bool isValueFinished(ref float inVal, bool reverse)
        {
            bool valueFinished = false;
            if (reverse)
            {
                if (inVal < 0f)
                {
                    inVal = 0f;
                }
                valueFinished = inVal <= 0f;
            }
            else
            {
                if (inVal > 1f)
                {
                    inVal = 1f;
                }
                valueFinished = inVal >= 1f;
            }
            return valueFinished;
        }

        protected void setTextureOffset(Vector2 offset)
        {
            m_material.SetTextureOffset("_MainTex", offset);
        }

        #region IGlobalTimerEventListener
        public bool onGlobalTimerEvent(GlobalTimerParam param)
        {
            bool updateFinished = updateScrollOffset();
            setTextureOffset(m_scrollOffset);

            // The clamped offset is applied before stopping, so the texture rests exactly at the
            // end.
            if (updateFinished)
            {
                // 停止
                stopScroll();
            }
            return false;
        }
        #endregion
    }
}
