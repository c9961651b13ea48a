using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 状态触发点
	/// </summary>
	public class SceneStateTriggerPoint :
		SceneTriggerPoint
	{
		/// <summary>
		/// 状态触发配置
		/// </summary>
		public SceneStateTriggerConfig config;

		/// <summary>
		/// 离开后染白
		/// </summary>
		public bool deactiveOnLeave;

		/// <summary>
		/// 开关
		/// </summary>
		public bool toggle;

		/// <summary>
		/// 激活染白
		/// </summary>
		public bool activate = true;
	}
}
