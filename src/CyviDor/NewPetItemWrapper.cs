/*
 * Fills a reusable pet list item with one pet's name, level, attribute icon, star count, equip
 * badge, quality frame, experience bonus and stack count. Every fill starts from reset() so a
 * recycled item keeps nothing from the pet it showed before. setConfigDetails works from a pet
 * config and, when the bag has no such pet, builds a placeholder ClientItem and grays the
 * portrait. setDetails works from a ClientItem taken from the bag. Both store the item with
 * setParam, and setCanDoState, updateExpLeftCount and onWrapperInitialized read it back through
 * getParam. m_baseid holds the pet id, so a portrait that cannot be hooked before initialization
 * is hooked once initialization finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;

namespace CyviDor {
	/// <summary>
	/// 宠物item的类
	/// </summary>
    public class NewPetItemWrapper : UIImageButtonWrapper {
        public UILabelWrapper m_nameLabel;
        public UILabelWrapper m_levelLabel;
        /// <summary>
        /// Portrait hook. Its drag sprite is grayed for pets the player does not own, and reset()
        /// restores its color.
        /// </summary>
        public ButtonHookWrapper m_hookWrapper;
        public UISpriteWrapper m_attrSp;
        public UISpriteWrapper m_starSp;    //此图片在隐藏之后的位置要变动
        public UILabelWrapper m_starLabel;  //星星数
        /// <summary>
        /// Shows the pet level as sprite digits with a plus sign; both fill methods pass pet_lv
        /// here, not pet_rank.
        /// </summary>
        public PlusNumWrapper m_rankWrapper;
        public UISpriteWrapper m_equipSp;   //默认显示的是出战状态
        public TextFieldWrapper m_addExp;   //经验值
        public UISpriteWrapper m_canDOSP;   //宠物是否可以进化，强化等,默认为隐藏状态
        public UISpriteWrapper m_QualitySP; //宠物的品质显示
        public UIImageButtonWrapper m_btnTips;  //宠物的tip触发按钮

        //--------在这之下的属性不是控件----------
        [HideInInspector]
        public int m_baseid;    //此处设置basid是为了可以在hook实例化完成之前显示头像

        /// <summary>
        /// Each child wrapper goes through UIWrapperHelper.dispose and then has its field nulled,
        /// so nothing keeps a reference to a released control.
        /// </summary>
        protected override void onDispose(bool destroy) {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_QualitySP, false, destroy, true);
            m_QualitySP = null;
            UIWrapperHelper.instance.dispose(m_addExp, false, destroy, true);
            m_addExp = null;
            UIWrapperHelper.instance.dispose(m_canDOSP, false, destroy, true);
            m_canDOSP = null;
            UIWrapperHelper.instance.dispose(m_nameLabel, false, destroy, true);
            m_nameLabel = null;
            UIWrapperHelper.instance.dispose(m_levelLabel, false, destroy, true);
            m_levelLabel = null;
            UIWrapperHelper.instance.dispose(m_hookWrapper, false, destroy, true);
            m_hookWrapper = null;
            UIWrapperHelper.instance.dispose(m_attrSp, false, destroy, true);
            m_attrSp = null;
            UIWrapperHelper.instance.dispose(m_starSp, false, destroy, true);
            m_starSp = null;
            UIWrapperHelper.instance.dispose(m_starLabel, false, destroy, true);
            m_starLabel = null;
            UIWrapperHelper.instance.dispose(m_rankWrapper, false, destroy, true);
            m_rankWrapper = null;
            UIWrapperHelper.instance.dispose(m_equipSp, false, destroy, true);
            m_equipSp = null;
        }

        protected override void onInitWrapper() {
            base.onInitWrapper();

            // Runs after base.onInitWrapper, so this value replaces whatever the base initializer
            // set.
            enableDefaultScale = false; //此处item在四代是没有动画的
        }

        public void reset() {
            // A zero m_baseid stops onWrapperInitialized from hooking the portrait of the previous
            // pet.
            m_baseid = 0;//在这之下需要清掉可能存在的宠物信息
            m_hookWrapper.reset();

            m_rankWrapper.hide();
            m_attrSp.hide();
            m_equipSp.hide();
            // Shown here because setDetails hides the star sprite only for type 2 pets or the
            // experience-only view; every other pet depends on this default.
            m_starSp.show();    //默认是能看到的判断的地方不能用Activity，用Visibility
            m_userWrapper.hide();

            if (m_addExp) {
                m_addExp.hide();
            }
            if (m_imageLabel != null) {
                m_imageLabel.text = string.Empty;
            }
            if (m_QualitySP != null) {
                m_QualitySP.hide();
            }
            m_levelLabel.text = string.Empty;
            if (m_btnIconSP != null) {
                m_btnIconSP.hide();  //在这里把底下的框显示出来    
            }
            if (m_canDOSP != null) {
                m_canDOSP.hide();  //个人感觉这个也应该隐藏
            }

            // setConfigDetails may have grayed this sprite for an unowned pet, so the color is
            // restored before the item is reused.
            if (m_hookWrapper.m_dragHookWrapper.sprite != null) {
                UIUtility.recoverColorUISprite(m_hookWrapper.m_dragHookWrapper.sprite);
            }
        }

        /// <summary>
        /// Picks up a portrait hook that had to wait: a fill method that ran before initialization
        /// has already set m_baseid and the param. The ClientItem cast assumes the param was set
        /// together with m_baseid, which both fill methods do.
        /// </summary>
        protected override void onWrapperInitialized() {
            base.onWrapperInitialized();
            if (m_baseid != 0) {
                ClientItem itemData = getParam() as ClientItem;
                setHookData(m_baseid, itemData.pet_rank);
            }
        }

        public void setCanDoState() {
            if (m_canDOSP == null) {
                return;
            }
            // Hidden before any check, so every early return leaves the badge off.
            m_canDOSP.hide();  //个人感觉这个也应该隐藏   

            ClientItem info = getParam() as ClientItem;
            if (info == null) {
                return;
            }

            RoleData data = AppCC.instance.myPlayerController.getRoleData();
            // A negative slot means the pet is not equipped. Only equipped pets can show the
            // badge, and only when the UI controller also reports that the pet can act.
            int index = data.getEquipPetSlot(info.item_id);
            if (index >= 0) {
                bool isCanDo = AppCC.instance.uiController.canNPetDoSomeThingBy(info.item_id);
                if (isCanDo) {
                    m_canDOSP.show();
                }
            }        
        }

        /// <summary>
        /// Sends the pet id and rank, with an empty string for the second argument, to
        /// UIUtility.hookPetData, which draws the portrait into m_hookWrapper.
        /// </summary>
        public void setHookData(int key, int pet_rank) {
            //此处应该是必须显示金色框的，因为四代有阶级显示，转职。
            UIUtility.hookPetData(key, string.Empty, m_hookWrapper, pet_rank);
        }

        /// <summary>
        /// 更新转职面板中宠物的剩余吞食数量
        /// </summary>
        public void updateExpLeftCount() {
            // Works only when the param is a ClientItem, the item has an image label and its pet
            // config reports type 2. Other pets leave the label unchanged.
            ClientItem itemData = getParam() as ClientItem;
            if (itemData == null) {
                return;
            }

            NPetConfigData configData = ConfigDataManagerCenter.getInstance().getData(194, itemData.base_id) as NPetConfigData;
            if (m_imageLabel != null && configData.getPetType() == 2) {
                NPetMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("NPET_MEDIATOR") as NPetMediator;
                List<string> selectList = mediator.getEnhanceShitList();
                int selectedCount = 0;
                // Counts how many times this item id appears in the mediator's selected list. One
                // stack can be picked several times, so each match uses up one unit.
                foreach (var id in selectList) {
                    if (id.Equals(itemData.item_id)) {
                        selectedCount++;
                    }
                }
                int tmpRestNum = itemData.count;
                // Example: count 5, with the id selected twice, gives 3. The value can go negative
                // if more entries are selected than the stack holds.
                int restCount = tmpRestNum - selectedCount;
                m_imageLabel.text = restCount.ToString();
                // The number is also stored as the label's param, so other code can read it
                // without parsing the text.
                m_imageLabel.setParam(restCount);
            }
        }

        /// <summary>
        /// 此处注意传值的时候经验值是服务器传过来的，现在经验值不存config了。参数变为Clientitem
        /// 宠物图鉴专用
        /// 设置宠物的具体详细信息。appcc里面的宠物暂时只保存了id.这个就是通过它
        /// 来获取所有的宠物信息
        /// </summary>
        /// <param name="config"></param>
        public void setConfigDetails(NPetConfigData config) {
            // Resets before the null check, so a null config leaves a blank item behind.
            reset();
            if (config == null) {
                return;
            }

            //这里是先从背包里读取，如果没有则新建一个，否则传过去图鉴界面会崩掉
            List<ClientItem> tmpList = AppCC.instance.itemController.getItemListBy(kPackageType.kPackageType_Pet, config.getId());
            // Uses only the first matching bag entry, even when the player owns several copies of
            // the pet.
            ClientItem info = null;
            if (tmpList.Count > 0) {
                info = tmpList[0];
            }
            // The placeholder gets the config's initial experience, rank and star, level 1 and an
            // empty item_id. Later code that reads the param therefore always gets a ClientItem.
            if (info == null) {
                info = new ClientItem();
                info.item_id = string.Empty;
                info.base_id = config.getId();
                info.pet_exp = config.getInitEnhanceExp();
                info.pet_lv = 1;
                info.pet_rank = config.getInitRank();
                info.pet_star = config.getInitStar();
                info.pet_luck = 0;

                UIUtility.grayColorUISprite(m_hookWrapper.m_dragHookWrapper.sprite);
            }

            RoleData data = AppCC.instance.myPlayerController.getRoleData();
            // 不通过他获取具体的静态数据了，直接在设置的时候设置好paramter
            setParam(info);
            // Set before the hook check below. If the wrapper is not initialized yet,
            // onWrapperInitialized uses this id later.
            m_baseid = config.getId();
            ItemConfigData itemData = ConfigDataManagerCenter.getItemConfig(info.base_id); //通过templeteID取宠物的品质等信息

            NPetRankConfigData rankConfigData = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank);

            if (m_btnIconSP != null) {
                m_btnIconSP.show();
                // The frame sprite name is "bg_npet" followed by the quality, for example quality
                // 3 gives "bg_npet3".
                m_btnIconSP.spriteName = StringUtils.combine("bg_npet", itemData.getQuality());
            }
            m_nameLabel.text = itemData.getPetHtmlName(info.pet_rank); //这里是取品质名字
            m_levelLabel.text = LanguageConfig.instance.getCommonString(873, info.pet_lv);

            m_rankWrapper.show(); //大家家判断是否隐藏用这个才行
            // Called only after show(), because hiding and showing is checked through visibility.
            m_rankWrapper.setPlusNum(info.pet_lv);

            int attributetype = config.getAttrType();
            m_attrSp.spriteName = StringUtils.combine("icon_pkAttr_", attributetype);
            m_attrSp.show();

            // When the wrapper is not initialized yet, the hook is skipped here and done by
            // onWrapperInitialized.
            if (isInitialized()) {
                setHookData(m_baseid, info.pet_rank);
            }
            // The star count is rank minus one, so rank 1 shows 0 and rank 4 shows 3.
            int starNum = info.pet_rank - 1;
            m_starLabel.text = starNum.ToString();

            // For the placeholder, the lookup uses its empty item_id.
            int pet_index = data.getEquipPetSlot(info.item_id);
            if (pet_index >= 0) { //此处用隐藏和显示进行控制出战信息会方便处理
                m_equipSp.show();
            } else {
                m_equipSp.hide();
            }

            // Runs last, because it reads the param set above.
            setCanDoState();
        }

        /// <summary>
        /// 如果没有导入ConfigData表格的话就给他赋静态数据显示效果--容错处理
        /// 宠物的item由背包或武器界面传过来的数据呢
        /// </summary>
        /// <param name="info"></param>
        public void setDetails(ClientItem info, bool justShowExp) {
            // info is dereferenced without a check, and the pet config lookup below must return a
            // config.
            reset();
            RoleData data = AppCC.instance.myPlayerController.getRoleData();
            setParam(info);
            // Stored before the isInitialized check below, for the same deferred hook as in
            // setConfigDetails.
            m_baseid = info.base_id;
            NPetConfigData config = CDMC.instance.getData(194, info.base_id) as NPetConfigData;
            ItemConfigData itemData = ConfigDataManagerCenter.getItemConfig(info.base_id); //通过templeteID取宠物的品质等信息
            NPetRankConfigData rankConfigData = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank);
            if (m_btnIconSP != null) {
                m_btnIconSP.show();
                m_btnIconSP.spriteName = StringUtils.combine("bg_npet", itemData.getQuality());
            }
            m_nameLabel.text = itemData.getPetHtmlName(info.pet_rank); //这里是取品质名字
            m_levelLabel.text = LanguageConfig.instance.getCommonString(873, info.pet_lv);

            int rank = info.pet_lv;

            m_rankWrapper.show(); //大家家判断是否隐藏用这个才行
            m_rankWrapper.setPlusNum(rank);

            int attributetype = config.getAttrType();
            m_attrSp.spriteName = StringUtils.combine("icon_pkAttr_", attributetype);
            m_attrSp.show();

            if (isInitialized()) {
                setHookData(m_baseid, info.pet_rank);
            }

            // Type 2 pets show the experience bonus ("+" followed by the config value) in place of
            // level, rank digits and stars, and show the stack count unless justShowExp is set.
            if (config.getPetType() == 2) {
                m_rankWrapper.hide();
                m_starSp.hide();
                m_levelLabel.text = string.Empty;
                if (m_addExp != null) {
                    m_addExp.show();
                    m_addExp.m_content.text = StringUtils.combine("+", config.getAddExp());
                }
                // With justShowExp, the label is filled later by updateExpLeftCount with the
                // remaining count, not the raw count.
                if (m_imageLabel != null && !justShowExp) {
                    m_imageLabel.text = info.count.ToString();
                }
            } else {
                // Pets of other types show a quality sprite, for example quality 2 gives
                // "pet_quality2".
                int quality = itemData.getQuality();
                if (m_QualitySP != null) {
                    m_QualitySP.show();
                    m_QualitySP.spriteName = StringUtils.combine("pet_quality", quality);
                }
            }

            if (m_btnTips != null) {
                m_btnTips.setParam(itemData.getId());
            }

            // Forces the experience-only view for any pet type, then writes the remaining count
            // that is not yet selected.
            if (justShowExp) {
                m_rankWrapper.hide();
                m_starSp.hide();
                m_levelLabel.text = string.Empty;
                if (m_addExp != null) {
                    m_addExp.show();
                    m_addExp.m_content.text = StringUtils.combine("+", config.getAddExp());
                }
                updateExpLeftCount();
            }

            // Same rank-minus-one star rule as setConfigDetails. The star label is written even
            // when the star sprite is hidden.
            int starNum = info.pet_rank - 1;
            m_starLabel.text = starNum.ToString();

            int pet_index = data.getEquipPetSlot(info.item_id);
            if (pet_index >= 0) { //此处用隐藏和显示进行控制出战信息会方便处理
                m_equipSp.show();
            } else {
                m_equipSp.hide();
            }

            // Runs after setParam, because it reads the item back through getParam.
            setCanDoState();
        }


    }




}
