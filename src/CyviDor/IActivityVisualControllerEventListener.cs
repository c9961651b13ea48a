/*
 * Listener passed to doBehavior; it receives the finished behavior ID and the visual controller
 * that played it.
 */
using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// 可见性控制项侦听
	/// </summary>
	public interface IActivityVisualControllerEventListener{
		void onBehaviorFinished(int behaviorID,IActivityVisualController visual);
	}
}
