/*
 * Holds the configuration of one tweener queue: its type, id, delay, two lan values, audio and
 * notification names, and an ordered list of tweener list entries. The get methods return these
 * fields through IUITweenerWrapperQueue. Tweener lookup, state resets and clearing are all handed
 * on to each entry in tweenerQueue, and the container is passed along to the resets.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITweenerWrapperQueueData : IUITweenerWrapperQueue
{
	public int type;
	public int id;
	public float delay;
	public int lanHelp;
	public int lanName;
	public string startAudio = string.Empty;
	public List<string> stepAudios = new List<string>();
	public string startNotification = string.Empty;
	public List<string> stepNotifications = new List<string>();
	public string endNotification = string.Empty;
	public List<UITweenerWrapperListData> tweenerQueue = new List<UITweenerWrapperListData>();
	
	public bool containsTweener(UITweenerWrapper tweener)
	{
		// Returns false at once for an empty queue. Otherwise it skips null entries and returns
		// true as soon as any entry reports the tweener.
		if(tweenerQueue.Count <= 0)
			return false;
			
		for(int i = 0, count = tweenerQueue.Count; i < count; ++i)
		{
			if(tweenerQueue[i] == null)
				continue;
			if(tweenerQueue[i].containsTweener(tweener))
				return true;
		}
		return false;
	}
	public void resetTweenersState(UITweenerWrapperContainer container)
	{
		resetTweenersStateInner(container,false,null);
	}
	public void resetTweenersStateWithoutDeactive(UITweenerWrapperContainer container)
	{
		resetTweenersStateInner(container,true,null);
	}
	public void resetTweenersStateWithoutIgnores(UITweenerWrapperContainer container,GameObject[] ignoreGo)
	{
		resetTweenersStateInner(container,false,ignoreGo);
	}
	/// <summary>
	/// Only one branch runs. ignoreDeactive is checked first, so ignoreGo is dropped when both are
	/// set. Every entry receives true as its second argument in all three branches.
	/// </summary>
	protected void resetTweenersStateInner(UITweenerWrapperContainer container, bool ignoreDeactive, GameObject[] ignoreGo)
	{
		if(ignoreDeactive)
		{
			for(int i = 0, count = tweenerQueue.Count; i < count; ++i)
			{
				tweenerQueue[i].updateTweenerListWithoutDeactive(container,true);
			}
		}
		else if(ignoreGo!=null)
		{
			for(int i = 0, count = tweenerQueue.Count; i < count; ++i)
			{
				tweenerQueue[i].updateTweenerListWithoutIgnores(container,true,ignoreGo);
			}
		}
		else
		{
			for(int i = 0, count = tweenerQueue.Count; i < count; ++i)
			{
				tweenerQueue[i].updateTweenerList(container,true);
			}
		}
	}
	
	/// <summary>
	/// Appends to the caller's list without clearing it first. The entries added are the queue's
	/// own list objects, so calling this twice adds each entry twice.
	/// </summary>
	public void getTweenerQueue(List<IUITweenerWrapperList> list)
	{
		for(int i=0,count=tweenerQueue.Count;i<count;++i)
		{
			list.Add(tweenerQueue[i]);
		}
	}
	public int getQueueID()
	{
		return id;
	}
	public float getDelay()
	{
		return delay;
	}
	public int getType()
	{
		return type;
	}
	public int getLanHelp()
	{
		return lanHelp;
	}
	public int getLanName()
	{
		return lanName;
	}
	public string getStartAudio()
	{
		return startAudio;
	}
	public string getStartNotification()
	{
		return startNotification;
	}	
	public string getEndNotification()
	{
		return endNotification;
	}
	public List<string> getStepNotifications()
	{
		return stepNotifications;
	}	
	public List<string> getStepAudios()
	{
		return stepAudios;
	}	
	/// <summary>
	/// Clears each entry in turn, but tweenerQueue keeps its entries, so the count stays the same
	/// afterwards.
	/// </summary>
	public void clear()
	{
		if(tweenerQueue.Count > 0)
		{
			for(int i = 0, count = tweenerQueue.Count; i < count; ++i)
			{
				tweenerQueue[i].clear();
			}
		}
	}
}
