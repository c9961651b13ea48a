/*
 * Parses one row of the gang raid table into a rate, a list of dungeon ids and a level range. The
 * range is read from "range_lv" with ',' as the separator, unlike the other pair fields in these
 * tables, which use '|'.
 */
using System;
using System.Collections.Generic;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派掠夺配表格式解析类.
	/// </summary>
	public class GangRobLvConfigData : BaseXmlConfigData
	{
		private KeyValueVO m_lvRange;
		private List<int> m_copyList;
		private int m_rate;
		
		public GangRobLvConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.m_copyList = new List<int>();
			string valuestring = xmlObj.Attribute("copy_list");
			ConfigDataUtility.parseMultiValueInt(valuestring,ref this.m_copyList);
			this.m_rate = int.Parse(xmlObj.Attribute("rate"));
			this.m_lvRange = new KeyValueVO(0,0);
			this.m_lvRange.setKeyValue(xmlObj.Attribute("range_lv"),',');
		}
		public int getRate()
		{
			return this.m_rate;
		}
		public List<int> getCopyList()
		{
			return this.m_copyList;
		}
		/// <summary>
		/// Returns the level range as the KeyValueVO pair filled by setKeyValue.
		/// </summary>
		public KeyValueVO getRange()
		{
			return this.m_lvRange;
		}
	}
}
