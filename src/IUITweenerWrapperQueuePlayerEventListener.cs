/*
 * Completion callback receiving the queue player and an untyped extra parameter.
 */
using UnityEngine;

public interface IUITweenerWrapperQueuePlayerEventListener{
	void onUITweenerWrapperQueueComplete(IUITWeenerWrapperQueuePlayer player, System.Object param);
}
