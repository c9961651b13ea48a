/*
 * Panel for the team secret battle ladder. It shows the selected battle's icon and name, a page of
 * floor labels with an effect on the selected floor, the reward list, and a check button with a
 * cost line. onInitWrapper loads the cost pair from config 140 and collects every fight-type-4
 * battle from table 82 into m_configList, in the order the table's values enumerate. setDetails
 * picks the selected battle from the team's best battle id or, with no record, from
 * getLastSecretConfig. It then cuts from m_configList a page as long as m_cengList. reset clears
 * the icon, labels, effects and rewards and refreshes the cost flag and notice dot.
 */
using System.Collections.Generic;
using CyviDor;

using com.bridano.v2.copy;
using com.bridano.v2.item;
using com.bridano.v2;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    public class TeamSecretWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIWrapper m_rightCon;
       
        public UIImageButtonWrapper m_btnClose;
        public TextFieldWrapper m_titleTxt;
        public TextFieldWrapper m_curTxt;
        public TextFieldWrapper m_historyTxt;
        public TextFieldWrapper m_maxFloorTxt;
        /// <summary>
        /// Reward slots filled in setDetails from the first drop bag; drops beyond this list's
        /// count are not shown.
        /// </summary>
        public List<ButtonHookWrapper> m_secAwardList;
        /// <summary>
        /// Parent transform for the icon instance loaded by setIcon.
        /// </summary>
        public Transform m_contentTran;
        /// <summary>
        /// Icon instance kept across setDetails calls until reset destroys it.
        /// </summary>
        private UIWrapper m_contentWrapper;
        public UIImageButtonWrapper m_btnCreate;
        public UIImageButtonWrapper m_btnCheck;
        public TextFieldWrapper m_costTxt;

       

        public UIWrapper m_leftCon;
        /// <summary>
        /// Floor labels for one page. setDetails indexes m_cengEffectList with the same index as
        /// this list.
        /// </summary>
        public List<TextFieldWrapper> m_cengList;
        public List<UIEffectHookWrapper> m_cengEffectList;

        private ConstConfigData m_constConfig;

        /// <summary>
        /// Every fight-type-4 battle, filled once in onInitWrapper; pages are cut from it by index.
        /// </summary>
        public List<BattleConfigData> m_configList;
        /// <summary>
        /// The current page of m_configList, rebuilt on each setDetails call.
        /// </summary>
        public List<BattleConfigData> m_curList;
        
        public TeamSecretWrapper()
            : base()
        {
           
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_cengEffectList, false, destroy);
            m_cengEffectList = null;
            UIWrapperHelper.instance.dispose(m_rightCon, false, destroy);
            m_rightCon = null;
            UIWrapperHelper.instance.dispose(m_btnCheck, false, destroy);
            m_btnCheck = null;
            UIWrapperHelper.instance.dispose(m_costTxt, false, destroy);
            m_costTxt = null;

            UIWrapperHelper.instance.dispose(m_leftCon, false, destroy);
            m_leftCon = null;
            UIWrapperHelper.instance.dispose(m_cengList, false, destroy);
            m_cengList = null;
            UIWrapperHelper.instance.dispose(m_curTxt, false, destroy);
            m_curTxt = null;
            UIWrapperHelper.instance.dispose(m_maxFloorTxt, false, destroy);
            m_maxFloorTxt = null;

            UIWrapperHelper.instance.dispose(m_secAwardList, false, destroy);
            m_secAwardList = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_historyTxt, false, destroy);
            m_historyTxt = null;
            UIWrapperHelper.instance.dispose(m_contentWrapper, false, destroy);
            m_contentWrapper = null;
            m_contentTran = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnCreate.addListener(this);
            m_btnCheck.addListener(this);
            m_constConfig = ConfigDataManagerCenter.getConstConfig(140);
            if (m_constConfig == null)
            {
                return;
            }
            int costBase = m_constConfig.getValueBy(0);
            int costBaseType = m_constConfig.getValueBy(1);

            KeyValueVO costPair = ConsumeUtility.getComsumeListFirstVO(costBaseType, 1);
            m_btnCheck.m_imageLabel.text = LanguageConfig.instance.getCommonString(2426, costBase);

            m_costTxt.m_content.text = LanguageConfig.instance.getCommonString(2427, costPair.m_value);
            m_costTxt.setParam(costPair);

            // Created only after the config check passes, so a missing config 140 leaves both
            // lists null.
            m_configList = new List<BattleConfigData>();
            m_curList = new List<BattleConfigData>();
            var dict = CDMC.instance.getDataArray(82);
            foreach (BattleConfigData config in dict.Values)
            {
                // Only fight type 4 is kept. The page math in setDetails reads list position as
                // floor minus one, e.g. floor 7 sits at index 6.
                if (config.getFightType() == 4)
                {
                    m_configList.Add(config);
                }
            }
        }

        /// <summary>
        /// Same flag as in TeamMemberWrapper, but without the battle or UID checks: 0 plus an error
        /// flash when the owned count is under the required value, otherwise 1.
        /// </summary>
        public void updateCost()
        {
            KeyValueVO costPair = m_costTxt.getParam() as KeyValueVO;
            int curCount = ConsumeUtility.getMyCountBy(costPair.m_key,string.Empty);
            if (curCount < costPair.m_value)
            {
                m_costTxt.m_content.startErrorFlash();
                m_costTxt.m_content.setParam(0);
            }
            else
            {
                m_costTxt.m_content.setOrignalColor();
                m_costTxt.m_content.setParam(1);
            }
        }

        private void onCheckBei()
        {
            int state = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TEAM_SECRET_BEI);
            int costState = m_constConfig.getValueBy(0);
            if (state == 1)
            {
                bool costResult = false;
                int curCount = (int)m_costTxt.m_content.getParam();
                if (curCount > 0)
                {
                    costResult = true;
                }
               
                // When the cost can't be paid at state 1, this panel sends ASK_OPEN_VIP rather
                // than showing a prompt.
                if (!costResult)
                {
                    ApplicationFacade.getInstance().SendNotification("ASK_OPEN_VIP");
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO",costState);
            }
            else
            {
                ApplicationFacade.getInstance().SendNotification("SET_TEAM_SECRET_BEI_DO", 1);
            }
        }

        public void setBeiState()
        {
            int state = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TEAM_SECRET_BEI);
            if (state > 1)
            {
                m_btnCheck.m_noticeSP.show();
            }
            else
            {
                m_btnCheck.m_noticeSP.hide();
            }
        }
        /// <summary>
        /// Ends by refreshing the cost flag and notice dot, so counts and state are current before
        /// setDetails runs.
        /// </summary>
        public  void reset()
        {
            // Destroys the loaded icon prefab and clears the field, because recycleUI
            // only nulls its own parameter, so setIcon loads it again afterwards.
            recycleUI(m_contentWrapper);
            m_contentWrapper = null;
            m_maxFloorTxt.hide();
            m_curTxt.hide();

            // Floor effects are hidden only here, because setDetails shows the selected floor's
            // effect but never hides the others.
            foreach (ButtonHookWrapper reward in m_secAwardList)
            {
                reward.reset();
            }

            foreach (TextFieldWrapper ceng in m_cengList)
            {
                ceng.hide();
            }

            foreach (UIEffectHookWrapper efft in m_cengEffectList)
            {
                efft.hide();
            }

            updateCost();
            setBeiState();

        }

        public void setDetails()
        {
            // A positive best id shows the check button, selects that battle and enables create.
            // Zero or negative hides the check button, selects the last secret config, marks
            // overflow and disables create.
            bool isOverFlow = false;
            BattleConfigData selectBattle = null;
            int curBestBattleID = AppCC.instance.teamController.getCurTeamSecretBattleID();
            if (curBestBattleID > 0)
            {//有记录
                m_btnCheck.show();
                selectBattle = CDMC.instance.getData(82, curBestBattleID) as BattleConfigData;
                isOverFlow = false;
                m_btnCreate.isEnabled = true;
            }
            else
            {
                m_btnCheck.hide();
                selectBattle = ConfigDataManagerCenter.getLastSecretConfig();
                isOverFlow = true;
                m_btnCreate.isEnabled = false;
            }

            // setIcon reuses an existing m_contentWrapper, so a different icon loads only after
            // reset has destroyed the old one.
            setIcon(selectBattle.getIcon());
            int curFloor = selectBattle .getFloor();
            // The page start is the floor rounded down to a page boundary. With 5 labels, floor 7
            // gives ((7-1)/5)*5 = 5, so indexes 5 to 9 form the page and floor 7 is its third
            // label; floor 5 gives 0.
            int startIndex = ((curFloor - 1) / m_cengList.Count) * m_cengList.Count;
            // Integer division truncates toward zero, so floor 0 already gives 0. A floor of -5
            // gives (-6/5)*5 = -5, which is clamped here to 0.
            if (startIndex < 0)
            {
                startIndex = 0;
            }
            int endIndex = startIndex + m_cengList.Count;
            m_curList.Clear();
            for (int i = startIndex; i < endIndex; i++)
            {
                // The last page can be short; indexes past the end of m_configList are skipped and
                // their labels stay hidden.
                if (i >= m_configList.Count)
                {
                    break;
                }
                m_curList.Add(m_configList[i]);
            }

            foreach (TextFieldWrapper ceng in m_cengList)
            {
                ceng.hide();
            }
            for (int n = 0; n < m_curList.Count; n++)
            {
                if (n >= m_cengList.Count)
                {
                    break;
                }
                TextFieldWrapper cengTxt = m_cengList[n];
                BattleConfigData config = m_curList[n];
                UIEffectHookWrapper cengEffect = m_cengEffectList[n];
                // The effect marks the label whose battle id matches the selected battle.
                if (config.getId() == selectBattle.getId())
                {
                    cengEffect.show();
                }
                cengTxt.m_label.text = LanguageConfig.instance.getCommonString(85, config.getFloor());
                cengTxt.show();
            }
            // The selected battle's first copy id gives table 9 data, whose show-drop list feeds
            // the rewards below.
            CopyConfigData curCopyData = CDMC.instance.getData(9, selectBattle.getCopyList()[0]) as CopyConfigData;
            m_titleTxt.m_label.text = selectBattle.getBattleName();
            int historyBestBattleID = AppCC.instance.teamController.getHistoryTeamSecretBattleID();
            BattleConfigData historyBattle = CDMC.instance.getData(82, historyBestBattleID) as BattleConfigData;

            // Overflow, meaning no record, shows only the max floor text; otherwise the current
            // floor text shows, formatted with common string 85.
            if (isOverFlow)
            {
                m_maxFloorTxt.show();
            }
            else
            {
                m_curTxt.show();
                m_curTxt.m_content.text = LanguageConfig.instance.getCommonString(85, selectBattle.getFloor());
            }
            


            List<int> dropIDs = curCopyData.getShowDropBag();
            // Only the first drop bag id is listed, and each drop's key is hooked into the reward
            // slot at the same index.
            List<KeyValueVO> dropsInfo = ConsumeUtility.getDropList(dropIDs[0], -1, -1);
            for (int i = 0; i < dropsInfo.Count; i++)
            {
                KeyValueVO dropVO = dropsInfo[i];
                if (i >= m_secAwardList.Count)
                {
                    break;
                }
                ButtonHookWrapper rewardBtn = m_secAwardList[i];
                UIUtility.hookLazyObjectWithWords(dropVO.m_key, string.Empty, rewardBtn);
            }

          
        }


        /// <summary>
        /// Builds the prefab path from the icon name, loads it through startLoadNow, and clones it
        /// at the origin with unit scale. It returns the clone's UIWrapper component, or null when
        /// the name is empty or the load or clone fails.
        /// </summary>
        protected UIWrapper loadTitlePrefabInner(string icon)
        {
            if (string.IsNullOrEmpty(icon))
            {
                return null;
            }

            string prefabName = ResourcePath.getTeamIconPath(icon);
            GameObject prefabConfig = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<GameObject>(LoadApplicationController.LoadAssetType.GameObject, prefabName, prefabName, false, false, true);
            if (prefabConfig != null)
            {
                GameObject cloneObj = Object.Instantiate(prefabConfig) as GameObject;
                if (cloneObj != null)
                {
                    cloneObj.transform.position = Vector3.zero;
                    cloneObj.transform.localScale = Vector3.one;
                    UIWrapper wrapper = cloneObj.GetComponent<UIWrapper>();
                    return wrapper;
                }
            }
            return null;
        }

        protected void recycleUI(UIWrapper ui)
        {
            if (ui == null)
            {
                return;
            }
            UIWrapperHelper.instance.destroy(ui, true);
            ui = null;
        }

        private void setIcon(int id)
        {
            if (m_contentWrapper==null)
            {
                 // The icon id's decimal string is the prefab name passed to loadTitlePrefabInner.
                 m_contentWrapper = loadTitlePrefabInner(id.ToString());
            }
            if (m_contentWrapper == null)
            {
                return;
            }
            // The clone is placed under m_contentTran at local origin with unit scale, and its
            // depth is set to 20.
            m_contentWrapper.transform.parent = m_contentTran;
            m_contentWrapper.transform.localScale = Vector3.one;
            m_contentWrapper.transform.localPosition = Vector3.zero;
            m_contentWrapper.basicDepth = 20;
           
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Create sends TRY_SECRET_TEAM_COPY, then hides TEAM_WINDOW_MEDIATOR.
            if (wrapper.Equals(m_btnCreate))
            {
                ApplicationFacade.getInstance().SendNotification("TRY_SECRET_TEAM_COPY");
                GameFunction.hideMediator("TEAM_WINDOW_MEDIATOR");
            }
            else if (wrapper.Equals(m_btnCheck))
            {
                onCheckBei();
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
