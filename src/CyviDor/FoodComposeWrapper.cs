/*
 * Lists the items from config table 32 whose function type is 7 and whose diamond compose consume
 * is positive, in a scrolling grid of slot buttons. Selecting a slot fills a bottom detail area
 * and a right-side ingredient area. The ingredient area grays any ingredient the player lacks and
 * enables or disables the compose button, while an NPC avatar plays matching behaviors.
 * onInitWrapper must run first to build the slots and the sorted list; refreshList then fills the
 * slots and selects one. enterFoodCompose and leaveFoodCompose toggle isEnterState, which gates
 * the avatar and button updates.
 */
using System.Collections.Generic;
using UnityEngine;

using CyviDor;



namespace CyviDor
{
    /// <summary>
    /// Listens both to the grid slot buttons (onClickHookWrapper) and to the compose button
    /// (onUIButtonWrapperClick).
    /// </summary>
    class FoodComposeWrapper : UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public UIWrapper m_LeftContainer;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Every slot button of every grid row, in creation order; slots beyond the item list keep
        /// an empty key and are skipped by the click and refresh code.
        /// </summary>
        protected List< ButtonHookWrapper > m_mySelectList;
        /// <summary>
        /// Divisor used only to work out how many grid rows to create in onInitWrapper.
        /// </summary>
        public static int PER_LINE_COUNT = 5; 

        public UIWrapper m_bottomContainer;
        public ButtonHookWrapper m_itemHook;
        public TextFieldWrapper m_attriExpAddTxt;
        public TextFieldWrapper m_addBaoShiTxt;
        public List<UISpriteWrapper> m_growSPList;
        public List<UISpriteWrapper> m_baoSPList;
        public TextFieldWrapper m_myItemTxt;

        public UIWrapper m_rightContainer;
        public List<FoodComItemWrapper> m_foodWrapperList;
        public UIImageButtonWrapper m_btnCompose;
        public UISpriteWrapper m_zhezhaoSP;
        public UIRoleRenderHookWrapper m_npcAvater;
        public UIHookWrapper m_itemHook1;
        public UIHookWrapper m_itemHook2;
        public UIHookWrapper m_itemHookCenter;

        /// <summary>
        /// While false, judgeNPCComposeBehavior does nothing, so the avatar and compose button keep
        /// their previous state.
        /// </summary>
        [HideInInspector]
        public bool isEnterState = false;

        /// <summary>
        /// Recomputed by setRightDetails on each selection; once one ingredient is short it stays
        /// false for the rest of that pass.
        /// </summary>
        private bool isComposeSatisify = false;
        /// <summary>
        /// ID of the selected item, 0 after reset; onClickHookWrapper compares against it to ignore
        /// re-clicks, and refreshList uses it to reselect after a rebuild.
        /// </summary>
        protected int m_curFoodID;

        protected int m_curFoodCount;

        private List<ItemConfigData> m_foodList;
        /// <summary>
        /// Scratch reference reused by setCheck for each slot's tween in turn; it holds no state
        /// between calls.
        /// </summary>
        private TweenPosition m_selectedTween;

        /// <summary>
        /// Disposes the wrapper lists first, then each single wrapper, nulling every field so later
        /// calls on a disposed panel fail fast instead of touching released objects.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_mySelectList, false, destroy, true);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_growSPList, false, destroy, true);
            m_growSPList = null;
            UIWrapperHelper.instance.dispose<UISpriteWrapper>(m_baoSPList, false, destroy, true);
            m_baoSPList = null;

            UIWrapperHelper.instance.dispose<FoodComItemWrapper>(m_foodWrapperList, false, destroy, true);
            m_foodWrapperList = null;

