/*
 * Receives the key state manager in two passes, a regular one and a late one that is also told
 * whether a cancel was processed.
 */
using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// 人物活动按键控制接口
	/// </summary>
	public interface IActivityKeyControlAbility{
		void onKeyStateEvent(IActivityKeyStateObjectManager activityKeyStateObjectManager);
		void onKeyStateLateEvent(IActivityKeyStateObjectManager activityKeyStateObjectManager ,bool hasCancelProcess);
	}
}
