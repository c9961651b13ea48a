//竞赛表，记录各类型竞赛所有级别积分
using System.Security;

namespace CyviDor
{
    public class ContestConfigData : BaseXmlConfigData
    {
        public const int GANG_BATTLE = 31;

        private int m_nType;
        private int m_level;
        private int m_battleID;//副本ID
        /// <summary>
        /// Points granted for a win or a loss in this contest row, read from win_score and
        /// lose_score.
        /// </summary>
        private int m_winScore;
        private int m_loseScore;

        private int m_param1;

        public ContestConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        /// <summary>
        /// Every attribute is required: SecurityElement.Attribute returns null when an attribute is
        /// absent, and int.Parse then throws, as it does for non-numeric text. m_id is set after
        /// base.initData, so the id attribute here replaces any value the base assigned.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_nType = int.Parse(xmlObj.Attribute("type"));
            m_level = int.Parse(xmlObj.Attribute("level"));
            m_battleID = int.Parse(xmlObj.Attribute("battle_id"));
            m_winScore = int.Parse(xmlObj.Attribute("win_score"));
            m_loseScore = int.Parse(xmlObj.Attribute("lose_score"));
            // param1 is parsed as a plain int with no further meaning applied here. getParam1
            // returns it unchanged.
            m_param1 = int.Parse(xmlObj.Attribute("param1"));

        }

        public int getParam1()
        { 
            return m_param1;
        }

        public int getLoseScore()
        {
            return m_loseScore;
        }

        public int getWinScore()
        {
            return m_winScore;
        }

        public int getBattleID()
        {
            return m_battleID;
        }

        public int getContestType()
        {
            return m_nType;
        }

        public int getLevel()
        {
            return m_level;
        }
    }
}
