/*
 * Parses one summon definition from an XML element after calling the base initData, and exposes it
 * through getters. It covers what is summoned, how long and how many, where it is born, the owner
 * and gravity flags, what the summon does, and its limits and effects. The born offset and
 * rotation getters accept any index and fall back to the first entry. Left-side offsets fall back
 * to the normal offsets when none are configured.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;
using LitJson;
using CyviDor;

namespace CyviDor
{
    /// <summary>
    /// 召唤显示对象配置
    /// </summary>
    public class SummonConfigData : BaseXmlConfigData
    {
        /// <summary>
        /// These constant groups cover the type, action, end condition, born position and subtype
        /// fields read in initData.
        /// </summary>
        public const int SUMMON_TYPE_ROLE = 1;
        public const int SUMMON_ACTION_TYPE_AI = 0;
        public const int SUMMON_ACTION_TYPE_SKILL = 1;
        public const int SUMMON_ACTION_TYPE_NOTHING = 2;
        public const int SUMMON_END_COND_TIME = 0;
        public const int SUMMON_END_COND_DEAD = 1;
        public const int SUMMON_END_COND_MOTION_END = 2;
        public const int SUMMON_BORN_SELF = 0;
        public const int SUMMON_BORN_TARGET = 1;
        public const int SUMMON_BORN_GLOBAL = 2;
        public const int SUMMON_SUBTYPE_NONE = 0;
        public const int SUMMON_SUBTYPE_LINGSHOU = 1;
        public const int SUMMON_SUBTYPE_MAGICSKILL_DUMMY = 2;
        public const int SUMMON_SUBTYPE_CHARSKILL = 3;

        int m_type;
        int m_value;
        float m_time;
        int m_endCond;
        int m_count;
        int m_bornType;
        /// <summary>
        /// All three lists start empty and are filled by parseVector3List in initData.
        /// </summary>
        List<Vector3> m_bornOffsets = new List<Vector3>();
        List<Vector3> m_bornRotations = new List<Vector3>();
        List<Vector3> m_bornOffsetsLeft = new List<Vector3>();
        bool m_hitOwner;
        bool m_hideOwner;
        bool m_ignoreGravity;
        int m_action;
        /// <summary>
        /// This stays null unless the action is SUMMON_ACTION_TYPE_SKILL and action_val is
        /// non-empty, so getActionSkills can return null.
        /// </summary>
        List<int> m_skillIds;
        float m_maxDistance;
        float m_maxTime;
        int m_effectId;
        bool m_ignoreDisappearEffect;
        int m_subType; // 子类型

        public SummonConfigData(SecurityElement xmlObj) : base(xmlObj)
        {
        }

        public override void initData(SecurityElement xmlObj)
        {
            // Runs the base class parsing before the summon attributes are read.
            base.initData(xmlObj);
            m_type = ConfigDataUtility.getIntXmlAttribute(xmlObj, "type");
            m_value = ConfigDataUtility.getIntXmlAttribute(xmlObj, "value");
            m_time = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "time");
            m_endCond = ConfigDataUtility.getIntXmlAttribute(xmlObj, "end_cond");
            m_count = ConfigDataUtility.getIntXmlAttribute(xmlObj, "count");
            m_bornType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "born_type");
            ConfigDataUtility.parseVector3List(ConfigDataUtility.getXmlAttribute(xmlObj, "born_offset"), m_bornOffsets);
            ConfigDataUtility.parseVector3List(ConfigDataUtility.getXmlAttribute(xmlObj, "born_rotation"), m_bornRotations);
            ConfigDataUtility.parseVector3List(ConfigDataUtility.getXmlAttribute(xmlObj, "born_offset_left"), m_bornOffsetsLeft);
            m_hitOwner = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "hit_owner");
            m_hideOwner = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "hide_owner");
            // The gravity attribute feeds m_ignoreGravity directly.
            m_ignoreGravity = ConfigDataUtility.getBoolXmlAttribute(xmlObj, "gravity");
            m_action = ConfigDataUtility.getIntXmlAttribute(xmlObj, "action");
            // Skill ids are parsed only for the skill action, and other actions ignore action_val.
            string skillStr = ConfigDataUtility.getXmlAttribute(xmlObj, "action_val");
            if (!string.IsNullOrEmpty(skillStr))
            {
                if (m_action == SUMMON_ACTION_TYPE_SKILL)
                {
                    m_skillIds = new List<int>();
                    ConfigDataUtility.parseMultiValueInt(skillStr, ref m_skillIds);
                }
            }
            m_maxDistance = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "max_dist");
            m_maxTime = ConfigDataUtility.getFloatXmlAttribute(xmlObj, "max_time");
            m_effectId = ConfigDataUtility.getIntXmlAttribute(xmlObj, "effect");
            // Only the value 1 turns off the disappear effect.
            m_ignoreDisappearEffect = ConfigDataUtility.getIntXmlAttribute(xmlObj, "no_dis_effect") == 1;
            m_subType = ConfigDataUtility.getIntXmlAttribute(xmlObj, "subtype");
        }

        public int getType()
        {
            return m_type;
        }

        public int getValue()
        {
            return m_value;
        }

        public float getTime()
        {
            return m_time;
        }

        public int getEndCondition()
        {
            return m_endCond;
        }

        public int getCount()
        {
            return m_count;
        }

        public int getBornType()
        {
            return m_bornType;
        }

        /// <summary>
        /// Indexes past the end reuse the first offset, so with two offsets index 3 returns the
        /// first one. An empty list gives Vector3.zero.
        /// </summary>
        public Vector3 getBornOffset(int index)
        {
            if (index < m_bornOffsets.Count)
            {
                return m_bornOffsets[index];
            }

            if (m_bornOffsets.Count > 0)
            {
                return m_bornOffsets[0];
            }
            return Vector3.zero;
        }

        /// <summary>
        /// Writes into rotation and returns true when any rotation exists, using the same
        /// first-entry fallback. With no rotations it returns false and leaves rotation unchanged.
        /// </summary>
        public bool getBornRotation(int index, ref Vector3 rotation)
        {
            if (index < m_bornRotations.Count)
            {
                rotation = m_bornRotations[index];
                return true;
            }

            if (m_bornRotations.Count > 0)
            {
                rotation = m_bornRotations[0];
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Uses the left list with the same fallback to its first entry. It defers to getBornOffset
        /// only when that list is empty, so left and normal offsets are never mixed.
        /// </summary>
        public Vector3 getBornOffsetLeft(int index)
        {
            if (index < m_bornOffsetsLeft.Count)
            {
                return m_bornOffsetsLeft[index];
            }

            if (m_bornOffsetsLeft.Count > 0)
            {
                return m_bornOffsetsLeft[0];
            }
            return getBornOffset(index);
        }

        public bool getHitOwner()
        {
            return m_hitOwner;
        }
        
        public bool getHideOwner()
        {
            return m_hideOwner;
        }

        public bool getIgnoreGravity()
        {
            return m_ignoreGravity;
        }

        public int getActionType()
        {
            return m_action;
        }

        public List<int> getActionSkills()
        {
            return m_skillIds;
        }
        
        public float getMaxDistance()
        {
            return m_maxDistance;
        }

        public float getMaxTime()
        {
            return m_maxTime;
        }

        public int getEffectId()
        {
            return m_effectId;
        }

        public bool getIgnoreDisappearEffect()
        {
            return m_ignoreDisappearEffect;
        }

        public int getSubType()
        {
            return m_subType;
        }
    }
}
