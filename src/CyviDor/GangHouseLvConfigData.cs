/*
 * Parses one level row of a gang building: its building type, level, required gang gold, a
 * description, and two integer lists, one of parameters and one of gang gold gains. The index
 * getters return 0 past the end of a list, so callers can ask for positions the row does not
 * define.
 */
using System;
using System.Collections.Generic;
using System.Security;
namespace CyviDor
{
	public class GangHouseLvConfigData : BaseXmlConfigData
	{
		private int houseType;
		private int level;
		private int need_gang_gold;
		private List<int> paramlist;
		private List<int> goldList;
		
		private String m_desc;
		
		public GangHouseLvConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.houseType = int.Parse(xmlObj.Attribute("house_type"));
			this.level = int.Parse(xmlObj.Attribute("level"));
			this.need_gang_gold = int.Parse(xmlObj.Attribute("gang_gold"));
			this.m_desc = xmlObj.Attribute("desc");
			this.paramlist = new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("param"),ref this.paramlist);
			this.goldList = new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("gain_gang_gold"),ref this.goldList);
		}

		public String getDesc()
		{
			return this.m_desc;
		}
		
		public int getHouseType()
		{
			return this.houseType;
		}
		
		public int getLevel()
		{
			return this.level;
		}
		public int getNeedGangGold()
		{
			return this.need_gang_gold;
		}
		
		/// <summary>
		/// For example, with gains {30, 60}, index 1 gives 60 and index 2 gives 0.
		/// </summary>
		public int getGoldBy(int index)
		{
			if( index >= this.goldList.Count)
			{
				return 0;
			}
			return this.goldList[index];
		}

		/// <summary>
		/// Returns the stored list itself rather than a copy; getParamList does the same.
		/// </summary>
		public List<int> getGoldList()
		{
			return this.goldList;
		}

		public int getParamBy(int index)
		{
			if( index >= this.paramlist.Count)
			{
				return 0;
			}
			return this.paramlist[index];
		}

		public List<int> getParamList()
		{
			return this.paramlist;
		}

		/// <summary>
		/// Returns 0 when the "param" attribute yielded no values, otherwise the first value.
		/// </summary>
		public int getParamFirst()
		{
			if(this.paramlist.Count == 0)
			{
				return 0;
			}
			return this.paramlist[0];
		}
	}
}
