//战斗配置表
using System.Security;
using System.Collections.Generic;


namespace CyviDor
{
    /**
     * 战斗表
     * */
    public class BattleConfigData : BaseXmlConfigData
    {
        //战斗类型
        public const int FIGHT_TYPE_PVP = 1;
        public const int FIGHT_TYPE_PVE = 2;
        public const int FIGHT_TYPE_GVG = 3;
        public const int FIGHT_TYPE_TEAM_SECRET = 4;
        public const int FIGHT_TYPE_ELITE_MAIN = 5;
        public const int FIGHT_TYPE_SINGLE_SCORE = 6;
        public const int FIGHT_TYPE_WEAPON = 7;
        public const int FIGHT_TYPE_GROUP = 8;//群岛
        public const int FIGHT_TYPE_GANG_BATTLE = 9;//仙盟战
        public const int FIGHT_TYPE_TEMP_GROUP = 10;//临时群岛
        public const int FIGHT_TYPE_XIUXING = 11;//修行

        //具体的副本内部类型
        public const int BATTLE_TYPE_CAMPUS = 1;
        /// <summary>
        /// Battle type ids are numbered apart from the fight types above, so the same number means
        /// different things: 2 is PK here but PVE as a fight type. The ids also skip 4 and jump
        /// from 6 to 103.
        /// </summary>
        public const int BATTLE_TYPE_PK = 2;
        public const int BATTLE_TYPE_PVE = 3;
        public const int BATTLE_TYPE_TEAM_SECRET = 5;
        public const int BATTLE_TYPE_TEMP_GROUP = 6;
        public const int BATTLE_TYPE_ELITE_MAIN = 103;
        public const int BATTLE_TYPE_CROSS_PVE = 104;
        public const int BATTLE_TYPE_SINGLE_SCORE = 105;
        public const int BATTLE_TYPE_WEAPON = 106;
        public const int BATTLE_TYPE_GROUP = 107;
        public const int BATTLE_TYPE_GANG_BATTLE = 108;

        //精英副本的默认战斗模式
        public const int ELITE_BATTLE_ID = 103000;

        private string m_name;
        private int m_fightType;
        private int m_icon;
        private int m_battleType;
        private int m_maxPlayerCount;//本战斗最大人数
        private int m_minPlayerCount;//本战斗最小人数
        private bool m_showInTeamList;//是否在战斗队伍界面显示


        private List<int> m_copyList;

        private int m_sceneid; //战斗场景ID
        private int m_landingid;//主城 落地点
        private int m_level;
        private int m_maxCount; //消耗值，单位是次数
        private int m_power;
        private int m_awardTemplete;


        public BattleConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }
        /// <summary>
        /// One battle row. The copy list is parsed first, and every other field is a required int.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            // The base fields are read first, unlike the copy and pack rows, which skip
            // base.initData.
            base.initData(xmlObj);
            
            m_copyList = new List<int>();
            // The copy list is rebuilt on every call, so calling initData again replaces the old
            // list.
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("copy_list"), ref m_copyList);

            // The name is kept as read and is null when the row has no name attribute.
            m_name = xmlObj.Attribute("name");
            // SecurityElement.Attribute gives null for a missing attribute, and int.Parse then
            // throws, as it does for non-numeric text. A bad row stops initData at that field, so
            // the fields after it keep their defaults.
            m_fightType = int.Parse(xmlObj.Attribute("fight_type"));
            m_battleType = int.Parse(xmlObj.Attribute("battle_type"));
            m_maxPlayerCount = int.Parse(xmlObj.Attribute("max_player"));
            m_minPlayerCount = int.Parse(xmlObj.Attribute("min_player"));
            m_maxCount = int.Parse(xmlObj.Attribute("count")); //消耗值，单位是次数
            m_power = int.Parse(xmlObj.Attribute("power"));
            m_icon = int.Parse(xmlObj.Attribute("icon_id"));
            m_level = int.Parse(xmlObj.Attribute("level"));

            // Any positive value shows the battle in the team list; zero or less hides it.
            int nShowInTeamList = int.Parse(xmlObj.Attribute("show_in_team_list"));

            // For example, "2" gives true, while "0" or "-1" leaves false.
            m_showInTeamList = false;
            if (nShowInTeamList > 0)
            {
                m_showInTeamList = true;
            }

            m_awardTemplete = int.Parse(xmlObj.Attribute("award_templete"));

            m_sceneid = int.Parse(xmlObj.Attribute("scene_id")); //战斗场景ID
            // The attribute lookup is case-sensitive, so "landingId" has to match the XML exactly.
            // It differs from the snake_case names above.
            m_landingid = int.Parse(xmlObj.Attribute("landingId")); //落地点ID
        }

        public int getAwardTemp()
        {
            // Holds the award_templete attribute, spelled as the XML spells it.
            return m_awardTemplete;
        }

        /// <summary>
        /// Returns the "level" attribute, named here as a floor.
        /// </summary>
        public int getFloor()
        {
            return m_level;
        }

        public List<int> getCopyList()
        {
            // Returns the row's own list, not a copy, so a caller that changes it changes this row
            // for every later reader.
            return m_copyList;
        }

        public string getBattleName()
        {
            return m_name;
        }

        public int getSceneID()
        {
            return m_sceneid;
        }

        public int getLandingID()
        {
            return m_landingid;
        }

        public int getFightType()
        {
            return m_fightType;
        }

        public int getBattleType()
        {
            return m_battleType;
        }

        public int getMaxPlayerCount()
        {
            return m_maxPlayerCount;
        }

        public int getMinPlayerCount()
        {
            return m_minPlayerCount;
        }

        /// <summary>
        /// Comes from the "count" attribute, the number of uses allowed, not from max_player;
        /// getMaxPlayerCount returns that one.
        /// </summary>
        public int getMaxCount()
        {
            return m_maxCount;
        }

        public int getPower()
        {
            return m_power;
        }

        public int getIcon()
        {
            return m_icon;
        }

        public bool canShowInList()
        {
            // Fixed once initData has run.
            return m_showInTeamList;
        }

    }
}
