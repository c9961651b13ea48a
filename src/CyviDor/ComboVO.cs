using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 连技
	/// </summary>
	public class ComboVO
	{
		/// <summary>
		/// 次数
		/// </summary>
		public int comboCount;
		/// <summary>
		/// 保持时间
		/// </summary>
		public float keepTime;
		
		/// <summary>
		/// Plain holder; comboCount starts at 0 and keepTime at 0.
		/// </summary>
		public ComboVO()
		{
		}
	}
}
