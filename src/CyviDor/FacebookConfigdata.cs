/*
 * Holds one Facebook reward row with its id, drop, type and name, alongside the static codes
 * FB_INVITE, FB_SHARE and FB_ZAN. initData fills the fields and the getters return them.
 */
using System.Security;
using UnityEngine;

namespace CyviDor
{
    public class FacebookConfigData : BaseXmlConfigData
    {
        public static int FB_INVITE = 1;
        public static int FB_SHARE = 2;
        public static int FB_ZAN = 3;
        /// <summary>
        /// Has no initializer, so RE_ONLINE is 0 until something assigns it.
        /// </summary>
        public static int RE_ONLINE;
        public FacebookConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        private int m_dropid;
        private int m_type;
        private string m_name;

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_dropid = int.Parse(xmlObj.Attribute("drop"));
            m_type = int.Parse(xmlObj.Attribute("type"));
            m_name = xmlObj.Attribute("name");
        }

        public int getDrop()
        {
            return m_dropid;
        }
        public int getType()
        {
            return m_type;
        }
        public string getName()
        {
            return m_name;
        }
    }
}
