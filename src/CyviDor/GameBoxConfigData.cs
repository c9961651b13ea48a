/*
 * Box game settings holding one integer, "count_secs", parsed in initData with int.Parse, which
 * throws if it is missing or not decimal.
 */
using System.Security;

namespace CyviDor
{
    public class GameBoxConfigData : BaseXmlConfigData
    {

        public GameBoxConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }

        private int m_countSecs;

        public override void initData(SecurityElement xmlObj)
        {
            m_countSecs = int.Parse(xmlObj.Attribute("count_secs"));
        }

        public int getCountSecs()
        {
            return m_countSecs;
        }
    }
}
