/*
 * Fills one row of the weapon refining list for the refined attribute selected by m_attrIndex,
 * showing the next refine level and the attribute's name, icon and value. updateDetails first
 * hides the error text and the refine button via reset, then shows at most one of them. It shows
 * an error when the refine level is at its maximum or an enhance-history requirement is unmet.
 * Otherwise it shows the button, with a notice marker when the UI controller reports that the
 * attribute can rank up.
 */
using System;
using System.Linq;
using UnityEngine;
using com.bridano.v2.item;
using com.bridano.v2.character;

namespace CyviDor
{
    /// <summary>
    /// Wrapper for my class
    /// </summary>
    public class WeaponFosterItemWrapper : UIParamWrapper
    {

        /// <summary>
        /// 标签名称: nameLabel
        /// 标签类型: UILabel
        /// </summary>
        public UILabelWrapper m_nameLabel;

        /// <summary>
        /// 标签名称: attrTxt
        /// 标签类型: TextField
        /// </summary>
        public TextFieldWrapper m_attrTxt;

        /// <summary>
        /// 标签名称: btnFoster
        /// 标签类型: UIImageButton
        /// </summary>
        public UIImageButtonWrapper m_btnFoster;

        /// <summary>
        /// 标签名称: errorTxt
        /// 标签类型: UILabel
        /// </summary>
        public UILabelWrapper m_errorTxt;

        /// <summary>
        /// 标签名称: attrIndex
        /// 标签类型: int
        /// </summary>
        [HideInInspector]
        public int m_attrIndex;

        public WeaponFosterItemWrapper() : base()
        {
        }

        /// <summary>
        /// 释放对象
        /// </summary>
        [HideInInspector]
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_nameLabel, false, destroy, true);
            m_nameLabel = null;

            UIWrapperHelper.instance.dispose(m_attrTxt, false, destroy, true);
            m_attrTxt = null;

            UIWrapperHelper.instance.dispose(m_btnFoster, false, destroy, true);
            m_btnFoster = null;

            UIWrapperHelper.instance.dispose(m_errorTxt, false, destroy, true);
            m_errorTxt = null;
        }


        /// <summary>
        /// 初始化包装件
        /// </summary>
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }


        public void reset()
        {
            // Both start hidden, so a row reused for another weapon or index shows only what this
            // call decides.
            m_errorTxt.hide();
            m_btnFoster.hide();
        }


        public void updateDetails(ClientWeapon curWeapon)
        {
            reset();
            WeaponConfigData weaponConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.WEAPON, curWeapon.weaponid) as WeaponConfigData;
            WeaponTempleteConfigData templeteDf = CDMC.instance.getData(ConfigDataType.WEAPON_TEMPLETE, weaponConfigData.getTemplete()) as WeaponTempleteConfigData;
            // An index past the weapon's refined attributes leaves both the error and the button
            // hidden and the labels unchanged.
            if (m_attrIndex >= curWeapon.refine_attr.Count)
            {
                return;
            }
            AttrKeyValue attribute = curWeapon.refine_attr[m_attrIndex];
            int maxJing = weaponConfigData.getMaxJingLian();
            // Relies on refine_attr_lv holding an entry at the same index as refine_attr.
            int curLv = curWeapon.refine_attr_lv[m_attrIndex].value;
            WeaponRefineConfigData weaponRefCfg = ConfigDataManagerCenter.getWeaponRefConfigBy(templeteDf.getRefineTemplete(), curLv);
            int nextLv = curLv + 1;
            m_nameLabel.text = LanguageConfig.instance.getCommonString(LanguageFile.UI_Composite_08, nextLv);
            m_attrTxt.m_label.text = ConfigDataManagerCenter.getPkAttriName(attribute.key);
            m_attrTxt.m_bgSP.spriteName = StringUtils.combine("icon_pkAttr_", attribute.key);
            m_attrTxt.m_content.text = StringUtils.combine(string.Empty,attribute.value);
            // The checks run in order and the first match decides the row: maximum refine level,
            // then the current level's enhance requirement against his_enhance, then the next
            // level's requirement.
            if ( curLv >= maxJing)
            {
                m_errorTxt.text = LanguageConfig.instance.getCommonString(LanguageFile.Weapon_09);
                m_errorTxt.show();
            }
            else if (curWeapon.his_enhance < weaponRefCfg.getNeedEnhanceLv())
            {
                m_errorTxt.text = LanguageConfig.instance.getCommonString(LanguageFile.UI_Composite_09, weaponRefCfg.getNeedEnhanceLv());
                m_errorTxt.show();
            }
            else
            {
                WeaponRefineConfigData tweaponRefCfg = ConfigDataManagerCenter.getWeaponRefConfigBy(templeteDf.getRefineTemplete(), curLv + 1);
                // tMin is the next level's minimum for this attribute. Once the value plus one
                // reaches it, the next level's enhance requirement is also checked. For example, a
                // value of 49 and a minimum of 50 give 50 >= 50, so with his_enhance 8 and a
                // requirement of 10 the row shows 10.
                int tMin = tweaponRefCfg.getAttrMinValue(attribute.key);
                int tCurMax = attribute.value + 1;
                if (tCurMax >= tMin && curWeapon.his_enhance < tweaponRefCfg.getNeedEnhanceLv())
                {
                    m_errorTxt.text = LanguageConfig.instance.getCommonString(LanguageFile.UI_Composite_09, tweaponRefCfg.getNeedEnhanceLv());
                    m_errorTxt.show();
                }
                else
                {
                    // The button is shown whenever no error applies; the notice marker on it only
                    // reflects canWeaponAttrRankUp for this index.
                    bool canRank = AppCC.instance.uiController.canWeaponAttrRankUp(m_attrIndex);
                    if (canRank)
                    {
                        m_btnFoster.m_noticeSP.show();
                    }
                    else
                    {
                        m_btnFoster.m_noticeSP.hide();
                    }
                    m_btnFoster.show();
                }
            }
        }
    }
}
