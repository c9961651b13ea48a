/*
 * Holds one expedition stage row, made up of its id, the HP restored per second, a display id and
 * a pass id, each parsed from an XML attribute and exposed through getters.
 */
using System.Security;

namespace CyviDor
{
    public class ExpeditionConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// Stays -1 until initData reads pass_id.
        /// </summary>
        private int m_passID = -1;
        private int m_secRecoverHP;
        private int m_showID;
        private bool m_treasure;
        public ExpeditionConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        override public void initData(SecurityElement xmlObj)
        {
            // int.Parse throws if id, persechp, show_id or pass_id is missing or not an integer.
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_secRecoverHP = int.Parse(xmlObj.Attribute("persechp"));
            m_showID = int.Parse(xmlObj.Attribute("show_id"));
            m_passID = int.Parse(xmlObj.Attribute("pass_id"));
            m_treasure = false;
        }

        public int getPassID()
        {
            return m_passID;
        }

        public int getShowID()
        {
            return m_showID;
        }

        public int getSecRecoverHP()
        {
            return m_secRecoverHP;
        }

        public bool existTreasure()
        {
            return m_treasure;
        }
    }
}
