/*
 * Holds one grow-fund row, parsing its id and drop id with int.Parse, which throws if either is
 * missing or non-numeric.
 */
using System.Security;

namespace CyviDor
{
    public class GrowFundConfigData : BaseXmlConfigData
    {
        private int m_dropid;

        public GrowFundConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_dropid = int.Parse(xmlObj.Attribute("dropid"));
        }

        public int getDropID()
        {
            return m_dropid;
        }
    }
}
