/*
 * Stores the assetbundle attribute of one XML element in sAssetbundle; no other attribute is read.
 */
using System.Security;

namespace CyviDor
{
  public class RoleInCodeConfig : BaseXmlConfigData
  {

    public string sAssetbundle;

    public RoleInCodeConfig(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.sAssetbundle = ConfigDataUtility.getXmlAttribute(xmlObj, "assetbundle");
    }
  }
}
