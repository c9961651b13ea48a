/*
 * Holds one secret jump row: an ID, a jump count, and a range pair parsed from "value".
 */
using System.Security;

namespace CyviDor
{
    public class SecretSecsJumpConfigData : BaseXmlConfigData
    {
        public SecretSecsJumpConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        int m_jumpCount;
        KeyValueVO m_rangeVO;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_jumpCount = int.Parse(xmlObj.Attribute("jumpcount"));
            m_rangeVO = new KeyValueVO(0, 0);
            // This range is split on ',', unlike the '|' used for the consume pairs in the other
            // configs.
            m_rangeVO.setKeyValue(xmlObj.Attribute("value"), ',');
        }

        public KeyValueVO getRange()
        {
            return m_rangeVO;
        }

        public int getJumpCount()
        {
            return m_jumpCount;
        }

        public int getID()
        {
            return m_id;
        }
    }
}
