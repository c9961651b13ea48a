/*
 * Parses one XML row of an idle rank drop table: a range pair read from range with '|', and the
 * drop id for that range.
 */
using System.Security;

namespace CyviDor
{
	// 解读挂机排名掉落表
	public class GBRankConfigData : BaseXmlConfigData
	{
		private KeyValueVO m_range;
		private int m_drop;

		public GBRankConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			m_range = new KeyValueVO(0,0);
			m_range.setKeyValue(xmlObj.Attribute("range"),'|');
			m_drop = int.Parse(xmlObj.Attribute("drop"));
		}
		
		public KeyValueVO getRange()
		{
			return m_range;
		}
		
		public int getDrop()
		{
			return m_drop;
		}
	}
}
