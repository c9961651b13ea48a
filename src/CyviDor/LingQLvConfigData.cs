/*
 * Turns one XML element into a level row and exposes it through getters. The row holds rank, inner
 * rank, inner level, quality, light count, an experience pair and four key/value collections.
 * initData reads the scalar attributes with int.Parse, so a missing or non-numeric one throws.
 * Each list attribute is split by ConfigDataUtility.parseMultiValue, and every piece is read into
 * a KeyValueVO with '|' as the delimiter argument. Lookups by key or slot return 0 when nothing
 * matches instead of throwing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security;

namespace CyviDor
{
	/// <summary>
	/// 灵气阶配置的处理类 
	/// </summary>
    public class LingQLvConfigData : BaseXmlConfigData
    {
        private KeyValueVO m_consume;
		public LingQLvConfigData(SecurityElement xmlObj ):base(xmlObj)
		{
		}
        private int rank;
        private int inner_rank;
        private int inner_level;
        private int light_count;
        private int quality;
        private KeyValueVO lingqi_exp;
        private Dictionary<int, int> m_atrDic;
        private List<KeyValueVO> m_consumeList;//消耗
        private List<KeyValueVO> m_rank_consumeList;
        private List<KeyValueVO> m_dropList;//奖励
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            rank = int.Parse(xmlObj.Attribute("rank"));
            inner_rank = int.Parse(xmlObj.Attribute("inner_rank"));
            inner_level = int.Parse(xmlObj.Attribute("inner_level"));
            quality = int.Parse(xmlObj.Attribute("quality"));
            light_count = int.Parse(xmlObj.Attribute("light_count"));
            // Starts as 0/0 and is then filled from lingqi_exp; getExpRange returns this same
            // object.
            lingqi_exp = new KeyValueVO(0, 0);
            lingqi_exp.setKeyValue(xmlObj.Attribute("lingqi_exp"),'|');

            m_atrDic = new Dictionary<int, int>();
            List<string> values = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("attr"), ref values);
            foreach(string strV in values)
            {
                KeyValueVO kvTemp = new KeyValueVO(0, 0);
                kvTemp.setKeyValue(strV, '|');
                // Assigning through the indexer means a repeated attribute key keeps the last
                // value rather than throwing, as Add would.
                m_atrDic[kvTemp.m_key] = kvTemp.m_value;
            }
            m_consumeList = new List<KeyValueVO>();
            // values is replaced with a new list before each parse, so the loop below only sees
            // pieces of this attribute, whatever the previous parse left in the old list.
            values = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("consume_list"), ref values);
            foreach (string strV in values)
            {
                KeyValueVO kvTemp = new KeyValueVO(0, 0);
                kvTemp.setKeyValue(strV, '|');
                m_consumeList.Add(kvTemp);
            }
            m_rank_consumeList = new List<KeyValueVO>();
            values = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("rank_consume"), ref values);
            foreach (string strV in values)
            {
                KeyValueVO kvTemp = new KeyValueVO(0, 0);
                kvTemp.setKeyValue(strV, '|');
                m_rank_consumeList.Add(kvTemp);
            }
            m_dropList = new List<KeyValueVO>();
            values = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("prop_list"), ref values);
            foreach (string strV in values)
            {
                KeyValueVO kvTemp = new KeyValueVO(0, 0);
                kvTemp.setKeyValue(strV, '|');
                m_dropList.Add(kvTemp);
            }
        }
        public Dictionary<int, int> getAttrDic()
        {
            return m_atrDic;
        }
        /// <summary>
        /// Returns 0 for an attribute type the row does not list, so callers cannot tell a missing
        /// attribute from an explicit zero.
        /// </summary>
        public int getAttrValueBy(int attrType)
        {
            if (m_atrDic.ContainsKey(attrType))
            {
                return m_atrDic[attrType];
            }
            return 0;
        }
        public List<KeyValueVO> getConsumeBy()
        {
            return m_consumeList;
        }
        /// <summary>
        /// Reads the key half of the prop_list entry at the given zero-based slot; slots below 0,
        /// or at or past the list count, give 0.
        /// </summary>
        public int getAddExp(int slot)
        {
            if (slot >= 0 && slot < m_dropList.Count)
            {
                return m_dropList[slot].m_key;
            }
            return 0;
        }
        public KeyValueVO getExpRange()
        {
            return lingqi_exp;
        }
        public int getQuality()
        {
            return quality;
        }
        public int getRank()
        {
            return rank;
        }
        /// <summary>
        /// Returns the row id, not a separately parsed level attribute.
        /// </summary>
        public int getLevel()
        {
            return m_id;
        }
        public int getInnerRank()
        {
            return inner_rank;
        }
        public int getInnerLevel()
        {
            return inner_level;
        }
        public int getLightCount()
        {
            return light_count;
        }
        public List<KeyValueVO> getRankConsume()
        {
            return m_rank_consumeList;
        }
    }
}
