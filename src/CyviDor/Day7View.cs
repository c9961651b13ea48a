/*
 * Window view holding the close button and the login award wrapper. reset fills the awards through
 * setAward, and disposing releases both children and clears their fields.
 */
namespace CyviDor {
    using UnityEngine;

    internal class Day7View : UIWindowWrapper
    {
        public UIImageButtonWrapper m_btnClose;
        public LoginAwardWrapper m_loginWrapper;

        public Day7View()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_loginWrapper, false, destroy, true);
            this.m_loginWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            this.m_loginWrapper.setAward();
        }
    }
}
