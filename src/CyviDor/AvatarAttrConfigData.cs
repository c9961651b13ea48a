/*
 * Reads one XML element into an integer id and a list of key/value pairs taken from its attrs
 * attribute, then answers lookups of a value by key.
 */
namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using System.Security;

    public class AvatarAttrConfigData : BaseXmlConfigData
    {
        private List<KeyValueVO> m_attrList;

        public AvatarAttrConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            this.m_id = int.Parse(xmlObj.Attribute("id"));
            string key = "attrs";
            List<string> srcData = new List<string>();
            this.m_attrList = new List<KeyValueVO>();
            // Each entry that parseMultiValue yields from attrs becomes one KeyValueVO, read by
            // setKeyValue with '|' as separator, kept in entry order.
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute(key), ref srcData);
            foreach (string pairStr in srcData)
            {
                KeyValueVO item = new KeyValueVO(0, 0);
                item.setKeyValue(pairStr, '|');
                this.m_attrList.Add(item);
            }
        }

        /// <summary>
        /// Linear scan that returns the first pair whose key matches, so later duplicates are never
        /// seen; a missing key returns 0, the same as a stored value of 0.
        /// </summary>
        public int getValue(int type)
        {
            foreach (KeyValueVO evo in this.m_attrList)
            {
                if (evo.m_key == type)
                {
                    return evo.m_value;
                }
            }
            return 0;
        }

        public List<KeyValueVO> getAttrList()
        {
            return this.m_attrList;
        }
    }
}
