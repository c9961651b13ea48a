/*
 * Parses one row of the gang building table: a name, a required gang level, a show flag, a list of
 * parameter names, and a flat integer list that initData regroups into start/end pairs.
 * getTimeRangeBy and getParamNameBy look up a pair and its name by the same index. Both return
 * null at or past the pair count.
 */
using System;
using System.Collections.Generic;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派房子配表格式解析类.
	/// </summary>
	public class GangHouseConfigData : BaseXmlConfigData
	{
		/// <summary>
		/// Static, non-const building type values; initData neither reads nor sets them.
		/// </summary>
		public static int HOUSE_SALARY = 1;
		public static int HOUSE_SHOP = 2;
		public static int HOUSE_GOD = 3;
		public static int HOUSE_BUSINESS = 4;
		public static int HOUSE_TECH = 5;
		public static int HOUSE_TRANSPORT = 6;
		
		private String name;
		private int need_gang_lv;
		private Boolean needShow;
		
		private List<int> paramList;
		private List<KeyValueVO> m_timeRangeList;
		private List<String> m_paramNameList;
		
		public GangHouseConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.name = xmlObj.Attribute("name");
			this.need_gang_lv = int.Parse(xmlObj.Attribute("need_gang_lv"));
			this.needShow = false;
			// Any positive "show_in_list" value sets the flag; 0 or a negative value leaves it
			// false.
			int isneedShow = int.Parse(xmlObj.Attribute("show_in_list"));
			if(isneedShow > 0)
			{
				this.needShow = true;
			}
			
			this.m_timeRangeList = new List<KeyValueVO>();
			this.m_paramNameList = new List<string>();
			ConfigDataUtility.parseMultiValue(xmlObj.Attribute("paramName"),ref m_paramNameList);
			
			this.paramList = new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("param"),ref this.paramList);
			// Values are paired in order, with element 2i as the start and 2i+1 as the end of
			// range i. Param values 10, 20, 30, 40, 50 yield (10,20) and (30,40). The unpaired 50
			// is dropped because its end index is past the list, which ends the loop.
			for(int i = 0 ;i < this.paramList.Count;i ++)
			{
				int start = i * 2;
				int end = start +1;
				if(end >= this.paramList.Count||start >= this.paramList.Count)
				{
					break;
				}
				KeyValueVO range = new KeyValueVO(0,0);
				int startvalue =this.paramList[start];
				int endvalue =this.paramList[end];
				range.m_key = startvalue;
				range.m_value = endvalue;
				this.m_timeRangeList.Add(range);
			}
		}

		/// <summary>
		/// The bound is the number of time ranges. Below it, the name list is read directly, so it
		/// must hold at least as many names as there are ranges.
		/// </summary>
		public String getParamNameBy(int index)
		{
			if( index >= this.m_timeRangeList.Count)
			{
				return null;
			}
			return this.m_paramNameList[index];
		}

		public List<String> getparamListName()
		{
			return this.m_paramNameList;
		}

		/// <summary>
		/// Returns null for an index at or past the pair count; otherwise returns the stored pair
		/// object itself.
		/// </summary>
		public KeyValueVO getTimeRangeBy(int index)
		{
			if(index >= this.m_timeRangeList.Count)
			{
				return null;
			}
			return this.m_timeRangeList[index];
		}

		public Boolean isNeedShow()
		{
			return this.needShow;
		}
		
		public int getNeedLv()
		{
			return this.need_gang_lv;
		}
		
		public String getName()
		{
			return this.name;
		}
		
	}
}
