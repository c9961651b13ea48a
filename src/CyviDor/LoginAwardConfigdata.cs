/*
 * Holds one login-award row: the id, dropid, vip_drop and need_vip values, all parsed with
 * int.Parse and returned unchanged by the getters.
 */
using System.Security;

namespace CyviDor
{
    public class LoginAwardConfigData : BaseXmlConfigData
    {
        private int m_dropid;
        private int m_vdropid;
        private int m_needVip;

        public LoginAwardConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_dropid = int.Parse(xmlObj.Attribute("dropid"));
            // vip_drop and need_vip are stored as m_vdropid and m_needVip and come back through
            // getVipDropID and getNeedVip.
            m_vdropid = int.Parse(xmlObj.Attribute("vip_drop"));
            m_needVip = int.Parse(xmlObj.Attribute("need_vip"));
        }

        public int getNeedVip()
        {
            return m_needVip;
        }

        public int getVipDropID()
        {
            return m_vdropid;
        }

        public int getDropID()
        {
            return m_dropid;
        }

    }
}
