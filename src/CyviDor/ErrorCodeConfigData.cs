/*
 * Holds an error-code row's message text, read from its "msg" attribute by initData and returned
 * by getMsg.
 */
using System.Security;

namespace CyviDor
{
    public class ErrorCodeConfigData : BaseXmlConfigData
    {
		private string m_msg;
        public ErrorCodeConfigData(SecurityElement xmlObj)
            : base(xmlObj)
		{
		}

        override public void initData(SecurityElement xmlObj)
		{
			m_msg = xmlObj.Attribute("msg");
		}

		public string getMsg()
		{
			return m_msg.ToString();
		}
    }
}
