/*
 * Drives a tabbed window with four kinds of panel: achievements, an activity list with
 * point-threshold award buttons, a growth fund and a gold-buying panel. onInitWrapper must run
 * first, because it creates the lists, pre-builds rows and loads the config caches that every
 * other method reads. reset then builds the visible tabs from the paired type and text-id lists,
 * clears both scroll grids and shows one panel; later tab clicks go back through showWrapper. Rows
 * in both grids are pooled: a refresh reuses created widgets by position and only creates new grid
 * items when it needs more rows than the pool holds. Clicks are told apart by buttonKey and mostly
 * turned into facade notifications carrying an integer parameter.
 */
namespace CyviDor
{
    using com.bridano.v2.gmactivity;
    using com.bridano.v2.Operating;
    using com.bridano.v2.quest;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Registers itself as the listener for tab toggles, award buttons and achievement row buttons,
    /// so all their clicks arrive in onUIButtonWrapperClick.
    /// </summary>
    internal class ActiveShowView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        [SerializeField]
        public UIImageButtonWrapper m_btnClose;
        [SerializeField]
        public List<UIImageButtonWrapper> m_toggleList;
        /// <summary>
        /// Tab type per entry, matched by index with m_btnTypeLanList, which holds the language
        /// string id for that tab's caption; initBtnList indexes both lists with the same i, so
        /// m_btnTypeLanList needs at least as many entries.
        /// </summary>
        [SerializeField]
        public List<int> m_btnTypeList;
        [SerializeField]
        public List<int> m_btnTypeLanList;
        [SerializeField]
        public UIWrapper m_actContain;
        [SerializeField]
        public TextFieldWrapper m_actTxt;
        /// <summary>
        /// Award buttons whose GameObject name is "btn" followed by a number; onInitWrapper parses
        /// that number into the button's param, which is later used as the award id.
        /// </summary>
        [SerializeField]
        public List<UIImageButtonWrapper> m_actBtnList;
        /// <summary>
        /// Labels whose GameObject name is "Label" followed by a point value; the number becomes
        /// both the label param and the format argument of its text.
        /// </summary>
        [SerializeField]
        public List<UILabelWrapper> m_actLabelList;
        [SerializeField]
        public List<UIWrapper> m_actBtnEffectList;
        [SerializeField]
        public UIProgressBarWrapper m_PBAct;
        [SerializeField]
        public UIWrapper m_recordContainer;
        [SerializeField]
        public UIScrollViewWrapper m_ScrollWrapper;
        [SerializeField]
        public UIScrollItemGridWrapper m_MyGrid;
        /// <summary>
        /// Pool of activity rows, indexed in the same order as the items of m_MyGrid; setRecordList
        /// reuses entry n for the n-th record.
        /// </summary>
        protected List<ActiveItemWrapper> m_mySelectList;
        [SerializeField]
        public UISpriteWrapper m_maskSP;
        /// <summary>
        /// Activity show config table loaded once in onInitWrapper; initActList walks its values on
        /// every refresh and casts each one to AliveShowConfigData.
        /// </summary>
        private Dictionary<int, BaseConfigData> m_dic;
        protected int m_charID;
        public int m_onePageCount = 6;
        public UIWrapper m_achieveCon;
        public UIScrollViewWrapper m_achScrollWrapper;
        public UIScrollItemGridWrapper m_achMyGrid;
        protected List<AchieveItemWrapper> m_achMySelectList;
        /// <summary>
        /// Tab type values; they are compared with entries of m_btnTypeList and with the param that
        /// initBtnList stores on each visible toggle.
        /// </summary>
        public static int ACHIEVE = 1;
        public static int ACTIVE = 2;
        public GrowFundWrapper m_growWrapper;
        public static int GROW_FUND = 3;
        public BuyGoldWrapper m_buyGoldWrapper;
        public static int BUY_GOLD = 4;
        /// <summary>
        /// Activity ids read from const config in onInitWrapper; isShowBtn uses them to look up the
        /// growth fund and gold-buying GM activities, and they stay 0 if the growth fund config is
        /// missing.
        /// </summary>
        private int m_growActID;
        private int m_buyGoldActID;

