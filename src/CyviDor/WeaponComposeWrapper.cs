/*
 * Shows the weapons the player's career can compose in a scrolling grid, along with the selected
 * weapon's icon, name, quality frame and compose cost. onInitWrapper builds the candidate list
 * once from config data and creates the grid buttons, collecting them into m_mySelectList. reset
 * sorts the candidates and fills the buttons in order. A button click runs onSelectItem, which
 * marks the button and calls setDetails; setDetails stores the item on the compose button and
 * calls updateNeed for the cost and NPC mood. isEnterState, toggled by enterWeaponCompose and
 * leaveWeaponCompose, decides whether NPC behaviour and the compose button's enabled state are
 * updated.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.item;


namespace CyviDor
{
    public class WeaponComposeWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIWrapper m_LeftContainer;

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;

        /// <summary>
        /// Buttons from every grid row, in creation order; index i is filled from
        /// m_FinalCompareList[i] by initWeaponList.
        /// </summary>
        protected List<WeaponComposeItemWrapper> m_mySelectList;
        public ButtonHookWrapper m_targetHook;
        public UIDragHookWrapper m_targetImageHook;

        public static int PER_LINE_COUNT = 4;

        public UIWrapper m_DetailsContaner;
        public UIWrapper m_enhanceContainer;
        public List<TextFieldWrapper> m_attriList;
        public UIWrapper m_buffContainer;
        public TextFieldWrapper m_buffTxt;
        public FoodComItemWrapper m_weaponChipItemWrapper;

        public UIImageButtonWrapper m_btnCompose;


        /// <summary>
        /// Weapons matching the player's career, built once in onInitWrapper; resetList sorts it in
        /// place, so its order changes after the first reset.
        /// </summary>
        private List<ItemConfigData> m_WeaponConfigList;

        /// <summary>
        /// Id of the weapon shown in the detail area; 0 means none, which lets refreshWeaponList
        /// pick the first filled button.
        /// </summary>
        protected int m_curWeaponID;

        public UISpriteWrapper m_zhezhaoSP;
        public UIRoleRenderHookWrapper m_npcAvater;

        public UIHookWrapper m_itemHookCenter;

        [HideInInspector]
        public UIAtlas m_atlas = null;

        public UIAtlas m_iconatlas;

        /// <summary>
        /// Set only between enterWeaponCompose and leaveWeaponCompose; while false,
        /// judgeNPCComposeBehavior changes nothing.
        /// </summary>
        [HideInInspector]
        public bool isEnterState = false;

        /// <summary>
        /// Uniform scales for the target and result icons; setCareerScale picks SCALE_1 to SCALE_3
        /// for careers 1 to 3 and SCALE_DEFAULT for any other career.
        /// </summary>
        public float SCALE_DEFAULT = 0.8f;
        public float SCALE_1 = 1f;
        public float SCALE_2 = 0.8f;
        public float SCALE_3 = 0.8f;

        /// <summary>
        /// Releases child wrappers through UIWrapperHelper and nulls each reference, so later calls
        /// on this instance find null fields.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            m_atlas = null;
            m_iconatlas = null;

            UIWrapperHelper.instance.dispose(m_buffTxt, false, destroy,true);
            m_buffTxt = null;
            UIWrapperHelper.instance.dispose(m_attriList, false, destroy,true);
            m_attriList = null;

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy,true);
            m_mySelectList = null;


            UIWrapperHelper.instance.dispose(m_attriList, false, destroy,true);
            m_attriList = null;
            UIWrapperHelper.instance.dispose(m_LeftContainer, false, destroy,true);
            m_LeftContainer = null;
          
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy,true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy,true);
            m_ScrollWrapper = null;

            UIWrapperHelper.instance.dispose(m_DetailsContaner, false, destroy, true);
            m_DetailsContaner = null;
            UIWrapperHelper.instance.dispose(m_targetImageHook, false, destroy,true);
            m_targetImageHook = null;
            UIWrapperHelper.instance.dispose(m_targetHook, false, destroy,true);
            m_targetHook = null;
            
            UIWrapperHelper.instance.dispose(m_weaponChipItemWrapper, false, destroy,true);
            m_weaponChipItemWrapper = null;

            UIWrapperHelper.instance.dispose(m_btnCompose, false, destroy, true);
            m_btnCompose = null;

            UIWrapperHelper.instance.dispose(m_zhezhaoSP, false, destroy, true);
            m_zhezhaoSP = null;

            UIWrapperHelper.instance.dispose(m_npcAvater, false, destroy, true);
            m_npcAvater = null;

            UIWrapperHelper.instance.dispose(m_itemHookCenter, false, destroy, true);
            m_itemHookCenter = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            m_mySelectList = new List<WeaponComposeItemWrapper>();

            // The compose click is routed back to onUIButtonWrapperClick through this listener.
            this.m_btnCompose.addListener(this);

            // The result icon stays hidden until expoDoWeaponCompose shows it.
            hideWeaponResultItem();

            m_WeaponConfigList = new List<ItemConfigData>();
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            // With no role data, the list stays empty and no grid rows or buttons are created.
            if(null == role)
            {
                return;
            }
            int myCareer = role.getCareer();
            Dictionary<int, BaseConfigData> weaponConfigArr = ConfigDataManagerCenter.getInstance().getDataArray(32);
            if(null == weaponConfigArr)
            {
                return;
            }
            // A weapon is kept only if its item function type is 5, its weapon config's career
            // matches the player's, and its extra value is non-zero.
            foreach (int weaponConfigid in weaponConfigArr.Keys)
            {
                ItemConfigData t = (ItemConfigData)weaponConfigArr[weaponConfigid];
                if (t.getFuncType() != 5)
                {
                    continue;
                }

                WeaponConfigData w =  ConfigDataManagerCenter.getInstance().getData(48, weaponConfigid) as WeaponConfigData;
                if(w.getCareer() != myCareer)
                {
                    continue;
                }

                if(t.getExtra()==0)
                {
                    continue;
                }



                m_WeaponConfigList.Add(t);
            }

            // count / PER_LINE_COUNT + 1 rows are created because the loop is inclusive. For
            // example, 9 weapons with 4 per line give 2 + 1 = 3 rows, and integer division gives 8
            // weapons 3 rows as well.
            int dyc_page = m_WeaponConfigList.Count / PER_LINE_COUNT;

            for (int p = 0; p <= dyc_page; p++) {
            WeaponContainerTemplete dyc = null;
            GameObject gituyi = null;
            gituyi = m_MyGrid.createItem();
            dyc = gituyi.GetComponent<WeaponContainerTemplete>();

            // Each grid button is wired to this panel under the "bagitem" key, its selection
            // marker is hidden, and it is reset before it is added to m_mySelectList.
            foreach (WeaponComposeItemWrapper btn in dyc.m_bagList)
            {
                btn.m_weaponView = this;
                btn.addListener(this);
                btn.buttonKey = "bagitem";
                btn.m_userWrapper.hide();
                btn.reset();
                // Passes the drag hook's current y position as its parameter.
                btn.m_dragHookWrapper.setParam(btn.m_dragHookWrapper.y);
                this.m_mySelectList.Add(btn);
            }
            }

            setCareerScale();

        }

        /// <summary>
        /// Applies the same scale on all three axes to both the target drag hook and the result
        /// hook, so their icons match in size.
        /// </summary>
        private void setCareerScale()
        {
            RoleData role = AppCC.instance.myPlayerController.getRoleData();
            if (null == role)
            {
                return;
            }
            int myCareer = role.getCareer();
            if (1 == myCareer)
            {
                m_targetHook.m_dragHookWrapper.scaleX = SCALE_1;
                m_targetHook.m_dragHookWrapper.scaleY = SCALE_1;
                m_targetHook.m_dragHookWrapper.scaleZ = SCALE_1;

                m_itemHookCenter.scaleX = SCALE_1;
                m_itemHookCenter.scaleY = SCALE_1;
                m_itemHookCenter.scaleZ = SCALE_1;
                 
            }
            else if (2 == myCareer)
            {
                m_targetHook.m_dragHookWrapper.scaleX = SCALE_2;
                m_targetHook.m_dragHookWrapper.scaleY = SCALE_2;
                m_targetHook.m_dragHookWrapper.scaleZ = SCALE_2;
                m_itemHookCenter.scaleX = SCALE_2;
                m_itemHookCenter.scaleY = SCALE_2;
                m_itemHookCenter.scaleZ = SCALE_2;
            }
            else if (3 == myCareer)
            {
                m_targetHook.m_dragHookWrapper.scaleX = SCALE_3;
                m_targetHook.m_dragHookWrapper.scaleY = SCALE_3;
                m_targetHook.m_dragHookWrapper.scaleZ = SCALE_3;
                m_itemHookCenter.scaleX = SCALE_3;
                m_itemHookCenter.scaleY = SCALE_3;
                m_itemHookCenter.scaleZ = SCALE_3;
            }
            else
            {
                m_targetHook.m_dragHookWrapper.scaleX = SCALE_DEFAULT;
                m_targetHook.m_dragHookWrapper.scaleY = SCALE_DEFAULT;
                m_targetHook.m_dragHookWrapper.scaleZ = SCALE_DEFAULT;
                m_itemHookCenter.scaleX = SCALE_DEFAULT;
                m_itemHookCenter.scaleY = SCALE_DEFAULT;
                m_itemHookCenter.scaleZ = SCALE_DEFAULT;
            }
        }

        /// <summary>
        /// Uses the weapon's own UI rotation when its config asks for one; otherwise it uses the
        /// career default. Only the z Euler angle is replaced, and x and y are kept.
        /// </summary>
        protected void setCareerRotation(Transform trans, WeaponConfigData weaponConfig)
        {
            float rotation = 0.0f;
            if (weaponConfig.getNeedModifyUIRotation())
            {
                rotation = weaponConfig.getUIRotation();
            }
            else
            {
                rotation = ConfigDataManagerCenter
                    .getCareerDefaultUIRotation(ApplicationControllerCenter.getInstance()
                    .myPlayerApplicationController().getMyCareer());
            }
            Vector3 ve = trans.localEulerAngles;
            ve.z = rotation;
            trans.localEulerAngles = ve;
          }


        /// <summary>
        /// Passes Y's quality before X's, which reverses the argument order of the comparison used
        /// by resetList's sort.
        /// </summary>
        private int Compare(ItemConfigData itemX, ItemConfigData itemY)
        {
            WeaponConfigData wX = ConfigDataManagerCenter.getWeaponConfig(itemX.getID());
            WeaponConfigData wY = ConfigDataManagerCenter.getWeaponConfig(itemY.getID());

          
          return UtilityFunction.compareInt(wY.getQuality(),wX.getQuality());

        }

        private List<ItemConfigData> m_canCompareList;
        private List<ItemConfigData> m_canNotCompareList;

        private List<ItemConfigData> m_FinalCompareList;


        /// <summary>
        /// Copies the final ordered configs into the buttons by index. Buttons beyond the list's
        /// length are not touched here.
        /// </summary>
        private void initWeaponList()
        {

          
            for (int i = 0; i < m_FinalCompareList.Count; i++)
            {
                ItemConfigData weaponConfig = m_FinalCompareList[i];

                WeaponComposeItemWrapper weaponComposeItemWrapper = m_mySelectList[i];
                weaponComposeItemWrapper.setDetails(weaponConfig);
                
            }
            m_ScrollWrapper.scrollToTop();
        }

        public void startDoWeaponCompose()
        {
        }

        /// <summary>
        /// Shows the composed weapon in the centre hook. The sprite colour is restored before the
        /// icon of m_curWeaponID is loaded and rotated to match the target icon.
        /// </summary>
        public void expoDoWeaponCompose()
        {
            showWeaponResultItem();
            UIUtility.recoverColorUISprite(m_itemHookCenter.sprite);
            m_itemHookCenter.setHookData("Icon/weapon/WeaponIconCareer", m_curWeaponID.ToString(), 1);
            setCareerRotation(m_itemHookCenter.transform,ConfigDataManagerCenter.getInstance().getData(48, m_curWeaponID) as WeaponConfigData);
        }

        public void enterWeaponCompose()
        {
            isEnterState = true;
            //npc进入武器合成状态
            judgeNPCComposeBehavior();
            
        }

        /// <summary>
        /// Rebuilding the list and clearing m_curWeaponID means the next refreshWeaponList selects
        /// the first filled button.
        /// </summary>
        public void reset()
        {
            resetList();
            m_curWeaponID = 0;
        }
        public void leaveWeaponCompose()
        {
            isEnterState = false ;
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

        /// <summary>
        /// The three lists are reused across calls and cleared rather than reallocated. The
        /// quality-sorted weapons are split by canWeaponComposeBy, and composable ones are placed
        /// ahead of the rest, each group keeping its sorted order.
        /// </summary>
        void resetList() {

            m_ScrollWrapper.scrollToTop();

            m_WeaponConfigList.Sort(new System.Comparison<ItemConfigData>(Compare));

            if (m_canCompareList == null)
            {
                m_canCompareList = new List<ItemConfigData>();
            }
            else
            {
                m_canCompareList.Clear();
            }


            if (m_canNotCompareList == null)
            {
                m_canNotCompareList = new List<ItemConfigData>();
            }
            else
            {
                m_canNotCompareList.Clear();
            }

            if (m_FinalCompareList == null)
            {
                m_FinalCompareList = new List<ItemConfigData>();
            }
            else
            {
                m_FinalCompareList.Clear();
            }



            foreach (ItemConfigData config in m_WeaponConfigList)
            {
                
                bool canCompose = AppCC.instance.uiController.canWeaponComposeBy(config.getId());

                
                if (canCompose)
                {
                    m_canCompareList.Add(config);
                }
                else
                {
                    m_canNotCompareList.Add(config);
                }

            }

            foreach (var config in m_canCompareList)
            {
                m_FinalCompareList.Add(config);
            }

            foreach (var config in m_canNotCompareList)
            {
                m_FinalCompareList.Add(config);
            }
        
            initWeaponList();
        }



        /// <summary>
        /// Reloads each filled button's item config from its weapon id. The first filled button
        /// supplies m_curWeaponID if none is set, and the current weapon is then reselected so the
        /// detail area and cost refresh.
        /// </summary>
        public void refreshWeaponList()
        {

            foreach (WeaponComposeItemWrapper btn in this.m_mySelectList)
            {
                if(btn.m_config==null)
                {
                    continue;
                }

                WeaponConfigData weaponConfig = btn.m_config;

                ItemConfigData itemConfig = ConfigDataManagerCenter.getInstance().getData(32, weaponConfig.getId()) as ItemConfigData;
                btn.setDetails(itemConfig);
                if(m_curWeaponID == 0)
                {
                    m_curWeaponID = weaponConfig.getId();
                }

            }

            if (m_curWeaponID != 0)
            {
                onSelectItem(m_curWeaponID);
            }
        }

         /// <summary>
         /// Fills the target hook with the weapon's icon, name and a quality sprite built from
         /// "quality-" and the quality value. It hides every attribute label and the buff box, and
         /// stores the item config on the compose button, where updateNeed and the compose click
         /// read it back.
         /// </summary>
         void setDetails(int id)
         {
          

            m_curWeaponID = id;
            WeaponConfigData weaponConfig = ConfigDataManagerCenter.getInstance().getData(48, m_curWeaponID) as WeaponConfigData;
           
            m_targetHook.setHookData("Icon/weapon/WeaponIconCareer", weaponConfig.getId().ToString(), 1);
            m_targetHook.m_labelTxt.text = weaponConfig.getHtmName();
            m_targetHook.m_bgSP.spriteName = StringUtils.combine("quality-", weaponConfig.getQuality());
            setCareerRotation(m_targetImageHook.transform,weaponConfig);

            //属性
           foreach(TextFieldWrapper attri in this.m_attriList)
           {
                attri.hide();
           }

            m_buffContainer.hide();


            ItemConfigData item = ConfigDataManagerCenter.getInstance().getData(32, m_curWeaponID) as ItemConfigData;

            m_btnCompose.setParam(item);
            //consume
            this.updateNeed();
           
        }

        /// <summary>
        /// Cached by updateNeed so that judgeNPCComposeBehavior, including the call from
        /// enterWeaponCompose, can use the last known cost check.
        /// </summary>
        private bool isComposeSatisify = false;
        /// <summary>
        /// Checks the item's compose consume for one unit, then shows the first consume entry as a
        /// chip item, with its key as the item id and its value as the count. Requires setDetails
        /// to have set the compose button's parameter.
        /// </summary>
        public void updateNeed()
        {
            ItemConfigData item = (ItemConfigData)m_btnCompose.getParam();

            this.isComposeSatisify = ConsumeUtility.isConsumeSatisfy(item.getDiamondComposeConsume(), 1);
                    

            KeyValueVO VO = ConsumeUtility.getComsumeListFirstVO(item.getDiamondComposeConsume(), 1);
                   
            ItemConfigData configChip = ConfigDataManagerCenter.getItemConfig(VO.m_key);
                                   
            m_weaponChipItemWrapper.setDetails(configChip, VO.m_value);
            judgeNPCComposeBehavior();
        }

        private void judgeNPCComposeBehavior()
        {
            // Outside the compose state nothing changes, so the compose button keeps whatever
            // enabled state it last had.
            if (isEnterState)
            {
                if (isComposeSatisify)
                {
                    //npc表情调整，碎片币足够状态
                    m_npcAvater.setRoleDefaultBehavior(926);
                    m_npcAvater.playRoleBehavior(927, true);
                    m_btnCompose.isEnabled = true;
                    return;
                }
                else
                {
                    //npc表情调整，碎片币不 足够状态
                    m_npcAvater.setRoleDefaultBehavior(917);
                    m_npcAvater.playRoleBehavior(924, true);
                    m_btnCompose.isEnabled = false;
                }
            }
        }

        /// <summary>
        /// Shows the selection marker only on buttons whose config id equals itemID; empty buttons
        /// are always unmarked.
        /// </summary>
        void setCheck(int itemID)
        {

            foreach (WeaponComposeItemWrapper butt in m_mySelectList)
            {
                if (butt.m_config != null && butt.m_config.getId() == itemID)
                {
                    butt.m_userWrapper.show();
                }
                else
                {
                    butt.m_userWrapper.hide();
                }
            }
        }


        void onSelectItem(int id)
        {
            setCheck(id);
            setDetails(id);
        }

        #region IUIWrapperEventListener implementation

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("bagitem"))
            {
                WeaponComposeItemWrapper container = (WeaponComposeItemWrapper)wrapper;

                // An empty grid slot ignores clicks and plays no sound.
                if (container.m_config == null)
                {
                    return;
                }


                ApplicationControllerCenter
                    .getInstance()
                    .audioApplicationController()
                    .playUISound(GameCommonRes.instance.audioId_uiItemSelect, false, false);

                onSelectItem(container.m_config.getId());
             }
            else if (wrapper.Equals(m_btnCompose))
            {
                // The item was stored by setDetails; its id is sent as the compose request.
                ItemConfigData item = (ItemConfigData)m_btnCompose.getParam();

              
             
                ApplicationFacade.getInstance().SendNotification("ITEM_COMPOSE_DO", item.getID());

             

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
