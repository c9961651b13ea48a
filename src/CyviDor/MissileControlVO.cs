/*
 * Extends the AI control record with a projectile's motion settings. These cover its start and end
 * points, curve handles, facing vectors and axes, speed, and lifetime and distance limits. It also
 * has flags for the hit, attack and motion conditions.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 投射物控制信息
    /// </summary>
    public class MissileControlVO : AIControlVO
    {
        public Vector3 startPos = Vector3.zero;
        public Vector3 endPos = Vector3.zero;
        public Vector3 startHandle = Vector3.zero;
        public Vector3 endHandle = Vector3.zero;
        public Vector3 direction = Vector3.zero;
        public Vector3 faceDirection = Vector3.zero;
        public Vector3 lookBaseDirection = Vector3.zero;
        public Vector3 xAxis = Vector3.zero;
        public Vector3 yAxis = Vector3.zero;
        public Vector3 zAxis = Vector3.zero;
        public SceneConfigEnums.AITriggerAimType aimType;
        public bool curve;
        public float speed;
        public bool faceTo;
        public bool lookForward;
        public float lifeTime;
        public float lifeDistance;
        public bool hitEnd;
        public bool hitRoleEnd;
        public bool attackEnd;
        public bool motionEnd;
        /// <summary>
        /// Starts at -1, while the other numeric fields default to zero.
        /// </summary>
        public int missileSkill = -1;
    }
}
