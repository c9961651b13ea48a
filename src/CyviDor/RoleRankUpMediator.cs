/*
 * Connects the rank-up popup to notifications and button input. doInitUIs stores the view
 * component. addEvent and removeEvent attach and detach this mediator on the confirm and close
 * buttons. Showing the window redraws it from current role data. CHAR_NUM_VALUE_CHANGE is the only
 * notification it listens for, and ROLE_RANK_UP_DO is the only one it sends.
 */
namespace CyviDor
{
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Mediator for the rank-up popup. It refreshes the view whenever character values change while
    /// the window is visible, and sends ROLE_RANK_UP_DO on confirm.
    /// </summary>
    internal class RoleRankUpMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set by doInitUIs. addEvent, removeEvent, the refresh paths and the click handler all use
        /// it without a null check.
        /// </summary>
        private RoleRankUpView m_view;

        /// <summary>
        /// Passes the mediator name, the prefab name, a centre pivot and the popup layer to the
        /// base, and fixes all other arguments.
        /// </summary>
        public RoleRankUpMediator() : base("ROLE_RANKUP_MEDIATOR", "RoleRankUpPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, false, false, false)
        {
        }

        protected override void addEvent()
        {
            this.m_view.m_btnNormal.addListener(this);
            this.m_view.m_btnClose.addListener(this);
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<RoleRankUpView>();
        }

        protected override void doHideWindowInner()
        {
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        protected void initData()
        {
            this.m_view.updateShow();
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == "CHAR_NUM_VALUE_CHANGE")
            {
                // Skips refreshes while the window is hidden. doShowWindowInner refreshes it when
                // it is opened again.
                if (!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.updateShow();
            }
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
        }

        /// <summary>
        /// Buttons are matched by identity against the view's fields. Confirm only sends the
        /// request and leaves the window open, so any redraw comes from a later
        /// CHAR_NUM_VALUE_CHANGE.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnNormal))
            {
                base.SendNotification("ROLE_RANK_UP_DO");
            }
            else if (wrapper.Equals(this.m_view.m_btnClose))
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
            // Mirrors addEvent, so both buttons stop calling back into this mediator.
            this.m_view.m_btnNormal.removeListener(this);
            this.m_view.m_btnClose.removeListener(this);
        }
    }
}
