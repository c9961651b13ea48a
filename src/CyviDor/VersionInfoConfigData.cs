/*
 * Holds one version-info entry read from XML (main version, update mode and URL), plus a comparer
 * that orders entries by main version. initData keeps the raw version text in m_pszID, parses it
 * to a float and derives an integer ID from that float.
 */
using System.Collections.Generic;
using System.Security;
using System.Security.Permissions;

namespace CyviDor
{
    public class VersionInfoConfigComparer : IComparer<VersionInfoConfigdata>
    {
        public VersionInfoConfigComparer()
        {

        }

        /// <summary>
        /// Sorts from newest to oldest: x=1.2 and y=1.5 return 1, which places x after y. Equal
        /// versions return 0, so List.Sort, which is unstable, keeps no fixed order between them.
        /// </summary>
        public int Compare(VersionInfoConfigdata x, VersionInfoConfigdata y)
        {
            if (y.mainVersion > x.mainVersion)
                return 1;
            if (y.mainVersion < x.mainVersion)
                return -1;
            return 0;
        }
    }

    public class VersionInfoConfigdata : BaseXmlConfigData
    {
        public const int UPDATE_TYPE_FORCE = 0;
        public const int UPDATE_TYPE_ASK = 1;

        float m_fMainVersion;
        int m_nUpdateType;
        string m_sUrl;

        public float mainVersion
        {
            get
            {
                return m_fMainVersion;
            }
        }

        public int updateType
        {
            get
            {
                return m_nUpdateType;
            }
        }

        public string url
        {
            get
            {
                return m_sUrl;
            }
        }

        public VersionInfoConfigdata(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        public override bool hasID()
        {
            return false;
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_pszID = ConfigDataUtility.getXmlAttribute(xmlObj, "mainVersion");
            m_fMainVersion = UtilityFunction.ParseVersion(m_pszID);
            m_nUpdateType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "update");
            m_sUrl = ConfigDataUtility.getXmlAttribute(xmlObj, "url");

            // Scales the parsed float by 10000 and truncates it, so a parsed 1.5 gives ID 15000.
            m_id = (int)(m_fMainVersion * 10000);
        }
    }
}
