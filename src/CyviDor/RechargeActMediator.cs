/*
 * Drives a popup window that hosts several recharge-activity panels and keeps it in step with game
 * notifications. An open request stores the panel type in m_showType. It then either rebuilds the
 * visible window through initData or asks GameFunction to show this mediator, and doPrepareWindow
 * also calls initData. Each other notification is ignored while the window is hidden. Otherwise it
 * is routed by the view's m_curShowType to the matching panel wrapper, often followed by a
 * view-wide updateAwardState. One award message is held across two notifications so its tips
 * appear after a pray animation ends.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.character;
using com.bridano.v2.item;
using CyviDor;

namespace CyviDor
{
    /// <summary>
    /// Gets notification routing from the base mediator and listens for clicks on the view's close
    /// button.
    /// </summary>
    public class RechargeActMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set in doInitUIs and cleared in doDestroyWindowInner; the notification handlers reach it
        /// only after checking that the window is visible.
        /// </summary>
        private RechargeActView m_view;
        /// <summary>
        /// Requested panel type, passed to m_view.updateList by initData; open notifications set it
        /// and doHideWindowInner resets it to NONE.
        /// </summary>
        private int m_showType = ReChargeActConfigData.NONE;
        protected MessageAwardDropNoti m_taskAwardMsg;
        /// <summary>
        /// Set when ITEM_CHANGE_SHOW_NOTI carries system 262, and consumed and cleared on
        /// SERVER_PRAY_ANI_END, so those award tips are shown once and only after the animation.
        /// </summary>
        private MessageAwardDropNoti m_awardMsg;

        /// <summary>
        /// The mediator name here is the same string later passed to GameFunction.showMediator to
        /// open this window.
        /// </summary>
        public RechargeActMediator()
            : base("RECHARGE_ACT_MEDIATOR", "RechargeActPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
        {
        }

        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            // The loaded prefab root must carry a RechargeActView, since every later step
            // dereferences m_view.
            m_view = view.GetComponent<RechargeActView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            // Each name here needs a branch in handleNotificationInner with exactly the same
            // spelling, because matching uses string Equals; names such as CD_COUNT_DONW must stay
            // identical on both sides.
            listInnerNotifies.Add("OPEN_RECHARGE_ACT_BY");
            listInnerNotifies.Add("OPEN_RECHARGE_MONTH_CARD");
            listInnerNotifies.Add("CD_COUNT_DONW");
            listInnerNotifies.Add("END_CD_COUNT_DONW");
            listInnerNotifies.Add("ONLINE_AWARD_NOTI");
            listInnerNotifies.Add("MAIL_NOTI");
            listInnerNotifies.Add("READ_MAIL_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("SERVER_PRAY_NOTI");
            listInnerNotifies.Add("TASK_INFO_NOTI");
            listInnerNotifies.Add("NEW_ROTATE_DRAW_NOTI");
            listInnerNotifies.Add("ROTATE_NOTI");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
            listInnerNotifies.Add("MONTH_CARD_NOTI");
            listInnerNotifies.Add("ACT_TOTLE_PAY_NOTI");
            listInnerNotifies.Add("PAY_LIMIT_NOTI");
            listInnerNotifies.Add("ACT_NOTI");
            listInnerNotifies.Add("ACT_COUNT_DOWN");
            listInnerNotifies.Add("ACT_COUNT_END");
            listInnerNotifies.Add("SUBMIT_AWARD_CODE_ERROR");
            listInnerNotifies.Add("SUBMIT_AWARD_CODE_NOTI");
            listInnerNotifies.Add("ACCEPT_AWARD_CODE_ERROR");
            listInnerNotifies.Add("ACCEPT_AWARD_CODE_END");
            listInnerNotifies.Add("AWARD_ENTERY_INFO_NOTI");
            listInnerNotifies.Add("GAIN_AWARD_ENTERY_END");
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
            listInnerNotifies.Add("SERVER_PRAY_ANI_END");
            listInnerNotifies.Add("LOOP_PAY_NOTI");
        }

        /// <summary>
        /// Tests the name against each branch in turn and runs only the first match; the expected
        /// Body type differs per notification.
        /// </summary>
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_RECHARGE_ACT_BY")) {
                // Body must be a boxed int, or the cast throws InvalidCastException; the type is
                // stored before initData runs so the rebuild uses it whichever path reaches
                // initData.
                m_showType = (int)notification.Body;

                if (isWindowVisibled()) {
                    initData();
                } else {
                    GameFunction.showMediator("RECHARGE_ACT_MEDIATOR");
                }
            } else if (notification.Name.Equals("SUBMIT_AWARD_CODE_ERROR")) {
                // Notifications received while the window is closed are dropped, because initData
                // rebuilds every panel when the window opens.
                if (!isWindowVisibled()) {
                    return;
                }

                // Uses the panel the view currently shows (m_curShowType), not the requested
                // m_showType, so only a visible exchange panel receives the error text.
                if (m_view.m_curShowType == ReChargeActConfigData.RE_EXHANCE) {
                    string msg = (string)notification.Body;
                    m_view.m_exchangeWrapper.showError(msg);
                }
            } else if (notification.Name.Equals("ACCEPT_AWARD_CODE_END")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_EXHANCE) {
                    m_view.m_exchangeWrapper.acceptFInish();
                }
            } else if (notification.Name.Equals("ACCEPT_AWARD_CODE_ERROR")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_EXHANCE) {
                    string msg = (string)notification.Body;
                    m_view.m_exchangeWrapper.showAccpetError(msg);
                }
            } else if (notification.Name.Equals("SUBMIT_AWARD_CODE_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_EXHANCE) {
                    int id = (int)notification.Body;
                    m_view.m_exchangeWrapper.showAward(id);
                }
            } else if (notification.Name.Equals("OPEN_RECHARGE_MONTH_CARD")) {
                // Same open-or-refresh flow as OPEN_RECHARGE_ACT_BY, but with the month-card type
                // fixed and no body read.
                m_showType = ReChargeActConfigData.RE_MONTHCARD;

                if (isWindowVisibled()) {
                    initData();
                } else {
                    GameFunction.showMediator("RECHARGE_ACT_MEDIATOR");
                }
            } else if (notification.Name.Equals("MONTH_CARD_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_MONTHCARD) {
                    m_view.m_monthCardWrapper.setState();
                }

                // Runs whatever panel is shown, so the view-wide award state still refreshes when
                // the month-card panel is not in front.
                m_view.updateAwardState();
            } else if (notification.Name.Equals("NEW_ROTATE_DRAW_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                int status = (int)notification.Body;

                if (m_view.m_curShowType == ReChargeActConfigData.RE_ROTATE) {
                }
            } else if (notification.Name.Equals("ROTATE_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_ROTATE) {
                }
            } else if (notification.Name.Equals("SERVER_PRAY_ANI_END")) {
                if (!isWindowVisibled()) {
                    return;
                }

                // Null when no system-262 drop arrived since the last animation end, and then
                // nothing is shown.
                if (m_awardMsg != null) {
                    EffectMediator.showAwardCommonTips(m_awardMsg.awards);
                    m_awardMsg = null;
                }
            } else if (notification.Name.Equals("ITEM_CHANGE_SHOW_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                MessageAwardDropNoti noti = (MessageAwardDropNoti)notification.Body;
                // The drop's system value picks the handling: 82 shows tips at once, and 262
                // defers them to SERVER_PRAY_ANI_END.
                if (noti.system == 155) {
                } else if (noti.system == 82) {
                    EffectMediator.showAwardCommonTips(noti.awards);
                } else if (noti.system == 262) {
                    // Stored whichever panel is showing, so a later SERVER_PRAY_ANI_END still
                    // shows these awards.
                    m_awardMsg = noti;

                    if (m_view.m_curShowType == ReChargeActConfigData.RE_PRAY) {
                        // Only the first award's value feeds the animation; for example,
                        // awards[0].value 500 starts startGoldAnimation(500). An empty list just
                        // refreshes the pray state, and the stored message then yields tips for an
                        // empty list.
                        if (noti.awards.Count > 0) {
                            int value = noti.awards[0].value;
                            m_view.m_prayWrapper.startGoldAnimation(value);
                        } else {
                            m_view.m_prayWrapper.updateState();
                        }
                    }
                }
            } else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_VIPLVAWARD) {
                    m_view.m_vipLvAwardWrapper.setMyVip();
                }
            } else if (notification.Name.Equals("TASK_INFO_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_LEVELAWARD) {
                    m_view.m_levelAwardWrapper.updateAwardState();
                    m_view.updateAwardState();
                }
            } else if (notification.Name.Equals("SERVER_PRAY_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_PRAY) {
                    m_view.m_prayWrapper.updateState();
                }
            } else if (notification.Name.Equals("LOOP_PAY_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                // LOOP_PAY_NOTI refreshes the loop day before its state, then the view-wide award
                // state.
                if (m_view.m_curShowType == ReChargeActConfigData.RE_LOOP) {
                    m_view.m_loopWrapper.updateCurDay();
                    m_view.m_loopWrapper.setLoopState();
                    m_view.updateAwardState();
                }
            } else if (notification.Name.Equals("READ_MAIL_NOTI") || 
                       notification.Name.Equals("MAIL_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                // Mail changes refresh whichever panel is in front; 7_PAY, TIME_TOTLE_PAY and
                // SINGLE_PAY all share m_timeTotleWrapper.
                if (m_view.m_curShowType == ReChargeActConfigData.RE_VIPLVAWARD) {
                    m_view.m_vipLvAwardWrapper.updateAwardState();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_DAY_ANY_PAY) {
                    m_view.m_dayGiftWrapper.updateAwardState();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_LOOP) {
                    m_view.m_loopWrapper.updateCurDay();
                    m_view.m_loopWrapper.setLoopState();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_7_PAY ||
                           m_view.m_curShowType == ReChargeActConfigData.RE_TIME_TOTLE_PAY ||
                           m_view.m_curShowType == ReChargeActConfigData.RE_SINGLE_PAY) {
                    m_view.m_timeTotleWrapper.updateAwardState();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_KAI_FU) {
                    m_view.m_kaifuWrapper.updateAwardState();
                    m_view.m_kaifuWrapper.setToggleState();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_LIMITLESS) {
                    m_view.m_limitWrapper.updateCurDay();
                }

                // Runs after the per-panel refresh, for any panel type.
                m_view.updateAwardState();
            } else if (notification.Name.Equals("ONLINE_AWARD_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_ONLINE) {
                    m_view.m_onLineWrapper.updateAwardState();
                }

                m_view.updateAwardState();
            } else if (notification.Name.Equals("END_CD_COUNT_DONW")) {
                if (!isWindowVisibled()) {
                    return;
                }

                // Only countdown entries with cdtype 1002 are handled here; any other cdtype
                // leaves the view untouched.
                ClientCDInfo noti = (ClientCDInfo)notification.Body;
                if (noti.cdtype != 1002) {
                    return;
                }

                // Unlike CD_COUNT_DONW, the end of the countdown refreshes the view-wide award
                // state even when the online panel is not showing.
                m_view.updateAwardState();

                if (m_view.m_curShowType == ReChargeActConfigData.RE_ONLINE) {
                    m_view.m_onLineWrapper.updateAwardState();
                    m_view.updateAwardState();
                }
            } else if (notification.Name.Equals("CD_COUNT_DONW")) {
                if (!isWindowVisibled()) {
                    return;
                }

                ClientCDInfo noti = (ClientCDInfo)notification.Body;
                if (noti.cdtype != 1002) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_ONLINE) {
                    m_view.m_onLineWrapper.updateAwardState();
                    m_view.updateAwardState();
                }
            } else if (notification.Name.Equals("AWARD_ENTERY_INFO_NOTI") || 
                       notification.Name.Equals("GAIN_AWARD_ENTERY_END")) {
                if (!isWindowVisibled()) {
                    return;
                }

                // AWARD_ENTERY_INFO_NOTI, GAIN_AWARD_ENTERY_END and DAY_LIMIT_NOTI all trigger the
                // same energy-panel refresh.
                if (m_view.m_curShowType == ReChargeActConfigData.RE_AWARD_ENERGY) {
                    m_view.m_energyWrapper.setSalaryState();
                    m_view.updateAwardState();
                }
            } else if (notification.Name.Equals("DAY_LIMIT_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_AWARD_ENERGY) {
                    m_view.m_energyWrapper.setSalaryState();
                    m_view.updateAwardState();
                }
            } else if (notification.Name.Equals("PAY_LIMIT_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_VIPBUY) {
                }
            } else if (notification.Name.Equals("ACT_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_VIPBUY) {
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_DAYPAY) {
                }

                // Refreshes the shared time-total wrapper or the limitless, day-gift or loop
                // panel, depending on which one is in front.
                if (m_view.m_curShowType == ReChargeActConfigData.RE_7_PAY ||
                    m_view.m_curShowType == ReChargeActConfigData.RE_TIME_TOTLE_PAY ||
                    m_view.m_curShowType == ReChargeActConfigData.RE_SINGLE_PAY) {
                    m_view.m_timeTotleWrapper.updateAwardState();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_LIMITLESS) {
                    m_view.m_limitWrapper.updateCurDay();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_DAY_ANY_PAY) {
                    m_view.m_dayGiftWrapper.updateAwardState();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_LOOP) {
                    m_view.m_loopWrapper.updateCurDay();
                    m_view.m_loopWrapper.setLoopState();
                }
            } else if (notification.Name.Equals("ACT_COUNT_END") ||
                       notification.Name.Equals("ACT_COUNT_DOWN")) {
                if (!isWindowVisibled()) {
                    return;
                }

                // Body is read as an int activity id only inside this branch, so other panel types
                // never cast it.
                if (m_view.m_curShowType == ReChargeActConfigData.RE_7_PAY ||
                    m_view.m_curShowType == ReChargeActConfigData.RE_TIME_TOTLE_PAY ||
                    m_view.m_curShowType == ReChargeActConfigData.RE_SINGLE_PAY) {
                    int actId = (int)notification.Body;
                    // Only the activity whose id equals getFirstID() restarts the countdown; for
                    // example, with first id 12, an event for id 15 is ignored.
                    if (actId == m_view.m_timeTotleWrapper.getFirstID()) {
                        m_view.m_timeTotleWrapper.setCDCountDown();
                    }
                }
            } else if (notification.Name.Equals("ACT_TOTLE_PAY_NOTI")) {
                if (!isWindowVisibled()) {
                    return;
                }

                if (m_view.m_curShowType == ReChargeActConfigData.RE_7_PAY ||
                    m_view.m_curShowType == ReChargeActConfigData.RE_TIME_TOTLE_PAY ||
                    m_view.m_curShowType == ReChargeActConfigData.RE_SINGLE_PAY) {
                    // The three time-total panel types share one wrapper, while the limitless
                    // panel keeps its own total-pay display.
                    m_view.m_timeTotleWrapper.setTotlePay();
                } else if (m_view.m_curShowType == ReChargeActConfigData.RE_LIMITLESS) {
                    m_view.m_limitWrapper.setTotlePay();
                }
            }
        }

        protected override void doPrepareWindow()
        {
            // Builds the panels for the stored m_showType before the window is shown.
            initData();
        }

        protected override void doShowWindowInner()
        {

        }

        protected override void doDestroyWindowInner()
        {
            // The base teardown runs first, and m_view is cleared afterwards so nothing keeps the
            // destroyed view.
            base.doDestroyWindowInner();
            m_view = null;
        }

        protected override void doHideWindowInner()
        {
            // Clearing the type means a later open sets it again rather than reusing the last
            // panel choice.
            m_showType = ReChargeActConfigData.NONE;
            releaseAvatars();
        }

        protected void releaseAvatars()
        {
            if (m_view != null) {
            }
        }

        protected void initData()
        {
            // Order matters: reset clears the view, updateList builds the panel for m_showType,
            // and award state is refreshed last against that list.
            m_view.reset();
            m_view.updateList(m_showType);
            m_view.updateAwardState();
        }

        protected override void addEvent()
        {
            // Must stay paired with removeEvent so the close button never keeps a listener after
            // the window's events are removed.
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        #region UI事件

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The close button is the only wrapper registered in addEvent, so no other wrapper is
            // expected here.
            if (wrapper.Equals(m_view.m_btnClose)) {
                hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        #endregion
    }
}
