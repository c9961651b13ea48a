/*
 * Holds one role line from an XML element: a condition string and a content string, copied after
 * the base initialisation and returned unchanged by the getters.
 */
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class LanguageRoleLineConfigData : BaseXmlConfigData
	{
		public LanguageRoleLineConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{ }

		public override void initData(SecurityElement xmlObj)
		{
			base.initData(xmlObj);
			this.m_condition = ConfigDataUtility.getXmlAttribute(xmlObj, "condition");
			this.m_content = ConfigDataUtility.getXmlAttribute(xmlObj, "content");
		}

		public string getCondition()
		{
			return this.m_condition;
		}

		public string getContent()
		{
			return this.m_content;
		}

		private string m_condition = string.Empty;
		private string m_content = string.Empty;
	}
}
