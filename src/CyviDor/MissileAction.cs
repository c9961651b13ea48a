/*
 * Describes a missile launch: the firing fighter, the missile and its groups, the skill, the
 * facing, and optional overrides for spawn position, look direction and aim position.
 */
using UnityEngine;
namespace CyviDor
{
	/**
	 * 发射导弹action数据类
	 */
    public class MissileAction : BaseFightAction
    {
        public int fighterID;
        public int missileFighterID;
        public int missileID;
        public bool faceRight;
        public Vector3 replacedPos = Vector3.zero;

        public int groupID;
        public int subGroupID;
        public int skillID;
        public int uniqueID;

        // 是否要创建导弹替换位置
        public bool needReplacePos;
        public Vector3 lookForward = Vector3.zero;
        public bool needLookAt;
        public float lookAngle;

        public Vector3 aimPosition = Vector3.zero;

        public MissileControlVO controlVo;
        public int customSkillID;

        public MissileAction()
            : base()
        {
            fighterID = 0;
            missileFighterID = 0;
            // -1 marks missileID, skillID and uniqueID as unset, while the fighter and group IDs
            // start at 0. controlVo and customSkillID keep their type defaults.
            missileID = -1;
            faceRight = false;
            groupID = 0;
            subGroupID = 0;
            skillID = -1;
            uniqueID = -1;
            needReplacePos = false;
            replacedPos = Vector3.zero;

            needLookAt = false;
            lookForward = Vector3.zero;
            lookAngle = 0f;

            aimPosition = Vector3.zero;
        }

        /// <summary>
        /// replacedPos matters only while needReplacePos is true; this setter updates both in one
        /// call, as setLookAt does for the look fields.
        /// </summary>
        public void setReplacePosition(bool value, Vector3 pos)
        {
            needReplacePos = value;
            replacedPos = pos;
        }

        public void setLookAt(bool value, Vector3 forward, float angle)
        {
            needLookAt = value;
            lookForward = forward;
            lookAngle = angle;
        }
    }
}
