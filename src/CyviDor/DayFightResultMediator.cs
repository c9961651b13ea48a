/*
 * Shows the result window for copies whose config type is 19, 20 or 21, and routes the player
 * either out of the battle or into another run. A COPY_END_END notification is stored in
 * m_copyEndMsg and opens the window. Showing the window then reads that stored message to load
 * m_config and fill the view, so the message must arrive before the window opens. Claiming the
 * award sends GET_DAY_COPY_AWARD_DO, and the ITEM_CHANGE_SHOW_NOTI that follows shows award tips:
 * either a level-up window after all windows are hidden, or a prompt whose response leaves the
 * copy. The static processReturnDayFightCopy performs the exit and may queue the day-fight window
 * for the next scene.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.copy;
using com.bridano.v2.item;
using com.bridano.v2.character;
using com.bridano.v2.enm;

namespace CyviDor
{
    /// <summary>
    /// Listens to prompts so award tips can call back onPromptResponse, and to the view's three
    /// buttons.
    /// </summary>
    public class DayFightResultMediator : BaseWindowApplicationViewMediator, IPromptEventListener, IUIButtonWrapperEventListener
    {
        private DayFightResultView m_view;

        /// <summary>
        /// The last copy-end message of a matching type. It is read by initData, the claim buttons
        /// and the level-up path, and it stays set after the window hides.
        /// </summary>
        protected MessageCopyEndNoti m_copyEndMsg;

        private MessageAwardDropNoti m_awardMsg;

        /// <summary>
        /// The config for the copy in m_copyEndMsg, reloaded on each show. Its id is used when
        /// leaving or retrying.
        /// </summary>
        private CopyConfigData m_config;

        /// <summary>
        /// A reused level-up payload: m_key holds the current level, m_value the next level and
        /// m_value2 the copy id.
        /// </summary>
        private KeyValueVO m_levelVO;

        public DayFightResultMediator() : base("DAY_FIGHT_RESULT_MEDIATOR", "DayFightResultPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<DayFightResultView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("COPY_END_END");
            listInnerNotifies.Add("PROCESS_END_DAY_FIGHT_COPY");
            listInnerNotifies.Add("GET_DAY_COPY_AWARD_END");
            listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("COPY_END_END"))
            {
                MessageCopyEndNoti notif = (MessageCopyEndNoti)notification.Body;
                // Config table 9 is looked up by copy id. An unknown id drops the notification
                // without opening the window.
                CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, notif.copyid) as CopyConfigData;
                if (copyConfigData == null)
                {
                    return;
                }
                // Other copy types leave the stored message and the window untouched.
                if (copyConfigData.getCopyType() == 19 || copyConfigData.getCopyType() == 20 || copyConfigData.getCopyType() == 21)
                {
                    this.m_copyEndMsg = (MessageCopyEndNoti)notification.Body;
                    GameFunction.showMediator("DAY_FIGHT_RESULT_MEDIATOR");
                }
            }
            else if (notification.Name.Equals("PROCESS_END_DAY_FIGHT_COPY"))
            {
                int copyid = (int)notification.Body;
                // Lets other code trigger the same exit path as the close button.
                processReturnDayFightCopy(copyid);
            }
            else if (notification.Name.Equals("GET_DAY_COPY_AWARD_END"))
            {
            }
            else if ("ITEM_CHANGE_SHOW_NOTI" == notification.Name)
            {
                // Award tips are shown only while this window is open, so drops from other screens
                // are ignored here.
                if (!this.isWindowVisibled())
                {
                    return;
                }
                this.showGetAward((MessageAwardDropNoti)notification.Body);
            }
        }

        protected void showGetAward(MessageAwardDropNoti msg)
        {
            // Messages with no system field, or with a system outside 143 to 145, are not handled
            // by this window.
            if (!msg.systemSpecified)
            {
                return;
            }
            int system = msg.system;
            if (system != 143 && system != 144 && system != 145)
            {
                return;
            }
            if (this.m_levelVO == null)
            {
                // Created once and reused for later awards.
                this.m_levelVO = new KeyValueVO(0, 0);
            }
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int level = roleData.getLevel();
            this.m_levelVO.m_key = level;
            int expAward = 0;
            // The value of award key 2 is taken as the experience gained. If several entries have
            // key 2, the last one wins.
            foreach (AttrKeyValue award in msg.awards)
            {
                if (award.key == 2)
                {
                    expAward = award.value;
                }
            }
            RoleLevelConfigData roleLevelConfigData = ConfigDataManagerCenter.getInstance().getData(25, level) as RoleLevelConfigData;
            long curExp = roleData.getCurExp();
            long needExp = roleLevelConfigData.getNeedExp();
            // Example: a need of 1000 and a current 800 leave 200 to the next level. An award of
            // 250 takes the level-up branch and 150 does not. A missing next-level config also
            // keeps the normal branch.
            long expToNext = needExp - curExp;
            RoleLevelConfigData nextLevelConfig = ConfigDataManagerCenter.getInstance().getData(25, level + 1) as RoleLevelConfigData;
            if (expAward >= expToNext && nextLevelConfig != null)
            {
                this.m_levelVO.m_value = level + 1;
                this.m_levelVO.m_value2 = this.m_copyEndMsg.copyid;
                // All windows are hidden first, and the callback then sends OPEN_LEVEL_UP with
                // m_levelVO. The tips get no listener here, so onPromptResponse is not reached on
                // this path.
                ApplicationControllerCenter.getInstance().windowApplicationController().hideAllWindows(new EventDelegate.Callback(this.onWindowAllHide));
                EffectMediator.showAwardCommonTips(msg.awards, null, null);
            }
            else
            {
                // Passing this with the tag "award" makes the tips call onPromptResponse, which
                // leaves the copy.
                EffectMediator.showAwardCommonTips(msg.awards, this, "award");
            }
        }

        protected void onWindowAllHide()
        {
            this.SendNotification("OPEN_LEVEL_UP", this.m_levelVO);
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param = null)
        {
            // The param is the tag passed to showAwardCommonTips. Any other tag is ignored.
            string promptTag = (string)param;
            if (promptTag.Equals("award"))
            {
                processReturnDayFightCopy(this.m_config.getId());
            }
        }

        protected override void doPrepareWindow()
        {
            // Hides every view part and re-enables both close buttons before initData decides what
            // to show.
            this.m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        protected override void doHideWindowInner()
        {
        }

        protected void initData()
        {
            // Relies on m_copyEndMsg having been set by COPY_END_END before the window was shown.
            this.m_config = (ConfigDataManagerCenter.getInstance().getData(9, this.m_copyEndMsg.copyid) as CopyConfigData);
            this.m_view.setDetails(this.m_copyEndMsg);
        }

        protected override void addEvent()
        {
            // Each listener added here is removed in removeEvent. Clicks on these buttons arrive
            // in onUIButtonWrapperClick.
            this.m_view.m_btnClose.addListener(this);
            this.m_view.m_btnClose2.addListener(this);
            this.m_view.m_btnAgain.addListener(this);
        }

        protected override void removeEvent()
        {
            this.m_view.m_btnClose.removeListener(this);
            this.m_view.m_btnClose2.removeListener(this);
            this.m_view.m_btnAgain.removeListener(this);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Drops the view reference. doInitUIs sets it again when the window is rebuilt.
            this.m_view = null;
        }

        public static void processReturnDayFightCopy(int copyid)
        {
            // Exits the battle copy first, and only afterwards goes back to the previous scene.
            ApplicationFacade.getInstance().SendNotification("EXIT_BATTLE_COPY_NOTI", copyid);
            CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, copyid) as CopyConfigData;
            int guideId = ConfigDataManagerCenter.getConstConfig(70).getFirstIntValue();
            // Queues the day-fight window to open after the scene change when the guide id from
            // const config 70 is zero or that guide is complete.
            if (AppCC.instance.guideApplicationcontroller().isGuideComplete(guideId) || guideId == 0)
            {
                AppCC.instance.windowController.addSceneAppendNotification("OPEN_DAY_FIGHT", string.Empty, null);
            }
            ApplicationFacade.getInstance().SendNotification("GO_BACK_LAST_SCENE");
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                // Disabling the button blocks a second claim until reset re-enables it on the next
                // show.
                wrapper.isEnabled = false;
                this.SendNotification("GET_DAY_COPY_AWARD_DO", this.m_copyEndMsg);
            }
            else if (wrapper.Equals(this.m_view.m_btnClose2))
            {
                wrapper.isEnabled = false;
                // The view sets buttonKey to "close" when there is nothing to claim, and then the
                // copy is left directly. Otherwise the award is claimed.
                if (wrapper.buttonKey.Equals("close"))
                {
                    processReturnDayFightCopy(this.m_config.getId());
                }
                else
                {
                    this.SendNotification("GET_DAY_COPY_AWARD_DO", this.m_copyEndMsg);
                }
            }
            else if (wrapper.Equals(this.m_view.m_btnAgain))
            {
                // Copy types 19, 20 and 21 read daily limit entries 56, 57 and 58 respectively.
                int copyType = this.m_config.getCopyType();
                
                LimitInfo limitInfo = null;
                if (copyType == 19)
                {
                    limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(56);
                }
                else if (copyType == 20)
                {
                    limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(57);
                }
                else if (copyType == 21)
                {
                    limitInfo = AppCC.instance.myPlayerController.getDayLimitInfo(58);
                }
                // Remaining runs are total minus done. For example, 3 total and 3 done gives 0,
                // which shows prompt string 1454 instead of retrying.
                int leftCount = limitInfo.totleCount - limitInfo.doneCount;
                if (leftCount <= 0)
                {
                    AppCC.instance.promptController.showBottomPromptGuideBox(LanguageConfig.instance.getCommonString(1454), true, PromptDefine.AudioStyle.Common);
                }
                else
                {
                    this.SendNotification("FIGHT_COPY_AGAIN", this.m_config.getId());
                }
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
