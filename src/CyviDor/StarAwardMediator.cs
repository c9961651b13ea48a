// Project class (written from its caller ViewsInitializeCommand and WindowMediatorNameDefine): the window of the island star awards.
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Registered as STAR_AWARD_MEDIATOR. Opened on one island star chest (OPEN_ISLAND_AWARD: island bag, stars)
    /// by the main navigation's chest and the chest rows; its claim asks the server for the chest and the window
    /// closes on the answer.
    /// </summary>
    public class StarAwardMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private StarAwardView m_view;
        /// <summary>
        /// The chest from the latest OPEN_ISLAND_AWARD notification (key: island bag, value:
        /// stars); it fills the view when shown and is sent back unchanged when claimed.
        /// </summary>
        private KeyValueVO m_chest;

        public StarAwardMediator() : base(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR, "StarAwardPF")
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<StarAwardView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_ISLAND_AWARD);
            listInnerNotifies.Add(ApplicationNotificationCenter.GAIN_COPY_STAR_AWARD_END);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_ISLAND_AWARD))
            {
                // The chest is stored before the window is shown, so that doShowWindowInner passes
                // this chest to the view.
                m_chest = notification.Body as KeyValueVO;
                GameFunction.showMediator(WindowMediatorNameDefine.STAR_AWARD_MEDIATOR);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.GAIN_COPY_STAR_AWARD_END))
            {
                // The claim answer may arrive while this window is closed; it is then ignored
                // instead of hiding the window again.
                if (!isWindowVisibled())
                {
                    return;
                }
                hideWindow(false);
            }
        }

        protected override void doShowWindowInner()
        {
            // setDetails reads the chest's key and value without a null check, so
            // OPEN_ISLAND_AWARD must carry a KeyValueVO body.
            m_view.setDetails(m_chest);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Cleared after the base teardown; addEvent, removeEvent and the click handler all
            // read m_view, so none of them may run after destroy.
            m_view = null;
        }

        protected override void addEvent()
        {
            // Both listeners added here are removed again in removeEvent, keeping the pairs
            // balanced.
            m_view.m_btnClose.addListener(this);
            m_view.m_btnGet.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
            m_view.m_btnGet.removeListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow();
            }
            else if (wrapper.Equals(m_view.m_btnGet))
            {
                // Claiming only sends the request; the window stays open until
                // GAIN_COPY_STAR_AWARD_END arrives and closes it.
                this.SendNotification(ApplicationNotificationCenter.GAIN_COPY_STAR_AWARD_DO, m_chest);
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
