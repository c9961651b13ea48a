/*
 * Builds and drives a compose panel. At init it collects item configs with func type 11 and a
 * non-zero diamond compose cost, sorts them by quality, and fills grid rows with
 * NPetExchangeTemplete entries, each tagged with a type value from a constant config list. Every
 * entry's button hooks go into one flat selection list. Clicking a hook selects its item id, which
 * loads the name, attribute rows, stone slots and model preview, then updateNeed checks whether
 * the cost is met. That result enables the compose button and picks the NPC avatar's behaviors
 * only while isEnterState is set, and pressing compose sends ITEM_COMPOSE_DO with the item id.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;
namespace CyviDor
{
    /// <summary>
    /// Grid row whose only duty here is disposing of its entry list.
    /// </summary>
    public class NPetComposeContain : UIWrapper
    {
        public List<NPetExchangeTemplete> m_bagList;

        protected override void onInitWrapper()
        {
            
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_bagList, false, destroy);
        }
    }
    public class NPetComposeWrapper : UIWrapper, IUIButtonWrapperEventListener, IButtonHookWrapperEventListenr
    {
        public UIWrapper m_LeftContainer;
        public UIScrollItemGridWrapper m_MyGrid;

        public static int PER_LINE_COUNT = 4;
        

        public UIScrollViewWrapper m_ScrollWrapper;

        /// <summary>
        /// m_exchangeList holds every entry created at init, including hidden ones of type 0.
        /// m_mySelectList flattens all their hooks, and refreshWeaponList and setCheck walk it,
        /// reading each hook's item id from its label parameter.
        /// </summary>
        protected List<NPetComposeContain> m_composeContainList;
        protected List<NPetExchangeTemplete> m_exchangeList;
        protected List<ButtonHookWrapper> m_mySelectList;


        public UIRenderHookWrapper m_targetHook;

        public UIWrapper m_DetailsContaner;
        public UILabelWrapper m_petNameLabel;
        public List<TextFieldWrapper> m_attriList;

        //weaponChip
        public FoodComItemWrapper m_weaponChipItemWrapper;
        public UIImageButtonWrapper m_btnCompose;
        public List<UIWrapper> m_diamondList;

        /// <summary>
        /// Built once in onInitWrapper, sorted with Compare, and passed whole to each typed entry
        /// by initWeaponList.
        /// </summary>
        private List<ItemConfigData> m_WeaponConfigList;


        /// <summary>
        /// 0 means nothing is chosen; refreshWeaponList then takes a hook's id, and reset sets it
        /// back to 0.
        /// </summary>
        protected int m_curWeaponID;

        public UISpriteWrapper m_zhezhaoSP;
        public UIRoleRenderHookWrapper m_npcAvater;
        public UIRenderHookWrapper m_itemHookCenter;

        /// <summary>
        /// While false, judgeNPCComposeBehavior changes neither the avatar nor the compose button's
        /// enabled state.
        /// </summary>
        [HideInInspector]
        public bool isEnterState;

        /// <summary>
        /// Result of the last updateNeed check, read by judgeNPCComposeBehavior.
        /// </summary>
        private bool isComposeSatisify;

        #region UI Handle

        public NPetComposeWrapper()
        {
           
        }
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_attriList, false, destroy);
            m_attriList = null;

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_diamondList, false, destroy);
            m_diamondList = null;

            UIWrapperHelper.instance.dispose(m_LeftContainer, false, destroy);
            m_LeftContainer = null;


            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;


            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;

            
            UIWrapperHelper.instance.dispose(m_DetailsContaner, false, destroy);
            m_DetailsContaner = null; 

            UIWrapperHelper.instance.dispose(m_targetHook, false, destroy);
            m_targetHook = null;

            UIWrapperHelper.instance.dispose(m_weaponChipItemWrapper, false, destroy);
            m_weaponChipItemWrapper = null;

            UIWrapperHelper.instance.dispose(m_btnCompose, false, destroy);
            m_btnCompose = null;

            UIWrapperHelper.instance.dispose(m_zhezhaoSP, false, destroy);
            m_zhezhaoSP = null;

            UIWrapperHelper.instance.dispose(m_npcAvater, false, destroy);
            m_npcAvater = null;

            UIWrapperHelper.instance.dispose(m_itemHookCenter, false, destroy);
            m_itemHookCenter = null;



        }
        
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_exchangeList = (new List<NPetExchangeTemplete>());
            m_composeContainList = (new List<NPetComposeContain>());

            m_mySelectList = new List<ButtonHookWrapper>();


            m_btnCompose.addListener(this);

            hideWeaponResultItem();



            // 获取武器碎片 构造武器碎片列表


            
            m_WeaponConfigList = new List<ItemConfigData>();
            // If the item table is missing, init stops here and leaves the grid and entry lists
            // empty.
            var weaponCD = ConfigDataManagerCenter.getInstance().getDataArray(32);

          
            
            if ( weaponCD == null)
            {
                return;
            }

            foreach (int key in weaponCD.Keys)
            {
                var itemData = (ItemConfigData)weaponCD[key];

                // Only items with func type 11 and a non-zero diamond compose cost are kept.
                if (itemData.getFuncType() != 11)
                {
                    continue;
                }

                if (itemData.getDiamondComposeConsume() == 0)
                {
                    continue;
                }

                m_WeaponConfigList.Add(itemData);
            }

            m_WeaponConfigList.Sort(Compare);
            
           

            /*~~ 添加武器碎片 ~~*/
            ConstConfigData ccd = ConfigDataManagerCenter.getConstConfig(69);

            // Without this constant config no rows are created, although the weapon list is
            // already built.
            if (ccd == null)
            {
                return;
            }

            m_typeList = ccd.getValueList();

            int count = 0;

            // Rounds up: 5 type values give count 3, and 4 give count 2.
            if (m_typeList.Count % 2 == 0)
            {
                count = m_typeList.Count / 2;
            }
            else
            {
                count = m_typeList.Count / 2 + 1;
            }

            // The loop runs while i is at most count, so 5 types make rows 0 to 3. curIndex = i*2
            // + j maps row i, entry j to a type index; for example, row 1, entry 1 takes index 3.
            for (int i = 0; i <= count; i++)
            {
                NPetComposeContain wrapper = null;
                GameObject itemGO = null;

                itemGO = m_MyGrid.createItem();
                wrapper = itemGO.GetComponent<NPetComposeContain>();
                m_composeContainList.Add(wrapper);


                for (int j = 0; j < wrapper.m_bagList.Count; j++)
                {
                    NPetExchangeTemplete btnHook = wrapper.m_bagList[j];
                    int curIndex = i * 2 + j;

                    if (curIndex >= m_typeList.Count)
                    {
                        // Entries past the end of the type list are hidden and given type 0, which
                        // initWeaponList skips.
                        btnHook.hide();
                        btnHook.setAttrType(0);
                    }
                    else
                    {
                        btnHook.show();
                        int curType = m_typeList[curIndex];
                        btnHook.setAttrType(curType);
                    }

                    
                    // Hidden entries are added as well, so later loops over this list must skip
                    // type 0.
                    m_exchangeList.Add(btnHook);
                }
            }

            /*~~ END ~~*/


            foreach (NPetExchangeTemplete bag in m_exchangeList)
            {
                foreach (ButtonHookWrapper btn in bag.m_bagList)
                {
                    // Each hook is tagged "bagitem", the key that onClickHookWrapper checks. Its
                    // selection marker starts hidden and its label parameter starts at 0, which
                    // click handling treats as empty.
                    btn.addListener(this);

                    btn.buttonKey = "bagitem";
                    btn.m_selectFilter.hide();

                    btn.m_labelTxt.setParam(0);
                    m_mySelectList.Add(btn);
                }
            }

            
        }

        private void resetWrapper(ButtonHookWrapper btnHook)
        {
            //reset the look
            btnHook.reset();
            btnHook.m_userWrapper.hide();
            btnHook.m_selectFilter.hide();
            btnHook.m_bgSP.hide();
            btnHook.m_labelTxt.hide();
        }

        #endregion

        #region Logic Handle
        /// <summary>
        /// Re-fetches both configs by id and compares Y's quality against X's, reversing the order
        /// that comparing X against Y would give.
        /// </summary>
        private int Compare(ItemConfigData itemX, ItemConfigData itemY)
        {
            ItemConfigData cdX = ConfigDataManagerCenter.getItemConfig(itemX.getID());
            ItemConfigData cdY = ConfigDataManagerCenter.getItemConfig(itemY.getID());

            return UtilityFunction.compareInt(cdY.getQuality(), cdX.getQuality());
        }

        /// <summary>
        /// Type 0 marks hidden padding entries; every other entry receives its type together with
        /// the whole sorted config list.
        /// </summary>
        private void initWeaponList()
        {
            foreach (var bag in m_exchangeList)
            {
                int index = bag.getAttrType();
                if (index == 0)
                {
                    continue;
                }

                bag.setComposeDetails(index, m_WeaponConfigList);
            }

            m_ScrollWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Shows the hook's user marker only when the item's diamond compose cost is met at
        /// quantity 1; an unknown id, including 0 from an empty hook, hides it.
        /// </summary>
        private void setNPetDetails(ButtonHookWrapper wrapper, int itemid)
        {            
            ItemConfigData cdLeft = ConfigDataManagerCenter.getItemConfig(itemid);

            if (null == cdLeft)
            {
                wrapper.m_userWrapper.hide();
                return;
            }

            bool ismap = ConsumeUtility.isConsumeSatisfy(cdLeft.getDiamondComposeConsume(), 1);
            if(ismap)
            {
                wrapper.m_userWrapper.show();
            }
            else
            {
                wrapper.m_userWrapper.hide();
            }
        }  

        public void startDoWeaponCompose()
        {
        }

        /// <summary>
        /// Renders the model of the current pet config into the center hook, so m_curWeaponID must
        /// already be set by setDetails.
        /// </summary>
        public void expoDoWeaponCompose()
        {
            showWeaponResultItem();

            NPetConfigData cdData = ConfigDataManagerCenter.getInstance().getData(194,m_curWeaponID) as NPetConfigData;
                        
            AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(cdData.getConfigID(1),m_itemHookCenter,917);
            m_itemHookCenter.setParam(m_curWeaponID);
        }

        public void enterWeaponCompose()
        {
            // The flag is set before judging so the avatar and compose button reflect the last
            // updateNeed result.
            isEnterState = true;
            judgeNPCComposeBehavior();
            
        }

        /// <summary>
        /// Clears the chosen id and both preview parameters after the entries are refilled, so the
        /// next refreshWeaponList picks a hook's id again.
        /// </summary>
        public void reset()
        {
            resetList();
            m_curWeaponID = 0;
            m_targetHook.setParam(0);
            m_itemHookCenter.setParam(0);
        }

        public void leaveWeaponCompose()
        {
            // Clearing the flag stops later updateNeed calls from changing the avatar, which is
            // set to behavior 932 both as default and as current.
            isEnterState = false;
            m_npcAvater.setRoleDefaultBehavior(932);
            m_npcAvater.playRoleBehavior(932, false);
            
        }

        public void hideWeaponResultItem()
        {
            m_itemHookCenter.hide();
        }

        public void showWeaponResultItem()
        {
            m_itemHookCenter.show();
        }

      
        private void resetList()
        {
            m_ScrollWrapper.scrollToTop(true);
            initWeaponList();
        }

        /// <summary>
        /// Re-checks each hook's marker, then reselects the current item. If none is chosen, the
        /// first non-zero id met is kept; for example, hook ids 0, 8, 9 give 8.
        /// </summary>
        public void refreshWeaponList()
        {
            foreach (var btn in m_mySelectList)
            {
                int id = (int)btn.m_labelTxt.getParam();
                setNPetDetails(btn, id);

                //refresh the current weaponid
                if (m_curWeaponID == 0)
                {
                    m_curWeaponID = id;
                }
            }

            onSelectItem(m_curWeaponID);
        }


        #region Compose Logic
        /// <summary>
        /// Builds a preview ClientItem from the pet config's initial values so the item controller
        /// can compute attributes; info is created once and reused on every selection.
        /// </summary>
        private void setDetails(int baseid)
        {
            m_curWeaponID = baseid;
            if (null == info)
            {
                info = new ClientItem();
            }
            ItemConfigData itemData = ConfigDataManagerCenter.getItemConfig(baseid);
            NPetConfigData petData = ConfigDataManagerCenter.getInstance().getData(194, baseid) as NPetConfigData;
            // The level is looked up from the enhance id and the initial exp, not read from the
            // pet config.
            NPetEnhanceConfigData enhanceCD = ConfigDataManagerCenter.getConfigByExp(petData.getEnhanceID(), petData.getInitEnhanceExp());
            info.base_id = baseid;
            info.pet_exp = petData.getInitEnhanceExp();
            info.pet_lv = enhanceCD.getLevel();
            info.pet_rank = petData.getInitRank();
            info.pet_star = petData.getInitStar();
            info.pet_luck = 0;

            m_petNameLabel.text = itemData.getPetHtmlName(1);

            // All rows are hidden first so a pet with fewer attributes leaves no stale rows;
            // attributes beyond the row count are dropped by the break below.
            foreach (var tf in m_attriList)
            {
                tf.hide();
            }
            int index = 0;
            var attriDict = AppCC.instance.itemController.getNPetAddOnBy(info);
            foreach (int key in attriDict.Keys)
            {
                if (index >= m_attriList.Count)
                {
                    break;
                }

                int value = attriDict[key];
                TextFieldWrapper wrapper = m_attriList[index];

                // The icon sprite name is built from the icon_pkAttr_ prefix and the attribute
                // key.
                wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", key);
                wrapper.m_label.text = ConfigDataManagerCenter.getPkAttriName(key);

                string valueStr = ConfigDataUtility.getPkAttrValueStrWithouTitle(key, value, "f1");
                wrapper.m_content.text = valueStr;
                wrapper.show();
                index++;
            }

            foreach (var wrapper in m_diamondList)
            {
                wrapper.hide();
            }
            // Shows as many diamond slots as the stone count, capped by the list size; for
            // example, a count of 3 with 5 slots shows the first 3.
            for (int i = 0; i < petData.getStoneCount(); i++)
            {
                if (i >= m_diamondList.Count)
                {
                    break;
                }

                UIWrapper wrapper = m_diamondList[i];
                wrapper.show();
                
            }


            AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(petData.getConfigID(1), m_targetHook, 917);
            m_targetHook.setParam(baseid);
            // The button carries the item config that updateNeed and the compose click read back,
            // so setDetails must run before either of them.
            m_btnCompose.setParam(itemData);
            updateNeed();
        }

        /// <summary>
        /// Checks the diamond compose cost at quantity 1 and shows the first cost entry on the chip
        /// item, its key used as an item id and its value as the amount. It then updates the avatar
        /// and the compose button.
        /// </summary>
        public void updateNeed()
        {
            ItemConfigData cdData = (ItemConfigData)m_btnCompose.getParam();

            isComposeSatisify = ConsumeUtility.isConsumeSatisfy(cdData.getDiamondComposeConsume(), 1);
            KeyValueVO kvo = ConsumeUtility.getComsumeListFirstVO(cdData.getDiamondComposeConsume(), 1);
            ItemConfigData itemCD = ConfigDataManagerCenter.getItemConfig(kvo.m_key);

            m_weaponChipItemWrapper.setDetails(itemCD, kvo.m_value);

            judgeNPCComposeBehavior();
        }

        private void judgeNPCComposeBehavior()
        {
            // Outside the entered state nothing changes; enterWeaponCompose reapplies the stored
            // result later.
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
        #endregion
        /// <summary>
        /// Shows the select filter on every hook whose label parameter equals the id, so duplicate
        /// ids are all marked.
        /// </summary>
        private void setCheck(int itemID)
        {
            foreach (var wrapper in m_mySelectList)
            {
                int id = (int)wrapper.m_labelTxt.getParam();
                if (id == itemID)
                {
                    wrapper.m_selectFilter.show();
                }
                else
                {
                    wrapper.m_selectFilter.hide();
                }
            }
        }


        private void onSelectItem(int id)
        {
            setCheck(id);
            setDetails(id);
        }


        #endregion

        #region Event Handle
        public void onClickHookWrapper(ButtonHookWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("bagitem"))
            {
                int itemid = (int)wrapper.m_labelTxt.getParam();
                // Id 0 marks an empty hook, so clicking it plays no sound and changes nothing.
                if (0 == itemid)
                {
                    return;
                }
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect,false,false);
                //选中某个item
                onSelectItem(itemid);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnCompose))
            {
                // Sends the config id of the item last loaded by setDetails.
                ItemConfigData cdData = (ItemConfigData)m_btnCompose.getParam();
                //确认合成

                ApplicationFacade.getInstance().SendNotification("ITEM_COMPOSE_DO", cdData.getID());
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion


        /// <summary>
        /// Type values from constant config 69, read at init; grid index i*2+j takes the value at
        /// that position.
        /// </summary>
        private List<int> m_typeList;
        /// <summary>
        /// Preview item reused for attribute lookups and created lazily by setDetails.
        /// </summary>
        private ClientItem info;
    }
}
