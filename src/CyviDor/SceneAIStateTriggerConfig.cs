/*
 * Holds the configuration for an AI-type state trigger: an optional replacement action script, the
 * missile's aim, path, speed, lifetime, end and facing settings, and three ways to name summoned
 * monsters. Awake stamps the inherited triggerType as AI, replacing the base default of Empty. The
 * two handle getters turn each pair of start or end transforms into a world-space offset, and
 * return zero when either transform of the pair is missing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class SceneAIStateTriggerConfig :
		SceneStateTriggerConfig
	{
		/// <summary>
		/// 替换脚本文件
		/// </summary>
		public ShowTimeActionScript replaceScript;

		/// <summary>
		/// 导弹爆炸类型
		/// 1. 撞到角色或者达到目标点爆炸
		/// 2. 撞到角色或者达到最远距离爆炸
		/// 3. 撞到角色或者寿命时间到爆炸
		/// </summary>
		public SceneConfigEnums.AITriggerAimType missileAimType;
		public Vector3 missileDirection = Vector3.zero;
		public bool missileMoveCurve = false;
		/// <summary>
		/// Each point pairs with the handle below it; getStartHandle and getEndHandle need both
		/// transforms of a pair to be assigned.
		/// </summary>
		public Transform missileStartPoint;
		public Transform missileStartHandle;
		public Transform missileEndPoint;
		public Transform missileEndHandle;
		
		public float missileSpeed;
		public float missileLifeTime;
		public float missileLifeDistance;
		public bool missileHitEnd;
		public bool missileHitRoleEnd;
		public bool missileAttackEnd;
		public bool missileFaceTo = false;
		public bool missileLookForward = false;
        public Vector3 missileFaceDirection = Vector3.zero;
        public Vector3 missileLookBaseDirection = Vector3.zero;
        /// <summary>
        /// The look axes default to the unit x, y and z axes.
        /// </summary>
        public Vector3 missileLookXAxis = new Vector3(1f, 0f, 0f); 
        public Vector3 missileLookYAxis = new Vector3(0f, 1f, 0f);
        public Vector3 missileLookZAxis = new Vector3(0f, 0f, 1f);
        public bool missileMotionEnd = true;
		public bool doBeAttackAction = false;
		public bool breakTrigger = false;
		public bool keepInvisibleInLogic = false;
		public bool canBeAttack = true;
		
		/// <summary>
		/// 要召唤的小怪列表(怪物的唯一id列表)
		/// </summary>
		public List<RoleSpriteConfig> monsterList = new List<RoleSpriteConfig>();
		
		/// <summary>
		/// 召唤怪物池列表
		/// </summary>
		public List<ShowTimeMonsterPool> monsterPoolList = new List<ShowTimeMonsterPool>();
		
		/// <summary>
		/// 怪物列表(直接放到任务表里面的怪物id列表,只有ActCommon和ActStage可以使用此功能,判断-200的怪物取出来处理
		/// </summary>
		public List<int> monsterIdList = new List<int>();
		
		private void Awake()
		{
			// Any code that reads triggerType before this component wakes still sees Empty.
			triggerType = SceneConfigEnums.StateTriggerType.AI;
		}

		/// <summary>
		/// Gets the start handle.
		/// </summary>
		/// <returns>The start handle.</returns>
		public Vector3 getStartHandle()
		{
			if(this.missileStartPoint != null &&
				this.missileStartHandle != null)
			{
				// The offset is taken between world positions. For example, a point at (0,0,0) and
				// a handle at (1,2,0) give (1,2,0).
				return this.missileStartHandle.transform.position - this.missileStartPoint.transform.position;
			}
			else
			{
				// A missing transform gives the same result as a handle placed exactly on its
				// point.
				return Vector3.zero;
			}
		}

		/// <summary>
		/// Gets the end handle.
		/// </summary>
		/// <returns>The end handle.</returns>
		public Vector3 getEndHandle()
		{
			if(this.missileEndPoint != null &&
				this.missileEndHandle != null)
			{
				return this.missileEndHandle.transform.position - this.missileEndPoint.transform.position;
			}
			else
			{
				return Vector3.zero;
			}
		}
	}
}
