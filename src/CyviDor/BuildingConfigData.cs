/*
 * Holds one building row read from an XML element: the constructor pulls the id, type and resource
 * attributes, and the two getters hand back the type and resource unchanged.
 */
using System.Security;
using CyviDor;

namespace CyviDor
{
    /// <summary>
    /// 建筑物配置素材.
    /// </summary>
    public class BuildingConfigData : BaseXmlConfigData
    {
        // 建筑物类型.
        public const int BUILDING_TYPE_UNKNOWN = 0;                    // 未知建筑
        public const int BUILDING_TYPE_BAR = 1;                        // 酒馆
        public const int BUILDING_TYPE_BOATROOM = 2;                   // 船舱
        public const int BUILDING_TYPE_SECRET = 3;                     // 宝库
        public const int TYPE_PORTAL = 4;                          // 传送门

        /// <summary>
        /// Meant to hold one of the type constants above, but the constructor stores the
        /// attribute's integer without checking it against them.
        /// </summary>
        private int m_type = 0;                                        // 建筑物的类型
        private string m_res = string.Empty;                                  // 建筑物的资源

        /// <summary>
        /// This body runs after the base constructor returns, so the id read here replaces whatever
        /// m_id held at that point.
        /// </summary>
        public BuildingConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
            m_id = ConfigDataUtility.getIntXmlAttribute(xmlObj, "id");
            m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
            m_res = ConfigDataUtility.getXmlAttribute(xmlObj, "res");
        }

        public int getType()
        {
            return m_type;
        }

        public string getRes()
        {
            return m_res;
        }

    }	// end of BuildingConfigData
}
