/*
 * Holds one monster pool read from XML and picks a monster from it by weighted random choice.
 * initData fills two parallel lists, where each monster ID at index i has the weight at the same
 * index. getTotalShowRate sums the weights once and caches the total. Both pickers then walk the
 * weights, taking away each one until the remaining number falls below a weight.
 * getRandomMonsterID draws its number from UtilityFunction.rangeInt. getRandomMonsterIDBySeed
 * turns a caller-supplied seed into the number instead, so the same seed gives the same monster.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class CopyMonsterBagConfigData : BaseCopyConfigData
    {
        List<int> m_monsterIDList;
        List<int> m_monsterShowRate;
        /// <summary>
        /// -1 marks the total as not yet computed. Any other value is the cached sum that
        /// getTotalShowRate returns.
        /// </summary>
        int m_totalCount = -1;

        public CopyMonsterBagConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        /// <summary>
        /// Runs the base parsing first, then fills the ID list and the weight list from "monsters"
        /// and "rate". The pickers index both lists with the same i, so the two attributes must
        /// list entries in matching order.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);

            m_monsterIDList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("monsters"), ref m_monsterIDList);

            m_monsterShowRate = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("rate"), ref m_monsterShowRate);
        }

        public List<int> getMonsterIDList()
        {
            return m_monsterIDList;
        }

        public List<int> getMonsterShowRate()
        {
            return m_monsterShowRate;
        }

        /// <summary>
        /// The sum is cached on the first call. Later calls return it without rereading
        /// m_monsterShowRate. For example, weights [3,5] give 8.
        /// </summary>
        public int getTotalShowRate()
        {
            if (m_totalCount != -1)
            {
                return m_totalCount;
            }

            m_totalCount = 0;
            for (int i = 0, len = m_monsterShowRate.Count; i < len; i++)
            {
                m_totalCount += m_monsterShowRate[i];
            }

            return m_totalCount;
        }

        public int getRandomMonsterID()
        {
            // The number is drawn from 1 up to the total weight, as far as rangeInt bounds it.
            int temp = UtilityFunction.rangeInt(1, getTotalShowRate());

            for (int i = 0, len = m_monsterShowRate.Count; i < len; i++)
            {
                // The strict < picks the first index whose weight exceeds what remains. With
                // weights [3,5]: temp 2 picks index 0, and temp 4 fails 4<3, drops to 1, and picks
                // index 1. temp 3 also picks index 1.
                if (temp < m_monsterShowRate[i])
                {
                    return m_monsterIDList[i];
                }

                temp -= m_monsterShowRate[i];
            }
            // If the loop runs out without a pick, the first monster ID is returned.
            return m_monsterIDList[0];
        }

        /// <summary>
        /// 根据随机值获取怪物ID
        /// </summary>
        public int getRandomMonsterIDBySeed(float seed)
        {
            // Maps the seed linearly so that seed 0 gives 1 and seed 1 gives the total. With a
            // total of 8 and seed 0.5, the result is 1 + 7*0.5 = 4.5.
            float temp = 1 + (getTotalShowRate() - 1) * seed;
            // The cast truncates toward zero, so 4.5 becomes 4. With weights [3,5], 4 fails 4<3,
            // drops to 1, and selects index 1.
            int intValue = (int)temp;
            for (int i = 0, len = m_monsterShowRate.Count; i < len; i++)
            {
                if (intValue < m_monsterShowRate[i])
                {
                    return m_monsterIDList[i];
                }

                intValue -= m_monsterShowRate[i];
            }
            return m_monsterIDList[0];
        }
    }
}
