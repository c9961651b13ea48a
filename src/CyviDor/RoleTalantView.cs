/*
 * Drives a paged talent-tree panel. Each open page is a talent map whose agents are bound to a
 * shared pool of icon wrappers. Selecting an icon fills a details pane with level pips, an
 * attribute preview and cost rows, and sets up a submit button. onInitWrapper wires listeners and
 * must run before initTotlePage, which builds the open-page list and turns the page control.
 * onUIPageControlWrapperPageChange then calls showCurPage, which binds icons, sets the background
 * and pre-selects a talent. playLevelUpAnimation fills m_unlockIDList after a level-up, and
 * hideUnlockImage later consumes and clears it.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.enm;

namespace CyviDor
{
    public class RoleTalantView : UIWrapper,
    IPromptEventListener, IUIButtonWrapperEventListener, IUIPageControlWrapperEventListener
    {
        public UIWrapper m_mapContainer = null;
        public List<TalantMapWrapper> m_pageList = null;
        /// <summary>
        /// Subset of m_pageList whose page config reports isOpen, rebuilt by initTotlePage; page
        /// numbers from the page control are matched against each wrapper's m_pageIndex in
        /// showCurPage.
        /// </summary>
        protected List<TalantMapWrapper> m_openPageList = null;
        /// <summary>
        /// Assigned only in showCurPage, so it is null until the first page is shown;
        /// hideUnlockImage, iscurPageAllFull and getIconWrapperBy use it without a null check.
        /// </summary>
        protected TalantMapWrapper m_curPageWrapper = null;
        /// <summary>
        /// Last config passed to setTalantDetails, kept so updateTalantDetails and updateNeed can
        /// reuse it.
        /// </summary>
        protected RoleTalantConfigData m_curSelectConfig = null;
        public UIPageControlWrapper m_pagebtn = null;
        /// <summary>
        /// Set by initTotlePage to the number of open pages and used as the page control's maximum
        /// page.
        /// </summary>
        protected int PAGE_ITEM_COUNT;

        /// <summary>
        /// Background effects: m_bgFullSP is shown only for image step 2, m_bgFullAni loops clip
        /// "01" or "02" per step, and m_bgJustFullAni is a one-shot effect played by
        /// playAllFullAnimation.
        /// </summary>
        public UIWrapper m_bgAniContainer = null;
        public UIEffectHookWrapper m_bgFullAni = null;
        public UIEffectHookWrapper m_bgJustFullAni = null;
        public UISpriteWrapper m_bgFullSP = null;


        public UIWrapper m_detailsWrapper = null;
        /// <summary>
        /// Each field's name must be "attri_" followed by an integer; onInitWrapper parses that
        /// number into the field's param, and setTalantDetails casts it to kPKAttr.
        /// </summary>
        public List<TextFieldWrapper> m_attrTxtList = null;
        public TextFieldWrapper m_talantInfoTxt = null;
        public LayoutWrapper m_pbLayout = null;
        /// <summary>
        /// Pip backgrounds and fills are parallel lists read with the same index, so
        /// m_progressInnerList must be at least as long as m_progressBGList.
        /// </summary>
        public List<UISpriteWrapper> m_progressBGList = null;
        public List<UISpriteWrapper> m_progressInnerList = null;
        public TextFieldWrapper m_noticeTxt = null;

        /// <summary>
        /// Cost slots for consumables other than talent points and coin, filled in list order by
        /// updateNeed; entries beyond the slot count are not shown.
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList = null;

        public TextFieldWrapper m_needTalantTxt = null;
        public TextFieldWrapper m_needGameCoinTxt = null;
        public UIImageButtonWrapper m_btnSubmit = null;

        public UIEffectHookWrapper m_levelUpAnimation = null;

        /// <summary>
        /// Sorted by talentIconStyle in onInitWrapper so showCurPage can index it by style minus
        /// one; this lookup assumes style k sits at position k-1 after sorting.
        /// </summary>
        public List<TalantIconWrapper> m_talentIcons = new List<TalantIconWrapper>();
        /// <summary>
        /// One-based position of the talent to pre-select on the current page; showCurPage
        /// recomputes it and resets it to 1 after each use.
        /// </summary>
        int m_defalutSpot = 1;
        /// <summary>
        /// Ids of talents unlocked by the most recent max-level upgrade; filled in
        /// playLevelUpAnimation, passed to the tween queue, and cleared by hideUnlockImage.
        /// </summary>
        protected List<int> m_unlockIDList = null;

        /// <summary>
        /// Runs the base disposal first, then releases each child wrapper or wrapper list through
        /// UIWrapperHelper with the same destroy flag and clears each reference.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            m_curSelectConfig = null;
            UIWrapperHelper.instance.dispose(m_mapContainer, false, destroy, true);
            m_mapContainer = null;
            UIWrapperHelper.instance.dispose(m_pageList, false, destroy, true);
            m_pageList = null;
            UIWrapperHelper.instance.dispose(m_openPageList, false, destroy, true);
            m_openPageList = null;
            UIWrapperHelper.instance.dispose(m_curPageWrapper, false, destroy, true);
            m_curPageWrapper = null;
            UIWrapperHelper.instance.dispose(m_pagebtn, false, destroy, true);
            m_pagebtn = null;
            UIWrapperHelper.instance.dispose(m_bgAniContainer, false, destroy, true);
            m_bgAniContainer = null;
            UIWrapperHelper.instance.dispose(m_bgFullAni, false, destroy, true);
            m_bgFullAni = null;
            UIWrapperHelper.instance.dispose(m_bgJustFullAni, false, destroy, true);
            m_bgJustFullAni = null;
            UIWrapperHelper.instance.dispose(m_bgFullSP, false, destroy, true);
            m_bgFullSP = null;
            UIWrapperHelper.instance.dispose(m_detailsWrapper, false, destroy, true);
            m_detailsWrapper = null;
            UIWrapperHelper.instance.dispose(m_attrTxtList, false, destroy, true);
            m_attrTxtList = null;
            UIWrapperHelper.instance.dispose(m_talantInfoTxt, false, destroy, true);
            m_talantInfoTxt = null;
            UIWrapperHelper.instance.dispose(m_noticeTxt, false, destroy, true);
            m_noticeTxt = null;
            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_needTalantTxt, false, destroy, true);
            m_needTalantTxt = null;
            UIWrapperHelper.instance.dispose(m_needGameCoinTxt, false, destroy, true);
            m_needGameCoinTxt = null;
            UIWrapperHelper.instance.dispose(m_btnSubmit, false, destroy, true);
            m_btnSubmit = null;
            UIWrapperHelper.instance.dispose(m_talentIcons, false, destroy, true);
            m_talentIcons = null;
            UIWrapperHelper.instance.dispose(m_levelUpAnimation, false, destroy, true);
            m_levelUpAnimation = null;
        }

        public void playTalentNoticeAnimation()
        {
            // Plays the level-up effect with an empty clip name and no completion callback.
            m_levelUpAnimation.play(string.Empty, null);
        }

        protected override void onInitWrapper()
        {
            // Created here rather than at declaration, so playLevelUpAnimation and hideUnlockImage
            // need initialization to have run.
            m_unlockIDList = new List<int>();
            // Icons are ordered by style before base initialization so that the index arithmetic
            // in showCurPage holds.
            m_talentIcons.Sort(compareTalentIcon);
            base.onInitWrapper();
            m_pagebtn.addListener(this);
            m_openPageList = new List<TalantMapWrapper>();
            foreach (var talantMap in m_pageList)
            {
                // Each map reports its icon clicks to this view, where they arrive as buttons
                // keyed "talantIcon".
                talantMap.registerClickIcon(this);
            }

            foreach (TextFieldWrapper txt in m_attrTxtList)
            {
                // Removes the "attri_" prefix, e.g. "attri_5" becomes "5" and the tag 5; a name
                // without a numeric suffix makes int.Parse throw.
                string namestr = txt.name.Substring("attri_".Length);
                int attrTag = int.Parse(namestr);
                txt.setParam(attrTag);
            }

            m_btnSubmit.addListener(this);
        }

        /// <summary>
        /// Ascending order by icon style: for styles 3 and 1 the result is 2, so the style-1 icon
        /// sorts first.
        /// </summary>
        protected int compareTalentIcon(TalantIconWrapper iconWrapperA, TalantIconWrapper iconWrapperB)
        {
            return (int)iconWrapperA.talentIconStyle - (int)iconWrapperB.talentIconStyle;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Talent icon: marks it checked on the current page, then fills the details pane from
            // the RoleTalantConfigData stored as the icon's param.
            if (wrapper.buttonKey.Equals("talantIcon"))
            {
                m_curPageWrapper.setCheck((TalantIconWrapper)wrapper);
                RoleTalantConfigData cfg = (RoleTalantConfigData)wrapper.getParam();
                setTalantDetails(cfg);
            }
            else if (wrapper.Equals(m_btnSubmit))
            {
                // updateNeed leaves the submit key empty when the talent can be upgraded, or sets
                // it to the value type of a missing talent point or coin cost; a non-empty key
                // opens the acquisition screen for that type.
                if (!wrapper.buttonKey.Equals(string.Empty))
                {
                    int attr = int.Parse(wrapper.buttonKey);
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", attr);
                }
                else
                {
                    // The param is the selected talent id set at the end of updateNeed; the button
                    // is disabled right after sending so the request cannot be repeated until the
                    // details are refreshed.
                    int talantId = (int)wrapper.getParam();
                    ApplicationFacade.getInstance().SendNotification("ROLE_TALANT_UP_DO", talantId);
                    m_btnSubmit.isEnabled = false;
                }
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Returns the panel to a blank state: all maps hidden, info text cleared, pips and layout
        /// hidden, both background effects stopped, cost slots emptied, and the default spot set
        /// back to 1.
        /// </summary>
        public void reset()
        {
            foreach (TalantMapWrapper talantMap in m_pageList)
            {
                talantMap.hide();
            }
            m_pagebtn.show();
            m_noticeTxt.hide();
            m_talantInfoTxt.m_label.text = string.Empty;
            m_talantInfoTxt.m_content.text = string.Empty;
            foreach (UISpriteWrapper pbsp in m_progressBGList)
            {
                pbsp.hide();
            }
            foreach (UISpriteWrapper pbsp in m_progressInnerList)
            {
                pbsp.hide();
            }

            m_bgFullSP.hide();
            m_bgFullAni.show();
            m_bgFullAni.stop(true);
            m_bgJustFullAni.hide();
            m_bgJustFullAni.stop(true);

            resetList();

            m_defalutSpot = 1;
            m_pbLayout.hide();
        }

        /// <summary>
        /// Chooses the starting page: the first page whose talent is not maxed and whose
        /// prerequisite is either none (preId 0) or maxed. For example, if page 1 is fully maxed
        /// and page 2 has a talent with preId 0 at level 0 of 5, the result is that talent's
        /// getPage(), i.e. 2.
        /// </summary>
        public void initTotlePage()
        {
            RoleData myData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int roleRankLevel = myData.getRoleRankLevel();
            m_openPageList.Clear();
            foreach (TalantMapWrapper talantMap in m_pageList)
            {
                RoleTalantPageConfigData config = talantMap.getConfig();
                // Pages whose config is not open are excluded entirely and do not count toward the
                // page control's range.
                if (!config.isOpen())
                {
                    continue;
                }

                m_openPageList.Add(talantMap);
            }

            int startJumpPage = 0;
            foreach (TalantMapWrapper talantMap in m_openPageList)
            {
                RoleTalantPageConfigData pageConfig = talantMap.getConfig();
                int pageIndex = pageConfig.getId();
                // Pages that are open in config but reported closed by the UI controller are
                // skipped in the search, yet they remain in m_openPageList and count toward the
                // maximum page.
                bool isOpen = AppCC.instance.uiController.isTalantPageOpen(pageIndex);
                if (!isOpen)
                {
                    continue;
                }

                List<int> talantIDList = pageConfig.getTalantList();
                foreach (int talantId in talantIDList)
                {
                    RoleTalantConfigData configt = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_TALANT, talantId) as RoleTalantConfigData;
                    int talantValue = myData.getTalantValue(talantId);
                    int maxValue = configt.getMaxLv();
                    int preId = configt.getPreID();
                    bool isJumpPage = false;
                    if (preId == 0)
                    {
                        isJumpPage = true;
                    }
                    else
                    {
                        RoleTalantConfigData previousConfig = (RoleTalantConfigData)ConfigDataManagerCenter.getInstance().
                            getData((int)ConfigDataType.ROLE_TALANT, preId);
                        int previousMax = previousConfig.getMaxLv();
                        int preTalantValue = myData.getTalantValue(preId);
                        if (preTalantValue >= previousMax)
                        {
                            isJumpPage = true;
                        }
                    }

                    if (isJumpPage && talantValue < maxValue)
                    {
                        // The start page comes from the talent config's page number, not from the
                        // page's position in m_openPageList.
                        startJumpPage = configt.getPage();
                        break;
                    }
                }

                // Stops at the first page that yields a match, so earlier open pages take
                // priority.
                if (startJumpPage > 0)
                {
                    break;
                }
            }

            if (startJumpPage == 0)
            {
                // Falls back to the first page when no upgradable talent was found, for example
                // when every reachable talent is maxed.
                startJumpPage = 1;
            }
            PAGE_ITEM_COUNT = m_openPageList.Count;
            m_pagebtn.setMinPage(1);
            m_pagebtn.setMaxPage(PAGE_ITEM_COUNT);

            // Turns the page control to the chosen page; onUIPageControlWrapperPageChange is the
            // handler that renders a page change.
            m_pagebtn.forceTurnPageTo(startJumpPage, true);
        }

        public void showCurPage(int page)
        {
            // Refreshes the left and right arrow notices before the page is drawn.
            judgeNextAndPreCanLevelUp();
            foreach (TalantMapWrapper talantMapWrapper in m_openPageList)
            {
                // Makes the wrapper with a matching page index current and hides the rest; if none
                // matches, m_curPageWrapper keeps its previous value.
                if (talantMapWrapper.m_pageIndex == page)
                {
                    m_curPageWrapper = talantMapWrapper;
                }
                else
                {
                    talantMapWrapper.hide();
                }
            }
            // 作策划定的图标样式, 必须要和脚本保持一致, 来做下标的定位, 有点操蛋
            List<int> iconShowList = new List<int>();

            int count = m_curPageWrapper.m_talentAgentList.Count;
            int iconIndex = 0;
            int i = 0;

            for (i = 0; i < count; i++)
            {
                // Icon styles are 1-based while the sorted pool is 0-based, so style 1 maps to
                // m_talentIcons[0]; styles outside the pool are skipped and get no icon.
                iconIndex = (int)m_curPageWrapper.m_talentAgentList[i].talentIconStyle - 1;

                if (iconIndex >= 0 && iconIndex < m_talentIcons.Count)
                {
                    m_talentIcons[iconIndex].show();
                    // Links icon and agent both ways, so an agent can later click its icon and an
                    // icon can reach its agent.
                    m_talentIcons[iconIndex].m_iconAgent = m_curPageWrapper.m_talentAgentList[i];
                    m_curPageWrapper.m_talentAgentList[i].iconWrapper = m_talentIcons[iconIndex];
                    iconShowList.Add(iconIndex);
                }

            }

            // Every pool icon not claimed above is hidden, unbound from any agent and has its text
            // cleared, so icons from the previous page do not linger.
            count = m_talentIcons.Count;
            for (i = 0; i < count; i++)
            {
                if (iconShowList.Contains(i))
                {
                    continue;
                }
                m_talentIcons[i].hide();
                m_talentIcons[i].m_iconAgent = null;
                m_talentIcons[i].updateDetails(string.Empty);
            }

            // The page's updateDetails result is an image step that selects the background state
            // (0, 1 or 2).
            int imageStep = m_curPageWrapper.updateDetails();
            updateBgState(imageStep);
            m_curPageWrapper.show();

            m_defalutSpot = 1;

            RoleData myData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            RoleTalantPageConfigData configDataPage = m_curPageWrapper.getConfig();
            List<int> talaltIDs = configDataPage.getTalantList();
            // Picks the first talent in page-config order that is open and not maxed, and uses its
            // config index as the one-based agent position to select.
            foreach (var talentId in talaltIDs)
            {
                RoleTalantConfigData configt = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_TALANT, talentId) as RoleTalantConfigData;
                int talantValue = myData.getTalantValue(talentId);
                int maxValue = configt.getMaxLv();
                int preId = configt.getPreID();
                bool isTalentOpen = myData.isTalantOpen(talentId);
                if (isTalentOpen && talantValue < maxValue)
                {
                    m_defalutSpot = configt.getIndex();
                    break;
                }
            }

            TalentIconAgent agent = null;
            // An index of 0 or less falls back to the first agent; for example, getIndex() of 3
            // selects m_talentAgentList[2].
            if (m_defalutSpot > 0)
            {
                agent = m_curPageWrapper.m_talentAgentList[m_defalutSpot - 1];
            }
            else
            {
                agent = m_curPageWrapper.m_talentAgentList[0];
            }
            if (agent != null)
            {
                if (agent.iconWrapper != null)
                {
                    // Selects the default talent by notifying a click on its bound icon without
                    // routing it as a user click; agents with no icon in the pool are not
                    // selected.
                    agent.iconWrapper.notifyClickButton(false);
                }
            }

            m_defalutSpot = 1;

            int currentRoleRankLevel = myData.getRoleRankLevel();
            RoleTalantPageConfigData cfgPage = m_curPageWrapper.getConfig();
            int curPage = m_pagebtn.getCurPage();
            bool isOpen = AppCC.instance.uiController.isTalantPageOpen(curPage);
            // When the shown page is reported closed and is not the first page, a prompt is shown
            // whose param "backLastPage" lets onPromptResponse turn back one page.
            if (!isOpen && m_pagebtn.getCurPage() > 1)
            {
                AppCC.instance.promptController.showPromptAssistBox(LanguageConfig.instance.getCommonString(462),
                    StringUtils.combine("backLastPage"), this, GameCommonRes.IconType.None,
                    PromptDefine.AudioStyle.Error);
            }

        }

        /// <summary>
        /// Sets the arrow notices: the left one shows if any open earlier page holds a talent that
        /// canRoleTanaltIDUpGrade accepts, and the right one likewise for later pages.
        /// </summary>
        private void judgeNextAndPreCanLevelUp()
        {
            int curPage = m_pagebtn.getCurPage();
            RoleData myData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int currentRoleRankLevel = myData.getRoleRankLevel();

            bool preCanLevelUP = false;
            // Walks back from the previous page toward page 1 by page-config id and stops at the
            // first id with no config; closed pages are skipped.
            for (int i = curPage - 1; i > 0; i--)
            {
                RoleTalantPageConfigData cfg = ConfigDataManagerCenter.getInstance().
                    getData((int)ConfigDataType.ROLE_TALANT_PAGE, i) as RoleTalantPageConfigData;
                if (cfg == null)
                {
                    break;
                }

                bool isOpened = AppCC.instance.uiController.isTalantPageOpen(i);
                if (!isOpened)
                {
                    continue;
                }

                List<int> talantIds = cfg.getTalantList();
                bool item = false;
                // One upgradable talent is enough to mark the page; the inner loop breaks on the
                // first match.
                foreach (var id in talantIds)
                {
                    item = AppCC.instance.uiController.canRoleTanaltIDUpGrade(id);
                    if (item)
                    {
                        break;
                    }
                }

                if (item)
                {
                    preCanLevelUP = true;
                    break;
                }

            }

            bool nextCanLevelup = false;
            // Walks forward up to the number of open pages. For example, on page 2 of 3, if page 3
            // has an upgradable talent, the right arrow's notice is shown.
            for (int i = curPage + 1; i <= m_openPageList.Count; i++)
            {
                RoleTalantPageConfigData cfg = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_TALANT_PAGE, i) as RoleTalantPageConfigData;
                bool isOpened = AppCC.instance.uiController.isTalantPageOpen(i);
                if (!isOpened)
                {
                    continue;
                }

                List<int> talantIds = cfg.getTalantList();
                bool item = false;
                foreach (var id in talantIds)
                {
                    item = AppCC.instance.uiController.canRoleTanaltIDUpGrade(id);
                    if (item)
                    {
                        break;
                    }
                }

                if (item)
                {
                    nextCanLevelup = true;
                    break;
                }

            }
            if (preCanLevelUP)
            {
                m_pagebtn.getLeftBtn().m_noticeSP.show();
            }
            else
            {
                m_pagebtn.getLeftBtn().m_noticeSP.hide();
            }
            if (nextCanLevelup)
            {
                m_pagebtn.getRightBtn().m_noticeSP.show();
            }
            else
            {
                m_pagebtn.getRightBtn().m_noticeSP.hide();
            }
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // The param is the string passed to showPromptAssistBox in showCurPage; buttonStyle is
            // not read, so any response carrying that param turns back a page.
            string buttonName = (string)param;
            if (buttonName.Contains("backLastPage"))
            {
                int currrentPage = m_pagebtn.getCurPage();
                m_pagebtn.forceTurnPageTo(currrentPage - 1, true);
            }
        }


        /// <summary>
        /// Resets the unlock display on current-page agents whose talent id was collected by
        /// playLevelUpAnimation, then empties the list so the same ids are not processed again.
        /// </summary>
        public void hideUnlockImage()
        {
            int count = m_curPageWrapper.m_talentAgentList.Count;
            for (int i = 0; i < count; i++)
            {
                RoleTalantConfigData cfgt = (RoleTalantConfigData)(m_curPageWrapper.m_talentAgentList[i].getParam());
                int talantID = cfgt.getId();
                if (m_unlockIDList.Contains(talantID))
                {
                    m_curPageWrapper.m_talentAgentList[i].updateUnlock(false, true);
                }
            }
            m_unlockIDList.Clear();
        }

        /// <summary>
        /// Returns true only when the unlock tween queue is started, so the caller can wait for it.
        /// Returns false when no page is shown or the talent is not on the current page.
        /// </summary>
        public bool playLevelUpAnimation(int talantid)
        {
            bool needByDelay = false;

            if (m_curPageWrapper == null)
            {
                return needByDelay;
            }

            TalentIconAgent agent = null;
            int count = m_curPageWrapper.m_talentAgentList.Count;
            for (int i = 0; i < count; i++)
            {
                RoleTalantConfigData cfga = (RoleTalantConfigData)(m_curPageWrapper.m_talentAgentList[i].getParam());
                int talantId = cfga.getId();

                if (talantId == talantid)
                {
                    agent = m_curPageWrapper.m_talentAgentList[i];
                    break;
                }

            }

            if (agent != null)
            {
                RoleData myData = AppCC.instance.myPlayerController.getRoleData();
                int realtalentValue = myData.getTalantValue(talantid);
                RoleTalantConfigData cfgt = (RoleTalantConfigData)(agent.getParam());
                // An unlock pass happens only when the new value exactly equals the talent's max
                // level.
                if (cfgt.getMaxLv() == realtalentValue)
                {
                    List<int> configTalents = m_curPageWrapper.getConfig().getTalantList();
                    m_unlockIDList.Clear();
                    // Collects current-page talents that name this talent as prerequisite and are
                    // still at value 0; these become unlockable now.
                    foreach (int configTalantID in configTalents)
                    {
                        RoleTalantConfigData cfgb = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ROLE_TALANT, configTalantID) as RoleTalantConfigData;
                        int preId = cfgb.getPreID();
                        int clientValue = myData.getTalantValue(configTalantID);
                        if (preId == talantid && clientValue == 0)
                        {
                            m_unlockIDList.Add(configTalantID);
                        }
                    }
                    UITweenerWrapperQueueParams tweenerParams = new UITweenerWrapperQueueParams();
                    // Anchors the level-up effect at the upgraded icon, shifted one pixel along
                    // negative z in global units.
                    tweenerParams.setTweenerProperty("ROLE_TALENT_LV_UP_POS", "ogp_d",
                        new UITweenerDefine.TweenerDynamicProperty(agent.gameObject,
                            new Vector3(0, 0, -UIWrapperLayout.instance.pixelToGlobal(1))));
                    if (m_unlockIDList.Count > 0)
                    {
                        tweenerParams.addCompareKeyValue("MSG_ROLE_TALANT_UNLOCK", m_unlockIDList);
                        TalentIconAgent tempAgent = m_curPageWrapper.m_talentAgentList[0];
                        foreach (int t in m_unlockIDList)
                        {
                            TalentIconAgent unlockAgent = getIconWrapperBy(t);
                            if (unlockAgent == null)
                            {
                                continue;
                            }
                            // Sets the unlock tween's start point at the upgraded icon, or uses
                            // the first agent with the "pe_d" key when the upgraded icon is the
                            // first one; then sets "pe_d" at the newly unlocked icon.
                            if (agent != tempAgent)
                            {
                                tweenerParams.setTweenerProperty(t.ToString(), "ps_d",
                                    new UITweenerDefine.TweenerDynamicProperty(
                                        agent.gameObject, new Vector3(0, 0, -1)));
                            }
                            else
                            {
                                tweenerParams.setTweenerProperty(t.ToString(), "pe_d",
                                    new UITweenerDefine.TweenerDynamicProperty(
                                        tempAgent.gameObject, new Vector3(0, 0, -1)));
                            }
                            tweenerParams.setTweenerProperty(t.ToString(), "pe_d",
                                new UITweenerDefine.TweenerDynamicProperty(
                                    unlockAgent.gameObject, new Vector3(0, 0, -1)));


                        }
                        // The unlock ids are passed both as a compare value and as the end
                        // notification param, and needByDelay reports that this longer queue was
                        // started.
                        tweenerParams.staticEndNotificationParam = m_unlockIDList;
                        needByDelay = true;
                        UITweenerWrapperManager.instance.playTweenerQueueDX("RolePF", 9, false, tweenerParams);
                    }
                    else
                    {
                        // Without unlocks, queue 12 is played when the whole page is full and
                        // queue 10 otherwise.
                        if (iscurPageAllFull())
                        {
                            UITweenerWrapperManager.instance.playTweenerQueueDX("RolePF", 12, false, tweenerParams);
                        }
                        else
                        {
                            UITweenerWrapperManager.instance.playTweenerQueueDX("RolePF", 10, false, tweenerParams);
                        }
                    }
                }
                else
                {
                    // Below max level, only the position anchor is set, and the same full-page
                    // check picks queue 12 or 10.
                    UITweenerWrapperQueueParams tweenerParams1 = new UITweenerWrapperQueueParams();
                    tweenerParams1.setTweenerProperty("ROLE_TALENT_LV_UP_POS", "ogp_d",
                        new UITweenerDefine.TweenerDynamicProperty(agent.gameObject,
                            new Vector3(0, 0, -UIWrapperLayout.instance.pixelToGlobal(1))));
                    if (iscurPageAllFull())
                    {
                        UITweenerWrapperManager.instance.playTweenerQueueDX("RolePF", 12, false, tweenerParams1);
                    }
                    else
                    {
                        UITweenerWrapperManager.instance.playTweenerQueueDX("RolePF", 10, false, tweenerParams1);
                    }
                }
            }

            return needByDelay;
        }

        /// <summary>
        /// Linear search of the current page's agents by the id in each agent's config; returns
        /// null if the id is not on this page.
        /// </summary>
        TalentIconAgent getIconWrapperBy(int talantid)
        {
            int count = m_curPageWrapper.m_talentAgentList.Count;
            for (int j = 0; j < count; j++)
            {
                RoleTalantConfigData cfgt = (RoleTalantConfigData)(m_curPageWrapper.m_talentAgentList[j].getParam());
                int talantId = cfgt.getId();
                if (talantId == talantid)
                {
                    return m_curPageWrapper.m_talentAgentList[j];
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the one-shot full-page effect and passes the callback to its play call so the
        /// caller knows when it ends.
        /// </summary>
        public void playAllFullAnimation(UIStatic.UIDelegate<UIAbstractEffectHookWrapper> playCallback)
        {
            m_bgJustFullAni.show();
            m_bgJustFullAni.play(string.Empty, playCallback);
        }

        public bool iscurPageAllFull()
        {
            // Uses the same updateDetails call that showCurPage uses to refresh the page, and
            // returns true only for step 2, the step that also shows m_bgFullSP.
            int imageStep = m_curPageWrapper.updateDetails();
            if (imageStep == 2)
            {
                return true;
            }
            return false;
        }

        public void updateCurPage()
        {

            // Guarded because this can be called before any page has been shown.
            if (m_curPageWrapper != null)
            {
                int imageStep = m_curPageWrapper.updateDetails();
                updateBgState(imageStep);
            }
        }

        /// <summary>
        /// Step 0 hides the full sprite and stops the loop, step 1 plays clip "02", and step 2
        /// shows the sprite and plays clip "01"; any other value leaves the background unchanged.
        /// </summary>
        void updateBgState(int step)
        {

            if (step == 0)
            {
                m_bgFullSP.hide();
                m_bgFullAni.stop(true);
            }
            else if (step == 1)
            {
                m_bgFullSP.hide();
                m_bgFullAni.play("02");
            }
            else if (step == 2)
            {
                m_bgFullSP.show();
                m_bgFullAni.play("01");
            }
        }

        public void updateTalantDetails()
        {
            // Does nothing until a talent has been selected at least once.
            if (m_curSelectConfig != null)
            {
                setTalantDetails(m_curSelectConfig);
            }
        }

        /// <summary>
        /// Fills the details pane for one talent and remembers it as the current selection. A
        /// talent counts as full when its value is at or above its max level.
        /// </summary>
        public void setTalantDetails(RoleTalantConfigData config)
        {
            int id = config.getId();
            m_curSelectConfig = config;
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            bool isOpen = roleData.isTalantOpen(id);
            bool isFull = false;
            int totalValue = config.getMaxLv();
            int curValue = roleData.getTalantValue(id);

            if (curValue >= totalValue)
            {
                isFull = true;
            }

            //属性类型
            int attrType = m_curSelectConfig.getAttrType();
            m_talantInfoTxt.m_label.text = config.getName();
            // Pip i+1 is shown when it is within the max level and filled when the current value
            // reaches it. For example, with max 3 and value 2, pips 1-3 are shown and pips 1-2 are
            // filled.
            for (int i = 0; i < m_progressBGList.Count; i++)
            {
                UISpriteWrapper bg = m_progressBGList[i];
                UISpriteWrapper inner = m_progressInnerList[i];

                int index = i + 1;
                if (index <= totalValue)
                {
                    bg.show();
                    if ((curValue) >= index)
                    {
                        inner.show();
                    }
                    else
                    {
                        inner.hide();
                    }
                }
                else
                {
                    bg.hide();
                }

            }

            // Re-lays out the visible pips with a 2-unit gap, anchored on the right, after their
            // visibility changes.
            m_pbLayout.relayoutByGapWidth(2, UIWidget.Pivot.Right);
            m_noticeTxt.hide();
            // A not-open notice takes precedence over the full notice; an open talent that is not
            // full shows no notice.
            if (!isOpen)
            {
                m_noticeTxt.show();
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(136);
            }
            else if (isFull)
            {
                m_noticeTxt.show();
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(138);
            }

            // Looks up both the next-level and current-level data; either may be null, and a
            // missing dictionary counts as zero for every attribute.
            RoleTalantLvConfigData nextLvData = ConfigDataManagerCenter.getRoleTalantLvConfig(id, curValue + 1);
            RoleTalantLvConfigData curLvData = ConfigDataManagerCenter.getRoleTalantLvConfig(id, curValue);

            Dictionary<int, int> curAttrDic = null;
            if (curLvData != null)
            {
                curAttrDic = curLvData.getAttriDic();
            }
            Dictionary<int, int> nextAttrDic = null;
            if (nextLvData != null)
            {
                nextAttrDic = nextLvData.getAttriDic();
            }
            string color = UIUtility.getNorAttriColor();
            foreach (TextFieldWrapper txtField in m_attrTxtList)
            {
                int attrtag = (int)txtField.getParam();
                int baseAttr = roleData.getRealPkAttr((kPKAttr)attrtag);
                int val1 = 0;
                int val2 = 0;
                if (curAttrDic != null && curAttrDic.ContainsKey(attrtag))
                {
                    val2 = curAttrDic[attrtag];
                }
                if (nextAttrDic != null && nextAttrDic.ContainsKey(attrtag))
                {
                    val1 = nextAttrDic[attrtag];
                }

                // An addon is shown only when the next level grants a positive value. For example,
                // with base 100, current-level bonus 10 and next-level bonus 15, the text shows
                // 100 with +5; otherwise only the base is shown in the normal colour.
                int curAttrValue = baseAttr + val1;
                if (curAttrValue > baseAttr)
                {
                    int val = val1 - val2;
                    txtField.m_label.text = UIUtility.getCurAndAddonStr(baseAttr, val);
                }
                else
                {
                    txtField.m_label.text = ConfigDataUtility.getColorText(baseAttr.ToString(), color);
                }
            }

            // When full there is no next level to pay for, so the current level's data is passed
            // to updateNeed.
            if (isFull)
            {
                nextLvData = ConfigDataManagerCenter.getRoleTalantLvConfig(id, curValue);
            }

            updateNeed(nextLvData, isFull, isOpen);
        }

        /// <summary>
        /// Clears every cost slot's hook state and owned-count text before a new cost list is
        /// written.
        /// </summary>
        void resetList()
        {
            foreach (ButtonHookWrapper item in m_HeadList)
            {
                item.reset();
                item.m_Txt.text = string.Empty;
            }

        }

        /// <summary>
        /// Fills the cost rows from the level's consume list and sets the submit button's state,
        /// key and param.
        /// </summary>
        void updateNeed(RoleTalantLvConfigData configRankNext, bool isFull, bool isOpen)
        {
            resetList();
            List<KeyValueVO> rankList = ConsumeUtility.getComsumeList(configRankNext.getConsmue().m_key, configRankNext.getConsmue().m_value);
            int count = 0;
            // needRmb stays true only while nothing is short; needSt and needGameCoin become false
            // when talent points or coin are short, respectively.
            bool needRmb = true;
            bool needSt = true;
            bool needGameCoin = true;

            foreach (KeyValueVO keyValue in rankList)
            {

                // Stops once all cost slots are used; from then on, later entries, including
                // talent point or coin, are not processed.
                if (count >= m_HeadList.Count)
                {
                    break;
                }
                int count1 = ConsumeUtility.getMyCountBy(keyValue.m_key);

                // Talent points and coin go to their own fixed fields and do not use a head slot;
                // only the other consumables advance count.
                if (keyValue.m_key == (int)kValueType.enmValueType_TalantPoint)
                {
                    UIUtility.setNeedFormat(m_needTalantTxt.m_content, keyValue.m_value);
                    UIUtility.setOwnFormat(m_needTalantTxt.m_content2, count1);
                    // Shortfalls are flagged only when the talent is not full, so a maxed talent
                    // never flashes.
                    if (count1 < keyValue.m_value && !isFull)
                    {
                        m_needTalantTxt.m_content2.startErrorFlash();
                        needRmb = false;
                        needSt = false;
                    }
                    else
                    {
                        m_needTalantTxt.m_content2.setOrignalColor();
                    }
                }
                else if (keyValue.m_key == (int)kValueType.enmValueType_Coin)
                {
                    UIUtility.setNeedFormat(m_needGameCoinTxt.m_content, keyValue.m_value);
                    UIUtility.setOwnFormat(m_needGameCoinTxt.m_content2, count1);
                    if (count1 < keyValue.m_value && !isFull)
                    {
                        m_needGameCoinTxt.m_content2.startErrorFlash();
                        needRmb = false;
                        needGameCoin = false;
                    }
                    else
                    {
                        m_needGameCoinTxt.m_content2.setOrignalColor();
                    }
                }
                else
                {
                    ButtonHookWrapper buttonHook = m_HeadList[count];
                    UIUtility.hookLazyObject(keyValue.m_key, keyValue.m_value, buttonHook);
                    UIUtility.setNeedFormat(buttonHook.m_labelTxt, keyValue.m_value);
                    UIUtility.setOwnFormat(buttonHook.m_Txt, count1);
                    if (count1 < keyValue.m_value && !isFull)
                    {
                        needRmb = false;
                        buttonHook.m_Txt.startErrorFlash();
                    }
                    else
                    {
                        buttonHook.m_Txt.setOrignalColor();
                    }
                    count++;
                }
            }

            // Upgrade is possible only when nothing is short, the talent is not full and it is
            // open.
            if (needRmb && !isFull && isOpen)
            {
                m_btnSubmit.isEnabled = true;
            }
            else
            {
                m_btnSubmit.isEnabled = false;
            }

            m_btnSubmit.buttonKey = string.Empty;
            // A talent point shortage takes precedence over a coin shortage. It stores that value
            // type as the key and re-enables the button so a click opens acquisition, even if the
            // talent is not open. A shortage of any other item leaves the key empty and the button
            // disabled.
            if (!needSt && !isFull)
            {
                int val = (int)kValueType.enmValueType_TalantPoint;
                m_btnSubmit.buttonKey = val.ToString();
                m_btnSubmit.isEnabled = true;
            }
            else if (!needGameCoin && !isFull)
            {
                int val = (int)kValueType.enmValueType_Coin;
                m_btnSubmit.buttonKey = val.ToString();
                m_btnSubmit.isEnabled = true;
            }
            // The selected talent id is stored as the param that the click handler reads for the
            // upgrade request.
            m_btnSubmit.setParam(m_curSelectConfig.getId());
        }

        public void onUIPageControlWrapperPageChange(UIPageControlWrapper wrapper, int currentPage)
        {
            // Shows the new page number on the label, then rebuilds the page through showCurPage.
            m_pagebtn.getPageLabel().setText(currentPage.ToString());
            showCurPage(currentPage);
        }
    }
}
