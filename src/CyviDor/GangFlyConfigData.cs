/*
 * Parses one row of the gang ascension table into a name, a card count and a list of drop bag ids
 * indexed by gang level, which getDrop reads with clamping.
 */
using System;
using System.Collections.Generic;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派飞升配表格式解析类.
	/// </summary>
	public class GangFlyConfigData : BaseXmlConfigData
	{
		private String name;
		private int count;
		
		private List<int> m_drop;
		
		public GangFlyConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.name = xmlObj.Attribute("name");
			this.m_drop = new List<int>();
			ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("dropbag"),ref this.m_drop);
			this.count = int.Parse(xmlObj.Attribute("count_card"));
		}

		public String getName()
		{
			return this.name;
		}
		public int getCount()
		{
			return this.count;
		}
		
		/// <summary>
		/// Level 1 maps to the first entry, levels past the end reuse the last entry, and levels
		/// below 1 give 0. For example, with drops {101, 102}, level 2 gives 102, level 5 also
		/// gives 102, and level 0 gives 0. The clamp needs at least one entry.
		/// </summary>
		public int getDrop(int ganglevel)
		{
			int index = ganglevel - 1;
			if( index <0)
			{
				return 0;
			}
			if (index >= this.m_drop.Count)
			{
				return this.m_drop[this.m_drop.Count-1];
			}
			return this.m_drop[index];
		}
		
	}
}
