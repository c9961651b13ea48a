namespace CyviDor
{
    using com.bridano.v2.copy;
    using com.bridano.v2.enm;
    using com.bridano.v2.quest;
    using com.bridano.v2.social;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Window listing the stages of one kind, with a detail panel for the selected stage.
    /// </summary>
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
            // Creates 15 list items up front; setCopyList adds more on demand when a kind has more
            // stages.
            for (int i = 0; i < 15; i++)
            {
                UIImageButtonWrapper item = null;
                GameObject obj2 = null;
                obj2 = this.m_Grid.createItem();
                item = obj2.GetComponent<UIImageButtonWrapper>();
                item.addListener(this);
                item.buttonKey = "taskItem";
                this.m_MySelectList.Add(item);
            }
        }

        public void reset()
        {
            this.resetList();
            this.m_topTxt.hide();
            this.m_topNoneTxt.hide();
            // m_topNoneTxt is hidden twice.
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
            this.m_Grid.deactiveItems();
            this.m_taskListWrapper.scrollToTop(true);
        }

        public void setCopyList(int copyType)
        {
            int firstCopy = 0;
            // Looks through the task list of type 6 for the first pass-stage task whose stage has
            // this kind; that stage becomes the preferred selection.
            List<QuestInfoBase> taskListBy = ApplicationControllerCenter.getInstance().taskController.getTaskListBy(6, false);
            foreach (QuestInfoBase base2 in taskListBy)
            {
                TaskConfigData data = CDMC.instance.getData(0x35, base2.questid) as TaskConfigData;
                if (data == null)
                {
                    continue;
                }
                // Only the first target of each task is checked.
                int key = data.getTargetList()[0];
                TaskTargetConfigData data2 = CDMC.instance.getData(0x36, key) as TaskTargetConfigData;
                if (data2 == null)
                {
                    continue;
                }
                if (data2.getType() != TaskTargetConfigData.TYPE_PASS_COPY)
                {
                    continue;
                }
                CopyConfigData data3 = CDMC.instance.getData(9, data2.getParam1()) as CopyConfigData;
                if (data3 == null)
                {
                    continue;
                }
                if (data3.getCopyType() == copyType)
                {
                    firstCopy = data3.getId();
                    break;
                }
            }
            // The stage last entered from this window, or 0 if none has been entered yet.
            int num3 = this.m_mediator.getLastFightCopy();
            this.m_copyType = copyType;
            this.m_copyList.Clear();
            Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray(9);
            if (dataArray != null)
            {
                foreach (int num4 in dataArray.Keys)
                {
                    CopyConfigData data4 = (CopyConfigData) dataArray[num4];
                    if (data4.getCopyType() == this.m_copyType)
                    {
                        this.m_copyList.Add(data4);
                    }
                }
                // Every stage is listed; stages above the player's level are greyed but still
                // selectable.
                int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
                int num6 = 0;
                int num7 = 1;
                int index = -1;
                CopyConfigData copyConfigData = null;
                CopyConfigData data7 = null;
                foreach (CopyConfigData data8 in this.m_copyList)
                {
                    UIImageButtonWrapper buttonWrapper = null;
                    GameObject obj4 = null;
                    // Reuses pooled items by position and creates extra items only when the pool
                    // runs short.
                    if (num6 >= this.m_MySelectList.Count)
                    {
                        obj4 = this.m_Grid.createItem();
                        buttonWrapper = obj4.GetComponent<UIImageButtonWrapper>();
                        buttonWrapper.addListener(this);
                        buttonWrapper.buttonKey = "taskItem";
                        this.m_MySelectList.Add(buttonWrapper);
                    }
                    else
                    {
                        buttonWrapper = this.m_MySelectList[num6];
                    }
                    if (data8.getId() == num3)
                    {
                        data7 = ConfigDataManagerCenter.getInstance().getData(9, data8.getId()) as CopyConfigData;
                    }
                    // index is the list position of the task stage. num7 counts from 1 and stops
                    // growing once the last entered stage is found, so it is that stage's 1-based
                    // position.
                    if (data8.getId() == firstCopy)
                    {
                        copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, data8.getId()) as CopyConfigData;
                        index = num6;
                    }
                    else if (data7 == null)
                    {
                        num7++;
                    }
                    buttonWrapper.setParam(data8);
                    buttonWrapper.m_imageLabel.text = string.Empty;
                    buttonWrapper.m_userLabel.text = data8.getTitle();
                    buttonWrapper.m_userWrapper.hide();
                    int openLevel = data8.getOpenLevel();
                    if (level < openLevel)
                    {
                        UIUtility.grayColorUISprite(buttonWrapper.m_noticeSP);
                    }
                    else
                    {
                        UIUtility.recoverColorUISprite(buttonWrapper.m_noticeSP);
                    }
                    this.m_Grid.activeItemAt(num6);
                    num6++;
                }
                // Treated as the number of rows visible without scrolling: no scrolling is needed
                // unless the target lies beyond that.
                int num9 = 5;
                int num10 = num6;
                if (this.m_copyList.Count > 0)
                {
                    // Selection priority: task stage, then last entered stage, then the first
                    // stage.
                    if (copyConfigData != null)
                    {
                        if (index > num9)
                        {
                            // Scroll fraction, for example 20 stages with the target at index 9
                            // gives (9-5+1)/(20-5) = 5/15.
                            int num11 = (index - num9) + 1;
                            int num12 = num10 - num9;
                            this.m_taskListWrapper.scrollTo(0f, ((float) num11) / ((float) num12), false);
                        }
                        else
                        {
                            this.m_taskListWrapper.scrollToTop(true);
                        }
                        this.setDetails(copyConfigData);
                    }
                    else if (data7 != null)
                    {
                        if (num7 > num9)
                        {
                            int num13 = (num7 - num9) + 1;
                            int num14 = num10 - num9;
                            this.m_taskListWrapper.scrollTo(0f, ((float) num13) / ((float) num14), false);
                        }
                        else
                        {
                            this.m_taskListWrapper.scrollToTop(true);
                        }
                        this.setDetails(data7);
                    }
                    else
                    {
                        this.m_taskListWrapper.scrollToTop(true);
                        this.setDetails(this.m_copyList[0]);
                    }
                    // Marks the row whose id setDetails just stored in m_curCopyID.
                    this.setCheck(this.m_curCopyID);
                }
            }
        }

        private void setCheck(int copyID)
        {
            foreach (UIImageButtonWrapper wrapper in this.m_MySelectList)
            {
                // Disabled rows are skipped; only visible rows get their check mark updated.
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
            this.m_msg = msg;
            if (msg.players.Count != 0)
            {
                ClientRankInfo info = msg.players[0];
            }
        }

        /// <summary>
        /// Requests the stage's rank, shows its unlock state, best score and rewards, and binds the
        /// fight button to this stage.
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
                // The fight button is enabled by attempts left only when the stage is unlocked.
                this.setBtnState();
            }
            this.m_btnFight.setParam(config);
            this.setTopScore();
            // Every reward slot is hidden first so that leftovers from the last stage never show;
            // drops beyond the slot count are dropped.
            foreach (ButtonHookWrapper wrapper in this.m_awardHookList)
            {
                wrapper.hide();
            }
            // Only the first drop bag is shown.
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

        public void setTopScore()
        {
            CopyConfigData data = ConfigDataManagerCenter.getInstance().getData(9, this.m_curCopyID) as CopyConfigData;
            if (data != null)
            {
                DailyCopyInfo info = AppCC.instance.copyController.getDayCopyInfo(data.getId());
                int num = 0;
                if (info != null)
                {
                    num = info.maxScore;
                }
                // A best score of 0 or no record means never played, so the "none" label is shown.
                if (num == 0)
                {
                    this.m_topTxt.hide();
                    this.m_topNoneTxt.show();
                }
                else
                {
                    this.m_topNoneTxt.hide();
                    this.m_topTxt.show();
                    this.m_topTxt.setCountDownMC(num);
                }
            }
        }

        public void setBtnState()
        {
            // Only kinds 3 and 4 map to a daily limit; other kinds use limit type 0.
            int kind = 0;
            kDayLimitType zero = (kDayLimitType) 0;
            if (this.m_copyType == 3)
            {
                kind = 2;
                zero = kDayLimitType.enmDayLimitType_ExpCopyTimes;
            }
            else if (this.m_copyType == 4)
            {
                kind = 3;
                zero = kDayLimitType.enmDayLimitType_GoldCopyTimes;
            }
            LimitInfo dayLimitInfo = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo((int) zero);
            int num = dayLimitInfo.totleCount - dayLimitInfo.doneCount;
            if (num <= 0)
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
            // Every stage row carries the key "taskItem" and a CopyConfigData param.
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
