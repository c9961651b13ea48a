/*
 * Shows the activity list with a detail panel for the selected activity. onInitWrapper builds a
 * fixed pool of 15 ActItemWrapper rows once. createitem sorts the displayable configs, fills as
 * many rows as fit and selects the first. Row clicks, trySetDetails, setGangBoss and updateAct all
 * lead into setDetails, which rebuilds the panel and records the selection in m_curSelectConfig
 * and in m_btnFun's param. The action, rank and reset-boss buttons report through
 * onUIButtonWrapperClick, and the reset confirmation comes back through onPromptResponse.
 */
namespace CyviDor {
    using com.bridano.v2.activity;
    using com.bridano.v2.character;
    using com.bridano.v2.enm;
    using com.bridano.v2.gang;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    internal class ActView : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        protected List<ActItemWrapper> m_mySelectList;
        public TextFieldWrapper m_descTxt;
        public List<ButtonHookWrapper> m_awardList;
        public UIImageButtonWrapper m_btnFun;
        public UILabelWrapper m_needGangTxt;
        public UIImageButtonWrapper m_btnResetGangBoss;
        public UIEffectHookWrapper m_effect;
        public UIImageButtonWrapper m_btnRank;
        /// <summary>
        /// Config last passed to setDetails. setGangBoss uses it to refresh the panel while the
        /// world boss is selected.
        /// </summary>
        private ActivityConfigData m_curSelectConfig;
        /// <summary>
        /// Reset limit read from the gang constant config on the first reset click and cached. Zero
        /// means it has not been loaded yet.
        /// </summary>
        private int m_totleRest;
        /// <summary>
        /// Reused between createitem calls: list holds the final order, and openList and
        /// notOpenList hold the two groups before merging.
        /// </summary>
        private List<ActivityConfigData> list;
        private List<ActivityConfigData> openList;
        private List<ActivityConfigData> notOpenList;

        public ActView()
        {
        }

