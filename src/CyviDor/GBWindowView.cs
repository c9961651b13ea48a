/*
 * Holds the window's background sprite and its four panels. reset hides and resets every panel, so
 * the mediator can then show exactly one. onDispose disposes each child and clears its reference.
 */
using UnityEngine;

namespace CyviDor
{
    public class GBWindowView : UIWindowWrapper
    {
        public UISpriteWrapper m_bgSp;
        public GBIslandWrapper m_islandWrapper;
        public GBInviteWrapper m_inviteWrapper;
        public GBAwardWrapper m_awardWrapper;
        public TvTInviteWrapper m_tvtWrapper;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_bgSp, false, destroy, true);
            m_bgSp = null;
            UIWrapperHelper.instance.dispose(m_tvtWrapper, false, destroy, true);
            m_tvtWrapper = null;
            UIWrapperHelper.instance.dispose(m_awardWrapper, false, destroy, true);
            m_awardWrapper = null;
            UIWrapperHelper.instance.dispose(m_inviteWrapper, false, destroy, true);
            m_inviteWrapper = null;
            UIWrapperHelper.instance.dispose(m_islandWrapper, false, destroy, true);
            m_islandWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }


        public  void reset()
        {
            // Each panel is hidden and reset before the mediator's initData fills the one it
            // needs.
            m_awardWrapper.hide();
            m_awardWrapper.reset();
            m_inviteWrapper.hide();
            m_inviteWrapper.reset();
            m_islandWrapper.hide();
            m_islandWrapper.reset();
            m_tvtWrapper.hide();
            m_tvtWrapper.reset();
        }
    }
}
