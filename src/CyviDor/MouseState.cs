// Project class (written from its callers MouseStateUpdater, MagicAssistBase, MagicMoveAssist, GuideMediator, WeaponModelBuffScrollWrapper): the left mouse button's state this frame.
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// MouseStateUpdater calls update once per frame; the "RightNow" answers hold for that frame.
    /// </summary>
    public class MouseState
    {
        private static MouseState m_instance = null;

        private bool m_mouseDownRightNow = false;
        private bool m_mouseUpRightNow = false;
        private Vector3 m_mousePosition = Vector3.zero;

        public static MouseState instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new MouseState();
                }
                return m_instance;
            }
        }

        public void update()
        {
            m_mouseDownRightNow = Input.GetMouseButtonDown(0);
            m_mouseUpRightNow = Input.GetMouseButtonUp(0);
            m_mousePosition = Input.mousePosition;
        }

        public bool isMouseDownRightNow()
        {
            return m_mouseDownRightNow;
        }

        public bool isMouseUpRightNow()
        {
            return m_mouseUpRightNow;
        }

        public Vector3 getMousePosition()
        {
            return m_mousePosition;
        }

        public bool isMouseHit(Collider collider)
        {
            RaycastHit hitInfo;
            return isMouseHit(collider, out hitInfo);
        }

        public bool isMouseHit(Collider collider, out RaycastHit hitInfo)
        {
            return isMouseHit(collider, out hitInfo, Mathf.Infinity);
        }

        /// <summary>
        /// Casts the main camera's ray through the mouse position against the one collider.
        /// </summary>
        public bool isMouseHit(Collider collider, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            if (collider == null || Camera.main == null)
            {
                return false;
            }
            Ray ray = Camera.main.ScreenPointToRay(m_mousePosition);
            return collider.Raycast(ray, out hitInfo, distance);
        }
    }
}
