/*
 * Parses one missile emitter definition: its type, skill id, a list of spawn offsets and,
 * depending on type, a velocity and three spawn ranges. Offsets and the point velocity are scaled
 * by 0.01 as they are read, while the XY-plane velocity is kept as written. param3 and param4 are
 * read for every type and returned by getEmitterZ and getBasedOnType. The getters return the
 * stored objects, including the offset list itself.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using LitJson;
using CyviDor;

namespace CyviDor
{
    /// <summary>
    /// Missile emitter config data.
    /// </summary>
    public class MissileEmitterConfigData : BaseXmlConfigData
    {
        public const int BASE_TYPE_SELF = 0;
        public const int BASE_TYPE_TARGET = 1;
        public const int BASE_TYPE_OFFSET = 2;
        /// <summary>
        /// Only these two types read param1, so other values leave both velocities at their
        /// constructed zero.
        /// </summary>
        public const int TYPE_POINT = 1;
        public const int TYPE_XYPLANE = 2;

        public MissileEmitterConfigData(SecurityElement xmlObj)
            : base(xmlObj)
        {
            m_xyXRange = new Range2();
            m_xyYRange = new Range2();
            m_xyZRange = new Range2();
            m_offsetPositionList = new List<Vector3>();
            m_pointEmitterVelocity = new Vector3();
            m_xyPlaneEmitterVelocity = new Vector3();
        }

        public override void initData(SecurityElement xmlObj)
        {
            // type
            m_nType = int.Parse(xmlObj.Attribute("type"));
            m_nSkillID = int.Parse(xmlObj.Attribute("skill_id"));

            //1|1,0|2,-1|3
            List<string> offset = new List<string>();
            // Each comma-separated entry becomes one Vector3 scaled by 0.01, so an entry parsed as
            // (100, 50, 0) is stored as (1, 0.5, 0).
            ConfigDataUtility.split(xmlObj.Attribute("offset"), ',', ref offset);
            for (int i = 0, count = offset.Count; i < count; ++i)
            {
                Vector3 position = new Vector3();
                ConfigDataUtility.parseVector3(offset[i], ref position);
                position *= 0.01f;
                m_offsetPositionList.Add(position);
            }
            
            if (m_nType == TYPE_POINT)
            {
                ConfigDataUtility.parseVector3(xmlObj.Attribute("param1"), ref m_pointEmitterVelocity);
                m_pointEmitterVelocity *= 0.01f;
            }
            else if (m_nType == TYPE_XYPLANE)
            {
                ConfigDataUtility.parseVector3(xmlObj.Attribute("param1"), ref m_xyPlaneEmitterVelocity);

                // The offset list is reused here as scratch space for the param2 entries.
                offset.Clear();
                ConfigDataUtility.parseMultiValue(xmlObj.Attribute("param2"), ref offset);
                if (offset.Count != 0)
                {
                    // Entries are read in the order X, Z, Y. A missing second or third entry
                    // defaults to "0|0", and an empty param2 leaves all three ranges as
                    // constructed.
                    string xrangeStr = offset[0];
                    string zrangeStr = (offset.Count > 1) ? offset[1] : "0|0";
                    string yrangeStr = (offset.Count > 2) ? offset[2] : "0|0";

                    ConfigDataUtility.parseRange2(xrangeStr, ref m_xyXRange);
                    ConfigDataUtility.parseRange2(yrangeStr, ref m_xyYRange);
                    ConfigDataUtility.parseRange2(zrangeStr, ref m_xyZRange);
                }
            }

            // Both are parsed with int.Parse for every type, so these attributes must hold
            // integers.
            m_nParam3 = int.Parse(xmlObj.Attribute("param3"));
            m_nParam4 = int.Parse(xmlObj.Attribute("param4"));
        }

        public int getType()
        {
            return m_nType;
        }
		
        public int getEmitterSkillID()
        {
            return m_nSkillID;
        }

        public List<Vector3> getOffsetPositionList()
        {
            return m_offsetPositionList;
        }
        
        public int getEmitterZ()
        {
            return m_nParam3;
        }

        public Vector3 getPointEmitterVelocity()
        {
            return m_pointEmitterVelocity;
        }
		
        public Vector3 getXYPlaneEmitterVelocity()
        {
            return m_xyPlaneEmitterVelocity;
        }

        public Range2 getXYPlaneEmitterXRange()
        {
            return m_xyXRange;
        }
        
        public Range2 getXYPlaneEmitterYRange()
        {
            return m_xyYRange;
        }

        public Range2 getXYPlaneEmitterZRange()
        {
            return m_xyZRange;
        }

        public int getBasedOnType()
        {
            return m_nParam4;
        }

        private Range2 m_xyXRange;
        private Range2 m_xyYRange;
        private Range2 m_xyZRange;
        int m_nParam3;
        int m_nParam4;
        int m_nSkillID;
        int m_nType;
        List<Vector3> m_offsetPositionList;
        Vector3 m_pointEmitterVelocity;
        Vector3 m_xyPlaneEmitterVelocity;
    }
}
