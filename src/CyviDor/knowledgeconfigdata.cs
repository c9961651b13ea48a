/*
 * Holds one knowledge row with an id, a maximum level and a name.
 */
using System.Security;

namespace CyviDor
{
  public class KnowledgeConfigData : BaseXmlConfigData
  {

    private int m_maxLv;

    private int m_maxRank;

    private string m_name;

    public KnowledgeConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      // id and max_lv are required, and int.Parse throws on a missing or non-numeric value; a
      // missing name is stored as null.
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_maxLv = int.Parse(xmlObj.Attribute("max_lv"));
      this.m_name = xmlObj.Attribute("name");
    }

    public int getMaxLv()
    {
      return this.m_maxLv;
    }

    public string getName()
    {
      return this.m_name;
    }
  }
}
