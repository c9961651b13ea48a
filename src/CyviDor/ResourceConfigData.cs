/*
 * Describes one resource row: a name, an asset bundle, a pack number and an integer type, with the
 * TYPE_ constants 1 to 5 declared for that type.
 */
using System.Security;

namespace CyviDor
{
  public class ResourceConfigData : BaseXmlConfigData
  {

    /// <summary>
    /// Values for nType run from 1 to 5 without gaps.
    /// </summary>
    public const int TYPE_ROLE = 1;

    public const int TYPE_AVATAR = 2;

    public const int TYPE_NPET = 3;

    public const int TYPE_CARRIER = 4;

    public const int TYPE_MINI_HOST = 5;

    public string sName;

    public string sAssetbundle;

    public int nGamePack;

    public int nType;

    public ResourceConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
      this.nGamePack = 0;
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.sName = ConfigDataUtility.getXmlAttribute(xmlObj, "name");
      this.sAssetbundle = ConfigDataUtility.getXmlAttribute(xmlObj, "assetbundle");
      // pack and type go through getIntXmlAttribute rather than int.Parse.
      this.nGamePack = ConfigDataUtility.getIntXmlAttribute(xmlObj, "pack");
      this.nType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
    }
  }
}
