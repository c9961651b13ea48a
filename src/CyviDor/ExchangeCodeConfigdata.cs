/*
 * Holds one exchange-code row. initData parses id, type, drop and pf as integers and reads name as
 * text, and each getter returns one of these values unchanged.
 */
using System.Security;

namespace CyviDor
{
    public class ExchangeCodeConfigData : BaseXmlConfigData
    {
        public static int TYPEA = 1;		//13位无规律
        public static int TYPEB = 2;		//字母+四位连续数字
        public static int TYPEC = 3;
        private int        type;
        private int        m_dropid;
        private string     m_name;
        private int        m_platform;

        public ExchangeCodeConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        /// <summary>
        /// All four numeric attributes, pf included, are required. A missing one makes int.Parse
        /// throw ArgumentNullException, and non-numeric text throws FormatException.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            type = int.Parse(xmlObj.Attribute("type"));
            m_dropid = int.Parse(xmlObj.Attribute("drop"));
            m_platform = int.Parse(xmlObj.Attribute("pf"));
            m_name = xmlObj.Attribute("name");
        }

        public string getName()
        {
            return m_name;
        }

        public int getPF()
        {
            return m_platform;
        }

        public int getType()
        {
            return type;
        }

        public int getDropID()
        {
            return m_dropid;
        }
    }
}
