/*
 * Language string record: initData stores the "value" attribute, which is null if the element
 * lacks it, and getValue returns it.
 */
using System.Security;

namespace CyviDor
{
    public class CampusLangConfigData : BaseXmlConfigData
    {

        public CampusLangConfigData(SecurityElement xmlobj) : base(xmlobj)
        {
        }

        private string m_value;

        public override void initData(SecurityElement xmlObj)
        {
            m_value = xmlObj.Attribute("value");
        }

        public string getValue()
        {
            return m_value;
        }
    }
}
