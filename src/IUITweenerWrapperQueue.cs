/*
 * One step of a tween sequence: three reset variants on a container, its tween lists through a
 * list argument, and delay, type, language IDs, audio and notifications at start, end and per
 * step.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IUITweenerWrapperQueue{

	void resetTweenersState(UITweenerWrapperContainer container);

	void resetTweenersStateWithoutDeactive(UITweenerWrapperContainer container);

	void resetTweenersStateWithoutIgnores(UITweenerWrapperContainer container,GameObject[] ignoreGo);

	void getTweenerQueue(List<IUITweenerWrapperList> list);

	float getDelay();

	int getType();

	int getLanHelp();

	int getLanName();

	string getStartAudio();

	string getStartNotification();

	string getEndNotification();

	List<string> getStepNotifications();

	List<string> getStepAudios();

	int getQueueID();

	void clear();
	
}
