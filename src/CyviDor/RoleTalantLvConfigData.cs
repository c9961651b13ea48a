/*
 * Reads one level of one talent from an XML element. It holds the talent id, the level, the role
 * level needed, the attribute bonuses and a single consume pair. The bonuses are parsed once and
 * stored two ways: an ordered list and a dictionary keyed by the attribute key.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
	public class RoleTalantLvConfigData : BaseXmlConfigData
    {
        private int m_talantid;
        private int m_level;
        private int m_needRoleLevel;
        /// <summary>
        /// Keeps every pair in configuration order, duplicates included.
        /// </summary>
        private List<KeyValueVO> m_attriList;
        /// <summary>
        /// Holds the same pairs as m_attriList, but a duplicate key keeps only its last value.
        /// </summary>
        private Dictionary<int, int> m_attriDic;
        private KeyValueVO m_consume;

        public RoleTalantLvConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_talantid = int.Parse(xmlObj.Attribute("talent_id"));
            m_level = int.Parse(xmlObj.Attribute("talent_level"));
            m_needRoleLevel = int.Parse(xmlObj.Attribute("need_role_level"));
            m_attriDic = new Dictionary<int, int>();
            m_attriList = new List<KeyValueVO>();
            List<string> attrPairs = new List<string>();
            // Each piece is passed to setKeyValue with '|' as separator and then added to both
            // collections, so the list and dictionary stay in step.
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("attr_add"), ref attrPairs);
            foreach (string s in attrPairs)
            {
                KeyValueVO tmp = new KeyValueVO();
                tmp.setKeyValue(s, '|');
                m_attriList.Add(tmp);
                m_attriDic[tmp.m_key] = tmp.m_value;
            }
            
            m_consume = new KeyValueVO();
            // consume is one '|' pair, parsed like a single piece of attr_add.
            m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');
        }

        public int getTalantID()
        {
            return m_talantid;
        }
        
        public int getLevel()
        {
            return m_level;
        }

        public KeyValueVO getConsmue()
        {
            return m_consume;
        }

        /// <summary>
        /// Returns the stored list itself, so changes by a caller affect this config.
        /// </summary>
        public List<KeyValueVO> getAttriList()
        {
            return m_attriList;
        }

        public Dictionary<int, int> getAttriDic()
        {
            return m_attriDic;
        }
    }	// end of RoleTalantLvConfigData
}
