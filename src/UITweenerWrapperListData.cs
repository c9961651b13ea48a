/*
 * Describes one step of a tweener queue: indices into a container's tweener list, with per-index
 * lists for finish, data id, hide-on-end and skip-if-hidden, plus timed notifications. The
 * manager's parser fills the public lists, and each lookup finds a tweener id's position in
 * tweenerIdList and reads that position in the other list, with a default when that list is
 * shorter. Resolved tweeners are cached in tweenerObjList for the container they came from, and
 * clear drops the cache so the next update rebuilds it.
 */
using System.Collections.Generic;
using CyviDor;
using UnityEngine;
using System;


public class UITweenerWrapperListData: IUITweenerWrapperList
{
	public bool reverse = false;
	
	public List<int> tweenerIdList = new List<int>();
	public List<bool> tweenerNeedFinishList = new List<bool>();
	public List<int> tweenerDataIdList = new List<int>();
	public List<bool> tweenerHideOnEndList = new List<bool>();
	public List<bool> tweenerSkipIfHidenList = new List<bool>();

	public List<float> optionalNotificationTimes = new List<float>();
	public List<string> optionalNotificationNames = new List<string>();

	public List<UITweenerWrapper> tweenerObjList = null;
	/// <summary>
	/// Instance id of the container the cache was built from; a different container forces a
	/// rebuild.
	/// </summary>
	private int m_lastContainerId = 0;

	public class NotificationData
	{
		public float time = 0f;
		public string notification = string.Empty;
		
		public NotificationData(float vTime = 0f, string vNoti = "")
		{
			time = vTime;
			notification = vNoti;
		}
	}

	public bool containsTweener(UITweenerWrapper tweener)
	{
		if(tweenerObjList != null)
		{
			return tweenerObjList.Contains(tweener);		
		}
		else
		{
			// Before the cache exists, membership is decided by comparing the tweener's id with
			// the stored indices.
			for(int i = 0, iMax = tweenerIdList.Count; i < iMax; ++i)
			{
				if(tweenerIdList[i] == tweener.id)
				{
					return true;
				}
			}
		}

		return false;
	}

	public bool resetTweenerState(UITweenerWrapper tweener)
	{
		// Only cached tweeners are reset, so this returns false until an update has built
		// tweenerObjList.
		if(tweenerObjList != null && tweenerObjList.Contains(tweener))
		{
			tweener.resetTweenerState(reverse);
			return true;
		}

		return false;
	}

	public void updateTweenerList(UITweenerWrapperContainer container, bool resetState)
	{
		updateTweenerListInner( container,  resetState, false, null);
	}

	public void updateTweenerListWithoutDeactive(UITweenerWrapperContainer container, bool resetState)
	{
		updateTweenerListInner( container,  resetState, true, null);
	}

	public void updateTweenerListWithoutIgnores(UITweenerWrapperContainer container, bool resetState, GameObject[] ignoreGo)
	{
		updateTweenerListInner( container,  resetState, false, ignoreGo);
	}
	
