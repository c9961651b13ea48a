/*
 * Camera game settings holding one float, read from "count_secs" through ConfigDataUtility and
 * returned by getRoundTime.
 */
using System.Security;

namespace CyviDor
{
    public class SportCamerConfig : BaseXmlConfigData
    {

        public SportCamerConfig(SecurityElement xmlobj) : base(xmlobj)
        {
        }


        protected float m_roundTime;

        public override void initData(SecurityElement xmlObj)
        {
            m_roundTime = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "count_secs");
        }

        public float getRoundTime()
        {
            return m_roundTime;
        }
    }
}
