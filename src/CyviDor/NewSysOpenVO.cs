using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 新系统开启VO
	/// </summary>
	public class NewSysOpenVO {
		/// <summary>
		/// These match the type values 1, 2 and 3 described on the type field below.
		/// </summary>
		public const int TYPE_MAIN = 1;
		public const int TYPE_SUB = 2;
		public const int TYPE_MAGIC = 3;

		/// <summary>
		/// 上阵图标名
		/// </summary>
		public string iconSpriteName;
		
		/// <summary>
		/// 讲解内容
		/// </summary>
		public string content;

		/// <summary>
		/// 系统ID
		/// </summary>
		public int systemID;

		/// <summary>
		/// 系统类型(1：主系统，2：子系统，3：战神附体)
		/// </summary>
		public int type = TYPE_MAIN;
	}
}
