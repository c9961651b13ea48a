/*
 * Holds one level of a pet enhance table. initData reads the template, level, required player
 * level, an experience range and a list of attribute bonuses, each bonus being a key/value pair.
 * getMinExp and getMaxExp read the key and value of the range, and getAttriBy searches the bonus
 * list for one attribute type.
 */
using System;
using System.Collections.Generic;
using System.Security;
using UnityEngine;

namespace CyviDor
{
    //神兽升级数据
    public class NPetEnhanceConfigData : BaseXmlConfigData
    {
        private int m_templete;
        private int m_enhance;      //宠物等级
        private int m_needRoleLevel;   //该等级需要的玩家等级
        private KeyValueVO m_expRange;   //经验范围
        private KeyValueVO m_consume;   //升级需要的材料
        private List<KeyValueVO> m_attriList;  //该宠物等级赋予的属性


        //================================================================
        public NPetEnhanceConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }


        //读取
        public override void initData(SecurityElement xmlObj)
        {
            //units
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_templete = int.Parse(xmlObj.Attribute("t"));
            m_enhance = int.Parse(xmlObj.Attribute("e"));
            m_needRoleLevel = int.Parse(xmlObj.Attribute("n"));
            m_expRange = new KeyValueVO(0, 0);
            m_expRange.setKeyValue(xmlObj.Attribute("er"), '|');

            m_attriList = new List<KeyValueVO>();
            // The 'a1' attribute is first split into strings by parseMultiValue. Each string is
            // then split on '|' into its own KeyValueVO, so the list keeps the order of the
            // attribute text.
            List<string> list = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("a1"), ref list);
            for (int i = 0, iLen = list.Count; i < iLen; i++)
            {
                KeyValueVO kvo = new KeyValueVO(0, 0);
                kvo.setKeyValue(list[i], '|');
                m_attriList.Add(kvo);
            }
        }

        public int getLevel()
        {
            return m_enhance;
        }

        public int getMaxExp()
        {
            return m_expRange.m_value;
        }

        public int getMinExp()
        {
            return m_expRange.m_key;
        }

        public int getTemplete()
        {
            return m_templete;
        }

        public int getNeedRoleLevel()
        {
            return m_needRoleLevel;
        }

        public KeyValueVO getConsume()
        {
            return m_consume;
        }

        public int getAttriBy(int attriType)
        {
            // A linear scan in which the first pair with a matching key wins, and a type not in
            // the list yields 0. For example, with (1, 100) and (2, 50), getAttriBy(2) is 50 and
            // getAttriBy(9) is 0.
            foreach (KeyValueVO kvo in m_attriList)
            {
                if (kvo.m_key == attriType)
                {
                    return kvo.m_value;
                }
            }

            return 0;
        }

        public List<KeyValueVO> getAttriList()
        {
            return m_attriList;
        }
    }
}
