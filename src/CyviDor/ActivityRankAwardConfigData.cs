/*
 * Reads one activity rank award row. It adds the rank_name text to whatever
 * BaseXmlConfigData.initData parses, and getName returns that text.
 */
using System.Security;

namespace CyviDor
{
    public class ActivityRankAwardConfigData : BaseXmlConfigData
    {
        private string m_rankName;

        public ActivityRankAwardConfigData(SecurityElement xmlObj) : base(xmlObj)
        {

        }

        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);
            // Null when the row has no rank_name attribute.
            m_rankName = xmlObj.Attribute("rank_name");
        }

        public string getName()
        {
            return m_rankName;
        }

    }

}
