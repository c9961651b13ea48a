/*
 * Parses one missile cleaner rule from an XML element and exposes it through getters. The type
 * attribute decides which parameters are read. Box types read three ranges from param1 to param3,
 * rectangle types read param1 as a rectangle, and distance types read it as a vector. Every other
 * type reads param1 as an integer age. The three end flags are read for every type, and fields for
 * shapes the type does not use keep their default values.
 */
using System.Security;
using UnityEngine;
using LitJson;
using CyviDor;

namespace CyviDor
{
    /// <summary>
    /// Missile cleaner config data.
    /// </summary>
    public class MissileCleanerConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// Type codes compared against the type attribute in initData. TYPE_AGE, TYPE_BEHAVIOR and
        /// TYPE_MOTION have no branch of their own, so they all take the age path.
        /// </summary>
        public const int TYPE_AGE = 1;
        public const int TYPE_BOX = 2;
        public const int TYPE_RECTANGLE = 3;
        public const int TYPE_DISTANCE = 4;
        public const int TYPE_BEHAVIOR = 5;
        public const int TYPE_MOTION = 6;

        public MissileCleanerConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // type
            m_type = int.Parse(xmlObj.Attribute("type"));

            m_hitEnd = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "hit_end");
            m_attackEnd = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "att_end");
            m_hitRoleEnd = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "hit_role_end");

            // value
            if (m_type == TYPE_BOX)
            {
                ConfigDataUtility.parseRange2(xmlObj.Attribute("param1"), ref m_xRange);
                ConfigDataUtility.parseRange2(xmlObj.Attribute("param2"), ref m_yRange);
                ConfigDataUtility.parseRange2(xmlObj.Attribute("param3"), ref m_zRange);
            }
            else if (m_type == TYPE_RECTANGLE)
            {
                ConfigDataUtility.parseRectangle(xmlObj.Attribute("param1"), ref m_rectangle);
            }
            else if (m_type == TYPE_DISTANCE)
            {
                ConfigDataUtility.parseVector3(xmlObj.Attribute("param1"), ref m_distance);
            }
            else
            {
                // Any type not matched above lands here, so param1 must then parse as an integer.
                // It is scaled by 0.001, so 2500 becomes 2.5.
                m_ageValue = int.Parse(xmlObj.Attribute("param1")) * 0.001f;
            }
        }

        public Range2 getBoxXRange()
        {
            return m_xRange;
        }

        public Range2 getBoxYRange()
        {
            return m_yRange;
        }

        public Range2 getBoxZRange()
        {
            return m_zRange;
        }

        public Rectangle2 getRectangeValue()
        {
            return m_rectangle;
        }

        public Vector3 getDistanceValue()
        {
            return m_distance;
        }

        public int getType()
        {
            return m_type;
        }
		
        public float getAgeValue()
        {
            return m_ageValue;
        }

        public bool isHitEnd()
        {
            return m_hitEnd;
        }

        public bool isAttackEnd()
        {
            return m_attackEnd;
        }

        public bool isHitRoleEnd()
        {
            return m_hitRoleEnd;
        }

        int m_type;
        float m_ageValue;
        Range2 m_xRange;
        Range2 m_yRange;
        Range2 m_zRange;
        Rectangle2 m_rectangle;
        Vector3 m_distance;
        bool m_hitEnd;
        bool m_attackEnd;
        bool m_hitRoleEnd;
    }
}
