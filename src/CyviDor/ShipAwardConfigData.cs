/*
 * Holds the rewards for one ship escort level: a refresh cost pair and six integer lists for base,
 * assist and robber awards and their matching stones. initData fills each list from its own
 * attribute. Every getter picks an entry by ship quality, with quality 1 as the first entry. The
 * row id doubles as the level returned by getLevel.
 */
using System;
using System.Collections.Generic;
using System.Security;
namespace CyviDor
{
    /// <summary>
    /// 运镖船系统相关奖励
    /// </summary>
    public class ShipAwardConfigData : BaseXmlConfigData
    {
        private KeyValueVO m_refreshConsume;

        private List<int> m_baseAwardList;
        private List<int> m_assistAwardList;
        private List<int> m_robberAwardList;

        private List<int> m_baseStoneList;
        private List<int> m_assistStoneList;
        private List<int> m_robberStoneList;

        public ShipAwardConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        { }

        public override void initData(SecurityElement xmlObj)
        {
            this.m_id = int.Parse(xmlObj.Attribute("id"));
            // The refresh cost is split on '|' into the 0/0 pair created on the next line.
            String s = xmlObj.Attribute("refresh_consume");
            m_refreshConsume = new KeyValueVO(0, 0);
            m_refreshConsume.setKeyValue(s, '|');

            m_baseAwardList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("baseaward"), ref m_baseAwardList);
            m_assistAwardList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("assist_baseaward"), ref m_assistAwardList);
            m_robberAwardList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("robber_baseaward"), ref m_robberAwardList);

            m_baseStoneList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("base_stone"), ref m_baseStoneList);

            m_assistStoneList = new List<int>();
            // The attribute is read as "assit_stone", so the table must use that spelling for this
            // list.
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("assit_stone"), ref m_assistStoneList);

            m_robberStoneList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("robber_stone"), ref m_robberStoneList);
        }

        public KeyValueVO getRefreshConsume()
        {
            return m_refreshConsume;
        }

        /// <summary>
        /// Returns m_id; this table uses the row id as the level.
        /// </summary>
        public int getLevel()
        {
            return m_id;
        }

        /// <summary>
        /// Quality maps to index quality - 1, so with base awards {100, 200, 300}, quality 2 gives
        /// 200. Quality 0 or a quality above the list length makes the List indexer throw
        /// ArgumentOutOfRangeException. Each list therefore needs an entry for every quality a
        /// caller passes, and the same rule holds for the five getters below.
        /// </summary>
        public int getBaseAwardBy(int quality)
        {
            return m_baseAwardList[quality - 1];
        }

        public int getAssitAwardBy(int quality)
        {
            return m_assistAwardList[quality - 1];
        }

        public int getRobberAwardBy(int quality)
        {
            return m_robberAwardList[quality - 1];
        }

        public int getBaseStoneBy(int quality)
        {
            return m_baseStoneList[quality - 1];
        }

        public int getAssitStoneBy(int quality)
        {
            return m_assistStoneList[quality - 1];
        }

        public int getRobberStoneBy(int quality)
        {
            return m_robberStoneList[quality - 1];
        }
    }
}