        /// <summary>
        /// Static, so it can be called without a view instance. A gang-only activity for a player
        /// whose gang ID is zero or less shows a prompt. Every other case sends the path request
        /// with the config's path ID.
        /// </summary>
        public static void tryEnterAct(ActivityConfigData config)
        {
            int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
            if (config.judgeGang() && (gangID <= 0))
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x8db), true, PromptDefine.AudioStyle.Common);
            }
            else
            {
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH_BY_PATHID", config.getPathID());
            }
        }

        /// <summary>
        /// Disposes every child wrapper and list after the base and clears the fields; the view
        /// cannot be used afterwards.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_btnResetGangBoss, false, destroy, true);
            this.m_btnResetGangBoss = null;
            UIWrapperHelper.instance.dispose(this.m_effect, false, destroy, true);
            this.m_effect = null;
            UIWrapperHelper.instance.dispose(this.m_descTxt, false, destroy, true);
            this.m_descTxt = null;
            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
            this.m_MyGrid = null;
            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose<ActItemWrapper>(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;
            UIWrapperHelper.instance.dispose(this.m_btnFun, false, destroy, true);
            this.m_btnFun = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_awardList, false, destroy, true);
            this.m_awardList = null;
            UIWrapperHelper.instance.dispose(this.m_needGangTxt, false, destroy, true);
            this.m_needGangTxt = null;
            UIWrapperHelper.instance.dispose(this.m_effect, false, destroy, true);
            this.m_effect = null;
            UIWrapperHelper.instance.dispose(this.m_btnRank, false, destroy, true);
            this.m_btnRank = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            this.m_mySelectList = new List<ActItemWrapper>();
            // Creates the fixed pool of 15 rows; createitem never shows more than this. Each row
            // gets the "day" key, which onUIButtonWrapperClick uses to tell rows apart from the
            // panel buttons.
            for (int i = 0; i < 15; i++)
            {
                GameObject target = null;
                ActItemWrapper item = null;
                target = this.m_MyGrid.createItem();
                item = target.GetComponent<ActItemWrapper>();
                item.buttonKey = "day";
                item.addListener(this);
                item.m_noticeSP.hide();
                this.m_mySelectList.Add(item);
            }
            this.m_MyGrid.resetPosition();
            this.m_btnFun.addListener(this);
            this.m_btnRank.addListener(this);
            this.m_btnResetGangBoss.addListener(this);
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // Only an Ok answer whose key contains "resetBoss" sends the reset request; Cancel or
            // any other key does nothing. The key is set by the showPromptMessageBox call in
            // onUIButtonWrapperClick.
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string promptKey = (string) param;
                if (promptKey.Contains("resetBoss"))
                {
                    ApplicationFacade.getInstance().SendNotification("RESET_GANG_BOSS_DO", null);
                }
            }
        }

        /// <summary>
        /// Orders configs by their sort value through compareInt. createitem uses it for both
        /// groups.
        /// </summary>
        private int compare(ActivityConfigData x, ActivityConfigData y) => 
            UtilityFunction.compareInt(x.getSort(), y.getSort());

        public void createitem()
        {
            // The three lists are created on first use and cleared on later calls, so each call
            // rebuilds the order from scratch.
            if (this.list == null)
            {
                this.list = new List<ActivityConfigData>();
            }
            else
            {
                this.list.Clear();
            }
            if (this.openList == null)
            {
                this.openList = new List<ActivityConfigData>();
            }
            else
            {
                this.openList.Clear();
            }
            if (this.notOpenList == null)
            {
                this.notOpenList = new List<ActivityConfigData>();
            }
            else
            {
                this.notOpenList.Clear();
            }
            // Only configs with showInList are taken. Those whose activity info has state 1 or 2
            // go into openList; all others, including those with no info, go into notOpenList.
            foreach (ActivityConfigData data in CDMC.instance.getDataArray(0xbb).Values)
            {
                if (data.showInList())
                {
                    ClientActivityInfo activity = AppCC.instance.mailController.getActivity(data.getId());
                    if ((activity != null) && ((activity.state == 2) || (activity.state == 1)))
                    {
                        this.openList.Add(data);
                    }
                    else
                    {
                        this.notOpenList.Add(data);
                    }
                }
            }
            // Each group is sorted on its own and then concatenated, so every openList entry comes
            // before any notOpenList entry whatever its sort value. Example: open sorts 5 and 2
            // plus not-open sort 1 give the order 2, 5, 1.
            this.openList.Sort(new Comparison<ActivityConfigData>(this.compare));
            this.notOpenList.Sort(new Comparison<ActivityConfigData>(this.compare));
            for (int i = 0; i < this.openList.Count; i++)
            {
                this.list.Add(this.openList[i]);
            }
            for (int j = 0; j < this.notOpenList.Count; j++)
            {
                this.list.Add(this.notOpenList[j]);
            }
            // Deactivates all rows before filling, so rows past the new count stay hidden.
            this.resetList();
            int count = this.list.Count;
            // Fills at most as many rows as the pool holds. With 18 configs, rows 0 to 14 are
            // filled and the last three configs are not shown.
            for (int k = 0; k < count; k++)
            {
                if (k >= this.m_mySelectList.Count)
                {
                    break;
                }
                ActivityConfigData param = this.list[k];
                ActItemWrapper item = this.m_mySelectList[k];
                item.setDetalis(param);
                item.m_noticeSP.hide();
                this.m_MyGrid.activeItemAt(k);
            }
            this.m_ScrollWrapper.scrollToTop(true);
            // Selects the first entry so the panel matches the rebuilt list. With an empty list
            // the panel keeps whatever it showed before.
            if (this.list.Count > 0)
            {
                this.setDetails(this.list[0]);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The panel buttons are checked before the "day" key, so a panel button is never
            // handled as a row.
            if (wrapper.Equals(this.m_btnFun))
            {
                ActivityConfigData param = (ActivityConfigData) wrapper.getParam();
                tryEnterAct(param);
            }
            else if (wrapper.Equals(this.m_btnResetGangBoss))
            {
                MessageGangBossInfoNoti gangBossMsg = GangProxy.getGangBossMsg();
                if (gangBossMsg != null)
                {
                    if (this.m_totleRest == 0)
                    {
                        GangConstConfigData data = (GangConstConfigData) CDMC.instance.getData(0x88, 0xe);
                        this.m_totleRest = data.getFirstIntValue();
                    }
                    // With no stored gang boss message nothing happens. Once the reset count
                    // reaches the limit (for example 2 of 2), a notice is shown. Otherwise a
                    // confirm box keyed "resetBoss" asks first.
                    if (gangBossMsg.reset_times >= this.m_totleRest)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(0x974), true, PromptDefine.AudioStyle.Common);
                    }
                    else
                    {
                        string param = LanguageConfig.instance.getCommonString(0x975);
                        ApplicationControllerCenter.getInstance().promptApplicationController().showPromptMessageBox(param, string.Empty, "resetBoss", PromptDefine.ButtonStyle.Ok | PromptDefine.ButtonStyle.Cancel, this, PromptDefine.AudioStyle.Confirm);
                    }
                }
            }
            else if (wrapper.Equals(this.m_btnRank))
            {
                // The rank button's param is the activity ID that setDetails stored.
                int eventId = (int) wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("OPEN_ACTIVE_RANK", eventId);
            }
            else if (wrapper.buttonKey.Equals("day"))
            {
                ActivityConfigData activityConfig = (ActivityConfigData) wrapper.getParam();
                this.setDetails(activityConfig);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Clears the list and hides the panel buttons and the description. Because the description
        /// is hidden, a later updateAct skips the panel.
        /// </summary>
        public void reset()
        {
            this.resetList();
            this.m_btnFun.hide();
            this.m_btnRank.hide();
            this.m_descTxt.hide();
            this.m_btnResetGangBoss.hide();
        }

        private void resetList()
        {
            this.m_MyGrid.deactiveItems();
            this.m_ScrollWrapper.scrollToTop(true);
        }

        private void setCheck(int actid)
        {
            // Shows the notice sprite only on the visible row whose config ID matches and hides it
            // on the other visible rows. Hidden rows are left as they are.
            foreach (ActItemWrapper wrapper in this.m_mySelectList)
            {
                if (wrapper.visible)
                {
                    ActivityConfigData param = (ActivityConfigData) wrapper.getParam();
                    if (param.getId() == actid)
                    {
                        wrapper.m_noticeSP.show();
                    }
                    else
                    {
                        wrapper.m_noticeSP.hide();
                    }
                }
            }
        }

        private void setDetails(ActivityConfigData config)
        {
            // Sets the action button's count label first. The selection is stored both in
            // m_curSelectConfig and as m_btnFun's param, which updateAct reads back.
            this.setLimit(config.getActType());
            this.m_curSelectConfig = config;
            this.setCheck(config.getId());
            this.m_btnFun.setParam(config);
            this.m_btnRank.setParam(config.getId());
            this.m_descTxt.m_content.text = config.getDesc();
            this.m_descTxt.show();
            // All award slots are reset and hidden, then filled in order, one slot per award,
            // stopping when the slots run out. For example, 5 awards with 4 slots show the first
            // 4.
            foreach (ButtonHookWrapper wrapper in this.m_awardList)
            {
                wrapper.reset();
                wrapper.hide();
            }
            // Only activity types 20, 0x16 and 0x15 show the rank button.
            if (((config.getActType() == 20) || (config.getActType() == 0x16)) || (config.getActType() == 0x15))
            {
                this.m_btnRank.show();
            }
            else
            {
                this.m_btnRank.hide();
            }
            List<KeyValueVO> awards = config.getAwards();
            int slotIndex = 0;
            foreach (KeyValueVO tvo in awards)
            {
                if (slotIndex >= this.m_awardList.Count)
                {
                    break;
                }
                ButtonHookWrapper buttonHook = this.m_awardList[slotIndex];
                UIUtility.hookLazyObjectWithWords(tvo.m_key, string.Empty, buttonHook);
                buttonHook.show();
                slotIndex++;
            }
            int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
            // The state-dependent controls are hidden first, so each call decides them again from
            // the current state.
            this.m_needGangTxt.hide();
            this.m_btnResetGangBoss.hide();
            this.m_btnFun.hide();
            this.m_effect.hide();
            ClientActivityInfo activity = AppCC.instance.mailController.getActivity(config.getId());
            // Missing activity info counts as state 0.
            int state = 0;
            if (activity != null)
            {
                state = activity.state;
            }
            // States 1 and 2 show the action button and play its effect. If the activity needs a
            // gang and the player has none, the need-gang text replaces the button.
            if ((state == 1) || (state == 2))
            {
                this.m_btnFun.show();
                this.m_effect.show();
                this.m_effect.play(string.Empty, null, false, 0f);
                this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(0x6c0);
                if (config.judgeGang() && (gangID <= 0))
                {
                    this.m_btnFun.hide();
                    this.m_needGangTxt.show();
                }
            }
            else
            {
                this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(0x6c0);
                // In any other state, the world boss shows the reset button when the gang
                // controller allows a reset.
                bool canReset = AppCC.instance.gangController.canBossReset();
                if ((config.getActType() == ActivityConfigData.ACT_WORLD_BOSS) && canReset)
                {
                    this.m_btnResetGangBoss.show();
                }
            }
            // For these six types, only state 2 shows the button and plays the effect here; other
            // states just set the label and keep the visibility chosen above. The gang check
            // repeats, so the need-gang text replaces any shown button.
            if ((((config.getActType() == ActivityConfigData.ACT_FORWARD_100) || (config.getActType() == ActivityConfigData.ACT_UP_100)) || ((config.getActType() == ActivityConfigData.ACT_GANG_BATTLE) || (config.getActType() == ActivityConfigData.ACT_TVT))) || ((config.getActType() == ActivityConfigData.ACT_CAMPUS_GAME) || (config.getActType() == ActivityConfigData.ACT_WORLD_BOSS)))
            {
                if (state == 2)
                {
                    this.m_btnFun.show();
                    this.m_effect.show();
                    this.m_effect.play(string.Empty, null, false, 0f);
                    this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(0x6c0);
                }
                else
                {
                    this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(0x6c0);
                }
                if (config.judgeGang() && (gangID <= 0))
                {
                    this.m_btnFun.hide();
                    this.m_needGangTxt.show();
                }
            }
        }

        /// <summary>
        /// Passes the boss message only to visible world-boss rows. If the world boss is selected,
        /// the panel is then rebuilt so the reset button follows the new state.
        /// </summary>
        public void setGangBoss(MessageGangBossInfoNoti msg)
        {
            foreach (ActItemWrapper wrapper in this.m_mySelectList)
            {
                if (wrapper.visible)
                {
                    ActivityConfigData param = (ActivityConfigData) wrapper.getParam();
                    if (param.getActType() == ActivityConfigData.ACT_WORLD_BOSS)
                    {
                        wrapper.setGangBoss(msg);
                    }
                }
            }
            if ((this.m_curSelectConfig != null) && (this.m_curSelectConfig.getActType() == ActivityConfigData.ACT_WORLD_BOSS))
            {
                this.setDetails(this.m_curSelectConfig);
            }
        }

        /// <summary>
        /// Only the TVT type maps to a daily counter; every other type gets an empty user label.
        /// </summary>
        public void setLimit(int acttype)
        {
            kDayLimitType type = 0;
            if (acttype == ActivityConfigData.ACT_TVT)
            {
                type = kDayLimitType.enmDayLimitType_2V2PKFightCount;
            }
            if (type == ((kDayLimitType) 0))
            {
                this.m_btnFun.m_userLabel.text = string.Empty;
            }
            else
            {
                LimitInfo dayLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int) type);
                int doneCount = 0;
                // With no limit info the done count is 0, and that is the number the label shows.
                if (dayLimitInfo != null)
                {
                    doneCount = dayLimitInfo.doneCount;
                }
                if (type == kDayLimitType.enmDayLimitType_2V2PKFightCount)
                {
                    this.m_btnFun.m_userLabel.text = LanguageConfig.instance.getCommonString(0xa7e, doneCount);
                }
            }
        }

        public void trySetDetails(int activityid)
        {
            // The as-cast yields null for a missing ID or another data type, and the panel is then
            // left unchanged.
            ActivityConfigData param = CDMC.instance.getData(0xbb, activityid) as ActivityConfigData;
            if (param != null)
            {
                this.setDetails(param);
            }
        }

        public void updateAct()
        {
            // Refreshes every visible row from the config it already holds.
            foreach (ActItemWrapper wrapper in this.m_mySelectList)
            {
                if (wrapper.visible)
                {
                    ActivityConfigData param = (ActivityConfigData) wrapper.getParam();
                    wrapper.setDetalis(param);
                }
            }
            // The description is visible only after setDetails has run, so at that point
            // m_btnFun's param holds the shown config.
            if (this.m_descTxt.visible)
            {
                ActivityConfigData shownConfig = (ActivityConfigData) this.m_btnFun.getParam();
                this.setDetails(shownConfig);
            }
        }
    }
}
