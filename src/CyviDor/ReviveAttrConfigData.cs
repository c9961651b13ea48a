/*
 * Holds one revive-attribute row: a level range and a list of attribute ID/value pairs. initData
 * splits the "lv" text at '|' into a lower and an upper bound, and parses "attr" as
 * comma-separated key|value pairs. isInLvRange tests a level against those bounds.
 * getAttrValueByID returns the first value whose key matches.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class ReviveAttrConfigData : BaseXmlConfigData
    {
        List<KeyValuePair> m_attrList = new List<KeyValuePair>();
        KeyValuePair m_lvRange;

        public ReviveAttrConfigData(SecurityElement xmlObj) : base(xmlObj) { }

        public override void initData(SecurityElement xmlObj)
        {
            string attrStr = ConfigDataUtility.getXmlAttribute(xmlObj, "lv");

            if (!string.IsNullOrEmpty(attrStr))
            {
                int index = attrStr.IndexOf("|");

                // The range object exists only when "lv" is non-empty. Otherwise it stays null,
                // and isInLvRange always returns false.
                m_lvRange = new KeyValuePair();

                // A side that doesn't parse opens that end of the range. For example, "|50" gives
                // an empty lower part, so the range is int.MinValue up to 50.
                if (!int.TryParse(attrStr.Substring(0, index), out m_lvRange.key))
                {
                    m_lvRange.key = int.MinValue;
                }

                if (!int.TryParse(attrStr.Substring(index + 1), out m_lvRange.value))
                {
                    m_lvRange.value = int.MaxValue;
                }
            }

            attrStr = ConfigDataUtility.getXmlAttribute(xmlObj, "attr");

            // Each pair is split on ',' and then on '|', so "1|20,2|5" gives (1,20) and (2,5).
            ConfigDataUtility.parseKeyValuePairList(attrStr, ref m_attrList, ',', '|');
        }

        public bool isInLvRange(int level)
        {
            // Both bounds are inclusive. For "10|50", levels 10 and 50 pass, and level 51 fails.
            if (m_lvRange != null && level >= m_lvRange.key && level <= m_lvRange.value)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A linear scan returns the first pair whose key equals attrID. If no pair matches, it
        /// returns 0.
        /// </summary>
        public int getAttrValueByID(int attrID)
        {
            for (int i = 0, len = m_attrList.Count; i < len; i++)
            {
                if (m_attrList[i].key == attrID)
                {
                    return m_attrList[i].value;
                }
            }

            return 0;
        }
    }
}
