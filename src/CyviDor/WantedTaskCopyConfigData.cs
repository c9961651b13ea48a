/*
 * Holds one wanted-task copy row: ID, the copy ID in "server_told_copy", a rank, the copy ID in
 * "real_copy", and a path. Keeping both copy IDs on one row lets a caller that holds one ID find
 * the other.
 */
using System.Security;

namespace CyviDor
{
    public class WantedTaskCopyConfigData : BaseXmlConfigData
    {
        public WantedTaskCopyConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        int m_serverToldCopy;
        int m_rank;

        int m_realEnterCopy;
        int m_path;

        /// <summary>
        /// All five attributes are required. int.Parse throws on a missing or non-numeric value.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_serverToldCopy =int.Parse(xmlObj.Attribute("server_told_copy"));
            m_rank = int.Parse(xmlObj.Attribute("rank"));
            m_realEnterCopy = int.Parse(xmlObj.Attribute("real_copy"));
            m_path = int.Parse(xmlObj.Attribute("path"));
        }

        public int getPath()
        {
            return m_path;
        }

        public int getID()
        {
            return m_id;
        }

        public int getServerToldCopy()
        {
            return m_serverToldCopy;
        }

        public int getRank()
        {
            return m_rank;
        }

        public int getRealEnterCopy()
        {
            return m_realEnterCopy;
        }
    }
}
