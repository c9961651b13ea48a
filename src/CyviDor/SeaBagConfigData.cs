/*
 * Holds one sea-area row read from XML: scene, city, name, description, the island bag IDs it
 * holds, a movement type, and a table of scene transfer paths. IsLandingType groups the
 * movement-type constants. getSceneTransPath looks up a scene ID in the parsed path pairs and
 * returns the paired value.
 */
using System.Collections.Generic;
using System.Security;

namespace CyviDor
{
    public class SeaBagConfigData : BaseXmlConfigData
    {
        public const int MOVE_WITH_BOAT = 0;
        public const int MOVE_WITH_FOOT = 1;
        public const int MOVE_WITH_SKY = 2;   

        /// <summary>
        /// Returns true for boat (0) and sky (2). It returns false for foot (1) and for any other
        /// value.
        /// </summary>
        public static bool IsLandingType(int type)
        {
            if (type == MOVE_WITH_BOAT || type == MOVE_WITH_SKY)
                return true;

            return false;
        }

        int m_scendid;
        int m_cityid;
        string m_name;
        string m_desc;
        List<int> m_islandBagList;
        int m_type;
        List<KeyValuePair> m_transPaths;

        public SeaBagConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
            // The list is created here because initData fills it by ref through
            // parseMultiValueInt.
            m_islandBagList = new List<int>();
        }

        /// <summary>
        /// id, scene_id and city_id go through int.Parse, so those attributes are required.
        /// "trans_paths" is comma-separated sceneID|value pairs.
        /// </summary>
        public override void initData(SecurityElement xmlObj)
        {
            m_id = int.Parse(xmlObj.Attribute("id"));
            m_scendid = int.Parse(xmlObj.Attribute("scene_id"));
            m_cityid = int.Parse(xmlObj.Attribute("city_id"));
            m_name = xmlObj.Attribute("name");
            m_desc = xmlObj.Attribute("desc");
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("island_bag_list"), ref m_islandBagList);
            m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
            m_transPaths = new List<KeyValuePair>();
            ConfigDataUtility.parseKeyValuePairList(ConfigDataUtility.getXmlAttribute(xmlObj, "trans_paths"), ref m_transPaths, ',', '|');
        }

        public int getID()
        {
            return m_id;
        }

        public int getSceneID()
        {
            return m_scendid;
        }

        public int getCityID()
        {
            return m_cityid;
        }

        public string getDesc(){
            return m_desc;
        }

        public string getName()
        {
            return m_name;
        }

        public List<int> getIslandList()
        {
            return m_islandBagList;
        }

        public int getType()
        {
            return m_type;
        }

        /// <summary>
        /// Returns the value of the first pair whose key equals sceneID, or 0 when no pair matches.
        /// For "trans_paths" set to "101|3,102|4", scene 102 gives 4.
        /// </summary>
        public int getSceneTransPath(int sceneID) 
        {
            if (m_transPaths.Count > 0)
            {
                for (int i = 0, len = m_transPaths.Count; i < len; i++)
                {
                    if (m_transPaths[i].key == sceneID)
                    {
                        return m_transPaths[i].value;
                    }
                }
            }

            return 0;
        }
    }
}
