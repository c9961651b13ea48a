/*
 * Holds one tower dice cost row: an ID, a consume pair and a range pair.
 */
using System.Security;

namespace CyviDor
{
    public class TowerSeZiCostConfigData : BaseXmlConfigData
    {
        public TowerSeZiCostConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        KeyValueVO m_rangeVO;
        KeyValueVO m_consume;

        /// <summary>
        /// The consume pair from "consume_id" is split on '|', and the range from "value" is split
        /// on ','. Each attribute must use its own separator.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_consume = new KeyValueVO(0, 0);
            m_consume.setKeyValue(xmlObj.Attribute("consume_id"), '|');
            m_rangeVO = new KeyValueVO(0, 0);
            m_rangeVO.setKeyValue(xmlObj.Attribute("value"), ',');
        }

        public int getID()
        {
            return m_id;
        }

        public KeyValueVO getConsume()
        {
            return m_consume;
        }

        public KeyValueVO getRange()
        {
            return m_rangeVO;
        }
    }
}
