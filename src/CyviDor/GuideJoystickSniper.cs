/*
 * Each update, moves the object's UI wrapper to ControlPanelView.ControlCenterPosition converted
 * into UI space. The wrapper is found lazily by trying UIWrapper, then UISpriteWrapper, then
 * UILabelWrapper. The position changes only when screenToUIPosition succeeds.
 */
using UnityEngine;

namespace CyviDor
{
    public class GuideJoystickSniper : MonoBehaviour, IGuideSniper
    {
        IUIWrapper m_wrapper;

        public void update()
        {
            if (m_wrapper == null)
            {
                m_wrapper = gameObject.GetComponent<UIWrapper>();
            }
            if (m_wrapper == null)
            {
                m_wrapper = gameObject.GetComponent<UISpriteWrapper>();
            }
            if (m_wrapper == null)
            {
                m_wrapper = gameObject.GetComponent<UILabelWrapper>();
            }

            if (m_wrapper != null)
            {
                var position = Vector3.zero;
                if (UIUtility.screenToUIPosition(ControlPanelView.ControlCenterPosition, ref position))
                {
                    m_wrapper.gameObject.transform.position = position;
                }
            }

        }
    }
}
