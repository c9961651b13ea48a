/*
 * Holds one secret copy bag row: ID, scene ID and opening level. All three are parsed with
 * int.Parse and returned as read.
 */
using System.Security;

namespace CyviDor
{
    public class SecretCopyBagConfigData : BaseXmlConfigData
    {
        public SecretCopyBagConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        int m_sceneID;
        int m_openLevel;

        /// <summary>
        /// All three attributes are required. A missing or non-numeric value makes int.Parse throw.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_sceneID = int.Parse(xmlObj.Attribute("scene_id"));
            m_openLevel = int.Parse(xmlObj.Attribute("open_level"));
        }

        public int getID()
        {
            return m_id;
        }

        public int getSceneID()
        {
            return m_sceneID;
        }

        public int getOpenLevel()
        {
            return m_openLevel;
        }
    }
}
