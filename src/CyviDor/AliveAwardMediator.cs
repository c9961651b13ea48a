/*
 * Three open notices each store a reward kind plus its award id or day, then show the window, and
 * doShowWindowInner fills the view from that stored state through initData. Later refresh notices
 * redraw the view only while it is visible and only for the matching kind. Confirming sends a
 * claim for an activity award or a sign request for a daily sign-in, then hides; closing just
 * hides. addEvent and removeEvent attach and detach this listener on the same two buttons.
 */
namespace CyviDor
{
    using com.bridano.v2.Operating;
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Popup for one reward: an activity tier, a total sign-in reward or a daily sign-in reward.
    /// m_showType selects which of these it is.
    /// </summary>
    public class AliveAwardMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Null after doDestroyWindowInner until doInitUIs runs again, so every method that reads
        /// it assumes the window has been initialised.
        /// </summary>
        private AliveAwardView m_view;
        /// <summary>
        /// Set by OPEN_ALIVE_AWARD and sent back with GAIN_ALIVE_AWARD_DO, e.g. body 40 makes
        /// confirm claim award 40.
        /// </summary>
        private int m_awardid;
        /// <summary>
        /// Day from SHOW_SIGN_TOTLE_AWARD; kept apart from m_signSingleDay so each notice
        /// overwrites only its own value.
        /// </summary>
        private int m_signDay;
        private int m_signSingleDay;
        /// <summary>
        /// Survives hiding, so refresh notices and the next show use the last kind until an open
        /// notice replaces it.
        /// </summary>
        private int m_showType;

        /// <summary>
        /// The mediator name must match the string passed to showMediator below, or the open
        /// notices show nothing.
        /// </summary>
        public AliveAwardMediator() : base("ALIVE_AWARD_MEDIATOR", "AliveAwardPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, false, false, false)
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // The view reference is dropped with the window so a destroyed component is not
            // reused.
            this.m_view = null;
        }

        /// <summary>
        /// Nothing is cleared on hide; the stored kind and ids stay until the next open notice
        /// overwrites them.
        /// </summary>
        protected override void doHideWindowInner()
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<AliveAwardView>();
        }

        protected void initData()
        {
            // Any type other than SIGN or DAY_SIGN is treated as an activity award.
            if (this.m_showType == AliveAwardView.SIGN)
            {
                this.m_view.setSignAward(this.m_signDay);
            }
            else if (this.m_showType == AliveAwardView.DAY_SIGN)
            {
                this.m_view.setSignDayDetails(this.m_signSingleDay);
            }
            else
            {
                this.m_view.setDetails(this.m_awardid);
            }
        }

        protected override void addEvent()
        {
            this.m_view.m_btnClose.addListener(this);
            this.m_view.m_btnSure.addListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                this.hideWindow(false);
            }
            else if (wrapper.Equals(this.m_view.m_btnSure))
            {
                // The total sign-in view has no claim here; confirming it only closes the window.
                if (this.m_showType == AliveAwardView.ALIVE)
                {
                    ApplicationFacade.instance.SendNotification("GAIN_ALIVE_AWARD_DO", this.m_awardid, null);
                }
                else if (this.m_showType == AliveAwardView.DAY_SIGN)
                {
                    // The sign request carries no day; m_signSingleDay only chooses what the popup
                    // displays.
                    ApplicationFacade.instance.SendNotification("SIGN_DO", null, null);
                }
                this.hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        protected override void doPrepareWindow()
        {
        }

        protected override void doShowWindowInner()
        {
            // reset runs first and initData then fills the view, so each show draws the stored
            // kind on a freshly reset view.
            this.m_view.reset();
            this.initData();
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_ALIVE_AWARD"))
            {
                // The body must be a boxed int; any other body makes the cast below throw before
                // the window is shown.
                this.m_showType = AliveAwardView.ALIVE;
                // State is stored before showMediator, so doShowWindowInner builds the view with
                // the new type and id.
                this.m_awardid = (int) notification.Body;
                GameFunction.showMediator("ALIVE_AWARD_MEDIATOR");
            }
            else if (notification.Name.Equals("SHOW_SIGN_TOTLE_AWARD"))
            {
                this.m_showType = AliveAwardView.SIGN;
                this.m_signDay = (int) notification.Body;
                GameFunction.showMediator("ALIVE_AWARD_MEDIATOR");
            }
            else if (notification.Name.Equals("SHOW_SIGN_DAY_AWARD"))
            {
                this.m_showType = AliveAwardView.DAY_SIGN;
                this.m_signSingleDay = (int) notification.Body;
                GameFunction.showMediator("ALIVE_AWARD_MEDIATOR");
            }
            else if (notification.Name.Equals("ALIVE_INFO_NOTI"))
            {
                // Refresh notices are ignored while the popup is hidden, since each show rebuilds
                // the view anyway.
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Other kinds ignore activity refreshes, because their content does not come from
                // setDetails.
                if (this.m_showType == AliveAwardView.ALIVE)
                {
                    this.m_view.setDetails(this.m_awardid);
                }
            }
            else if(notification.Name.Equals("SIGN_INFO_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                if (this.m_showType == AliveAwardView.SIGN)
                {
                    // Redraws with the stored day, so the popup keeps showing the day it was
                    // opened for.
                    this.m_view.setSignAward(this.m_signDay);
                }
                else if (this.m_showType == AliveAwardView.DAY_SIGN)
                {
                    this.m_view.setSignDayDetails(this.m_signSingleDay);
                }
            }
            else if (notification.Name.Equals("VIP_LEVEL_UP") && this.isWindowVisibled())
            {
                // Daily sign-in details depend on VIP level, so a level-up redraws them.
                if (this.m_showType == AliveAwardView.DAY_SIGN)
                {
                    this.m_view.setSignDayDetails(this.m_signSingleDay);
                }
            }
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // Every name matched in handleNotificationInner must be listed here, or that branch
            // never receives its notice.
            listInnerNotifies.Add("OPEN_ALIVE_AWARD");
            listInnerNotifies.Add("SHOW_SIGN_TOTLE_AWARD");
            listInnerNotifies.Add("SHOW_SIGN_DAY_AWARD");
            listInnerNotifies.Add("ALIVE_INFO_NOTI");
            listInnerNotifies.Add("SIGN_INFO_NOTI");
            listInnerNotifies.Add("VIP_LEVEL_UP");
        }

        protected override void removeEvent()
        {
            // Detaches the same two listeners added in addEvent, so a later addEvent does not
            // subscribe them twice.
            this.m_view.m_btnClose.removeListener(this);
            this.m_view.m_btnSure.removeListener(this);
        }
    }
}
