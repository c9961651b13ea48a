/*
 * Collects the asset bundle names listed, comma-separated, in an element's assetbundle attribute.
 */
using System;
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
  public class ResourceDownloadConfig : BaseXmlConfigData
  {
    public List<string> m_lAssetbundle;

    public ResourceDownloadConfig(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      string xmlAttribute = ConfigDataUtility.getXmlAttribute(xmlObj, "assetbundle");
      this.m_lAssetbundle = new List<string>();
      // An empty attribute leaves the list empty. Otherwise every comma piece is kept as it is
      // with no trimming, so "a,b" gives two names and "a," gives "a" plus an empty name.
      if (!xmlAttribute.Equals(string.Empty))
      {
        string[] array = xmlAttribute.Split(new char[]
        {
          ','
        });
        int bundleCount = array.Length;
        for (int i = 0; i < bundleCount; i++)
        {
          this.m_lAssetbundle.Add(array[i]);
        }
      }
    }
  }
}
