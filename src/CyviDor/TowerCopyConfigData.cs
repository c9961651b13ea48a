/*
 * Holds one tower floor row: floor and page, drop bag, bonus points, one-key floor, and the time
 * and score values read from XML. Every value is parsed with int.Parse in initData, so every
 * attribute it reads must be present and numeric. The getters return the stored numbers unchanged.
 * The state constants and MAX_FLOOR are shared values for callers, and this class does not use
 * them itself.
 */
using System.Security;

namespace CyviDor
{
    public class TowerCopyConfigData : BaseXmlConfigData
    {
        #region state
        /// <summary>
        /// Floor state codes for callers to compare against: not open, passed, and fightable.
        /// </summary>
        public const int TOWER_STATE_NOT_OPEN = 0;
        public const int TOWER_STATE_PASS = 1;
        public const int TOWER_STATE_CANFIGHT = 2;
        #endregion

        public const int MAX_FLOOR = 100;

        public TowerCopyConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        int m_needTime;
        int m_floor;
        int m_fullTimeScore;
        int m_fullTime;
        int m_desScore;
        int m_page;
        int m_dropID;
        int m_addPointTen;
        int m_addPointNotBeHit;
        int m_addPointHit;
        int m_onKeyReachFloor;
        int m_baseScore;
        int m_hitScore;
        int m_beHitScore;
        int m_iconID;

        public int getID()
        {
            return m_id;
        }

        /// <summary>
        /// The layer is the "floor" attribute.
        /// </summary>
        public int getLayer()
        {
            return m_floor;
        }

        public int getPage()
        {
            return m_page;
        }

        public int getDrop()
        {
            return m_dropID;
        }

        public int getAddTenPoint()
        {
            return m_addPointTen;
        }

        public int getAddHitPoint()
        {
            return m_addPointHit;
        }

        public int getAddNotBeHitPoint()
        {
            return m_addPointNotBeHit;
        }

        /// <summary>
        /// Returns the "one_key_floor" attribute.
        /// </summary>
        public int getOneKeyFloor()
        {
            return m_onKeyReachFloor;
        }

        // 最低时间
        public int getNeedTime()
        {
            return m_needTime;
        }

        // 基础分数
        public int getBaseScore()
        {
            return m_baseScore;
        }

        // 剩余时间分数最高时间
        public int getFullTime()
        {
            return m_fullTime;
        }

        /// <summary>
        /// Returns the "decrease_time_score" attribute.
        /// </summary>
        public int getDesScore()
        {
            return m_desScore;
        }

        // 剩余时间分数上限
        public int getFullTimeScore()
        {
            return m_fullTimeScore;
        }

        public int getIconID()
        {
            return m_iconID;
        }

        /// <summary>
        /// Sets m_id directly and does not call base.initData.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_floor = int.Parse(xmlObj.Attribute("floor"));
            m_page = int.Parse(xmlObj.Attribute("page"));
            m_dropID = int.Parse(xmlObj.Attribute("dropbagid"));
            m_addPointTen = int.Parse(xmlObj.Attribute("add_point_ten"));
            m_addPointHit = int.Parse(xmlObj.Attribute("add_point_hit"));
            m_addPointNotBeHit = int.Parse(xmlObj.Attribute("add_point_not_be_hit"));
            m_onKeyReachFloor = int.Parse(xmlObj.Attribute("one_key_floor"));

            m_needTime = int.Parse(xmlObj.Attribute("need_time"));
            m_baseScore = int.Parse(xmlObj.Attribute("base_score"));
            m_fullTime = int.Parse(xmlObj.Attribute("full_score_need_time"));
            m_fullTimeScore = int.Parse(xmlObj.Attribute("time_full_score"));
            m_desScore = int.Parse(xmlObj.Attribute("decrease_time_score"));
            m_fullTime = int.Parse(xmlObj.Attribute("full_score_need_time"));

            m_iconID = int.Parse(xmlObj.Attribute("full_score_need_time"));
        }
    }
}
