/*
 * Tracks a press and the drag that follows it against a rectangle marked by two objects, top-left
 * and bottom-right. NGUI calls OnPress and OnDrag on this component. On press down, the corners'
 * world positions are captured and listeners get onPress. During the drag, onMove is sent only
 * when the pointer crosses the rectangle's border, and on release onRelease reports whether the
 * pointer was last inside.
 */
using UnityEngine;

namespace CyviDor
{
    public class UIPressWrapper : UIEventWrapper<IUIPressWrapperEventListener>
    {
        public GameObject m_spTL;
        public GameObject m_spBR;

        private bool m_isPress = false;
        private bool m_isInRange = false;
        private Vector3 m_globalPosTopLeft;
        private Vector3 m_globalPosBottomRight;
        private string m_buttonKey = string.Empty;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_spTL, false, destroy, true);
            m_spTL = null;
            UIWrapperHelper.instance.dispose(m_spBR, false, destroy, true);
            m_spBR = null;
        }

        public string buttonKey
        {
            get{return m_buttonKey;}
            set{m_buttonKey = value;}
        }

        protected override void onInitWrapper()
        {
            m_globalPosTopLeft = new Vector3();
            m_globalPosBottomRight = new Vector3();
        }

        /// <summary>
        /// Clears the press state and the corner positions. A press already in progress will then
        /// send no release.
        /// </summary>
        public void reset()
        {
            m_isPress = false;
            m_isInRange = false;
            m_globalPosTopLeft = Vector3.zero;
            m_globalPosBottomRight = Vector3.zero;
        }

        private void OnPress(bool isPressed)
        {
            if (!m_isPress && isPressed)
            {
                m_isPress = true;
                // A press starts out counted as inside, so onPress always reports true.
                m_isInRange = true;

                Vector3 mouseDownPos = transform.position;
                Vector3 mouseClickPs = UIRootWrapper.instance.getMouseClickUIPositionGlobal();

                // The corners are read at press time, so moving the markers during a drag has no
                // effect until the next press.
                m_globalPosTopLeft = m_spTL.transform.position;
                m_globalPosBottomRight = m_spBR.transform.position;

                iterateListener(notifyPress);
            }
            else if (m_isPress && !isPressed)
            {
                // m_isInRange keeps its last value from the drag, so onRelease tells whether the
                // pointer ended inside.
                m_isPress = false;
                iterateListener(notifyRelease);
            }
        }

        private void OnDragStart()
        {
        }

        /// <summary>
        /// Updates m_isInRange from the pointer's global UI position and returns true only when
        /// that flag changed. Inside means x lies between the top-left x and the bottom-right x,
        /// and y lies between the bottom-right y and the top-left y, with y growing upward. Points
        /// on the border count as inside.
        /// </summary>
        private bool isInRange()
        {
            Vector3 mouseClickPs = UIRootWrapper.instance.getMouseClickUIPositionGlobal();
            bool isInRange = m_isInRange;
            if (mouseClickPs.x < m_globalPosTopLeft. x)
            {
                m_isInRange = false;
                if (isInRange != m_isInRange)
                {
                    return true;
                }
                return false;
            }
            if (mouseClickPs.x > m_globalPosBottomRight.x)
            {
                m_isInRange = false;
                if (isInRange != m_isInRange)
                {
                    return true;
                }
                return false;
            }
            if (mouseClickPs.y >  m_globalPosTopLeft.y)
            {
                m_isInRange = false;
                if (isInRange != m_isInRange)
                {
                    return true;
                }
                return false;
            }
            if (mouseClickPs.y < m_globalPosBottomRight.y)
            {
                m_isInRange = false;
                if (isInRange != m_isInRange)
                {
                    return true;
                }
                return false;
            }

            m_isInRange = true;
            if (isInRange != m_isInRange)
            {
                return true;
            }
            return false;
        }

        private void OnDrag(Vector2 delta)
        {
            if (!m_isPress)
            {
                return;
            }
            //省的messagebox不断翻页
            bool isChanged = isInRange();
            if (isChanged)
            {
                iterateListener(notifyMove);
            }
        }

        private void OnDragEnd()
        {
        }

        /// <summary>
        /// NGUI事件传参限制了UIPressWrapper类成员函数要无参，这种实现方式不太优美，但是能满足用。应该写成一般事件传递的方式，由接口处理
        /// </summary>
        private void notifyMove(IUIPressWrapperEventListener listener)
        {
            listener.onMove(this, m_isInRange);
        }

        private void notifyPress(IUIPressWrapperEventListener listener)
        {
            listener.onPress(this, m_isInRange);
        }

        private void notifyRelease(IUIPressWrapperEventListener listener)
        {
            listener.onRelease(this, m_isInRange);
        }
    }
}
