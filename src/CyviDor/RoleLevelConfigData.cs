/*
 * Reads one role level's settings from the attributes of an XML element and exposes each through a
 * getter. initData fills every field by parsing a named attribute, and the getters return those
 * values unchanged. Ability level is the only value changed on the way in: it is scaled down by
 * 100.
 */
using System;
using System.Security;
using CyviDor;

namespace CyviDor
{
    public class RoleLevelConfigData : BaseXmlConfigData
    {
        private long m_exp = 0;
        private float m_ablityLevel = 0.0f;
        private int m_towerAddPoint = 0;
        private int m_buyCoinNormal = 0;
        private int m_buyCoinStrong = 0;
        private int m_wantedCopyCount = 0;
        private int m_eliteCopyCount = 0;
        private int m_pveCount = 0;
        private int m_maxWine = 0;
        private int m_maxEnergy = 0;

        public RoleLevelConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

		/// <summary>
		/// Every attribute is required. int.Parse, long.Parse and float.Parse throw on a missing
		/// (null) or non-numeric value, and any fields assigned before the failing line keep their
		/// new values.
		/// </summary>
		public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            // Experience is parsed as a long, so values above int.MaxValue are accepted.
            m_exp = long.Parse(xmlObj.Attribute("exp"));
            // The stored value is a hundredth of the attribute, so "150" becomes 1.5f.
            m_ablityLevel = float.Parse(xmlObj.Attribute("ability_level")) * 0.01f;
            m_towerAddPoint = int.Parse(xmlObj.Attribute("tower_add_point"));
            m_buyCoinNormal = int.Parse(xmlObj.Attribute("common_zhaocai_coin"));
            m_buyCoinStrong = int.Parse(xmlObj.Attribute("advanced_zhaocai_coin"));

            m_wantedCopyCount = int.Parse(xmlObj.Attribute("want_copy_count"));
            m_eliteCopyCount = int.Parse(xmlObj.Attribute("elite_copy_count"));
            m_pveCount = int.Parse(xmlObj.Attribute("team_pve_count"));

            m_maxWine = int.Parse(xmlObj.Attribute("max_wine"));
            m_maxEnergy = int.Parse(xmlObj.Attribute("max_energy"));
        }

        public int getTeamPveCount()
        {
            return m_pveCount;
        }

        public int getEliteTotleCount()
        {
            return m_eliteCopyCount;
        }

        public int getWantedTotleCount()
        {
            return m_wantedCopyCount;
        }

        public int getAddCoinNormal() {
            return m_buyCoinNormal;
        }

        public int getAddCoinStrong()
        {
            return m_buyCoinStrong;
        }

        public int getTowerAdd()
        {
            return m_towerAddPoint;
        }

        public long getNeedExp()
        {
            return m_exp;
        }
        /// <summary>
        /// Returns the value already scaled in initData, not the raw attribute.
        /// </summary>
        public float getAbiltyLevel()
        {
            return m_ablityLevel;
        }
        public int getMaxWine() {
            return m_maxWine;
        }
        public int getMaxEnergy(){
            return m_maxEnergy;
        }
    }	// end of RoleLevelConfigData
}