        /// <summary>
        /// Calls the base first, then releases each wrapper and each pooled row list through
        /// UIWrapperHelper and nulls the field, so the view keeps no references to them afterwards.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_toggleList, false, destroy, true);
            this.m_toggleList = null;
            UIWrapperHelper.instance.dispose(this.m_buyGoldWrapper, false, destroy, true);
            this.m_buyGoldWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_growWrapper, false, destroy, true);
            this.m_growWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_maskSP, false, destroy, true);
            this.m_maskSP = null;
            UIWrapperHelper.instance.dispose(this.m_achMyGrid, false, destroy, true);
            this.m_achMyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_achScrollWrapper, false, destroy, true);
            this.m_achScrollWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_achMyGrid, false, destroy, true);
            this.m_achMyGrid = null;
            UIWrapperHelper.instance.dispose<AchieveItemWrapper>(this.m_achMySelectList, false, destroy, true);
            this.m_achMySelectList = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(this.m_actBtnList, false, destroy, true);
            this.m_actBtnList = null;
            UIWrapperHelper.instance.dispose<ActiveItemWrapper>(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;
            UIWrapperHelper.instance.dispose(this.m_actTxt, false, destroy, true);
            this.m_actTxt = null;
            UIWrapperHelper.instance.dispose(this.m_PBAct, false, destroy, true);
            this.m_PBAct = null;
            UIWrapperHelper.instance.dispose(this.m_recordContainer, false, destroy, true);
            this.m_recordContainer = null;
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
            this.m_MyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_maskSP, false, destroy, true);
            this.m_maskSP = null;
        }

        /// <summary>
        /// One-time setup: wires listeners and button keys, parses ids from object names,
        /// pre-creates activity rows and fills the config caches used by later refreshes.
        /// </summary>
        protected override void onInitWrapper()
        {
            this.m_mySelectList = new List<ActiveItemWrapper>();
            this.m_achMySelectList = new List<AchieveItemWrapper>();
            // Every tab toggle shares the "toggle" key; which tab a toggle stands for is only set
            // later, as its param, by initBtnList.
            using (List<UIImageButtonWrapper>.Enumerator enumerator = this.m_toggleList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UIImageButtonWrapper toggle = enumerator.Current;
                    toggle.addListener(this);
                    toggle.buttonKey = "toggle";
                }
            }
            using (List<UIImageButtonWrapper>.Enumerator enumerator2 = this.m_actBtnList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    UIImageButtonWrapper wrapper = enumerator2.Current;
                    // For a button named "btn12" the suffix "12" parses to award id 12; int.Parse
                    // throws on a non-numeric suffix, so every button placed in this list must
                    // follow that naming.
                    string awardIdText = wrapper.name.Substring("btn".Length);
                    int awardId = int.Parse(awardIdText);
                    // The marker stays hidden until setAliveBtnState shows it for an award that
                    // can be accepted.
                    if (wrapper.m_userWrapper != null)
                    {
                        wrapper.m_userWrapper.hide();
                    }
                    wrapper.setParam(awardId);
                    wrapper.buttonKey = "act";
                    wrapper.addListener(this);
                }
            }
            // Twenty activity rows are created up front; setRecordList creates more only when a
            // list is longer than the pool.
            for (int i = 0; i < 20; i++)
            {
                GameObject itemObj = this.m_MyGrid.createItem();
                ActiveItemWrapper item = itemObj.GetComponent<ActiveItemWrapper>();
                this.m_mySelectList.Add(item);
            }
            this.m_MyGrid.resetPosition();
            using (List<UILabelWrapper>.Enumerator enumerator4 = this.m_actLabelList.GetEnumerator())
            {
                while (enumerator4.MoveNext())
                {
                    UILabelWrapper label = enumerator4.Current;
                    // A label named "Label40" yields the text "40", passed as the argument to
                    // common string 990, and the int 40 stored as its param.
                    string pointText = label.name.Substring("Label".Length);
                    int points = int.Parse(pointText);
                    label.text = LanguageConfig.instance.getCommonString(990, new object[] { pointText });
                    label.setParam(points);
                }
            }
            // These seven lists are created once and cleared and refilled by initActList on every
            // refresh.
            this.m_tempList = new List<AliveShowConfigData>();
            this.m_canCommitList = new List<AliveShowConfigData>();
            this.m_doingList = new List<AliveShowConfigData>();
            this.m_finishList = new List<AliveShowConfigData>();
            this.m_reCanCommitList = new List<AliveShowConfigData>();
            this.m_reDoingList = new List<AliveShowConfigData>();
            this.m_reFinishList = new List<AliveShowConfigData>();
            this.m_dic = ConfigDataManagerCenter.getInstance().getDataArray(0x9c);
            ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.GF_ACT);
            ConstConfigData maibuyConfig = ConfigDataManagerCenter.getConstConfig(ConstConfigData.BUY_GOLD_ACT);
            // Both ids are read only when the growth fund config exists; otherwise both keep their
            // default of 0.
            if (constConfig != null)
            {
                this.m_growActID = constConfig.getFirstIntValue();
                this.m_buyGoldActID = maibuyConfig.getFirstIntValue();
            }
        }

        /// <summary>
        /// Decides whether a tab type gets a toggle. Achievements always show and the activity tab
        /// follows its system-open flag. The growth fund shows while fewer levels have been drawn
        /// than there are growth fund config rows, provided the fund was bought or its GM activity
        /// exists. Gold buying shows when a config row exists for the next purchase and its
        /// activity exists. Any other type returns false.
        /// </summary>
        private bool isShowBtn(int type)
        {
            if (type == ACHIEVE)
            {
                return true;
            }
            if (type == ACTIVE)
            {
                return AppCC.instance.myPlayerController.isSysOpen((int)com.bridano.v2.enm.kSysID.enmSystemID_ActiveIcon);
            }
            if (type == GROW_FUND)
            {
                ActivityInfo gMActivity = AppCC.instance.mailController.getGMActivity(this.m_growActID);
                MessageGrowFundNotify growFund = AppCC.instance.mailController.getGrowFund();
                // Not bought and no running activity hides the tab; if it was bought but every
                // level is drawn, the count check fails and control falls through to false.
                if ((growFund.is_buy == 0) && (gMActivity == null))
                {
                    return false;
                }
                Dictionary<int, BaseConfigData> dataArray = CDMC.instance.getDataArray((int)ConfigDataType.GROW_FUND);
                if (growFund.draw_level.Count < dataArray.Count)
                {
                    return true;
                }
            }
            else if (type == BUY_GOLD)
            {
                ActivityInfo buyGoldActivity = AppCC.instance.mailController.getGMActivity(this.m_buyGoldActID);
                int buyGoldCount = AppCC.instance.myPlayerController.getRoleData().getBuyGoldCount();
                // The next purchase is looked up by count + 1; for example, after 3 purchases the
                // key is 4, and if no row has that key the tab stays hidden.
                BuyGoldConfigData nextBuyConfig = CDMC.instance.getData((int)ConfigDataType.BUY_GOLD, buyGoldCount + 1) as BuyGoldConfigData;
                if ((nextBuyConfig != null) && (buyGoldActivity != null))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Hides every toggle, then fills slots from the left with each type that passes isShowBtn,
        /// so the visible tabs have no gaps. For example, types [1,2,3,4] with only the activity
        /// tab failing give slot 0 = 1, slot 1 = 3, slot 2 = 4. The loop stops once it runs out of
        /// toggles.
        /// </summary>
        private void initBtnList()
        {
            using (List<UIImageButtonWrapper>.Enumerator enumerator = this.m_toggleList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.hide();
                }
            }
            int slotIndex = 0;
            for (int i = 0; i < this.m_btnTypeList.Count; i++)
            {
                if (slotIndex >= this.m_toggleList.Count)
                {
                    break;
                }
                int tabType = this.m_btnTypeList[i];
                int id = this.m_btnTypeLanList[i];
                if (this.isShowBtn(tabType))
                {
                    UIImageButtonWrapper wrapper = this.m_toggleList[slotIndex];
                    wrapper.m_imageLabel.text = LanguageConfig.instance.getCommonString(id, new object[0]);
                    wrapper.setParam(tabType);
                    wrapper.show();
                    slotIndex++;
                }
            }
        }

        /// <summary>
        /// Hides all four panels, marks the selected visible toggle through its m_noticeSP, then
        /// shows and refreshes the panel for showType. An unknown showType leaves every panel
        /// hidden, and hidden toggles keep whatever mark they had.
        /// </summary>
        private void showWrapper(int showType)
        {
            this.m_achieveCon.hide();
            this.m_actContain.hide();
            this.m_growWrapper.hide();
            this.m_buyGoldWrapper.hide();
            using (List<UIImageButtonWrapper>.Enumerator enumerator = this.m_toggleList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UIImageButtonWrapper toggle = enumerator.Current;
                    if (toggle.visible)
                    {
                        // Toggles that have no param from initBtnList are skipped and keep their
                        // current mark.
                        if (toggle.getParam() == null)
                        {
                            continue;
                        }
                        int toggleType = (int) toggle.getParam();
                        if (toggleType == showType)
                        {
                            toggle.m_noticeSP.show();
                            continue;
                        }
                        toggle.m_noticeSP.hide();
                    }
                }
            }
            if (showType == ACHIEVE)
            {
                // The container must be shown before updateAchieveList runs, because that method
                // does nothing while the container is hidden.
                this.m_achieveCon.show();
                this.updateAchieveList();
            }
            else if (showType == ACTIVE)
            {
                this.m_actContain.show();
                // Passing true lists the activities whose system is open and whose task exists.
                this.initActList(true);
            }
            else if (showType == GROW_FUND)
            {
                this.m_growWrapper.show();
                this.m_growWrapper.setAward();
                this.m_growWrapper.updateAwardState();
            }
            else if (showType == BUY_GOLD)
            {
                this.m_buyGoldWrapper.show();
                this.m_buyGoldWrapper.resetHistory();
                this.m_buyGoldWrapper.updateState();
                // Besides refreshing the panel locally, it sends a notification so that
                // gold-buying history handling can run elsewhere.
                ApplicationFacade.getInstance().SendNotification("BUY_GOLD_HIS_DO", null, null);
            }
        }

        /// <summary>
        /// Tabs are built first, because showWrapper reads toggle visibility and params to mark the
        /// selection; both grids are cleared before the chosen panel is filled.
        /// </summary>
        public void reset(int showType)
        {
            this.initBtnList();
            this.resetList();
            this.resetAchList();
            this.showWrapper(showType);
        }

        /// <summary>
        /// deactiveItems hides all pooled rows; a later fill re-enables only the rows it uses
        /// through activeItemAt.
        /// </summary>
        private void resetList()
        {
            this.m_MyGrid.deactiveItems();
            this.m_ScrollWrapper.scrollToTop(true);
        }

        private void resetAchList()
        {
            this.m_achMyGrid.deactiveItems();
            this.m_achScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Shows the player's activity points on a bar with a range of 0 to 100 and no bar caption,
        /// writes the raw number into the text field, then refreshes every award button from the
        /// same role data.
        /// </summary>
        public void updateAliveInfo()
        {
            int alivePoints = AppCC.instance.myPlayerController.getRoleData().getAlivePoints();
            this.m_PBAct.setValue(alivePoints, 0L, 100L, false);
            this.m_PBAct.setLableText(string.Empty);
            this.m_actTxt.m_label.text = alivePoints.ToString();
            foreach (UIImageButtonWrapper btn in this.m_actBtnList)
            {
                this.setAliveBtnState(btn);
            }
        }

        /// <summary>
        /// Maps an award's state to its visuals: can-accept shows the marker, already-accepted
        /// shows the image label, and the icon keeps its colour in either case while every other
        /// state greys it. The button param must be the boxed int set in onInitWrapper, or the cast
        /// throws.
        /// </summary>
        private void setAliveBtnState(UIImageButtonWrapper btnWrapper)
        {
            int awardID = (int) btnWrapper.getParam();
            int state = AppCC.instance.myPlayerController.getRoleData().getAliveState(awardID);
            bool canAccept = state == AliveAwardConfigData.STATE_CAN_ACCEPT;
            bool acceptYet = state == AliveAwardConfigData.STATE_ACCEPT_YET;
            if (btnWrapper.m_userWrapper != null)
            {
                if (canAccept)
                {
                    btnWrapper.m_userWrapper.show();
                }
                else
                {
                    btnWrapper.m_userWrapper.hide();
                }
            }
            if (acceptYet)
            {
                btnWrapper.m_imageLabel.show();
            }
            else
            {
                btnWrapper.m_imageLabel.hide();
            }
            if (acceptYet || canAccept)
            {
                UIUtility.recoverColorUISprite(btnWrapper.m_noticeSP);
            }
            else
            {
                UIUtility.grayColorUISprite(btnWrapper.m_noticeSP);
            }
        }

        /// <summary>
        /// Sets each tab's reward marker. Hidden or unassigned toggles are cleared. Only the
        /// achievement, activity and growth fund types have a check, so the gold-buying tab's
        /// marker is always hidden here.
        /// </summary>
        public void setAliveState()
        {
            using (List<UIImageButtonWrapper>.Enumerator enumerator = this.m_toggleList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UIImageButtonWrapper toggle = enumerator.Current;
                    if (!toggle.visible || (toggle.getParam() == null))
                    {
                        toggle.m_userWrapper.hide();
                    }
                    else
                    {
                        int toggleType = (int) toggle.getParam();
                        bool hasAward = false;
                        if (toggleType == ACHIEVE)
                        {
                            hasAward = AppCC.instance.uiController.hasFinishAchieve();
                        }
                        else if (toggleType == ACTIVE)
                        {
                            hasAward = AppCC.instance.uiController.hasAliveAward();
                        }
                        else if (toggleType == GROW_FUND)
                        {
                            hasAward = AppCC.instance.uiController.canGrowFundGain();
                        }
                        if (hasAward)
                        {
                            toggle.m_userWrapper.show();
                        }
                        else
                        {
                            toggle.m_userWrapper.hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the achievement rows, but only while the achievement container is visible. The
        /// list of shown achievement types is built once and cached, then sorted again on every
        /// call, because compare depends on the current task status. A type gets a row only when at
        /// least one of its achievements has a task known to the task controller. Rows are pooled,
        /// then the view scrolls to the top and its local position is reset to zero.
        /// </summary>
        public void updateAchieveList()
        {
            if (this.m_achieveCon.visible)
            {
                int index;
                if (this.m_sortList == null)
                {
                    this.m_sortList = new List<AchieveVO>();
                }
                else
                {
                    this.m_sortList.Clear();
                }
                if (this.m_configList == null)
                {
                    this.m_configList = new List<AchieveTypeConfigData>();
                    Dictionary<int, BaseConfigData> dataArray = CDMC.instance.getDataArray((int)ConfigDataType.ACHIEVE_TYPE);
                    using (Dictionary<int, BaseConfigData>.ValueCollection.Enumerator enumerator = dataArray.Values.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            AchieveTypeConfigData typeConfig = (AchieveTypeConfigData) enumerator.Current;
                            if (typeConfig.isShow())
                            {
                                this.m_configList.Add(typeConfig);
                            }
                        }
                    }
                }
                // Sorting runs on every call because task completion can change between refreshes,
                // even though the cached type list itself does not.
                this.m_configList.Sort(new Comparison<AchieveTypeConfigData>(this.compare));
                for (index = 0; index < this.m_configList.Count; index++)
                {
                    AchieveTypeConfigData achieveType = this.m_configList[index];
                    bool hasTask = false;
                    // Stops at the first achievement whose config exists and whose task is
                    // present; types with no such achievement are left out of the list.
                    for (int i = 0; i < achieveType.getAchieveIDs().Count; i++)
                    {
                        int achieveId = achieveType.getAchieveIDs()[i];
                        AchieveConfigData achieveConfig = CDMC.instance.getData((int)ConfigDataType.ACHIEVE_CONFIG, achieveId) as AchieveConfigData;
                        if (achieveConfig != null)
                        {
                            QuestInfoBase quest = AppCC.instance.taskController.getTask(achieveConfig.getTaskID());
                            if (quest != null)
                            {
                                hasTask = true;
                                break;
                            }
                        }
                    }
                    if (hasTask)
                    {
                        AchieveVO item = new AchieveVO();
                        item.type = AchieveVO.TASK;
                        item.achieveTypeConfig = achieveType;
                        this.m_sortList.Add(item);
                    }
                }
                this.resetAchList();
                int count = 0;
                for (index = 0; index < this.m_sortList.Count; index++)
                {
                    AchieveVO vo = this.m_sortList[index];
                    AchieveItemWrapper widget = null;
                    GameObject itemObj = null;
                    // Only newly created rows get their listeners and button keys; reused rows
                    // keep the wiring from when they were created.
                    if (count >= this.m_achMySelectList.Count)
                    {
                        itemObj = this.m_achMyGrid.createItem();
                        widget = itemObj.GetComponent<AchieveItemWrapper>();
                        widget.m_btnGet.addListener(this);
                        widget.m_btnGet.buttonKey = "achieve";
                        widget.m_btnGoTo.addListener(this);
                        widget.m_btnGoTo.buttonKey = "path";
                        this.m_achMySelectList.Add(widget);
                    }
                    else
                    {
                        widget = this.m_achMySelectList[count];
                    }
                    widget.setDetails(vo);
                    this.m_achMyGrid.activeItemAt(count);
                    count++;
                }
                this.m_achScrollWrapper.scrollToTop(true);
                // Sets the scroll view's local position back to the origin after scrollToTop.
                this.m_achScrollWrapper.getScrollView().transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// Types with a task at status 3 sort first, because yCanCommit and xCanCommit are passed in swapped
        /// order; ties fall back to ascending getSort().
        /// </summary>
        private int compare(AchieveTypeConfigData configx, AchieveTypeConfigData configy)
        {
            // A type counts as committable as soon as any of its achievements has a task in the
            // finish status; missing configs or tasks do not count.
            bool xCanCommit = false;
            for (int i = 0; i < configx.getAchieveIDs().Count; i++)
            {
                int achieveId = configx.getAchieveIDs()[i];
                AchieveConfigData data = CDMC.instance.getData((int)ConfigDataType.ACHIEVE_CONFIG, achieveId) as AchieveConfigData;
                if (data != null)
                {
                    QuestInfoBase quest = AppCC.instance.taskController.getTask(data.getTaskID());
                    if ((quest != null) && (quest.status == TaskController.TASK_STATUS_FINISH))
                    {
                        xCanCommit = true;
                        break;
                    }
                }
            }
            bool yCanCommit = false;
            for (int j = 0; j < configy.getAchieveIDs().Count; j++)
            {
                int achieveId = configy.getAchieveIDs()[j];
                AchieveConfigData data = CDMC.instance.getData((int)ConfigDataType.ACHIEVE_CONFIG, achieveId) as AchieveConfigData;
                if (data != null)
                {
                    QuestInfoBase quest = AppCC.instance.taskController.getTask(data.getTaskID());
                    if ((quest != null) && (quest.status == TaskController.TASK_STATUS_FINISH))
                    {
                        yCanCommit = true;
                        break;
                    }
                }
            }
            // The committable flags are compared first, and getSort only decides when both types
            // have the same flag.
            int result = UtilityFunction.compareBool(yCanCommit, xCanCommit);
            if (result != 0)
            {
                return result;
            }
            return UtilityFunction.compareInt(configx.getSort(), configy.getSort());
        }

        /// <summary>
        /// Re-renders each visible activity row from the config it already holds, without
        /// re-sorting or rebuilding; does nothing while the activity panel is hidden.
        /// </summary>
        public void updateRecordList()
        {
            if (this.m_actContain.visible)
            {
                using (List<ActiveItemWrapper>.Enumerator enumerator = this.m_mySelectList.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ActiveItemWrapper row = enumerator.Current;
                        if (row.visible)
                        {
                            row.setDetails(row.m_config);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the grid, then fills rows in list order, reusing pooled widgets by position and
        /// creating a new grid item when the list is longer than the pool; for example, 23 records
        /// use the 20 pre-built rows and create 3 more.
        /// </summary>
        private void setRecordList(List<AliveShowConfigData> recordList)
        {
            this.resetList();
            int count = 0;
            for (int i = 0; i < recordList.Count; i++)
            {
                AliveShowConfigData data = recordList[i];
                ActiveItemWrapper widget = null;
                GameObject itemObj = null;
                if (count >= this.m_mySelectList.Count)
                {
                    itemObj = this.m_MyGrid.createItem();
                    widget = itemObj.GetComponent<ActiveItemWrapper>();
                    this.m_mySelectList.Add(widget);
                }
                else
                {
                    widget = this.m_mySelectList[count];
                }
                widget.setDetails(data);
                this.m_MyGrid.activeItemAt(count);
                count++;
            }
            this.m_ScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Dispatches on buttonKey. Toggles switch panels using their stored tab type. Award
        /// buttons send their award id, and row path buttons send their int param as a path id.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("toggle"))
            {
                this.showWrapper((int) wrapper.getParam());
            }
            else if (wrapper.buttonKey.Equals("act"))
            {
                int awardId = (int) wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("OPEN_ALIVE_AWARD", awardId, null);
            }
            else if (wrapper.buttonKey.Equals("path"))
            {
                int pathId = (int) wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", pathId, null);
            }
            else if (wrapper.buttonKey.Equals("achieve"))
            {
                // The clicked button's param is the source id, and its image label's param says
                // whether the source is a task or a mail, which picks the notification; the button
                // is then hidden right away, before any reply to the notification.
                int sourceId = (int) wrapper.getParam();
                UIImageButtonWrapper getButton = (UIImageButtonWrapper) wrapper;
                int sourceKind = (int) getButton.m_imageLabel.getParam();
                if (sourceKind == AchieveVO.TASK)
                {
                    ApplicationFacade.getInstance().SendNotification("COMMIT_TASK_DO", sourceId, null);
                }
                else if (sourceKind == AchieveVO.MAIL)
                {
                    ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO", sourceId, null);
                }
                wrapper.hide();
            }
        }

        /// <summary>
        /// Sorts every activity config into buckets by task status and recommend flag, then joins
        /// them in a fixed order for display. With isShowOpen true, only configs whose system is
        /// open and whose task exists are kept, and tasks in any other status are dropped. With
        /// false, only closed configs are collected, all into the doing bucket.
        /// </summary>
        public void initActList(bool isShowOpen)
        {
            this.m_tempList.Clear();
            this.m_canCommitList.Clear();
            this.m_doingList.Clear();
            this.m_finishList.Clear();
            this.m_reCanCommitList.Clear();
            this.m_reDoingList.Clear();
            this.m_reFinishList.Clear();
            using (Dictionary<int, BaseConfigData>.ValueCollection.Enumerator enumerator = this.m_dic.Values.GetEnumerator())
            {
                AliveShowConfigData showConfig;
                while (enumerator.MoveNext())
                {
                    showConfig = (AliveShowConfigData) enumerator.Current;
                    bool isOpen = AppCC.instance.myPlayerController.isSysOpen(showConfig.getSys());
                    QuestInfoBase questData = AppCC.instance.taskController.getTask(showConfig.getTask());
                    // A missing task is treated as closed, which also keeps the status checks
                    // below from reading a null task.
                    if (questData == null)
                    {
                        isOpen = false;
                    }
                    if (isShowOpen && isOpen)
                    {
                        bool isRecommend = showConfig.isRecommand();
                        // Example: a recommended config whose task is in the finish status goes to
                        // m_reCanCommitList and so lands in the third group of the final list.
                        if ((questData.status == TaskController.TASK_STATUS_FINISH) && isRecommend)
                        {
                            this.m_reCanCommitList.Add(showConfig);
                        }
                        else if ((questData.status == TaskController.TASK_STATUS_FINISH) && !isRecommend)
                        {
                            this.m_canCommitList.Add(showConfig);
                        }
                        else if ((questData.status == TaskController.TASK_STATUS_DOING) && isRecommend)
                        {
                            this.m_reDoingList.Add(showConfig);
                        }
                        else if ((questData.status == TaskController.TASK_STATUS_DOING) && !isRecommend)
                        {
                            this.m_doingList.Add(showConfig);
                        }
                        else if ((questData.status == TaskController.TASK_STATUS_COMMIT) && isRecommend)
                        {
                            this.m_reFinishList.Add(showConfig);
                        }
                        else if ((questData.status == TaskController.TASK_STATUS_COMMIT) && !isRecommend)
                        {
                            this.m_finishList.Add(showConfig);
                        }
                    }
                    else if (!isShowOpen && !isOpen)
                    {
                        this.m_doingList.Add(showConfig);
                    }
                }
            }
            // Join order: recommended doing, doing, recommended can-commit, recommended committed,
            // committed, then non-recommended can-commit last.
            using (List<AliveShowConfigData>.Enumerator enumerator2 = this.m_reDoingList.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    AliveShowConfigData showConfig = enumerator2.Current;
                    this.m_tempList.Add(showConfig);
                }
            }
            using (List<AliveShowConfigData>.Enumerator enumerator3 = this.m_doingList.GetEnumerator())
            {
                while (enumerator3.MoveNext())
                {
                    AliveShowConfigData showConfig = enumerator3.Current;
                    this.m_tempList.Add(showConfig);
                }
            }
            using (List<AliveShowConfigData>.Enumerator enumerator4 = this.m_reCanCommitList.GetEnumerator())
            {
                while (enumerator4.MoveNext())
                {
                    AliveShowConfigData showConfig = enumerator4.Current;
                    this.m_tempList.Add(showConfig);
                }
            }
            using (List<AliveShowConfigData>.Enumerator enumerator5 = this.m_reFinishList.GetEnumerator())
            {
                while (enumerator5.MoveNext())
                {
                    AliveShowConfigData showConfig = enumerator5.Current;
                    this.m_tempList.Add(showConfig);
                }
            }
            using (List<AliveShowConfigData>.Enumerator enumerator6 = this.m_finishList.GetEnumerator())
            {
                while (enumerator6.MoveNext())
                {
                    AliveShowConfigData showConfig = enumerator6.Current;
                    this.m_tempList.Add(showConfig);
                }
            }
            using (List<AliveShowConfigData>.Enumerator enumerator7 = this.m_canCommitList.GetEnumerator())
            {
                while (enumerator7.MoveNext())
                {
                    AliveShowConfigData showConfig = enumerator7.Current;
                    this.m_tempList.Add(showConfig);
                }
            }
            this.setRecordList(this.m_tempList);
        }

        /// <summary>
        /// Required by the listener interface; double clicks do nothing here.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        /// <summary>
        /// Required by the listener interface; press events do nothing here.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Returns the get button's object for the pooled achievement row at index, or the row
        /// itself if it has no get button, and null when the pool is missing or too short. The
        /// bound is the pool size, not the number of rows the last refresh activated.
        /// </summary>
        public GameObject getItemByIndex(int index)
        {
            if (((this.m_achMySelectList != null) && (this.m_achMySelectList.Count > 0)) && (index < this.m_achMySelectList.Count))
            {
                if (this.m_achMySelectList[index].m_btnGet != null)
                {
                    return this.m_achMySelectList[index].m_btnGet.gameObject;
                }
                return this.m_achMySelectList[index].gameObject;
            }
            return null;
        }

        /// <summary>
        /// Rows for the current achievement refresh, cleared and rebuilt on each updateAchieveList
        /// call.
        /// </summary>
        private List<AchieveVO> m_sortList;

        /// <summary>
        /// Shown achievement types, built on the first visible refresh and kept afterwards; only
        /// their order changes.
        /// </summary>
        private List<AchieveTypeConfigData> m_configList;

        /// <summary>
        /// Final activity order handed to setRecordList, refilled by initActList.
        /// </summary>
        private List<AliveShowConfigData> m_tempList;

        /// <summary>
        /// Non-recommended activities whose task is in the finish status; shown last.
        /// </summary>
        private List<AliveShowConfigData> m_canCommitList;

        private List<AliveShowConfigData> m_doingList;

        private List<AliveShowConfigData> m_finishList;

        /// <summary>
        /// Recommended counterparts of the bucket lists above, kept apart so they can be placed
        /// ahead of some non-recommended groups.
        /// </summary>
        private List<AliveShowConfigData> m_reCanCommitList;

        private List<AliveShowConfigData> m_reDoingList;

        private List<AliveShowConfigData> m_reFinishList;
    }
}
