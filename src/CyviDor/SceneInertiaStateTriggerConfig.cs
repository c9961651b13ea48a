using UnityEngine;

namespace CyviDor {
	/// <summary>
	/// 惯性状态触发器
	/// 起到减速效果，最多减到0
	/// 受速度方向影响
	/// </summary>
	public class SceneInertiaStateTriggerConfig :
	SceneStateTriggerConfig
	{
		/// <summary>
		/// 作用速度
		/// </summary>
		public float additive;

		/// <summary>
		/// 摩擦力
		/// </summary>
		public float friction;

		/// <summary>
		/// 使用毫秒单位
		/// </summary>
		public bool useMSUnit;
		
		/// <summary>
		/// Awake fixes triggerType to Inertia.
		/// </summary>
		private void Awake()
		{
			triggerType = SceneConfigEnums.StateTriggerType.Inertia;
		}
	}
	}
