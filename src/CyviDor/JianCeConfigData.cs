/*
 * Holds one row with an id, a sysid, a name and a list of path ids that parseMultiValueInt reads
 * from the pathid attribute.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
  public class JianCeConfigData : BaseXmlConfigData
  {

    private string m_name;

    private List<int> m_pathList;

    private int m_sysid;

    public JianCeConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      // id and sysid are required; int.Parse throws if either is missing or not a number.
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_sysid = int.Parse(xmlObj.Attribute("sysid"));
      this.m_name = xmlObj.Attribute("name");
      // A new list is made for each parse and filled through ref.
      this.m_pathList = new List<int>();
      ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("pathid"), ref this.m_pathList);
    }

    public List<int> getPathList()
    {
      return this.m_pathList;
    }

    public int getSysID()
    {
      return this.m_sysid;
    }

    public string getName()
    {
      return this.m_name;
    }
  }
}
