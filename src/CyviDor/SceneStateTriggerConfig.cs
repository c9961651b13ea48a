using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 状态触发器配置
	/// </summary>
	public class SceneStateTriggerConfig :
		SceneTriggerConfigBase
	{
		/// <summary>
		/// The type of the trigger.
		/// </summary>
		public SceneConfigEnums.StateTriggerType triggerType = SceneConfigEnums.StateTriggerType.Empty;
	}
}
