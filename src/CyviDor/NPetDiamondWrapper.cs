/*
 * Shows a pet gem panel: a row of gem slots for the pet identified by m_uid, plus a scrollable bag
 * of gem items. setDetails fills the slots from the pet's vStone list and pet config, marks slots
 * that have a better or equippable gem, and recolors bag gems. Clicking an unlocked slot selects
 * it. A bag gem clicked while a slot is selected sends SET_PET_DIAMOND_DO with slot, pet uid and
 * gem item id, and a 'remove' button sends the same notification with an empty item id.
 * m_ignorlTypeList is rebuilt by updateStoneCanDoState on each slot selection or refresh and
 * blocks gem types already set in other slots.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;


namespace CyviDor
{
    public class NPetDiamondWrapper : UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public UIWrapper m_detailsContainer;
        public UIScrollItemGridWrapper m_myGrid;
        public UIScrollViewWrapper m_scrollWrapper;


        /// <summary>
        /// Bag gem wrappers in display order. Ten grid items' worth are created at init, and
        /// setDiamondList adds more when the bag holds more gems.
        /// </summary>
        protected List<FuWenItemWrapper> m_mySelectList;
        /// <summary>
        /// Slot wrappers. A wrapper's position in this list is its param and its index into the
        /// pet's vStone list.
        /// </summary>
        public List<NPetDiamondItemWrapper> m_diamondList;

        public UIImageButtonWrapper m_btnClose;
        public TextFieldWrapper m_noPetTxt;
        public UISpriteWrapper m_maskSP;


        [HideInInspector]
        public string m_uid;
        /// <summary>
        /// -1 means no slot is selected, as set by reset, and the gem click then refuses with
        /// prompt 1500. Until reset first runs, the field holds the int default 0, so slot 0 counts
        /// as selected.
        /// </summary>
        private int m_curSelectSlot;
        /// <summary>
        /// Gem types blocked for the selected slot. It is created on the first
        /// updateStoneCanDoState call, which must come before a gem click reads it.
        /// </summary>
        private List<int> m_ignorlTypeList;


        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_maskSP, false, destroy, true);
            m_maskSP = null;

            UIWrapperHelper.instance.dispose(m_noPetTxt, false, destroy, true);
            m_noPetTxt = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_detailsContainer, false, destroy, true);
            m_detailsContainer = null;

            UIWrapperHelper.instance.dispose(m_myGrid, false, destroy, true);
            m_myGrid = null;

            UIWrapperHelper.instance.dispose(m_diamondList, false, destroy, true);
            m_diamondList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            int index = 0;
            // Each slot gets this panel as listener, the key 'slot' and its index as param;
            // onSelectSlot casts that param back to the slot number.
            foreach (var diamond in m_diamondList)
            {
                diamond.addListener(this);
                diamond.buttonKey = "slot";
                diamond.setParam(index);
                index++;
            }

            m_mySelectList = new List<FuWenItemWrapper>();
            for (int i = 0; i < 10; i++)
            {
                createWeaponItem();
            }
        }

        /// <summary>
        /// Shows the select filter only on the chosen slot, then recomputes gray states, because
        /// the blocked types leave out the selected slot's own gem type.
        /// </summary>
        private void onSelectSlot(NPetDiamondItemWrapper wrapper)
        {
            m_curSelectSlot = (int)(wrapper.getParam());
            foreach (var diamond in m_diamondList)
            {
                if (diamond.Equals(wrapper))
                {
                    diamond.m_selectFilter.show();
                }
                else
                {
                    diamond.m_selectFilter.hide();
                }
            }

            updateStoneCanDoState();
        }

        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            // Disabled slots ignore clicks. A visible lock means the lock param holds the unlock
            // level, or 0 for a slot locked without one, and that value is shown in prompt 1503
            // instead of selecting the slot.
            bool enable = wrapper.isEnabled;
            if (!enable)
            {
                return;
            }

            var npetWrapper = (NPetDiamondItemWrapper)wrapper;
            if (npetWrapper.m_lockSP.visible)
            {
                int petLv = (int)npetWrapper.m_lockSP.getParam();
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1503, petLv), false, PromptDefine.AudioStyle.Common);
                return;
            }

            onSelectSlot((NPetDiamondItemWrapper)wrapper);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("fuwen"))
            {
                // A bag entry's param is the ClientItem it shows; an empty entry has none, so the
                // click does nothing.
                ClientItem fuWen = (ClientItem)wrapper.getParam();

                if (fuWen == null)
                {
                    return;
                }

                if (m_curSelectSlot == -1)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1500), false, PromptDefine.AudioStyle.Common);
                    return;
                }
                
                var itemConfig = ConfigDataManagerCenter.getItemConfig(fuWen.base_id);
                // Example: slots hold gems of types 1 and 2, and the type 2 slot is selected, so
                // the list is {1}. A type 1 gem is refused with 1576, while a type 2 or type 3 gem
                // is sent.
                if (m_ignorlTypeList.Contains(itemConfig.getDiamondType()))
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1576), false, PromptDefine.AudioStyle.Common);
                    return;
                }

                // The notification reads key as slot, param as pet uid and param2 as gem item id.
                // The remove path sends an empty id, which onSetStone skips.
                var param = new KeyValueVO(0,0);
                param.m_key = m_curSelectSlot;
                param.m_param = m_uid;
                param.m_param2 = fuWen.item_id;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", param);
            }
            else if (wrapper.buttonKey.Equals("remove"))
            {
                // The remove button's param is the slot index as an int.
                var removeSlot = (int)wrapper.getParam();
                var param = new KeyValueVO(0, 0);
                param.m_key = removeSlot;
                param.m_param = m_uid;
                param.m_param2 = string.Empty;
                ApplicationFacade.getInstance().SendNotification("SET_PET_DIAMOND_DO", param);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        /// <summary>
        /// Clears the selection to -1 and hides every select filter, on top of resetSlot, which
        /// disables and grays each slot and hides its marker.
        /// </summary>
        public void reset()
        {
            resetSlot();
            m_curSelectSlot = -1;

                
            foreach (NPetDiamondItemWrapper diamond in m_diamondList)
            {
                diamond.m_selectFilter.hide();
            }
        }

        public void resetSlot()
        {
            
            foreach (NPetDiamondItemWrapper diamond in m_diamondList)
            {
                diamond.setEnable(false);
                diamond.m_SP.hide();
            }
        }

        /// <summary>
        /// resetSlot runs first, and if no pet exists for uid the method returns with the uid
        /// stored and every slot left disabled. Otherwise all slots are hidden and only the first
        /// getStoneCount are shown, capped at the list size. Example: a count of 4, 6 slots and 2
        /// vStone entries show slots 0 to 3, and slots 2 and 3 get item id 0.
        /// </summary>
        public void setDetails(string uid)
        {
            resetSlot();

            m_uid = uid;

            var item = AppCC.instance.itemController.getItem(m_uid);
            if (item == null)
            {
                return;
            }

            foreach (var diamond in m_diamondList)
            {
                diamond.hide();
            }

            NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, item.base_id) as NPetConfigData;

            for (int i = 0; i < config.getStoneCount(); i++)
            {
                if (i >= m_diamondList.Count)
                {
                    break;
                }

                var diamond = m_diamondList[i];
                diamond.show();
                // setEnable(true) clears the slot before setDetails fills it; the reverse order
                // would wipe the details.
                diamond.setEnable(true);
                int itemid = 0;
                if (i < item.vStone.Count)
                {
                    itemid = item.vStone[i];
                } 
                diamond.setDetails(itemid, i, item.pet_lv, item.base_id);
            }

            judgeHasEquipOrBetterStone();

            updateStoneCanDoState();
        }

        /// <summary>
        /// For each slot shown by setDetails, asks uiController whether the pet can take a better
        /// or an equippable gem there and toggles that slot's m_SP marker.
        /// </summary>
        public void judgeHasEquipOrBetterStone()
        {
            var item = AppCC.instance.itemController.getItem(m_uid);
            if (item == null )
            {
                return;
            }

            NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, item.base_id) as NPetConfigData;

            for (int i = 0; i < config.getStoneCount(); i++)
            {
                if (i >= m_diamondList.Count)
                {
                    break;
                }
                var diamond = m_diamondList[i];
                bool has = AppCC.instance.uiController.canNPetHasBetterStoneOrCanEquipStone(m_uid, i);

                if (has)
                {
                    diamond.m_SP.show();
                }
                else
                {
                    diamond.m_SP.hide();
                }
            }
        }

        private void updateStoneCanDoState()
        {
            ClientItem avatear = AppCC.instance.itemController.getItem(m_uid);
            if(avatear == null )
            {
                return;
            }

            // 穿在身上同类型的Id
            int curSelectId = 0;
            // The range check covers both -1, meaning no selection, and a selected slot beyond the
            // stones the pet has; either case keeps id 0 and thus type 0.
            if (m_curSelectSlot < avatear.vStone.Count && m_curSelectSlot >= 0)
            {
                curSelectId = avatear.vStone[m_curSelectSlot];
            }
            if (m_ignorlTypeList == null)
            {
                m_ignorlTypeList = new List<int>();
            }

            m_ignorlTypeList.Clear();

            int curType = 0;
            // Only a positive id is looked up, and its item config must exist.
            if (curSelectId > 0)
            {
                var curItemConfig = ConfigDataManagerCenter.getItemConfig(curSelectId);
                curType = curItemConfig.getDiamondType();
            }
            
            // This builds the blocked types from the gems already set, skipping empty or unknown
            // ids and the selected slot's own type. It compares getDiamondType here, as at the
            // gem click.
            foreach (var tmpStone in avatear.vStone)
            {
                var tmpItemConfig = ConfigDataManagerCenter.getItemConfig(tmpStone);
                if (tmpItemConfig == null)
                {
                    continue;
                }
                if (tmpItemConfig.getDiamondType() == curType)
                {
                    continue;
                }

                m_ignorlTypeList.Add(tmpItemConfig.getDiamondType());
            }




            // Grays bag gems of blocked types and restores the rest. The loop returns at the first
            // entry with no item, so entries after it keep their previous color.
            foreach (var fuWen in m_mySelectList)
            {
                var tmpitem2 = (ClientItem)fuWen.getParam();
                if (tmpitem2 == null)
                {
                    return;
                }
                var itemConfig = ConfigDataManagerCenter.getItemConfig(tmpitem2.base_id);
                int type = itemConfig.getDiamondType();
                if (m_ignorlTypeList.Contains(type))
                {
                    UIUtility.grayColorUISprite(fuWen.m_dragHookWrapper.sprite);
                }
                else
                {
                    UIUtility.recoverColorUISprite(fuWen.m_dragHookWrapper.sprite);
                }

                bool filter = false;
                if (filter)
                {
                    fuWen.m_noticeSP.show();
                }
                else
                {
                    fuWen.m_noticeSP.hide();
                }
            }

        }

        /// <summary>
        /// Scrolls to the top, hides the no-pet text and resets every bag entry, so entries not
        /// refilled afterwards appear empty.
        /// </summary>
        protected void resetDiamonList()
        {

            m_scrollWrapper.scrollToTop(true);
            m_noPetTxt.hide();
            foreach (var fuWen in m_mySelectList)
            {
                fuWen.reset();
                fuWen.m_noticeSP.hide();
            }
        }

        /// <summary>
        /// One grid item can hold several bag wrappers in its m_bagList. Each one gets this
        /// listener and the key 'fuwen' and is appended in order, so every call grows
        /// m_mySelectList by that template's count.
        /// </summary>
        protected void createWeaponItem()
        {
            FuWenBagContainerTemplete fuWentp = null;
            GameObject cloneGameObject = null;

            cloneGameObject = m_myGrid.createItem();
            fuWentp = cloneGameObject.GetComponent<FuWenBagContainerTemplete>();
            foreach (FuWenItemWrapper wrapper in fuWentp.m_bagList)
            {
                wrapper.addListener(this);
                wrapper.buttonKey = "fuwen";
                wrapper.m_userWrapper.hide();
                m_mySelectList.Add(wrapper);
            }
        }

        /// <summary>
        /// An empty item id marks a removal and plays nothing, and a slot index past the list is
        /// ignored; otherwise the slot's effect plays.
        /// </summary>
        public void onSetStone(MessagePetSetStoneReq msg)
        {
            if (msg.item_id.Equals(string.Empty))
            {
                return;
            }
            if (msg.slot >= m_diamondList.Count)
            {
                return;
            }
            var wrapper = m_diamondList[msg.slot];
            wrapper.m_effect.play();
        }

        /// <summary>
        /// Fills bag entries in order with function-type 2 items, sorted by Compare. When the index
        /// reaches the list's count, a new grid item is created, so each template must add at least
        /// one wrapper for the index lookup to succeed.
        /// </summary>
        public void setDiamondList()
        {
            resetDiamonList();
            var fuWenList = ApplicationControllerCenter.getInstance().itemController.getItemListByFuncType(2);

            fuWenList.Sort(Compare);
            int index = 0;
            foreach (var fuWen in fuWenList)
            {
                if (index >= m_mySelectList.Count)
                {
                    createWeaponItem();
                }
                var item = m_mySelectList[index];
                item.setDetails(fuWen);
                item.m_userWrapper.hide();
                index++;
            }

            m_scrollWrapper.scrollToTop(true);
            updateStoneCanDoState();
        }

        /// <summary>
        /// Orders gems by base_id through UtilityFunction.compareInt, so gems with the same base id
        /// sit next to each other.
        /// </summary>
        private int Compare(ClientItem itemX, ClientItem itemY)
        {
            ItemConfigData configX = ConfigDataManagerCenter.getInstance().getData(32, itemX.base_id) as ItemConfigData;
            ItemConfigData configY = ConfigDataManagerCenter.getInstance().getData(32, itemY.base_id) as ItemConfigData;

            return UtilityFunction.compareInt(itemX.base_id, itemY.base_id);
        }
    }
}
