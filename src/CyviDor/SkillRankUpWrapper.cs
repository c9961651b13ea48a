/*
 * Runs the skill rank-up panel. It shows a skill's name, current and next-rank values, star
 * progress and costs, and makes the submit button either a rank-up request or a purchase shortcut.
 * The submit button is the shared state: its param holds the skill id that setDetails writes and
 * later calls read. Its buttonKey is empty except between a click and the data reply that
 * onRankUpNoti handles. On that reply, a rank jump plays queue 10 from the last small star to the
 * big star; otherwise setDetails animates and plays queue 9.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.skill;
namespace CyviDor
{

    class SkillRankUpWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public TextFieldWrapper m_nameTxt;
        public TextFieldWrapper m_confirmTxt;

        /// <summary>
        /// One SkillStarWrapper per big rank; onRankUpNoti takes the one for rank r at index r - 1.
        /// </summary>
        public List<SkillStarWrapper> m_bigStarList;

        public TextFieldWrapper m_curTxt;
        public TextFieldWrapper m_nextTxt;

        public UIWrapper m_needContainer;
        public List<ButtonHookWrapper> m_HeadList;
        public TextFieldWrapper m_needGameCoinTxt;

        /// <summary>
        /// One RankStarWrapper per inner level, with index i standing for level i + 1; stars past
        /// the rank's maximum are hidden.
        /// </summary>
        public List<RankStarWrapper> m_smallStarList;
        public LayoutWrapper m_starLayout;
        /// <summary>
        /// Set by updateNeed when the coin entry is short; the next submit click then opens the
        /// purchase window instead of requesting a rank-up.
        /// </summary>
        bool m_needCoinGet = false;

        public UIImageButtonWrapper m_btnSubmit;
        public UIImageButtonWrapper m_btnClose;

        /// <summary>
        /// Disposes the single wrappers and nulls their fields; the star and item lists are not
        /// touched here.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_confirmTxt, false, destroy, true);
            m_confirmTxt = null;
            UIWrapperHelper.instance.dispose(m_curTxt, false, destroy, true);
            m_curTxt = null;
            UIWrapperHelper.instance.dispose(m_nextTxt, false, destroy, true);
            m_nextTxt = null;
            UIWrapperHelper.instance.dispose(m_needContainer, false, destroy, true);
            m_needContainer = null;
            UIWrapperHelper.instance.dispose(m_starLayout, false, destroy, true);
            m_starLayout = null;
            UIWrapperHelper.instance.dispose(m_btnSubmit, false, destroy, true);
            m_btnSubmit = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnSubmit.addListener(this);
            // An empty buttonKey marks that no rank-up request is waiting; onUIButtonWrapperClick
            // fills it and onRankUpNoti empties it.
            m_btnSubmit.buttonKey = string.Empty;//只有資料發消息回來之後才是string.Empty
        }

        ClientSkillInfo m_curSkillInfo;
        int m_curSkillIndex;
        /// <summary>
        /// The stored index plus one is sent as the MSG_SKILL_RANK_UP compare key of both tween
        /// queues.
        /// </summary>
        public void setCurSkillIndex(int value)
        {
            m_curSkillIndex = value;
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnSubmit))
            {
                // With coin short, the button stays enabled only to open the purchase window, so
                // no rank-up request is sent.
                if (m_needCoinGet)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR_GET, 9);
                    return;
                }
                int id = (int)((IUIParamWrapper)wrapper).getParam();
                RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                ClientSkillInfo skillInfo = data.getSkillBy(id);
                // Records the rank level before the request in both the buttonKey and the image
                // label param. The mediator reads the label param after the big animation to
                // compute the next rank.
                int ranklevel = skillInfo.ranklevel;
                m_btnSubmit.buttonKey = ranklevel.ToString();
                m_btnSubmit.m_imageLabel.setParam(ranklevel);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.RANK_UP_SKILL_DO, id);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Handles the skill data reply while the panel is open. The skill info is reloaded before
        /// the buttonKey check, so m_curSkillInfo is current even when no request is waiting. The
        /// key is emptied at once, so only the first reply after a click animates.
        /// </summary>
        public void onRankUpNoti()
        {
            int id = (int)m_btnSubmit.getParam();
            RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            m_curSkillInfo = data.getSkillBy(id);
            if (m_btnSubmit.buttonKey.Equals(string.Empty))//只有資料發消息回來之後才是string.Empty
            {
                return;
            }
            m_btnSubmit.buttonKey = string.Empty;
            CharSkillRankConfigData configRankNow = ConfigDataManagerCenter.getSkillRankConfig(m_curSkillInfo.id, m_curSkillInfo.ranklevel);
            CharSkillRankConfigData configRankPrev = ConfigDataManagerCenter.getSkillRankConfig(m_curSkillInfo.id, m_curSkillInfo.ranklevel - 1);

            // A rank jump is detected when the previous rank level's config has a lower big rank
            // than the new one. With no previous config or the same big rank, the change stays
            // within the rank and goes to updateDetails.
            if (configRankPrev != null
                && configRankPrev.getRank() < configRankNow.getRank())
            {//大跳
                SkillStarWrapper bigHighlightStar = m_bigStarList[configRankPrev.getRank() - 1];

                int innerStarPrev = configRankPrev.getInnerLevel();
                int maxStarPrev = configRankPrev.getMaxInnerStar();
                int maxCount = m_smallStarList.Count;
                RankStarWrapper smallHighlightStar = null;
                // Redraws the small stars as they were before the jump. Example with six stars,
                // previous max 5 and inner level 5: stars 1 to 5 show backgrounds and fills, star
                // 5 becomes the highlight and star 6 is hidden.
                for (int index = 0; index < maxCount; ++index)
                {
                    int currentInnerLevel = index + 1;
                    if (currentInnerLevel <= maxStarPrev)
                    {
                        m_smallStarList[index].showBackground();
                        m_smallStarList[index].foreground.transform.localPosition = Vector3.zero;
                        if (currentInnerLevel <= innerStarPrev)
                        {
                            m_smallStarList[index].showForeground();
                            if (currentInnerLevel == innerStarPrev)
                            {
                                smallHighlightStar = m_smallStarList[index];
                            }
                        }
                    }
                    else
                    {
                        m_smallStarList[index].hide();
                    }
                }
                m_starLayout.relayoutByGapWidth(2f, UIWidget.Pivot.Center);
                m_starLayout.show();

                // If no star matches the previous inner level, for example when it is 0, no queue
                // is started.
                if (smallHighlightStar != null)
                {
                    smallHighlightStar.onSmallUpStart();


                    UITweenerWrapperQueueParams queueParams = new UITweenerWrapperQueueParams();
                    queueParams.addCompareKeyValue(UITweenerDefine.MSG_SKILL_RANK_UP_SMALL, innerStarPrev);
                    queueParams.addCompareKeyValue(UITweenerDefine.MSG_SKILL_RANK_UP_BIG, configRankPrev.getRank());
                    queueParams.addCompareKeyValue(UITweenerDefine.MSG_SKILL_RANK_UP, (m_curSkillIndex + 1));
                    // Start and end positions are the small and big stars' world positions,
                    // shifted along negative z by one pixel converted to world units.
                    queueParams.setTweenerProperty(string.Empty, "ps", smallHighlightStar.transform.position + new Vector3(0f, 0f, -UIWrapperLayout.instance.pixelToGlobal(1f)));
                    queueParams.setTweenerProperty(string.Empty, "pe", bigHighlightStar.transform.position + new Vector3(0f, 0f, -UIWrapperLayout.instance.pixelToGlobal(1f)));
                    // Step parameters link this queue to the mediator's handlers: step 0 reports
                    // the small star, and steps 1 and 2 report the big star.
                    queueParams.addStaticStepEndNotificationParam(0, smallHighlightStar);
                    queueParams.addStaticStepEndNotificationParam(1, bigHighlightStar);
                    queueParams.addStaticStepEndNotificationParam(2, bigHighlightStar);
                    UITweenerWrapperManager.instance.playTweenerQueueDX("SkillPF", 10, false, queueParams);

                }
            }
            else
            {
                updateDetails(true, true);
            }
        }

        /// <summary>
        /// Redraws for the skill id that the last setDetails call stored on the submit button.
        /// </summary>
        public void updateDetails(bool playSmallAnimation = false, bool relayout = true)
        {
            int iSlotD = (int)m_btnSubmit.getParam();
            setDetails(iSlotD, playSmallAnimation, relayout);
        }

        /// <summary>
        /// Redraws the panel for a skill id; ids of 0 or below are ignored. With playSmallAnimation
        /// true, it only updates stars and starts queue 9, leaving texts, the role-rank check and
        /// costs to a later non-animated call. Passing relayout false hides all small stars.
        /// </summary>
        public void setDetails(int skillISlotD, bool playSmallAnimation = false, bool relayout = true)
        {
            if (skillISlotD <= 0)
                return;

            m_btnSubmit.setParam(skillISlotD);
            m_btnClose.setParam(skillISlotD);
            RoleData data = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            m_curSkillInfo = data.getSkillBy(skillISlotD);
            CharSkillConfigData configSkill = ConfigDataManagerCenter.getInstance().getData(45, skillISlotD) as CharSkillConfigData;
            CharSkillLevelConfigData configLevel = ConfigDataManagerCenter.getSkillLevelConfig(m_curSkillInfo.id, m_curSkillInfo.level);
            CharSkillRankConfigData configRankNow = ConfigDataManagerCenter.getSkillRankConfig(m_curSkillInfo.id, m_curSkillInfo.ranklevel);
            CharSkillRankConfigData configRankNext = ConfigDataManagerCenter.getSkillRankConfig(m_curSkillInfo.id, m_curSkillInfo.ranklevel + 1);

            m_confirmTxt.hide();
            m_confirmTxt.m_label.setOrignalColor();
            bool isFull = false;
            if (configRankNext == null)
            {//已滿級，還是取當前的數據
                m_starLayout.hide();
                isFull = true;
                configRankNext = configRankNow;

                if (!playSmallAnimation)
                {
                    m_confirmTxt.setParam(false);
                }
            }
            else
            {//需要做的檢查
                m_starLayout.show();
                // The role-rank check is skipped during animation. updateNeed, which casts the
                // confirm param to bool, is skipped under the same condition, so within setDetails
                // it reads a value written in the same call.
                if (!playSmallAnimation)
                {
                    int needRoleRank = configRankNext.getNeedRoleRank();
                    int roleRankNow = AppCC.instance.myPlayerController.getRoleData().getRoleRankLevel();
                    if (roleRankNow >= needRoleRank)
                    {
                        m_confirmTxt.setParam(true);
                    }
                    else
                    {
                        RoleRankConfigData configRole = ConfigDataManagerCenter.getInstance().getData(26, needRoleRank) as RoleRankConfigData;
                        // The message shows the config's rank number minus one, for example rank 4
                        // is shown as 3.
                        int rankNumber = configRole.getRank() - 1;
                        m_confirmTxt.show();
                        m_confirmTxt.m_label.text = LanguageConfig.instance.getCommonString(579, rankNumber);
                        m_confirmTxt.setParam(false);
                        m_confirmTxt.m_label.startErrorFlash();
                    }
                }
            }


            string name = configSkill.getName();
            m_nameTxt.m_label.text = name;

            int curBigStar = configRankNow.getRank();
            SkillStarWrapper bigHighlightStar = null;
            // Each big star sizes itself against the current big rank. When animating, the star at
            // that rank keeps its old size and reports isStepWait, which makes it the target of
            // queue 9; if several report it, the last one wins.
            for (int index = 0; index < m_bigStarList.Count; ++index)
            {
                SkillStarWrapper starWrapper = m_bigStarList[index];

                starWrapper.setDetails(curBigStar, configRankNow.geticonScale(), playSmallAnimation);
                if (m_bigStarList[index].isStepWait())
                {//此星星什麽都未做，則做攝加單星符號的動畫
                    bigHighlightStar = m_bigStarList[index];
                }
            }
            
            int maxCount = configRankNow.getMaxInnerStar();
            // Filled small stars run up to inner level minus one. Example with maxInnerStar 5 and
            // inner level 3: stars 1 to 5 get backgrounds, stars 1 and 2 are filled, star 2 is the
            // highlight when animating, and any further stars are hidden.
            int currentStar = configRankNow.getInnerLevel() - 1;
            int smallStarCount = m_smallStarList.Count;

            RankStarWrapper smallHighlightStar = null;
            if (relayout)
            {
                for (int index = 0; index < smallStarCount; ++index)
                {
                    int currentInnerLevel = index + 1;
                    if (currentInnerLevel <= maxCount)
                    {
                        m_smallStarList[index].showBackground();
                        m_smallStarList[index].foreground.transform.localPosition = Vector3.zero;
                        if (currentInnerLevel <= currentStar)
                        {
                            m_smallStarList[index].showForeground();
                            if (playSmallAnimation && currentInnerLevel == currentStar)
                            {
                                smallHighlightStar = m_smallStarList[index];
                            }
                        }
                    }
                    else
                    {
                        m_smallStarList[index].hide();
                    }

                }
                // The layout is recomputed only without animation, so during animation the stars
                // keep their current positions.
                if (!playSmallAnimation)
                {
                    m_starLayout.relayoutByGapWidth(2f, UIWidget.Pivot.Center);
                }
            }
            else
            {
                for (int index = 0; index < smallStarCount; ++index)
                {
                    m_smallStarList[index].hide();
                }
            }

            // Queue 9 runs within one big rank. The small highlight reports at step 0, and the big
            // star is both the optional step 2 parameter and the end parameter, so the mediator
            // can finish it.
            if (smallHighlightStar != null)
            {
                smallHighlightStar.onSmallUpStart();
                bigHighlightStar.onSmallUpStart();

                UITweenerWrapperQueueParams queueParams = new UITweenerWrapperQueueParams();

                queueParams.addCompareKeyValue(UITweenerDefine.MSG_SKILL_RANK_UP_SMALL, currentStar);
                queueParams.addCompareKeyValue(UITweenerDefine.MSG_SKILL_RANK_UP_BIG, configRankNow.getRank());
                queueParams.addCompareKeyValue(UITweenerDefine.MSG_SKILL_RANK_UP, (m_curSkillIndex + 1));
                queueParams.setTweenerProperty(string.Empty, "ps", smallHighlightStar.transform.position + new Vector3(0f, 0f, -UIWrapperLayout.instance.pixelToGlobal(1f)));
                queueParams.setTweenerProperty(string.Empty, "pe", bigHighlightStar.transform.position + new Vector3(0f, 0f, -UIWrapperLayout.instance.pixelToGlobal(1f)));
                queueParams.addStaticStepEndNotificationParam(0, smallHighlightStar);
                queueParams.addStaticStepOptionalNotificationParam(2, bigHighlightStar);
                queueParams.staticEndNotificationParam = bigHighlightStar;
                UITweenerWrapperManager.instance.playTweenerQueueDX("SkillPF", 9, false, queueParams);

            }

            // Current value text; type 2 skills also show a duration divided by 1000, so a
            // getLastSecs of 2500 is shown as 2.5.
            string value = SkillAttriWrapper.getPercentAtrriStr(m_curSkillInfo);
            if (!playSmallAnimation)
            {
                m_curTxt.m_label.text = LanguageConfig.instance.getCommonString(369, value);
                bool isLastTimes = (configSkill.getType() == 2);
                if (isLastTimes)
                {
                    int lastTimes = configRankNow.getLastSecs();
                    float timesValue = lastTimes / 1000f;
                    string lastSecsStr = LanguageConfig.instance.getCommonString(586, timesValue);
                    m_curTxt.m_label.text = LanguageConfig.instance.getCommonString(584, value, lastSecsStr);
                }
            }


            if (!isFull)
            {
                // A separate ClientSkillInfo one rank level up is built, so the shared formatter
                // computes the next value without touching the stored skill data.
                ClientSkillInfo nextSkillInfo = new ClientSkillInfo();
                nextSkillInfo.id = m_curSkillInfo.id;
                nextSkillInfo.level = m_curSkillInfo.level;
                nextSkillInfo.ranklevel = m_curSkillInfo.ranklevel + 1;
                string nextvalue = SkillAttriWrapper.getPercentAtrriStr(nextSkillInfo);
                if (!playSmallAnimation)
                {
                    m_nextTxt.m_label.text = LanguageConfig.instance.getCommonString(370, nextvalue);
                    bool isLastTimes = (configSkill.getType() == 2);
                    if (isLastTimes)
                    {
                        int lastTimes = configRankNow.getLastSecs();
                        int lastTimesNext = configRankNext.getLastSecs();
                        float timesValue = lastTimesNext / 1000f;
                        string lastSecsStr = LanguageConfig.instance.getCommonString(586, timesValue);
                        // A different string is used when the next rank changes the duration.
                        if (lastTimesNext != lastTimes)
                        {
                            lastSecsStr = LanguageConfig.instance.getCommonString(587, timesValue);
                        }

                        m_nextTxt.m_label.text = LanguageConfig.instance.getCommonString(585, nextvalue, lastSecsStr);
                    }
                }
            }
            else
            {
                // At the top rank, the next field repeats the current values.
                if (!playSmallAnimation)
                {
                    m_nextTxt.m_label.text = LanguageConfig.instance.getCommonString(369, value);
                    bool isLastTimes = (configSkill.getType() == 2);
                    if (isLastTimes)
                    {
                        int lastTimes = configRankNow.getLastSecs();
                        float timesValue = lastTimes / 1000f;
                        string lastSecsStr = LanguageConfig.instance.getCommonString(586, timesValue);
                        m_nextTxt.m_label.text = LanguageConfig.instance.getCommonString(584, value, lastSecsStr);
                    }
                }
            }

            // Costs and the submit state are refreshed only in non-animated redraws.
            if (!playSmallAnimation)
            {
                updateNeed(configRankNext, isFull, configSkill.getType());
            }
        }

        /// <summary>
        /// Fills the cost area from the next rank's consume list and decides what the submit button
        /// does. The entry keyed 9 goes to the coin field, and all other entries fill m_HeadList
        /// slots in order. Shortages flash and block submission unless the skill is at the top
        /// rank.
        /// </summary>
        public void updateNeed(CharSkillRankConfigData configRankNext, bool isFull, int type)
        {
            List<KeyValueVO> dataList = ConsumeUtility.getComsumeList(configRankNext.getConsume().m_key, configRankNext.getConsume().m_value);
            int index = 0;

            bool hasNeededItem = true;
            bool hasNeededCoin = true;
            foreach (KeyValueVO itemVO in dataList)
            {
                int currentValue = ConsumeUtility.getMyCountBy(itemVO.m_key);
                if (itemVO.m_key == 9)
                {
                    UIUtility.setNeedFormat(m_needGameCoinTxt.m_content, itemVO.m_value);
                    UIUtility.setOwnFormat(m_needGameCoinTxt.m_content2, currentValue);
                    if (currentValue < itemVO.m_value && !isFull)
                    {
                        m_needGameCoinTxt.m_content2.startErrorFlash();
                        hasNeededItem = false;
                        hasNeededCoin = false;
                    }
                    else
                    {
                        m_needGameCoinTxt.m_content2.setOrignalColor();
                    }
                }
                else
                {
                    // The break ends the whole loop, so once the slots run out no later entry is
                    // read, including a coin entry.
                    if (index >= m_HeadList.Count)
                    {
                        break;
                    }
                    ButtonHookWrapper hook = m_HeadList[index];
                    UIUtility.hookLazyObject(itemVO.m_key, itemVO.m_value, hook);
                    UIUtility.setNeedFormat(hook.m_labelTxt, itemVO.m_value);
                    UIUtility.setOwnFormat(hook.m_Txt, currentValue);
                    if (currentValue < itemVO.m_value && !isFull)
                    {
                        hasNeededItem = false;
                        hook.m_Txt.startErrorFlash();
                    }
                    else
                    {
                        hook.m_Txt.setOrignalColor();
                    }
                    index++;
                }
            }

            bool canDoBool = (bool)m_confirmTxt.getParam();
            // Submit is enabled only when every cost is covered, the rank is not the top one, and
            // the role-rank check passed.
            if (hasNeededItem && !isFull && canDoBool)
            {
                m_btnSubmit.isEnabled = true;
            }
            else
            {
                m_btnSubmit.isEnabled = false;
            }
            m_needCoinGet = false;
            // A coin shortage overrides that rule: the button is enabled again with m_needCoinGet
            // set, so a click opens the purchase window. Example: coin short, items enough and
            // role rank met gives hasNeededItem false, yet the button is enabled for buying.
            if (!hasNeededCoin && !isFull)
            {//如果没有钱显示购买窗口
                m_needCoinGet = true;
                m_btnSubmit.isEnabled = true;
            }

        }
    }
}
