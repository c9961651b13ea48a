using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 系统触发器
	/// </summary>
	public class SceneSystemTriggerPoint :
		SceneTriggerPoint
	{
		/// <summary>
		/// 系统触发器类型
		/// </summary>
		public SceneConfigEnums.SystemTriggerType systemTriggerType;

		/// <summary>
		/// Defaults to -1.
		/// </summary>
		public int intParam = -1;
	}
}
