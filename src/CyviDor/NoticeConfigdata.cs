/*
 * Holds one notice row made of an id and three text fields: name, desc and time_desc. Only the id
 * is parsed; the texts are kept exactly as read.
 */
using System.Security;

namespace CyviDor
{
    public class NoticeConfigData : BaseXmlConfigData
    {
        private string m_name;
        private string m_desc;
        private string m_timeDes;

        public NoticeConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_name = xmlObj.Attribute("name");
            m_desc = xmlObj.Attribute("desc");
            // A missing time_desc leaves m_timeDes null, because Attribute returns null for an
            // absent attribute.
            m_timeDes = xmlObj.Attribute("time_desc");
        }

        public string getTimeDesc()
        {
            return m_timeDes;
        }

        public string getDesc()
        {
            return m_desc;
        }

        public string getName()
        {
            return m_name;
        }
    }
}
