/*
 * Reads a pack name from the name attribute and its parent from the parent attribute, storing the
 * strings that getXmlAttribute returns.
 */
using System.Security;

namespace CyviDor
{
  public class StreamingResConfig : BaseXmlConfigData
  {

    public string sPackName;

    public string sParent;

    public StreamingResConfig(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.sPackName = ConfigDataUtility.getXmlAttribute(xmlObj, "name");
      this.sParent = ConfigDataUtility.getXmlAttribute(xmlObj, "parent");
    }
  }
}
