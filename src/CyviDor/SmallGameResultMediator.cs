/*
 * Shows the campus small-game result popup and keeps its state. Reward values, the game result and
 * the activity win count come in through notifications. They are kept in fields, so values that
 * arrive while the window is hidden still appear when it is next shown through initData. A
 * random-entrance notification with result 1, or the end of the card-flip stage, opens the window.
 * The OK button clears the rewards, shows the terrain, asks to enter the current city scene and
 * announces the return to campus. The view switches between an activity layout and the normal win
 * or lose layout, and picks sprites, tweens and sounds to match.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.campus;

namespace CyviDor
{
    class SmallGameResultMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private SmallGameResultView m_view;
        /// <summary>
        /// The two reward values shown as "+N". OK clears them, and initData skips them while both
        /// are 0.
        /// </summary>
        private int m_campusPoint =0;
        private int m_campusScore =0;
        /// <summary>
        /// Set to -1 when no win count is known; activity mode shows that value as "-1".
        /// </summary>
        private int m_activityPoint = 0;
        /// <summary>
        /// -1 means no result has come in yet, and initData then leaves the win or lose panel
        /// alone.
        /// </summary>
        private int m_result = -1;

        /// <summary>
        /// This mediator name matches the string passed to GameFunction.showMediator below, which
        /// is how notifications open this window.
        /// </summary>
        public SmallGameResultMediator()
            : base("CAMPUS_RESULT_MEDIATOR",
                    "SmallGameResultPF",
                    UIWidget.Pivot.Center,
                    CommonEnumDefine.WindowLayerIndex.Popup)
        {
            
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<SmallGameResultView>();
        }

        //所有关心的消息
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
            listInnerNotifies.Add(ApplicationNotificationCenter.END_CAMPUS_GAME_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.RANDOM_CAMPUS_ENTRANCE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.END_CAMPUS_FANPAI_NOTI);
        }

        //消息处理
        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == "ITEM_CHANGE_SHOW_NOTI")
            {
                com.bridano.v2.item.MessageAwardDropNoti message = notification.Body as com.bridano.v2.item.MessageAwardDropNoti;
                // Only award systems 103 and 104 change the stored values. Other systems still
                // reach the visible check below and refresh the panel with the old values.
                if (message.system == 103 || message.system == 104)
                {
                    List<com.bridano.v2.character.AttrKeyValue> awards = message.awards;
                    foreach (com.bridano.v2.character.AttrKeyValue ak in awards)
                    {
                        // Awards with key 26 fill m_campusPoint and key 25 fill m_campusScore. A
                        // later entry with the same key overwrites an earlier one, and a missing
                        // key keeps the previous value.
                        if (ak.key == 26)
                        {
                            //039学分
                            m_campusPoint = ak.value;
                        }
                        if (ak.key == 25)
                        {
                            //040学时
                            m_campusScore = ak.value;
                        }
                    }
                    //如果是本人参与游戏胜利，标记胜利，服务器主动推送时数据中不包含游戏id和玩家id
                    if (message.system == 103)
                    {
                        // System 103 also records a win in the campus controller, because
                        // server-pushed data has no game or player id.
                        ApplicationControllerCenter.getInstance().campusApplicationcontroller().setIsPlayGameAndWin(true);
                    }
                    if (DebugInfo.DEBUG)
                    {
                        Debug.Log(string.Format("point:\t{0}\tscore:\t{1}", m_campusPoint, m_campusScore));
                    }
                }
                // While hidden the values are only stored; initData shows them when the window
                // opens.
                if (isWindowVisibled() == false)
                    return;

                // Any item-drop notification that arrives while the window is visible resets the
                // activity count to -1.
                m_activityPoint = -1;
                m_view.updateConfirmPanelValue(m_campusPoint, m_campusScore);
            }
            else if (notification.Name == ApplicationNotificationCenter.END_CAMPUS_GAME_NOTI)
            {
                MessageEndGameNoti message = notification.Body as MessageEndGameNoti;
                m_result = message.result;
                // When the message has no win count, -1 is stored instead of a stale count.
                if (message.winset_countSpecified == true)
                {
                    m_activityPoint = message.winset_count;
                }
                else
                {
                    m_activityPoint = -1;
                }
                
                // The result is kept while hidden and applied by initData once the window shows.
                if (isWindowVisibled() == false)
                    return;
                updateConfirmPanel();
            }
            else if (notification.Name == ApplicationNotificationCenter.RANDOM_CAMPUS_ENTRANCE_NOTI)
            {
                MessageRandomEntranceOpenNoti message = notification.Body as MessageRandomEntranceOpenNoti;
                // Result 1 sets m_result to 1. If the window is hidden it is opened, and its show
                // path calls updateConfirmPanel because m_result is no longer -1.
                if (message.result == 1)
                {
                    m_result = 1;
                    if (isWindowVisibled() == false)
                    {
                        GameFunction.showMediator("CAMPUS_RESULT_MEDIATOR");
                        return;
                    }
                    updateConfirmPanel();
                }
            }
            else if (notification.Name == ApplicationNotificationCenter.END_CAMPUS_FANPAI_NOTI)
            {
                // Opens the window without storing anything, so it shows whatever values are
                // already held.
                GameFunction.showMediator("CAMPUS_RESULT_MEDIATOR");
            }
        }

        protected override void doPrepareWindow()
        {
            // Resets the labels to "+0" and "0" before each show, so old text never appears.
            m_view.reset();
        }

        protected override void addEvent()
        {
            base.addEvent();
            // Matches the removeListener call in removeEvent, so each show registers the OK button
            // once.
            m_view.m_btnOk.addListener(this);
        }

        protected override void removeEvent()
        {
            base.removeEvent();
            m_view.m_btnOk.removeListener(this);
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        /// <summary>
        /// Activity mode shows the event score. Otherwise the point and hour rewards are written
        /// when either is non-zero; when both are 0 the "+0" text set by reset stays.
        /// </summary>
        protected void initData()
        {
            if (ApplicationControllerCenter.getInstance().campusApplicationcontroller().getActivityID() > 0)
            {
                m_view.updateConfirmPanelValueWithActivity(m_activityPoint);
            }
            else if (m_campusPoint != 0 || m_campusScore != 0)
            {
                m_view.updateConfirmPanelValue(m_campusPoint, m_campusScore);
            }
            // Skipped until an end-game or entrance notification has set a result.
            if (m_result != -1)
            {
                updateConfirmPanel();
            }
        }

        //更新结算界面状态
        protected void updateConfirmPanel()
        {
            // A positive activity id picks the activity layout; otherwise the normal win or lose
            // layout is used.
            if (ApplicationControllerCenter.getInstance().campusApplicationcontroller().getActivityID() > 0)
            {
                m_view.updateConfirmPannel(m_result, true);
            }
            else
            {
                m_view.updateConfirmPannel(m_result, false);
            }
            
        }

        protected override void doHideWindowInner()
        {
        }
   
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnOk))
            {
                // Clearing the values makes the next initData skip the reward labels until new
                // awards arrive. m_result and m_activityPoint are not cleared here.
                this.m_campusScore = 0;
                this.m_campusPoint = 0;
                //清除上次玩游戏时，角色升级时候的记忆，保证结果界面的第一次发送请求
                ApplicationControllerCenter.getInstance().campusApplicationcontroller().compareMaxPlayerGradeId();
                ApplicationControllerCenter.getInstance().terrainApplicationController().showTerrain();
				int mapNum = AppCC.instance.campusApplicationcontroller().getCurCityId();
                // The scene request carries the current city id from the campus controller.
                ApplicationFacade.instance.SendNotification("REQ_SERVER_ENTER_SCENE_DO", mapNum);
                ApplicationFacade.instance.SendNotification(ApplicationNotificationCenter.END_SMALLGAME_TO_CAMPUS_NOTI);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper) { }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed) { }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // The view is dropped after the base teardown has run.
            m_view = null;
        }
    }

    class SmallGameResultView : UIWindowWrapper
    {

        public UISpriteWrapper m_ConfirmResultLabel;
        public UILabelWrapper m_CampusScoreVal;
        public UILabelWrapper m_CampusPointVal;
        public UIButtonWrapper m_btnOk;
        public UISpriteWrapper m_ConfirmHuizhanLabel;
        public UILabelWrapper m_ActivityScoreVal;

        public UILabelWrapper m_ActivityTitle;
        public UIWrapper m_gameContainer;
        public UIWrapper m_activityContainer;




        /// <summary>
        /// Sound ids played by updateConfirmPannel: the win id for activity mode or a win, the lose
        /// id otherwise.
        /// </summary>
        public string audioId_win = "";
        public string audioId_lose = "";

        public SmallGameResultView()
            : base()
        {

        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            m_CampusScoreVal.text = "+0";
            m_CampusPointVal.text= "+0";
            m_ActivityScoreVal.text = "0";
        }

        //更新游戏结束结果
        public void updateConfirmPannel(int win, bool isAcitivity = false)
        {
            // Read at call time, so the captain and helper sprites follow the current captain
            // state.
            bool isCaptain = ApplicationControllerCenter.getInstance().campusApplicationcontroller().isCaptain();
            // Stops any running tween in the queue before a new one starts.
            UITweenerWrapperManager.instance.stopTweenerQueue("SmallGameResultPF");
            // Activity mode ignores win: it always uses huizhan_1, tween 4 and the win sound.
            if (isAcitivity == true)//活动模式
            {
                m_gameContainer.hide();
                m_activityContainer.show();

                m_ConfirmResultLabel.hide();
                m_ActivityTitle.show();

                m_ConfirmHuizhanLabel.spriteName = string.Format("huizhan_{0}", 1);
                UITweenerWrapperManager.instance.playTweenerQueue("SmallGameResultPF", 4, null, false, null, null, false);
                AppCC.instance.audioApplicationController().playUISound(audioId_win);
            }
            else//校内模式
            {
                m_gameContainer.show();
                m_activityContainer.hide();
                
                m_ConfirmResultLabel.show();
                m_ConfirmHuizhanLabel.show();
                m_ActivityTitle.hide();
                // Only 1 counts as a win; any other value, -1 included, takes the lose branch.
                if (win == 1)
                {
                    m_ConfirmResultLabel.spriteName = (isCaptain == true) ? string.Format("copy_resultSuccess") : string.Format("result_help_win");
                    m_ConfirmHuizhanLabel.spriteName = string.Format("huizhan_{0}", 1);
                    UITweenerWrapperManager.instance.playTweenerQueue("SmallGameResultPF", 2, null, false, null, null, false);
                    AppCC.instance.audioApplicationController().playUISound(audioId_win);
                }
                else
                {
                    m_ConfirmResultLabel.spriteName = (isCaptain == true) ? string.Format("copy_resultFiled") : string.Format("result_help_fail");
                    m_ConfirmHuizhanLabel.spriteName = string.Format("huizhan_{0}", 0);
                    UITweenerWrapperManager.instance.playTweenerQueue("SmallGameResultPF", 3, null, false, null, null, false);
                    AppCC.instance.audioApplicationController().playUISound(audioId_lose);
                }
            }
        }
        //更新游戏结束结果界面中状态值
        public void updateConfirmPanelValue(int campusPoint, int campusScore)
        {
            // Adds a "+" in front, e.g. 30 gives "+30".
            m_CampusPointVal.text = StringUtils.combine("+", campusPoint.ToString());
            m_CampusScoreVal.text = StringUtils.combine("+", campusScore.ToString());
        }
        //校内组队模式中结算界面状态
        public void updateConfirmPanelValueWithActivity(int point)
        {
            // No prefix is added, so the -1 placeholder shows as "-1".
            m_ActivityScoreVal.text = point.ToString();
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Each listed child is disposed and its field cleared after the base disposal.
            UIWrapperHelper.instance.dispose(m_ConfirmResultLabel, false, destroy, true);
            m_ConfirmResultLabel = null;
            UIWrapperHelper.instance.dispose(m_CampusScoreVal, false, destroy, true);
            m_CampusScoreVal = null;
            UIWrapperHelper.instance.dispose(m_CampusPointVal, false, destroy, true);
            m_CampusPointVal = null;
            UIWrapperHelper.instance.dispose(m_ActivityScoreVal, false, destroy, true);
            m_ActivityScoreVal = null;
            UIWrapperHelper.instance.dispose(m_btnOk, false, destroy, true);
            m_btnOk = null;
            UIWrapperHelper.instance.dispose(m_ConfirmHuizhanLabel, false, destroy, true);
            m_ConfirmHuizhanLabel = null;
        }
    }
}
