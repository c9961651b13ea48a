/*
 * Holds one attack-effect row read from an XML element: a mirror flag and a file attribute. Both
 * are read once in the constructor after the base constructor runs, and the getters only return
 * them.
 */
using System.Security;

namespace CyviDor
{
    public class AttackEffectConfig : BaseXmlConfigData
    {
        protected bool m_bMirror;
        protected string m_file;

        /// <summary>
        /// Reads the attributes here rather than in an initData override, so the values are set as
        /// soon as the object is built.
        /// </summary>
        public AttackEffectConfig(SecurityElement xmlObj) : base(xmlObj) 
        {
            m_bMirror = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "mirror");
            m_file = ConfigDataUtility.getXmlAttribute(xmlObj, "file");
        }

        public bool isMirror()
        {
            return m_bMirror;
        }

        public string getFile() 
        {
            return m_file;
        }
    }
}
