/*
 * Shows the detail panel for a pet, either owned or not yet owned (empty item_id). setDetails
 * resets the panel, fills quality, type, level, name and description, then calls updateRankUpNeed
 * for the rank stars, rank-up buttons and material slots. It then fills the attribute rows and
 * calls setPercent and setBtnState, both of which branch on whether item_id is empty. m_uid
 * records the shown pet so playRankStarAnimation can fetch it again later. updateTotlePercent
 * works on its own: it sums rank bonus percentages over a list of pets into m_addDic and writes
 * one total per row, keyed by the integer parsed from each row's name in onInitWrapper.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.item;

namespace CyviDor
{
    public class NPetDetailsWrapper : UIWrapper
    {
        /// <summary>
        /// Groups the quality, type and level fields.
        /// </summary>
        public UIWrapper m_infoContain;                         //包含左下的三个部分
        public TextFieldWrapper m_qualityTxt;                   //品值
        public TextFieldWrapper m_typeTxt;                      //类型
        public PlusNumWrapper m_levelTxt;                       //+等级


        public List<TextFieldWrapper> m_attrList;
        /// <summary>
        /// Used when there is no next rank to preview: an unowned pet or a pet at max rank.
        /// </summary>
        public TextFieldWrapper m_percenAddTxt;                 //例如 生命加成    
        /// <summary>
        /// Used below max rank to show the current bonus and the next rank's bonus side by side.
        /// </summary>
        public TextFieldWrapper m_percenAddGetTxt;                 //例如 生命加成  
        public TextFieldWrapper m_starGetTxt;                   //下一阶可提升精灵品质
        public UIImageButtonWrapper m_btnAddBtn;                 //增加加成比例


        public UIImageButtonWrapper m_btnLevelUp;                //吸取按钮
        public UIWrapper m_composeCon;                           //最底部合成
        public UIImageButtonWrapper m_btnCompose;                //合成按钮
        /// <summary>
        /// Shows the compose material for an unowned pet.
        /// </summary>
        public ButtonHookWrapper m_subHookWrapper;                //消耗
        public UIProgressBarWrapper m_blessPB;                       //个数
        public TextFieldWrapper m_bottonDescTxt;                 //底部基本描述
        public UIImageButtonWrapper m_btnEat;                    //吃按钮


        public UIImageButtonWrapper m_btnFollow;                 //跟随按钮
        public TextFieldWrapper m_equipTxt;                      //是否上阵
        public UIImageButtonWrapper m_btnEquip;                  //非上阵按钮

        public UIWrapper m_topContain;                           //包含Name 当前精灵未获得提示 升阶的容器
        public UILabelWrapper m_nameTxt;                         //名字
        public TextFieldWrapper m_noneGetTxt;                    //当前精灵没有提示标签
        public UIWrapper m_rankNeedCon;                          //升阶的容器
        public List<UISpriteWrapper> m_rankStarList;             //阶数
        public List<UIEffectHookWrapper> m_rankEffectList;       //阶数
        /// <summary>
        /// Material slots filled in cost order by updateRankUpNeed. Costs beyond the number of
        /// slots are dropped.
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList;               //合成，升阶的材料        
        public UIImageButtonWrapper m_btnRankUp;                 //升阶按钮
        /// <summary>
        /// Shown instead of m_btnRankUp when a rank-up is not possible yet.
        /// </summary>
        public UIImageButtonWrapper m_btnRankNotEnoughUp;        //材料不足时的假按钮


        /// <summary>
        /// Each row's GameObject name is its attribute key, parsed in onInitWrapper.
        /// </summary>
        public List<TextFieldWrapper> m_totleAddonList;          //总属性加成列表

        /// <summary>
        /// 精灵唯一编号
        /// </summary>
        private string m_uid;

        /// <summary>
        /// Maps an attribute key to its summed bonus, stored in hundredths of a percent. It is
        /// rebuilt by each call to updateTotlePercent.
        /// </summary>
        private Dictionary<int, int> m_addDic;





        /// <summary>
        /// Each child wrapper is released through UIWrapperHelper and its field set to null.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnEquip, false, destroy, true);
            m_btnEquip = null;

            UIWrapperHelper.instance.dispose(m_equipTxt, false, destroy, true);
            m_equipTxt = null;

            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy, true);
            m_nameTxt = null;

            UIWrapperHelper.instance.dispose(m_topContain, false, destroy, true);
            m_topContain = null;

            UIWrapperHelper.instance.dispose(m_rankNeedCon, false, destroy, true);
            m_rankNeedCon = null;

            UIWrapperHelper.instance.dispose(m_noneGetTxt, false, destroy, true);
            m_noneGetTxt = null;

            UIWrapperHelper.instance.dispose(m_btnRankNotEnoughUp, false, destroy, true);
            m_btnRankNotEnoughUp = null;

            UIWrapperHelper.instance.dispose(m_btnRankUp, false, destroy, true);
            m_btnRankUp = null;

            UIWrapperHelper.instance.dispose(m_rankEffectList, false, destroy, true);
            m_rankEffectList = null;

            UIWrapperHelper.instance.dispose(m_rankStarList, false, destroy, true);
            m_rankStarList = null;

            UIWrapperHelper.instance.dispose(m_totleAddonList, false, destroy, true);
            m_totleAddonList = null;

            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
            m_HeadList = null;

            UIWrapperHelper.instance.dispose(m_btnLevelUp, false, destroy, true);
            m_btnLevelUp = null;

            UIWrapperHelper.instance.dispose(m_bottonDescTxt, false, destroy, true);
            m_bottonDescTxt = null;

            UIWrapperHelper.instance.dispose(m_btnEat, false, destroy, true);
            m_btnEat = null;

            UIWrapperHelper.instance.dispose(m_btnFollow, false, destroy, true);
            m_btnFollow = null;

            UIWrapperHelper.instance.dispose(m_btnRankUp, false, destroy, true);
            m_btnRankUp = null;

            UIWrapperHelper.instance.dispose(m_infoContain, false, destroy, true);
            m_infoContain = null;

            UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy, true);
            m_levelTxt = null;

            UIWrapperHelper.instance.dispose(m_qualityTxt, false, destroy, true);
            m_qualityTxt = null;
        }

        /// <summary>
        /// Each total row's name must parse as an integer, or int.Parse throws a FormatException.
        /// The key is stored as the row's param for updateTotlePercent.
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            foreach (TextFieldWrapper wrapper in m_totleAddonList)
            {
                int key = int.Parse(wrapper.name);
                wrapper.setParam(key);
            }
        }

        /// <summary>
        /// Hides the optional parts of the panel. updateRankUpNeed and setBtnState show again
        /// whichever parts apply to the current pet.
        /// </summary>
        public void reset()
        {
            foreach (TextFieldWrapper label in m_attrList)
            {
                label.hide();
            }
            if (m_btnEat != null)
            {
                m_btnEat.hide();
            }

            foreach (ButtonHookWrapper wrapper in m_HeadList)
            {
                wrapper.reset();
                wrapper.hide();
            }

            m_btnRankUp.hide();
            m_btnRankNotEnoughUp.hide();
            m_composeCon.hide();
            m_btnCompose.hide();
            m_btnLevelUp.hide();
            
            m_rankNeedCon.hide();
            m_noneGetTxt.hide();
        }


        /// <summary>
        /// Fetches rank data for the current and next ranks. At or beyond max rank, data falls back
        /// to the current rank, so the material slots show the current rank's costs.
        /// </summary>
        private void updateRankUpNeed(ClientItem info)
        {
            ItemConfigData item = ConfigDataManagerCenter.getItemConfig(info.base_id);
            NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, info.base_id) as NPetConfigData;
            NPetRankConfigData nowdata = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank);
            NPetRankConfigData data = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank + 1);

            // Example: with pet_rank 3, rank is 2 and showRank is 3.
            int rank = info.pet_rank - 1;
            int showRank = rank + 1;
            int maxRank = config.getMaxRank();

            bool isMaxRank = false;
            if (info.pet_rank >= maxRank)
            {
                data = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank);
                isMaxRank = true;
            }

            int starCount = 0;
            // Stars are walked from last to first, so realIndex 1 is the last list entry. Example:
            // with pet_rank 3, maxRank 5 and six stars, realIndex 1 and 2 are filled, realIndex 3
            // is shown empty, realIndex 4 and 5 are hidden because they exceed showRank, and
            // realIndex 6 is hidden because it exceeds maxRank.
            for (int i = m_rankStarList.Count - 1; i >= 0; i--)
            {
                int realIndex = starCount + 1;
                UISpriteWrapper sp = m_rankStarList[i];
                if (rank >= realIndex)
                {
                    sp.spriteName = "star_5o";
                }
                else
                {
                    sp.spriteName = "star_5oEmpty";
                }
                if (realIndex <= maxRank)
                {
                    sp.show();
                }
                else
                {
                    sp.hide();
                }
                if (realIndex > showRank)
                {
                    sp.hide();
                }
                starCount++;
            }

            bool isSatisfy = ConsumeUtility.isConsumeSatisfy(data.getConsume());
            if (isSatisfy && !isMaxRank)
            {
                bool canRankUp = AppCC.instance.uiController.canNPetRankUpBy(info.item_id, false);
                if (canRankUp)
                {
                    m_btnRankUp.show();
                    m_btnRankNotEnoughUp.hide();
                    m_btnRankUp.m_noticeSP.show();
                }
                else
                {
                    m_btnRankUp.hide();
                    m_btnRankNotEnoughUp.show();
                    m_btnRankUp.m_noticeSP.hide();
                }
            }
            else
            {
                if (isMaxRank)
                {
                    m_btnRankNotEnoughUp.hide();
                    m_btnRankUp.hide();
                }
                else
                {
                    m_btnRankNotEnoughUp.show();
                    m_btnRankUp.hide();
                }
            }

            // Each slot is reset before filling, so a pet with fewer costs leaves no old icons
            // behind.
            List<KeyValueVO> costs = ConsumeUtility.getComsumeList(data.getConsume());
            foreach (ButtonHookWrapper wrapper in m_HeadList)
            {
                wrapper.reset();
                wrapper.hide();
            }
            string red = UIUtility.getRedAttriColor();
            string green = UIUtility.getNorAttriColor();
            int index = 0;
            foreach (KeyValueVO vo in costs)
            {
                if (index >= m_HeadList.Count)
                {
                    break;
                }
                ButtonHookWrapper hook = m_HeadList[index];
                int own = ConsumeUtility.getMyCountBy(vo.m_key);
                string appendTxt = string.Empty;
                // The slot's marker sprite appears only when the player owns less than the cost
                // requires.
                if (own >= vo.m_value)
                {
                    hook.m_SP.hide();
                }
                else
                {
                    hook.m_SP.show();
                }
                UIUtility.hookLazyObjectWithWords(vo.m_key, string.Empty, hook);
                UIUtility.setOwnAndNeedFormat(hook.m_labelTxt, own, vo.m_value, green, red);
                hook.show();
                index++;
            }
        }

        /// <summary>
        /// Re-reads the pet by m_uid and returns if it is gone. The effect index is the list count
        /// minus pet_rank. Example: 5 effects and pet_rank 3 give index 2. An index outside the
        /// list plays nothing.
        /// </summary>
        public void playRankStarAnimation()
        {
            ClientItem info = AppCC.instance.itemController.getItem(m_uid);
            if (info == null)
            {
                return;
            }
            int rank = info.pet_rank - 1;
            int realCount = m_rankEffectList.Count - info.pet_rank;
            if (realCount >= 0 && realCount < m_rankEffectList.Count)
            {
                UIEffectHookWrapper wrapper = m_rankEffectList[realCount] as UIEffectHookWrapper;
                wrapper.play();
            }
        }

        /// <summary>
        /// info may be an owned pet or an unowned one with an empty item_id. The rank data fetched
        /// here is not used in this method.
        /// </summary>
        public void setDetails(ClientItem info)
        {
            reset();
            ItemConfigData item = ConfigDataManagerCenter.getItemConfig(info.base_id);
            NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, info.base_id) as NPetConfigData;
            NPetRankConfigData data = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank);
            m_uid = info.item_id;
            m_qualityTxt.m_SP.spriteName = StringUtils.combine("pet_quality", item.getQuality());
            m_qualityTxt.m_label.text = ConfigDataManagerCenter.getQualityName(item.getQuality());
            m_typeTxt.m_SP.spriteName = StringUtils.combine("peticon_", config.getAttrType());
            m_typeTxt.m_label.text = ConfigDataManagerCenter.getTypeName(config.getAttrType());
            m_levelTxt.setPlusNum(info.pet_lv);
            m_nameTxt.text = item.getHtmlName();

            m_bottonDescTxt.m_label.text = item.getDesc();

            updateRankUpNeed(info);


            // Shown only when the pet has gained exp beyond its initial value.
            if (info.pet_exp > config.getInitEnhanceExp())
            {
                m_btnEat.show();
            }

            int i = 0;
            Dictionary<int, int> dic = AppCC.instance.itemController.getNPetAddOnBy(info);
            // Same row filling as the tooltip. Order follows the dictionary, and rows are capped
            // at m_attrList.Count.
            foreach (int key in dic.Keys)
            {
                if (i >= m_attrList.Count)
                {
                    break;
                }
                int addValue = dic[key];
                string pkAttr = ConfigDataUtility.getPkAttrValueStrWithouTitle(key, addValue, "f1");
                TextFieldWrapper wrapper = m_attrList[i];
                wrapper.m_SP.spriteName = StringUtils.combine("icon_pkAttr_", key);
                wrapper.m_label.text = ConfigDataManagerCenter.getPkAttriName(key);
                wrapper.m_content.text = pkAttr;
                wrapper.show();
                i++;
            }

            setPercent(info);
            setBtnState(info);
        }

        /// <summary>
        /// Sums bonuses over getPetSortList(1) and skips pets that have no rank data. Example: two
        /// pets giving attribute 1 values 300 and 200 total 500, shown as 5 through string 967.
        /// Rows whose key has no entry show 0.
        /// </summary>
        public void updateTotlePercent()
        {
            List<ClientItem> pets = AppCC.instance.itemController.getPetSortList(1);
            if (m_addDic == null)
            {
                m_addDic = new Dictionary<int, int>();
            }
            else
            {
                m_addDic.Clear();
            }
            foreach (ClientItem info in pets)
            {
                NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, info.base_id) as NPetConfigData;
                NPetRankConfigData data = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank);
                if (data == null)
                {
                    continue;
                }
                KeyValueVO vo = data.getAddPercent();
                int value = 0;
                // Adds to an existing total for the key rather than replacing it.
                if (m_addDic.ContainsKey(vo.m_key))
                {
                    value = m_addDic[vo.m_key];
                }
                m_addDic[vo.m_key] = value + vo.m_value;
            }

            foreach (TextFieldWrapper wrapper in m_totleAddonList)
            {
                int key = (int)wrapper.getParam();
                int value = 0;
                if (m_addDic.ContainsKey(key))
                {
                    value = m_addDic[key];
                }
                float percent = value / 100f;
                string info = LanguageConfig.instance.getCommonString(967, percent);
                wrapper.m_label.text = info;
            }
        }

        /// <summary>
        /// Three cases. An unowned pet shows its max-rank bonus in gray. A pet at max rank shows
        /// its current bonus in the normal color. Any other pet shows current and next bonuses,
        /// plus rank labels. The add button is hidden in the first two cases.
        /// </summary>
        private void setPercent(ClientItem info)
        {
            NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, info.base_id) as NPetConfigData;
            NPetRankConfigData data = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank);
            KeyValueVO vo = data.getAddPercent();
            string attName = ConfigDataManagerCenter.getPkAttriName(vo.m_key);
            m_percenAddTxt.m_label.text = attName;
            m_percenAddGetTxt.m_label.text = attName;
            m_percenAddTxt.hide();
            m_percenAddGetTxt.hide();
            m_btnAddBtn.show();
            float percent = vo.m_value / 100f;
            string numtxt = string.Empty;
            // item_id must not be null here, because Equals is called on it.
            if (info.item_id.Equals(string.Empty))
            {
                string green=UIUtility.getGrayColor();
                NPetRankConfigData nextData = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), config.getMaxRank());
                vo = nextData.getAddPercent();
                percent = vo.m_value / 100f;
                numtxt = LanguageConfig.instance.getCommonString(2150, percent);
                numtxt = ConfigDataUtility.getColorText(numtxt, green);
                m_percenAddTxt.m_content.text = numtxt;
                m_percenAddTxt.show();
                m_btnAddBtn.hide();
            }
            else if (info.pet_rank >= config.getMaxRank())
            {
                string green = UIUtility.getNorAttriColor();
                NPetRankConfigData nextData = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), config.getMaxRank());
                numtxt = LanguageConfig.instance.getCommonString(2150, percent);
                numtxt = ConfigDataUtility.getColorText(numtxt, green);
                m_percenAddTxt.m_content.text = numtxt;
                m_percenAddTxt.show();
                m_btnAddBtn.hide();
            }
            else
            {
                NPetRankConfigData nextData = ConfigDataManagerCenter.getNpetConfigBy(config.getRankID(), info.pet_rank + 1);
                KeyValueVO nextVo = nextData.getAddPercent();
                float nextNum = nextVo.m_value / 100f;
                string nowPercen = LanguageConfig.instance.getCommonString(967, percent);
                string nextPercen = LanguageConfig.instance.getCommonString(967, nextNum);
                m_percenAddGetTxt.m_content.text = nowPercen;
                m_percenAddGetTxt.m_content2.text = nextPercen;
                m_percenAddGetTxt.show();

                // The labels show pet_rank minus 1 and pet_rank. Example: pet_rank 3 shows 2 and
                // 3.
                int rank = info.pet_rank - 1;
                int nextRank = rank + 1;
                m_starGetTxt.m_content.text = LanguageConfig.instance.getCommonString(2249, rank);
                m_starGetTxt.m_content2.text = LanguageConfig.instance.getCommonString(2249, nextRank);
            }
        }

        /// <summary>
        /// An unowned pet gets the compose section, with the first diamond compose cost as material
        /// and a progress bar of owned against needed. An owned pet gets the follow, level-up and
        /// rank parts, plus either the equip button or the equipped label.
        /// </summary>
        private void setBtnState(ClientItem info)
        {
            ItemConfigData item = ConfigDataManagerCenter.getItemConfig(info.base_id);
            NPetConfigData config = ConfigDataManagerCenter.getInstance().getData(194, info.base_id) as NPetConfigData;
            if (info.item_id.Equals(string.Empty))
            {
                m_btnEquip.hide();
                m_equipTxt.hide();
                m_btnFollow.hide();
                m_btnEat.hide();
                m_btnLevelUp.hide();
                m_btnCompose.show();
                m_composeCon.show();
                m_rankNeedCon.hide();
                m_noneGetTxt.show();


                m_subHookWrapper.show();

                m_btnCompose.setParam(info.base_id);
                KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(item.getDiamondComposeConsume());
                int own = ConsumeUtility.getMyCountBy(vo.m_key);
                UIUtility.hookLazyObjectWithWords(vo.m_key, string.Empty, m_subHookWrapper);
                m_subHookWrapper.m_Txt.text = ConfigDataManagerCenter.getKeyName(vo.m_key);
                m_blessPB.setValue(own, 0, vo.m_value);
                m_blessPB.setLableText(own.ToString());
                m_blessPB.m_label1.text = vo.m_value.ToString();
                // The image label's param records 0 when too few are owned and 1 otherwise.
                // Example: owning 30 of 50 gives 0.
                if (own < vo.m_value)
                {
                    ((UICollideWrapper)m_btnCompose).isCollideEnabled = true;
                    m_btnCompose.m_imageLabel.setParam(0);
                }
                else
                {
                    ((UICollideWrapper)m_btnCompose).isCollideEnabled = true;
                    m_btnCompose.m_imageLabel.setParam(1);
                }

            }
            else
            {
                m_btnFollow.show();
                m_btnLevelUp.show();

                m_btnCompose.hide();
                m_subHookWrapper.hide();
                m_rankNeedCon.show();
                RoleData data = AppCC.instance.myPlayerController.getRoleData();
                int index = data.getEquipPetSlot(info.item_id);
                // A negative slot index means the pet is not equipped, so the equip button is
                // offered.
                if (index < 0)
                {
                    m_btnEquip.show();
                    m_equipTxt.hide();
                }
                else
                {
                    m_btnEquip.hide();
                    m_equipTxt.show();
                }
            }
        }
    }
}
