/*
 * Drives the panel for enhancing the currently equipped weapon. setDetails reads the weapon's
 * enhance level and looks up its weapon, template and per-level enhance configuration. It fills in
 * the name, the current and next level, the attribute bonus and the buff text, then hands over to
 * updateRankNeed. updateRankNeed lists the required materials against the player's own counts,
 * shows either the plain submit button or the failure container, and decides which of the three
 * submit buttons are enabled. reset must run before updateRankNeed, because updateRankNeed only
 * shows and enables what applies and relies on everything starting hidden and disabled. Clicks on
 * the submit buttons become an "ENHANCE_WEAPON_DO" notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
    /// <summary>
    /// Wrapper for my class
    /// </summary>
    public class WeaponEnhanceWrapper : UIParamWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// 标签名称: enContainer
        /// 标签类型: UIWrapper
        /// </summary>
        public UIWrapper m_enContainer;

        /// <summary>
        /// 标签名称: NameTxt
        /// 标签类型: TextField
        /// </summary>
        public TextFieldWrapper m_NameTxt;

        /// <summary>
        /// 标签名称: attrAddTxt
        /// 标签类型: TextField
        /// </summary>
        public TextFieldWrapper m_attrAddTxt;

        /// <summary>
        /// 标签名称: buffValueTxt
        /// 标签类型: TextField
        /// </summary>
        public TextFieldWrapper m_buffValueTxt;

        /// <summary>
        /// 标签名称: btnSubmit
        /// 标签类型: UIImageButton
        /// </summary>
        public UIImageButtonWrapper m_btnSubmit;

        /// <summary>
        /// 标签名称: btnClose
        /// 标签类型: UIImageButton
        /// </summary>
        public UIImageButtonWrapper m_btnClose;

        /// <summary>
        /// 标签名称: failCon
        /// 标签类型: UIWrapper
        /// </summary>
        public UIWrapper m_failCon;

        /// <summary>
        /// 标签名称: btnFailSubmit
        /// 标签类型: UIImageButton
        /// </summary>
        public UIImageButtonWrapper m_btnFailSubmit;

        /// <summary>
        /// 标签名称: btnHuFuSubmit
        /// 标签类型: UIImageButton
        /// </summary>
        public UIImageButtonWrapper m_btnHuFuSubmit;

        /// <summary>
        /// 标签名称: hufuHook
        /// 标签类型: ButtonHook
        /// </summary>
        public ButtonHookWrapper m_hufuHook;

        /// <summary>
        /// 标签名称: HeadList
        /// 标签类型: ButtonHook
        /// </summary>
        public List<ButtonHookWrapper> m_HeadList;

        /// <summary>
        /// 标签名称: levelUpAnimation
        /// 标签类型: UIEffectHook
        /// </summary>
        public UIEffectHookWrapper m_levelUpAnimation;

        /// <summary>
        /// 标签名称: noticeTxt
        /// 标签类型: TextField
        /// </summary>
        public TextFieldWrapper m_noticeTxt;

        private List<KeyValueVO> m_curAttrDic;

        private List<KeyValueVO> m_nextAttrDic;

        public WeaponEnhanceWrapper() : base()
        {
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            // Each child wrapper is disposed through UIWrapperHelper and its field is then
            // cleared, so the panel keeps no references to widgets it has released.
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_failCon, false, destroy, true);
            m_failCon = null;

            UIWrapperHelper.instance.dispose(m_btnFailSubmit, false, destroy, true);
            m_btnFailSubmit = null;

            UIWrapperHelper.instance.dispose(m_btnHuFuSubmit, false, destroy, true);
            m_btnHuFuSubmit = null;

            UIWrapperHelper.instance.dispose(m_hufuHook, false, destroy, true);
            m_hufuHook = null;

            UIWrapperHelper.instance.dispose(m_attrAddTxt, false, destroy, true);
            m_attrAddTxt = null;

            UIWrapperHelper.instance.dispose(m_noticeTxt, false, destroy, true);
            m_noticeTxt = null;

            UIWrapperHelper.instance.dispose(m_levelUpAnimation, false, destroy, true);
            m_levelUpAnimation = null;

            UIWrapperHelper.instance.dispose(m_NameTxt, false, destroy, true);
            m_NameTxt = null;

            UIWrapperHelper.instance.dispose(m_enContainer, false, destroy, true);
            m_enContainer = null;

            UIWrapperHelper.instance.dispose(m_btnSubmit, false, destroy, true);
            m_btnSubmit = null;

            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
            m_btnClose = null;
        }


        /// <summary>
        /// 初始化包装件
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            // Only the three submit buttons report clicks to this object; the close button is not
            // registered here.
            m_btnSubmit.addListener(this);
            m_btnFailSubmit.addListener(this);
            m_btnHuFuSubmit.addListener(this);

            m_curAttrDic = new List<KeyValueVO>();
            m_nextAttrDic = new List<KeyValueVO>();
        }

        public void playLevelUpAnimation()
        {
            // Plays the level-up effect with an empty string as its argument; it is public and is
            // not called by setDetails or updateRankNeed.
            m_levelUpAnimation.play(string.Empty);
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            string value = (string)param;
            if (buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The plain submit and the fail-container submit both send 0, and only the HuFu submit
            // sends 1, so the payload only tells the HuFu button apart from the other two.
            if (wrapper.Equals(m_btnSubmit))
            {
                ApplicationFacade.getInstance().SendNotification("ENHANCE_WEAPON_DO", 0);
            }
            else if (wrapper.Equals(m_btnFailSubmit))
            {
                ApplicationFacade.getInstance().SendNotification("ENHANCE_WEAPON_DO", 0);
            }
            else if (wrapper.Equals(m_btnHuFuSubmit))
            {
                ApplicationFacade.getInstance().SendNotification("ENHANCE_WEAPON_DO", 1);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

        public void reset()
        {
            // Leaves all three submit buttons disabled and hides the plain submit and the failure
            // container; updateRankNeed then shows and enables only what the current weapon state
            // allows.
            m_btnSubmit.isEnabled = false;
            m_btnHuFuSubmit.isEnabled = false;
            m_btnFailSubmit.isEnabled = false;
            m_btnSubmit.hide();
            m_failCon.hide();
        }

        public void onUpdateInfo()
        {
            setDetails();
        }

        public void setDetails()
        {
            reset();

            // The equipped weapon is read from the item controller on each call, so the panel
            // shows whatever that controller holds at the moment.
            ClientWeapon data = AppCC.instance.itemController.getCurEquipWeapon();
            int curLevel = data.enhance_level;
            WeaponConfigData weaponConfigData = CDMC.instance.getData(ConfigDataType.WEAPON, data.weaponid) as WeaponConfigData;
            WeaponTempleteConfigData templeteDf = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, weaponConfigData.getTemplete()) as WeaponTempleteConfigData;
            WeaponDuanZaoConfigData lConfigData = ConfigDataManagerCenter.getWeaponDuanConfigBy(templeteDf.getEnhanceTemplete(), curLevel);
            // This is the configuration for the level after the current one, used for the "+N"
            // next-level label, the bonus percent and the next buff level.
            WeaponDuanZaoConfigData nConfigData = ConfigDataManagerCenter.getWeaponDuanConfigBy(templeteDf.getEnhanceTemplete(), curLevel + 1);
            int maxLv = weaponConfigData.getMaxLevel();
            bool maxed = false;
            // At the maximum level, the next-level lookup is replaced by the current one. The
            // following lines then show the current level's values, and the next-level label and
            // its background are hidden.
            if (maxLv == curLevel) {
                maxed = true;
                nConfigData = lConfigData;
            }
            m_NameTxt.m_SP.spriteName = StringUtils.combine("quality-", weaponConfigData.getQuality());
            m_NameTxt.m_label.text = weaponConfigData.getHtmName();
            m_NameTxt.m_content.text = StringUtils.combine("+", data.enhance_level);
            m_NameTxt.m_content2.text = StringUtils.combine("+", nConfigData.getLevel());

            m_NameTxt.setParam(data.enhance_level);
            if (maxed) {
                m_NameTxt.m_content2.hide();
                m_NameTxt.m_bgSP.hide();
            } else {
                m_NameTxt.m_content2.show();
                m_NameTxt.m_bgSP.show();
            }

            // The configured percent is divided by 100 and shown with one decimal: 1234 becomes
            // 12.34 and is displayed as "12.3".
            float addPer = ((float)nConfigData.getAddPercent()) / 100;
            string addPerStr = addPer.ToString("f1");
            m_attrAddTxt.m_content.text = LanguageConfig.instance.getCommonString(LanguageFile.UI_Enhance_14, addPerStr);

            // Only the first buff slot is shown. An id of 0 means no buff, and a missing
            // buff-level entry for the current level also hides the line.
            int buff = data.buffs[0];
            if (buff == 0) {
                m_buffValueTxt.hide();
            } else {
                WeaponBuffLvConfigData weaponBuffLv = WeaponBuffLvConfigData.getWeaponBuffLvConfigBy(buff, lConfigData.getLevel(), weaponConfigData.getQuality(), weaponConfigData.getId());
                WeaponBuffLvConfigData tWeaponBuffLv = WeaponBuffLvConfigData.getWeaponBuffLvConfigBy(buff, nConfigData.getLevel(), weaponConfigData.getQuality(), weaponConfigData.getId());
                if (weaponBuffLv == null) {
                    m_buffValueTxt.hide();
                } else {
                    m_buffValueTxt.show();
                    WeaponBuffConfigData weaponBuff = CDMC.instance.getData(ConfigDataType.WEAPON_BUFF, buff) as WeaponBuffConfigData;
                    // The description is built from the weapon's current enhance level, not the
                    // next one.
                    string desc = WeaponDetailsWrapper.getWeaponBuffDesc(weaponBuff, data.enhance_level, weaponConfigData.getQuality(), weaponConfigData.getId());
                    m_buffValueTxt.m_content.text = StringUtils.combine(weaponBuff.getName(), " ", desc);
                    m_buffValueTxt.m_SP.spriteName = StringUtils.combine("weapon-buff", weaponBuff.getIcon());
                }
            }
            // updateRankNeed re-reads the weapon and its configuration itself, so it can also be
            // called on its own to refresh only the requirements.
            updateRankNeed();
        }

        public void updateRankNeed()
        {
            ClientWeapon data = AppCC.instance.itemController.getCurEquipWeapon();
            WeaponConfigData weaponConfigData = CDMC.instance.getData(ConfigDataType.WEAPON, data.weaponid) as WeaponConfigData;
            int curLevel = data.enhance_level;
            WeaponTempleteConfigData templeteDf = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, weaponConfigData.getTemplete()) as WeaponTempleteConfigData;
            WeaponDuanZaoConfigData lConfigData = ConfigDataManagerCenter.getWeaponDuanConfigBy(templeteDf.getEnhanceTemplete(), curLevel);
            int maxLv = weaponConfigData.getMaxLevel();
            bool maxed = false;
            if (maxLv == curLevel) {
                maxed = true;
            }
            // All material slots are hidden first, so slots filled by a longer earlier list do not
            // stay visible.
            foreach (ButtonHookWrapper ho in m_HeadList) {
                ho.hide();
            }
            string redColor = UIUtility.getRedAttriColor();
            string nextColor = UIUtility.getNextAttriColor();
            // con stays true unless a shown material is short. At the maximum level shortages are
            // ignored, so con remains true and the maxed branch below is taken.
            bool con = true;
            int index = 0;
            List<KeyValueVO> consumeList = ConsumeUtility.getComsumeList(lConfigData.getConsmue());
            foreach (KeyValueVO vo in consumeList) {
                // Entries beyond the number of slots are neither shown nor checked. With three
                // materials and two slots, a shortage of the third does not clear con.
                if (index >= m_HeadList.Count) {
                    break;
                }
                ButtonHookWrapper head = m_HeadList[index];
                UIUtility.hookLazyObjectWithWords(vo.m_key, string.Empty, head);
                string keyName = ConfigDataManagerCenter.getKeyName(vo.m_key);
                head.m_labelTxt.text = keyName;
                int myCount = ConsumeUtility.getMyCountBy(vo.m_key);
                int needNum = vo.m_value;
                UIUtility.setNeedAndOwnFormat(head.m_Txt, needNum, myCount, nextColor, redColor);
                if (myCount < needNum && !maxed) {
                    con = false;
                }
                head.show();
                index++;
            }

            // Only the first entry of the save consumption is read. A value above 0 switches the
            // panel to the failure container with the HuFu button instead of the plain submit
            // button.
            KeyValueVO failKv = ConsumeUtility.getComsumeListFirstVO(lConfigData.getSaveConsmue());
            if (failKv.m_value > 0) {
                m_failCon.show();
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(LanguageFile.UI_Enhance_06);
                int needNum = failKv.m_value;
                int id = failKv.m_key;
                int myCount = ConsumeUtility.getMyCountBy(id);
                string needNumStr = StringUtils.combine("x", needNum);
                UIUtility.hookLazyObjectWithWords(id, needNumStr, m_hufuHook);
                m_hufuHook.m_Txt.text = LanguageConfig.instance.getCommonString(LanguageFile.UI_Enhance_09, myCount);
                // Here the HuFu button depends only on owning enough of this item. The material
                // check below can still disable it but never enables it.
                if (myCount >= needNum) {
                    m_btnHuFuSubmit.isEnabled = true;
                    m_hufuHook.m_labelTxt.setOrignalColor();
                } else {
                    m_btnHuFuSubmit.isEnabled = false;
                    m_hufuHook.m_labelTxt.startErrorFlash();
                }
            } else {
                m_btnSubmit.show();
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(LanguageFile.UI_Enhance_07);
            }
            // With enough materials and below the maximum, both the plain and the fail-container
            // submit are enabled, whichever of them is visible. The HuFu button keeps the result
            // of its own check above.
            if (con && !maxed) {
                m_btnFailSubmit.isEnabled = true;
                m_btnSubmit.isEnabled = true;
            } else if(!con) {
                m_btnSubmit.isEnabled = false;
                m_btnFailSubmit.isEnabled = false;
                m_btnHuFuSubmit.isEnabled = false;
            } else if (maxed) {
                // At the maximum level everything set above is overridden. The plain submit is
                // shown disabled, the failure container is hidden, the max-level notice replaces
                // the earlier text and the material slots are hidden again.
                m_btnSubmit.isEnabled = false;
                m_btnFailSubmit.isEnabled = false;
                m_btnHuFuSubmit.isEnabled = false;
                m_btnSubmit.show();
                m_failCon.hide();
                m_noticeTxt.m_label.text = LanguageConfig.instance.getCommonString(LanguageFile.UI_Enhance_10);
                foreach (ButtonHookWrapper ho in m_HeadList) {
                    ho.hide();
                }
            }
        }
    }
}
