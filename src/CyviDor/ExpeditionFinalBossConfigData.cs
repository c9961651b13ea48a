/*
 * Holds the final expedition boss row: a copy level, an energy level and a grow id, each read as
 * an integer from an XML attribute and returned by a getter.
 */
using System.Security;

namespace CyviDor
{
    public class ExpeditionFinalBossConfigData : BaseXmlConfigData
    {
        private int m_copyLevel;
        private int m_energyLevel;
        private int m_growID;

        public ExpeditionFinalBossConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
		}

        override public void initData(SecurityElement xmlObj)
        {
            // int.Parse throws if id, copylevel, energylevel or growid is missing or not an
            // integer.
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_copyLevel = int.Parse(xmlObj.Attribute("copylevel"));
            m_energyLevel= int.Parse(xmlObj.Attribute("energylevel"));
            m_growID = int.Parse(xmlObj.Attribute("growid"));

        }

        public int getCopyLevel()
        {
            return m_copyLevel;
        }

        public int getEnergyLevel()
        {
            return m_energyLevel;
        }

        public int getGrowID()
        {
            return m_growID;
        }
    }
}