            //自动还原
            UIWrapperHelper.instance.dispose(m_LeftContainer, false, destroy, true);
            m_LeftContainer = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_bottomContainer, false, destroy, true);
            m_bottomContainer = null;
            UIWrapperHelper.instance.dispose(m_itemHook, false, destroy, true);
            m_itemHook = null;
            UIWrapperHelper.instance.dispose(m_attriExpAddTxt, false, destroy, true);
            m_attriExpAddTxt = null;
            UIWrapperHelper.instance.dispose(m_addBaoShiTxt, false, destroy, true);
            m_addBaoShiTxt = null;
            UIWrapperHelper.instance.dispose(m_myItemTxt, false, destroy, true);
            m_myItemTxt = null;
            UIWrapperHelper.instance.dispose(m_rightContainer, false, destroy, true);
            m_rightContainer = null;
            UIWrapperHelper.instance.dispose(m_btnCompose, false, destroy, true);
            m_btnCompose = null;
            UIWrapperHelper.instance.dispose(m_zhezhaoSP, false, destroy, true);
            m_zhezhaoSP = null;
            UIWrapperHelper.instance.dispose(m_npcAvater, false, destroy, true);
            m_npcAvater = null;
            UIWrapperHelper.instance.dispose(m_itemHook1, false, destroy, true);
            m_itemHook1 = null;
            UIWrapperHelper.instance.dispose(m_itemHook2, false, destroy, true);
            m_itemHook2 = null;
            UIWrapperHelper.instance.dispose(m_itemHookCenter, false, destroy, true);
            m_itemHookCenter = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            this.m_mySelectList = new List<ButtonHookWrapper>();

            m_foodList = new List<ItemConfigData>();
            // Keeps only entries with function type 7 and a positive diamond compose consume; if
            // the table is missing, the method returns before any grid rows are created or
            // listeners are added.
            Dictionary<int, BaseConfigData> itemDataDic = ConfigDataManagerCenter.getInstance().getDataArray(32);
            if (itemDataDic == null)
                return;
            foreach (int key in itemDataDic.Keys)
            {
                ItemConfigData config = (ItemConfigData)itemDataDic[key];
                if (config.getFuncType() != 7)
                    continue;

                if (config.getDiamondComposeConsume() > 0)
                {
                    m_foodList.Add(config);
                }
            }

            // The loop below runs rowNumber + 1 times: 12 items give 12 / 5 + 1 = 3, so four rows
            // are created; 10 items also give 3.
            int rowNumber = (int)m_foodList.Count / PER_LINE_COUNT + 1;
            for (int i = 0; i <= rowNumber; i++)
            {
                BagContainerTemplete itemTemplate = null;
                GameObject templateObj = null;

                templateObj = m_MyGrid.createItem(); 
                itemTemplate = templateObj.GetComponent<BagContainerTemplete>();
                foreach (ButtonHookWrapper item in itemTemplate.m_bagList)
                {
                    m_mySelectList.Add(item);
                    item.addListener(this);
                    item.buttonKey = "bagitem";//juse used for unhook
                    item.m_selectFilter.hide();
                    item.reset();
                    item.m_bgSP.hide();
                    // Stores the icon's resting y in its param so setCheck can raise and lower it
                    // relative to a fixed base instead of its current animated position.
                    item.m_dragHookWrapper.setParam(item.m_dragHookWrapper.y);
                }
            }

            // The mask sprite is only shown when the computed row count exceeds 3.
            if (rowNumber > 3)
            {
                m_zhezhaoSP.show();
            }
            else
            {
                m_zhezhaoSP.hide();
            }

            m_btnCompose.addListener(this);

            // Ingredient and result hooks start hidden until enterFoodCompose or expoDoFoodCompose
            // shows them.
            hideFoodComposeItem();
            hideFoodResultItem();


            // Groups the filtered items by function sub type before sorting them.
            Dictionary<int, List<ItemConfigData>> itemBySubTypeMap = new Dictionary<int, List<ItemConfigData>>();
            foreach (ItemConfigData item in m_foodList)
            {
                int nsubtype = item.getFunSubType();
                List<ItemConfigData> newItemList = null;
                if (!itemBySubTypeMap.ContainsKey(nsubtype))
                {
                    newItemList = new List<ItemConfigData>();
                }
                else
                {
                    newItemList = itemBySubTypeMap[nsubtype];
                }
                newItemList.Add(item);
                // Writing the list back is what stores a newly created group; for an existing
                // group it re-stores the same list.
                itemBySubTypeMap[nsubtype] = newItemList;
            }

            //接一次subType 排序
            foreach (List<ItemConfigData> subTypeItems in itemBySubTypeMap.Values)
            {
                subTypeItems.Sort(this.Compare);
            }
            // Rebuilds the list as the groups concatenated in the dictionary's enumeration order,
            // each group sorted by descending quality; createitem fills slots in this order.
            m_foodList.Clear();
            foreach (List<ItemConfigData> allList in itemBySubTypeMap.Values)
            {
                foreach (ItemConfigData item in allList)
                {
                    m_foodList.Add(item);
                }
            }
        }

        public void enterFoodCompose()
        {
            isEnterState = true;

            showFoodComposeItem();

            judgeNPCComposeBehavior();
        }

        /// <summary>
        /// Sorts higher quality first. For example, with X at quality 2 and Y at quality 4 the
        /// result is 2, so Y comes before X.
        /// </summary>
        private int Compare(ItemConfigData itemX, ItemConfigData itemY)
        {
            return itemY.getQuality() - itemX.getQuality();
        }

        /// <summary>
        /// Resets the avatar to behavior 932 and restores the ingredient hook colors that
        /// setItemHookNotEnough may have grayed.
        /// </summary>
        public void leaveFoodCompose()
        {
            isEnterState = false;

            hideFoodComposeItem();
            hideFoodResultItem();
            m_npcAvater.setRoleDefaultBehavior(932);
            m_npcAvater.playRoleBehavior(932, false);


            UIUtility.recoverColorUISprite(this.m_itemHook1.sprite);
            UIUtility.recoverColorUISprite(this.m_itemHook2.sprite);
        }

        /// <summary>
        /// Hides the ingredient hooks while a compose is in progress; expoDoFoodCompose then shows
        /// the result.
        /// </summary>
        public void startDoFoodCompose()
        {
            hideFoodComposeItem();
        }

        /// <summary>
        /// Shows the center hook with the given item ID, first restoring its sprite color.
        /// </summary>
        public void expoDoFoodCompose(int foodID)
        {


            showFoodResultItem();
            UIUtility.recoverColorUISprite(m_itemHookCenter.sprite);
            UIUtility.hookWrapperLazyObject(foodID, m_itemHookCenter);

         }

        public void hideFoodResultItem()
        {
            m_itemHookCenter.hide();
        }
        public void showFoodResultItem()
        {
            m_itemHookCenter.show();
        }

        public void showFoodComposeItem()
        {
            m_itemHook1.show();
            m_itemHook2.show();
        }

        public void hideFoodComposeItem()
        {
            m_itemHook1.hide();
            m_itemHook2.hide();
        }


        /// <summary>
        /// Clears the selection and count, so the next click on any filled slot passes the same-ID
        /// check in onClickHookWrapper.
        /// </summary>
        public void reset()
        {
            m_curFoodID = 0;
            m_curFoodCount = 0;
            m_btnCompose.show();
            hideFoodComposeItem();
        }

        private void resetList()
        {
        }

        /// <summary>
        /// Records the selection, then fills the bottom area with icon, name, owned count and two
        /// rows of indicator sprites. It then hands off to setRightDetails for the ingredients.
        /// </summary>
        private void setDetails(ItemConfigData config)
        {
            m_curFoodID = config.getId();
            UIUtility.hookLazyObjectWithWords(config.getId(), string.Empty, m_itemHook);
            m_itemHook.m_labelTxt.text = config.getHtmlName(1);

            int curFoodCount = ConsumeUtility.getMyCountBy(config.getId(), string.Empty);
            m_myItemTxt.m_content.text = curFoodCount.ToString();

            this.m_curFoodCount = curFoodCount;

            int addBaoShiCount = config.getPetAddBaoShiDu();
            m_addBaoShiTxt.show();
            // Shows the first addBaoShiCount sprites and hides the rest; with a count of 2 and
            // five sprites, sprites 0 and 1 show and 2 to 4 hide.
            for (int i = 0; i < this.m_baoSPList.Count; i++)
            {
                UISpriteWrapper sp = this.m_baoSPList[i];
                int n = i + 1;
                if (addBaoShiCount >= n)
                {
                    sp.show();
                }
                else
                {
                    sp.hide();
                }
            }

            int attriExpIconCount = config.getPetAddExpIconNum();
            m_attriExpAddTxt.show();
            // Same rule for the growth sprites, driven by the config's exp icon count.
            for (int i = 0; i < this.m_growSPList.Count; i++)
            {
                UISpriteWrapper sp = this.m_growSPList[i];
                int n = i + 1;
                if (attriExpIconCount >= n)
                {
                    sp.show();
                }
                else
                {
                    sp.hide();
                }
            }

            int attriType = config.getPetAddAttriType();
            string attriName = ConfigDataManagerCenter.getPkAttriName(attriType);
            m_attriExpAddTxt.m_label.text = LanguageConfig.instance.getCommonString(280, new object[] { attriName});//属性培养值;

            setRightDetails(config);
        }


        private void setRightDetails(ItemConfigData config)
        {

            // Expands the item's diamond compose consume into key/value pairs of ID and required
            // amount, with a multiplier of 1.
            List <KeyValueVO> comsumeList = ConsumeUtility.getComsumeList(config.getDiamondComposeConsume(), 1);

            int index = 0;

          


            int index1 = 0;

            this.isComposeSatisify = true;
            // Only keys in the item range are used. index counts filled ingredient wrappers;
            // index1 counts how many of the two hooks have been assigned, so at most two
            // ingredients reach m_itemHook1 and m_itemHook2.
            foreach (KeyValueVO item in comsumeList)
            {
                if ( index >= m_foodWrapperList.Count)
                    break;
                if (ItemConfigData.isItemRange( item.m_key))
                {
                    FoodComItemWrapper petCompose = m_foodWrapperList[index];
                    ItemConfigData curPetconfig = ConfigDataManagerCenter.getItemConfig(item.m_key);

                    petCompose.setDetails(curPetconfig, item.m_value);
                    petCompose.show();

                    index++;
                    int myCount = 0;


                    if (ItemConfigData.isItemRange(item.m_key))
                    {
                        myCount = ApplicationControllerCenter.getInstance().itemController.getTotalItemCount(item.m_key);
                    }
                    // The flag is cumulative, so a hook's color reflects whether every ingredient
                    // up to and including it is held. If the first ingredient is short, the second
                    // hook is grayed too.
                    if (myCount < item.m_value)
                    {
                        isComposeSatisify = false;                        
                    }

                    if (index1 == 0)
                    {
                        UIUtility.hookWrapperLazyObject(curPetconfig.getID(), m_itemHook1);

                        if (isComposeSatisify == true)
                        {
                            this.setItemHookEnough(m_itemHook1);
                        }
                        else
                        {
                            this.setItemHookNotEnough(m_itemHook1);
                        }

                        index1 = 1;

                    }
                    else if (index1 == 1)
                    {
                        UIUtility.hookWrapperLazyObject(curPetconfig.getID(), m_itemHook2);
                        if (isComposeSatisify == true)
                        {
                            this.setItemHookEnough(m_itemHook2);
                        }
                        else
                        {
                            this.setItemHookNotEnough(m_itemHook2);
                        }
                        index1 = 2;
                    }
                }
            }
            // Hides ingredient wrappers left over from a previous selection that had more
            // ingredients.
            for (int i = index; i < m_foodWrapperList.Count; i++)
            {
                m_foodWrapperList[i].hide();
            }
            // Clears stale hook data when this item has fewer than two hookable ingredients.
            if (index1 < 2)
            {
                m_itemHook2.clearHookData();
            }
            // The second hook follows the first hook's visibility, so it stays hidden outside the
            // entered state and when there is no second ingredient.
            m_itemHook2.visible = index1 >= 2 && m_itemHook1.visible;
            // Runs after the loop so the button and avatar use the final result over all
            // ingredients.
            judgeNPCComposeBehavior();
        }
       
        /// <summary>
        /// Only acts in the entered state. It picks avatar behaviors and the compose button's
        /// enabled state from isComposeSatisify, so the button is enabled exactly when every listed
        /// ingredient is held.
        /// </summary>
        private void judgeNPCComposeBehavior()
        {
            if (isEnterState)
            {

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
                }
            }
        }

        /// <summary>
        /// Restores the sprite color and, if the hook has a TweenPosition, lets it run.
        /// </summary>
        private void setItemHookEnough( UIHookWrapper wrapper)
        {
            UIUtility.recoverColorUISprite(wrapper.sprite);

            TweenPosition tween = wrapper.gameObject.GetComponent<TweenPosition>();
            if (null != tween)
            {
                tween.enabled = true;
            }
        }

        /// <summary>
        /// Grays the sprite and stops any TweenPosition so a missing ingredient sits still.
        /// </summary>
        private void setItemHookNotEnough(UIHookWrapper wrapper)
        {
            UIUtility.grayColorUISprite(wrapper.sprite);


            TweenPosition tween = wrapper.gameObject.GetComponent<TweenPosition>();
            if (null != tween)
            {
                tween.enabled = false;
            }
        }


        /// <summary>
        /// Gives each slot's icon a TweenPosition, adding one if absent. The chosen slot tweens
        /// from its resting y up by BagView.OFFECT. Every other slot tweens from wherever it
        /// currently is back to its resting y, so the previously selected icon drops back down.
        /// </summary>
        private void setCheck(ButtonHookWrapper wrapper)
        {
            foreach (ButtonHookWrapper item in m_mySelectList)
            {
                // Cleared on each pass so every slot gets its own tween instead of reusing the
                // previous slot's.
                m_selectedTween = null;
                if (m_selectedTween == null)
                {
                    m_selectedTween = item.m_dragHookWrapper.gameObject.GetComponent<TweenPosition>();
                }

                if (m_selectedTween == null)
                {
                    m_selectedTween = item.m_dragHookWrapper.gameObject.AddComponent<TweenPosition>();
                }

                Vector3 orgPos = item.m_dragHookWrapper.transform.localPosition;
                float orgY = (float)item.m_dragHookWrapper.getParam();

                if (wrapper.Equals(item))
                {
                    item.m_selectFilter.show();
                    orgPos.y = orgY;
                    m_selectedTween.from = orgPos;
                    orgPos.y = orgY + BagView.OFFECT;
                    m_selectedTween.to = orgPos;
                }
                else
                {
                    item.m_selectFilter.hide();

                    m_selectedTween.from = orgPos;
                    orgPos.y = orgY;
                    m_selectedTween.to = orgPos;
                }

                m_selectedTween.ignoreTimeScale = true;

                m_selectedTween.duration = BagView.OFFECT_DURATION;
                m_selectedTween.ResetToBeginning();
                m_selectedTween.PlayForward();
            }


        }

        
        /// <summary>
        /// Refreshes owned counts on every filled slot, then redraws the details of the current
        /// selection.
        /// </summary>
        public void updateShow()
        {
            foreach (ButtonHookWrapper wrapper in m_mySelectList)
            {
                string data = wrapper.getkey();
                if (data.Equals(string.Empty))
                {
                    continue;
                }

                ItemConfigData petConfig = (ItemConfigData)wrapper.getParam();

                setHookData(wrapper, petConfig);
            }

            ItemConfigData config = ConfigDataManagerCenter.getItemConfig(m_curFoodID);
            setDetails(config);
        }

        /// <summary>
        /// Fills the slots from m_foodList, then looks for the slot holding the current selection.
        /// If it is absent, it falls back to the first filled slot and passes the choice to that
        /// slot's notifyClick.
        /// </summary>
        public void refreshList()
        {
            resetList();
            createitem();
            ButtonHookWrapper selectWrapper = null;
            ButtonHookWrapper firstWrapper = null;
            foreach (ButtonHookWrapper wrapper in m_mySelectList)
            {
                string data = wrapper.getkey();
                if (data.Equals(string.Empty))
                {
                    continue;
                }

                ItemConfigData petConfig = (ItemConfigData)wrapper.getParam();
                if (m_curFoodID == petConfig.getId())
                {
                    selectWrapper = wrapper;
                    break;
                }
                else
                {
                    if (null == firstWrapper)
                    {
                        firstWrapper = wrapper;
                    }
                }
            }

            if (selectWrapper != null)
            {
                selectWrapper.notifyClick(false);
            }
            else if (null != firstWrapper)
            {
                firstWrapper.notifyClick(false);
            }
        }

        /// <summary>
        /// Fills slots in list order; items beyond the slot count are not shown, and slots beyond
        /// the item count keep their existing content.
        /// </summary>
        private void createitem()
        {
            int index = 0;

            foreach (ItemConfigData config in m_foodList)
            {
                if (index >= m_mySelectList.Count)
                    break;
                ButtonHookWrapper petButton = null;
                petButton = m_mySelectList[index];
                setHookData(petButton, config);
                index++;
            }
        }


        /// <summary>
        /// Shows the icon and an owned count label such as "X3". The background is shown only when
        /// the item's compose consume is currently satisfied. The config is stored in the param,
        /// where the click and refresh code read it back.
        /// </summary>
        private void setHookData(ButtonHookWrapper wrapper, ItemConfigData config)
        {
            int count = ConsumeUtility.getMyCountBy(config.getId(), string.Empty);
            UIUtility.hookLazyObject(config.getId(), count, wrapper, false);
            wrapper.m_labelTxt.text = "X" + count.ToString();

            bool curEnable = ConsumeUtility.isConsumeSatisfy(config.getDiamondComposeConsume(), 1);
            wrapper.m_bgSP.visible = curEnable;

            wrapper.setParam(config);
        }
        /// <summary>
        /// Empty slots and the already selected item are ignored, so repeated clicks do not replay
        /// the tween or rebuild the details.
        /// </summary>
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.getkey().Equals(string.Empty))
            {
                return;
            }
            ItemConfigData config = (ItemConfigData)wrapper.getParam();

            if (m_curFoodID == config.getId())
            {
                return;
            }

            setCheck(wrapper);

            setDetails(config);
        }

        /// <summary>
        /// Compose requests go out as the ITEM_COMPOSE_DO notification carrying the selected ID;
        /// this panel does not perform the compose itself.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnCompose))
            {
                ApplicationFacade.getInstance().SendNotification("ITEM_COMPOSE_DO", this.m_curFoodID);
            }
        }

        /// <summary>
        /// Double-click and press events are not used by this panel.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
            
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        

    }
}
