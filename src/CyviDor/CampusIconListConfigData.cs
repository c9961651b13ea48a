/*
 * Icon list record whose initData reads two multi-value integer attributes, "lookto_list" and
 * "same_list". The getters return these lists by reference, so a caller that changes one changes
 * this record.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class CampusIconListConfigData : BaseXmlConfigData
    {

        public CampusIconListConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }

        protected List<int> m_randLookToList;
        protected List<int> m_sameIconsList;

        public override void initData(SecurityElement xmlObj)
        {
            // Each list is created before parseMultiValueInt fills it by ref; before initData both
            // getters return null.
            m_randLookToList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "lookto_list"), ref m_randLookToList);
            m_sameIconsList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(ConfigDataUtility.getXmlAttribute(xmlObj, "same_list"), ref m_sameIconsList);
        }

        public List<int> getRandLookToList()
        {
            return m_randLookToList;
        }

        public List<int> getSameIconsList()
        {
            return m_sameIconsList;
        }
    }
}
