/*
 * Holds one row of the buy-gold table. initData parses the id and the drop id as integers and
 * turns the consume attribute into a key/value pair, and the two getters return those stored
 * values.
 */
using System.Security;
using UnityEngine;

namespace CyviDor
{
    public class BuyGoldConfigData : BaseXmlConfigData
    {
        private int m_dropid;
        private KeyValueVO m_consume;

        public BuyGoldConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_dropid = int.Parse(xmlObj.Attribute("dropid"));
            // The pair is created as (0, 0) first, so setKeyValue has an object to fill from the
            // '|'-separated consume text.
            m_consume = new KeyValueVO(0, 0);
            m_consume.setKeyValue(xmlObj.Attribute("consume"), '|');
        }

        public KeyValueVO getConsmue()
        {
            return m_consume;
        }

        public int getDropID()
        {
            return m_dropid;
        }
    }
}
