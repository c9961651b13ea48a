/*
 * Holds the id and drop id that are parsed from one XML row of a relic activity award table.
 */
using System.Security;

namespace CyviDor
{
	// 解读遗迹活动奖励表
	public class BandActiveAwardConfigData : BaseXmlConfigData
	{
		private int drop;
	
		public BandActiveAwardConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			drop = int.Parse(xmlObj.Attribute("drop"));
		}
		
		public int getDropID()
		{
			return drop;
		}
	}
}
