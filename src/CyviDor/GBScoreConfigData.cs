/*
 * Parses one XML row of an idle score drop table into a score range pair, read by setKeyValue with
 * '|', and the drop id it maps to.
 */
using System.Security;

namespace CyviDor
{
    // 解读挂机积分掉落表
	public class GBScoreConfigData : BaseXmlConfigData
	{
		private KeyValueVO m_range;
		private int m_drop;

		public GBScoreConfigData(SecurityElement xmlObj) : base(xmlObj)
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