	/// <summary>
	/// A missing cache, or one built for another container, is rebuilt from tweenerIdList, skipping
	/// indices outside container.tweeners and resetting each tweener as it is added; otherwise only
	/// the cached objects are reset. Example: ids [0, 5] on a container with 3 tweeners cache only
	/// tweeners[0].
	/// </summary>
	protected void updateTweenerListInner(UITweenerWrapperContainer container, bool resetState, bool ignoreDeactive, GameObject[] ignoreGo)
	{
		bool checkState = false;
		
		if(tweenerObjList == null)
		{
			m_lastContainerId = container.GetInstanceID();
			tweenerObjList = new List<UITweenerWrapper>();
			checkState = true;
		}
		else
		{
			if(m_lastContainerId != container.GetInstanceID())
			{
				m_lastContainerId = container.GetInstanceID();
				tweenerObjList.Clear();
				checkState = true;
			}
		}
		
		if(checkState)
		{
			for(int i = 0, iMax = tweenerIdList.Count; i < iMax; ++i)
			{
				if(tweenerIdList[i] >= 0 && tweenerIdList[i] < container.tweeners.Count)
				{
					tweenerObjList.Add(container.tweeners[tweenerIdList[i]]);
					
					if(resetState)
					{
						if(container.tweeners[tweenerIdList[i]] != null)
						{
							// Tweeners on inactive objects are still cached but not reset;
							// ignoreGo is checked only when ignoreDeactive is false.
							if(ignoreDeactive)
							{
								//go->component
								if(!container.tweeners[tweenerIdList[i]].gameObject.activeSelf)
								{
									continue;
								}
								//component->component
								if(!container.tweeners[tweenerIdList[i]].gameObject.activeInHierarchy)
								{
									continue;
								}
							}
							else if(ignoreGo != null && arrayContainsItem(ignoreGo, container.tweeners[tweenerIdList[i]].gameObject))
							{
								continue;
							}
						}

						if(container.tweeners[tweenerIdList[i]] != null)
						{
							container.tweeners[tweenerIdList[i]].resetTweenerState(reverse);
						}
					}
				}
			}
		}
		else if(resetState)
		{
			// This branch works only on the cached objects in tweenerObjList.
			for(int i = 0, iMax = tweenerObjList.Count; i < iMax; ++i)
			{
				if(tweenerObjList[i] == null)
				{
					continue;
				}

				if(ignoreDeactive)
				{
					//go->component
					if(!tweenerObjList[i].gameObject.activeSelf)
					{
						continue;
					}
					//component->component
					if(!tweenerObjList[i].gameObject.activeInHierarchy)
					{
						continue;
					}
				}
				else if(ignoreGo != null && arrayContainsItem(ignoreGo, tweenerObjList[i].gameObject))
				{
					continue;
				}

				tweenerObjList[i].resetTweenerState(reverse);
			}
		}
	}

	protected bool arrayContainsItem(GameObject[] arr, GameObject go)
	{
		if(arr != null)
		{
			for(int i = 0, iMax = arr.Length; i < iMax; ++i)
			{
				if(go.Equals(arr[i]))
				{
					return true;
				}
			}
		}

		return false;
	}


	/// <summary>
	/// Builds the cache if needed without resetting any tweener state.
	/// </summary>
	public List<UITweenerWrapper> getTweenerList(UITweenerWrapperContainer container)
	{
		updateTweenerList(container, false);

		return tweenerObjList;
	}

	public bool getReverse()
	{
		return reverse;
	}

	/// <summary>
	/// For an unknown id or a short list the defaults are: need-finish true, data id 0, hide-on-end
	/// false.
	/// </summary>
	public bool getTweenerNeedFinish(int tweenerId)
	{
		int idx = tweenerIdList.IndexOf(tweenerId);
		if(idx >= 0 && idx < tweenerNeedFinishList.Count)
		{
			return tweenerNeedFinishList[idx];
		}
		return true;
	}

	public int getTweenerDataId(int tweenerId)
	{
		int idx = tweenerIdList.IndexOf(tweenerId);
		if(idx >= 0 && idx < tweenerDataIdList.Count)
		{
			return tweenerDataIdList[idx];
		}
		return 0;
	}

	public bool getTweenerHideOnEnd(int tweenerId)
	{
		int idx = tweenerIdList.IndexOf(tweenerId);
		if(idx >= 0 && idx < tweenerHideOnEndList.Count)
		{
			return tweenerHideOnEndList[idx];
		}
		return false;
	}

	/// <summary>
	/// The fallback matches the parser's default: skipping is on only for queue type -1.
	/// </summary>
	public bool getTweenerSkipIfHiden(int tweenerId, int queueType)
	{
		int idx = tweenerIdList.IndexOf(tweenerId);
		if(idx >= 0 && idx < tweenerSkipIfHidenList.Count)
		{
			return tweenerSkipIfHidenList[idx];
		}
		return queueType == -1;
	}

	public List<NotificationData> getOptionalNotifications()
	{
		if(optionalNotificationTimes.Count < 0 || optionalNotificationNames.Count < 0)
		{
			return null;
		}

		// Times and names are paired by position and extras in the longer list are dropped.
		// Example: times [0.5, 1.0] with names [a] give one notification at 0.5.
		List<NotificationData> notifications = new List<NotificationData>();
		for(int i = 0, iMax = optionalNotificationTimes.Count; i < iMax; ++i)
		{
			if(i < optionalNotificationNames.Count)
			{
				notifications.Add(new NotificationData(optionalNotificationTimes[i], optionalNotificationNames[i]));
			}
		}

		return notifications;
	}

	public void clear()
	{
		tweenerObjList = null;
	}
}
