/*
 * Reads a version-info root element. The main version is kept both as raw text in m_pszID and as a
 * float parsed from it, together with a URL and a size. Unlike VersionInfoConfigdata, it reads no
 * update type and sets no integer ID.
 */
using System.Security;
using System.Security.Permissions;

namespace CyviDor
{
    public class VersionInfoRootConfigdata : BaseXmlRootConfigData
    {
        float m_fMainVersion;
        string m_sUrl;
        public long m_size = 0;

        public float mainVersion
        {
            get
            {
                return m_fMainVersion;
            }
        }

        public string url
        {
            get
            {
                return m_sUrl;
            }
        }

        public VersionInfoRootConfigdata(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        public override void initData(SecurityElement xmlObj)
        {
            m_pszID = ConfigDataUtility.getXmlAttribute(xmlObj, "mainVersion");
            m_fMainVersion = UtilityFunction.ParseVersion(m_pszID);
            m_sUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "url");
            m_size = ConfigDataUtility.getLongXmlAttribute(xmlObj, "size");
        }
    }
}
