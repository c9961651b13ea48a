/*
 * Shows a new-feature popup when OPEN_NEW_SYS_OPEN arrives. The handler stores the NewSysOpenVO
 * and shows the popup. Prepare resets the view, and show fills it from the stored VO. A click on
 * the background leads through onClose and goBack to hideWindow, and the hide reports completion
 * to the guide controller.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Popup for a newly opened feature. Closing it reports NEW_SYS_OPEN_COMPLETE to the guide
    /// controller.
    /// </summary>
    public class NewSysMediator : BasePromptApplicationViewMediator
    {
        private NewSysView m_view;
        /// <summary>
        /// Holds the NewSysOpenVO from the latest notification; each new one replaces it.
        /// </summary>
        protected NewSysOpenVO m_levelVO;

        public NewSysMediator() : base("NEW_SYS_MEDIATOR", "NewSysPF", CommonEnumDefine.PromptLevel.Common, -1, false, false, false, false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<NewSysView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_NEW_SYS_OPEN");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_NEW_SYS_OPEN"))
            {
                // Stored before showing, because doShowWindowInner passes it to the view through
                // initData.
                this.m_levelVO = (NewSysOpenVO)notification.Body;
                GameFunction.showMediator("NEW_SYS_MEDIATOR");
            }
        }

        protected override void doPrepareWindow()
        {
            // The view is cleared here in prepare, and filled only later, in doShowWindowInner.
            this.m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        /// <summary>
        /// Runs on every hide, so the guide step finishes however the popup was closed.
        /// </summary>
        protected override void doHideWindowInner()
        {
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("NEW_SYS_OPEN_COMPLETE");
        }

        protected void initData()
        {
            this.m_view.setDetails(this.m_levelVO);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        /// <summary>
        /// Clicking the background closes the popup; removeEvent clears the handler again.
        /// </summary>
        protected override void addEvent()
        {
            UIEventListener uIEventListener = UIEventListener.Get(this.m_view.m_background.gameObject);
            uIEventListener.onClick = new UIEventListener.VoidDelegate(this.onClose);
        }

        protected override void removeEvent()
        {
            UIEventListener uIEventListener = UIEventListener.Get(this.m_view.m_background.gameObject);
            uIEventListener.onClick = null;
        }

        protected void goBack()
        {
            // hideWindow runs doHideWindowInner, which sends the guide completion.
            this.hideWindow();
        }

        protected void onClose(GameObject go)
        {
            this.goBack();
        }
    }
}
