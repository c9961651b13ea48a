/*
 * Opens the expedition result window when a copy of config type 9 ends. The copy-end notification
 * is filtered by type, the message is stored, and the window is shown; showing then looks up the
 * copy config and hands the message to the view. The close button is the only wired control, and
 * it passes the stored config's id to PVPResultMediator.goBack. The four processReturn helpers
 * each send EXIT_BATTLE_COPY_NOTI with the copy id before their own follow-up: entering the role's
 * current city, or sending a return notification for expedition or PK match.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.copy;

namespace CyviDor
{
    /// <summary>
    /// Result window for expedition copies (type 9). The close button leaves through
    /// PVPResultMediator.goBack with the copy id.
    /// </summary>
    public class ExpeditionResultMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set from the window's GameObject in doInitUIs and cleared in doDestroyWindowInner, so
        /// the view is only reachable between those two calls.
        /// </summary>
        private ExpeditionResultView m_view;

        /// <summary>
        /// Holds the last type-9 copy-end message; each later one replaces it, even if the window
        /// is still open.
        /// </summary>
        protected MessageCopyEndNoti m_copyEndMsg;

        /// <summary>
        /// Only filled in initData, so the close button handler depends on the window having been
        /// shown at least once.
        /// </summary>
        private CopyConfigData m_config;
        public ExpeditionResultMediator() : base("EXPEDITION_RESULT_MEDIATOR", "ExpeditionResultPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<ExpeditionResultView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("COPY_END_END");
        }

        /// <summary>
        /// Filters COPY_END_END to type 9, so other result mediators can handle the same
        /// notification.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("COPY_END_END"))
            {
                MessageCopyEndNoti messageCopyEndNoti = (MessageCopyEndNoti)notification.Body;
                // Config table 9 is keyed by copy id; an id with no config ends handling without a
                // window.
                CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, messageCopyEndNoti.copyid) as CopyConfigData;
                if (copyConfigData == null)
                {
                    return;
                }
                if (copyConfigData.getCopyType() != 9)
                {
                    return;
                }
                // Stored before showing, because initData reads it when the window is shown.
                this.m_copyEndMsg = (MessageCopyEndNoti)notification.Body;
                GameFunction.showMediator("EXPEDITION_RESULT_MEDIATOR");
            }
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        protected void initData()
        {
            // Same lookup as the handler, which has already returned when this copy id had no
            // config.
            this.m_config = (ConfigDataManagerCenter.getInstance().getData(9, this.m_copyEndMsg.copyid) as CopyConfigData);
            this.m_view.setDetails(this.m_copyEndMsg);
        }

        protected override void addEvent()
        {
            this.m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            this.m_view.m_btnClose.removeListener(this);
        }

        /// <summary>
        /// Steps the role out of the battle copy, then sends it to the city stored in its role
        /// data.
        /// </summary>
        protected void processReturnPVP(int copyid)
        {
            this.sendNotification("EXIT_BATTLE_COPY_NOTI", copyid, string.Empty);
            // The city is read at call time, so it is the role's current city after the exit
            // notification has gone out.
            int currentCity = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentCity();
            this.SendNotification("ENTER_MAIN_CITY", currentCity);
        }

        /// <summary>
        /// Same two steps as processReturnPVP: exit the copy, then enter the role's current city.
        /// </summary>
        protected void processReturnTeamCopy(int copyid)
        {
            this.sendNotification("EXIT_BATTLE_COPY_NOTI", copyid, string.Empty);
            int currentCity = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getCurrentCity();
            this.SendNotification("ENTER_MAIN_CITY", currentCity);
        }

        /// <summary>
        /// Leaves the copy, then sends a bare notification to return from the expedition copy.
        /// </summary>
        protected void processReturnExpedition(int copyid)
        {
            this.sendNotification("EXIT_BATTLE_COPY_NOTI", copyid, string.Empty);
            this.sendNotification("BACK_FROM_EXPEDITION_COPY");
        }

        /// <summary>
        /// Leaves the copy, then sends a bare notification to return from the PK match copy.
        /// </summary>
        protected void processReturnPkmatch(int copyid)
        {
            this.sendNotification("EXIT_BATTLE_COPY_NOTI", copyid, string.Empty);
            this.sendNotification("BACK_FROM_PK_MATCH_COPY");
        }
        
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                // Leaves with the id of the config resolved on show, not with the raw message.
                PVPResultMediator.goBack(this.m_config.getId());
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
