/*
 * Holds one secret cost row: an ID plus two KeyValueVO pairs, parsed from "consume" and
 * "auto_consume" with '|' as the separator.
 */
using System.Security;

namespace CyviDor
{
    public class SecretCostConfigData : BaseXmlConfigData
    {
        public SecretCostConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        KeyValueVO consume;
        KeyValueVO m_oneCon;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            consume = new KeyValueVO(0, 0);
            consume.setKeyValue(xmlObj.Attribute("consume"), '|');
            m_oneCon = new KeyValueVO(0, 0);
            m_oneCon.setKeyValue(xmlObj.Attribute("auto_consume"), '|');
        }

        /// <summary>
        /// Returns the pair parsed from "auto_consume". The "consume" pair is returned by
        /// getconsume.
        /// </summary>
        public KeyValueVO getOneConsume()
        {
            return m_oneCon;
        }

        public KeyValueVO getconsume()
        {
            return consume;
        }

        public int getID()
        {
            return m_id;
        }
    }
}
