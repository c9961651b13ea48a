/*
 * Builds and drives the magic skill panel. onInitWrapper filters config table 45 down to
 * TYPE_MAGIC skills. initCreate then builds the grid rows once from MgSkillContainerTemplete
 * items, and reset/createitem fill the slots and pick a default selection. Clicking a slot calls
 * setSkillDetails, which fills the detail texts and shows either the activation panel (the role
 * does not own the skill) or the level-up panel (it does). The Equip, Active and Level buttons
 * send facade notifications carrying m_curSeletSkillID, and refreshList redraws the slots, the
 * details and the total addons. onInitWrapper must run before initCreate, because initCreate reads
 * m_skillConfigList.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.skill;
using com.bridano.v2.item;

namespace CyviDor
{
    class MgSkillView : UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        /// <summary>
        /// Slots per grid row. initCreate uses it to count rows, and createitem uses it to decide
        /// which row each slot index starts.
        /// </summary>
        public static int PER_LINE_COUNT = 4;
        /// <summary>
        /// Overwritten by initCreate with the number of rows needed for all magic skills; the 5
        /// only holds until then.
        /// </summary>
        public   int create_line_count = 5;
        public UIWrapper m_leftContainer;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Every skill slot from every created row, in row order. It stays null until initCreate
        /// runs, and its null state is what lets initCreate run only once.
        /// </summary>
        protected List<MgSkillIemWrapper> m_mySelectList;

        public UIWrapper m_detailsCon;
        public TextFieldWrapper m_skillInfoTxt;
        public TextFieldWrapper m_skillAddOnTxt;
        public TextFieldWrapper m_attrAddOnTxt;

        public UIWrapper m_actCon;
        public UIWrapper m_actConsumeCon;
        public UIHorizonProgressBarWrapper m_activePBExp;
        public ButtonHookWrapper m_actHookWrapper;
        public UIWrapper m_actPetCon;
        public List<ButtonHookWrapper> m_petList;
        public UIImageButtonWrapper m_btnActive;

        public UIWrapper m_levelCon;
        public UIWrapper m_noFullCon;
        public UIHorizonProgressBarWrapper m_levelPBExp;
        public ButtonHookWrapper m_levelHookWrapper;
        public UIImageButtonWrapper m_btnLevel;
        public TextFieldWrapper m_costNumTxt;

        public UIWrapper m_fullCon;
        public UIImageButtonWrapper m_btnEquip;
        public UISpriteWrapper m_equipSP;

        public UIWrapper m_totleCon;
        public List<TextFieldWrapper> m_totleAddonList;

        // 当前选中项
        private int m_curSeletSkillID;
        /// <summary>
        /// Loaded on the first setSkillDetails call and reused after that. If the lookup returns
        /// null, the next call tries again and the icon is left unchanged.
        /// </summary>
        private UIAtlas m_skillIconAtlas;
        /// <summary>
        /// Raw rows of config table 45, keyed by id. When it is null, onInitWrapper stops early.
        /// </summary>
        private Dictionary<int, BaseConfigData> m_dic;
        /// <summary>
        /// Only the TYPE_MAGIC rows of m_dic, in dictionary enumeration order; this order decides
        /// the slot order in createitem.
        /// </summary>
        private List<CharSkillConfigData> m_skillConfigList;


        public MgSkillView()
            : base()
        {

        }

        /// <summary>
        /// Disposes the base first, then each child wrapper and list, setting each field to null
        /// afterwards so no reference to a disposed widget is kept.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_leftContainer, false, destroy);
            m_leftContainer = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_totleAddonList, false, destroy);
            m_totleAddonList = null;
            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_petList, false, destroy);
            m_petList = null;
            UIWrapperHelper.instance.dispose<MgSkillIemWrapper>(m_mySelectList, false, destroy);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_actCon, false, destroy);
            m_actCon = null;
            UIWrapperHelper.instance.dispose(m_leftContainer, false, destroy);
            m_leftContainer = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_activePBExp, false, destroy);
            m_activePBExp = null;
            UIWrapperHelper.instance.dispose(m_actHookWrapper, false, destroy);
            m_actHookWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnEquip, false, destroy);
            m_btnEquip = null;
            UIWrapperHelper.instance.dispose(m_costNumTxt, false, destroy);
            m_costNumTxt = null;
            UIWrapperHelper.instance.dispose(m_btnLevel, false, destroy);
            m_btnLevel = null;
            UIWrapperHelper.instance.dispose(m_levelHookWrapper, false, destroy);
            m_levelHookWrapper = null;
            UIWrapperHelper.instance.dispose(m_levelPBExp, false, destroy);
            m_levelPBExp = null;

            UIWrapperHelper.instance.dispose(m_levelCon, false, destroy);
            m_levelCon = null;
            UIWrapperHelper.instance.dispose(m_btnActive, false, destroy);
            m_btnActive = null;


        }

        /// <summary>
        /// Highlights the selection by showing m_SP on the visible slot whose param equals
        /// m_curSeletSkillID and hiding it on the others. Hidden slots and slots with no param keep
        /// whatever state they had.
        /// </summary>
        private void setCheck()
        {
            foreach (MgSkillIemWrapper wrapper in m_mySelectList)
            {
                if (!wrapper.visible)
                {
                    continue;
                }
                if (wrapper.getParam() == null)
                {
                    continue;
                }
                int skillid = (int)wrapper.getParam();
                if (skillid == m_curSeletSkillID)
                {
                    wrapper.m_SP.show();
                }
                else
                {
                    wrapper.m_SP.hide();
                }
            }
        }


        public void updateTotleAttr()
        {

        }


        /// <summary>
        /// Builds the grid rows once. When m_mySelectList already exists the method returns at
        /// once, so repeated reset calls reuse the same slots.
        /// </summary>
        public  void initCreate()
        {
            if (m_mySelectList != null)
            {
                return;
            }
            m_mySelectList = new List<MgSkillIemWrapper>();

            // Ceiling division: 10 magic skills at 4 per line give 10/4 = 2 with remainder 2, so 3
            // rows.
            create_line_count = m_skillConfigList.Count / PER_LINE_COUNT;
            if (m_skillConfigList.Count % PER_LINE_COUNT != 0)
            {
                create_line_count++;
            }
            for (int i = 0; i < create_line_count; i++)
            {
                MgSkillContainerTemplete ct = null;
                GameObject go = null;
                // Each created grid item must carry a MgSkillContainerTemplete component, whose
                // m_bagList holds that row's slots.
                go = m_MyGrid.createItem();
                ct = go.GetComponent<MgSkillContainerTemplete>();
                foreach (MgSkillIemWrapper w in ct.m_bagList)
                {
                    m_mySelectList.Add(w);
                    w.addListener(this);
                    // The key "skill" routes slot clicks to onClickHookWrapper. Param 0 marks a
                    // slot that onClickHookWrapper ignores.
                    w.buttonKey = "skill";
                    w.m_SP.hide();
                    w.reset();
                    w.setParam(0);
                }
            }
            m_MyGrid.resetPosition();
        }

        /// <summary>
        /// Registers this view on the three action buttons, builds the magic skill list from table
        /// 45 and tags each total-addon text with its attribute type.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnEquip.addListener(this);
            m_btnLevel.addListener(this);
            m_btnActive.addListener(this);

            // A missing table ends the method here, leaving m_skillConfigList null and the
            // total-addon texts untagged.
            m_dic = CDMC.instance.getDataArray(45);
            if (m_dic == null)
            {
                return;
            }
            m_skillConfigList = new List<CharSkillConfigData>();
            foreach (CharSkillConfigData item in m_dic.Values)
            {
                if (item.getType() == CharSkillConfigData.TYPE_MAGIC)
                {
                    m_skillConfigList.Add(item);
                }
            }
            foreach (TextFieldWrapper wrapper in m_totleAddonList)
            {
                // Each total-addon text's GameObject name must be an integer attribute type, since
                // int.Parse throws otherwise. The type is stored as the wrapper param and read
                // back by updateTotleAddon.
                int attrType = int.Parse(wrapper.name);
                wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", attrType);
                wrapper.setParam(attrType);
            }



        }

        /// <summary>
        /// Selects a skill and fills the details panel. If the role does not own the skill, a
        /// temporary ClientSkillInfo at level 1 is built only for display and the activation panel
        /// is shown. If it does, the level-up panel is shown with current and next-level values. A
        /// level config for the shown level must exist and have at least one attribute entry.
        /// </summary>
        private void setSkillDetails(int curskillid)
        {
            m_curSeletSkillID = curskillid;
            setCheck();

            CharSkillConfigData configData = CDMC.instance.getData(45, m_curSeletSkillID) as CharSkillConfigData;
            RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
            ClientSkillInfo info = roleData.getSkillBy(curskillid);
            // True only when the role owns the skill; it chooses between the activation branch and
            // the level-up branch below.
            bool skillState = false;
            int level = 1;
            if (info == null)
            {
                info = new ClientSkillInfo();
                info.id = curskillid;

            }
            else
            {
                skillState = true;
                level = info.level;
            }
            info.level = level;

            // The config for the current level sets realSkillID on info before info is passed to
            // SkillAttriWrapper.getAtrriStr, and it also supplies the current attribute and
            // percent values shown.
            CharSkillLevelConfigData fullLevelConfigData = ConfigDataManagerCenter.getSkillLevelConfig(curskillid, level);
            if (fullLevelConfigData != null)
            {
                info.realSkillID = fullLevelConfigData.getRealSkillID();
            }


            m_skillInfoTxt.m_label.text = configData.getName();
            m_skillInfoTxt.m_content2.text = LanguageConfig.instance.getCommonString(873, level);

            string skillIntro = SkillAttriWrapper.getAtrriStr(info);
            m_skillInfoTxt.m_content.text = skillIntro;

            if (m_skillIconAtlas == null)
            {
                m_skillIconAtlas = UIUtility.getAtlas(ResourcePath.MG_SKILL_ICON_ATLAS);
            }
            if (m_skillIconAtlas != null)
            {
                m_skillInfoTxt.m_SP.atlas = m_skillIconAtlas;
                // Icon sprites in this atlas are named by the skill id.
                m_skillInfoTxt.m_SP.spriteName = curskillid.ToString();
                m_skillInfoTxt.m_SP.snap();
            }

            // Only the first attribute entry is shown. content2 and the arrow sprite are cleared
            // here and filled later only when a next level exists.
            List<KeyValueVO> attrList = fullLevelConfigData.getAttrList();
            int key = attrList[0].m_key;
            int value = attrList[0].m_value;
            string attrName = ConfigDataManagerCenter.getPkAttriName(key);
            m_attrAddOnTxt.m_label.text = LanguageConfig.instance.getCommonString(2159, attrName);
            m_attrAddOnTxt.m_content.text = value.ToString();
            m_attrAddOnTxt.m_content2.text = string.Empty;
            m_attrAddOnTxt.m_SP.hide();

            int percent = fullLevelConfigData.getAddonPercent();
            // Divided by 100 before the "%" is appended, so a config value of 250 displays as
            // 2.5%.
            float percentValue = percent / 100.0f;
            string percentText = StringUtils.combine(string.Empty, percentValue.ToString(), "%");

            m_skillAddOnTxt.m_content.text = percentText;
            m_skillAddOnTxt.m_content2.text = string.Empty;
            m_skillAddOnTxt.m_SP.hide();


            // Re-enables the equip button, which onUIButtonWrapperClick disables when it is
            // clicked.
            m_btnEquip.isEnabled = true;
            if (!skillState)
            {
                m_equipSP.hide();
                m_actCon.show();
                m_levelCon.hide();

                // Activation panel: both requirement containers start hidden, and only the one
                // matching the active type is shown.
                int activeType = configData.getActiveType();
                m_actConsumeCon.hide();
                m_actPetCon.hide();
                List<KeyValueVO> actvieList = configData.getActiveList();

                if (activeType == CharSkillConfigData.ACTIVE_CONSUME)
                {
                    // 只有一种消耗的类型
                    KeyValueVO comsumeFirstVO = ConsumeUtility.getComsumeListFirstVO(actvieList[0].m_value, actvieList[0].m_value2);
                    string name = ConfigDataManagerCenter.getKeyName(comsumeFirstVO.m_key);
                    UIUtility.hookLazyObjectWithWords(comsumeFirstVO.m_key, name, m_actHookWrapper);
                    int myCount = ConsumeUtility.getMyCountBy(comsumeFirstVO.m_key);
                    // The bar shows the owned count against the required count; for example, 3
                    // owned of 5 needed fills to 3/5, with labels 3 and 5.
                    m_activePBExp.setValue(myCount, 0, comsumeFirstVO.m_value, false);
                    m_activePBExp.setLableText(myCount.ToString());
                    m_activePBExp.m_label1.text = comsumeFirstVO.m_value.ToString();
                    m_actConsumeCon.show();
                }
                else if (activeType == CharSkillConfigData.ACTIVE_NPET)
                {
                    m_actPetCon.show();
                    // All pet slots are hidden first so that slots from a previously selected
                    // skill do not stay visible. Entries beyond the slot count are dropped.
                    foreach (ButtonHookWrapper pw in m_petList)
                    {
                        pw.hide();
                    }
                    int index = 0;
                    foreach (KeyValueVO vo in actvieList)
                    {
                        if (index >= m_petList.Count)
                        {
                            break;
                        }

                        ButtonHookWrapper petw = m_petList[index];
                        UIUtility.hookPetData(vo.m_value, string.Empty, petw, 1);

                        ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(vo.m_value);
                        petw.m_SP.spriteName = StringUtils.combine("bg_npet", itemConfigData.getQuality());

                        List<ClientItem> petList = AppCC.instance.itemController.getItemListBy(kPackageType.kPackageType_Pet, vo.m_value);
                        // With none of this pet in the pet package, the slot is grayed and
                        // labelled with common string 2160. Otherwise colors are restored, because
                        // the same slot may have been grayed for an earlier skill.
                        if (petList.Count == 0)
                        {
                            petw.m_labelTxt.text = LanguageConfig.instance.getCommonString(2160);
                            UIUtility.grayColorUISprite(petw.m_bgSP);
                            UIUtility.grayColorUISprite(petw.m_dragHookWrapper.sprite);

                        }
                        else
                        {
                            UIUtility.recoverColorUISprite(petw.m_bgSP);
                            UIUtility.recoverColorUISprite(petw.m_dragHookWrapper.sprite);
                        }
                        petw.show();
                        index++;
                    }
                }

                // Whether activation is allowed is decided by the ui controller, not by the counts
                // shown above.
                bool can = AppCC.instance.uiController.canMgSkillActive(m_curSeletSkillID);
                m_btnActive.isEnabled = can;

            }
            else
            {
                // 等级状态
                m_actCon.hide();
                m_levelCon.show();

                // An equipped skill shows the equipped sprite in place of the equip button.
                bool equip = roleData.isEquipMgSkill(m_curSeletSkillID);
                if (equip)
                {
                    m_btnEquip.hide();
                    m_equipSP.show();
                }
                else
                {

                    m_btnEquip.show();
                    m_equipSP.hide();
                }

                // 下一级的等级配置
                CharSkillLevelConfigData nextLevelConfigData = ConfigDataManagerCenter.getSkillLevelConfig(curskillid, level + 1);
                // When level+1 has no config, the current level's config is reused. Its id then
                // equals fullLevelConfigData's id, which the check below treats as max level. For
                // example, at a top level of 10 the lookup for 11 returns null, so the full-level
                // container is shown.
                if (nextLevelConfigData == null)
                {
                    // 没有下一级了
                    nextLevelConfigData = ConfigDataManagerCenter.getSkillLevelConfig(curskillid, level);
                }
                List<KeyValueVO> nextAttrList = nextLevelConfigData.getAttrList();
                int nextAttrValue = nextAttrList[0].m_value;
                int nextPercent = nextLevelConfigData.getAddonPercent();
                float nextPercentValue = nextPercent / 100.0f;
                string nextPercentText = StringUtils.combine(string.Empty, nextPercentValue.ToString(), "%");

                // Different ids mean a next level exists: next-level values go into content2 with
                // the arrow sprites shown, and the cost section is filled.
                if (nextLevelConfigData.getId() != fullLevelConfigData.getId())
                {
                    m_attrAddOnTxt.m_content2.text = nextAttrValue.ToString();
                    m_attrAddOnTxt.m_SP.show();

                    m_skillAddOnTxt.m_content2.text = nextPercentText;
                    m_skillAddOnTxt.m_SP.show();

                    m_fullCon.hide();
                    m_noFullCon.show();

                    List<KeyValueVO> comsumeList = ConsumeUtility.getComsumeList(nextLevelConfigData.getConsmue());
                    bool moneyCan = false;
                    bool matCan = false;
                    int coinCount = 0;
                    // For item entries, the bar shows owned against needed, and matCan becomes
                    // true if any item entry is met; with several item entries, the bar ends up
                    // showing the last one. The entry with key 9 supplies coinCount, which is
                    // compared with the role's coin below. With no item entries, matCan stays
                    // false.
                    foreach (KeyValueVO vo in comsumeList)
                    {
                        int myCount = ConsumeUtility.getMyCountBy(vo.m_key);
                        if (ItemConfigData.isItemRange(vo.m_key))
                        {
                            string name = ConfigDataManagerCenter.getKeyName(vo.m_key);
                            UIUtility.hookLazyObjectWithWords(vo.m_key, name, m_levelHookWrapper);
                            m_levelPBExp.setValue(myCount, 0, vo.m_value, false);
                            m_levelPBExp.setLableText(myCount.ToString());
                            m_levelPBExp.m_label1.text = vo.m_value.ToString();
                            if (myCount >= vo.m_value)
                            {
                                matCan = true;
                            }
                        }
                        else if (vo.m_key == 9)
                        {
                            coinCount = vo.m_value;
                            //消耗金币
                        }
                    }
                    // 只有一种消耗，货币的消耗类型
                    long coin = roleData.getCoin();
                    string result = GameFunction.formatNumberText(coinCount);
                    m_costNumTxt.m_label.text = result;
                    // The label param records whether the coin suffices. On the next Level click,
                    // 0 makes the handler send OPEN_ATTR_GET in place of a level request, and 1
                    // lets the level request go out.
                    if (coin < coinCount)
                    {
                        m_costNumTxt.m_label.setParam(0);
                        m_costNumTxt.m_label.startErrorFlash();
                    }
                    else
                    {
                        moneyCan = true;
                        m_costNumTxt.m_label.setParam(1);
                        m_costNumTxt.m_label.setOrignalColor();
                    }

                    // The Level button is disabled exactly when the materials fall short. With
                    // enough materials but too little coin it stays enabled, so the click reaches
                    // the OPEN_ATTR_GET path in onUIButtonWrapperClick.
                    if (!matCan)
                    {
                        m_btnLevel.isEnabled = false;
                    }
                    else if (!moneyCan)
                    {
                        m_btnLevel.isEnabled = true;

                    }
                    else if (moneyCan && matCan)
                    {
                        m_btnLevel.isEnabled = true;
                    }
                    else
                    {
                        m_btnLevel.isEnabled = false;
                    }
                }
                else
                {
                    // Max level: the cost section is replaced by the full-level container.
                    m_noFullCon.hide();
                    m_fullCon.show();
                }
            }
        }


        #region IButtonHookWrapperEventListenr implementation
        /// <summary>
        /// A slot click carries the skill id as its param; 0 marks an empty slot and is ignored.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("skill"))
            {
                int curskillid = (int)wrapper.getParam();
                if (curskillid == 0)
                {
                    return;
                }
                setSkillDetails(curskillid);

            }
        }
        #endregion

        /// <summary>
        /// Fills the slots in m_skillConfigList order and activates only the grid rows that receive
        /// at least one skill, since a row is activated when its first slot is filled. With 10
        /// skills, indexes 0, 4 and 8 activate rows 0, 1 and 2. If nothing is selected yet, the
        /// first skill becomes the selection, but its details are not filled here.
        /// </summary>
        private void createitem()
        {
            // Background sprites of all slots are hidden first so that only filled slots show one.
            foreach (MgSkillIemWrapper wrapper in m_mySelectList)
            {
                wrapper.m_bgSP.hide();
            }
            m_MyGrid.deactiveItems();
            int index = 0;
            int scrolllIndex = 0;
            foreach (CharSkillConfigData item in m_skillConfigList)
            {
                // Skills beyond the slots created by initCreate are not shown.
                if (index >= m_mySelectList.Count)
                {
                    break;
                }
                if (m_curSeletSkillID == 0)
                {
                    //默认选中第一个
                    m_curSeletSkillID = item.getId();
                }
                MgSkillIemWrapper wrapper = m_mySelectList[index];
                wrapper.setDetails(item.getId());
                wrapper.m_SP.hide();
                wrapper.m_bgSP.show();
                if (index % PER_LINE_COUNT == 0)
                {
                    m_MyGrid.activeItemAt(scrolllIndex);
                    scrolllIndex++;

                }
                index++;

            }
            m_ScrollWrapper.scrollToTop(true);

        }



        /// <summary>
        /// initCreate must come first, because createitem indexes m_mySelectList.
        /// </summary>
        public void reset()
        {
            initCreate();

            createitem();
        }

        /// <summary>
        /// Redraws every visible slot that holds a non-zero skill id, then the details of the
        /// current selection, then the total addons. reset must have run first so that
        /// m_mySelectList exists.
        /// </summary>
        public void refreshList()
        {
            foreach (MgSkillIemWrapper wrapper in m_mySelectList)
            {
                if (!wrapper.visible)
                {
                    continue;
                }
                if (wrapper.getParam() == null)
                {
                    continue;
                }
                int skillid = (int)wrapper.getParam();
                if (skillid == 0)
                {
                    continue;
                }
                wrapper.setDetails(skillid);
            }
            setSkillDetails(m_curSeletSkillID);

            updateTotleAddon();
        }

        /// <summary>
        /// Writes each total-addon text from the ui controller's magic skill addon map, keyed by
        /// the attribute type stored in onInitWrapper. Types missing from the map show 0.
        /// </summary>
        private void updateTotleAddon()
        {
            Dictionary<int, int> mgSkillAttrList = AppCC.instance.uiController.getMgSkillAddOn();
            foreach (TextFieldWrapper wrapper in m_totleAddonList)
            {
                int attrType = (int)wrapper.getParam();
                int addonValue = 0;
                if (mgSkillAttrList.ContainsKey(attrType))
                {
                    addonValue = mgSkillAttrList[attrType];
                }
                string attrName = ConfigDataManagerCenter.getPkAttriName(attrType);
                wrapper.m_label.text = LanguageConfig.instance.getCommonString(1901, attrName, addonValue);
            }



        }


        /// <summary>
        /// Plays the effect on the first visible slot holding the selected skill id, then stops.
        /// </summary>
        private void playActiveEffect()
        {
            foreach (MgSkillIemWrapper wrapper in m_mySelectList)
            {
                if (!wrapper.visible)
                {
                    continue;
                }
                if (wrapper.getParam() == null)
                {
                    continue;
                }
                int skillid = (int)wrapper.getParam();
                if (skillid == m_curSeletSkillID)
                {
                    wrapper.m_effect.show();
                    wrapper.m_effect.play();
                    break;
                }
            }
        }


        #region IButtonWrapperEventListener implementation
        /// <summary>
        /// Each action button disables itself on click and sends its notification with the selected
        /// skill id. setSkillDetails sets the enabled states again on its next call.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnEquip))
            {
                playActiveEffect();
                wrapper.isEnabled = false;

                ApplicationFacade.getInstance().SendNotification("SET_MG_SKILL_DO", m_curSeletSkillID);

            }
            else if (wrapper.Equals(m_btnActive))
            {
                playActiveEffect();
                wrapper.isEnabled = false;
                ApplicationFacade.getInstance().SendNotification("ACTIVE_MG_SKILL_DO", m_curSeletSkillID);

            }
            else if (wrapper.Equals(m_btnLevel))
            {
                // Reads the coin flag set in setSkillDetails. A 0 sends OPEN_ATTR_GET with 9 and
                // returns, so no effect is played and no level request is sent.
                wrapper.isEnabled = false;
                int costFlag = (int)m_costNumTxt.m_label.getParam();
                if (costFlag == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 9);
                    return;
                }
                playActiveEffect();
                ApplicationFacade.getInstance().SendNotification("LEVEL_MG_SKILL_DO", m_curSeletSkillID);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
        #endregion
    }
}
