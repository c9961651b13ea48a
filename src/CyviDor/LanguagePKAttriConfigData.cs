/*
 * Holds one PK-attribute text entry from an XML element, storing its value and description strings
 * after the base initialisation for the two getters to return.
 */
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class LanguagePKAttriConfigData : BaseXmlConfigData
	{
		public LanguagePKAttriConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{ }

		public override void initData(SecurityElement xmlObj)
		{
			base.initData(xmlObj);
			this.m_value = ConfigDataUtility.getXmlAttribute(xmlObj, "value" );
			this.m_desc = ConfigDataUtility.getXmlAttribute(xmlObj, "desc" );
		}

		public string getValue()
		{
			return this.m_value;
		}

		public string getDesc()
		{
			return this.m_desc;
		}

		private string m_value = string.Empty;
		private string m_desc = string.Empty;
	}
}
