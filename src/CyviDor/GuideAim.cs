/*
 * Guide marker that, while displayed, moves under the object returned by
 * BattleView.sniperSearchHandler at its local origin, and returns to its previous parent when
 * hidden or displayed again.
 */
using UnityEngine;

namespace CyviDor {
    public class GuideAim : GuideCommon {
        public GameObject clickAim;
        public GameObject sliderAim;
        private Transform m_parent;
        private GameObject m_targetParent;

        protected override void onSetDisplayInner() {
            base.onSetDisplayInner();

            // Restoring first keeps m_parent from being set to the old target when the display is
            // refreshed without a hide in between.
            if (m_targetParent != null) {
                transform.parent = m_parent;
                m_targetParent = null;
            }

            m_parent = transform.parent;

            m_targetParent = BattleView.sniperSearchHandler();
            if (m_targetParent != null) {
                transform.parent = m_targetParent.transform;
                transform.localPosition = Vector3.zero;
            }
        }

        protected override void onHideInner() {
            base.onHideInner();

            if (m_targetParent != null) {
                transform.parent = m_parent;
                m_targetParent = null;
            }
        }
    }
}
