/*
 * Turns one XML element into an asset bundle name and the list of bundle names it depends on.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
  public class AssetbundleDependConfig : BaseXmlConfigData
  {

    public string sName;

    public List<string> m_lDepends;

    public AssetbundleDependConfig(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.sName = ConfigDataUtility.getXmlAttribute(xmlObj, "name");
      // A new list is made for each parse, and ParseStringList fills it from the depends text with
      // ',' as the separator.
      this.m_lDepends = new List<string>();
      CUtility.ParseStringList(ConfigDataUtility.getXmlAttribute(xmlObj, "depends"),
          ',', ref this.m_lDepends);
    }
  }
}
