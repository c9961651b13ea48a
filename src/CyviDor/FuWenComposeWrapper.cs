/*
 * Drives a compose screen with attribute toggles (m_btnList), a grid of recipe taps
 * (m_mySelectList), a details panel with a compose button, and an NPC avatar. onInitWrapper groups
 * item configs by diamond type and builds the cells. showCompose resets, picks a default toggle
 * and clicks it. A toggle click rebuilds the tap list through setFuWenList, which clicks one tap.
 * A tap click fills the details through setDetails and updateNeed. The config in m_btnCompose's
 * param and the mode in its m_imageLabel param are shared state. They drive both the compose click
 * and judgeNPCComposeBehavior.
 */
using UnityEngine;
using com.bridano.v2.item;
using System.Collections.Generic;

namespace CyviDor
{
    internal class FuWenComposeWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIWrapper m_LeftContainer;
        public UILabelWrapper m_typeTxt;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// One tap cell per level slot, created in initTapItem and reused on every list rebuild.
        /// </summary>
        protected List<FuWenTapWrapper> m_mySelectList;
        public List<UIImageButtonWrapper> m_btnList;
        public UIWrapper m_DetailsContaner;
        public UILabelWrapper m_targetHook;
        public TextFieldWrapper m_attriTxt;
        public FoodComItemWrapper m_weaponChipItemWrapper;
        public UIImageButtonWrapper m_btnCompose;
        public UIRoleRenderHookWrapper m_npcAvater;
        public UIHookWrapper m_itemHookCenter;
        public UIHookWrapper m_itemHookPreview;
        /// <summary>
        /// Id of the config shown in the details panel. setFuWenList uses it to reselect the same
        /// entry, and expoDoWeaponCompose uses it for the result icon.
        /// </summary>
        protected int m_curWeaponID;
        [HideInInspector]
        public bool isEnterState;
        /// <summary>
        /// Result of ConsumeUtility.isConsumeSatisfy for the config in the details panel, refreshed
        /// by updateNeed.
        /// </summary>
        bool isComposeSatisify;
        /// <summary>
        /// Diamond type mapped to its configs with func type 2 and a level from 2 up to m_maxLevel,
        /// in the order the config table yields them.
        /// </summary>
        protected Dictionary<int, List<ItemConfigData>> m_fuwenTypeList;
        /// <summary>
        /// Toggle type whose list is shown. reset sets it to -1, so the first toggle click
        /// afterwards does not look like a repeat and the list is rebuilt.
        /// </summary>
        protected int m_curAttriType;
        int m_maxLevel;
        /// <summary>
        /// Toggles sit at this depth. The selected one is raised one step above it in setBigCheck.
        /// </summary>
        protected int m_toggleDefaultLocalDepth = 5;
        public UISpriteWrapper m_zhezhaoSP;
        /// <summary>
        /// Hands each child wrapper and both wrapper lists to UIWrapperHelper and clears the
        /// fields. This stops later calls from reaching disposed objects.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose<FuWenTapWrapper>(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_btnList, false, destroy, true);
            m_btnList = null;
            UIWrapperHelper.instance.dispose(m_LeftContainer, false, destroy, true);
            m_LeftContainer = null;
            UIWrapperHelper.instance.dispose(m_typeTxt, false, destroy, true);
            m_typeTxt = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_DetailsContaner, false, destroy, true);
            m_DetailsContaner = null;
            UIWrapperHelper.instance.dispose(m_targetHook, false, destroy, true);
            m_targetHook = null;
            UIWrapperHelper.instance.dispose(m_attriTxt, false, destroy, true);
            m_attriTxt = null;
            UIWrapperHelper.instance.dispose(m_weaponChipItemWrapper, false, destroy, true);
            m_weaponChipItemWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnCompose, false, destroy, true);
            m_btnCompose = null;
            UIWrapperHelper.instance.dispose(m_itemHookCenter, false, destroy, true);
            m_itemHookCenter = null;
            UIWrapperHelper.instance.dispose(m_itemHookPreview, false, destroy, true);
            m_itemHookPreview = null;
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            hideWeaponResultItem();
            // m_maxLevel sets both the number of tap cells made and the highest level kept in
            // m_fuwenTypeList.
            var maxLvConfig = ConfigDataManagerCenter.getConstConfig(75);
            m_maxLevel = maxLvConfig.getFirstIntValue();
            m_mySelectList = new List<FuWenTapWrapper>();
            m_fuwenTypeList = new Dictionary<int, List<ItemConfigData>>();
            var itemConfigs = ConfigDataManagerCenter.getInstance().getDataArray(32);
            // Without the item table the method returns here. Taps, toggles and the compose
            // listener are then never set up.
            if (itemConfigs == null)
            {
                return;
            }
            foreach (int key in itemConfigs.Keys)
            {
                var itemConfig = (ItemConfigData)itemConfigs[key];
                if (itemConfig.getFuncType() != 2)
                {
                    continue;
                }
                int type = itemConfig.getDiamondType();
                int lv = itemConfig.getDiamondLevel();
                // Level 1 entries and levels above the cap are left out of every type list.
                if (lv <= 1 || lv > m_maxLevel)
                {
                    continue;
                }

                List<ItemConfigData> typeList = null;
                // The list is created on the first config of a type and appended to afterwards.
                // Storing it back is harmless for lists that already exist.
                if (!m_fuwenTypeList.ContainsKey(type))
                {
                    typeList = new List<ItemConfigData>();
                }
                else
                {
                    typeList = m_fuwenTypeList[type];
                }
                typeList.Add(itemConfig);
                m_fuwenTypeList[type] = typeList;
            }
            hideFuwenComposeItem();
            hideWeaponResultItem();
            initTapItem();
            initAttrItem();
            m_btnCompose.addListener(this);
        }
        /// <summary>
        /// Each toggle's name must be "btn_" followed by an integer. For "btn_3", type 3 becomes
        /// the toggle's param, and int.Parse throws on any other suffix. The icon's starting x is
        /// kept as the icon's param, so setBigCheck can shift it and restore it.
        /// </summary>
        void initAttrItem()
        {
            for (int i = 0; i < m_btnList.Count; i++)
            {
                var wrapper = m_btnList[i];
                string labelKey = wrapper.name.Substring("btn_".Length);
                int ntype = int.Parse(labelKey);
                wrapper.setParam(ntype);
                wrapper.addListener(this);
                wrapper.buttonKey = "toggle";
                wrapper.m_btnIconSP.setParam(wrapper.m_btnIconSP.x);
            }
        }
        /// <summary>
        /// Creates m_maxLevel cells up front and deactivates them all. setFuWenList later activates
        /// only as many as the chosen type needs.
        /// </summary>
        void initTapItem()
        {
            for (int i = 0; i < m_maxLevel; i++)
            {
                var wrapperGo = m_MyGrid.createItem();
                var wrapper = wrapperGo.GetComponent<FuWenTapWrapper>();
                wrapper.addListener(this);
                wrapper.buttonKey = "tap";
                m_mySelectList.Add(wrapper);
            }
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
        }
        /// <summary>
        /// Fires notifyClickButton on the first toggle whose param equals key. Nothing happens when
        /// no toggle matches.
        /// </summary>
        public void defalutClick(int key)
        {
            foreach (var wrapper in m_btnList)
            {
                int nkey = (int)wrapper.getParam();
                if (nkey == key)
                {
                    wrapper.notifyClickButton(true);
                    break;
                }
            }

        }
        /// <summary>
        /// reset must run first, so m_curAttriType is -1 and the click on the default type rebuilds
        /// the list even if that type was shown before.
        /// </summary>
        public void showCompose()
        {
            reset();
            int attType = getDefaultAttri();
            defalutClick(attType);
            updatCanTapDoState();
        }
        void reset()
        {
            resetList();
            m_DetailsContaner.hide();
            m_curAttriType = -1;
            m_curWeaponID = 0;
            m_targetHook.setParam(0);
            hideFuwenComposeItem();
        }
        void resetList()
        {
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Fills the details panel and stores config as the compose button's param. updateNeed and
        /// the compose click both read it from there, so the param must be set before updateNeed
        /// runs.
        /// </summary>
        void setDetails(ItemConfigData config)
        {
            m_curWeaponID = config.getId();
            m_targetHook.text = config.getName();
            UIUtility.hookWrapperLazyObject(m_curWeaponID, m_itemHookPreview);

            int type = config.getDiamondType();
            int value = config.getDiamondAddValue();
            m_attriTxt.m_MovieClip.gotoAndStop(type);
            m_attriTxt.m_label.text = ConfigDataManagerCenter.getPkAttriName(type);
            m_attriTxt.m_content.text = "+" + value;

            m_btnCompose.setParam(config);
            updateNeed();
        }
        /// <summary>
        /// Splits the consume list into the value at key 9 (held as coin) and an item id with its
        /// count. A later item entry replaces an earlier one. The mode written to m_imageLabel is 1
        /// when both counts are met (enabled), 0 when only the item count is met (enabled, and a
        /// click then sends OPEN_ATTR_GET instead of composing), and 2 whenever the item count is
        /// short (disabled).
        /// </summary>
        public void updateNeed()
        {
            ItemConfigData config = (ItemConfigData)m_btnCompose.getParam();
            var comsumeList = ConsumeUtility.getComsumeList(config.getDiamondComposeConsume(), 1);
            int coin = 0;
            int itemID = 0;
            int itemCount = 0;
            isComposeSatisify = ConsumeUtility.isConsumeSatisfy(config.getDiamondComposeConsume(), 1);
            foreach (KeyValueVO item in comsumeList)
            {
                if (item.m_key == 9)
                {
                    coin = item.m_value;

                }
                else if (ItemConfigData.isItemRange(item.m_key))
                {
                    itemID = item.m_key;
                    itemCount = item.m_value;
                }
            }
            int selfCoin = ConsumeUtility.getMyCountBy(9);

            bool coinSala = false;
            m_btnCompose.m_userLabel.text = coin.ToString();
            // The coin label flashes when the owned amount at key 9 is below the cost. Otherwise
            // it keeps its normal color.
            if (selfCoin < coin)
            {
                m_btnCompose.m_userLabel.startErrorFlash();
            }
            else
            {
                coinSala = true;
                m_btnCompose.m_userLabel.setOrignalColor();
            }

            var chipConifg = ConfigDataManagerCenter.getItemConfig(itemID);
            m_weaponChipItemWrapper.setDetails(chipConifg, itemCount);

            int selfChip = ConsumeUtility.getMyCountBy(itemID);
            bool chipSala = false;
            if (selfChip >= itemCount)
            {
                chipSala = true;
            }

            if (chipSala && coinSala)
            {
                m_btnCompose.m_imageLabel.setParam(1);
                m_btnCompose.isEnabled = true;
            }
            else if (!chipSala && coinSala)
            {
                m_btnCompose.m_imageLabel.setParam(2);
                m_btnCompose.isEnabled = false;
            }
            else if (chipSala && !coinSala)
            {
                m_btnCompose.m_imageLabel.setParam(0);
                m_btnCompose.isEnabled = true;
            }
            else
            {
                m_btnCompose.m_imageLabel.setParam(2);
                m_btnCompose.isEnabled = false;
            }
            // Runs last because it can override the isEnabled set above while isEnterState is
            // true.
            judgeNPCComposeBehavior();
        }
        /// <summary>
        /// Shows the notice sprite only on the cell equal to wrapper, giving a single highlighted
        /// tap.
        /// </summary>
        void setCheck(FuWenTapWrapper wrapper)
        {
            foreach (var cell in m_mySelectList)
            {
                if (wrapper.Equals(cell))
                {
                    cell.m_noticeSP.show();
                }
                else
                {
                    cell.m_noticeSP.hide();
                }
            }
        }
        /// <summary>
        /// Raises the chosen toggle one depth step and moves its icon left by BagView.OFFECT from
        /// the x saved in initAttrItem. All other toggles return to the base depth and the saved x.
        /// The title is then rebuilt from the chosen type's attribute name.
        /// </summary>
        void setBigCheck(UIImageButtonWrapper wrapper)
        {
            foreach (var toggle in m_btnList)
            {
                float offect = (float)toggle.m_btnIconSP.getParam();
                if (wrapper.Equals(toggle))
                {
                    toggle.m_noticeSP.show();
                    toggle.localDepth = m_toggleDefaultLocalDepth + 1;
                    toggle.m_btnIconSP.x = offect - BagView.OFFECT;
                }
                else
                {
                    toggle.m_noticeSP.hide();
                    toggle.localDepth = m_toggleDefaultLocalDepth;
                    toggle.m_btnIconSP.x = offect;
                }
            }
            int attType = (int)wrapper.getParam();
            string titleName = ConfigDataManagerCenter.getPkAttriName(attType);
            m_typeTxt.text = LanguageConfig.instance.getCommonString(297, titleName);
        }

        /// <summary>
        /// Redraws each active cell from the config already stored as its param, so counts follow
        /// changes in owned items without rebuilding the list.
        /// </summary>
        public void updateFuWenList()
        {
            foreach (var cell in m_mySelectList)
            {
                if (!cell.visible)
                {
                    continue;
                }
                ItemConfigData config = (ItemConfigData)cell.getParam();
                cell.setDetails(config);
            }
        }
        /// <summary>
        /// Returns the first toggle type, in m_btnList order, that has at least one config
        /// affordable once. It falls back to 1 when none is. The type must be a key of
        /// m_fuwenTypeList, or the lookup throws.
        /// </summary>
        int getDefaultAttri()
        {
            foreach (var wrapper in m_btnList)
            {
                int type = (int)wrapper.getParam();
                bool isok = false;
                List<ItemConfigData> datas = m_fuwenTypeList[type];
                foreach (ItemConfigData item in datas)
                {
                    var comsumeList = ConsumeUtility.getComsumeList(item.getDiamondComposeConsume(), 1);
                    int coin = 0;
                    int itemID = 0;
                    int itemCount = 0;
                    foreach (KeyValueVO item2 in comsumeList)
                    {
                        if (item2.m_key == 9)
                        {
                            coin = item2.m_value;
                        }
                        else if (ItemConfigData.isItemRange(item2.m_key))
                        {
                            itemID = item2.m_key;
                            itemCount = item2.m_value;
                        }
                    }

                    int selfChip = ConsumeUtility.getMyCountBy(itemID);
                    int selfCoin = ConsumeUtility.getMyCountBy(9);
                    // Counts how many composes both stocks cover. With 7 owned items, a need of 2
                    // and a cost of 100 against 250 owned, cnt is 3. The running cost goes 100,
                    // 200, 300, so ctt2 ends at 2.
                    int all = 0;
                    int cnt = selfChip / itemCount;
                    int ctt2 = 0;
                    for (int i = 0; i < cnt; i++)
                    {
                        all += coin;
                        if (selfCoin >= all)
                        {
                            ctt2++;
                        }
                    }
                    if (ctt2 > 0)
                    {
                        isok = true;
                        break;
                    }
                }
                if (isok)
                {
                    return type;
                }
            }
            return 1;
        }
        /// <summary>
        /// Fills cells in order from the current type's list, stopping when the cells run out. It
        /// then clicks one cell: the one matching m_curWeaponID if present, otherwise the first
        /// with a compose count above zero, otherwise the first cell.
        /// </summary>
        public void setFuWenList()
        {
            resetList();
            List<ItemConfigData> datas = m_fuwenTypeList[m_curAttriType];
            int index = 0;
            FuWenTapWrapper firstItem = null;
            FuWenTapWrapper canComposeItem = null;
            FuWenTapWrapper sameItem = null;
            foreach (ItemConfigData item in datas)
            {
                if (index >= m_mySelectList.Count)
                {
                    break;
                }
                var wrapper = m_mySelectList[index];
                if (firstItem == null)
                {
                    firstItem = wrapper;
                }
                int composeCount = wrapper.setDetails(item);
                if (canComposeItem == null && composeCount > 0)
                {
                    canComposeItem = wrapper;
                }
                if (item.getId() == m_curWeaponID)
                {
                    sameItem = wrapper;
                }
                m_MyGrid.activeItemAt(index);
                index++;
            }
            // The m_zhezhaoSP sprite is shown only when more than 9 cells were activated.
            if (index > 9)
            {
                m_zhezhaoSP.show();
            }
            else
            {
                m_zhezhaoSP.hide();
            }
            if (sameItem != null)
            {
                sameItem.notifyClickButton(true);
            }
            else if (canComposeItem != null)
            {
                canComposeItem.notifyClickButton(true);
            }
            else if (firstItem != null)
            {
                firstItem.notifyClickButton(true);
            }
        }
        /// <summary>
        /// Shows a toggle's m_userWrapper marker when the UI controller reports that its type can
        /// be composed.
        /// </summary>
        public void updatCanTapDoState()
        {
            foreach (var wrapper in m_btnList)
            {
                int type = (int)wrapper.getParam();
                bool can = AppCC.instance.uiController.canStoneTypeCompose(type);
                if (can)
                {
                    wrapper.m_userWrapper.show();
                }
                else
                {
                    wrapper.m_userWrapper.hide();
                }
            }
        }
        #region IUIButtonWrapperEventListener Members

        /// <summary>
        /// Dispatches by button key. "toggle" and "tap" are assigned in initAttrItem and
        /// initTapItem, and any other button is compared with m_btnCompose.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("toggle"))
            {
                // The highlight is refreshed before the same-type check, so reclicking the current
                // toggle restyles it without rebuilding the list.
                setBigCheck((UIImageButtonWrapper)wrapper);
                int attType = (int)wrapper.getParam();
                if (attType == m_curAttriType)
                {
                    return;
                }
                m_curAttriType = attType;
                setFuWenList();
            }
            else if (wrapper.buttonKey.Equals("tap"))
            {
                setCheck((FuWenTapWrapper)wrapper);
                setDetails((ItemConfigData)wrapper.getParam());
                m_DetailsContaner.show();
            }
            else if (wrapper.Equals(m_btnCompose))
            {
                int type = (int)m_btnCompose.m_imageLabel.getParam();
                // Mode 0 comes from updateNeed when the item count is met but the key 9 amount is
                // short. It sends OPEN_ATTR_GET with 9 instead of a compose request.
                if (type == 0)
                {
                    ApplicationFacade.getInstance().SendNotification("OPEN_ATTR_GET", 9);
                    return;
                }
                ItemConfigData itemConfigData = (ItemConfigData)m_btnCompose.getParam();
                ApplicationFacade.getInstance().SendNotification("ITEM_COMPOSE_DO", itemConfigData.getID());
                // Disabled right after sending, so a second click cannot repeat the request until
                // updateNeed or judgeNPCComposeBehavior enables the button again.
                m_btnCompose.isEnabled = false;
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Hides the preview icon when a compose starts.
        /// </summary>
        public void startDoWeaponCompose()
        {
            hideFuwenComposeItem();
        }
        /// <summary>
        /// Shows the result hook with the icon of m_curWeaponID after restoring the sprite color.
        /// </summary>
        public void expoDoWeaponCompose()
        {
            showWeaponResultItem();
            UIUtility.recoverColorUISprite(m_itemHookCenter.sprite);
            UIUtility.hookWrapperLazyObject(m_curWeaponID, m_itemHookCenter);
        }
        public void enterWeaponCompose()
        {
            isEnterState = true;
            showFuwenComposeItem();
            judgeNPCComposeBehavior();
        }
        /// <summary>
        /// Clears the enter flag first, so later updateNeed calls leave the NPC and button alone.
        /// Then it puts the NPC back on behavior 932 and hides both icons.
        /// </summary>
        public void leaveWeaponCompose()
        {
            isEnterState = false;
            m_npcAvater.setRoleDefaultBehavior(932);
            m_npcAvater.playRoleBehavior(932, false);
            hideWeaponResultItem();
            hideFuwenComposeItem();
            UIUtility.recoverColorUISprite(m_itemHookPreview.sprite);
        }
        public void showFuwenComposeItem()
        {
            m_itemHookPreview.show();
        }
        public void hideFuwenComposeItem()
        {
            m_itemHookPreview.hide();
        }
        public void hideWeaponResultItem()
        {
            m_itemHookCenter.hide();
        }
        public void showWeaponResultItem()
        {
            m_itemHookCenter.show();
        }

        /// <summary>
        /// Within the enter state, a satisfied consume enables the compose button and switches the
        /// NPC behaviors. An unsatisfied one disables the button unless the mode is 0, so the
        /// OPEN_ATTR_GET path stays clickable. A mode of 1 with isComposeSatisify false therefore
        /// ends disabled.
        /// </summary>
        void judgeNPCComposeBehavior()
        {
            if (!isEnterState)
            {
                return;
            }

            if (isComposeSatisify)
            {
                m_npcAvater.setRoleDefaultBehavior(926);
                m_npcAvater.playRoleBehavior(927, true);
                m_btnCompose.isEnabled = true;
            }
            else
            {
                m_npcAvater.setRoleDefaultBehavior(917);
                m_npcAvater.playRoleBehavior(924, true);
                m_btnCompose.isEnabled = false;
                int type = (int)m_btnCompose.m_imageLabel.getParam();
                if (type == 0)
                {
                    m_btnCompose.isEnabled = true;
                }
            }
        }
        #endregion
    }
}
