/*
 * Config record for an element without a numeric id: returning false from hasID makes the base
 * constructor skip id conversion.
 */
using System.Security;

namespace CyviDor
{
    public class BaseXmlRootConfigData : BaseXmlConfigData
    {
        public BaseXmlRootConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public override bool hasID()
        {
            return false;
        }
    }
}
