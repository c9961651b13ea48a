/*
 * Per-list tween settings applied to a UITweenerWrapperContainer. It has three update variants,
 * plain, without deactivating or skipping given GameObjects, each with a reset flag. It also
 * offers the resulting tweener list, a reverse flag, lookups by tweener ID and optional
 * notifications.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IUITweenerWrapperList  {

	void updateTweenerList(UITweenerWrapperContainer container,bool resetState);

	void updateTweenerListWithoutDeactive(UITweenerWrapperContainer container,bool resetState);

	void updateTweenerListWithoutIgnores(UITweenerWrapperContainer container,bool resetState,GameObject[] ignoreGo);

	List<UITweenerWrapper> getTweenerList(UITweenerWrapperContainer container);

	bool getReverse();

	bool getTweenerNeedFinish(int tweenerId);

	int getTweenerDataId(int tweenerId);

	bool getTweenerHideOnEnd(int tweenerId);

	bool getTweenerSkipIfHiden(int tweenerId,int queueType);

	List<UITweenerWrapperListData.NotificationData> getOptionalNotifications();

	void clear();

}
