/*
 * Lists the stages of one copy type in a scrolling grid and shows details for the selected stage:
 * title, open-level text, best score, drop rewards, and a fight button enabled by the daily limit.
 * setCopyList rebuilds the list from config table 9 and selects a stage. It first tries the stage
 * that a pass-copy task in task list 6 targets, then the stage the mediator last fought, then the
 * first stage. It scrolls that stage into view, calls setDetails and marks the row with setCheck.
 * Row buttons are reused across calls and all carry the "taskItem" key, which routes their clicks
 * to selection. setDetails also sends GET_RANK_DO, whose reply reaches setTopRank through the
 * mediator.
 */
namespace CyviDor
{
    using com.bridano.v2.copy;
    using com.bridano.v2.enm;
    using com.bridano.v2.quest;
    using com.bridano.v2.social;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class DayCopyView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public UIScrollItemGridWrapper m_Grid;
        public UIScrollViewWrapper m_taskListWrapper;
        protected List<UIImageButtonWrapper> m_MySelectList;
        public UIWrapper m_detalsWrapper;
        public TextFieldWrapper m_infoTxt;
        public TextFieldWrapper m_notOpenTxt;
        public CountDownWrapper m_topTxt;
        public CountDownWrapper m_topNoneTxt;
        public List<ButtonHookWrapper> m_awardHookList;
        public UIImageButtonWrapper m_btnFight;
        private int m_copyType;
        protected int m_curCopyID;
        private List<CopyConfigData> m_copyList;
        public DayCopyMediator m_mediator;
        private MessageRankNoti m_msg;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // The pooled row buttons are disposed through the list overload, then the list is
            // nulled.
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_MySelectList, false, destroy, true);
            this.m_MySelectList = null;
            UIWrapperHelper.instance.dispose(this.m_Grid, false, destroy, true);
            this.m_Grid = null;
            UIWrapperHelper.instance.dispose(this.m_taskListWrapper, false, destroy, true);
            this.m_taskListWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_detalsWrapper, false, destroy, true);
            this.m_detalsWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_infoTxt, false, destroy, true);
            this.m_infoTxt = null;
            UIWrapperHelper.instance.dispose(this.m_notOpenTxt, false, destroy, true);
            this.m_notOpenTxt = null;
            UIWrapperHelper.instance.dispose(this.m_topTxt, false, destroy, true);
            this.m_topTxt = null;
            UIWrapperHelper.instance.dispose(this.m_topNoneTxt, false, destroy, true);
            this.m_topNoneTxt = null;
            UIWrapperHelper.instance.dispose(this.m_btnFight, false, destroy, true);
            this.m_btnFight = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
        }

        protected override void onInitWrapper()
        {
            this.m_copyList = new List<CopyConfigData>();
            this.m_MySelectList = new List<UIImageButtonWrapper>();
            // Fifteen rows are created up front; setCopyList adds more when a type has more
            // stages.
            for (int i = 0; i < 15; i++)
            {
                UIImageButtonWrapper item = null;
                GameObject itemObject = null;
                itemObject = this.m_Grid.createItem();
                item = itemObject.GetComponent<UIImageButtonWrapper>();
                item.addListener(this);
                item.buttonKey = "taskItem";
                this.m_MySelectList.Add(item);
            }
        }

        public void reset()
        {
            // resetList deactivates every row and scrolls to the top, so nothing from the previous
            // type stays visible.
            this.resetList();
            this.m_topTxt.hide();
            this.m_topNoneTxt.hide();
            this.m_topNoneTxt.hide();
            this.m_notOpenTxt.hide();
            this.m_btnFight.hide();
            this.m_infoTxt.m_label.text = string.Empty;
        }

        public void updateMyPoint()
        {
            int consume = ConsumeUtility.getMyCountBy(29, string.Empty);
        }

        private void resetList()
        {
            // Deactivated rows come back only through activeItemAt in setCopyList.
            this.m_Grid.deactiveItems();
            this.m_taskListWrapper.scrollToTop(true);
        }

        public void setCopyList(int copyType)
        {
            int firstCopy = 0;
            // Chain per task: task config (table 0x35) → first target id → target config (table
            // 0x36), which must be TYPE_PASS_COPY → param1 as a copy id in table 9. A missing
            // config at any step skips the task, the first match of this copy type wins, and
            // firstCopy stays 0 when nothing matches.
            List<QuestInfoBase> taskListBy = ApplicationControllerCenter.getInstance().taskController.getTaskListBy(6, false);
            foreach (QuestInfoBase quest in taskListBy)
            {
                TaskConfigData taskConfig = CDMC.instance.getData(0x35, quest.questid) as TaskConfigData;
                if (taskConfig == null)
                {
                    continue;
                }
                int key = taskConfig.getTargetList()[0];
                TaskTargetConfigData targetConfig = CDMC.instance.getData(0x36, key) as TaskTargetConfigData;
                if (targetConfig == null)
                {
                    continue;
                }
                if (targetConfig.getType() != TaskTargetConfigData.TYPE_PASS_COPY)
                {
                    continue;
                }
                CopyConfigData copyConfig = CDMC.instance.getData(9, targetConfig.getParam1()) as CopyConfigData;
                if (copyConfig == null)
                {
                    continue;
                }
                if (copyConfig.getCopyType() == copyType)
                {
                    firstCopy = copyConfig.getId();
                    break;
                }
            }
            // Read before the list is rebuilt; it matches no stage until the mediator records a
            // fight.
            int lastCopyID = this.m_mediator.getLastFightCopy();
            this.m_copyType = copyType;
            // Cleared so that repeated calls do not append stages from earlier types.
            this.m_copyList.Clear();
            Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray(9);
            if (dataArray != null)
            {
                foreach (int copyID in dataArray.Keys)
                {
                    CopyConfigData stageConfig = (CopyConfigData) dataArray[copyID];
                    if (stageConfig.getCopyType() == this.m_copyType)
                    {
                        this.m_copyList.Add(stageConfig);
                    }
                }
                int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
                int row = 0;
                int lastRow = 1;
                int index = -1;
                CopyConfigData copyConfigData = null;
                CopyConfigData lastCopyConfig = null;
                foreach (CopyConfigData stage in this.m_copyList)
                {
                    UIImageButtonWrapper buttonWrapper = null;
                    GameObject itemObject = null;
                    // Past the pooled rows a new row is created, wired and keyed like those built
                    // in onInitWrapper.
                    if (row >= this.m_MySelectList.Count)
                    {
                        itemObject = this.m_Grid.createItem();
                        buttonWrapper = itemObject.GetComponent<UIImageButtonWrapper>();
                        buttonWrapper.addListener(this);
                        buttonWrapper.buttonKey = "taskItem";
                        this.m_MySelectList.Add(buttonWrapper);
                    }
                    else
                    {
                        buttonWrapper = this.m_MySelectList[row];
                    }
                    if (stage.getId() == lastCopyID)
                    {
                        lastCopyConfig = ConfigDataManagerCenter.getInstance().getData(9, stage.getId()) as CopyConfigData;
                    }
                    // index is the list position of the task stage. lastRow counts from 1 and stops
                    // growing once the last entered stage is found, so it is that stage's 1-based
                    // position.
                    if (stage.getId() == firstCopy)
                    {
                        copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, stage.getId()) as CopyConfigData;
                        index = row;
                    }
                    else if (lastCopyConfig == null)
                    {
                        lastRow++;
                    }
                    buttonWrapper.setParam(stage);
                    buttonWrapper.m_imageLabel.text = string.Empty;
                    buttonWrapper.m_userLabel.text = stage.getTitle();
                    buttonWrapper.m_userWrapper.hide();
                    // A stage above the player's level is only greyed. Its row stays clickable,
                    // and setDetails then hides the fight button.
                    int openLevel = stage.getOpenLevel();
                    if (level < openLevel)
                    {
                        UIUtility.grayColorUISprite(buttonWrapper.m_noticeSP);
                    }
                    else
                    {
                        UIUtility.recoverColorUISprite(buttonWrapper.m_noticeSP);
                    }
                    // row is both the list position and the grid slot, so rows past the stage
                    // count stay deactivated.
                    this.m_Grid.activeItemAt(row);
                    row++;
                }
                // Five rows fit in view. When the target index is above 5, the scroll fraction is
                // (index - 5 + 1) / (rowCount - 5). For example, 12 stages with the task stage at
                // index 8 give 4/7 ≈ 0.57; an index of 5 or less scrolls to the top instead.
                int visibleRows = 5;
                int rowCount = row;
                if (this.m_copyList.Count > 0)
                {
                    if (copyConfigData != null)
                    {
                        if (index > visibleRows)
                        {
                            int scrollRows = (index - visibleRows) + 1;
                            int scrollRange = rowCount - visibleRows;
                            this.m_taskListWrapper.scrollTo(0f, ((float) scrollRows) / ((float) scrollRange), false);
                        }
                        else
                        {
                            this.m_taskListWrapper.scrollToTop(true);
                        }
                        this.setDetails(copyConfigData);
                    }
                    else if (lastCopyConfig != null)
                    {
                        if (lastRow > visibleRows)
                        {
                            int lastScrollRows = (lastRow - visibleRows) + 1;
                            int lastScrollRange = rowCount - visibleRows;
                            this.m_taskListWrapper.scrollTo(0f, ((float) lastScrollRows) / ((float) lastScrollRange), false);
                        }
                        else
                        {
                            this.m_taskListWrapper.scrollToTop(true);
                        }
                        this.setDetails(lastCopyConfig);
                    }
                    else
                    {
                        // With neither a task stage nor a last-fought stage in the list, the first
                        // stage is selected.
                        this.m_taskListWrapper.scrollToTop(true);
                        this.setDetails(this.m_copyList[0]);
                    }
                    // setDetails has just set m_curCopyID, so the row for the stage shown in the
                    // details gets the mark.
                    this.setCheck(this.m_curCopyID);
                }
            }
        }

        /// <summary>
        /// Only enabled, visible rows are compared. The matching row shows its m_userWrapper mark
        /// and the others hide theirs, so at most one stage id is marked.
        /// </summary>
        private void setCheck(int copyID)
        {
            foreach (UIImageButtonWrapper wrapper in this.m_MySelectList)
            {
                if (!wrapper.isEnabled)
                {
                }
                else if (wrapper.visible)
                {
                    CopyConfigData data = (CopyConfigData) wrapper.getParam();
                    if (data.getID() == copyID)
                    {
                        wrapper.m_userWrapper.show();
                    }
                    else
                    {
                        wrapper.m_userWrapper.hide();
                    }
                }
            }
        }

        public void setTopRank(MessageRankNoti msg)
        {
            // The latest rank message is kept on the view; only its first player entry is read,
            // and only when the list is not empty.
            this.m_msg = msg;
            if (msg.players.Count != 0)
            {
                ClientRankInfo info = msg.players[0];
            }
        }

        /// <summary>
        /// m_curCopyID set here is what setTopScore and setCheck rely on. The fight button gets the
        /// config as its param even when hidden, and setBtnState runs only at or above the open
        /// level.
        /// </summary>
        private void setDetails(CopyConfigData config)
        {
            ApplicationFacade.getInstance().SendNotification("GET_RANK_DO", config.getID());
            this.m_curCopyID = config.getID();
            this.m_infoTxt.m_label.text = config.getTitle();
            this.m_notOpenTxt.m_label.text = LanguageConfig.instance.getCommonString(0x25d, config.getOpenLevel());
            int openLevel = config.getOpenLevel();
            int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
            if (level < openLevel)
            {
                this.m_notOpenTxt.show();
                this.m_btnFight.hide();
            }
            else
            {
                this.m_notOpenTxt.hide();
                this.m_btnFight.show();
                this.setBtnState();
            }
            this.m_btnFight.setParam(config);
            this.setTopScore();
            // All hooks are hidden first, then filled from the first drop bag's list and stopped
            // at the hook count. For example, 6 drops and 4 hooks show the first 4.
            foreach (ButtonHookWrapper wrapper in this.m_awardHookList)
            {
                wrapper.hide();
            }
            int dropID = config.getDropBag()[0];
            List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropID, -1, -1);
            int index = 0;
            foreach (KeyValueVO keyvo in dropList)
            {
                if (index >= this.m_awardHookList.Count)
                {
                    break;
                }
                ButtonHookWrapper hookWrapper = this.m_awardHookList[index];
                UIUtility.hookLazyObject(keyvo.m_key, keyvo.m_value, hookWrapper, false);
                hookWrapper.show();
                index++;
            }
        }

        /// <summary>
        /// Reads the daily copy info for m_curCopyID. No info, or a max score of 0, shows the
        /// "none" text; otherwise the score is shown. An unknown id changes nothing.
        /// </summary>
        public void setTopScore()
        {
            CopyConfigData data = ConfigDataManagerCenter.getInstance().getData(9, this.m_curCopyID) as CopyConfigData;
            if (data != null)
            {
                DailyCopyInfo info = AppCC.instance.copyController.getDayCopyInfo(data.getId());
                int maxScore = 0;
                if (info != null)
                {
                    maxScore = info.maxScore;
                }
                if (maxScore == 0)
                {
                    this.m_topTxt.hide();
                    this.m_topNoneTxt.show();
                }
                else
                {
                    this.m_topNoneTxt.hide();
                    this.m_topTxt.show();
                    this.m_topTxt.setCountDownMC(maxScore);
                }
            }
        }

        /// <summary>
        /// Uses the same limit choice as DayBaseWrapper.setLimit: type 3 → exp-copy times, type 4 →
        /// gold-copy times. Fight is enabled while totleCount - doneCount is above 0.
        /// </summary>
        public void setBtnState()
        {
            int kind = 0;
            kDayLimitType limitType = (kDayLimitType) 0;
            if (this.m_copyType == 3)
            {
                kind = 2;
                limitType = kDayLimitType.enmDayLimitType_ExpCopyTimes;
            }
            else if (this.m_copyType == 4)
            {
                kind = 3;
                limitType = kDayLimitType.enmDayLimitType_GoldCopyTimes;
            }
            LimitInfo dayLimitInfo = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo((int) limitType);
            int leftCount = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
            if (leftCount <= 0)
            {
                this.m_btnFight.isEnabled = false;
            }
            else
            {
                this.m_btnFight.isEnabled = true;
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only grid rows carry "taskItem"; the mediator handles the close and fight buttons. A
            // row click shows details, moves the mark and plays the select sound.
            if (wrapper.buttonKey.Equals("taskItem"))
            {
                CopyConfigData data = (CopyConfigData) wrapper.getParam();
                this.setDetails(data);
                this.setCheck(data.getID());
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect, false, false);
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
