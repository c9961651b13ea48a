/*
 * Ship window holding a start panel and an award panel. reset hides and resets both panels.
 * showStartWrapper fills the start panel. showAwardWrapper fills the award panel from the first
 * mail of type 28, or closes the whole window when there is no such mail.
 */
using System.Collections.Generic;
using com.bridano.v2.mail;

namespace CyviDor
{
    class ShipSelectView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public ShipStartWrapper m_startWrapper;
        public ShipAwardWrapper m_awardWrapper;
        /// <summary>
        /// Only ever set to 0, in reset.
        /// </summary>
        int m_curIndex;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_startWrapper, false, destroy, true);
            this.m_startWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_awardWrapper, false, destroy, true);
            this.m_awardWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            this.m_curIndex = 0;
            this.m_startWrapper.hide();
            this.m_awardWrapper.hide();
            this.m_startWrapper.reset();
            this.m_awardWrapper.reset();
            
        }

        public void destroyShipAvatar()
        {
            this.m_startWrapper.destroyShipAvatar();
        }

        public void showAwardWrapper()
        {
            // Mails of type 28; only the first one is shown.
            List<ClientMailInfo> mailList = AppCC.instance.mailController.getMailListBy(28);
            if (mailList.Count > 0)
            {
                this.m_awardWrapper.setBoatDetails(mailList[0]);
            }
            else
            {
                GameFunction.hideMediator("SHIP_SELECT_MEDIATOR");
            }
        }

        public void showStartWrapper()
        {
            this.m_startWrapper.setBoatDetails();
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("shiptype"))
            {
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}
