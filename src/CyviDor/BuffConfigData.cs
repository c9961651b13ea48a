/*
 * Reads a buff definition from one XML element in initData. initData overwrites the id and fills
 * name, description, type codes, icon, cooldowns, an add parameter split on '|' and a
 * comma-separated list of copy types. Getters only return stored values, so they give defaults, or
 * throw on the null list and parameter, until initData has run. getAddParamValueStr formats the
 * add parameter as a raw number or as a percentage, depending on the function type.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class BuffConfigData : BaseXmlConfigData
    {

        public BuffConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public static int NORMAL = 1;
        public static int MAGIC = 2;
        public static int MAGIC_COIN_BUFF = 2001;
        public static int MAGIC_EXP_BUFF = 2000;
        private int m_bufftype;
        private int m_type;
        private int m_channel;
        private int m_initTime;
        private string m_name;
        private string m_desc;
        private int m_resid;
        private int m_flashCD;
        private int m_CD;
        private KeyValueVO m_addParam;
        private List<int> m_copyTypeList;

        public override void initData(SecurityElement xmlObj)
        {
            m_addParam = new KeyValueVO(0, 0);
            // int.Parse accepts only decimal text and throws on a missing attribute, unlike the
            // base constructor, which also takes "0x" ids.
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_name = xmlObj.Attribute("name");
            m_desc = xmlObj.Attribute("desc");
            m_type = int.Parse(xmlObj.Attribute("type"));
            m_bufftype = int.Parse(xmlObj.Attribute("buff_type"));
            m_resid = int.Parse(xmlObj.Attribute("icon"));
            m_flashCD = int.Parse(xmlObj.Attribute("flash_cd"));
            // The "value" attribute is stored as the cooldown that getCD returns.
            m_CD = int.Parse(xmlObj.Attribute("value"));
            string strParam = xmlObj.Attribute("add_param");
            m_addParam.setKeyValue(strParam, '|');
            m_copyTypeList = new List<int>();
            string copytype = xmlObj.Attribute("show_in_copy_type");
            ConfigDataUtility.splitInt(copytype, ',', ref m_copyTypeList);

        }

        /// <summary>
        /// True when the type appears in "show_in_copy_type"; needs initData first, because the
        /// list is created there.
        /// </summary>
        public bool isShopInCopyType(int type)
        {
            if (m_copyTypeList.Contains(type))
            {
                return true;
            }
            return false;
        }

        public int getID()
        {
            return m_id;
        }
        public int getCD()
        {
            return m_CD;
        }
        public int getFlashCD()
        {
            return m_flashCD;
        }
        public int getIconID()
        {
            return m_resid;
        }
        public string getName()
        {
            return m_name;
        }
        public string getDesc()
        {
            return m_desc;
        }

        public int getFunType()
        {
            return m_type;
        }
        public int getBuffType()
        {
            return m_bufftype;
        }

        public KeyValueVO getAddParamVO()
        {
            return m_addParam;
        }
        public int getAddParamValue()
        {

            return m_addParam.m_value;
        }
        public string getAddParamValueStr()
        {
            // Function types 104 and 110 show the value as it is. Any other type divides by 100
            // with integer division and joins "%" after it through StringUtils.combine, so 250
            // shows as "2%" and 99 as "0%".
            if (m_type == 104 || m_type == 110)
            {
                return m_addParam.m_value.ToString();
            }
            else
            {
                return StringUtils.combine((m_addParam.m_value / 100).ToString(), "%");
            }
        }
    }
}
