/*
 * Drives the full-screen team result window. A COPY_END_END for a copy of type 6 stores the end
 * message and shows this mediator by name; when shown, doPrepareWindow resets the view and
 * doShowWindowInner passes the stored message to it. Both close buttons, and a
 * PROCESS_END_TEAM_COPY notification, leave through processReturnTeamCopy, which sends the exit
 * notification with a copy id and then GO_BACK_LAST_SCENE. Dig, item and value-change
 * notifications are forwarded to the view, and most of them only while the window is visible.
 */
namespace CyviDor {
    using System.Collections.Generic;
    using com.bridano.v2.copy;
    using com.bridano.v2.item;
    using PureMVC.Interfaces;
    using UnityEngine;

    public class TeamResultMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener {
        /// <summary>
        /// Fetched from the window's GameObject in doInitUIs and cleared on destroy; handlers that
        /// touch it return early while the window is hidden.
        /// </summary>
        private TeamResultView m_view;
        /// <summary>
        /// The last end message for a copy of type 6, kept so initData can pass it on once the
        /// window is shown.
        /// </summary>
        protected MessageCopyEndNoti m_copyEndMsg;
        protected KeyValueVO m_levelVO;
        protected bool m_needOpenLevelUp = false;

        public TeamResultMediator()
            : base("TEAM_RESULT_MEDIATOR", "TeamResultPF",
            CommonEnumDefine.WindowLayerIndex.FullScreen, -1, false, 0.0f, false, false, true) {
        }

        protected override void doInitUIs(GameObject view) {
            m_view = view.GetComponent<TeamResultView>();
        }

        /// <summary>
        /// Each name added here is routed to handleNotificationInner.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies) {
            listInnerNotifies.Add("COPY_END_END");
            listInnerNotifies.Add("PROCESS_END_TEAM_COPY");
            listInnerNotifies.Add("DIG_NOTI");
            listInnerNotifies.Add("DIG_TOTLE_AWARD_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
        }

        protected override void handleNotificationInner(INotification notification) {
            if (notification.Name.Equals("COPY_END_END")) {
                com.bridano.v2.copy.MessageCopyEndNoti noti = (com.bridano.v2.copy.MessageCopyEndNoti)notification.Body;
                CopyConfigData copyConfig = (ConfigDataManagerCenter.getInstance().getData(9, noti.copyid)
                    as CopyConfigData);
                if (copyConfig == null) {
                    return;
                }
                // Only copies of type 6 open this window; end messages for other types are ignored
                // here.
                if (copyConfig.getCopyType() == 6) {
                    this.m_copyEndMsg = (com.bridano.v2.copy.MessageCopyEndNoti)notification.Body;
                    GameFunction.showMediator("TEAM_RESULT_MEDIATOR");
                }
            } else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE")) {
                // The card-left state is refreshed only while the window is shown and the card
                // container is visible.
                if (!isWindowVisibled()) {
                    return;
                }
                if (m_view.m_cardContain.visible) {
                    m_view.setCardLeftState();
                }
            } else if ("ITEM_CHANGE_SHOW_NOTI".Equals(notification.Name)) {
                MessageAwardDropNoti noti = (MessageAwardDropNoti)notification.Body;
                // Only award drops from system 45 show tips, and there is no visibility check, so
                // they appear even while the window is hidden.
                if (noti.system != 45) {
                    return;
                }
                EffectMediator.showAwardCommonTips(noti.awards);
            } else if (notification.Name.Equals("DIG_TOTLE_AWARD_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }
                MessageDigItemDetailNoti noti = (MessageDigItemDetailNoti)notification.Body;
                ItemConfigData config = ConfigDataManagerCenter.getItemConfig(noti.itemid);
                if (config == null) {
                    return;
                }
                // Only dig totals for items of function type 12 are forwarded to the view.
                if (config.getFuncType() != 12) {
                    return;
                }
                this.m_view.onDigAward(noti.dropinfos);
            } else if (notification.Name.Equals("DIG_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }
                // The body is a list of ints, and only its last element is passed to the view.
                List<int> curDigInfo = (List<int>)notification.Body;
                m_view.setDrawAward(curDigInfo[curDigInfo.Count - 1]);
            } else if (notification.Name.Equals("PROCESS_END_TEAM_COPY")) {
                // The body is a copy id, and it takes the same exit path as the close buttons.
                this.processReturnTeamCopy((int)notification.Body);
            }
        }

        protected override void doPrepareWindow() {
            // The view is reset before it is shown, so nothing remains from the previous result
            // until initData fills it.
            this.m_view.reset();
        }

        protected override void doShowWindowInner() {
            initData();
        }

        protected void initData() {
            m_view.setDetails(m_copyEndMsg);
        }

        protected override void addEvent() {
            // Both close buttons share the goBack path; removeEvent mirrors these registrations.
            m_view.m_btnClose.addListener(this);
            m_view.m_LoseBtnClose.addListener(this);
        }

        protected override void removeEvent() {
            m_view.m_btnClose.removeListener(this);
            m_view.m_LoseBtnClose.removeListener(this);
        }

        protected override void doDestroyWindowInner() {
            base.doDestroyWindowInner();
            m_view = null;
        }

        protected override void doHideWindowInner() {
            // The level-up flag is cleared each time the window hides.
            m_needOpenLevelUp = false;
        }

        protected void goBack() {
            CopyConfigData copyConfig = (ConfigDataManagerCenter.getInstance().getData(9, m_copyEndMsg.copyid)
                as CopyConfigData);
            // The id comes from the config entry found for the stored end message's copy id.
            this.processReturnTeamCopy(copyConfig.getId());
        }

        protected void onWindowAllHide() {

        }

        protected void processReturnTeamCopy(int copyid) {
            // The exit notification carrying the copy id is sent first, and the return to the last
            // scene follows it.
            ApplicationFacade.getInstance().SendNotification("EXIT_BATTLE_COPY_NOTI", copyid);
            sendNotification("GO_BACK_LAST_SCENE", null);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper) {
            if (wrapper.Equals(m_view.m_btnClose) || wrapper.Equals(m_view.m_LoseBtnClose)) {
                this.goBack();
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) {

        }
    }
}
