/*
 * Holds one notice text entry from an XML element. It stores three integer settings (message type,
 * show place, TV type) and three strings (button text, chat content, TV content), read after the
 * base initialisation and returned as stored by the getters.
 */
using System.Security;
using UnityEngine;

namespace CyviDor
{
	public class LanguageNoticeConfigData : BaseXmlConfigData
	{
		public LanguageNoticeConfigData(SecurityElement xmlObj)
			: base(xmlObj)
		{ }
		
		public override void initData(SecurityElement xmlObj)
		{
			base.initData(xmlObj);
			this.m_msgType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "msgtype" );
			this.m_showPlace = ConfigDataUtility.getIntXmlAttribute(xmlObj, "showplace" );
			this.m_btnTxt = ConfigDataUtility.getXmlAttribute(xmlObj, "btn_txt" );
			this.m_tvType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "tv_type");
			this.m_contentChat = ConfigDataUtility.getXmlAttribute(xmlObj, "content_chat" );
			this.m_contentTV = ConfigDataUtility.getXmlAttribute(xmlObj, "content_tv" );
		}

		public int getMsgType()
		{
			return this.m_msgType;
		}

		public int getShowPlace()
		{
			return this.m_showPlace;
		}

		public string getBtnTxt()
		{
			return this.m_btnTxt;
		}

		public int getTVType()
		{
			return this.m_tvType;
		}

		public string getContentChat()
		{
			return this.m_contentChat;
		}

		public string getContentTV()
		{
			return this.m_contentTV;
		}

		public int getTimes()
		{
			return 0;
		}

		/// <summary>
		/// These defaults hold only until initData, which assigns every field.
		/// </summary>
		private int m_msgType = 0;
		private int m_showPlace = 0;
		private string m_btnTxt = string.Empty;
		private int m_tvType = 0;
		private string m_contentChat = string.Empty;
		private string m_contentTV = string.Empty;
	}
}
