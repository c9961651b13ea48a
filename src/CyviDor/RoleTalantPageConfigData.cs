/*
 * Reads one talent page from an XML element: the role rank that opens it, an open flag, and two
 * integer lists of talent ids parsed from multi-value attributes.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class RoleTalantPageConfigData : BaseXmlConfigData
    {

        private int m_needRank;
        private List<int> m_talantList;
        private List<int> m_innertalantList;
        private int m_open;

        public RoleTalantPageConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_needRank = int.Parse(xmlObj.Attribute("open_role_rank"));
            // Any positive isopen value counts as open; zero or a negative value does not.
            m_open = int.Parse(xmlObj.Attribute("isopen"));
            m_talantList = new List<int>();
            // parseMultiValueInt fills m_talantList, which is created new just before so each call
            // starts empty.
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("talent_id"), ref m_talantList);

            m_innertalantList = new List<int>();
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("inner_id_list"), ref m_innertalantList);
        }

        /// <summary>
        /// The page number is the row id.
        /// </summary>
        public int getPage()
        {
            return m_id;
        }

        public bool isOpen()
        {
            return m_open > 0;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public List<int> getTalantList()
        {
            return m_talantList;
        }

        public List<int> getInnerTalantList()
        {
            return m_innertalantList;
        }
    }	// end of RoleTalantPageConfigData
}
