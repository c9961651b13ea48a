/*
 * Reads one configuration row from XML into fixed fields: ids, initial and maximum rank and level,
 * activation rules, skill, quality, stone slots, two description texts and two consume pairs.
 * initData also builds a quality-colored display name through QualityDefinePlugin and
 * ConfigDataUtility.getColorText, so namehtml is fixed at load time from the quality attribute.
 * The getters return stored values, and the slot lookup falls back to 0. Numeric attributes go
 * through int.Parse, which throws on a missing or malformed value.
 */
using System;
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 灵兽配置的类 
    /// </summary>
    public class LingShouConfigData : BaseXmlConfigData
    {
        private KeyValueVO m_consumeLow;
        private KeyValueVO m_consumeHigh;
        private int rank;
        private int level;
        private int active_type;//灵兽激活消耗类型  1灵气2vip等级3道具
        private int active_need_lingqi_lv; //激活需要达到的灵气阶
        private int active_exp; //激活灵兽获得的灵气经验
        private int skill;
        private int quality;
        private string name;
        private string namehtml;
        private int config_id;
        private string m_curNotDesc;
        private string m_notDesc;
        private int max_rank;
        private int max_level;
        private int stone_count;//镶嵌孔数
        private List<int> m_stoneTypeList;//镶嵌类型
        public LingShouConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
        /// <summary>
        /// These three values match the active_type codes 1, 2 and 3 listed on that field.
        /// </summary>
        public static int LINGQI = 1;
        public static int VIP = 2;
        public static int CONSUME = 3;
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            rank = int.Parse(xmlObj.Attribute("init_rank"));
            config_id = int.Parse(xmlObj.Attribute("config_id"));
            max_rank = int.Parse(xmlObj.Attribute("max_rank"));
            max_level = int.Parse(xmlObj.Attribute("max_level"));
            level = int.Parse(xmlObj.Attribute("init_level"));
            active_type = int.Parse(xmlObj.Attribute("active_type"));
            // The single active attribute is returned by getActiveNeedLv, getConsumeID and
            // getNeedVip alike, so its meaning depends on which active_type the caller checks.
            active_need_lingqi_lv = int.Parse(xmlObj.Attribute("active"));
            skill = int.Parse(xmlObj.Attribute("skill"));
            quality = int.Parse(xmlObj.Attribute("quality"));
            active_exp = int.Parse(xmlObj.Attribute("active_exp"));
            name = xmlObj.Attribute("name");
            // Quality must be parsed before this line, since the color tag is derived from it.
            string color = QualityDefinePlugin.getQualityColorTap(quality);
            namehtml = ConfigDataUtility.getColorText(name, color);
            stone_count = int.Parse(xmlObj.Attribute("stone_count"));
            m_stoneTypeList = new List<int>();
            // Unlike most attributes here, stone_type is read through getXmlAttribute rather than
            // xmlObj.Attribute directly.
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "stone_type"), ref m_stoneTypeList);
            m_curNotDesc = xmlObj.Attribute("cur_not_get");
            m_notDesc = xmlObj.Attribute("not_get");

            m_consumeLow = new KeyValueVO(0, 0);
            m_consumeLow.setKeyValue(xmlObj.Attribute("common_consume"), '|');
            m_consumeHigh = new KeyValueVO(0, 0);
            m_consumeHigh.setKeyValue(xmlObj.Attribute("advance_consume"), '|');
        }
        public string getNameHtm()
        {
            return namehtml;
        }
        public List<int> getStoneTypeList()
        {
            return m_stoneTypeList;
        }

        /// <summary>
        /// Matches any position in the stone type list, not a specific slot; use getStoneType for a
        /// slot.
        /// </summary>
        public bool isStoneType(int type)
        {
            if (m_stoneTypeList.Contains(type))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Zero-based slot; anything below 0, or at or past the list count, returns 0. stone_count
        /// is stored separately and is not checked against this list's length.
        /// </summary>
        public int getStoneType(int slot)
        {
            if (slot >= 0 && slot < m_stoneTypeList.Count)
            {
                return m_stoneTypeList[slot];
            }
            return 0;
        }
        public int getStoneCount()
        {
            return stone_count;
        }
        public string getCurNotGet()
        {
            return m_curNotDesc;
        }
        public string getNotGet()
        {
            return m_notDesc;
        }
        public string getName()
        {
            return name;
        }
        public KeyValueVO getHighConsume()
        {
            return m_consumeHigh;
        }
        public KeyValueVO getLowConsume()
        {
            return m_consumeLow;
        }
        public int getMaxLevel()
        {
            return max_level;
        }
        public int getMaxRank()
        {
            return max_rank;
        }
        public int getConfigID()
        {
            return config_id;
        }
        public int getQuality()
        {
            return quality;
        }
        public int getRank()
        {
            return rank;
        }
        public int getLevel()
        {
            return level;
        }
        public int getSkill()
        {
            return skill;
        }
        public int getActiveExp()
        {
            return active_exp;
        }
        public int getActiveNeedLv()
        {
            return active_need_lingqi_lv;
        }
        public int getActiveType()
        {
            return active_type;
        }
        /// <summary>
        /// Returns the same active value as getActiveNeedLv and getNeedVip.
        /// </summary>
        public int getConsumeID()
        {
            return active_need_lingqi_lv;
        }
        public int getNeedVip()
        {
            return active_need_lingqi_lv;
        }
    }
}
