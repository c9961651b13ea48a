/*
 * Shows a prompt window for one attribute type, which is held in m_attrType. An "OPEN_ATTR_GET"
 * notification stores the type from its body and then either forwards to the VIP prompt or asks
 * GameFunction to show this mediator. When the window is prepared, initData passes the stored type
 * to the view. The close button, or a "START_TRY_FIND_PATH" notification while the window is
 * visible, hides it again. m_view is bound in doInitUIs and cleared on destroy, so view calls
 * assume the window has been initialized.
 */
namespace CyviDor
{
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class AttrGetMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private AttrGetView m_view;
        /// <summary>
        /// Set by every "OPEN_ATTR_GET" notification, including the one routed to VIP, and read by
        /// initData when the window is prepared.
        /// </summary>
        protected int m_attrType;

        public AttrGetMediator() : base("ATTR_GET_MEDIATOR", "AttrGetPF", CommonEnumDefine.PromptLevel.Under, -1, false, false, false, false)
        {
        }

        protected override void addEvent()
        {
            // Only the close button is wired, and its clicks arrive in onUIButtonWrapperClick.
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
            this.m_view = view.GetComponent<AttrGetView>();
        }

        protected override void doPrepareWindow()
        {
            // Runs on each preparation, so reopening with a new type refreshes the view.
            this.initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected void initData()
        {
            this.m_view.setDetails(this.m_attrType);
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // The only two notification names that handleNotificationInner reacts to.
            listInnerNotifies.Add("OPEN_ATTR_GET");
            listInnerNotifies.Add("START_TRY_FIND_PATH");
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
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
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_ATTR_GET"))
            {
                // The body is unboxed straight to int, so a body that is not a boxed int throws
                // InvalidCastException.
                this.m_attrType = (int) notification.Body;
                // Type 8 sends "ASK_OPEN_VIP" instead of showing this window.
                if (this.m_attrType == 8)
                {
                    ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                }
                else
                {
                    GameFunction.showMediator("ATTR_GET_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("START_TRY_FIND_PATH") && this.isWindowVisibled())
            {
                this.hideWindow(false);
            }
        }
    }
}
