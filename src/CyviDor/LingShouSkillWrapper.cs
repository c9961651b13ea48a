/*
 * Drives a panel where the player assigns creatures from a configuration table to a fixed set of
 * skill slots and then submits the assignment. onInitWrapper wires the slot buttons, reads table
 * 237 and builds enough grid rows for its entries. reset fills the pending request from the role's
 * current slots, and it has to run before updateBagState and updateEquipState because both redraw
 * from that request. Clicks on cells or slots go through onSelectLingShou, which edits only the
 * pending id list, one entry per slot with 0 for empty. Closing packs that list, sends it as a
 * notification and hides the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.bridano.v2.item;
using com.bridano.v2.skill;
using UnityEngine;

namespace CyviDor
{
    class LingShouSkillWrapper : UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        /// <summary>
        /// Pending request whose lingshouids list holds one creature id per slot, indexed like
        /// m_skillList, with 0 meaning empty; every edit goes here until close sends it.
        /// </summary>
        MessageSetLingShouSkillsRequest m_msg;
        public UIImageButtonWrapper m_btnClose = null;
        public List<LingShouSetSkillItemWrapper> m_skillList = null;
        public UIScrollItemGridWrapper m_MyGrid = null;
        public UIScrollViewWrapper m_ScrollWrapper = null;
        /// <summary>
        /// Every cell of every grid row in row order, so cell n shows the nth entry of m_Dic.
        /// </summary>
        protected List<ButtonHookWrapper> m_mySelectList = null;
        private UIAtlas m_skillIconAtlas = null;
        protected Dictionary<int, BaseConfigData> m_Dic = null;
        public static int PER_LINE_COUNT = 3;
        /// <summary>
        /// Cell states stored as the param of each cell's m_SP2: NONE for unusable, UNEQUIP for
        /// owned with EQUIP status but not in a slot, EQUIP for placed in a pending slot.
        /// </summary>
        public static int NONE = 0;
        public static int UNEQUIP = 1;
        public static int EQUIP = 2;
        /// <summary>
        /// Disposes each child wrapper through UIWrapperHelper and nulls its field so the panel
        /// holds no reference to it afterwards.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_skillList, false, destroy, true);
            m_skillList = null;
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            m_skillIconAtlas = null;
            destroyAvatars(true);
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            if (m_skillIconAtlas == null)
            {
                m_skillIconAtlas = UIUtility.getAtlas(ResourcePath.LING_SHOU_SKILL_ICON_ATLAS);
            }
            // Each slot object's name must be its slot number written as an integer, or int.Parse
            // throws; the parsed number becomes the slot index.
            foreach (LingShouSetSkillItemWrapper skillWrapper in m_skillList)
            {
                int slot = int.Parse( skillWrapper.name);
                skillWrapper.m_slot = slot;
                skillWrapper.m_btnClick.addListener(this);
                skillWrapper.m_btnClick.buttonKey = "slot";
                
            }
            // Entries of table 237 drive the cell list, and updateBagState casts every value to
            // LingShouConfigData, so another type there throws.
            m_Dic = CDMC.instance.getDataArray(237);
            m_msg = new MessageSetLingShouSkillsRequest();
            m_mySelectList = new List<ButtonHookWrapper>();
            
            // Without table 237 the method stops here, so no rows are built and the close button
            // gets no listener.
            if (m_Dic == null)
            {
                return;
            }
            int totleCount = m_Dic.Count;
            // One row per PER_LINE_COUNT entries plus one, e.g. 7 entries give 7/3+1 = 3 rows, and
            // 6 entries also give 3, leaving a spare row that updateBagState never activates.
            int lineCount = totleCount / PER_LINE_COUNT + 1;
            for (int i = 0; i < lineCount; i++)
            {
                createSingleLine();
            }
            m_MyGrid.resetPosition();
            m_btnClose.addListener(this);
        }

        /// <summary>
        /// Adds one grid row and registers all of its cells, however many the row template holds,
        /// as "bagitem" buttons appended to m_mySelectList.
        /// </summary>
        protected void createSingleLine()
        {
            GameObject item = m_MyGrid.createItem();
            BagContainerTemplete wrapper = item.GetComponent<BagContainerTemplete>();
            ButtonHookWrapper cell = null;
            for (int t = 0, tlen = wrapper.m_bagList.Count; t < tlen; t++)
            {
                cell = wrapper.m_bagList[t];
                cell.addListener(this);
                cell.buttonKey = "bagitem";
                m_mySelectList.Add(cell);
            }
        }

        /// <summary>
        /// Hides every cell, marks it NONE and deactivates all rows, so only what updateBagState
        /// refills is shown.
        /// </summary>
        private void resetList()
        {
            m_ScrollWrapper.scrollToTop(true);
            m_MyGrid.deactiveItems();
            foreach (ButtonHookWrapper cell in m_mySelectList)
            {
                cell.hide();
                cell.m_SP2.setParam(NONE);
            }
        }

        private void setPetDetails(LingShouConfigData config, ButtonHookWrapper wrapper)
        {
            ClientLingShouInfo petData = AppCC.instance.itemController.getLingShou(config.getId());
            // The skill config comes from table 242 by the creature's skill id, and its name fills
            // the second label.
            ShouSkillConfigData skillConfig = CDMC.instance.getData(242, config.getSkill()) as ShouSkillConfigData;
            UIUtility.hookLingShouData(config.getId(), wrapper);
            wrapper.m_labelTxt.text = config.getNameHtm();
            wrapper.m_Txt.text = skillConfig.getName();
            wrapper.setParam(config.getId());
            // Creatures the player lacks, or whose status is not EQUIP, are grayed and left NONE,
            // which makes clicks on them ignored.
            if (petData == null || petData.status != kLingShouStatus.EQUIP)
            {
                UIUtility.grayColorUISprite(wrapper.m_dragHookWrapper.sprite);
                UIUtility.grayColorUISprite(wrapper.m_bgSP);
                wrapper.m_userWrapper.show();
                wrapper.m_Txt2.text = LanguageConfig.instance.getCommonString(80);
                wrapper.m_SP2.hide();
                wrapper.m_SP2.setParam(NONE);
            }
            else
            {

                UIUtility.recoverColorUISprite(wrapper.m_dragHookWrapper.sprite);
                UIUtility.recoverColorUISprite(wrapper.m_bgSP);
                wrapper.m_userWrapper.hide();
                wrapper.m_Txt2.text = LanguageConfig.instance.getCommonString(873, petData.level);
                RoleData role = AppCC.instance.myPlayerController.getRoleData();
                wrapper.m_SP2.hide();
                wrapper.m_SP2.setParam(UNEQUIP);

  
                int index = -1;
                for (int i = 0; i < m_msg.lingshouids.Count; i++)
                {
                    int slotLingShouId = m_msg.lingshouids[i];
                    if (slotLingShouId == config.getId())
                    {
                        index = i;
                        break;
                    }
                }
                // A creature already in the pending list is marked EQUIP and shows its slot
                // number, e.g. index 0 gives sprite set_1.
                if (index >= 0)
                {
                    wrapper.m_SP2.setParam(EQUIP);
                    wrapper.m_SP2.show();
                    int slotIndex = index + 1;
                    wrapper.m_SP2.spriteName = "set_"+slotIndex;
                    
                }
            }

        }

        public void updateBagState()
        {
            resetList();
            int count = 0;
            int containCount = 0;
            foreach (LingShouConfigData lingShouConfig in m_Dic.Values)
            {
                // Entries beyond the number of built cells are not shown.
                if (count >= m_mySelectList.Count)
                {
                    break;
                }
                ButtonHookWrapper wrapper = m_mySelectList[count];
                setPetDetails(lingShouConfig, wrapper);
                wrapper.show();
                // A row is activated at the first cell of each group of PER_LINE_COUNT, e.g.
                // entries 0, 3 and 6 activate rows 0, 1 and 2.
                if (count % PER_LINE_COUNT == 0)
                {
                    m_MyGrid.activeItemAt(containCount);
                    containCount++;
                }
                count++;
            }
            m_ScrollWrapper.scrollToTop(true);
        }

        public void destroyAvatars(bool recycle)
        {
            if (m_skillList != null && m_skillList.Count > 0)
            {
                // Null slot entries are skipped.
                for (int i = m_skillList.Count, j = 0; j < i; j++)
                {
                    if (m_skillList[j] == null)
                    {
                        continue;
                    }
                    m_skillList[j].destroyAvatar(recycle);
                }
            }
        }

        public void reset()
        {

            resetList();
            // Rebuilds the pending list from the role's saved slot data, one entry per slot
            // wrapper, with 0 where a slot has no data.
            m_msg.lingshouids.Clear();
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            for (int i = 0; i < m_skillList.Count; i++)
            {
                ClientLingShouSkillInfo skillData = role.getSlotShouSkillDataBy(i);
                if (skillData == null)
                {
                    m_msg.lingshouids.Add(0);
                }
                else
                {
                    m_msg.lingshouids.Add(skillData.lingshouid);
                }
            }
        }

        public void updateEquipState()
        {
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            for (int i = 0; i < m_skillList.Count; i++)
            {
                // Each slot wrapper gets the whole pending list and picks its own entry.
                m_skillList[i].updateDetails(m_msg.lingshouids);
            }
        }
        /// <summary>
        /// Toggles a creature in the pending list: an id already present is cleared from its slot;
        /// otherwise it goes into the first empty slot whose open level the role has reached,
        /// playing that slot's effect; if neither exists a prompt is shown. Ids of 0 or less are
        /// ignored. Example: list [5,0,0] with slot 1 still locked puts id 9 at index 2.
        /// </summary>
        private void onSelectLingShou(int lingShouID)
        {
            if (lingShouID <= 0)
            {
                return;
            }
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            int emptySlotIndex = -1;
            int holdenIndex = -1;
            for (int i = 0; i < m_msg.lingshouids.Count; i++)
            {
                int slotLingShouId = m_msg.lingshouids[i];
                // Only the first empty slot that is unlocked is kept; a locked empty slot leaves
                // the search open for later ones.
                if (emptySlotIndex == -1 && slotLingShouId == 0)
                {
                    NPetSlotConfigData slotConfig = CDMC.instance.getData(198, i) as NPetSlotConfigData;
                    if (role.getLevel() >= slotConfig.getShouSkillSetOpenLv())
                    {
                        emptySlotIndex = i;
                    }
                }
                if (lingShouID == slotLingShouId)
                {
                    holdenIndex = i;
                }
            }
            bool needUpdate = false;
            // Removal takes priority, so choosing a placed creature frees its slot even when
            // another slot is free.
            if (holdenIndex >= 0)
            {
                needUpdate = true;
                m_msg.lingshouids[holdenIndex] = 0;
            }
            else if (emptySlotIndex >= 0)
            {
                needUpdate = true;
                m_msg.lingshouids[emptySlotIndex] = lingShouID;
                LingShouSetSkillItemWrapper wrapper = m_skillList[emptySlotIndex];
                if (wrapper != null)
                {
                    wrapper.m_effect.show();
                    wrapper.m_effect.play(string.Empty, null, false, 0.0f);
                }



            }
            else
            {
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2015), true, PromptDefine.AudioStyle.Common);
            }

            if (needUpdate)
            {
                updateBagState();
                updateEquipState();
            }
        }
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("bagitem"))
            {
                int id = (int)wrapper.getParam();
                int state = (int)wrapper.m_SP2.getParam();
                // Cells marked NONE cannot be placed.
                if (state == NONE)
                {
                    return;
                }
                onSelectLingShou(id);
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // A slot button's param is passed on as a creature id: an id already in the list is
            // cleared, and a param of 0 or less does nothing.
            if (wrapper.buttonKey.Equals("slot"))
            {
                int id = (int)wrapper.getParam();
                onSelectLingShou(id);
            }
            else if (wrapper.Equals(m_btnClose))
            {
                if (m_sortList == null)
                {
                    m_sortList = new List<int>();
                }
                else
                {
                    m_sortList.Clear();
                }
                // Packs the nonzero ids to the front in slot order and pads with 0 up to the slot
                // count, e.g. [0,7,0] becomes [7,0,0], before sending.
                foreach (int id in m_msg.lingshouids)
                {
                    if (id > 0)
                    {
                        m_sortList.Add(id);
                    }
                }
                m_msg.lingshouids.Clear();
                for (int i = 0; i < m_skillList.Count; i++)
                {
                    int tempLingShouID = 0;
                    if (i < m_sortList.Count)
                    {
                        tempLingShouID = m_sortList[i];
                    }
                    m_msg.lingshouids.Add(tempLingShouID);
                }
                ApplicationFacade.getInstance().SendNotification("SET_SHOU_SKILL_DO", m_msg);
                GameFunction.hideMediator("LING_SHOU_WINDOW_MEDIATOR");
            }
        }
        /// <summary>
        /// Scratch list reused across close clicks for the packing step.
        /// </summary>
        private List<int> m_sortList = null;
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        /// <summary>
        /// Returns the game object of the cell at index, or null when the list is missing or empty
        /// or the index is out of range.
        /// </summary>
        public GameObject getSkillItemByIndex(int index)
        {
            if (m_mySelectList != null && m_mySelectList.Count > 0 &&
                index >= 0 && index < m_mySelectList.Count)
            {
                return m_mySelectList[index].gameObject;
            }
            return null;
        }
    }
}
