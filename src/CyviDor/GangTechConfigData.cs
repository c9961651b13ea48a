/*
 * Parses one gang technology row into an id, type, icon, integer value, name and two descriptions,
 * read from "desc" and "not_lv_desc". The const fields are values for callers to compare with; the
 * parser does not read them.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派科技配表格式解析类.
	/// </summary>
	public class GangTechConfigData : BaseXmlConfigData
	{
		public const int TECH_BUFF_ID = 8;
        public const int TECH_SKILL_LV = 1;
        public const int TECH_BUSINESS_BUFF = 2;
		
		private int icon;
		private String name;
		private String desc;
		private String no_lv_desc;
		private int type;

		private int value;
		
		public GangTechConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.type = int.Parse(xmlObj.Attribute("type"));
			this.icon = int.Parse(xmlObj.Attribute("icon"));
			this.value = int.Parse(xmlObj.Attribute("value"));
			this.name = xmlObj.Attribute("name");
			this.desc = xmlObj.Attribute("desc");
			this.no_lv_desc = xmlObj.Attribute("not_lv_desc");
		}
		
		public int getIcon()
		{
			return this.icon;
		}

		public int getTechType()
		{
			return this.type;
		}

		/// <summary>
		/// Raw integer from the "value" attribute, returned without scaling.
		/// </summary>
		public int getValue()
		{
			return this.value;
		}
		
		public String getName()
		{
			return this.name;
		}
		
		public String getDesc()
		{
			return this.desc;
		}

		public String getNoLvDesc()
		{
			return this.no_lv_desc;
		}
	}
}
