/*
 * Parses one technology level row into the technology id, level, required boat level, required
 * gang gold and an integer value, which getAddPercent scales into a fraction.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派科技等级配表格式解析类.
	/// </summary>
	public class GangTechLvConfigData : BaseXmlConfigData
	{
		private int tech_id;
		private int level;
		private int boat_lv;
		private int gang_gold;
		private int value;
		
		public GangTechLvConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.tech_id= int.Parse(xmlObj.Attribute("tech_id"));
			this.level = int.Parse(xmlObj.Attribute("level"));
			this.boat_lv = int.Parse(xmlObj.Attribute("boat_lv"));
			this.gang_gold = int.Parse(xmlObj.Attribute("gang_gold"));
			this.value = int.Parse(xmlObj.Attribute("value"));
		}
		
		public int getTechID()
		{
			return this.tech_id;
		}
		
		public int getLevel()
		{
			return this.level;
		}
		
		public int getNeedBoatLv()
		{
			return this.boat_lv;
		}
		public int getNeedGangGold()
		{
			return this.gang_gold;
		}

		public int getValue()
		{
			return this.value;
		}

		/// <summary>
		/// Divides by 10000 in floating point, so value 250 gives 0.025 and 10000 gives 1.0. The
		/// float divisor keeps small values from truncating to 0 under integer division.
		/// </summary>
		public float	 getAddPercent()
		{
			return this.value / 10000.0f;
		}
		
	}
}
