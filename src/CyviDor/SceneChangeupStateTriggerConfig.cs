using UnityEngine;

namespace CyviDor {
	/// <summary>
	/// 变速状态触发器配置
	/// </summary>
	public class SceneChangeupStateTriggerConfig :
	SceneStateTriggerConfig
	{
		/// <summary>
		/// 速度增量
		/// </summary>
		public float speedAdditive;	// 加速量
		/// <summary>
		/// 使用毫秒单位
		/// </summary>
		public bool useMSUnit;

		/// <summary>
		/// Awake fixes triggerType to Changeup.
		/// </summary>
		private void Awake()
		{
			triggerType = SceneConfigEnums.StateTriggerType.Changeup;
		}
	}
	}
