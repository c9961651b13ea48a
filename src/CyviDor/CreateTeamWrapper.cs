/*
 * Lists team battles for creation and decides whether the create button is enabled. onInitWrapper
 * builds the grid from battle config, selects the first item and computes the button state;
 * clicking an item repeats that select-then-check pair. setCheck records the chosen battle in
 * m_curBattleID, which setBtnState and tryCreateTeam both read, so selection must happen before
 * the state check. Creation depends on a shared daily count, derived from two day-limit entries,
 * and on a per-battle play count. tryCreateTeam repeats these checks with prompts before sending
 * the create notification.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;

namespace CyviDor
{
    public class CreateTeamWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public TextFieldWrapper m_leftCount;

        public UIImageButtonWrapper m_btnAdd;

        public UIImageButtonWrapper m_btnCreate;

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;

        public UIImageButtonWrapper m_btnBack;

        protected List<TeamCreateItemWrapper> m_mySelectList;

        [HideInInspector]
        public int m_curBattleID;

        public CreateTeamWrapper()
            : base()
		{
		}

		override protected void onDispose(bool destroy)
		{
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_leftCount, false, destroy);
            m_leftCount = null;

            UIWrapperHelper.instance.dispose(m_btnAdd, false, destroy);
            m_btnAdd = null;

            UIWrapperHelper.instance.dispose(m_btnCreate, false, destroy);
            m_btnCreate = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose(m_btnBack, false, destroy);
            m_btnBack = null;
		}

		override protected void onInitWrapper()
		{
            base.onInitWrapper();

            m_mySelectList = new List<TeamCreateItemWrapper>();

            createList();

            m_btnAdd.addListener(this);

            m_btnCreate.addListener(this);

            m_btnBack.addListener(this);
		}

        /// <summary>
        /// Walks every battle config and keeps only those of battle type 3 that canShowInList.
        /// count is the slot index, so the n-th kept battle goes into slot n.
        /// </summary>
        void createList()
        {
            Dictionary<int, BaseConfigData> datas = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.BATTLE);

            // With no battle config at all, the grid stays empty and nothing is selected.
            if (datas == null)
            {
                return;
            }

            int count = 0;
			foreach (BattleConfigData config in datas.Values) {
                if (config.getBattleType() != 3 || !config.canShowInList())
                {
                    continue;
                }

                TeamCreateItemWrapper tItemContainer = null;
			
				GameObject itemObject=null;
                // A slot past the end of the cached list is created from the grid and set up once:
                // listener, key, and original colour recorded for later flashing. An existing slot
                // is reused as is.
                if (count >= m_mySelectList.Count)
                {
                    itemObject = m_MyGrid.createItem();
                    tItemContainer = itemObject.GetComponent<TeamCreateItemWrapper>();

                    tItemContainer.addListener(this);
                    tItemContainer.buttonKey = "team";

                    tItemContainer.m_openLvTxt.m_content.initOrigianColor();
                    m_mySelectList.Add(tItemContainer);
                }
                else
                {
                    tItemContainer = m_mySelectList[count];
                }

                tItemContainer.m_noticeSP.hide();

                tItemContainer.setDetails(config);

                m_MyGrid.activeItemAt(count);

                count++;
            }

            m_ScrollWrapper.scrollToTop(true);

            // With no kept battles, nothing is selected and m_curBattleID keeps whatever value it
            // had.
            if (m_mySelectList.Count > 0)
            {
                setCheck(m_mySelectList[0]);
                setBtnState(m_mySelectList[0].getParam() as BattleConfigData);
            }
        }

        /// <summary>
        /// Shows the notice sprite on the matching slot only and hides it on every other slot. The
        /// matching slot's battle id becomes m_curBattleID.
        /// </summary>
        private void setCheck(TeamCreateItemWrapper wrapper)
        {
            foreach (var item in m_mySelectList)
            {
                if (item.Equals(wrapper))
                {
                    item.m_noticeSP.show();

                    BattleConfigData battle = (BattleConfigData)item.getParam();
                    m_curBattleID = battle.getId();
                }
                else
                {
                    item.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// Enables the create button, then disables it at the first failed check. The checks are:
        /// player level below the open level of the battle's first copy, no shared daily count
        /// left, or no plays left for the battle in m_curBattleID. A missing role returns before
        /// the button is touched, and a missing battle config leaves the button enabled.
        /// </summary>
        private void setBtnState(BattleConfigData config)
        {
            CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY,
						config.getCopyList()[0]) as CopyConfigData;
            RoleData selfRoleData = AppCC.instance.myPlayerController.getRoleData();
            if (selfRoleData == null)
                return;

            m_btnCreate.isEnabled = true;

            //是否达到等级
            int selfLv = selfRoleData.getLevel();
            int openLv = copyConfig.getOpenLevel();
            if (selfLv < openLv)
            {
                m_btnCreate.isEnabled = false;
                return;
            }

            //是否达到次数
            LimitInfo dayRemainee = AppCC.instance.myPlayerController.getDayLimitInfo(47);
            LimitInfo dayRemainee2 = AppCC.instance.myPlayerController.getDayLimitInfo(48);

            // Example: totleCount 5 from entry 47, doneCount 2 from entry 48 and doneCount 6 from
            // entry 47 give 5 + 2 - 6 = 1 run left. A negative result is clamped to 0.
            int selfLeftCount = dayRemainee.totleCount + dayRemainee2.doneCount - dayRemainee.doneCount;
            if (selfLeftCount < 0)
            {
                selfLeftCount = 0;
            }

            if (selfLeftCount <= 0)
            {
                m_btnCreate.isEnabled = false;
                return;
            }

            //当前战斗是否达到次数
            BattleConfigData curConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BATTLE,
                         m_curBattleID) as BattleConfigData;
            if (curConfig == null)
            {
                return;
            }

            var playCount = AppCC.instance.copyController.getBattleCount(curConfig.getId());

            // Example: max count 3 and 3 plays give 0, which disables the button. More plays than
            // the max would go negative and are clamped to 0.
            var curLeftCount = curConfig.getMaxCount() - playCount;
            if(curLeftCount < 0)
            {
                curLeftCount = 0;
            }

            if (curLeftCount <= 0)
            {
                m_btnCreate.isEnabled = false;
                return;
            }
        }

        /// <summary>
        /// Uses the same shared-count formula as setBtnState, shows the result through common
        /// string 916, and stores the clamped number as the label's param.
        /// </summary>
        public void setLeftCount()
        {
            LimitInfo dayRemainee = AppCC.instance.myPlayerController.getDayLimitInfo(47);
            LimitInfo dayRemainee2 = AppCC.instance.myPlayerController.getDayLimitInfo(48);

            int selfLeftCount = dayRemainee.totleCount + dayRemainee2.doneCount - dayRemainee.doneCount;
            if (selfLeftCount < 0)
            {
                selfLeftCount = 0;
            }

            m_leftCount.m_label.text = LanguageConfig.instance.getCommonString(916, selfLeftCount);
            m_leftCount.setParam(selfLeftCount);
        }

        /// <summary>
        /// Only the selected battle id is cleared; grid slots and button state are left as they
        /// are.
        /// </summary>
        public void reset()
        {
            m_curBattleID = 0;
        }

        /// <summary>
        /// Repeats the shared and per-battle count checks; each failure shows a prompt and stops.
        /// On success, the create notification carries m_curBattleID.
        /// </summary>
        void tryCreateTeam()
        {
            LimitInfo dayRemainee = AppCC.instance.myPlayerController.getDayLimitInfo(47);
            LimitInfo dayRemainee2 = AppCC.instance.myPlayerController.getDayLimitInfo(48);

            int leftCount = dayRemainee.totleCount + dayRemainee2.doneCount - dayRemainee.doneCount;
            if (leftCount < 0)
            {
                leftCount = 0;
            }

            if (leftCount <= 0)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1735), true, PromptDefine.AudioStyle.Common);
                return;
            }

            BattleConfigData curConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BATTLE,
                         m_curBattleID) as BattleConfigData;
            int playCount = AppCC.instance.copyController.getBattleCount(curConfig.getId());

            int curLeftCount = curConfig.getMaxCount() - playCount;
            if (curLeftCount < 0)
            {
                curLeftCount = 0;
            }

            if (curLeftCount <= 0)
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1736), true, PromptDefine.AudioStyle.Common);
                return;
            }

            ApplicationFacade.getInstance().SendNotification("CREATE_TEAM_DO", m_curBattleID);

            // Disabling the button stops repeated sends. setBtnState enables it again on the next
            // selection or updateDetails.
            m_btnCreate.isEnabled = false;
        }

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
            // The fixed buttons are matched by identity first. Anything else keyed "team" is a
            // grid slot, handled like the initial selection in createList.
            if (wrapper.Equals(m_btnAdd))
            {
                ApplicationFacade.getInstance().SendNotification("TRY_ADD_PVE_COUNT");
            }
            else if (wrapper.Equals(m_btnCreate))
            {
                tryCreateTeam();
            }
            else if (wrapper.Equals(m_btnBack))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_TEAM_VIEW",
                    TeamView.LIST);
            }
            else if (wrapper.buttonKey.Equals("team"))
            {
                setCheck(wrapper as TeamCreateItemWrapper);
                setBtnState(wrapper.getParam() as BattleConfigData);
            }
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}

        /// <summary>
        /// Refreshes every visible slot. The open-level text flashes when the player is below the
        /// level of the battle's first copy, and is restored to its recorded colour otherwise.
        /// </summary>
        public void updateDetails()
        {
            RoleData selfRoleData = AppCC.instance.myPlayerController.getRoleData();
            int selfLv = selfRoleData.getLevel();
            foreach (var item in m_mySelectList)
            {
                if (!item.visible)
                {
                    continue;
                }

                BattleConfigData battleConfig = item.getParam() as BattleConfigData;
                CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY,
						battleConfig.getCopyList()[0]) as CopyConfigData;

                if (selfLv < copyConfig.getOpenLevel())
                {
                    item.m_openLvTxt.m_content.startErrorFlash();
                }
                else
                {
                    item.m_openLvTxt.m_content.setOrignalColor();
                }

                item.setDetails(battleConfig);
            }

            // After a refresh, selection returns to the first slot, whichever slot was chosen
            // before.
            if (m_mySelectList.Count > 0)
            {
                setCheck(m_mySelectList[0]);
                setBtnState(m_mySelectList[0].getParam() as BattleConfigData);
            }
        }
    }
}
