/*
 * Holds one rank row for a lingshou_id: its rank, a consume pair and a per-attribute bonus
 * dictionary, all parsed once by initData.
 */
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 灵兽升阶的类 
	/// </summary>
    public class LingShouRankConfigData : BaseXmlConfigData
    {
        private KeyValueVO consume;
        private int lingshou_id;
        private int rank;
        private Dictionary<int, int> m_atrDic;

        public LingShouRankConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            lingshou_id = int.Parse(xmlObj.Attribute("lingshou_id"));
            // The rank is read from the attribute named level, not rank.
            rank = int.Parse(xmlObj.Attribute("level"));
            consume = new KeyValueVO(0, 0);
            consume.setKeyValue(xmlObj.Attribute("consume"), '|');

            m_atrDic = new Dictionary<int, int>();
            List<string> values = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("attr"), ref values);
            foreach(string strV in values)
            {
                KeyValueVO kvTemp = new KeyValueVO(0, 0);
                kvTemp.setKeyValue(strV, '|');
                // The indexer lets a duplicate key in attr overwrite its earlier value instead of
                // throwing.
                m_atrDic[kvTemp.m_key] = kvTemp.m_value;
            }
        }
        /// <summary>
        /// Returns the dictionary itself, so edits made by a caller change what getAttrValueBy
        /// returns afterwards.
        /// </summary>
        public Dictionary<int, int> getAttrDic()
        {
            return m_atrDic;
        }
        /// <summary>
        /// Returns 0 for any attribute type not present in the row.
        /// </summary>
        public int getAttrValueBy(int attrType)
        {
            if (m_atrDic.ContainsKey(attrType))
            {
                return m_atrDic[attrType];
            }
            return 0;
        }
        public KeyValueVO getConsume()
        {
            return consume;
        }
        public int getLingShouID()
        {
            return lingshou_id;
        }
        public int getRank()
        {
            return rank;
        }

    }
}
