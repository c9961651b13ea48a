/*
 * Reads one XML row describing a city or world-map entry and keeps its values for the getters
 * below. initData parses the attributes in a fixed order: id, the sub-scene list, open type and
 * value, name, and the level range, then city type, owner scene, land and path, the optional path
 * list, sea bag and transfer path. The fields read with int.Parse throw when their attribute is
 * absent (SecurityElement.Attribute then gives null) or not numeric, which stops initData partway.
 * The list and range getters hand out the stored objects themselves, so a caller that edits one
 * changes the row for every other reader.
 */
using System;
using System.Collections.Generic;
using System.Security;
using CyviDor;

namespace CyviDor
{
    /// <summary>
    /// City or world-map row. Note that the path list stays null when the path attribute is absent.
    /// </summary>
    public class CityConfigData : BaseXmlConfigData
    {
        //城镇类别.
        public const int CITY_TYPE_MAIN = 0;                        // 大世界.
        public const int CITY_TYPE_INNER = 1;                       // 城镇未细分之前的地图. 
        /// <summary>
        /// m_cityType is compared against these three values; a city_type of any other number
        /// matches none of them.
        /// </summary>
        public const int CITY_TYPE_WUDAO = 2;


        private List<int> m_scendidList = null;                          // 城镇中的地图.一个城镇中可能有多个地图.
        private int m_openType = 0;                                      // 打开类别.
        private int m_openValue = 0;                                     // 与打开类别相关的值.
        private string m_name = null;
        /// <summary>
        /// m_key holds the lowest level and m_value the highest, so a range of 10 to 30 is stored
        /// as key 10 and value 30.
        /// </summary>
        private KeyValueVO m_lvRange = null;                             // 等级范围
        private int m_cityType = 0;                                      // 区分当前是大世界还是城镇
        private int m_upScene = 0;                                       // 上级场景.
        private int m_upLand = 0;
        // 代表显示坐标
        private int m_upPath = 0;
        private List<int> m_path;

        private int m_seaBag; // 海域包ID

        private int m_transPath;// 传送路径


        public CityConfigData(SecurityElement xmlObj) : base(xmlObj)
        {

        }

        public override void initData(SecurityElement xmlObj)
        {
            base.initData(xmlObj);
            // m_id is inherited, and it is set here after base.initData has run, so the id
            // attribute overrides anything the base stored.
            m_id = int.Parse(xmlObj.Attribute("id"));
            // A fresh list on every call keeps a second initData from appending to the scene ids
            // of an earlier parse.
            m_scendidList = new List<int>();
            ConfigDataUtility.splitInt(xmlObj.Attribute("sub_scene_id_list"), ',', ref m_scendidList);
            m_openType = int.Parse(xmlObj.Attribute("opentype"));
            m_openValue = int.Parse(xmlObj.Attribute("openvalue"));
            m_name = xmlObj.Attribute("name");
            List<int> list = new List<int>();
            // level_range needs at least two values, minimum then maximum; fewer throws.
            ConfigDataUtility.parseMultiKeyInt(xmlObj.Attribute("level_range"), ref list);
            m_lvRange = new KeyValueVO();
            m_lvRange.m_key = list[0];
            m_lvRange.m_value = list[1];
            m_cityType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "city_type");
            m_upScene = ConfigDataUtility.getIntXmlAttribute(xmlObj, "owner_scene");
            m_upLand = ConfigDataUtility.getIntXmlAttribute(xmlObj, "owner_land");
            m_upPath = ConfigDataUtility.getIntXmlAttribute(xmlObj, "owner_path");
            String pathStr = ConfigDataUtility.getXmlAttribute(xmlObj, "path");
            // An empty path attribute is treated the same as a missing one, so m_path also stays
            // null for path="".
            if (!String.IsNullOrEmpty(pathStr))
            {
                m_path = new List<int>();
                ConfigDataUtility.parseMultiValueInt(pathStr, ref m_path);
            }
            m_seaBag = ConfigDataUtility.getIntXmlAttribute(xmlObj, "seabag");

            m_transPath = ConfigDataUtility.getIntXmlAttribute(xmlObj, "trans_path");
        }

        public int getID()
        {
            return this.m_id;
        }


        /// <summary>
        /// Returns the live list, so adding or removing ids here changes what getFirstCityScene and
        /// getCitySceneBy see.
        /// </summary>
        public List<int> getSceneList()
        {
            return this.m_scendidList;
        }


        /// <summary>
        /// Throws when sub_scene_id_list is empty.
        /// </summary>
        public int getFirstCityScene()
        {
            return this.m_scendidList[0];
        }

        /// <summary>
        /// index must be within the scene list; no bounds check is done.
        /// </summary>
        public int getCitySceneBy(int index)
        {
            return this.m_scendidList[index];
        }

        public int getCityType()
        {
            return this.m_cityType;
        }

        public int getOpenType()
        {
            return this.m_openType;
        }

        public int getOpenValue()
        {
            return this.m_openValue;
        }

        public KeyValueVO getLvRange()
        {
            return this.m_lvRange;
        }

        public string getName()
        {
            return m_name;
        }

        public int getUpScene()
        {
            return m_upScene;
        }

        public int getUpLand()
        {
            return m_upLand;
        }

        public int getUpPath()
        {
            return m_upPath;
        }

        public List<int> getPath()
        {
            // Because this can be null, callers must check it before iterating.
            return m_path;
        }

        public int getSeaBagId()
        {
            return m_seaBag;
        }

        public int getTransPath()
        {
            return m_transPath;
        }
    }	// end of CityConfigData
}
