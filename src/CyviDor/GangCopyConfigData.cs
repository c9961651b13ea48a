/*
 * Parses one row of the gang dungeon table: its texts, an open flag, the days it is open, count
 * and limit types, its dungeon ids, and path, resource and shown-drop ids. initData fills two
 * lists through ConfigDataUtility.parseMultiValueInt and converts the rest with int.Parse.
 * isShowInList and isOpen answer visibility and day checks from the stored values, while the other
 * getters return fields unchanged.
 */
using System;
using System.Collections.Generic;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派副本配表格式解析类.
	/// </summary>
	public class GangCopyConfigData : BaseXmlConfigData
	{
		private String name;
		private String desc;
		private String time_desc;
		private int m_type;
		
		private List<int> m_openDayList;
		private int m_totleCount;
		private int m_buyCount;
		private int m_dayLimitType;
		private int m_dayBuyLimitType;
		private int m_open;

		private List<int> m_copyids;
		private int m_pathid;
		private int m_resid;
		private int m_showDropid;
		
		public GangCopyConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		/// <summary>
		/// Static, non-const type values kept beside the row data; initData neither reads nor sets
		/// them.
		/// </summary>
		public static int HAI_DAO = 1;
		public static int  SHI_LIAN = 2;
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.name = xmlObj.Attribute("name");
			this.desc = xmlObj.Attribute("desc");
			this.time_desc = xmlObj.Attribute("time_desc");
			this.m_open = int.Parse(xmlObj.Attribute("isopen"));

			// Each list is created just before the parser fills it by ref.
			this.m_openDayList= new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("open_day"),ref m_openDayList);
			this.m_showDropid = int.Parse(xmlObj.Attribute("show_award"));
			
			this.m_totleCount = int.Parse(xmlObj.Attribute("totle_count"));
			this.m_buyCount = int.Parse(xmlObj.Attribute("buy_count"));
			this.m_dayLimitType = int.Parse(xmlObj.Attribute("day_limit_type"));
			this.m_dayBuyLimitType = int.Parse(xmlObj.Attribute("day_buy_limit_type"));
			this.m_copyids = new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("copy_id"),ref m_copyids);
			this.m_pathid = int.Parse(xmlObj.Attribute("pathid"));
			this.m_resid = int.Parse(xmlObj.Attribute("res_id"));
		}

		/// <summary>
		/// The entry is visible when the "isopen" attribute was positive; 0 or a negative value
		/// hides it.
		/// </summary>
		public Boolean isShowInList()
		{
			if( this.m_open > 0)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Returns true only when the given day number appears in the "open_day" list. For example,
		/// with open days {1, 3, 5}, day 3 gives true and day 4 gives false.
		/// </summary>
		public Boolean isOpen(int day)
		{
			if(this.m_openDayList.Contains(day))
			{
				return true;
			}
			return false;
		}
		
		public int getShowDrop()
		{
			return this.m_showDropid;
		}

		public int getResID()
		{
			return this.m_resid;
		}
		
		public int getPathID()
		{
			return this.m_pathid;
		}

		/// <summary>
		/// Reads the first parsed dungeon id with no length check, so "copy_id" must yield at least
		/// one value or the List indexer throws.
		/// </summary>
		public int getFirstCopyId()
		{
			return this.m_copyids[0];
		}

		public int getDayBuyLimitType()
		{
			return this.m_dayBuyLimitType;
		}

		public int getDayLimitType()
		{
			return this.m_dayLimitType;
		}

		public int getBuyCount()
		{
			return this.m_buyCount;
		}

		public int getTotleCount()
		{
			return this.m_totleCount;
		}

		public String getName()
		{
			return this.name;
		}

		public String getDesc()
		{
			return this.desc;
		}
		
		public String getTimeDesc()
		{
			return this.time_desc;
		}
	}
}
