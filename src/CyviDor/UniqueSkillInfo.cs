using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Phases of an ultimate skill. The state values start at 1, so a new instance, where state is
	/// 0, matches none of them until state is set.
	/// </summary>
	public class UniqueSkillInfo
	{
		// 没有
		public const int STATE_NONE = 1;
		// 第一阶段开始
		public const int STATE_SECTION_1_START = 2;
		// 第一阶段结束
		public const int STATE_SECTION_1_END = 3;
		// 第二阶段开始
		public const int STATE_SECTION_2_START = 4;
		// 第二阶段进行中
		public const int STATE_SECTION_2_DOING = 5;
		// 第二阶段结束
		public const int STATE_SECTION_2_END = 6;
		// 全部完成（第二阶段备份）
		public const int STATE_SECTION_ALL_END = 7;
		
		public int skillID;
		public float durationTime;
		public float remainTime;
		/// <summary>
		/// 体力足够
		/// </summary>
		public bool spEnough;//能否施放大招
		
		/// <summary>
		/// 大招当前状态
		/// </summary>
		public int state;
		
		
		public UniqueSkillInfo()
		{
		}
	}
}
