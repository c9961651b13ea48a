using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// One node of a behaviour graph; after it ends, the next node is drawn from nextBehaviors by
	/// the matching nextBehaviorRates weights.
	/// </summary>
	public class CityAIBehavior : MonoBehaviour
	{
		/// <summary>
		/// 行为类型
		/// </summary>
		public enum BehaviorType : int
		{
			PlayBehavior,
			Talk,
			Move,
			RunAway,
		}

		/// <summary>
		/// 行为结束参数类型
		/// </summary>
		public enum BehaviorEndParamType : int
		{
			None,
			Object,
		}

		/// <summary>
		/// 移动范围
		/// </summary>
		public enum MoveRange : int
		{
			Destination,
			Patrol,
		}

		/// <summary>
		/// 行为触发类型
		/// </summary>
		public enum TriggerType : int
		{
			None,
			MainPlayerEnter,
			MainPlayerLeave,
		}

		/// <summary>
		/// 行为类型
		/// </summary>
		public BehaviorType type = BehaviorType.PlayBehavior;

		/// <summary>
		/// 播放第几个行为
		/// </summary>
		public int behavior = -1;

		/// <summary>
		/// 行为持续时间
		/// </summary>
		public float duration = 0.0f;

		/// <summary>
		/// 是否每次都随机一次行为时间
		/// </summary>
		public bool isRandomDuration = false;

		/// <summary>
		/// 随机行为时间范围
		/// </summary>
		public Vector2 randomDurationRange = Vector2.zero;

		/// <summary>
		/// 行为开始参数
		/// </summary>
		public BehaviorEndParamType behaviorStartParamType = BehaviorEndParamType.None;

		/// <summary>
		/// 行为开始参数对象
		/// </summary>
		public object behaviorStartParamObject = null;

		/// <summary>
		/// 行为开始发送的通知
		/// </summary>
		public string behaviorStartNotification= string.Empty;

		/// <summary>
		/// 行为结束参数
		/// </summary>
		public BehaviorEndParamType behaviorEndParamType = BehaviorEndParamType.None;

		/// <summary>
		/// 行为结束参数对象
		/// </summary>
		public object behaviorEndParamObject = null;

		/// <summary>
		/// 行为结束发送的通知
		/// </summary>
		public string behaviorEndNotification= string.Empty;

		/// <summary>
		/// 是否启用行为
		/// </summary>
		public bool bUsing = true;

		/// <summary>
		/// 移动范围
		/// </summary>
		public MoveRange moveRange = MoveRange.Destination;

		/// <summary>
		/// 目标位置
		/// </summary>
		public Vector3 destPosition = Vector3.zero;

		/// <summary>
		/// 是否移动后面向目标点
		/// </summary>
        public bool faceDestination = true;

		/// <summary>
		/// 是否参照当前位置计算目标点
		/// </summary>
		public bool dependOnCurrentPos = false;
        /// <summary>
        /// 是否参照关卡点计算目标点
        /// </summary>
        public bool dependOnScriptPos = false;

        /// <summary>
        /// 更改行走速度的倍数
        /// </summary>
        public float speedScale = 1.0f;

		/// <summary>
		/// 目标点距离
		/// </summary>
		public float destDistance = 0.0f;

		/// <summary>
		/// 到达终点是否结束行为
		/// </summary>
		public bool finishOnMoveEnd = false;

		/// <summary>
		/// 碰撞是否结束行为
		/// </summary>
		public bool finishOnCollide = false;

		/// <summary>
		/// 碰撞后是否调整目标并重选行走路径
		/// </summary>
		public bool adjustOnCollide = false;

		/// <summary>
		/// 是否直线移动
		/// </summary>
		public bool moveStraightly = false;

		/// <summary>
		/// 是否随机说话
		/// </summary>
		public bool isRandomTalk = false;

		/// <summary>
		/// 说话序号
		/// </summary>
		public int talkIndex = 0;

		/// <summary>
		/// 逃跑点列表
		/// </summary>
        public List<Transform> runAwayPoints = new List<Transform>();

		/// <summary>
		/// 行为序列
		/// </summary>
        public List<CityAIBehavior> nextBehaviors = new List<CityAIBehavior>();

		/// <summary>
		/// 行为序列随机权重列表
		/// </summary>
        public List<int> nextBehaviorRates = new List<int>();

		/// <summary>
		/// 是否是触发型行为
		/// </summary>
		public bool isTriggerBehavior = false;

		/// <summary>
		/// 行为触发类型
		/// </summary>
		public TriggerType triggerType = TriggerType.None;

		/// <summary>
		/// 行为触发权重
		/// </summary>
		public int triggerRate = 0;
	}
}
