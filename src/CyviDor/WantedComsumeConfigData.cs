/*
 * Holds one purchase or reset cost row for a counted activity: an ID, a consume ID, a type code, a
 * range pair from "range_buy", and a consume pair from "consume_count". The TYPE_* constants list
 * the type codes that callers compare with getConsumeType.
 */
using System.Security;

namespace CyviDor
{
    public class WantedComsumeConfigData : BaseXmlConfigData
    {
        public const int TYPE_BUY = 1;              // 购买次数
        public const int TYPE_RESET = 2;            // 重置次数
        public const int TYPE_RISK_BUY = 3;         // 奇境试炼购买次数
        public const int TYPE_RISK_RESET = 4;       // 奇境试炼重置次数
        public const int TYPE_ELITE_BUY = 5;        // 精英副本购买次数
        public const int TYPE_ELITE_RESET = 6;      // 精英副本重置次数
        public const int TYPE_PVE = 7;              // 助战副本
        public const int TYPE_GANG_TASK = 8;        // 师门任务
        public const int TYPE_DAY_1 = 9;            // 每日副本
        public const int TYPE_DAY_2 = 10;            // 每日副本
        public const int TYPE_DAY_3 = 11;            // 每日副本    
   
        public const int TYPE_TEAM_EXTRA_DRAW = 12; // 组队额外抽奖
        public const int TYPE_PET_COPY = 28;        // 宠物副本
        public const int TYPE_GANG_1 = 29;          // 剿匪
        public const int TYPE_GANG_2 = 30;          // 镇妖
        public const int TYPE_GANG_3 = 31;          // 勤王

        public const int TYPE_FLY = 51;             // 飞行次数

        public WantedComsumeConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }
        
        int m_comsumeID;
        int m_type;

        KeyValueVO m_range;
        KeyValueVO m_consume;

        /// <summary>
        /// The range is split on ',', and the consume pair is split on '|'. id, consume and type
        /// must be numeric, or int.Parse throws.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_comsumeID = int.Parse(xmlObj.Attribute("consume"));
            m_type = int.Parse(xmlObj.Attribute("type"));
            m_range = new KeyValueVO(0, 0);
            m_range.setKeyValue(xmlObj.Attribute("range_buy"), ',');
            m_consume = new KeyValueVO(0, 0);
            m_consume.setKeyValue(xmlObj.Attribute("consume_count"), '|');
        }

        public int getID()
        {
            return m_id;
        }

        /// <summary>
        /// Returns the pair parsed from "consume_count".
        /// </summary>
        public KeyValueVO getConsumeKV()
        {
            return m_consume;
        }

        /// <summary>
        /// Returns the plain "consume" integer, not the pair from getConsumeKV.
        /// </summary>
        public int getConsume()
        {
            return m_comsumeID;
        }

        public int getConsumeType()
        {
            return m_type;
        }

        public KeyValueVO getRange()
        {
            return m_range;
        }
    }
}
