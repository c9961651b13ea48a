using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 参数状态触发器配置
	/// </summary>
	public class SceneParamStateTriggerConfig :
		SceneStateTriggerConfig
	{
		/// <summary>
		/// 参数类型
		/// </summary>
		public SceneConfigEnums.StateParamType paramType;
		/// <summary>
		/// 参数
		/// </summary>
		public string param = string.Empty;
		/// <summary>
		/// 参数整型值
		/// </summary>
		public int paramInt = 0;
	
		/// <summary>
		/// Awake fixes triggerType to Param; param starts empty and paramInt at 0.
		/// </summary>
		private void Awake()
		{
			triggerType = SceneConfigEnums.StateTriggerType.Param;
		}
	}
}
