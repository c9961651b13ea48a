/*
 * Forwards Unity's LateUpdate and its frame delta to the shared GlobalTimer.
 */
using UnityEngine;

namespace CyviDor
{
	public class LateTimerMono : MonoBehaviour
	{
		private void LateUpdate()
		{
			GlobalTimer.getInstance().lateUpdate(Time.deltaTime);
		}
	}
}
