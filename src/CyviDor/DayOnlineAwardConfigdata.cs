/*
 * Holds one row of the online-award table. The id serves as the day, and the drops and time_gaps
 * attributes are parsed into two integer lists that the getters return whole or by index.
 */
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class DayOnlineAwardConfigData : BaseXmlConfigData
    {
        private List<int> m_dropList;
        private List<int> m_cdSecsList;

        public DayOnlineAwardConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_dropList = new List<int>();
            string drops = xmlObj.Attribute("drops");
            ConfigDataUtility.parseMultiValueInt(drops, ref m_dropList);
            m_cdSecsList = new List<int>();
            string gaps = xmlObj.Attribute("time_gaps");
            ConfigDataUtility.parseMultiValueInt(gaps, ref m_cdSecsList);
        }

        /// <summary>
        /// The row id doubles as the day number; there is no separate day attribute.
        /// </summary>
        public int getDay()
        {
            return m_id;
        }

        public List<int> getDropList()
        {
            return m_dropList;
        }

        public List<int> getCDList()
        {
            return m_cdSecsList;
        }

        /// <summary>
        /// An index at or past Count returns 0 instead of throwing, but a negative index still
        /// throws ArgumentOutOfRangeException. With two drop ids parsed, index 2 returns 0.
        /// </summary>
        public int getDropBagBy(int index)
        {
            if (index < m_dropList.Count)
            {
                return m_dropList[index];
            }

            return 0;
        }

        /// <summary>
        /// Follows the same rule for the time_gaps list: an index at or past the end gives 0.
        /// </summary>
        public int getCDTime(int index)
        {
            if (index < m_cdSecsList.Count)
            {
                return m_cdSecsList[index];
            }

            return 0;
        }
    }
}
