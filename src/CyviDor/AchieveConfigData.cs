/*
 * Reads one achievement record from an XML element, parsing its id, type and taskid attributes as
 * integers and handing type and task back through getters.
 */
using System;
using System.Security;

namespace CyviDor
{
    /*
     * <id>
         <type>
         <taskid>
     */
    public class AchieveConfigData:BaseXmlConfigData
    {
        private int type;
        private int taskid;

        public AchieveConfigData(SecurityElement obj):base(obj){
        }

		/// <summary>
		/// A missing attribute reaches Int32.Parse as null and throws, so every record needs all
		/// three.
		/// </summary>
		public override void initData(SecurityElement xmlObj){
			m_id = Int32.Parse(xmlObj.Attribute("id"));
			type = Int32.Parse(xmlObj.Attribute("type"));
			taskid = Int32.Parse(xmlObj.Attribute("taskid"));
		}

        public int getType()
        {
            return type;
        }

        public int getTaskID()
        {
            return taskid;
        }
    }
}
