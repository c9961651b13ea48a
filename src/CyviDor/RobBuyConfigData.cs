/*
 * Parses one raid purchase row into an id and a cost pair. The pair is filled by
 * KeyValueVO.setKeyValue from the '|'-separated "consume" attribute, and getConsume returns that
 * same object.
 */
using System;
using System.Security;
namespace CyviDor
{
	/// <summary>
	/// 掠夺一次配表格式解析类.
	/// </summary>
	public class RobBuyConfigData : BaseXmlConfigData
	{
		private KeyValueVO consume;
		
		public RobBuyConfigData(SecurityElement xmlObj)
					:base(xmlObj)
		{}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			this.consume = new KeyValueVO(0,0);
			this.consume.setKeyValue(xmlObj.Attribute("consume"),'|');
		}
		
		public KeyValueVO getConsume()
		{
			return this.consume;
		}
	}
}
