using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// The behavior value defaults to 1.
	/// </summary>
	public class StandPoint :
		MonoBehaviour
	{
		/// <summary>
		/// 行为
		/// </summary>
		public int behavior = 1;
	}
}
