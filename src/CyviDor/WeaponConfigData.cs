/*
 * Holds one weapon row: enhance and jing lian level caps, template id, quality, career, resource
 * and model ids, name and description, plus optional rotation corrections for UI and mesh display.
 * initData parses required fields with int.Parse and optional ones through ConfigDataUtility, then
 * decodes the 'rotation' attribute into two flag-and-value pairs. getHtmName combines the name and
 * quality into colored text, and getModelId substitutes a default model.
 */
using System;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    // 基础武器强化表
    public class WeaponConfigData : BaseXmlConfigData
    {
        private int m_maxLevel;     // 最大强化等级
        private int m_maxJingLian;
        private int m_templete;     // 强化表id
        private int m_quality;      // 品质类型
        private int m_career;       // 武器职业
        private int m_resID;        // 武器模型id
        private int m_drawImageID;  // 武器asset图片id
        private string m_name;      // 武器名
        private string m_desc;      // 介绍

        private int m_nModelId;     // 3d模型id

        #region 武器旋转修正相关参数

        /// <summary>
        /// 是否需要修改UI上的旋转量
        /// </summary>
        private bool m_modifyUIRotation;

        /// <summary>
        /// 是否需要修改模型的旋转量
        /// </summary>
        private bool m_modifyMeshRotation;

        /// <summary>
        /// UI上的修正量
        /// </summary>
        private int m_uiRotation;

        /// <summary>
        /// 模型的修正量
        /// </summary>
        private int m_meshRotation;

        #endregion

        //================================================================
        public WeaponConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }


//读取
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_maxLevel = int.Parse(xmlObj.Attribute("max_enhance_lv"));
            m_quality = int.Parse(xmlObj.Attribute("quality"));
            m_career = int.Parse(xmlObj.Attribute("career"));
            m_maxJingLian = ConfigDataUtility.getIntXmlAttribute(xmlObj, "max_jing_lian_lv");
            m_templete = ConfigDataUtility.getIntXmlAttribute(xmlObj, "weapon_templete");
            m_name = xmlObj.Attribute("name");
            m_desc = xmlObj.Attribute("desc");
            m_resID = int.Parse(xmlObj.Attribute("res_id"));
            m_nModelId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "model");

            string rotation = ConfigDataUtility.getXmlAttribute(xmlObj, "rotation");
            // At first the UI flag only records whether the attribute exists at all. The branches
            // below replace both flags with the result of parsing each part.
            m_modifyUIRotation = !string.IsNullOrEmpty(rotation);
            m_modifyMeshRotation = m_modifyUIRotation;
            if (m_modifyUIRotation)
            {
                int index = rotation.IndexOf('|');
                // The format is 'ui' or 'ui|mesh'. '90' gives UI 90 and no mesh correction,
                // '90|-45' gives UI 90 and mesh -45, and 'abc|30' turns off the UI correction but
                // keeps mesh 30.
                if (index == -1)
                {
                    this.m_modifyMeshRotation = false;
                    // TryParse writes 0 on failure, so a disabled correction also reads 0 from its
                    // getter.
                    this.m_modifyUIRotation = int.TryParse(rotation, out this.m_uiRotation);
                }
                else
                {
                    this.m_modifyUIRotation = int.TryParse(rotation.Substring(0, index), out this.m_uiRotation);
                    this.m_modifyMeshRotation = int.TryParse(rotation.Substring(index + 1), out this.m_meshRotation);
                }
            }
        }

        public int getResID()
        {
            return m_resID;
        }

        public int getDrawID()
        {
            return m_drawImageID;
        }

        public string getName()
        {
            return m_name;
        }

        public string getHtmName()
        {
            // The quality picks a color tag, and ConfigDataUtility.getColorText then wraps the
            // plain name in it.
            String c = QualityDefinePlugin.getQualityColorTap(this.getQuality());
            return ConfigDataUtility.getColorText(m_name, c);
        }

        public string getDesc()
        {
            return m_desc;
        }

        public int getMaxJingLian()
        {
            return m_maxJingLian;
        }

        public int getTemplete()
        {
            return m_templete;
        }

        public int getMaxLevel()
        {
            return m_maxLevel;
        }

        public int getQuality()
        {
            return m_quality;
        }

        public int getCareer()
        {
            return m_career;
        }

        public int getModelId()
        {
            // A zero or negative model id falls back to model 1.
            if (m_nModelId > 0)
            {
                return m_nModelId;
            }
            return 1;
        }

        /// <summary>
        /// 是否需要修改UI上的旋转量
        /// </summary>
        public bool getNeedModifyUIRotation()
        {
            return this.m_modifyUIRotation;
        }

        public int getUIRotation()
        {
            return this.m_uiRotation;
        }

        /// <summary>
        /// 是否需要修改模型的旋转量
        /// </summary>
        public bool getNeedModifyMeshRotation()
        {
            return this.m_modifyMeshRotation;
        }

        public int getMeshRotation()
        {
            return this.m_meshRotation;
        }
    }
}
