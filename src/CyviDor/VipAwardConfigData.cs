/*
 * VIP award record: initData reads the id, a mail type and a drop bag id with int.Parse, and the
 * getters return them unchanged.
 */
using System;
using System.Security;

namespace CyviDor
{
    public class VipAwardConfigData : BaseXmlConfigData
    {

        public VipAwardConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        private int m_mailType;
        private int m_dropid;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_mailType = int.Parse(xmlObj.Attribute("mailtype"));
            m_dropid = int.Parse(xmlObj.Attribute("dropbag"));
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
