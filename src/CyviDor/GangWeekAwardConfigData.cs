/*
 * Parses one reward row for the gang boat event into an id, a drop id, the gang level it applies
 * to, and an experience range pair read from "range" with '|' as the separator. The getters return
 * the stored values unchanged.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 帮派走船活动奖励配表格式解析类.
	/// </summary>
	public class GangWeekAwardConfigData : BaseXmlConfigData
	{
		private int m_gangLV;
		
		private int m_drop;
		private KeyValueVO m_expRange;
		
		private string m_iconName;
		
		public GangWeekAwardConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.m_drop = int.Parse(xmlObj.Attribute("drop"));
			this.m_gangLV = int.Parse(xmlObj.Attribute("gang_lv"));
			this.m_expRange = new KeyValueVO(0,0);
			this.m_expRange.setKeyValue(xmlObj.Attribute("range"),'|');
		}
		
		public KeyValueVO getExpRange()
		{
			return this.m_expRange;
		}

		public string getIconName()
		{
			return this.m_iconName;
		}
		
		public int getDrop()
		{
			return this.m_drop;
		}
		
		public int getGangLv()
		{
			return this.m_gangLV;
		}
	}
}
