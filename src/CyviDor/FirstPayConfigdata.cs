/*
 * Holds one first-pay row. initData reads the level, notice count, mail type and name, and parses
 * dropids into a list of drop ids; the getters return all of these unchanged.
 */
using System.Security;
using System.Collections.Generic;

namespace CyviDor
{
    public class FirstPayConfigData : BaseXmlConfigData
    {
        private string name;
        private List<int> m_dropList;
        private int notice_lv;
        private int notice_count;
        private int mailType;

        public FirstPayConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            // The lv attribute is stored as notice_lv and is returned by getNoticeLv.
            notice_lv = int.Parse(xmlObj.Attribute("lv"));
            notice_count = int.Parse(xmlObj.Attribute("notice_count"));
            mailType = int.Parse(xmlObj.Attribute("mail_type"));
            name = xmlObj.Attribute("name");
            m_dropList = new List<int>();
            // getDropList returns this list itself, so changes made by a caller stay in the row.
            string drops = xmlObj.Attribute("dropids");
            ConfigDataUtility.parseMultiValueInt(drops, ref m_dropList);
        }

        public int getNoticeLv()
        {
            return notice_lv;
        }

        public int getNoticeCount()
        {
            return notice_count;
        }

        public int getMailType()
        {
            return mailType;
        }

        public string getName()
        {
            return name;
        }

        public List<int> getDropList()
        {
            return m_dropList;
        }
    }
}
