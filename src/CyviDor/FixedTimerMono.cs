/*
 * Forwards Unity's fixed-step ticks, with their step length, to the shared global timer.
 */
using UnityEngine;
namespace CyviDor
{
public class FixedTimerMono : UnityEngine.MonoBehaviour {
	private void FixedUpdate() {
		GlobalTimer.getInstance().fixedUpdate(Time.fixedDeltaTime);
	}
}
}
