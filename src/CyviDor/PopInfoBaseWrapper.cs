/*
 * Base for tip popups: it owns a background sprite released on dispose, offers an empty initData
 * hook, and plays the tip sound whenever content is set.
 */
using UnityEngine;

namespace CyviDor
{
    class PopInfoBaseWrapper : UICollideWrapper
    {
        public UISpriteWrapper m_bgSP;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_bgSP, false, destroy, true);
            m_bgSP = null;
        }

        public virtual void initData()
        {

        }

        public virtual void setContent(object content)
        {
            ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiTips, false);
        }
    }
}
