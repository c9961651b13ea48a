/*
 * Parses one per-level row tied to a lingshou_id. The row holds its level, a name color tag, a
 * consume pair, a list of equipment item ids and an attribute dictionary, all read once in
 * initData and returned by getters.
 */
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 灵兽进阶配置的类 
    /// </summary>
    public class LingShouLvConfigData : BaseXmlConfigData
    {
        private KeyValueVO consume;
        private int lingshou_id;
        private int level;
        private Dictionary<int, int> m_atrDic;
        private List<int> equip_items;//装备道具
        private string color;
        public LingShouLvConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            lingshou_id = int.Parse(xmlObj.Attribute("lingshou_id"));
            level = int.Parse(xmlObj.Attribute("level"));
            // namecolor is a quality number that is turned into a color tag here; only the tag is
            // kept, and the number is dropped.
            int quality = int.Parse(xmlObj.Attribute("namecolor"));
            color = QualityDefinePlugin.getQualityColorTap(quality);
            consume = new KeyValueVO(0, 0);
            consume.setKeyValue(xmlObj.Attribute("consume"), '|');
            equip_items = new List<int>();
            // equip_items is indexed by getItemID with zero-based slots; out-of-range slots give
            // 0.
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("equip_items"), ref equip_items);

            m_atrDic = new Dictionary<int, int>();
            List<string> values = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("attr"), ref values);
            foreach(string strV in values)
            {
                KeyValueVO kvTemp = new KeyValueVO(0, 0);
                kvTemp.setKeyValue(strV, '|');
                // Repeated attribute keys overwrite earlier ones, so the last entry in the attr
                // text wins.
                m_atrDic[kvTemp.m_key] = kvTemp.m_value;
            }
        }
        public string getColor()
        {
            return color;
        }
        public Dictionary<int, int> getAttrDic()
        {
            return m_atrDic;
        }
        /// <summary>
        /// Missing attribute types read as 0.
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
        public int getItemID(int slot)
        {
            if (slot >= 0 && slot < equip_items.Count)
            {
                return equip_items[slot];
            }
            return 0;
        }
        /// <summary>
        /// Returns the stored list itself, so changes made by a caller show up in later getItemID
        /// calls.
        /// </summary>
        public List<int> getItemList()
        {
            return equip_items;
        }
        public int getLingShouID()
        {
            return lingshou_id;
        }
        public int getLevel()
        {
            return level;
        }
    }
}
