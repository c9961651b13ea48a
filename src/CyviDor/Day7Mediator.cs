/*
 * Controls the popup window loaded from the "Day7PF" prefab, which holds a login award panel.
 * doInitUIs takes the Day7View from the loaded object, and doPrepareWindow fills it through
 * initData. While the window is visible, each LOGIN_AWARD_NOTI refreshes the award states. Hiding
 * or destroying the window calls destory on the login wrapper; destroying also drops the view
 * reference.
 */
namespace CyviDor {
    using com.bridano.v2.enm;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class Day7Mediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private Day7View m_view;
        private int m_showType;

        /// <summary>
        /// Registers under "DAY_7_MEDIATOR" as a centered window on the popup layer. m_showType
        /// starts as NONE, and hiding sets it back to NONE.
        /// </summary>
        public Day7Mediator() : base("DAY_7_MEDIATOR", "Day7PF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, true, false, false)
        {
            this.m_showType = ReChargeActConfigData.NONE;
        }

        protected override void addEvent()
        {
            this.m_view.m_btnClose.addListener(this);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // The view is null if doInitUIs never ran, hence the check before calling destory.
            if (this.m_view != null)
            {
                this.m_view.m_loginWrapper.destory();
            }
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
            this.m_showType = ReChargeActConfigData.NONE;
            if (this.m_view != null)
            {
                this.m_view.m_loginWrapper.destory();
            }
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<Day7View>();
        }

        protected override void doPrepareWindow()
        {
            this.initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals("LOGIN_AWARD_NOTI"))
            {
                // Notifications that arrive while the window is hidden are dropped. initData also
                // refreshes the award states when the window is prepared.
                if (this.isWindowVisibled())
                {
                    this.m_view.m_loginWrapper.updateAwardState();
                }
            }
        }

        protected void initData()
        {
            // reset runs setAward before the award states and avatar are set up.
            this.m_view.reset();
            this.m_view.m_loginWrapper.updateAwardState();
            this.m_view.m_loginWrapper.initAvatar();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("LOGIN_AWARD_NOTI");
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                base.hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Removes the close-button listener that addEvent attached.
        /// </summary>
        protected override void removeEvent()
        {
            this.m_view.m_btnClose.removeListener(this);
        }
    }
}
