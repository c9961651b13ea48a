/*
 * Describes one file entry read from XML: path, checksum, version text, size, parent and a
 * forced-download flag. hasID reports false, and initData stores the file path in m_pszID as the
 * entry's string key.
 */
using System.Security;
using System.Security.Permissions;

namespace CyviDor
{
    public class VersionConfigData : BaseXmlConfigData
    {
        public string m_filepath = null;

        public bool m_force_download = false;

        public string m_version = null;

        public string m_md5sum = null;

        public long m_size = 0;

        public string m_parent = null;

        public VersionConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        public override bool hasID()
        {
            return false;
        }

        public override void initData(SecurityElement xmlObj)
        {
            this.m_filepath = ConfigDataUtility.getXmlAttribute(xmlObj, "filepath");
            this.m_pszID = this.m_filepath;
            this.m_md5sum = ConfigDataUtility.getXmlAttribute(xmlObj, "md5sum");
            // Convert.ToBoolean(int) maps 0 to false and any nonzero force_down value to true.
            this.m_force_download = System.Convert.ToBoolean(ConfigDataUtility.getIntXmlAttribute(xmlObj, "force_down"));
            this.m_version = ConfigDataUtility.getXmlAttribute(xmlObj, "version");
            this.m_size = ConfigDataUtility.getLongXmlAttribute(xmlObj, "size");
            this.m_parent = ConfigDataUtility.getXmlAttribute(xmlObj, "parent");
            // A missing parent becomes an empty string, so m_parent is never null after initData.
            if (this.m_parent == null)
                this.m_parent = string.Empty;
        }
    }
}
