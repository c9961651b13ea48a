/*
 * Draws the cultivation panel from the player's level, experience and slot, and drives upgrade
 * requests. updateDetails rebuilds every part of the panel from RoleData and the LINGQI_LEVEL,
 * LINGQI and LINGSHOU config tables. The button handlers set m_isClick, m_isBigClick and
 * m_curTimes and send START_LINGQI_DO, and the mediator calls playEffect, updateDetails or
 * judgeGoOnLianHun when the reply arrives. Repeated upgrades loop: each reply plays the slot
 * effect, the wait tween's FinishTween refreshes the panel, and judgeGoOnLianHun decides whether
 * to send another step. The rank-up button plays a large effect and sends its request from that
 * effect's finish callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
    public class LingQiView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        public static int PER_LINE_COUNT = 2;
        /// <summary>
        /// Number of steps in one automatic run; judgeGoOnLianHun stops once m_curTimes reaches it,
        /// so setting m_curTimes to it beforehand limits a press to the request already sent.
        /// </summary>
        public static int MAX_COUNT = 10;
        public UIImageButtonWrapper m_btnClose;
        public UIWrapper m_leftContain;
        public TextFieldWrapper m_nameTxt;
        public UIWrapper m_nextAttrTxt;
        public List<TextFieldWrapper> m_attrList;
        public List<TextFieldWrapper> m_nextAttrList;
        public UIWrapper m_topContain;
        public List<TextFieldWrapper> m_spotList;
        public List<UIEffectHookWrapper> m_effectList;
        public List<UIEffectHookWrapper> m_lightList;
        public TextFieldWrapper m_rankNameTxt;
        public UIWrapper m_bottomContain;
        public UILabelWrapper m_needTitleTxt;
        public List<TextFieldWrapper> m_HeadList;
        public UIProgressBarWrapper m_PBExp;
        public List<UISpriteWrapper> m_SpList;
        public TextFieldWrapper m_fullTxt;
        public UIWrapper m_needContain;
        public UIImageButtonWrapper m_btnOne;
        public UIImageButtonWrapper m_btnTen;
        public UIImageButtonWrapper m_btnRankUp;
        public UIImageButtonWrapper m_btnCheck;
        public UIEffectHookWrapper m_effect;
        public TextFieldWrapper m_goldTxt;
        public TextFieldWrapper m_coinTxt;
        public UIImageButtonWrapper m_btn33;
        public UIImageButtonWrapper m_btnCoin;

        /// <summary>
        /// Slot recorded by the last updateDetails and used by playEffect as an index into
        /// m_effectList.
        /// </summary>
        private int m_oldLightSlot = 0;
        /// <summary>
        /// Pause in seconds between the slot effect starting and the next refresh, applied to
        /// m_waitTween in onInitWrapper.
        /// </summary>
        public float m_waitSecs = 1.0f;
        public TweenPosition m_waitTween;
        public UIWrapper m_containFloat;
        public EffectUILablWrapper m_sourceTxt;
        /// <summary>
        /// LINGSHOU config table loaded in onInitWrapper and scanned by updateDetails.
        /// </summary>
        protected Dictionary<int, BaseConfigData> m_Dic;
        [HideInInspector]
        public bool m_isClick = false;
        /// <summary>
        /// Marks a rank-up in progress: it suppresses the slot effect and the experience float, and
        /// reset clears it like m_isClick.
        /// </summary>
        public bool m_isBigClick = false;

        //最近一次的描述属性
        private Dictionary<int, int> m_descAttrDic;
        /// <summary>
        /// Steps taken in the current run; judgeGoOnLianHun increments it before comparing it with
        /// MAX_COUNT.
        /// </summary>
        private int m_curTimes = 0;
        /// <summary>
        /// Copy of the LINGSHOU table, loaded on first use by onBigFinish.
        /// </summary>
        private Dictionary<int, BaseConfigData> m_lsDic;
        /// <summary>
        /// Set by updateDetails from the shown costs; while false, an upgrade press opens the
        /// source window for that cost instead of sending a request.
        /// </summary>
        private bool is33Enough = true;
        private bool isCoinEnough = true;
        /// <summary>
        /// Releases each wrapper through UIWrapperHelper, passing the destroy flag on, and clears
        /// its field.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_containFloat, false, destroy, true);
            m_containFloat = null;
            UIWrapperHelper.instance.dispose(m_sourceTxt, false, destroy, true);
            m_sourceTxt = null;
            UIWrapperHelper.instance.dispose(m_goldTxt, false, destroy, true);
            m_goldTxt = null;
            UIWrapperHelper.instance.dispose(m_coinTxt, false, destroy, true);
            m_coinTxt = null;
            UIWrapperHelper.instance.dispose(m_btn33, false, destroy, true);
            m_btn33 = null;
            UIWrapperHelper.instance.dispose(m_btnCoin, false, destroy, true);
            m_btnCoin = null;
            UIWrapperHelper.instance.dispose(m_effect, false, destroy, true);
            m_effect = null;
            UIWrapperHelper.instance.dispose(m_btnTen, false, destroy, true);
            m_btnTen = null;
            UIWrapperHelper.instance.dispose(m_btnRankUp, false, destroy, true);
            m_btnRankUp = null;
            UIWrapperHelper.instance.dispose(m_btnCheck, false, destroy, true);
            m_btnCheck = null;
            UIWrapperHelper.instance.dispose(m_needContain, false, destroy, true);
            m_needContain = null;
            UIWrapperHelper.instance.dispose(m_fullTxt, false, destroy, true);
            m_fullTxt = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_HeadList, false, destroy, true);
            m_HeadList = null;
            UIWrapperHelper.instance.dispose(m_needTitleTxt, false, destroy, true);
            m_needTitleTxt = null;
            UIWrapperHelper.instance.dispose(m_rankNameTxt, false, destroy, true);
            m_rankNameTxt = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_nextAttrList, false, destroy, true);
            m_nextAttrList = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_attrList, false, destroy, true);
            m_attrList = null;
            UIWrapperHelper.instance.dispose(m_nextAttrTxt, false, destroy, true);
            m_nextAttrTxt = null;
            UIWrapperHelper.instance.dispose(m_leftContain, false, destroy, true);
            m_leftContain = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_topContain, false, destroy, true);
            m_topContain = null;
            UIWrapperHelper.instance.dispose(m_bottomContain, false, destroy, true);
            m_bottomContain = null;
            UIWrapperHelper.instance.dispose(m_PBExp, false, destroy, true);
            m_PBExp = null;
            UIWrapperHelper.instance.dispose(m_btnOne, false, destroy, true);
            m_btnOne = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_SpList, false, destroy, true);
            m_SpList = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_spotList, false, destroy, true);
            m_spotList = null;
            UIWrapperHelper.instance.dispose<UIEffectHookWrapper>(m_effectList, false, destroy, true);
            m_effectList = null;
            UIWrapperHelper.instance.dispose<UIEffectHookWrapper>(m_lightList, false, destroy, true);
            m_lightList = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_Dic = CDMC.instance.getDataArray(ConfigDataType.LINGSHOU);
            // Each spot's parameter is its GameObject name parsed as an int. updateDetails
            // compares it with the role's slot and uses it to look up the exp gain; a non-numeric
            // name makes int.Parse throw.
            foreach (TextFieldWrapper wrapper in m_spotList)
            {
                int type = int.Parse( wrapper.name);
                wrapper.setParam(type);
            }
            // Effect hooks and totem sprites are tagged with their list index.
            for (int i = 0; i < m_effectList.Count; i++)
            {
                UIEffectHookWrapper wrapper = m_effectList[i];
                wrapper.setParam(i);
            }
            for (int i = 0; i < m_SpList.Count; i++)
            {
                UISpriteWrapper wrapper = m_SpList[i];
                wrapper.setParam(i);
            }
            m_btnOne.addListener(this);
            m_btnTen.addListener(this);
            m_btnRankUp.addListener(this);
            m_btnCheck.addListener(this);
            m_btnCoin.addListener(this);
            m_btn33.addListener(this);
            // The tween only times the pause: it starts disabled and rewound, and FinishTween runs
            // each time it completes.
            m_waitTween.duration = m_waitSecs;
            m_waitTween.enabled = false;
            m_waitTween.ResetToBeginning();
            EventDelegate.Add(m_waitTween.onFinished, FinishTween);
        }
        public void updateMyDetails()
        {
            // Copies the role's coin and reputation, formatted by GameFunction.formatNumberText,
            // into the two currency labels without touching the rest of the panel.
            RoleData roleData= ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            string coin = GameFunction.formatNumberText(roleData.getCoin());
            m_coinTxt.m_label.text = coin;
            string money = GameFunction.formatNumberText(roleData.getReputation());
            m_goldTxt.m_label.text = money;
        }
        public void reset()
        {
            // Hides or grays everything updateDetails may show, disables the single and ten
            // buttons, clears both click flags and stores -1 as the bar's exp. updateDetails calls
            // it after reading the old exp, so each refresh starts from this state.
            resetList();
            m_btnOne.isEnabled = false;
            m_btnTen.isEnabled = false;
            m_sourceTxt.gameObject.SetActive(false);
            m_PBExp.setParam(-1 );
            m_btnOne.hide();
            m_btnTen.hide();
            m_btnRankUp.hide();
            m_btnCheck.hide();
            foreach (TextFieldWrapper wrapper in m_HeadList)
            {
                wrapper.hide();
            }
            m_nameTxt.m_label.text = string.Empty;
            foreach (TextFieldWrapper wrapper in m_attrList)
            {
                wrapper.hide();
            }
            foreach (TextFieldWrapper wrapper in m_nextAttrList)
            {
                wrapper.hide();
            }
            foreach (UISpriteWrapper wrapper in m_SpList)
            {
                UIUtility.grayColorUISprite(wrapper);
            }
            m_nextAttrTxt.hide();
            m_isClick = false;
            m_isBigClick = false;
        }
        public void playEffect()
        {
            // Skipped during a rank-up or when the recorded slot is negative; otherwise the effect
            // at the slot's index plays and the wait tween restarts from the beginning.
            if (m_oldLightSlot < 0 || m_isBigClick)
            { return; }
            UIEffectHookWrapper effectWrapper = m_effectList[m_oldLightSlot];
            effectWrapper.play(string.Empty, null, false);
            m_waitTween.ResetToBeginning();
            m_waitTween.enabled = true;
            m_waitTween.PlayForward();
        }
        protected void FinishTween()
        {
            // The refresh comes first because updateDetails' reset clears m_isClick, which
            // judgeGoOnLianHun sets again if it sends another step; the guide is told last that
            // the effect finished.
            m_waitTween.enabled = false;
            updateDetails();
            this.judgeGoOnLianHun();
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart(GuideNotifications.LING_QI_EFFECT_COMPLETE);
        }
        private void resetList()
        {
            foreach (TextFieldWrapper wrapper in m_spotList)
            {
                wrapper.m_label.hide();
                wrapper.m_content.hide();
            }
            foreach (UIEffectHookWrapper wrapper in m_lightList)
            {
                wrapper.hide();
            }
            foreach (UIEffectHookWrapper wrapper in m_effectList)
            {
                wrapper.hide();
            }
            m_effect.hide();
        }
        public void updateDetails()
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            int slot = roleData.getLingQiSlot();
            m_oldLightSlot = slot;
            int level = roleData.getLingQiLevel();
            int exp = roleData.getLingQiExp();
            // Experience shown at the previous refresh, kept in the progress bar's parameter; -1
            // after reset means there is no previous value.
            int oldExp = (int) m_PBExp.getParam();
            //播放经验增加特效
            if (oldExp >= 0 && m_isBigClick == false)
            {
                // Example: previous 120 and now 150 floats "+30" from a clone of m_sourceTxt in
                // m_containFloat; no change or a drop shows nothing.
                int plusExp = exp - oldExp;
                if (plusExp > 0)
                {
                    GameObject floatObj = UIWrapperHelper.instance.clone(m_sourceTxt.gameObject, m_containFloat.gameObject);
                    floatObj.SetActive(true);
                    EffectUILablWrapper floatWrapper = floatObj.GetComponent<EffectUILablWrapper>();
                    string expText = StringUtils.combine("+", plusExp);
                    floatWrapper.showEffectTxt(expText);
                }

            }
            // Config for the current and next level; a null nextLvData is treated below as the top
            // level.
            LingQLvConfigData configData = CDMC.instance.getData(ConfigDataType.LINGQI_LEVEL, level) as LingQLvConfigData;
            LingQLvConfigData nextLvData = CDMC.instance.getData(ConfigDataType.LINGQI_LEVEL, level + 1) as LingQLvConfigData;
            reset();
            // Progress within the level's exp range. Example: range 100 to 199 with exp 150 gives
            // cur 50 of total 100, the +1 counting both ends of the range.
            int cur = exp - configData.getExpRange().m_key;
            int total = configData.getExpRange().m_value - configData.getExpRange().m_key+1;
            m_PBExp.setValue(cur, 0, total);
            m_PBExp.setLableText(StringUtils.combine(cur, "/", total));
            m_PBExp.setLableText(cur.ToString());
            m_PBExp.m_label1.text = total.ToString();
            // Stored so the next refresh can compute the gain.
            m_PBExp.setParam(exp);
            LingQLvConfigData lingshouLv = null;
            int id = 0;
            // Finds, in the table's enumeration order, the first LINGQI-type beast whose unlock
            // level is above the current level, and looks up that level's config.
            foreach (BaseConfigData data in m_Dic.Values)
            {
                LingShouConfigData lsData = data as LingShouConfigData;
                if (lsData.getActiveType() != LingShouConfigData.LINGQI)
                { continue; }
                int lsLevel = lsData.getActiveNeedLv();
                if (lsLevel <= level)//排除已经开启的灵兽
                { continue; }
                id = data.getId();
                lingshouLv = CDMC.instance.getData(ConfigDataType.LINGQI_LEVEL,lsLevel) as LingQLvConfigData;
                break;
            }
            if (lingshouLv != null)//下个灵兽开启条件
            {
                LingQConfigData nextRankData = CDMC.instance.getData(ConfigDataType.LINGQI, lingshouLv.getRank()) as LingQConfigData;
                int innerRank = lingshouLv.getInnerRank();
                int innerlevel = lingshouLv.getInnerLevel();
                string innerRankStr = ConfigDataManagerCenter.getChinaNum(innerRank);
            }
            // The spot whose parsed type equals the role's slot shows its label, gain text and
            // light, and the others are hidden; m_lightList is read by the same index, so it must
            // be at least as long as m_spotList.
            for (int i = 0; i < m_spotList.Count; i++)
            {
                TextFieldWrapper wrapper = m_spotList[i];
                UIEffectHookWrapper lightWrapper = m_lightList[i];
                int ctype = (int)wrapper.getParam();
                int add = configData.getAddExp(ctype);
                wrapper.m_content.text = LanguageConfig.instance.getCommonString("app.dataText.lingShouAddExp", add);
                if (ctype == slot)
                {
                    wrapper.m_label.show();
                    wrapper.m_content.show();
                    lightWrapper.show();
                }
                else
                {
                    wrapper.m_label.hide();
                    wrapper.m_content.hide();
                    lightWrapper.hide();
                }
            }
            bool isSatisfy = true;
            List<KeyValueVO> consumeList = null;
            bool isRankUp = false;
            int curRank = configData.getRank();
            if (nextLvData != null)
            {
                int  nextRank = nextLvData.getRank();
                // Rank-up mode needs a next level of higher rank and exp at the top of the current
                // range. Example: with range 100 to 199 and the next level in a higher rank, exp
                // 199 enters it and exp 198 stays in normal mode.
                if (nextRank > curRank && exp>=configData.getExpRange().m_value)//大阶
                {
                    isRankUp = true;
                }

            }
            //处理显示内容
            if (isRankUp)
            {
                m_fullTxt.show();
                m_PBExp.hide();
                m_btnRankUp.show();
                m_btnCheck.hide();
                consumeList = configData.getRankConsume();
                m_needTitleTxt.text = LanguageConfig.instance.getCommonString("ui.lingqi.bigUpgrade" );
            }
            else
            {
                m_fullTxt.hide();
                m_PBExp.show();
                m_btnOne.show();
                m_btnTen.show();
                m_btnCheck.show();
                consumeList = configData.getConsumeBy();
                m_needTitleTxt.text = LanguageConfig.instance.getCommonString("ui.lingqi.upgradeNeed");
            }
            is33Enough = true;
            isCoinEnough = true;
            // Shows at most m_HeadList.Count cost entries, in the dictionary's order. A shortfall
            // counts only when there is a next level: cost key 9 clears isCoinEnough, key 33
            // clears is33Enough, and any shortfall flashes the amount.
            Dictionary<int, int> consume = ConsumeUtility.getComsumeDicBy(consumeList);
            int count = 0;
            foreach (int key in consume.Keys)
            {
                int need = consume[key];
                if (count >= m_HeadList.Count)
                { break; }

                TextFieldWrapper wrapper = m_HeadList[count];
                wrapper.m_SP.spriteName = StringUtils.combine("attr", key);
                wrapper.m_label.text = need.ToString();
                int myAttrCount = ConsumeUtility.getMyCountBy(key);
                if (myAttrCount < need && nextLvData!=null)
                {
                    if (key == 9)
                    {
                        this.isCoinEnough = false;
                    }
                    else if (key == 33)
                    {
                        this.is33Enough = false;
                    }
                    isSatisfy = false;
                    wrapper.m_label.startErrorFlash();
                }
                else
                {
                    wrapper.m_label.setOrignalColor();
                }
                wrapper.show();
                count++;
            }
            if (isSatisfy == true && nextLvData != null)
            {
                m_btnOne.isEnabled = true;
                m_btnTen.isEnabled = true;
                m_btnRankUp.isEnabled = true;
            }
            else
            {
                m_btnOne.isEnabled = false;
                m_btnTen.isEnabled = false;
                m_btnRankUp.isEnabled = false;
            }
            m_btnOne.isEnabled = true;
            m_btnTen.isEnabled = true;
            m_btnRankUp.isEnabled = true;
            // At the top level the cost area is hidden.
            if (nextLvData == null)//已经最高进阶
            { m_needContain.hide(); }
            else
            { m_needContain.show(); }

            //頭部內容
            LingQConfigData rankConfig = CDMC.instance.getData(ConfigDataType.LINGQI,curRank) as LingQConfigData;
            m_nameTxt.m_label.text = rankConfig.getName();
            // Totem sprites below lightCount are colored and the rest gray, or all are colored in
            // rank-up mode; for example, lightCount 3 with 5 sprites colors 0 to 2. Sprite 0 keeps
            // its image, the last takes the rank's head sprite, and the others take the rank's
            // middle sprite for their index.
            int lightCount = configData.getLightCount();
            for (int i = 0; i < m_SpList.Count; i++)
            {
                UISpriteWrapper wrapper = m_SpList[i];
                if (i < lightCount || isRankUp)
                {
                    UIUtility.recoverColorUISprite(wrapper);
                }
                else
                {
                    UIUtility.grayColorUISprite(wrapper);
                }
                if (i == 0)
                { continue; }
                string totemSprite = string.Empty;
                if (i == m_SpList.Count - 1)
                {
                    totemSprite = StringUtils.combine("totem_h_" , rankConfig.getHeadStr());
                }
                else
                {
                    totemSprite = StringUtils.combine("totem_m_" , rankConfig.getMindStrBy(i));
                }
                wrapper.spriteName = totemSprite;
                wrapper.snap();
            }
            //大阶数
            int innerRank1 = configData.getInnerRank();
            int innerlevel1 = configData.getInnerLevel();
            string innerRankStr1 = ConfigDataManagerCenter.getChinaNum(innerRank1);

            string color = QualityDefine.getQualityColorTap(configData.getQuality());
            string rankName = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString("app.ShowText.StoneLayer", innerRankStr1,innerlevel1), color);
            m_rankNameTxt.m_label.text = rankName;
            int rankIndex = configData.getInnerRank() - 1;
            m_rankNameTxt.y= rankConfig.getPotionY(rankIndex);
            // Current attributes fill m_attrList in order, stopping when the list runs out.
            Dictionary<int, int> attrDic = configData.getAttrDic();
            string descTxt = string.Empty;
            int attrCount = 0;
            foreach (int key in attrDic.Keys)
            {
                int value = attrDic[key];
                string attrName = ConfigDataManagerCenter.getPkAttriName(key);
                string att = LanguageConfig.instance.getCommonString("app.dataText.general", string.Empty, value);
                if (attrCount >= m_attrList.Count)
                { break; }
                TextFieldWrapper wrapper = m_attrList[attrCount];
                wrapper.m_content.text = att;
                wrapper.m_SP.spriteName =  StringUtils.combine("icon_pkAttr_" , key);
                wrapper.show();
                attrCount++;
            }
            m_nextAttrTxt.hide();
            if (nextLvData != null)//非最大阶
            {
                // Next-level gains keep only attributes whose value rises. Example: current
                // {1:100} and next {1:120, 2:5} give {1:20, 2:5}; an attribute that stays the same
                // or falls is left out.
                Dictionary<int, int> attrDic1 = nextLvData.getAttrDic();
                if (m_descAttrDic == null)
                {
                    m_descAttrDic = new Dictionary<int, int>();
                }
                else
                {
                    m_descAttrDic.Clear();
                }
                foreach (int key in attrDic1.Keys)
                {
                    int attrValue1 = attrDic1[key];
                    int attrValue = 0;
                    if (attrDic.ContainsKey(key))
                    {
                        attrValue = attrDic[key];
                    }
                    int add = attrValue1 - attrValue;
                    if (add > 0)
                    {
                        m_descAttrDic[key] = add;
                    }
                }
                descTxt = string.Empty;
                attrCount = 0;
                foreach (int key in m_descAttrDic.Keys)
                {
                    int value = m_descAttrDic[key];
                    string attrName = ConfigDataManagerCenter.getPkAttriName(key);
                    string att = LanguageConfig.instance.getCommonString("app.dataText.general", string.Empty, value);
                    if (attrCount >= m_nextAttrList.Count)
                    { break; }
                    TextFieldWrapper wrapper = m_nextAttrList[attrCount];
                    wrapper.m_content.text = att;
                    wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", key);
                    wrapper.show();
                    attrCount++;
                }
                // The next-level heading shows only when at least one gain exists.
                if (m_descAttrDic.Count > 0)
                {
                    m_nextAttrTxt.show();
                }
            }
        }

        /// <summary>
        /// Decides whether an automatic run sends another step: it returns true after sending
        /// START_LINGQI_DO with 0 and false when it stops. It stops, re-enabling the window's
        /// global events, when the incremented count reaches MAX_COUNT, at the top level, at the
        /// top of a range before a rank-up, or when the normal cost cannot be paid. Example: a ten
        /// press without the skip box starts at 0; the checks after replies one to nine send nine
        /// more steps, and the tenth reaches 10 and stops.
        /// </summary>
        public bool judgeGoOnLianHun()
        {
            m_curTimes++;
            if (m_curTimes >= MAX_COUNT)
            {
                UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.LING_QI_MEDIATOR);
                return false;
            }
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            int slot = roleData.getLingQiSlot();
            int level = roleData.getLingQiLevel();
            int exp = roleData.getLingQiExp();
            LingQLvConfigData configData = CDMC.instance.getData(ConfigDataType.LINGQI_LEVEL, level) as LingQLvConfigData;
            LingQLvConfigData nextLvData = CDMC.instance.getData(ConfigDataType.LINGQI_LEVEL, level + 1) as LingQLvConfigData;
            if (nextLvData == null)
            {
                UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.LING_QI_MEDIATOR);
                return false;
            }
            int curRank = configData.getRank();
            int nextRank = nextLvData.getRank();
            int cur = exp - configData.getExpRange().m_key;
            // Lacks the +1 used in updateDetails: range 100 to 199 gives oldTotal 99, so cur >= 99
            // means exp reached 199, matching the rank-up test there.
            int oldTotal = configData.getExpRange().m_value - configData.getExpRange().m_key ;
            if (nextRank > curRank && cur >= oldTotal)//只是灵力不满足	进阶不消耗物品
            {
                UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.LING_QI_MEDIATOR);
                return false;
            }

            List<KeyValueVO> consumeList = configData.getConsumeBy();
            bool isSatisfy = ConsumeUtility.isConsumeListSatisfy(consumeList);
            if (isSatisfy == false)
            {
                UIRootWrapper.instance.enableGlobalEvent(WindowMediatorNameDefine.LING_QI_MEDIATOR);
                return false;
            }
            // Buttons stay disabled and the flags stay set until the reply's refresh.
            m_btnOne.isEnabled = false;
            m_btnTen.isEnabled = false;
            m_btnRankUp.isEnabled = false;
            m_isClick = true;
            m_isBigClick = false;
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.START_LINGQI_DO,0);
            return true;
        }
        /// <summary>
        /// Runs when the rank-up effect ends. If a LINGQI-type beast unlocks at level + 1, a prompt
        /// naming it is shown with this view as listener and "shenghua" as its key; only the first
        /// match is shown. The rank-up request is sent whether or not a prompt appeared.
        /// </summary>
        private void onBigFinish(UIAbstractEffectHookWrapper wrapper)
        {
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            int slot = roleData.getLingQiSlot();
            int level = roleData.getLingQiLevel();
            int targetLv = level + 1;//要提升到的等级
            if (m_lsDic == null)
            {
                m_lsDic = CDMC.instance.getDataArray(ConfigDataType.LINGSHOU);

            }
            foreach (BaseConfigData data in m_lsDic.Values)
            {
                LingShouConfigData lsData = data as LingShouConfigData;
                if (lsData.getActiveType() != LingShouConfigData.LINGQI)
                { continue; }
                
                int lsLevel = lsData.getActiveNeedLv();
                if (lsLevel == targetLv)//提升等级等于灵兽开启的等级	 弹出提示框
                {
                    AppCC.instance.promptController.showPromptAssistBox(LanguageConfig.instance.getCommonString("app.prompt.unlockLingqiLayerHtml", lsData.getNameHtm()),
                        StringUtils.combine("shenghua"), this, GameCommonRes.IconType.None);
					break;
                }
            }
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.START_LINGQI_DO,0);//继续强化
        }
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // Hides the whole window when the closed prompt carries the unlock key from
            // onBigFinish.
            string promptKey = param as string;
            if (promptKey.Contains("shenghua"))
            {
                GameFunction.hideMediator(WindowMediatorNameDefine.LING_QI_MEDIATOR);
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnOne))
            {
                // A known shortfall opens the source window for key 9 or 33 instead of upgrading.
                // Setting m_curTimes to MAX_COUNT makes the reply's check stop after this one
                // step.
                if (this.isCoinEnough == false)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR_GET, 9);
                    return;
                }
                if (is33Enough == false)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR_GET, 33);
                    return;
                }
                m_isClick = true;
                m_isBigClick = false;
                m_curTimes= MAX_COUNT;
                wrapper.isEnabled = false;
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.START_LINGQI_DO,0);
            }
            else if (wrapper.Equals(m_btnCheck))
            {
                // Toggles the skip box and saves its state to the global CHECK_SKIP flag that
                // initData reads back.
                if (m_btnCheck.m_noticeSP.visible)
                {
                    m_btnCheck.m_noticeSP.hide();
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CHECK_SKIP, false);
                }
                else
                {
                    m_btnCheck.m_noticeSP.show();
                    GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CHECK_SKIP, true);
                }
            }
            else if (wrapper.Equals(m_btn33))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR_GET, 33);
            }
            else if (wrapper.Equals(m_btnCoin))
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_GET_COIN);
            }
            else if (wrapper.Equals(m_btnTen))
            {
                if (this.isCoinEnough == false)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR_GET, 9);
                    return;
                }
                if (is33Enough == false)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR_GET, 33);
                    return;
                }
                m_isBigClick = false;
                m_isClick = true;
                wrapper.isEnabled = false;
                // With the skip box ticked, m_curTimes is MAX_COUNT and is sent as the request's
                // value; the mediator skips the effect, and its check reaches 11 and stops.
                // Unticked, the run starts at 0 and continues through the effect loop. Global
                // events stay disabled until judgeGoOnLianHun re-enables them.
                if (m_btnCheck.m_noticeSP.visible == true)
                {
                    m_curTimes = MAX_COUNT;
                }
                else
                {
                    m_curTimes = 0;
                }
                UIRootWrapper.instance.disableGlobalEvent(WindowMediatorNameDefine.LING_QI_MEDIATOR);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.START_LINGQI_DO,m_curTimes);
            }
            else if (wrapper.Equals(m_btnRankUp))
            {
                if (this.isCoinEnough == false)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR_GET, 9);
                    return;
                }
                if (is33Enough == false)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.OPEN_ATTR_GET, 33);
                    return;
                }
                // The head totem is colored at once, and the request waits for the large effect's
                // finish callback, onBigFinish.
                m_isBigClick = true;
                m_isClick = true;
                m_curTimes = MAX_COUNT;
                wrapper.isEnabled = false;
                UISpriteWrapper headSprite = m_SpList[m_SpList.Count - 1];
                UIUtility.recoverColorUISprite(headSprite);
                m_effect.play(string.Empty, onBigFinish);
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        { }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
}
