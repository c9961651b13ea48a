/*
 * Holds one world boss rank award row: a display name, a rank range pair, a template ID and a drop
 * ID. Unlike most rows here, it runs base.initData before reading its own attributes.
 */
using System.Security;

namespace CyviDor
{
    public class WorldBossRankAwardConfigData : BaseXmlConfigData
    {
        private int m_templete;
        private KeyValueVO m_range;
        private int m_dropid;
        private string m_rankName;

        public WorldBossRankAwardConfigData(SecurityElement xmlObj) : base(xmlObj) { }

        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);
     
            m_rankName = xmlObj.Attribute("rank_name");
            // "rank_range" is split on '|' into the two ends of the range. templete and dropid
            // must be numeric, or int.Parse throws.
            string range = xmlObj.Attribute("rank_range");
            m_range = new KeyValueVO(0, 0);
            m_range.setKeyValue(range, '|');
            m_templete = int.Parse(xmlObj.Attribute("templete"));
            m_dropid = int.Parse(xmlObj.Attribute("dropid"));
        }

        public KeyValueVO getRange()
        {
            return m_range;
        }

        public int getDropID()
        {
            return m_dropid;
        }

        public int getTemplete()
        {
            return m_templete;
        }

        public string getName()
        {
            return m_rankName;
        }
    }
}
