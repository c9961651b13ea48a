/*
 * Parses one missile definition from an XML element: its type, emitter, updater and cleaner id
 * lists, be-hit scope, model, spawn counts, flags, an optional attack hint and a list of track
 * axes. The type attribute decides how the value attribute is read: a single count for immediate
 * missiles, or three integers for timed ones. The getters return the parsed data, scaling the hint
 * time by 0.001 and falling back to a zero vector when a track axis is absent. The list getters
 * return the stored lists, so callers share them.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using LitJson;
using CyviDor;

namespace CyviDor
{
    /// <summary>
    /// Missile config data.
    /// </summary>
    public class MissileConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// These are values of the type attribute. Any other value reads no value attribute, which
        /// leaves the immediate count at 0 and the timed fields at -100.
        /// </summary>
        public const int TYPE_IMMEDIATE = 1;
        public const int TYPE_TIME = 2;
        public const int MISSILE_TYPE_ATTACK = 0;
        public const int MISSILE_TYPE_ATTACK_BEATTACK = 1;

        public MissileConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
            // -100 marks the timed fields as unset, and they keep this value unless the type is
            // TYPE_TIME.
            m_timeEachCount = -100;
            m_timeEachMs = -100;
            m_timeTotalCount = -100;
            m_updaterIDs = new List<int>();
            m_cleanerIDs = new List<int>();
            m_behitPoint4 = new Point4();
        }

        public override void initData(SecurityElement xmlObj)
        {
            // type
            m_nType = int.Parse(xmlObj.Attribute("type"));
            m_nEmitterID = int.Parse(xmlObj.Attribute("emitter_id"));

            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("updater_ids"), ref m_updaterIDs);
            ConfigDataUtility.parseMultiValueInt(xmlObj.Attribute("cleaner_ids"), ref m_cleanerIDs);
            ConfigDataUtility.parsePoint4(xmlObj.Attribute("behit_scope"), ref m_behitPoint4);
            m_nModelID = int.Parse(xmlObj.Attribute("model_id"));

            if (m_nType == TYPE_IMMEDIATE)
            {
                m_nValue = int.Parse(xmlObj.Attribute("value"));
            }
            else if (m_nType == TYPE_TIME)
            {
                // Here the value attribute must yield at least three integers, taken in order into
                // m_timeEachCount, m_timeEachMs and m_timeTotalCount. Fewer values make the
                // indexing throw.
                List<int> array = new List<int>();
                ConfigDataUtility.parseMultiKeyInt(xmlObj.Attribute("value"), ref array);
                m_timeEachCount = array[0];
                m_timeEachMs = array[1];
                m_timeTotalCount = array[2];
            }		
            m_missileType = int.Parse(xmlObj.Attribute("missile_type"));
            m_bMirror = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "mirror");
            m_bGravity = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "gravity");
            m_bThrough = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "through");

            // A missing or empty attack_hint turns the hint off and leaves all hint fields at
            // their defaults.
            string attackHitStr = ConfigDataUtility.getXmlAttribute(xmlObj, "attack_hint");
            m_hasAttackHint = !string.IsNullOrEmpty(attackHitStr);
            if (m_hasAttackHint)
            {
                // The comma-separated fields are, in order: resource, scale x, y and z, follow
                // flag, ground flag and left time. Trailing fields may be left out, so "12,1,2,1"
                // sets resource 12 and scale (1,2,1) and keeps the rest at their defaults.
                string[] v = attackHitStr.Split(','); // 资源编号
                if (v != null)
                {
                    if (v.Length > 0)
                    {
                        m_attackHintRes = int.Parse(v[0]);
                    }
                    if (v.Length > 1)
                    {
                        m_attackHintScale.x = float.Parse(v[1]);
                    }
                    if (v.Length > 2)
                    {
                        m_attackHintScale.y = float.Parse(v[2]);
                    }
                    if (v.Length > 3)
                    {
                        m_attackHintScale.z = float.Parse(v[3]);
                    }
                    if (v.Length > 4)
                    {
                        // Follow and ground are true only for the exact value 1, and any other
                        // integer gives false.
                        m_attackHintFollow = int.Parse(v[4]) == 1 ? true : false;
                    }
                    if (v.Length > 5)
                    {
                        m_attackHintGround = int.Parse(v[5]) == 1 ? true : false;
                    }
                    if (v.Length > 6)
                    {
                        m_attackHintLeftTime = int.Parse(v[6]);
                    }
                }
            }   

            // A fresh list replaces the one from the field initialiser, so the track axes come
            // only from this element.
            m_trackAxis = new List<Vector3>();
            ConfigDataUtility.parseVector3List(ConfigDataUtility.getXmlAttribute(xmlObj, "track_axis"), m_trackAxis);
        }

        public int getMissileType()
        {
            return m_missileType;
        }

        public int getType()
        {
            return m_nType;
        }

        public int getEmitterID()
        {
            return m_nEmitterID;
        }

        public List<int> getUpdaterIDs()
        {
            return m_updaterIDs;
        }

        public List<int> getCleanerIDs()
        {
            return m_cleanerIDs;
        }

        public Point4 getBehitPoint4()
        {
            return m_behitPoint4;
        }

        public int getModelID()
        {
            return m_nModelID;
        }

        /// <summary>
        /// This count is only filled for TYPE_IMMEDIATE; for other types it stays 0.
        /// </summary>
        public int getImmediateEachCount()
        {
            return m_nValue;
        }

        public int getTimeEachCount()
        {
            return m_timeEachCount;
        }

        public int getTimeEachMs()
        {
            return m_timeEachMs;
        }

        public int getTimeTotalCount()
        {
            return m_timeTotalCount;
        }

        public bool isMirror()
        {
            return m_bMirror;
        }

        /// <summary>
        /// Returns the flag read from the gravity attribute.
        /// </summary>
        public bool ignoreGravity()
        {
            return m_bGravity;
        }

        public bool allowThrough()
        {
            return m_bThrough;
        }

        public bool hasAttackHint()
        {
            return m_hasAttackHint;
        }

        public Vector3 getAttackHintScale()
        {
            return m_attackHintScale;
        }

        public int getAttackHintRes()
        {
            return m_attackHintRes;
        }

        public bool getAttackHintFollow()
        {
            return m_attackHintFollow;
        }

        public bool getAttackHintGround()
        {
            return m_attackHintGround;
        }

        /// <summary>
        /// The value is stored as an integer and scaled by 0.001 on each call, so 1500 gives 1.5.
        /// </summary>
        public float getAttackHintLeftTime()
        {
            return m_attackHintLeftTime * 0.001f;
        }
        
        /// <summary>
        /// Track axes are positional: entry 0 is the base rotation and entries 1 to 3 are the X, Y
        /// and Z axes. Each getter returns Vector3.zero when the list is too short, so a two-entry
        /// list yields zero for the Y and Z axes.
        /// </summary>
        public Vector3 getTrackBaseRotation()
        {
            if (m_trackAxis.Count > 0)
            {
                return m_trackAxis[0];
            }
            return Vector3.zero;
        }
        
        public Vector3 getTrackXAxis()
        {
            if (m_trackAxis.Count > 1)
            {
                return m_trackAxis[1];
            }
            return Vector3.zero;
        }
        
        public Vector3 getTrackYAxis()
        {
            if (m_trackAxis.Count > 2)
            {
                return m_trackAxis[2];
            }
            return Vector3.zero;
        }
        
        public Vector3 getTrackZAxis()
        {
            if (m_trackAxis.Count > 3)
            {
                return m_trackAxis[3];
            }
            return Vector3.zero;
        }

        List<int> m_updaterIDs;
        List<int> m_cleanerIDs;
        int m_timeEachCount;    
        int m_timeEachMs;
        int m_timeTotalCount;
        int m_nModelID;
        Point4 m_behitPoint4;    
        int m_nType;
        int m_nValue;
        int m_nEmitterID;
        int m_missileType;
        bool m_bMirror;
        bool m_bGravity;
        bool m_bThrough;
        protected bool m_hasAttackHint;
        int m_attackHintRes;
        bool m_attackHintFollow;
        bool m_attackHintGround;
        int m_attackHintLeftTime;
        
        List<Vector3> m_trackAxis = new List<Vector3>();
        Vector3 m_attackHintScale = Vector3.zero;
    }
}
