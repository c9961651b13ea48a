/*
 * Entrance record whose initData reads only the "type" attribute, through
 * ConfigDataUtility.getIntXmlAttribute. TYPE_NORMAL (1) and TYPE_RANDOM (2) are declared alongside
 * it.
 */
using System.Security;

namespace CyviDor
{
    public class CampusEntranceConfigData : BaseXmlConfigData
    {

        public CampusEntranceConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }


        public static int TYPE_NORMAL = 1;
        public static int TYPE_RANDOM = 2;
        private int m_type;

        public override void initData(SecurityElement xmlObj)
        {
            m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
        }

        public int getType()
        {
            return m_type;
        }
    }
}
