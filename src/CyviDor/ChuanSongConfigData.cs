/*
 * Holds one XML config entry and adds nothing to what BaseXmlConfigData does with the element.
 */
using CyviDor;
using System.Security;

namespace CyviDor
{
    public class ChuanSongConfigData : BaseXmlConfigData
    {
        public ChuanSongConfigData(SecurityElement xmlObj): base(xmlObj)
        {

        }
    }
}
