/*
 * Holds one mail template read from an XML element, storing the sender, title and content strings
 * and a system-mail flag for the getters to return.
 */
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class LanguageMailConfigData : BaseXmlConfigData
	{
		public LanguageMailConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{ }
		
		public override void initData(SecurityElement xmlObj)
		{
			base.initData(xmlObj);
			// Only an attribute value of exactly 1 marks a system mail; 0, 2 or any other number
			// leaves the flag false.
			this.m_isSystemMail = ConfigDataUtility.getIntXmlAttribute(xmlObj, "is_system_mail") == 1;
			this.m_sender = ConfigDataUtility.getXmlAttribute(xmlObj, "sender");
			this.m_title = ConfigDataUtility.getXmlAttribute(xmlObj, "title");
			this.m_content = ConfigDataUtility.getXmlAttribute(xmlObj, "content");
		}
		
		public bool getIsSystemMail()
		{
			return this.m_isSystemMail;
		}
		
		public string getSender()
		{
			return this.m_sender;
		}

		public string getTitle()
		{
			return this.m_title;
		}

		public string getContent()
		{
			return this.m_content;
		}
		
		private bool m_isSystemMail = false;
		private string m_sender = string.Empty;
		private string m_title = string.Empty;
		private string m_content = string.Empty;
	}
}
