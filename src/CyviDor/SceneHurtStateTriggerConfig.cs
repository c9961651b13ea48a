using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 伤害触发器配置
	/// </summary>
	public class SceneHurtStateTriggerConfig :
		SceneStateTriggerConfig
	{
		/// <summary>
		/// 伤害类型
		/// </summary>
		public SceneConfigEnums.TriggerHurtType hurtType;
		/// <summary>
		/// 伤害数值
		/// </summary>
		public int hurtValue;
		/// <summary>
		/// 伤害百分比
		/// </summary>
		public int hurtPercent;
		/// <summary>
		/// 保留最小值
		/// </summary>
		public bool keepMinValue;
		/// <summary>
		/// 保留最小百分比
		/// </summary>
		public bool keepMinPercent;
		/// <summary>
		/// 最小值
		/// </summary>
		public int minValue;
		/// <summary>
		/// 最小百分比
		/// </summary>
		public int minPercent;
		/// <summary>
		/// 保留最大值
		/// </summary>
		public bool keepMaxValue;
		/// <summary>
		/// 保留最大百分比
		/// </summary>
		public bool keepMaxPercent;
		/// <summary>
		/// 最大值
		/// </summary>
		public int maxValue;
		/// <summary>
		/// 最大百分比
		/// </summary>
		public int maxPercent;

		/// <summary>
		/// True by default.
		/// </summary>
		public bool isPercent = true;
		public bool needHurtAction;
		public bool needHurtEffect;
		public bool needHurtNumber;
		public bool isCriticalNumber;

		/// <summary>
		/// 击中特效id
		/// </summary>
		public int hurtEffectId = 1;

		/// <summary>
		/// cd时间
		/// </summary>
		public float cdTime;

		/// <summary>
		/// 拷贝伤害率
		/// </summary>
		public float copyHurtRate;

		/// <summary>
		/// Awake fixes triggerType to Hurt, overriding the inspector value.
		/// </summary>
		private void Awake()
		{
			triggerType = SceneConfigEnums.StateTriggerType.Hurt;
		}
	}
}
