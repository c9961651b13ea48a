/*
 * Drives the skill detail panel: it shows the skill in a slot and lets the player open a list of
 * replacement skills, preview one, and request equipping it. onInitWrapper fills the set buttons
 * from the career's replacement list. setDetails(slot) fills the info fields, records the slot and
 * previews the slot's real skill through setSkillDetails. Clicks go through
 * onUIButtonWrapperClick: btnOut opens the list, a set button previews its skill, btnIn closes the
 * list, and btnEquip sends SET_SKILL_DO. Guide state 1001 on slot 13 changes several of these
 * branches.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.skill;

namespace CyviDor
{
    class SkillDetailsWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIWrapper m_topContainer;
        public UIWrapper m_skillContainer;
        public UIWrapper m_noSkillTxt;
        public UISpriteWrapper m_iconSP;
        public UILabelWrapper m_skillNameLB;
        public UILabelWrapper m_skillDescLB;

        public UIImageButtonWrapper m_btnEquip;
        public UIImageButtonWrapper m_btnOut;
        public UIImageButtonWrapper m_btnIn;

        public UIWrapper m_setContainer;

        /// <summary>
        /// One button per replacement skill. onInitWrapper fills them in list order and stops when
        /// either list runs out; extra buttons are left untouched.
        /// </summary>
        public List<UIImageButtonWrapper> m_skillSetList;

        public UILabelWrapper m_openTxt;
        //详细技能数据区
        public TextFieldWrapper m_nameLabel;
        public TextFieldWrapper m_descTxt;
        public TextFieldWrapper m_mpLabel;
        public TextFieldWrapper m_AoYiSecsLabel;

        public UIImageButtonWrapper m_btnRank;
        public UIImageButtonWrapper m_btnLevel;
        public UIImageButtonWrapper m_btnSpecialRank;

        public List<SkillStarWrapper> m_starList;


        /// <summary>
        /// The career's replacement skill list, read once in onInitWrapper. It stays null if no
        /// role data exists at that time.
        /// </summary>
        private List<ReplaceSkillConfigData> m_configList;
        
        private UIAtlas m_skillIconAtlas;

        /// <summary>
        /// The slot being shown, set by setDetails and cleared to 0 by reset. Together with
        /// m_curSelectSkillID, the skill most recently previewed by setSkillDetails, it forms the
        /// SET_SKILL_DO payload.
        /// </summary>
        public int m_curSKillSlotID = 0;
        private int m_curSelectSkillID = 0;

        /// <summary>
        /// A single object reused for every equip request. Its key and value are overwritten before
        /// each send.
        /// </summary>
        private KeyValueVO m_changeVO;
        /// <summary>
        /// Set true when btnOut opens the list; cleared by reset.
        /// </summary>
        [HideInInspector]public bool m_hasClickBtnOut = false;
        /// <summary>
        /// The owning view, whose m_curGuide is checked in several branches. setDetails,
        /// setSkillDetails and the equip and out clicks read it without a null check, so it must be
        /// assigned before they run.
        /// </summary>
        [HideInInspector]public SkillView m_view;


        /// <summary>
        /// Each set button gets its config as its param and has its check icon and new label
        /// hidden. It then gets its icon and equip state, is shown, and gets the key "set". The
        /// click handler uses that key to tell set buttons apart from the three action buttons.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_btnOut.addListener(this);
            m_btnIn.addListener(this);
            m_btnEquip.addListener(this);
            m_changeVO=new KeyValueVO(0,0);

            RoleData curRoleData = AppCC.instance.myPlayerController.getRoleData();
            if (curRoleData != null)
            {
                int roleCareer = curRoleData.getCareer();
                m_configList = ConfigDataManagerCenter.getRoleSkillList(roleCareer);
                int index = 0;
                foreach (ReplaceSkillConfigData replaceConfig in m_configList)
                {
                    if (index >= m_skillSetList.Count)
                    {
                        break;
                    }
                    UIImageButtonWrapper setButton = m_skillSetList[index];
                    setButton.setParam(replaceConfig);
                    setButton.m_btnIconSP.hide();
                    if (setButton.m_userLabel != null)
                    {
                        setButton.m_userLabel.hide();
                    }
                    setSkillIcon(setButton);
                    setButton.show();
                    setButton.addListener(this);
                    setButton.buttonKey = "set";
                    index++;
                }
            }
        }

        /// <summary>
        /// The sprite is "skill_" plus the config's icon id, taken from the battle skill icon
        /// atlas. Equip state is refreshed at the end, so the button's param must already hold its
        /// config.
        /// </summary>
        void setSkillIcon(UIImageButtonWrapper wrapper)
        {
            ReplaceSkillConfigData replaceConfig = (ReplaceSkillConfigData)wrapper.getParam();
            string iconName = StringUtils.combine("skill_", replaceConfig.getIconID());

            wrapper.m_noticeSP.atlas = BattleMediator.getSkillIconAtlas();
            wrapper.m_noticeSP.spriteName = iconName;
            setEquipState(wrapper);
        }

        /// <summary>
        /// Sets three marks independently. The equipped marker shows when the skill is in any slot
        /// (slot &gt; 0), except during guide 1001 when that slot is 13. The icon is grayed while
        /// the skill is not open and restored otherwise. The new label, if present, follows the UI
        /// controller's new-skill flag.
        /// </summary>
        private void setEquipState(UIImageButtonWrapper wrapper)
        {
            ReplaceSkillConfigData replaceConfig = (ReplaceSkillConfigData)wrapper.getParam();
            int setSlot = AppCC.instance.myPlayerController.getRoleData().getSkillSetSlot(replaceConfig.getId());
            if (setSlot > 0)
            {
                if ((m_view != null) && (m_view.m_curGuide == 1001) && (setSlot == 13))
                {
                    wrapper.m_userWrapper.hide();
                }
                else
                {
                    wrapper.m_userWrapper.show();
                }
            }
            else
            {
                wrapper.m_userWrapper.hide();
            }

            bool isOpen = AppCC.instance.myPlayerController.getRoleData().isSkillOpen(replaceConfig.getId());
            if (!isOpen)
            {
                UIUtility.grayColorUISprite(wrapper.m_noticeSP);
            }
            else
            {
                UIUtility.recoverColorUISprite(wrapper.m_noticeSP);
            }
            if (wrapper.m_userLabel != null)
            {
                bool isNew = AppCC.instance.uiController.isNewSkill(replaceConfig.getId());
                if (isNew)
                {
                    wrapper.m_userLabel.show();
                }
                else
                {
                    wrapper.m_userLabel.hide();
                }
            }
        }

        /// <summary>
        /// Only visible buttons are refreshed, so buttons that onInitWrapper never showed are
        /// skipped.
        /// </summary>
        public void refreshEquipSkillState()
        {
            foreach (UIImageButtonWrapper setButton in m_skillSetList)
            {
                if (!setButton.visible)
                {
                    continue;
                }
                setEquipState(setButton);
            }
        }


        /// <summary>
        /// Disposes every child wrapper with the caller's destroy flag, including the set-button
        /// and star lists as wholes, and drops each reference.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_topContainer, false, destroy, true);
            m_topContainer = null;
            UIWrapperHelper.instance.dispose(m_skillNameLB, false, destroy, true);
            m_skillNameLB = null;
            UIWrapperHelper.instance.dispose(m_skillDescLB, false, destroy, true);
            m_skillDescLB = null;
            UIWrapperHelper.instance.dispose(m_btnEquip, false, destroy, true);
            m_btnEquip = null;
            UIWrapperHelper.instance.dispose(m_btnOut, false, destroy, true);
            m_btnOut = null;
            UIWrapperHelper.instance.dispose(m_btnIn, false, destroy, true);
            m_btnIn = null;
            UIWrapperHelper.instance.dispose(m_setContainer, false, destroy, true);
            m_setContainer = null;
            UIWrapperHelper.instance.dispose(m_skillSetList, false, destroy, true);
            m_skillSetList = null;
            UIWrapperHelper.instance.dispose(m_iconSP, false, destroy, true);
            m_iconSP = null;
            UIWrapperHelper.instance.dispose(m_nameLabel, false, destroy, true);
            m_nameLabel = null;
            UIWrapperHelper.instance.dispose(m_descTxt, false, destroy, true);
            m_descTxt = null;
            UIWrapperHelper.instance.dispose(m_mpLabel, false, destroy, true);
            m_mpLabel = null;
            UIWrapperHelper.instance.dispose(m_AoYiSecsLabel, false, destroy, true);
            m_AoYiSecsLabel = null;
            UIWrapperHelper.instance.dispose(m_btnRank, false, destroy, true);
            m_btnRank = null;
            UIWrapperHelper.instance.dispose(m_btnLevel, false, destroy, true);
            m_btnLevel = null;
            UIWrapperHelper.instance.dispose(m_btnSpecialRank, false, destroy, true);
            m_btnSpecialRank = null;
            UIWrapperHelper.instance.dispose(m_starList, false, destroy, true);
            m_starList = null;
        }

        /// <summary>
        /// Set buttons are recognized by their key and the action buttons by identity. A set button
        /// with a null param is ignored; otherwise it becomes the only checked button and its skill
        /// is previewed.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("set"))
            {
                ReplaceSkillConfigData replaceConfig = (ReplaceSkillConfigData)((IUIParamWrapper)wrapper).getParam();
                if (replaceConfig == null)
                {
                    return;
                }
                setSlotCheck((UIImageButtonWrapper)wrapper);
                setSkillDetails(replaceConfig.getId());
            }
            else if (wrapper.Equals(m_btnEquip))
            {
                // In guide 1001 on slot 13, equip completes the guide locally. It clears the
                // guide, sends the two refresh notifications and plays the slot's equip animation
                // instead of sending an equip request.
                if ((m_view.m_curGuide == 1001) && (m_curSKillSlotID == 13))
                {
                    m_view.m_curGuide = 0;
                    ApplicationFacade.getInstance().SendNotification("SKILL_INFO_NOTI");
                    ApplicationFacade.getInstance().SendNotification("EQUIP_SKILL_CHANGE");
                    m_view.playEquipAnimation(m_curSKillSlotID);
                }
                else
                {
                    // Otherwise the request carries the slot as its key and the previewed skill as
                    // its value.
                    m_changeVO.m_key = m_curSKillSlotID;
                    m_changeVO.m_value = m_curSelectSkillID;
                    ApplicationFacade.getInstance().SendNotification("SET_SKILL_DO",m_changeVO);
                }
            }
            else if (wrapper.Equals(m_btnIn))
            {
                // Closes the list, hides equip, shows btnOut again, and previews the slot's
                // currently equipped skill so the panel returns to it.
                m_btnOut.show();
                m_setContainer.hide();
                m_btnEquip.hide();
                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                ClientSkillInfo curSkillInfo = roleData.getSkillBy(m_curSKillSlotID);
                setSkillDetails(curSkillInfo.realSkillID);
            }
            else if (wrapper.Equals(m_btnOut))
            {
                // Opens the list after refreshing the equip marks. In guide 1001 on slot 13 every
                // check icon is cleared. Otherwise the first button whose skill matches the slot's
                // real skill is triggered through notifyClickButton, and the loop stops there.
                m_hasClickBtnOut = true;
                refreshEquipSkillState();
                m_btnOut.hide();
                RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
                ClientSkillInfo curSkillInfo = roleData.getSkillBy(m_curSKillSlotID);
                m_setContainer.show();
                if ((m_view.m_curGuide == 1001) && (m_curSKillSlotID == 13))
                {
                    foreach (UIImageButtonWrapper setButton in m_skillSetList)
                    {
                        setButton.m_btnIconSP.hide();
                    }
                }
                else
                {
                    foreach (UIImageButtonWrapper setButton in m_skillSetList)
                    {
                        ReplaceSkillConfigData replaceConfig = (ReplaceSkillConfigData)setButton.getParam();
                        if ((replaceConfig != null) && (curSkillInfo.realSkillID == replaceConfig.getId()))
                        {
                            setButton.notifyClickButton(true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Single selection: the given button shows its check icon and every other button hides its
        /// own.
        /// </summary>
        private void setSlotCheck(UIImageButtonWrapper wrapper)
        {
            foreach (UIImageButtonWrapper setButton in m_skillSetList)
            {
                if (setButton.Equals(wrapper))
                {
                    setButton.m_btnIconSP.show();
                }
                else
                {
                    setButton.m_btnIconSP.hide();
                }
            }
        }

        /// <summary>
        /// Double clicks are ignored.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        /// <summary>
        /// Press events are ignored.
        /// </summary>
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        /// <summary>
        /// Returns the panel to its closed state: clears the icon, the slot and the out flag, and
        /// hides the list, the no-skill text, btnOut and equip.
        /// </summary>
        public void reset()
        {
            m_iconSP.spriteName = string.Empty;
            m_curSKillSlotID = 0;
            m_setContainer.hide();
            m_noSkillTxt.hide();
            m_btnOut.hide();
            m_btnEquip.hide();
            m_hasClickBtnOut = false;
        }
        //这个方法用于在使用技能书经验后更新技能信息
        public void updateDetails()
        {
            // Re-renders the current slot. After reset this does nothing, because setDetails
            // ignores slot 0.
            setDetails(m_curSKillSlotID);
        }

        public void setIconAtlas(UIAtlas atlas)
        {
            m_iconSP.atlas = atlas;
        }

        /// <summary>
        /// Records skillID as the previewed skill and fills the icon, name, description and MP
        /// cost; the replace config for skillID must exist. A locked skill shows its open condition
        /// in place of the description and hides equip. An open skill shows equip when it differs
        /// from the slot's real skill. The same skill shows equip only in guide 1001 on slot 13
        /// while the list is visible.
        /// </summary>
        public void setSkillDetails(int skillID)
        {
            m_curSelectSkillID = skillID;
            ReplaceSkillConfigData skillConfig = ConfigDataManagerCenter.getInstance().getData(137, skillID) as ReplaceSkillConfigData;
            string iconName = StringUtils.combine("skill_", skillConfig.getIconID());
            m_iconSP.spriteName = iconName;
            m_skillNameLB.text = skillConfig.getName();
            m_skillDescLB.text = skillConfig.getDesc();
            SkillInfoConfigData skillInfo = ConfigDataManagerCenter.getInstance().getData(1, skillID) as SkillInfoConfigData;
            // Without a skill info config, the MP label keeps whatever text it had before.
            if (skillInfo != null)
            {
                m_mpLabel.m_content.text = skillInfo.mpCost().ToString();
            }
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            ClientSkillInfo curSkillInfo = roleData.getSkillBy(m_curSKillSlotID);
            bool isOpen=AppCC.instance.myPlayerController.getRoleData().isSkillOpen(skillConfig.getId());
            if (!isOpen)
            {
                string openStr=ConfigDataManagerCenter.getReplaceSkillOpenStr(skillConfig.getId());
                m_openTxt.show();
                m_openTxt.text=openStr;
                m_skillDescLB.hide();
                m_btnEquip.hide();
            }
            else
            {
                m_openTxt.hide();
                m_skillDescLB.show();
                if (skillID != curSkillInfo.realSkillID)
                {
                    m_btnEquip.show();
                    m_skillContainer.show();
                    m_noSkillTxt.hide();
                }
                else
                {
                    if ((m_view.m_curGuide == 1001) && (m_curSKillSlotID == 13)&&(m_setContainer.visible))
                    {
                        m_btnEquip.show();
                        m_skillContainer.show();
                        m_noSkillTxt.hide();
                    }
                    else
                    {
                        m_btnEquip.hide();
                    }
                }
            }
        }

        /// <summary>
        /// Shows btnOut's notice dot whenever the UI controller reports any new skill.
        /// </summary>
        public void judgeNewSkill()
        {
           bool newSkill = AppCC.instance.uiController.hasNewSkill();
           if (newSkill)
           {
               m_btnOut.m_noticeSP.show();
           }
           else
           {
               m_btnOut.m_noticeSP.hide();
           }
        }

        /// <summary>
        /// The level button's notice follows canSkillLevelUpBy. The rank and special-rank notices
        /// share one canSkillRankUpBy result, called with false.
        /// </summary>
        public void judgeCanDo(int skillISlotD)
        {
            bool canLevel = AppCC.instance.uiController.canSkillLevelUpBy(skillISlotD);
            bool canRank = AppCC.instance.uiController.canSkillRankUpBy(skillISlotD, false);
            if (canLevel)
            {
                m_btnLevel.m_noticeSP.show();
            }
            else
            {
                m_btnLevel.m_noticeSP.hide();
            }
            if (canRank)
            {
                m_btnRank.m_noticeSP.show();
                m_btnSpecialRank.m_noticeSP.show();
            }
            else
            {
                m_btnRank.m_noticeSP.hide();
                m_btnSpecialRank.m_noticeSP.hide();
            }
        }

        /// <summary>
        /// Entry point for showing a slot; slot ids of 0 or below are ignored. The char config is
        /// looked up by the slot id, while the level config uses the slot skill's id and level.
        /// </summary>
        public void setDetails(int skillISlotD)
        {
            if (skillISlotD <= 0)
            {
                return;
            }
            judgeCanDo(skillISlotD);
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            ClientSkillInfo curSkillInfo = roleData.getSkillBy(skillISlotD);

            CharSkillConfigData curConfig = ConfigDataManagerCenter.getInstance().getData(45, skillISlotD) as CharSkillConfigData;
            CharSkillLevelConfigData levelConfig = ConfigDataManagerCenter.getSkillLevelConfig(curSkillInfo.id, curSkillInfo.level);

            m_nameLabel.m_label.text = curConfig.getName();

            // The getAtrriStr text is placed into common string 248. It is empty for types other
            // than 1 and 4.
            string curAddAttri=SkillAttriWrapper.getAtrriStr(curSkillInfo);
            m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(248, curAddAttri);

            m_descTxt.m_content.text = string.Empty;
            // Type 2 clears the level text, swaps the MP label for the seconds label, hides btnOut
            // and the list, and fills the description content from common string 580.
            if (curConfig.getType() == 2)
            {
                m_nameLabel.m_content.text = string.Empty;
                m_mpLabel.hide();
                m_AoYiSecsLabel.show();
                int skillCD = 0;
                float skillCDFloat = skillCD / 1000.0f;
                m_AoYiSecsLabel.m_content.text=StringUtils.combine(skillCDFloat.ToString(),"秒");
                m_btnOut.hide();
                m_setContainer.hide();
                m_descTxt.m_content.text = LanguageConfig.instance.getCommonString(580, skillCDFloat.ToString());
            }
            else
            {
                // Other types show the level and MP cost. btnOut appears only when isSysOpen(111)
                // holds and the list is closed, so it is not offered again while the list is open.
                m_nameLabel.m_content.text = LanguageConfig.instance.getCommonString(873, curSkillInfo.level);
                m_mpLabel.show();
                m_AoYiSecsLabel.hide();
                SkillInfoConfigData skillInfo = ConfigDataManagerCenter.getInstance().getData(1, curSkillInfo.realSkillID) as SkillInfoConfigData;
                if (skillInfo != null)
                {
                    m_mpLabel.m_content.text = skillInfo.mpCost().ToString();
                }
                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(111);
                if (isOpen && (!m_setContainer.visible))
                {
                    m_btnOut.show();
                }
                else
                {
                    m_btnOut.hide();
                }
            }

            // Every star gets star 1 and color 1, whatever the skill.
            int curStar = 1;
            int curColor = 1;
            for (int i = 0; i < m_starList.Count; i++)
            {
                SkillStarWrapper starWrapper = m_starList[i];
                starWrapper.setDetails(curStar, curColor, false);
            }

            // The three upgrade buttons carry the slot id as their param.
            m_btnRank.setParam(skillISlotD);
            m_btnLevel.setParam(skillISlotD);
            m_btnSpecialRank.setParam(skillISlotD);

            
            // The slot must be stored before setSkillDetails runs, because it reads
            // m_curSKillSlotID to find the slot's real skill and decide whether equip is shown.
            m_curSKillSlotID = skillISlotD;
            setSkillDetails(curSkillInfo.realSkillID);
            // This runs after setSkillDetails, so in guide 1001 on slot 13 it overrides any
            // container shown there and swaps in the no-skill text.
            if ((m_view.m_curGuide == 1001) && (skillISlotD == 13))
            {
                m_skillContainer.hide();
                m_noSkillTxt.show();
            }
            else
            {
                m_skillContainer.show();
                m_noSkillTxt.hide();
            }
        }
    }
}
