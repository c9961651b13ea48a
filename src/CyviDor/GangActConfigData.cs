/*
 * Parses one XML row of the gang activity table into an object whose getters expose its name,
 * texts, path id, house id and open flag. initData reads every attribute once and converts the
 * numeric ones with int.Parse. A missing or non-numeric "id", "pathid", "house_id" or "isopen"
 * attribute therefore throws, and the row does not load.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派活动配表格式解析类.
	/// </summary>
	public class GangActConfigData : BaseXmlConfigData
	{
		/// <summary>
		/// Activity id values for callers to compare with a row id. ACT_BUSINESS is 999, while the
		/// others run from 1 to 13 with no constant for 7.
		/// </summary>
		public const int ACT_BUSINESS = 999;
		public const int ACT_YUNBIAO = 1;
		public const int ACT_TECH = 2;
		public const int ACT_TASK = 3;
		public const int ACT_SIGN = 4;
		public const int ACT_SALARY = 5;
		public const int ACT_SHOP = 6;
		public const int ACT_COPY = 8;
		public const int ACT_FLY = 9;
		public const int ACT_BOSS = 10;		
		public const int XIANSHOU = 11;
		public const int DAOCHANG = 12;
		public const int YANWU = 13;
		
		private String name;
		private String desc;
		private String time_desc;
		private int m_path;
		private int m_houseid;
		private String btn_txt;
		private Boolean isopen = false;
		
		public GangActConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.name = xmlObj.Attribute("name");
			this.desc = xmlObj.Attribute("desc");
			this.time_desc = xmlObj.Attribute("time_desc");
			this.btn_txt = xmlObj.Attribute("btn_txt");
			this.m_path = int.Parse(xmlObj.Attribute("pathid"));
			this.m_houseid = int.Parse(xmlObj.Attribute("house_id"));
			// Any positive "isopen" value opens the activity, and 0 or a negative value keeps it
			// closed. For example, "2" gives true and "-1" gives false.
			int _isopen = int.Parse(xmlObj.Attribute("isopen"));
			if(_isopen > 0)
			{
				this.isopen = true;
			}
			else{
				this.isopen = false;
			}
		}
		
		public Boolean isOpen()
		{
			return this.isopen;
		}
		
		public String getName()
		{
			return this.name;
		}
		/// <summary>
		/// Returns an empty string for every row, because no attribute is read for it.
		/// </summary>
		public String getRules()
		{
			return string.Empty;
		}
		public String getDesc()
		{
			return this.desc;
		}
		public String getTimeDesc()
		{
			return this.time_desc;
		}
		public String getBtnTxt()
		{
			return this.btn_txt;
		}
		public int getHouse()
		{
			return this.m_houseid;
		}
		public int getPath()
		{
			return this.m_path;
		}
	}
}
