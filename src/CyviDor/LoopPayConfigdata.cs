/*
 * Holds one loop-pay row. The id, drop id, mail type and loop_day are parsed as integers, and
 * consume_pays is split into a list of integers kept in parse order.
 */
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
    public class LoopPayConfigData : BaseXmlConfigData
    {
        private int m_dropid;
        private int m_mailType;
        private int m_loopDay;
        private List<int> m_payList;

        public LoopPayConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_dropid = int.Parse(xmlObj.Attribute("dropid"));
            m_mailType = int.Parse(xmlObj.Attribute("mail_type"));
            m_loopDay = int.Parse(xmlObj.Attribute("loop_day"));
            m_payList = new List<int>();
            // Despite the local name drops, this reads consume_pays, and the result goes into
            // m_payList, not a drop list.
            string drops = xmlObj.Attribute("consume_pays");
            ConfigDataUtility.parseMultiValueInt(drops, ref m_payList);
        }

        /// <summary>
        /// Returns the stored list itself, so changes made by a caller remain in the row.
        /// </summary>
        public List<int> getPayList()
        {
            return m_payList;
        }

        public int getLoopDay()
        {
            return m_loopDay;
        }

        public int getMailType()
        {
            return m_mailType;
        }

        public int getDropID()
        {
            return m_dropid;
        }

    }
}
