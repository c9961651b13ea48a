/*
 * Consume rule record. initData reads the id, a consume id, a type code (TYPE_BUY is declared as
 * 1) and a range parsed from "range_buy"; the getters return these unchanged.
 */
using System.Security;

namespace CyviDor
{
    public class CampusComsumeConfigData : BaseXmlConfigData
    {
        public const int TYPE_BUY = 1;
        private int m_comsumeID;
        private int m_type;
        private KeyValueVO m_range;

        public CampusComsumeConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_comsumeID = int.Parse(xmlObj.Attribute("consume"));
            m_type = int.Parse(xmlObj.Attribute("type"));
            m_range = new KeyValueVO(0, 0);
            // The range uses ',' as separator, unlike the '|' that most other records here pass to
            // setKeyValue.
            m_range.setKeyValue(xmlObj.Attribute("range_buy"), ',');
        }

        public int getID()
        {
            return m_id;
        }
        public int getConsume()
        {
            return m_comsumeID;
        }

        public int getConsumeType()
        {
            return m_type;
        }

        public KeyValueVO getRange()
        {
            return m_range;
        }
    }
}
