/*
 * Stores the assetbundle attribute of one XML config element in sAssetbundle; no other attribute
 * is read.
 */
using System.Security;

namespace CyviDor
{
  public class GameResourceConfigdata : BaseXmlConfigData
  {

    public string sAssetbundle;

    public GameResourceConfigdata(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.sAssetbundle = ConfigDataUtility.getXmlAttribute(xmlObj, "assetbundle");
    }
  }
}
