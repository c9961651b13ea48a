/*
 * Pairs a level with a list of task ids, read from the level and task attributes.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
  public class UpdateConfig : BaseXmlConfigData
  {
    public int nLevel;

    public List<int> lTasks;

    public UpdateConfig(SecurityElement xmlObj) : base(xmlObj)
    {
      this.lTasks = new List<int>();
    }

    public override void initData(SecurityElement xmlObj)
    {
      this.nLevel = ConfigDataUtility.getIntXmlAttribute(xmlObj, "level");
      // lTasks is created in the constructor and passed here by ref.
      ConfigDataUtility.getIntListAttribute(xmlObj, "task", ref this.lTasks);
    }
  }
}
