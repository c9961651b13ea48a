/*
 * Holds one pop-image row that links its id to a path id. Both are parsed with int.Parse, so both
 * attributes are required.
 */
using System.Security;

namespace CyviDor
{
    public class PopImageConfigData : BaseXmlConfigData
    {
        private int m_pathID;

        public PopImageConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_pathID = int.Parse(xmlObj.Attribute("pathid"));
        }

        public int getPathID()
        {
            return m_pathID;
        }

    }
}
