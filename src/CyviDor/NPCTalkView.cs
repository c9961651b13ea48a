/*
 * Groups the parts of an NPC dialogue window so they are shown and hidden together, and releases
 * every wrapper the window holds when it is disposed.
 */
using UnityEngine;

namespace CyviDor
{
	public class NPCTalkView : UIWindowWrapper
	{
        public UISpriteWrapper talkBackground;
        public UIHookWrapper talkNpcHookSp;
        public UILabelWrapper talkName;
        public UITalkLabelWrapper talkLabel;
        public UISpriteWrapper talkArrow;
        public UIImageButtonWrapper m_btnFun;

        public NPCTalkView()
        {
        }

        public void showContent()
        {
            talkBackground.show();
            talkName.show();
            // The hook is cleared and shown again together with the other wrappers.
            talkNpcHookSp.clearHookData(true);
            ((UIWrapper)talkNpcHookSp).show();
            ((UILabelWrapper)talkLabel).show();
            talkArrow.show();
        }

        public void hideContent()
        {
            talkBackground.hide();
            talkName.hide();
            ((UIWrapper)talkNpcHookSp).hide();
            // The hook is hidden before its data is cleared, the reverse of showContent, which
            // clears first and then shows.
            talkNpcHookSp.clearHookData(true);
            ((UILabelWrapper)talkLabel).hide();
            talkArrow.hide();
        }

        protected override void onDispose(bool destroy)
        {
            // Base disposal runs first, then each wrapper is disposed and its field set to null,
            // so any later call to showContent or hideContent meets null fields.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(talkBackground, false, destroy, true);
            talkBackground = null;
            UIWrapperHelper.instance.dispose(talkName, false, destroy, true);
            talkName = null;
            UIWrapperHelper.instance.dispose(talkNpcHookSp, false, destroy, true);
            talkNpcHookSp = null;
            UIWrapperHelper.instance.dispose(talkLabel, false, destroy, true);
            talkLabel = null;
            UIWrapperHelper.instance.dispose(talkArrow, false, destroy, true);
            talkArrow = null;
            // m_btnFun is released here even though neither showContent nor hideContent touches
            // it.
            UIWrapperHelper.instance.dispose(m_btnFun, false, destroy, true);
            m_btnFun = null;
        }
	}
}
