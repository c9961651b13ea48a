/*
 * Holds one bottle row read from XML, made of a numeric id, a name and a description, with getters
 * for name and description.
 */
using System.Security;

namespace CyviDor
{
  public class BottleConfigData : BaseXmlConfigData
  {

    private string m_name;

    private string m_desc;

    public BottleConfigData(SecurityElement xmlObj) : base(xmlObj)
    {
    }

    public override void initData(SecurityElement xmlObj)
    {
      // id is required: a missing or non-numeric value makes int.Parse throw, while a missing name
      // or desc is stored as null.
      this.m_id = int.Parse(xmlObj.Attribute("id"));
      this.m_name = xmlObj.Attribute("name");
      this.m_desc = xmlObj.Attribute("desc");
    }

    public string getDesc()
    {
      return this.m_desc;
    }

    public string getName()
    {
      return this.m_name;
    }
  }
}
