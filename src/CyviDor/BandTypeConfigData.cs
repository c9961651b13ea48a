/*
 * Parses one XML row of a relic activity type table into an id, a drop id, a name, and a consume
 * pair read from the attribute spelled comsume.
 */
using System.Security;

namespace CyviDor
{
	// 解读遗迹活动类型表
	public class BandTypeConfigData : BaseXmlConfigData
	{
		public static int TYPE1 = 1;
		public static int TYPE2 = 2;
		public static int TYPE3 = 3;

		private int drop;
		private string name;
		private KeyValueVO m_consume;
	
		public BandTypeConfigData(SecurityElement xmlObj) : base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			m_id = int.Parse(xmlObj.Attribute("id"));
			drop = int.Parse(xmlObj.Attribute("drop"));
			name = xmlObj.Attribute("name");
			// Created as 0,0 so that setKeyValue can fill it from the row's text, with '|' as the
			// separator argument.
			m_consume = new KeyValueVO(0,0);
			m_consume.setKeyValue(xmlObj.Attribute("comsume"),'|');
		}
		
		public string getName()
		{
			return name;
		}
		
		public int getDropID()
		{
			return drop;
		}

		public KeyValueVO getConsume()
		{
			return m_consume;
		}
	}
}
