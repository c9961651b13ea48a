/*
 * Shows the expedition result window. setDetails hides both containers, stores the copy id on the
 * close button, and plays tweener queue 2 for a win or 3 for a loss.
 */
using com.bridano.v2.copy;

namespace CyviDor
{
    public class ExpeditionResultView : UIWindowWrapper
    {
        public UIImageButtonWrapper m_btnClose;

        public UIWrapper m_winContainer;

        public UIWrapper m_loseContainer;

        public UISpriteWrapper m_loseGraySp;

        protected override void onInitWrapper()
        {
            // The lose sprite is grayed once, when the wrapper initialises.
            UIUtility.grayColorUISprite(this.m_loseGraySp);
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Each wrapper is disposed through the helper after base cleanup, and its field is
            // cleared.
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_winContainer, false, destroy, true);
            this.m_winContainer = null;
            UIWrapperHelper.instance.dispose(this.m_loseContainer, false, destroy, true);
            this.m_loseContainer = null;
            UIWrapperHelper.instance.dispose(this.m_loseGraySp, false, destroy, true);
            this.m_loseGraySp = null;
        }

        public void reset()
        {
            this.m_winContainer.hide();
            this.m_loseContainer.hide();
        }

        public void setDetails(MessageCopyEndNoti endNoti)
        {
            // Calls reset itself, so callers need not hide the containers first.
            this.reset();
            int sucess = endNoti.sucess;
            this.m_btnClose.setParam(endNoti.copyid);
            if (sucess > 0)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("ExpeditionResultPF", 2, null, false, null);
            }
            else
            {
                UITweenerWrapperManager.instance.playTweenerQueue("ExpeditionResultPF", 3, null, false, null);
            }
        }
    }
}
