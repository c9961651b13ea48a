/*
 * Renders one side of the role comparison. It has a role container holding name, level, career
 * icon, power, PK attributes, rank stars and avatar, and a weapon container holding the coloured
 * weapon name, a rotated weapon sprite, attribute rows and the first buff. onInitWrapper binds
 * each attribute field to an attribute type parsed from its object name. setCharDetails later
 * reads that type back to fill in values and, when given a second RoleData, marks each value as
 * higher or lower than the other. setWeaponDetails looks up weapon and buff config by id and fills
 * as many attribute rows as both the data and the UI allow. The owning view decides which
 * container is visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;
using com.bridano.v2.enm;
using com.bridano.v2.item;

namespace CyviDor
{
    class CheckRoleWrapper : UIWrapper
    {
        public UIWrapper m_roleContainer;
        public TextFieldWrapper m_nameTxt;
        public UIRoleRenderHookWrapper m_avatar;
        public AnimationNumberWrapper m_powerNumberWrapper;
        public List<TextFieldWrapper> m_attriList;
        public List<SkillStarWrapper> m_starList;

        public UIWrapper m_weaponContainer;
        public UISpriteWrapper m_dragHookWrapper;
        public TextFieldWrapper m_weaponHookTxt;
        public List<SkillStarWrapper> m_weaponstarList;
        public List<TextFieldWrapper> m_weaponattriList;
        public TextFieldWrapper m_buffTxt;

        [HideInInspector]
        public UIAtlas m_atlas;

        /// <summary>
        /// Holds the weapon's attribute key/value pairs. setWeaponDetails replaces it with the list
        /// returned by the item controller.
        /// </summary>
        private List<KeyValueVO> curLvAttrDic;
        private List<KeyValueVO> nextLvAttrDic;

        /// <summary>
        /// Disposes each child wrapper and wrapper list and nulls its field.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_weaponContainer, false, destroy);
            m_weaponContainer = null;
            UIWrapperHelper.instance.dispose(m_dragHookWrapper, false, destroy);
            m_dragHookWrapper = null;
            UIWrapperHelper.instance.dispose(m_weaponHookTxt, false, destroy);
            m_weaponHookTxt = null;
            UIWrapperHelper.instance.dispose(m_buffTxt, false, destroy);
            m_buffTxt = null;

            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_weaponattriList, false, destroy);
            m_weaponattriList = null;

            UIWrapperHelper.instance.dispose(m_roleContainer, false, destroy);
            m_roleContainer = null;
            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
            m_nameTxt = null;
            UIWrapperHelper.instance.dispose(m_avatar, false, destroy);
            m_avatar = null;
            UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy);
            m_powerNumberWrapper = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_attriList, false, destroy);
            m_attriList = null;
            UIWrapperHelper.instance.dispose<SkillStarWrapper>(m_starList, false, destroy);
            m_starList = null;

            UIWrapperHelper.instance.dispose(m_weaponContainer, false, destroy);
            m_weaponContainer = null;
            UIWrapperHelper.instance.dispose(m_dragHookWrapper, false, destroy);
            m_dragHookWrapper = null;
            UIWrapperHelper.instance.dispose<SkillStarWrapper>(m_weaponstarList, false, destroy);
            m_weaponstarList = null;
        }

        protected override void onInitWrapper()
        {
            // Field names must be "attr" followed by an integer. For example, "attr5" gets the
            // config name for type 5, the sprite "icon_pkAttr_5" and param 5, which setCharDetails
            // reads back.
            foreach (TextFieldWrapper wrapper in m_attriList)
            {
                string name = wrapper.name.Substring("attr".Length);
                int type = int.Parse(name);
                wrapper.m_label.text = ConfigDataManagerCenter.getPkAttriName(type);
                wrapper.m_bgSP.spriteName = StringUtils.combine("icon_pkAttr_", type);
                wrapper.setParam(type);
            }
        }

        /// <summary>
        /// Hides both containers. The view then shows whichever one the current tab needs.
        /// </summary>
        public void reset()
        {
            m_roleContainer.hide();
            m_weaponContainer.hide();
        }

        public void setWeaponDetails(ClientWeapon weaponInfo, UIAtlas atlas, int career)
        {
            m_atlas = atlas;
            // The weapon is looked up in config data 48 by weaponid. When it is missing, an error
            // is logged and the panel keeps its previous contents.
            WeaponConfigData weaponData = (ConfigDataManagerCenter.getInstance().getData(48, weaponInfo.weaponid)) as WeaponConfigData;
            if (weaponData == null)
            {
                Debug.LogError("Miss Weapon ID:" + weaponInfo.weaponid);
                return;
            }
            // Copies enhance into enhance_level on the passed ClientWeapon. The label and the buff
            // description below both read that field.
            weaponInfo.enhance_level = weaponInfo.enhance;
            // The frame sprite is "quality-" plus the quality. The text is name, "+" and enhance
            // level in the quality colour, so a weapon named "Blade" at enhance 3 shows "Blade+3".
            m_weaponHookTxt.m_SP.spriteName = StringUtils.combine("quality-", weaponData.getQuality());
            int strength = weaponInfo.enhance_level;
            string color = QualityDefine.getQualityColorTap(weaponData.getQuality());
            string levelString = StringUtils.combine(weaponData.getName(), "+", strength);
            string finalText = ConfigDataUtility.getColorText(levelString, color);
            m_weaponHookTxt.m_content.text = finalText;
            
            Vector3 euler = m_dragHookWrapper.transform.localEulerAngles;
            // Uses the weapon's own UI rotation when its config asks for it, and otherwise the
            // career's default rotation.
            euler.z = weaponData.getNeedModifyUIRotation() ? weaponData.getUIRotation() : ConfigDataManagerCenter.getCareerDefaultUIRotation(career);
            m_dragHookWrapper.transform.eulerAngles = euler;
            string resName = weaponData.getResID().ToString();
            m_dragHookWrapper.atlas = m_atlas;
            m_dragHookWrapper.spriteName = resName;
            m_dragHookWrapper.snap();
           

            // Every row is hidden first so rows from a previously shown weapon do not linger. Only
            // rows that receive data are shown again.
            foreach (TextFieldWrapper wrapper in m_weaponattriList)
            {
                wrapper.hide();
            }
            if (curLvAttrDic == null)
            {
                curLvAttrDic = new List<KeyValueVO>();
            }
            else
            {
                curLvAttrDic.Clear();
            }
            if (nextLvAttrDic == null)
            {
                nextLvAttrDic = new List<KeyValueVO>();
            }
            else
            {
                nextLvAttrDic.Clear();
            }
            curLvAttrDic = AppCC.instance.itemController.getWeaponAttrList(weaponInfo);
            // Stops at whichever list is shorter. With 5 attributes and 4 rows, only the first 4
            // attributes appear.
            for (int i = 0; i < curLvAttrDic.Count; i++)
            {
                if (i >= m_weaponattriList.Count)
                {
                    break;
                }
                TextFieldWrapper wrapper = m_weaponattriList[i];
                int key = curLvAttrDic[i].m_key;
                int value = curLvAttrDic[i].m_value;
                wrapper.m_bgSP.spriteName = StringUtils.combine("icon_pkAttr_",key);
                string name = ConfigDataManagerCenter.getPkAttriName(key);
                wrapper.m_content.text = StringUtils.combine(string.Empty, value.ToString());
                wrapper.show();
            }
            // The enhance level is passed as the buff level when building the buff description.
            int buffID = weaponInfo.enhance_level;
            // Only the first buff slot is displayed, so buffs needs at least one element. A value
            // of 0 or less hides the buff text, and a positive value is looked up in config data
            // 49.
            int smallBuff = weaponInfo.buffs[0];
            if (smallBuff > 0)
            {
                WeaponBuffConfigData smallBuffData = (ConfigDataManagerCenter.getInstance().getData(49, smallBuff)) as WeaponBuffConfigData;
                m_buffTxt.m_label.text = smallBuffData.getName();
                m_buffTxt.m_SP.spriteName = StringUtils.combine("weapon-buff", smallBuffData.getIcon());
                m_buffTxt.m_SP.snap();
                string smallBuffDesc = WeaponDetailsWrapper.getWeaponBuffDesc(smallBuffData, buffID, weaponData.getQuality(), weaponData.getId());
                m_buffTxt.m_content.text = smallBuffDesc;
                m_buffTxt.show();
            }
            else
            {
                m_buffTxt.hide();
            }
        }

        /// <summary>
        /// Fills the role container from roleData. When roleDataCompare is given, each attribute is
        /// compared against it.
        /// </summary>
        public void setCharDetails(RoleData roleData, RoleData roleDataCompare = null)
        {
            m_nameTxt.m_content.text = roleData.getName();
            m_nameTxt.m_label.text = LanguageConfig.instance.getCommonString(873, roleData.getLevel());
            m_nameTxt.m_SP.spriteName = StringUtils.combine("roleIcon_", roleData.getCareer());
            int power = roleData.getPKPower();
			
            m_powerNumberWrapper.setNum(power, power);
            foreach (TextFieldWrapper wrapper in m_attriList)
            {
                // The attribute type was stored as the param in onInitWrapper.
                int key = (int)wrapper.getParam();
                int value = roleData.getRealPkAttr((kPKAttr)key);

                wrapper.m_content.text = value.ToString();
                // The arrow starts hidden and is shown only when the compared value differs; equal
                // values stay plain. For example, own 120 against 150 turns red with "attr-down",
                // and 150 against 120 turns green with "attr-up".
                if (wrapper.m_SP != null)
                {
                    wrapper.m_SP.hide();
                }
                if (roleDataCompare != null)
                {
                    int valueCompare = roleDataCompare.getRealPkAttr((kPKAttr)key);
                    if (valueCompare > value)
                    {
                        wrapper.m_content.text = ConfigDataUtility.getColorText(value.ToString(), "[ff0000]");
                        wrapper.m_SP.show();
                        wrapper.m_SP.spriteName = "attr-down";
                    }
                    else if (valueCompare < value)
                    {
						 wrapper.m_content.text = ConfigDataUtility.getColorText(value.ToString(),"[00ff00]");
                        wrapper.m_SP.show();
                        wrapper.m_SP.spriteName = "attr-up";
                    }
                }
            }

            // The rank is looked up in config data 26. A missing entry is logged only in debug
            // builds, and the stars are then left untouched.
            int roleRankLevel = roleData.getRoleRankLevel();
            RoleRankConfigData roleRankData = (ConfigDataManagerCenter.getInstance().getData(26, roleRankLevel)) as RoleRankConfigData;
            if (roleRankData == null)
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.LogError(StringUtils.combine("roleid:", roleData.getUID(), " role_ranklv:", roleRankLevel, " not found"));
                }
            }
            if (roleRankData != null)
            {
                int lv = roleRankData.getRank();
                int innerLevel = roleRankData.getInnerLevel() - 1;
                // Every star receives the same rank and icon scale.
                for (int i = 0; i < m_starList.Count; i++)
                {
                    SkillStarWrapper starWrapper = m_starList[i];
                    starWrapper.setDetails(lv, roleRankData.geticonScale(), false);
                }
            }
            ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetRenderTextureByRoleData(roleData, m_avatar, 917);

            //加称号
            if (m_avatar != null && GameCommonInfo.MY_UID != roleData.uniqueID)
            {
                // Titles are set only when an avatar exists and the role is not the local player.
                // Both title types are read from the role's equipped titles.
                int roleTitle1ID = roleData.getEquipTypeTitle(TitleConfigData.TYPE_1);
                int roleTitle2ID = roleData.getEquipTypeTitle(TitleConfigData.TYPE_2);
                m_avatar.setHeaderTitle(roleTitle1ID, roleTitle2ID);
            }
        }
    }
}
