/*
 * Holds one element entry for a weapon template: the template id, an advance value and an
 * attribute pair parsed from attr with '|' as separator. initData sets m_id itself and does not
 * call base.initData.
 */
using System;
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class WeaponElementTempleteConfigData : BaseXmlConfigData
	{
		public WeaponElementTempleteConfigData(SecurityElement xmlObj)
		: base(xmlObj)
		{
		}
		
		public override void initData(SecurityElement xmlObj)
		{
			this.m_id = int.Parse(xmlObj.Attribute("id"));
			m_templete = int.Parse(xmlObj.Attribute("templete"));
			m_advacce = int.Parse(xmlObj.Attribute("advance"));
			m_attrKV = new KeyValueVO(0,0);
			this.m_attrKV.setKeyValue(xmlObj.Attribute("attr"),'|');
		}
		
		public int getAdvance()
		{
			return m_advacce;
		}
		
		public int getTemplete()
		{
			return m_templete;
		}
		
		public KeyValueVO getAttr()
		{
			return m_attrKV;
		}
		int m_templete;
		int m_advacce;
		KeyValueVO m_attrKV;
	}
}
