/*
 * Parses one row of the gang trade purchase table into an id, a min/max pair and a consume cost.
 * initData reads these once, and the getters return them unchanged.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派贸易配表格式解析类.
	/// </summary>
	public class GangBusinessBuyConfigData : BaseXmlConfigData
	{
		private int min;
		private int max;
		private KeyValueVO consume;
		
	
		public GangBusinessBuyConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.min = int.Parse(xmlObj.Attribute("min"));
			this.max= int.Parse(xmlObj.Attribute("max"));
			// The cost starts as a 0/0 pair and is then filled from the "consume" attribute, split
			// on '|'.
			this.consume = new KeyValueVO(0,0);
			this.consume.setKeyValue(xmlObj.Attribute("consume"),'|');
		}
		
		public int getMin()
		{
			return this.min;
		}
		public int getMax()
		{
			return this.max;
		}
		
		public KeyValueVO getConsume()
		{
			return this.consume;
		}
	}
}
