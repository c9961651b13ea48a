/*
 * Shows a tip popup for a numeric resource or an item id. setContent first hides every optional
 * section, then fills the sections that the id range and item function type call for. It gathers
 * acquisition path ids into m_realPathList, and setPathState decides whether the path area is
 * visible. It then fills the path buttons in order. Clicking a button stores its path id and asks
 * for all windows to hide. When they have hidden, the path is sent as a TRY_FIND_PATH
 * notification.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    class PopItemView : PopInfoBaseWrapper, IUIButtonWrapperEventListener
    {
        public UIWrapper m_itemContain;
        public ButtonHookWrapper m_ItemHookWrapper;
        public TextFieldWrapper m_myItemCountTxt;
        public TextFieldWrapper m_myNumCountTxt;
        public TextFieldWrapper m_weaponBuffTxt;
        public TextFieldWrapper m_weaponAttrTxt;
        //称谓属性加成
        public UILabelWrapper m_attrTxt;
        //添加衣服称号相关属性
        public TextFieldWrapper m_dallTxt;
        /**路径容器*/
        public UIWrapper m_pathContainer;
        /// <summary>
        /// Path buttons are filled in list order by setPathState. The list size caps how many paths
        /// can show.
        /// </summary>
        public List<UIImageButtonWrapper> m_pathList;
        /**品级标签框*/
        public UISpriteWrapper m_qualitySP;

        //属性容器
        public UIWrapper m_attrCon;
        //属性集合
        public List<TextFieldWrapper> m_attrList;
        
        /// <summary>
        /// A value of -1 means no path is waiting. Only values above 0 are sent after the windows
        /// hide.
        /// </summary>
        private int m_cachedPathId = -1;

        /**是否单人副本开启的背包*/
        private List<PathConfigData> m_singleOpenCopyBagID;
        //真实的路径list
        private List<int> m_realPathList;

        private int m_key;

        public PopItemView() { }

        public static int PET_TAO_ZHUANG_SHOW = -999;
        public override void initData()
        {
            base.initData();
            reset();
            // The popup listens to every path button, so a click arrives at
            // onUIButtonWrapperClick.
            foreach (UIImageButtonWrapper pathBtn in m_pathList)
            {
                pathBtn.addListener(this);
            }

            foreach (TextFieldWrapper attrField in m_attrList)
            {
                // The parsed id sets the icon, sets the label to the attribute name, and is stored
                // as the field's param; setAttrDic later reads the value back from that param.
                int attrId = int.Parse(attrField.name);
                attrField.m_SP.spriteName = StringUtils.combine("icon_pkAttr_",attrId);
                string name = ConfigDataManagerCenter.getPkAttriName(attrId);
                attrField.m_label.text = name;
                attrField.setParam(attrId);
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The param is the path id that setPathState stored on this button. The path is not
            // sent yet, because it has to wait for the hide callback.
            m_cachedPathId = (int)wrapper.getParam();
            AppCC.instance.windowController.hideAllWindowAndFullScreen(onHideAllWindowAndFullScreen);
            ApplicationControllerCenter.getInstance().popUpController.hideAllPopUp();
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        protected void onHideAllWindowAndFullScreen()
        {
            //主界面会关闭所有balloon
            if (m_cachedPathId > 0)
            {
                int destPathId = m_cachedPathId;
                m_cachedPathId = -1;
                ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH", PathVO.createVO(destPathId));
            }
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_itemContain, false, destroy, true);
            m_itemContain = null;

            UIWrapperHelper.instance.dispose(m_ItemHookWrapper, false, destroy, true);
            m_ItemHookWrapper = null;

            UIWrapperHelper.instance.dispose(m_myItemCountTxt, false, destroy, true);
            m_myItemCountTxt = null;

            UIWrapperHelper.instance.dispose(m_attrTxt, false, destroy, true);
            m_attrTxt = null;

            UIWrapperHelper.instance.dispose(m_pathContainer, false, destroy, true);
            m_pathContainer = null;


            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_pathList, false, destroy, true);
            m_pathList = null;
        }

        private void reset()
        {
            // Every optional section is hidden and the count texts emptied, so a new setContent
            // never shows sections left over from a previous item.
            m_itemContain.hide();
            m_ItemHookWrapper.reset();
            m_myItemCountTxt.hide();
            m_myNumCountTxt.hide();
            m_myItemCountTxt.m_content.text = string.Empty;
            m_myNumCountTxt.m_content.text = string.Empty;
            m_pathContainer.hide();
            m_qualitySP.hide();
            m_weaponBuffTxt.hide();
            m_attrTxt.hide();
            m_dallTxt.hide();
            m_attrCon.hide();
        }

        /// <summary>
        /// Every attribute field gets a line. An id missing from addDic shows "+0", and for example
        /// an entry of 5 shows "+5".
        /// </summary>
        public void setAttrDic(Dictionary<int, int> addDic)
        {
            foreach (TextFieldWrapper flagTxt in m_attrList)
            {
                int type = (int) flagTxt.getParam();
                int value = 0;
                if (addDic.ContainsKey(type))
                {
                    value = addDic[type];
                }

                string name = ConfigDataManagerCenter.getPkAttriName(type);

                flagTxt.m_content.text = StringUtils.combine("+", value);
            }
        }

        public override void setContent(object content)
        {
            base.setContent(content);
            reset();
            // Copy-bag candidates start empty for each item. The real path list is reused and
            // cleared so its instance persists.
            m_singleOpenCopyBagID = new List<PathConfigData>();
            if (m_realPathList == null)
                m_realPathList = new List<int>();
            else
            {
                m_realPathList.Clear();
            }

            // content must be a boxed int, because the cast throws on any other type. An id that
            // falls in neither range below leaves the popup as reset left it.
            int key = (int)content;
            m_key = key;
            if (ItemConfigData.isNumRange(key))
            {
                m_itemContain.show();
                //读取语言表中资源数值

               
                LanguageNumAttriConfigData tmpIcd = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigData.Language_Num_Attri_ConfigData, key) as LanguageNumAttriConfigData;
                string numName = tmpIcd != null ? tmpIcd.getValue() : string.Empty;
                string desc = tmpIcd != null ? tmpIcd.getDesc() : string.Empty;
                if (tmpIcd != null)
                {
                    // Numeric resources take their paths from the language config without the
                    // filtering of setPathList; setPathState still skips unknown or unopened paths
                    // when it fills the buttons.
                    m_realPathList.AddRange(tmpIcd.getPaths());
                }
                UIUtility.hookLazyObjectWithWords(key, string.Empty, m_ItemHookWrapper);
                m_ItemHookWrapper.m_labelTxt.text = numName;
                m_ItemHookWrapper.m_Txt.text = desc;

                int count = ConsumeUtility.getMyCountBy(key);
                m_myNumCountTxt.m_content.text = count.ToString();
                m_myNumCountTxt.show();
                m_qualitySP.hide();
                setPathState();
            }
            else if (ItemConfigData.isItemRange(key))
            {
                ItemConfigData icd = ConfigDataManagerCenter.getItemConfig(key);
                NPetConfigData input = CDMC.instance.getData(ConfigDataManagerCenter.ConfigData.NPET_ConfigData, key) as NPetConfigData;
                if (icd == null)
                {
                    // If no item config exists, the method returns with everything still hidden
                    // and no path state applied.
                    return;
                }

                m_itemContain.show();

                UIUtility.hookLazyObjectWithWords(key, string.Empty, m_ItemHookWrapper);
                m_ItemHookWrapper.m_labelTxt.text = icd.getHtmlName(1);
                m_ItemHookWrapper.m_Txt.text = icd.getDesc();
                //获取我的物品
                int count = ConsumeUtility.getMyCountBy(key);
                m_myItemCountTxt.m_content.text = count.ToString();
                m_myItemCountTxt.show();

                // Only one of these type branches runs. Weapons are checked first, then the doll,
                // avatar and diamond function types.
                if (ConfigDataManagerCenter.isWeaponItemRange(key)) //如果是武器，出现buff信息 
                {
                    m_weaponBuffTxt.hide();

                    WeaponConfigData wRq = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigData.Weapon_ConfigData, key) as WeaponConfigData;
                    //先求出武器模型id
                    WeaponTempleteConfigData wtRq = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigData.Weapon_Templete_ConfigData, wRq.getTemplete()) as WeaponTempleteConfigData;
                    m_ItemHookWrapper.m_Txt.text = wRq.getDesc();

                    int buffId = 0;
                    // The buff section appears only when the template exists, its first buff id is
                    // above 0, and that buff's config is found; otherwise it stays hidden.
                    if (wtRq != null)
                    {
                        buffId = wtRq.getFirstBuff();
                    }
                    if (buffId > 0)
                    {
                        WeaponBuffConfigData buffData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigData.Weapon_Buff_ConfigData, buffId) as WeaponBuffConfigData;
                        if (buffData != null)
                        {
                            m_weaponBuffTxt.m_label.text = buffData.getName();
                            m_weaponBuffTxt.m_SP.spriteName = StringUtils.combine("weapon-buff", buffData.getIcon());
                            m_weaponBuffTxt.m_SP.snap();
                            string descStr = WeaponDetailsWrapper.getWeaponBuffDesc(buffData, 1, icd.getQuality(), key);
                            m_weaponBuffTxt.m_content.text = descStr;
                            m_weaponBuffTxt.show();
                        }
                    }
                    m_qualitySP.show();
                    // The quality tag is shown only for weapons, with a sprite name built from
                    // "quality-" and the item quality.
                    m_qualitySP.spriteName = StringUtils.combine("quality-", icd.getQuality());
                }
                else if (icd.getFuncType() == (int)ItemConfigData.FUN_TYPE_WIPE_DOLL)//物品类型梦境
                {
                    m_dallTxt.show();
                    m_dallTxt.m_content.text = StringUtils.combine("x", icd.getExtra());
                    m_dallTxt.m_label.text = icd.getDesc();
                    m_ItemHookWrapper.m_Txt.text = string.Empty;
                }
                else if (icd.getFuncType() == (int)ItemConfigData.FUN_TYPE_AVATAR) //衣服称谓
                {
                    // The attribute bonuses for this avatar item go to setAttrDic, which fills
                    // every field in m_attrList.
                    Dictionary<int, int> addDic = AppCC.instance.uiController.getAvatarAttrDic(key);
                    setAttrDic(addDic);
                    m_attrCon.show();
                }
                else if (icd.getFuncType() == (int)ItemConfigData.FUN_TYPE_DIAMOND)  //vip卡面
                {                   
                    // The diamond cost from the const config and the item id produce the value
                    // string that goes into the common string shown in m_attrTxt.
                    ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(ConfigDataManagerCenter.ConstConfig.VIP_REMOVE_COST_DIAMOND);
                    int cost = constData.getFirstIntValue();
                    m_ItemHookWrapper.m_Txt.text = string.Empty;
                    m_attrTxt.show();
                    int vipType = icd.getFunSubType();
                    int upRemainTimes = icd.getDiamondAddValue();
                    string value = ConfigDataManagerCenter.getTotleDiamondAttrStr(icd.getId(), cost);
                    m_attrTxt.text = LanguageConfig.instance.getCommonString(1577, value);
                }
                // The item's paths are filtered before setPathState, which needs m_realPathList to
                // be complete.
                setPathList(icd);
                setPathState();
           }
        }

        /**
         * @brief 设置路径列表
         * */
        private void setPathList(ItemConfigData config)
        {
            // The path list is built in two passes. The first keeps open, configured paths, with
            // ordinary paths and non-single copy bags added straight away. Single copy bags with a
            // nonzero state are set aside.
            m_singleOpenCopyBagID.Clear();
            List<int> tmpPathList = config.getPathList();
            foreach(int pathId in tmpPathList)
            {
                PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigData.Path_ConfigData, pathId) as PathConfigData;

                if(pathConfig == null)
                {
                    continue;
                }
                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(pathConfig.getSysID());
                if(!isOpen)
                {
                    continue;
                }
                if (pathConfig.getType() != PathConfigData.TYPE_COPY_BAG)
                {
                    m_realPathList.Add(pathId);
                }
                else
                {
                    //添加单人副本背包
                    CopyBagConfigData copyBagConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigData.Copy_Bag_ConfigData, pathConfig.getParam1()) as CopyBagConfigData;
                    if (copyBagConfig == null)
                    {
                        continue;
                    }
                    // A bag type of 1 marks a single copy bag. It is listed only when
                    // getCopyBagState returns a nonzero value.
                    if (copyBagConfig.getBagType() != 1)
                    {
                        m_realPathList.Add(pathId);
                    }
                    else
                    {
                        //单人副本背包
                        int tmp = AppCC.instance.copyController.getCopyBagState((int)pathConfig.getParam1());
                        if (tmp != 0 && copyBagConfig != null)
                        {
                            m_singleOpenCopyBagID.Add(pathConfig);
                        }                        
                    }
                }
            }
        
            // Set-aside bags are sorted with compare and appended until m_realPathList reaches two
            // entries. For example, one ordinary path plus three open bags gives the ordinary path
            // and the first bag after sorting.
            if (m_singleOpenCopyBagID.Count > 0)
            {
                m_singleOpenCopyBagID.Sort(compare);
                for (int i = 0; i < m_singleOpenCopyBagID.Count; ++i)
                {
                    if (m_realPathList.Count == 2) break;
                    PathConfigData tmpPcd = m_singleOpenCopyBagID[i];
                    m_realPathList.Add(tmpPcd.getId());
                }
            }
        }

        private int compare(PathConfigData x, PathConfigData y)
        {
            // x and y are swapped, which reverses the order compareInt gives on param1.
            return UtilityFunction.compareInt(y.getParam1(), x.getParam1());
        }

        /**
         * @brief 设置路径是否可见;次级界面无前往
         * */
        private void setPathState()
        {
            // The path area is shown only in the city and with at least one path. Every check
            // after this can hide it again, so the order must stay show first, then hide.
            bool isInCity = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);
            int sceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();
            
            if (m_realPathList.Count > 0 && isInCity)
            {
                m_pathContainer.show();
            }

            // These scene types always hide the path area, whatever the city state.
            if (sceneType == 2 || sceneType == 5
                  || sceneType == 6 || sceneType == 7
                  || sceneType == 8)
            {
                m_pathContainer.hide();
            }

            // Each visible mediator window below hides the path area. The casts assume each
            // mediator is registered under its name.
            SecretFightMediator sfm = (SecretFightMediator)ApplicationFacade.getInstance().RetrieveMediator("SECRET_FIGHT_MEDIATOR");
            if (sfm.isWindowVisibled())
            {
                m_pathContainer.hide(); 
            }

            BottleAwardMediator bam = (BottleAwardMediator)ApplicationFacade.getInstance().RetrieveMediator("BOTTLE_AWARD_MEDIATOR");
            if (bam.isWindowVisibled())
            {
                m_pathContainer.hide();
            }

            NPetGambleMediator nGam = (NPetGambleMediator)ApplicationFacade.getInstance().RetrieveMediator("NPET_GAMBLE_MEDIATOR");
            if (nGam.isWindowVisibled())
            {
                m_pathContainer.hide();
            }

            CommonWindow2Mediator cm = (CommonWindow2Mediator)ApplicationFacade.getInstance().RetrieveMediator("COMMON_WINDOW2_MEDIATOR");
            if (cm.isWindowVisibled())
            {
                if (cm.getView().m_digWrapper.visible == true)
                {
                    m_pathContainer.hide();
                }
            }
            //添加当物品为玩具时，隐藏输送路径
            if (ItemConfigData.isItemRange(m_key))
            {
                ItemConfigData icd = ConfigDataManagerCenter.getItemConfig(m_key);
                if (icd != null && icd.getFuncType() == (int)ItemConfigData.FUN_TYPE_WIPE_DOLL)//玩具
                {
                    PocketWipeMediator pwm = (PocketWipeMediator)ApplicationFacade.getInstance().RetrieveMediator("POCKET_WIPE_MEDIATOR");
                    if (pwm.isWindowVisibled())
                    {
                        m_pathContainer.hide();
                    }
                }
                else if(icd != null && icd.getFuncType() == (int)ItemConfigData.FUN_TYPE_DROPID)//背包
                {
                    m_pathContainer.hide();
                }
            }
            // Every button is hidden first, so buttons beyond the current path count stay hidden.
            foreach (UIImageButtonWrapper btn in m_pathList)
            {
                btn.hide();
            }
            int index = 0;
            foreach (int pathId in m_realPathList)
            {
                PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigData.Path_ConfigData, pathId) as PathConfigData;
                // The loop stops when buttons run out. Unknown or unopened paths are skipped
                // without moving the index, so the shown buttons have no gaps.
                if (index >= m_pathList.Count)
                    break;
                UIImageButtonWrapper pBtn = m_pathList[index];
                if(pathConfig == null)
                {
                    continue;
                }
                bool isOpen = AppCC.instance.myPlayerController.isSysOpen(pathConfig.getSysID());
                if(!isOpen)
                {
                    continue;
                }

                pBtn.show();
                // The path id stored as the param is what onUIButtonWrapperClick reads when this
                // button is clicked.
                pBtn.setParam(pathConfig.getId());
                pBtn.m_imageLabel.text = pathConfig.getName();
                index++;
            }
        }
    }
}
