/*
 * Holds one month-card row. It parses recharge_id, return_day, dropid and pre_day as integers and
 * keeps name as text, and each getter returns one stored value.
 */
using System.Security;

namespace CyviDor
{
    public class MonthCardConfigData : BaseXmlConfigData
    {
        private int m_rechargeId;
        private int m_dropid;
        private int m_returnDay;
        private int m_preDay;
        private string m_name;

        public MonthCardConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            // recharge_id is stored apart from m_id, so the row id and the recharge id are two
            // separate values.
            m_rechargeId = int.Parse(xmlObj.Attribute("recharge_id"));
            m_returnDay = int.Parse(xmlObj.Attribute("return_day"));
            m_dropid = int.Parse(xmlObj.Attribute("dropid"));
            m_preDay = int.Parse(xmlObj.Attribute("pre_day"));
            m_name = xmlObj.Attribute("name");
        }

        public int getPreDay()
        {
            return m_preDay;
        }
        public int getRechargeID()
        {
            return m_rechargeId;
        }

        public int getDropID()
        {
            return m_dropid;
        }

        public string getName()
        {
            return m_name;
        }

        public int getReturnDay()
        {
            return m_returnDay;
        }
    }
}
