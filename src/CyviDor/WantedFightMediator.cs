/*
 * Opens the wanted-copy details window. OPEN_WANTED_COPY_DETAILS stores the copy ID the server
 * sent and opens the window. doPrepareWindow then passes that ID to the view's setDetails. The
 * close button hides the window, while the fight button is handled inside the view itself.
 */
namespace CyviDor
{
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class WantedFightMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private WantedFightView m_view;
        protected int m_serverToldCopyID;

        public WantedFightMediator() : base("WANTED_FIGHT_MEDIATOR", "WantedFightPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, false, false, false)
        {
        }

        protected override void addEvent()
        {
            // The listener added here is removed again in removeEvent, so the two must stay
            // paired.
            this.m_view.m_btnClose.addListener(this);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<WantedFightView>();
        }

        protected void initData()
        {
            // If no wanted task matches the ID, setDetails returns false after its reset. The
            // window still opens, but with empty fields and no fight button.
            this.m_view.setDetails(this.m_serverToldCopyID);
        }

        protected override void doPrepareWindow()
        {
            // The details are filled in at prepare time, so the copy ID must be set before
            // showMediator is called.
            this.initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_WANTED_COPY_DETAILS"))
            {
                // A new notice overwrites the ID even while the window is open, but the view
                // refreshes only when the window is prepared again.
                this.m_serverToldCopyID = (int) notification.Body;
                GameFunction.showMediator("WANTED_FIGHT_MEDIATOR");
            }
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_WANTED_COPY_DETAILS");
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                // The window is only hidden, not destroyed.
                this.hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        protected override void removeEvent()
        {
            this.m_view.m_btnClose.removeListener(this);
        }
    }
}
