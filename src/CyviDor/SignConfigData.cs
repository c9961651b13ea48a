/*
 * Sign-in record. initData reads the drop and re-sign consume id lists, then three multi-value
 * attributes whose items are each parsed with '|' into a KeyValueVO: VIP awards, resist-day drops
 * and resist-day icons. Lookups scan those lists by key, and the index getters return 0 past the
 * end of their list.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class SignConfigData : BaseXmlConfigData
    {

        public SignConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        private List<int> m_dropList;
        private List<int> m_reSignConsumeList;
        private List<KeyValueVO> m_vipAwardList;
        private List<KeyValueVO> m_resistList;
        private List<KeyValueVO> m_iconList;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_dropList = new List<int>();
            string strIDs = xmlObj.Attribute("drops");
            ConfigDataUtility.parseMultiValueInt(strIDs, ref m_dropList);
            m_reSignConsumeList = new List<int>();
            string strIds = xmlObj.Attribute("consume");
            ConfigDataUtility.parseMultiValueInt(strIds, ref m_reSignConsumeList);
            m_vipAwardList = new List<KeyValueVO>();
            List<string> lstStr = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("vip_drops"), ref lstStr);
            // Each item gets its own KeyValueVO, added in the order parseMultiValue returned the
            // items.
            foreach (string pair in lstStr)
            {
                KeyValueVO outKV = new KeyValueVO(0, 0);
                outKV.setKeyValue(pair, '|');
                m_vipAwardList.Add(outKV);
            }

            m_resistList = new List<KeyValueVO>();
            List<string> lstrStr = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("resist_day_drop"), ref lstrStr);
            foreach (string pair in lstrStr)
            {
                KeyValueVO outKV = new KeyValueVO(0, 0);
                outKV.setKeyValue(pair, '|');
                m_resistList.Add(outKV);
            }

            m_iconList = new List<KeyValueVO>();
            List<string> lsticonStr = new List<string>();
            ConfigDataUtility.parseMultiValue(xmlObj.Attribute("resist_day_icon"), ref lsticonStr);
            foreach (string pair in lsticonStr)
            {
                KeyValueVO outKV = new KeyValueVO(0, 0);
                outKV.setKeyValue(pair, '|');
                m_iconList.Add(outKV);
            }
        }

        public List<KeyValueVO> getRisitList()
        {
            return m_resistList;
        }

        /// <summary>
        /// Returns the value of the first icon entry whose key equals totleDay, or else the last
        /// entry's value. With keys 1, 3 and 7, day 3 gives its own icon and day 5 gives day 7's.
        /// An empty icon list makes the fallback index -1, which throws.
        /// </summary>
        public int getIcon(int totleDay)
        {
            foreach (KeyValueVO key in m_iconList)
            {
                if (key.m_key == totleDay)
                {
                    return key.m_value;
                }
            }
            return m_iconList[m_iconList.Count - 1].m_value;
        }

        /// <summary>
        /// Returns the whole entry for the first matching day, or null when no entry has that key.
        /// </summary>
        public KeyValueVO getVipDate(int day)
        {
            foreach (KeyValueVO vipdate in m_vipAwardList)
            {
                if (vipdate.m_key == day)
                {
                    return vipdate;
                }
            }
            return null;
        }

        public List<int> getDropBagList()
        {
            return m_dropList;
        }

        public int getDropBag(int index)
        {
            // An index at or past the count gives 0; a negative index still reaches the list and
            // throws.
            if (index < m_dropList.Count)
            {
                return m_dropList[index];
            }
            return 0;
        }

        /// <summary>
        /// Same bounds rule as getDropBag, applied to the re-sign consume list.
        /// </summary>
        public int getResignConsume(int index)
        {
            if (index < m_reSignConsumeList.Count)
            {
                return m_reSignConsumeList[index];
            }
            return 0;
        }
    }
}
