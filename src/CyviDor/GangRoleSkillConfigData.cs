/*
 * Parses one gang member skill row into an id, add type, icon id, name and description, and each
 * getter returns its field unchanged. A missing or non-numeric "id", "add_type" or "icon"
 * attribute makes int.Parse throw during loading.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮内成员技能配表格式解析类.
	/// </summary>
	public class GangRoleSkillConfigData : BaseXmlConfigData
	{
		private int icon;
		private String name;
		private String desc;
		private int add_type;
		
		public GangRoleSkillConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.add_type =  int.Parse(xmlObj.Attribute("add_type"));
			this.icon = int.Parse(xmlObj.Attribute("icon"));
			this.name = xmlObj.Attribute("name");
			this.desc = xmlObj.Attribute("desc");
		}
		
		public int getAddType()
		{
			return this.add_type;
		}
		
		public int getIcon()
		{
			return this.icon;
		}
		
		public String getName()
		{
			return this.name;
		}
		
		public String getDesc()
		{
			return this.desc;
		}
	}
}
