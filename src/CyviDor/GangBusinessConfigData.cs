/*
 * Parses one row of the gang trade table into an id, a min/max pair, a drop id and a gang gold
 * amount. initData converts every attribute with int.Parse, so any missing or non-numeric value
 * throws while the row loads.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派贸易配表格式解析类.
	/// </summary>
	public class GangBusinessConfigData : BaseXmlConfigData
	{
		private int min;
		private int max;
		private int dropid;
		private int gang_gold;
		
	
		public GangBusinessConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.min = int.Parse(xmlObj.Attribute("min"));
			this.max= int.Parse(xmlObj.Attribute("max"));
			this.dropid = int.Parse(xmlObj.Attribute("dropid"));
			this.gang_gold = int.Parse(xmlObj.Attribute("gang_gold"));
		}
		
		public int getMin()
		{
			return this.min;
		}
		public int getMax()
		{
			return this.max;
		}
		public int getDrop()
		{
			return this.dropid;
		}
		/// <summary>
		/// Returns the value read from the "gang_gold" attribute, unchanged.
		/// </summary>
		public int getAwardGangGold()
		{
			return this.gang_gold;
		}
	}
}
