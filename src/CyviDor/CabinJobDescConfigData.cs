/*
 * Parses one XML row of a cabin job description table into an id, a name and an action description
 * read from act_desc.
 */
using System.Security;

namespace CyviDor
{
	// 解读航海职务描述数据
	public class CabinJobDescConfigData : BaseXmlConfigData
	{
		private string m_Name;
		private string m_actDesc;
		
		public CabinJobDescConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_Name = xmlObj.Attribute("name");
			// Strings are stored as read, and a missing attribute leaves null.
			m_actDesc = xmlObj.Attribute("act_desc");
		}
		
		//------------------- 属性函数列表 ------------------- 
		public string getName()
		{
			return m_Name;
		}

		public string getActDesc()
		{
			return m_actDesc;
		}
	}
}
