/*
 * Configuration for a combat copy part. It covers pass and fail conditions, PK showtime,
 * finishing-camera and jump tuning, big-skill rotation limits, and group connection bitsets. Each
 * big-skill getter returns its serialized override only when customBigSkillRotation is set, and
 * the class constant otherwise. A group connection query first screens out same-group pairs by
 * rules that depend on isMultiPlayerCopy and sync mode. It then maps the pair through
 * PlayerGroupDefine.getGroupConnectionIndex to a bit index, which is read or written in a
 * List<int> holding 32 bits per element. getBornPosition tries the first random sub-part's spawn
 * points before the base class.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
    public class CopyPartConfigData : ScenePartConfigData
    {
        public const float BIGSKILL_LEFT_BORDER_PERCENT = 0.3f;
        public const float BIGSKILL_RIGHT_BORDER_PERCENT = 0.3f;
        public const float BIGSKILL_LEFT_ANGLE = 30.0f;
        public const float BIGSKILL_RIGHT_ANGLE = 30.0f;
        public const float BIGSKILL_CELL_ANGLE = 5.0f;
        public const float BIGSKILL_ROTATION_SPEED = 5.0f;


        public enum PassCondition
        {
            NONE,
            KILL,//杀死所有怪物
            ACTION,//等待共鸣值满		
            PK,//与boss对决
            DYNAMIC_KILL,//动态条件，杀死所有怪物
            ACTIVITY,//限时活动过关条件
        }

        public enum PassActionType:int
        {
            AnyAll,
            AnyOne,
            FriendAll,
            FriendOne,
            EnemyAll,
            EnemyOne,
            None,
        }        

        //华山论剑的相关配置
        [HideInInspector]
        public ShowTimeActionScript pkShowTimeScript = null;
        [HideInInspector]
        public Transform pkShowTimeBornPosition = null;

        [HideInInspector]
        public PassCondition passConditionType = PassCondition.NONE;
        [HideInInspector]
        public int passConditionParam;
        [HideInInspector]
        public int passFailedConditionParam;

        [HideInInspector]
        public SceneTriggerPoint finishTrigger = null;
        [HideInInspector]
        public bool enableRotation360 = false;

        [HideInInspector]
        public Transform copyWinLocation = null;

        [HideInInspector]
        public SceneTriggerPoint battleStartTrigger = null;

        /// <summary>
        /// Each bool flag here is paired with the float that follows it.
        /// </summary>
        [HideInInspector]
        public bool useConstPlayerJumpZ = false;
        [HideInInspector]
        public float constPlayerJumpZ = 0.0f;
        [HideInInspector]
        public bool useDynamicConstPlayerJumpZ = false;
        [HideInInspector]
        public float dynamicConstPlayerJumpZ = 0.0f;
        [HideInInspector]
        public bool useConstOppJumpZ = false;
        [HideInInspector]
        public float constOppJumpZ = 0.0f;

        [HideInInspector]
        public List<int>                passConditionValues = new List<int>();
        [HideInInspector]
        public List<GameObject>         passConditionObjectValues = new List<GameObject>();
        [HideInInspector]
        public List<int>                passFailedConditionValues = new List<int>();
        [HideInInspector]
        public List<GameObject>         passFailedConditionObjectValues = new List<GameObject>();

        [HideInInspector]
        public Vector3 endCameraOffset_new = new Vector3(0.0f, 2.2f, -2.0f);	//终结三级镜头相对player的偏移值
        [HideInInspector]
        public float endCameraField_new = 40.0f;
        [HideInInspector]
        public Vector3 startRotation_new = new Vector3(2.0f, 0.0f, 0.0f);
        [HideInInspector]
        public Vector3 destRotation_new = new Vector3(21.0f, 0.0f, 0.0f);
        [HideInInspector]
        public Vector3 playerJumpOffset_new = new Vector3(-1.1f, 2.6f, 7.0f);	//角色弹起的相对镜头偏移量
        [HideInInspector]
        public float playerJumpHeight_new = 4.0f;	//角色弹起高度
        [HideInInspector]
        public float playerJumpTime_new = 1.4f;	//角色弹起的时间
        [HideInInspector]
        public float playerBackTime_new = 1.0f;
        [HideInInspector]
        public bool dynamicConstPlayerJumpZIsDirty = true;
        [HideInInspector]
        public Vector3 oppJumpOffset = new Vector3(0.0f, -2.0f, -3.0f);	//敌人喷飞的相对镜头偏移量
        [HideInInspector]
        public bool needOffsetByCareer = true;	//角色弹起需要根据职业偏移
        /*特殊动画修改：战斗剪辑相机跟随*/
        [HideInInspector]
        public float battleFollowTime_new = 0.4f;
        [HideInInspector]
        public float battleFollowTimeResume = 1.0f;
        [HideInInspector]
        public float battleFollowDistance_new = 6.0f;
        [HideInInspector]
        public float cameraPauseTime = 0.6f;
        [HideInInspector]
        public float bigSkillDistance = 30.0f;

        /// <summary>
        /// Private backing fields for the big-skill properties. They are serialized so inspector
        /// values persist, but they are returned only while customBigSkillRotation is true.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private float m_bigSkillLeftBorderPercent = BIGSKILL_LEFT_BORDER_PERCENT;
        [HideInInspector]
        [SerializeField]
        private float m_bigSkillRightBorderPercent = BIGSKILL_RIGHT_BORDER_PERCENT;
        [SerializeField]
        [HideInInspector]
        private float m_bigSkillLeftAngle = BIGSKILL_LEFT_ANGLE;
        [SerializeField]
        [HideInInspector]
        private float m_bigSkillRightAngle = BIGSKILL_RIGHT_ANGLE;
        [SerializeField]
        [HideInInspector]
        private float m_bigSkillCellAngle = BIGSKILL_CELL_ANGLE;
        [HideInInspector]
        [SerializeField]
        private float m_bigSkillRotationSpeed = BIGSKILL_ROTATION_SPEED;

        /// <summary>
        /// Switches all six big-skill getters from the class constants to the m_ backing fields
        /// above.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        public bool customBigSkillRotation = false;

        [HideInInspector]
        public float partTotalTime = -1.0f;

        /// <summary>
        /// Counts PK showtime plays made through addPKShowTimeCount. It is not serialized, so it
        /// starts at 0 on each new instance.
        /// </summary>
        private int m_pkShowTimeCount = 0;

        [HideInInspector]
        public bool customGroupConnections = false;

        /// <summary>
        /// Bitset: overall bit k is bit k % 32 of element k / 32. The list must already be long
        /// enough, because reads past its end return false and writes past its end are dropped, and
        /// nothing here grows it.
        /// </summary>
        [HideInInspector]
        public List<int> customGroupAttackConnections = new List<int>();

        [HideInInspector]
        public List<int> customGroupSearchConnections = new List<int>();

        [HideInInspector]
        public bool isMultiPlayerCopy = false;


        /// <summary>
        /// Each setter writes the override even while customBigSkillRotation is false, so a stored
        /// value takes effect as soon as the flag is turned on.
        /// </summary>
        public float bigSkillLeftBorderPercent
        {
            get
            {
                return customBigSkillRotation ? m_bigSkillLeftBorderPercent : BIGSKILL_LEFT_BORDER_PERCENT;
            }
            set
            {
                m_bigSkillLeftBorderPercent = value;
            }
        }

        public float bigSkillRightBorderPercent
        {
            get
            {
                return customBigSkillRotation ? m_bigSkillRightBorderPercent : BIGSKILL_RIGHT_BORDER_PERCENT;
            }
            set
            {
                m_bigSkillRightBorderPercent = value;
            }
        }

        public float bigSkillLeftAngle
        {
            get
            {
                return customBigSkillRotation ? m_bigSkillLeftAngle : BIGSKILL_LEFT_ANGLE;
            }
            set
            {
                m_bigSkillLeftAngle = value;
            }
        }

        public float bigSkillRightAngle
        {
            get
            {
                return customBigSkillRotation ? m_bigSkillRightAngle : BIGSKILL_RIGHT_ANGLE;
            }
            set
            {
                m_bigSkillRightAngle = value;
            }
        }

        public float bigSkillCellAngle
        {
            get
            {
                return customBigSkillRotation ? m_bigSkillCellAngle : BIGSKILL_CELL_ANGLE;
            }
            set
            {
                m_bigSkillCellAngle = value;
            }
        }

        public float bigSkillRotationSpeed
        {
            get
            {
                return customBigSkillRotation ? m_bigSkillRotationSpeed : BIGSKILL_ROTATION_SPEED;
            }
            set
            {
                m_bigSkillRotationSpeed = value;
            }
        }

        /// <summary>
        /// The as-cast yields null when characterData is some other ScenePartCharacterData type;
        /// getBornPosition checks for that.
        /// </summary>
        public CopyPartCharacterData copyCharacterData
        {
            get
            {
                return characterData as CopyPartCharacterData;
            }
        }

        /// <summary>
        /// Returns the PK script when forced, or before any play has been counted; it returns null
        /// when no script is set.
        /// </summary>
        public ShowTimeActionScript getPKShowTimeScript(bool forced = false)
        {
            if (pkShowTimeScript != null)
            {
                if (forced || m_pkShowTimeCount <= 0)
                {
                    return pkShowTimeScript;
                }
            }

            return null;
        }

        public Transform getPKShowTimePosition()
        {
            return pkShowTimeBornPosition;
        }

        /// <summary>
        /// Nothing here lowers the count, so after one call the unforced getPKShowTimeScript
        /// returns null for the rest of this instance's life.
        /// </summary>
        public void addPKShowTimeCount()
        {
            ++m_pkShowTimeCount;
        }

        /// <summary>
        /// Only randomPartData[0] is consulted. An in-range, non-null entry of its bornPositions
        /// wins, then its single bornPosition, and in both cases rotation is zeroed. Example: with
        /// three bornPositions, index 5 falls through to bornPosition, and if that is null too, to
        /// the base class.
        /// </summary>
        public override bool getBornPosition(ref Vector3 pos, ref Vector3 rotation, int index = 0)
        {
            if (copyCharacterData != null && copyCharacterData.randomPartData.Count > 0)
            {
                if (copyCharacterData.randomPartData[0].bornPositions.Count > 0
                    && index >= 0
                    && index < copyCharacterData.randomPartData[0].bornPositions.Count
                    && copyCharacterData.randomPartData[0].bornPositions[index] != null)
                {
                    pos = copyCharacterData.randomPartData[0].bornPositions[index].position;
                    rotation = Vector3.zero;
                    return true;
                }
                else if (copyCharacterData.randomPartData[0].bornPosition != null)
                {
                    pos = copyCharacterData.randomPartData[0].bornPosition.position;
                    rotation = Vector3.zero;
                    return true;
                }
            }

            return base.getBornPosition(ref pos, ref rotation, index);
        }

        /// <summary>
        /// The group/subgroup overloads apply the same-group rules below; the two-index overloads
        /// only reject equal indices.
        /// </summary>
        public bool getGroupAttackConnection(int groupA, int subGroupA, int groupB, int subGroupB, bool isSyncMode)
        {
            return getGroupConnectionValue(groupA, subGroupA, groupB, subGroupB, customGroupAttackConnections, isSyncMode);
        }

        public bool getGroupAttackConnection(int groupIndexA, int groupIndexB)
        {
            return getGroupConnectionValue(groupIndexA, groupIndexB, customGroupAttackConnections);
        }

        public bool getGroupSearchConnection(int groupA, int subGroupA, int groupB, int subGroupB, bool isSyncMode)
        {
            return getGroupConnectionValue(groupA, subGroupA, groupB, subGroupB, customGroupSearchConnections, isSyncMode);
        }

        public bool getGroupSearchConnection(int groupIndexA, int groupIndexB)
        {
            return getGroupConnectionValue(groupIndexA, groupIndexB, customGroupSearchConnections);
        }

        /// <summary>
        /// Reads one bit. Example: index 37 gives valueIndex 1 and bit 37 - 32 = 5, so the test is
        /// connectionValues[1] &amp; 32. Negative indices and elements past the list end read as
        /// false. Bit 31 gives a negative mask, but the equality test still works because it
        /// compares the masked bits exactly.
        /// </summary>
        protected bool getGroupConnectionValue(int connectionIndex, List<int> connectionValues)
        {
            if (connectionIndex < 0)
            {
                return false;
            }

            int valueIndex = connectionIndex / 32;

            if (valueIndex < 0 || valueIndex >= connectionValues.Count)
            {
                return false;
            }

            connectionIndex -= (valueIndex * 32);

            int value = 1 << connectionIndex;

            return (connectionValues[valueIndex] & value) == value;
        }

        /// <summary>
        /// An identical group and subgroup pair never connects. Other same-group pairs are rejected
        /// except in group 2, and also in group 1 in multiplayer sync mode. Pairs that pass are
        /// mapped to a bit index and read.
        /// </summary>
        protected bool getGroupConnectionValue(int groupA, int subGroupA, int groupB, int subGroupB, List<int> connectionValues, bool isSyncMode)
        {
            if (groupA == groupB && subGroupA == subGroupB)
            {
                return false;
            }

            if (isMultiPlayerCopy)
            {
                if (isSyncMode)
                {
                    // In sync mode groups 1 and 2 may connect across their own subgroups; any
                    // other group is cut off from itself.
                    if (groupA == groupB && groupA != 2 && groupA != 1)
                    {
                        return false;
                    }
                }
                else
                {
                    // Outside sync mode only group 2 may connect within itself.
                    if (groupA == groupB && groupA != 2)
                    {
                        return false;
                    }

                    // The folding happens after the same-group check, so it affects only group 1
                    // paired with another group. Example: (1, 3) against (3, 0) is looked up as
                    // (1, 0) against (3, 0), so all of group 1's subgroups share one bit.
                    if (groupA == 1 && subGroupA != 0)
                    {
                        subGroupA = 0;
                    }

                    if (groupB == 1 && subGroupB != 0)
                    {
                        subGroupB = 0;
                    }
                }
            }
            else
            {
                // Single-player copies use the non-sync rule without folding subgroups.
                if (groupA == groupB && groupA != 2)
                {
                    return false;
                }
            }

            return getGroupConnectionValue(PlayerGroupDefine.getGroupConnectionIndex(groupA, subGroupA, groupB, subGroupB, isMultiPlayerCopy), connectionValues);
        }

        /// <summary>
        /// Takes whole group indices. Only an identical pair is ruled out, and no group-number
        /// rules apply.
        /// </summary>
        protected bool getGroupConnectionValue(int groupIndexA, int groupIndexB, List<int> connectionValues)
        {
            if (groupIndexA == groupIndexB)
            {
                return false;
            }

            return getGroupConnectionValue(PlayerGroupDefine.getGroupConnectionIndex(groupIndexA, groupIndexB, isMultiPlayerCopy), connectionValues);
        }

        public void setGroupAttackConnection(int groupIndexA, int groupIndexB, bool value)
        {
            setGroupConnectionValue(groupIndexA, groupIndexB, value, customGroupAttackConnections);
        }

        public void setGroupSearchConnection(int groupIndexA, int groupIndexB, bool value)
        {
            setGroupConnectionValue(groupIndexA, groupIndexB, value, customGroupSearchConnections);
        }

        /// <summary>
        /// Uses the same index mapping as the reads. Identical pairs are ignored, so they are never
        /// stored.
        /// </summary>
        protected void setGroupConnectionValue(int groupIndexA, int groupIndexB, bool value, List<int> connectionValues)
        {
            if (groupIndexA == groupIndexB)
            {
                return;
            }

            setGroupConnectionValue(PlayerGroupDefine.getGroupConnectionIndex(groupIndexA, groupIndexB, isMultiPlayerCopy), value, connectionValues);
        }

        /// <summary>
        /// Sets or clears one bit without growing the list; indices at or beyond Count * 32 are
        /// dropped. Example: index 37 with true sets bit 5 of element 1 with | 32, and false clears
        /// it with &amp; ~32.
        /// </summary>
        protected void setGroupConnectionValue(int connectionIndex, bool value, List<int> connectionValues)
        {
            if (connectionIndex < 0)
            {
                return;
            }

            int valueIndex = connectionIndex / 32;

            if (valueIndex < 0 || valueIndex >= connectionValues.Count)
            {
                return;
            }

            connectionIndex -= (valueIndex * 32);

            int theValue = 1 << connectionIndex;

            if (value)
            {
                connectionValues[valueIndex] = connectionValues[valueIndex] | theValue;
            }
            else
            {
                connectionValues[valueIndex] = connectionValues[valueIndex] & ~theValue;
            }
        }
    }
}
