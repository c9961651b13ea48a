/*
 * Holds one help-text entry read from an XML element. After the base initialisation it copies the
 * title, value and simple attributes as strings, and the three getters return them unchanged.
 */
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class LanguageHelpConfigData : BaseXmlConfigData
	{
		public LanguageHelpConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{ }

		public override void initData(SecurityElement xmlObj)
		{
			base.initData(xmlObj);
			this.m_title = ConfigDataUtility.getXmlAttribute(xmlObj, "title");
			this.m_value = ConfigDataUtility.getXmlAttribute(xmlObj, "value");
			this.m_simple = ConfigDataUtility.getXmlAttribute(xmlObj, "simple");
		}

		public string getTitle()
		{
			return this.m_title;
		}

		public string getValue()
		{
			return this.m_value;
		}

		public string getSimple()
		{
			return m_simple;
		}

		private string m_title = string.Empty;
		private string m_value = string.Empty;
		private string m_simple = string.Empty;
	}
}
