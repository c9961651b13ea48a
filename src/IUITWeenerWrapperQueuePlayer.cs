/*
 * Contract for a player of tween queues: it exposes its next queues, parameters, key and queue ID,
 * and continues with a given queue.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IUITWeenerWrapperQueuePlayer{

	void clear();

	void stop();

	List<IUITweenerWrapperQueue> getNextQueues();

	UITweenerWrapperQueueParams getQueueParams();

	void playContinue(IUITweenerWrapperQueue queue);

	void setKey(string value);

	string getKey();

	int getQueueId();

}
