/*
 * Holds one tower copy award row: an ID, a drop ID, and a range pair parsed from "value" with ','
 * as the separator.
 */
using System.Security;

namespace CyviDor
{
    public class TowerCopyAwardConfigData : BaseXmlConfigData
    {
        public TowerCopyAwardConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        int m_dropid;
        KeyValueVO m_rangeVO;

        /// <summary>
        /// All three attributes are required. int.Parse throws on a missing or non-numeric value.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id   = int.Parse(xmlObj.Attribute("id"));
            m_dropid = int.Parse(xmlObj.Attribute("drop_id"));
            m_rangeVO = new KeyValueVO(0, 0);
            m_rangeVO.setKeyValue(xmlObj.Attribute("value"), ',');
        }

        public int getID()
        {
            return m_id;
        }

        public KeyValueVO getRange()
        {
            return m_rangeVO;
        }
    }
}
