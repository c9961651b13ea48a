/*
 * Reads a resource root element's version. sVersion returns the raw text stored in m_pszID,
 * fVersion returns the float parsed from it, and m_nZiped holds the integer from the zip
 * attribute.
 */
using System.Security;
using System.Security.Permissions;

namespace CyviDor
{
    public class VersionResourceRootConfigdata : BaseXmlRootConfigData
    {
        float m_fVersion;
        public int m_nZiped;

        public float fVersion
        {
            get
            {
                return m_fVersion;
            }
        }

        public string sVersion
        {
            get
            {
                return m_pszID;
            }
        }

        public VersionResourceRootConfigdata(SecurityElement xmlObj)
            : base(xmlObj)
        {
            m_fVersion = 0;
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_pszID = ConfigDataUtility.getXmlAttribute(xmlObj, "version");
            m_fVersion = UtilityFunction.ParseVersion(m_pszID);
            m_nZiped = ConfigDataUtility.getIntXmlAttribute(xmlObj, "zip");
        }
    }
}
