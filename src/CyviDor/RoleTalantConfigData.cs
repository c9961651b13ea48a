/*
 * Reads one talent definition from an XML element: its prerequisite id, maximum level, the page it
 * sits on with its index there, an attribute type and a name.
 */
using System;
using System.Security;

namespace CyviDor
{
	public class RoleTalantConfigData : BaseXmlConfigData
    {

        private int m_preid;
        private int m_maxLv;
        private int m_page;
        private string m_name;
        private int m_attrType;
        private int m_pageIndex;

        public RoleTalantConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {

        }

        /// <summary>
        /// Every numeric attribute is required and throws on a missing or non-numeric value. The
        /// name is not parsed, so a missing name leaves m_name null.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_preid = int.Parse(xmlObj.Attribute("pre_id"));
            m_maxLv = int.Parse(xmlObj.Attribute("max_level"));
            // The page number comes from "role_talant_page" and the position on that page from
            // "index".
            m_page = int.Parse(xmlObj.Attribute("role_talant_page"));
            m_pageIndex = int.Parse(xmlObj.Attribute("index"));
            m_attrType = int.Parse(xmlObj.Attribute("attr_type"));
            m_name = xmlObj.Attribute("name");
        }

        public int getIndex()
        {
            return m_pageIndex;
        }

        public int getPage()
        {
            return m_page;
        }
        
        public int getAttrType()
        {
            return m_attrType;
        }

        public int getPreID()
        {
            return m_preid;
        }

        public int getMaxLv()
        {
            return m_maxLv;
        }

        public string getName()
        {
            return m_name;
        }
    }	// end of RoleTalantConfigData
}
