/*
 * Parses one missile updater definition into a type and four integer parameters, and exposes them
 * through getters that read the same parameters differently for each type. param1 serves as the
 * gravity, X acceleration or friction value, or as a curve speed scaled by 0.01. param2 serves as
 * a skill id. param3 serves as an in-sky flag, a follow-at-Z flag or a curve height. param4 serves
 * as a rotate flag, a rotate type or a hit-end-skill flag.
 */
using System.Security;
using UnityEngine;
using LitJson;
using CyviDor;

namespace CyviDor
{    /// <summary>
     /// Missile updater config data.
     /// </summary>
     public class MissileUpdaterConfigData : BaseXmlConfigData
     {
          public const int TYPE_GRAVITY = 1;
          public const int TYPE_X_ACCELERATE = 2;
          public const int TYPE_X_FRICTION = 3;
          public const int TYPE_Z_ROTATION = 4;
          public const int TYPE_FOLLOW = 5;
          public const int TYPE_CURVE = 6;
          public const int TYPE_STRAIGHT = 7;
          public const int TYPE_TRACK = 8; // 追踪

          public MissileUpdaterConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // type
            m_nType = int.Parse(xmlObj.Attribute("type"));

            m_nParam1 = IntUtils.parse(xmlObj.Attribute("param1"));
            m_nParam2 = IntUtils.parse(xmlObj.Attribute("param2"));
            m_nParam3 = IntUtils.parse(xmlObj.Attribute("param3"));
            m_nParam4 = IntUtils.parse(xmlObj.Attribute("param4"));
        }

        public int getType()
        {
            return m_nType;
        }

        public float getGravityValue()
        {
            return m_nParam1;
        }

        public int getGravityGroundSkillIDValue()
        {
            return m_nParam2;
        }

        public float getXAcclerateValue()
        {
            return m_nParam1;
        }

        public float getXFrictionValue()
        {
            return m_nParam1;
        }

        public bool isXFrictionInSky()
        {
            // Flags taken from the parameters count as true only for the value 1.
            return m_nParam3 == 1;
        }

        public bool getFollowAtZ()
        {
            return m_nParam3 == 1;
        }

        public float getCurveSpeed()
        {
            // The value is scaled by 0.01, so a param1 of 250 gives a curve speed of 2.5;
            // getCurveHeight scales param3 the same way.
            return m_nParam1 * 0.01f;
        }

        public float getCurveHeight()
        {
            return m_nParam3 * 0.01f;
        }
        /// <summary>
        /// getAllowRotate, getRotateType and getAllowHitEndSkill all read param4.
        /// </summary>
        public bool getAllowRotate()
        {
            return m_nParam4 == 1;
        }
        
        public int getRotateType()
        {
            return m_nParam4;
        }

        public bool getAllowHitEndSkill()
        {
            return m_nParam4 == 1;
        }

        protected int m_nParam1;
        protected int m_nParam2;
        protected int m_nParam3;
        protected int m_nParam4;
        protected int m_nType;
    }
}
