/*
 * Plays a queue of UI tween steps. Each step is a list of tweener wrappers that run together, and
 * the next step starts only after every tweener in the current step has finished its tween,
 * effect, role behavior and number animation, as each requires. play and playContinue read
 * notifications, audio and step lists from the queue, then playInner filters and resets tweeners
 * and either registers with the global timer or, when skipping, drives every step to its end at
 * once. Each timer tick adds to the step time, runs update (which waits out delays, starts the
 * current step, or advances once its list empties) and fires timed optional notifications.
 * Completion callbacks from tweens, effects, number labels and fight actions set per-tweener end
 * flags and meet in processTweenerComplete, which drops a finished tweener from the current list;
 * complete unregisters the timer, finalizes hidden tweeners, restores the UI lock, sends end
 * notifications and informs the listener.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;

public class UITweenerWrapperQueuePlayerDX : IUITWeenerWrapperQueuePlayer
	, IUITweenWrapperEventListener
	, IFightActionEventListener
	, IGlobalTimerLocalListener
{
	/// <summary>
	/// Only read and written through setKey and getKey; playback never looks at it.
	/// </summary>
	protected string m_key = string.Empty;

	protected UITweenerWrapperContainer m_container = null;
	protected IUITweenerWrapperQueue m_queue = null;
	protected IUITweenerWrapperQueuePlayerEventListener m_listener = null;
	
	/// <summary>
	/// Optional run parameters; most uses check for null. update decrements its delaySecs in place,
	/// so the same params object is changed by playback.
	/// </summary>
	protected UITweenerWrapperQueueParams m_param = null;
	
	/// <summary>
	/// Set when the container does not always ignore the UI lock. Together with
	/// m_param.ignoreUILock it decides whether global UI events are disabled while playing and
	/// enabled again in stop or complete.
	/// </summary>
	protected bool m_lockScreenEvent = false;
	
	/// <summary>
	/// Counted down by update; while it is above zero no step starts or advances.
	/// </summary>
	protected float m_delay = 0f;

	/// <summary>
	/// Indexed by step index; the entry at m_currentIndex is sent when that step ends (see
	/// notifyStep).
	/// </summary>
	protected List<string> m_stepNotifications = null;
	protected List<string> m_stepAudios = null;

	protected string m_endNotification = string.Empty;
	
	/// <summary>
	/// Reused buffer that queue.getTweenerQueue fills; cleared before each fill.
	/// </summary>
	protected List<IUITweenerWrapperList> m_tmpQueue = new List<IUITweenerWrapperList>();
	/// <summary>
	/// Scratch reference shared by the loops. resetTween calls useTweenerData on this field rather
	/// than on its tweener argument, so callers set it to that tweener first.
	/// </summary>
	protected UITweenerWrapper m_tmpTweener = null;

	protected bool m_isPlaying = false;
	/// <summary>
	/// Index into m_currentQueue, m_currentQueueList and the per-step notification and audio lists;
	/// it counts kept steps, not the raw queue entries.
	/// </summary>
	protected int m_currentIndex = 0;
	
	/// <summary>
	/// Kept in step with m_currentQueueList: the same index gives a step's config object and its
	/// filtered tweeners.
	/// </summary>
	protected List<IUITweenerWrapperList> m_currentQueue = new List<IUITweenerWrapperList>();
	protected List<List<UITweenerWrapper>> m_currentQueueList = new List<List<UITweenerWrapper>>();
	/// <summary>
	/// The list being played right now, and the same object stored in m_currentQueueList. Finished
	/// tweeners are removed from it. Null means the step has not started yet, so update calls
	/// playCurrent; empty means the step is done, so update calls playNext.
	/// </summary>
	protected List<UITweenerWrapper> m_currentList = null;
	/// <summary>
	/// Tweeners that resetTween decided should not be hidden at the end; once a tweener is here, it
	/// is never classified again in this run.
	/// </summary>
	protected List<UITweenerWrapper> m_currentDoNotNeedHideTweenerList = new List<UITweenerWrapper>();
	/// <summary>
	/// Tweeners hidden by complete.
	/// </summary>
	protected List<UITweenerWrapper> m_currentNeedHideTweenerList = new List<UITweenerWrapper>();
	/// <summary>
	/// Tweeners rejected by canTween. They are hidden at once and put into their completed state in
	/// complete.
	/// </summary>
	protected List<UITweenerWrapper> m_currentIgnoreTweenerList = new List<UITweenerWrapper>();

	/// <summary>
	/// Role hook polled by update for an ActionType.None behavior. Only one is held, so the last
	/// such behavior started in a step replaces any earlier one here.
	/// </summary>
	protected UIRoleRenderHookWrapper m_currentRoleHook = null;
	
	/// <summary>
	/// Timed notifications of the current step. Entries are removed as they are sent, and the field
	/// is set to null by playNext.
	/// </summary>
	protected List<UITweenerWrapperListData.NotificationData> m_currentOptionalNotificationList = null;

	/// <summary>
	/// Seconds since the current step began. It is reset when a step starts or advances, and
	/// optional notification times are compared against it.
	/// </summary>
	protected float m_stepTime = 0f;

	protected bool m_hasScroll = false;

	protected bool m_skip = false;

	#region IUITWeenerWrapperQueuePlayer

	/// <summary>
	/// Ignored while already playing. Stores the arguments, refreshes the container's tweeners and
	/// labels, and copies the end, step and audio lists from the queue. It then sends the dynamic
	/// start notification before the queue's static one, plays the start audio, and hands the
	/// queue's steps to playInner.
	/// </summary>
	public void play(
		UITweenerWrapperContainer container
		, IUITweenerWrapperQueue queue
		, IUITweenerWrapperQueuePlayerEventListener listener
		, UITweenerWrapperQueueParams param = null
		, bool skip = false
	)
	{
		if (m_isPlaying)
		{
			return;
		}
		
		m_isPlaying = true;
		m_container = container;
		m_queue = queue;
		m_listener = listener;
		m_param = param;
		m_skip = skip;
		
		// Decides here whether this run will lock the UI; m_param.ignoreUILock can still cancel
		// the lock where it is applied.
		m_lockScreenEvent = !m_container.alwaysIgnoreUILock;
		
		m_endNotification = queue.getEndNotification();
		m_stepNotifications = queue.getStepNotifications();
		m_stepAudios = queue.getStepAudios();
		
		if (m_container != null)
		{
			m_container.initTweeners();
			m_container.updateLans(m_queue.getLanName(), m_queue.getLanHelp());
		}
		
		m_tmpQueue.Clear();
		m_queue.getTweenerQueue(m_tmpQueue);

		// The dynamic start notification carries its own parameter, while the static one below
		// takes staticStartNotificationParam.
		if (m_param != null && !string.IsNullOrEmpty(m_param.dynamicStartNotification))
		{
			ApplicationFacade.getInstance().SendNotification(m_param.dynamicStartNotification
				, m_param.dynamicStartNotificationParam);
		}
		
		if (!string.IsNullOrEmpty(queue.getStartNotification()))
		{
			ApplicationFacade.getInstance().SendNotification(
				queue.getStartNotification()
				, (m_param == null ? null : m_param.staticStartNotificationParam)
				);
		}

		if (!string.IsNullOrEmpty(queue.getStartAudio()))
		{
			ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(queue.getStartAudio());
		}

		playInner(m_tmpQueue);
	}
	
	/// <summary>
	/// Same setup as play, but it keeps the container, listener, params and skip flag from the
	/// previous play and sends no dynamic start notification. It needs an earlier play so that
	/// m_container is set.
	/// </summary>
	public void playContinue(IUITweenerWrapperQueue queue)
	{
		if (m_isPlaying)
		{
			return;
		}
		
		m_queue = queue;
		
		m_lockScreenEvent = !m_container.alwaysIgnoreUILock;
		
		m_endNotification = queue.getEndNotification();
		m_stepNotifications = queue.getStepNotifications();
		m_stepAudios = queue.getStepAudios();
		
		if (m_container != null)
		{
			m_container.initTweeners();
			m_container.updateLans(m_queue.getLanName(), m_queue.getLanHelp());
		}
		
		m_tmpQueue.Clear();
		m_queue.getTweenerQueue(m_tmpQueue);
		
		if (!string.IsNullOrEmpty(queue.getStartNotification()))
		{
			ApplicationFacade.getInstance().SendNotification(
				queue.getStartNotification()
				, (m_param == null ? null : m_param.staticStartNotificationParam)
				);
		}

		if (!string.IsNullOrEmpty(queue.getStartAudio()))
		{
			ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(queue.getStartAudio());
		}

		playInner(m_tmpQueue);
	}
	
	/// <summary>
	/// Halts without completing. It unregisters the timer, re-enables UI events and kills the
	/// current step's tweens, but sends no end notification, does not call the listener, and leaves
	/// the hide lists unprocessed.
	/// </summary>
	public void stop()
	{
		if (!m_isPlaying)
		{
			return;
		}
		
		m_isPlaying = false;
		
		GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);

		if (m_lockScreenEvent)
		{
			if (m_param == null || !m_param.ignoreUILock)
			{
				if (UIRootWrapper.instance != null)
				{
					UIRootWrapper.instance.enableGlobalEvent(this);
				}
			}
		}
		
		if (m_currentList != null && m_currentList.Count > 0)
		{
			for (int i = 0, l = m_currentList.Count; i < l; i++)
			{
				UITweenHelper.instance.killTween(m_currentList[i].gameObject);
			}
		}

		m_currentList = null;
		m_currentOptionalNotificationList = null;
		m_stepTime = 0f;
	}
	
	/// <summary>
	/// Returns every field to its initial value. It neither removes the timer listener nor kills
	/// running tweens, so call stop first if playing.
	/// </summary>
	public void clear()
	{
		m_container = null;
		m_queue = null;
		m_listener = null;
		m_param = null;
		m_lockScreenEvent = false;
		m_delay = 0f;
		
		m_isPlaying = false;
		m_tmpQueue.Clear();
		m_tmpTweener = null;
		m_currentIndex = 0;
		
		m_currentList = null;
		m_currentQueue.Clear();
		m_currentQueueList.Clear();
		m_currentIgnoreTweenerList.Clear();
		m_currentDoNotNeedHideTweenerList.Clear();
		m_currentNeedHideTweenerList.Clear();
		
		m_endNotification = string.Empty;
		m_stepNotifications = null;
		m_stepAudios = null;
		
		m_currentRoleHook = null;

		m_key = string.Empty;
		
		m_currentOptionalNotificationList = null;
		m_stepTime = 0f;
		m_hasScroll = false;
		m_skip = false;
	}
	
	/// <summary>
	/// Returns null when there are no params.
	/// </summary>
	public List<IUITweenerWrapperQueue> getNextQueues()
	{
		return (m_param == null ? null : m_param.queues);
	}
	
	public UITweenerWrapperQueueParams getQueueParams()
	{
		return m_param;
	}

	#endregion

	#region inner tween flow

	/// <summary>
	/// Builds the run's steps and starts them. Steps and tweeners are walked back to front and
	/// inserted at index 0, so the original order is kept. canTween filters each tweener; rejected
	/// ones are hidden and recorded for complete, and accepted ones are reset. Null steps and steps
	/// with null or empty tweener lists are dropped, which shifts step indexes: with three steps
	/// where the second returns null, the third becomes index 1 for step notifications.
	/// </summary>
	protected void playInner(List<IUITweenerWrapperList> queue)
	{
		// An empty queue completes at once; m_isPlaying is already true, so end notifications and
		// the listener still fire.
		if (queue.Count <= 0)
		{
			complete();
			return;
		}
		
		// Clears every per-run list, because the step lists are rebuilt from scratch below.
		m_hasScroll = false;
		m_currentIndex = 0;
		m_currentQueue.Clear();
		m_currentQueueList.Clear();
		
		m_currentDoNotNeedHideTweenerList.Clear();
		m_currentNeedHideTweenerList.Clear();
		m_currentIgnoreTweenerList.Clear();
		
		List<UITweenerWrapper> tmpList = null;
		List<UITweenerWrapper> tweenerList = null;
		
		int tweenerCount = queue.Count;

		int tweenerListCount = 0;
		int queueIndex = 0;
		int tweenerIndex = 0;
		
		bool reverse = false;
		
		int ddId = 0;
		bool hideOnEnd = false;

		#region first set up, init tweeners

		m_tmpTweener = null;
		queueIndex = tweenerCount - 1;

		for (; queueIndex >= 0; queueIndex--)
		{
			if (queue[queueIndex] == null)
			{
				continue;
			}
			tweenerList = queue[queueIndex].getTweenerList(m_container);

			if (tweenerList == null)
			{
				continue;
			}

			if (tweenerList.Count <= 0)
			{
				continue;
			}

			tmpList = new List<UITweenerWrapper>();

			tweenerListCount = tweenerList.Count;
			reverse = queue[queueIndex].getReverse();
			tweenerIndex = tweenerListCount - 1;
			
			for (; tweenerIndex >= 0; tweenerIndex--)
			{
				m_tmpTweener = tweenerList[tweenerIndex];

				if (m_tmpTweener == null)
				{
					continue;
				}

				ddId = queue[queueIndex].getTweenerDataId(m_tmpTweener.id);
				
				// The skip-if-hidden flag depends on both the tweener and the queue type.
				bool skipIfHiden = queue[queueIndex].getTweenerSkipIfHiden(m_tmpTweener.id, m_queue.getType());

				if (canTween(m_queue.getType(), m_tmpTweener, ddId, skipIfHiden))
				{
					if (m_tmpTweener.hasScroll())
					{
						m_hasScroll = true;
					}

					// Inserting at the front while iterating backwards keeps the tweeners in list
					// order.
					tmpList.Insert(0, m_tmpTweener);
				}
				else
				{
					m_tmpTweener.hide();

					if (!m_currentIgnoreTweenerList.Contains(m_tmpTweener))
					{
						m_currentIgnoreTweenerList.Add(m_tmpTweener);
					}

					continue;
				}
				
				hideOnEnd = queue[queueIndex].getTweenerHideOnEnd(m_tmpTweener.id);
				
				// Only non-negative queue types allow an end-state hide; needHide can still
				// request one for any type.
				resetTween(m_tmpTweener, ddId, reverse, hideOnEnd, (m_queue.getType() >= 0));
				
				m_tmpTweener.switchReverse(reverse);
			}

			// This tests the source list, not tmpList, so a step whose tweeners were all rejected
			// is kept as an empty step. playCurrent then passes it through playNext, which still
			// sends its step notification.
			if (tweenerList.Count <= 0)
			{
				continue;
			}

			m_currentQueueList.Insert(0, tmpList);
			m_currentQueue.Insert(0, queue[queueIndex]);
		}

		#endregion
		
		
		
		// No step survived, so the run completes without touching the UI lock or the timer.
		if (m_currentQueueList.Count <= 0)
		{
			complete();
			return;
		}

		m_stepTime = 0f;
		
		if (m_lockScreenEvent)
		{
			if (m_param == null || !m_param.ignoreUILock)
			{
				UIRootWrapper.instance.disableGlobalEvent(this);
			}
		}
		
		// Each skipCurrent call ends with playNext, which advances m_currentIndex by one, so the
		// loop runs once per step. Everything then finishes synchronously and the timer is never
		// registered.
		if (m_skip)
		{
			while(m_currentIndex < m_currentQueueList.Count)
			{
				skipCurrent();
			}
			
			complete();
		}
		else
		{
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
		}
	}
	
	/// <summary>
	/// Both branches apply the same visibility checks when skipIfHiden is set: the object must be
	/// active itself and in the hierarchy, and any bound UI wrapper must be really visible. Only
	/// non-negative queue types also look up the tweener data and apply the compare filter and
	/// dynamic properties. With no data, or for a negative type that passes the checks, the result
	/// is true.
	/// </summary>
	protected bool canTween(
		int queueType
		, UITweenerWrapper tweener
		, int dataId
		, bool skipIfHiden
		)
	{
		if (queueType < 0)
		{
			if (skipIfHiden)
			{
				if (!tweener.gameObject.activeSelf)
				{
					return false;
				}
				
				if (!tweener.gameObject.activeInHierarchy)
				{
					return false;
				}
				
				var uiWrapper = tweener.getBindUIWrapper();
				
				if (uiWrapper != null)
				{
					if (!uiWrapper.getRealVisible())
					{
						return false;
					}
				}
			}
		}
		else
		{
			if (skipIfHiden)
			{
				if (!tweener.gameObject.activeSelf)
				{
					return false;
				}
				
				if (!tweener.gameObject.activeInHierarchy)
				{
					return false;
				}
				
				var uiWrapper = tweener.getBindUIWrapper();
				
				if (uiWrapper != null)
				{
					if (!uiWrapper.getRealVisible())
					{
						return false;
					}
				}
			}
			
			var tData = tweener.getTweenerData(dataId);
			
			if (tData != null)
			{
				var isCompareMatch = true;
				
				// Without params, or with ignoreCompares set, or with no compare keys, the data
				// counts as matching and its dynamic properties are applied.
				if (m_param != null && !m_param.ignoreCompares
				    && m_param.compareKeys.Count > 0)
				{
					isCompareMatch = compareMatchOrNot(tData);
				}

				if (isCompareMatch)
				{
					setDynamicProperties(tData, tweener.gameObject);
				}
				
				return isCompareMatch;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Data with CompareType.None always matches. Otherwise its compareKey must be in
	/// m_param.compareKeys, and the value at the same index of compareValues is tested. A missing
	/// value or a compare type not handled below gives false. For example, with keys ["lv"], values
	/// [5] and ValueIntBetween 3..7, the test 5 &gt;= 3 &amp;&amp; 5 &lt;= 7 gives true.
	/// </summary>
	protected bool compareMatchOrNot(UITweenerWrapperData data)
	{
		var ret = true;

		if (data.compareType != UITweenerDefine.CompareType.None)
		{
			var keyIndex = m_param.compareKeys.IndexOf(data.compareKey);
			
			if (keyIndex == -1)
			{
				return false;
			}
			
			ret = false;
			
			if (keyIndex < m_param.compareValues.Count)
			{
				switch (data.compareType)
				{
				case UITweenerDefine.CompareType.ValueStringEqual:
					ret = m_param.compareValues[keyIndex].ToString().Equals(data.compareValue);
					break;
				case UITweenerDefine.CompareType.ValueIntLessThan:
					// An unboxing cast, so the value must be a boxed int; any other boxed type
					// throws InvalidCastException.
					ret = (int)m_param.compareValues[keyIndex] < data.compareIntValue;
					break;
				case UITweenerDefine.CompareType.ValueIntLessThanOrEqual:
					ret = (int)m_param.compareValues[keyIndex] <= data.compareIntValue;
					break;
				case UITweenerDefine.CompareType.ValueIntGreaterThan:
					ret = (int)m_param.compareValues[keyIndex] > data.compareIntValue;
					break;
				case UITweenerDefine.CompareType.ValueIntGreaterThanOrEqual:
					ret = (int)m_param.compareValues[keyIndex] >= data.compareIntValue;
					break;
				case UITweenerDefine.CompareType.ValueIntBetween:
					ret = (int)m_param.compareValues[keyIndex] >= data.compareIntValue &&
						(int)m_param.compareValues[keyIndex] <= data.compareIntValueEx;
					break;
				case UITweenerDefine.CompareType.ValueStringListContains:
					// Accepts either a List<string> or a List<int>; ints are compared through
					// their ToString text.
					var strValues = m_param.compareValues[keyIndex] as List<string>;
					
					if (strValues != null)
					{
						ret = strValues.Contains(data.compareValue);
					}
					else
					{
						ret = false;

						var intValues = m_param.compareValues[keyIndex] as List<int>;
						
						if (intValues != null)
						{
							for (int list_i = 0, list_l = intValues.Count; list_i < list_l; list_i++)
							{
								if (intValues[list_i].ToString().Equals(data.compareValue))
								{
									ret = true;
									break;
								}
							}
						}
					}
					
					break;
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// When the data enables it, overwrites the tweener data's fields with the values stored under
	/// its dynamicKey in m_param.tweenerProperties. The changes stay on the data object. Each cast
	/// is an unboxing, so a value must be boxed as exactly the target type; for example a boxed int
	/// under "pps" throws. "ogp" and "olp" move the target GameObject itself, and both "bn" and
	/// "bsi" write behaviorId.
	/// </summary>
	protected void setDynamicProperties(UITweenerWrapperData data, GameObject target)
	{
		if (data.enableDynamicProperties)
		{
			if (m_param.tweenerProperties != null && m_param.tweenerProperties.ContainsKey(data.dynamicKey))
			{
				var properties = m_param.tweenerProperties[data.dynamicKey];

				foreach (var key in properties.Keys)
				{
					switch (key)
					{
					case "ps":
						data.positionFrom = (Vector3)properties[key];
						break;
					case "pe":
						data.positionTo = (Vector3)properties[key];
						break;
					case "ss":
						data.scaleFrom = (Vector3)properties[key];
						break;
					case "se":
						data.scaleTo = (Vector3)properties[key];
						break;
					case "rs":
						data.rotationFrom = (Vector3)properties[key];
						break;
					case "re":
						data.rotationTo = (Vector3)properties[key];
						break;
					case "sss":
						data.sizeFrom = (Vector2)properties[key];
						break;
					case "sse":
						data.sizeTo = (Vector2)properties[key];
						break;
					case "pps":
						data.percentFrom = (float)properties[key];
						break;
					case "ppe":
						data.percentTo = (float)properties[key];
						break;
					case "ppr":
						data.percentRound = (int)properties[key];
						break;
					case "ogp":
						target.transform.position = (Vector3)properties[key];
						break;
					case "olp":
						target.transform.localPosition = (Vector3)properties[key];
						break;
					case "bn":
						data.behaviorId = (int)properties[key];
						break;
					case "bat":
						data.behaviorActionType = (UITweenerDefine.ActionType)((int)properties[key]);
						break;
					case "bsi":
						data.behaviorId = (int)properties[key];
						break;
					case "nums_d":
						data.numberFrom = (int)properties[key];
						break;
					case "nume_d":
						data.numberTo = (int)properties[key];
						break;
					default:
						// Any other key is passed through an as-cast, so a value of the wrong type
						// arrives as null.
						data.setDynamicProperty(key, properties[key] as UITweenerDefine.TweenerDynamicProperty);
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Selects the data through m_tmpTweener, resets the state for the direction, and sorts the
	/// tweener into the end-hide lists. A tweener already in the do-not-hide list is left as is.
	/// One already in the need-hide list can still be added to the do-not-hide list by a later
	/// step, and it is still hidden in complete.
	/// </summary>
	protected void resetTween(
		UITweenerWrapper tweener
		, int dataId
		, bool reverse
		, bool needHide
		, bool canHide
		)
	{
		m_tmpTweener.useTweenerData(dataId);
		
		var endHide = tweener.resetTweenerState(reverse);
		
		if (!m_currentDoNotNeedHideTweenerList.Contains(tweener))
		{
			tweener.switchEndHide(endHide);
			
			if ((canHide && tweener.isEndHide()) || needHide)
			{
				if (!m_currentNeedHideTweenerList.Contains(tweener))
				{
					m_currentNeedHideTweenerList.Add(tweener);
				}
			}
			else
			{
				m_currentDoNotNeedHideTweenerList.Add(tweener);
			}
		}
		
		// hideOnStart tweeners are hidden right after the reset, before their step plays.
		if (tweener.hideOnStart)
		{
			tweener.hide();
		}
	}
	
	/// <summary>
	/// Only one of these stages runs per tick: the params delay, then m_delay, then step progress.
	/// A step takes at least two ticks after it starts: for a step whose tweeners all finish at
	/// once, tick 1 runs playCurrent and empties the list, tick 2 runs playNext, and tick 3 starts
	/// the next step.
	/// </summary>
	protected void update(float deltaTime)
	{
		if (m_param != null && m_param.delaySecs > 0f)
		{
			m_param.delaySecs -= deltaTime;

			return;
		}
		
		if (m_delay > 0f)
		{
			m_delay -= deltaTime;
			
			return;
		}
		
		if (m_currentList != null)
		{
			if (m_currentList.Count <= 0)
			{
				playNext();
			}
			else
			{
				// Role behaviors are polled rather than called back. A behavior counts as finished
				// when the hook now plays a different behavior than the tweener's, or when its
				// progress reaches 1.
				if (m_currentRoleHook != null && m_currentRoleHook.isRoleBehaviorPlaying())
				{
					var tweener = m_currentRoleHook.getParam() as UITweenerWrapper;

					if (tweener != null)
					{
						var can = false;
						
						if (m_currentRoleHook.getRoleBehavior().Equals(tweener.getCurrentBehaviorId()))
						{
							if (m_currentRoleHook.getRoleBehaviorProgress() >= 1f)
							{
								can = true;
							}
						}
						else
						{
							can = true;
						}
						
						if (can)
						{
							tweener.isBehaviorEnd = true;
							
							processTweenerComplete(tweener);
							
							// Clearing the hook's param and the field stops this tweener from
							// being polled again.
							m_currentRoleHook.setParam(null);
							
							m_currentRoleHook = null;
						}
					}
				}
			}
		}
		else
		{
			playCurrent();
		}
	}
	
	/// <summary>
	/// Starts the step at m_currentIndex, or completes when past the last step. An empty step is
	/// passed through playNext. In a run with scroll tweeners, a step waits while any of its
	/// tweeners reports a scroll block: m_currentList is set back to null, so the next tick tries
	/// again. The list is walked back to front, so RemoveAt and any synchronous removal by
	/// onTweenerComplete only shift entries already visited.
	/// </summary>
	protected void playCurrent()
	{
		if (m_currentIndex >= m_currentQueueList.Count)
		{
			complete();
			
			return;
		}
		
		m_currentList = m_currentQueueList[m_currentIndex];
		
		if (m_currentList == null || m_currentList.Count <= 0)
		{
			playNext();
			
			return;
		}

		// Resetting the step time here means the optional notification times count from the start
		// of this step.
		m_stepTime = 0f;

		m_currentOptionalNotificationList = m_currentQueue[m_currentIndex].getOptionalNotifications();

		var canTweenList = false;
		var ddId = 0;
		var i = 0;
		var tweenerCount = m_currentList.Count;
		
		if (m_hasScroll)
		{
			i = tweenerCount - 1;
			
			for (; i >= 0; i--)
			{
				m_tmpTweener = m_currentList[i];

				m_tmpTweener.resetTweenerShow();

				if (m_tmpTweener.hasScrollBlock())
				{
					canTweenList = true;
				}
			}

			if (canTweenList)
			{
				m_currentList = null;
				return;
			}
		}

		m_currentRoleHook = null;

		var needFinish = true;
		var reverse = m_currentQueue[m_currentIndex].getReverse();

		i = tweenerCount - 1;

		for (; i >= 0; i--)
		{
			m_tmpTweener = m_currentList[i];

			m_tmpTweener.resetTweenerShow();
			
			ddId = m_currentQueue[m_currentIndex].getTweenerDataId(m_tmpTweener.id);
			m_tmpTweener.useTweenerData(ddId);
			m_tmpTweener.resetTweenerState(reverse);
			m_tmpTweener.switchReverse(reverse);
			
			needFinish = m_currentQueue[m_currentIndex].getTweenerNeedFinish(m_tmpTweener.id);

			// Tweeners whose step does not need them to finish are removed before they start, so
			// the step does not wait for them.
			if (!needFinish)
			{
				m_currentList.RemoveAt(i);
			}
			
			playTweener(m_tmpTweener, needFinish);
		}
	}

	/// <summary>
	/// The skip version of playCurrent: the same resets, but tweens are driven through skipTweener
	/// and playNext is always called, so each call consumes exactly one step. A step with a scroll
	/// block is passed over without running its tweeners. Its optional notifications are loaded but
	/// then cleared by playNext, so none are sent while skipping.
	/// </summary>
	protected void skipCurrent()
	{
		if (m_currentIndex >= m_currentQueueList.Count)
		{
			return;
		}
		
		m_currentList = m_currentQueueList[m_currentIndex];

		if (m_currentList != null && m_currentList.Count > 0)
		{
			m_stepTime = 0f;
			
			m_currentOptionalNotificationList = m_currentQueue[m_currentIndex].getOptionalNotifications();
			
			var canTweenList = false;
			var ddId = 0;
			var i = 0;
			var tweenerCount = m_currentList.Count;
			
			if (m_hasScroll)
			{
				i = tweenerCount - 1;
				
				for (; i >= 0; i--)
				{
					m_tmpTweener = m_currentList[i];

					m_tmpTweener.resetTweenerShow();

					if (m_tmpTweener.hasScrollBlock())
					{
						canTweenList = true;
					}
				}
				
				if (canTweenList)
				{
					m_currentList = null;
				}
			}

			if (m_currentList != null)
			{
				var needFinish = true;
				var reverse = m_currentQueue[m_currentIndex].getReverse();

				i = tweenerCount - 1;
				
				for (; i >= 0; i--)
				{
					m_tmpTweener = m_currentList[i];

					m_tmpTweener.resetTweenerShow();
					
					ddId = m_currentQueue[m_currentIndex].getTweenerDataId(m_tmpTweener.id);
					m_tmpTweener.useTweenerData(ddId);
					m_tmpTweener.resetTweenerState(reverse);
					m_tmpTweener.switchReverse(reverse);
					
					needFinish = m_currentQueue[m_currentIndex].getTweenerNeedFinish(m_tmpTweener.id);
					
					if (!needFinish)
					{
						m_currentList.RemoveAt(i);
					}
					
					skipTweener(m_tmpTweener);
				}
			}
		}
		
		playNext();
	}

	/// <summary>
	/// Called when a label or number animation ends; param is the tweener given when the animation
	/// started.
	/// </summary>
	protected void onUIDynamicNumberPlayOver(object o, object param)
	{
		var tweener = param as UITweenerWrapper;

		if( null != tweener)
		{
			tweener.isNumberEnd = true;
			
			processTweenerComplete(tweener);
		}
	}

	/// <summary>
	/// Marks which end signals this tweener must wait for, then starts its tween, number animation,
	/// effect and role behavior. Any part that is not used or cannot start is marked ended at once.
	/// The final processTweenerComplete handles the case where every part ended synchronously.
	/// </summary>
	protected void playTweener(UITweenerWrapper tweener, bool needFinish = true)
	{
		tweener.waitForTweenEnd = true;
		tweener.waitForEffectEnd = tweener.tweenWithParticle || tweener.tweenWithAnimation;
		tweener.waitForBehaviorEnd = tweener.tweenWithBehavior;
		tweener.waitForNumberEnd = tweener.enableNumberMove;
		
		tweener.isTweenEnd = false;
		tweener.isEffectEnd = false;
		tweener.isBehaviorEnd = false;
		tweener.isNumberEnd = false;
		
		var isAudioTweenOnly = tweener.isAudioTweenOnly();
		
		// No tween callback is registered for audio-only tweeners or when needFinish is false. The
		// latter was already removed from m_currentList, so its isTweenEnd staying false does not
		// hold up the step.
		var ret = UITweenHelper.instance.tryStartTween(
			tweener.gameObject
			, tweener.createTweenData(tweener.isReverseNow())
			, tweener
			, (isAudioTweenOnly ? null : (needFinish ? this : null))
			, null
			, tweener.isReverseNow()
			, UITweenDefines.RecycleType.Dont
			, false
			, false
			);

		// A tween that does not start, or one that is audio only, counts as ended at once.
		if (!ret)
		{
			tweener.isTweenEnd = true;
		}
		else if (isAudioTweenOnly)
		{
			tweener.isTweenEnd = true;
		}
		if(tweener.waitForNumberEnd)
		{
			UITweenData numberData = tweener.getNumberTweenData();
			if(null != numberData)
			{
				UILabelWrapper label = tweener.getBindUILabelWrapper();

				if(null != label)
				{
					var to = 0;
					// The number animation runs only when the label's current text parses as an
					// int; otherwise the number part counts as ended.
					if (int.TryParse(label.getText(), out to))
					{
						label.setDynamicNum(
							numberData.getIntFrom()
							, numberData.getIntTo()
							, numberData.duration
							, numberData.delay
							, onUIDynamicNumberPlayOver
							, tweener
							, tweener.playNumberAudio
						);
					}
					else
					{
						tweener.isNumberEnd = true;
					}
				}
				else
				{
					var number = tweener.getBindNumberWrapper() as CyviDor.AnimationNumberWrapper;
					if(null != number)
					{
						number.setNum(
							numberData.getIntFrom()
							, numberData.getIntTo()
							, numberData.duration
							, numberData.delay
							, onUIDynamicNumberPlayOver
							, tweener
							, tweener.playNumberAudio
						);
					}
					else
					{
						tweener.isNumberEnd = true;
					}
				}
			}
			else
			{
				tweener.isNumberEnd = true;
			}
		}

		if (tweener.waitForEffectEnd)
		{
			var effect = tweener.getBindEffectHookWrapper();

			if (effect != null)
			{
				effect.setParam(tweener);

				var animName = string.Empty;
				var ignoreModelDelay = false;
				var particleDuration = 0f;

				if (tweener.tweenWithAnimation)
				{
					animName = tweener.getCurrentAnimationName();
				}

				if (tweener.tweenWithParticle)
				{
					ignoreModelDelay = tweener.getIgnoreParticleDelay();
					particleDuration = effect.getMaxParticleDuration();
				}

				// Without needFinish the effect plays with no callback and counts as ended.
				if (needFinish)
				{
					if (tweener.configEffectDuration)
					{
						effect.play(tweener.effectDuration, animName, onEffectComplete, ignoreModelDelay);
					}
					else
					{
						effect.play(animName, onEffectComplete, ignoreModelDelay, particleDuration);
					}
				}
				else
				{
					tweener.isEffectEnd = true;
					
					if (tweener.configEffectDuration)
					{
						effect.play(tweener.effectDuration, animName, null, ignoreModelDelay);
					}
					else
					{
						effect.play(animName, null, ignoreModelDelay);
					}
				}

				// The effect counts as ended at once, and onEffectComplete replays it each time it
				// ends, so it loops while the tweener waits only on its other parts.
				if (tweener.playUntilMoveEnd)
				{
					tweener.isEffectEnd = true;
				}

			}
			else
			{
				tweener.isEffectEnd = true;
			}
		}
		else
		{
			tweener.isEffectEnd = true;
		}
		
		if (tweener.waitForBehaviorEnd)
		{
			var behavior = tweener.getBindRenderHookWrapper() as UIRoleRenderHookWrapper;

			if (behavior != null)
			{
				// ActionType.None is watched by polling in update. Attack and BeAttack run fight
				// actions that report back through onActionCompleted, with the tweener stored
				// under the "tweener" user object. Any other type counts as ended.
				if (tweener.behaviorActionType == UITweenerDefine.ActionType.None)
				{
					behavior.setParam(tweener);
					
					behavior.playRoleBehavior(tweener.getCurrentBehaviorId(), true);
					
					m_currentRoleHook = behavior;
				}
				else if (tweener.behaviorActionType == UITweenerDefine.ActionType.Attack)
				{
					var skill = new AttackAction();
					
					skill.m_skillIDList.Add(tweener.getCurrentBehaviorId());
					skill.addUserObject("tweener", tweener);
					skill.setActionEventListener(this);
					
					behavior.doRoleAction(skill);
				}
				else if (tweener.behaviorActionType == UITweenerDefine.ActionType.BeAttack)
				{
					var skill = new BeAttackAction();

					skill.beAttackState = (uint)tweener.getCurrentBehaviorId();
					skill.addUserObject("tweener", tweener);
					skill.setActionEventListener(this);
					
					behavior.doRoleAction(skill);
				}
				else
				{
					tweener.isBehaviorEnd = true;
				}
			}
			else
			{
				tweener.isBehaviorEnd = true;
			}
		}

		processTweenerComplete(tweener);
	}

	/// <summary>
	/// Clears every wait flag, so processTweenerComplete would treat the tweener as finished. It
	/// starts the tween with no listener and with true in the argument that playTweener passes as
	/// false. Number animations run with zero duration and zero delay. Unlike playTweener, a label
	/// whose text is not an int gets no number update.
	/// </summary>
	protected void skipTweener(UITweenerWrapper tweener)
	{
		tweener.waitForTweenEnd = false;
		tweener.waitForEffectEnd = false;
		tweener.waitForBehaviorEnd = false;
		tweener.waitForNumberEnd = false;
		
		tweener.isTweenEnd = false;
		tweener.isEffectEnd = false;
		tweener.isBehaviorEnd = false;
		tweener.isNumberEnd = false;

		UITweenHelper.instance.tryStartTween(
			tweener.gameObject
			, tweener.createTweenData(tweener.isReverseNow())
			, tweener
			, null
			, null
			, tweener.isReverseNow()
			, UITweenDefines.RecycleType.Dont
			, true
			, false
			);
		
		UITweenData numberData = tweener.getNumberTweenData();
		if(null != numberData)
		{
			UILabelWrapper label = tweener.getBindUILabelWrapper();
			
			if(null != label)
			{
				var to = 0;
				if (int.TryParse(label.getText(), out to))
				{
					label.setDynamicNum(
						numberData.getIntFrom()
						, numberData.getIntTo()
						, 0f
						, 0f
						, onUIDynamicNumberPlayOver
						, tweener
						, tweener.playNumberAudio
						);
				}
			}
			else
			{
				var number = tweener.getBindNumberWrapper() as CyviDor.AnimationNumberWrapper;
				if(null != number)
				{
					number.setNum(
						numberData.getIntFrom()
						, numberData.getIntTo()
						, 0f
						, 0f
						, onUIDynamicNumberPlayOver
						, tweener
						, tweener.playNumberAudio);
				}
			}
		}
	}

	/// <summary>
	/// A tweener is finished when every part it waits for has ended; parts it does not wait for are
	/// ignored. For example, with waitForTweenEnd and waitForEffectEnd set and only isTweenEnd
	/// true, nothing happens until onEffectComplete sets isEffectEnd. Repeat calls are harmless
	/// because onTweenerComplete only removes a tweener that is still present.
	/// </summary>
	protected void processTweenerComplete(UITweenerWrapper tweener)
	{
		var complete = true;
		
		if (tweener.waitForTweenEnd && !tweener.isTweenEnd)
		{
			complete = false;
		}
		
		if (tweener.waitForEffectEnd && !tweener.isEffectEnd)
		{
			complete = false;
		}
		
		if (tweener.waitForBehaviorEnd && !tweener.isBehaviorEnd)
		{
			complete = false;
		}
		if (tweener.waitForNumberEnd && !tweener.isNumberEnd)
		{
			complete = false;
		}
		
		if (complete)
		{
			onTweenerComplete(tweener);
		}
	}

	#endregion
			
	#region effect listener

	protected void onEffectComplete(UIAbstractEffectHookWrapper wrapper)
	{
		var tweener = wrapper.getParam() as UITweenerWrapper;
		
		if (tweener != null)
		{
			// A looping effect is restarted with the same callback, so it keeps playing and never
			// marks the effect as ended here.
			if (tweener.playUntilMoveEnd)
			{
				wrapper.replay(onEffectComplete);
			}
			else
			{
				tweener.isEffectEnd = true;
				processTweenerComplete(tweener);
			}
		}
	}
	
	#endregion

	#region handling

	/// <summary>
	/// Removing the tweener is what lets update see the step as done. Callbacks arriving when
	/// m_currentList is null, or for a tweener of another step, change nothing.
	/// </summary>
	protected void onTweenerComplete(UITweenerWrapper tweener)
	{
		if (tweener != null && m_currentList != null && m_currentList.Contains(tweener))
		{
			m_currentList.Remove(tweener);
		}
	}

	/// <summary>
	/// The step notification for the step that just ended is sent before the index advances.
	/// Clearing m_currentList makes the next update call playCurrent for the following step.
	/// </summary>
	protected void playNext()
	{
		notifyStep();

		m_stepTime = 0f;

		m_currentIndex++;
		m_currentList = null;
		m_currentOptionalNotificationList = null;
	}

	/// <summary>
	/// Looks up the step's notification and audio by m_currentIndex; an index out of range or an
	/// empty entry sends nothing. With params, the notification carries
	/// getStaticStepEndNotificationParam for that index.
	/// </summary>
	protected void notifyStep()
	{
		if (m_stepNotifications != null)
		{
			var notificationName = (m_currentIndex >= 0 && m_currentIndex < m_stepNotifications.Count
				? m_stepNotifications[m_currentIndex] : string.Empty);

			if (!string.IsNullOrEmpty(notificationName))
			{
				if (m_param != null)
				{
					ApplicationFacade.getInstance().SendNotification(
						notificationName
						, m_param.getStaticStepEndNotificationParam(m_currentIndex)
					);
				}
				else
				{
					ApplicationFacade.getInstance().SendNotification(notificationName);
				}
			}
		}

		if (m_stepAudios != null)
		{
			var audioName = (m_currentIndex >= 0 && m_currentIndex < m_stepAudios.Count
				? m_stepAudios[m_currentIndex] : string.Empty);

			if (!string.IsNullOrEmpty(audioName))
			{
				ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audioName);
			}
		}
	}

	/// <summary>
	/// Runs once per run, guarded by m_isPlaying. Ignored tweeners are first put into their
	/// completed state, then need-hide tweeners are hidden, and then the lists are cleared. Next
	/// the UI is unlocked, the dynamic end notification goes out before the static one, and the
	/// listener is told last. By then m_isPlaying is false, so the listener can call play again.
	/// </summary>
	protected void complete()
	{
		if (!m_isPlaying)
		{
			return;
		}
		
		m_isPlaying = false;

		GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		
		var i = 0;
		var l = 0;
		
		if (m_currentIgnoreTweenerList.Count > 0)
		{
			for (i = 0, l = m_currentIgnoreTweenerList.Count; i < l; i++)
			{
				m_currentIgnoreTweenerList[i].completeTweenerState(m_currentIgnoreTweenerList[i].isReverseNow());
			}
		}

		if (m_currentNeedHideTweenerList.Count > 0)
		{
			for (i = 0, l = m_currentNeedHideTweenerList.Count; i < l; i++)
			{
				m_currentNeedHideTweenerList[i].hide();
			}
		}
		
		m_currentIgnoreTweenerList.Clear();
		m_currentDoNotNeedHideTweenerList.Clear();
		m_currentNeedHideTweenerList.Clear();

		if (m_lockScreenEvent)
		{
			if (m_param == null || !m_param.ignoreUILock)
			{
				if (UIRootWrapper.instance != null)
				{
					UIRootWrapper.instance.enableGlobalEvent(this);
				}
			}
		}
		
		if (m_param != null && !string.IsNullOrEmpty(m_param.dynamicEndNotification))
		{
			ApplicationFacade.getInstance().SendNotification(m_param.dynamicEndNotification,
			                                                 m_param.dynamicEndNotificationParam);
		}
		
		if (!string.IsNullOrEmpty(m_endNotification))
		{
			ApplicationFacade.getInstance().SendNotification(m_endNotification, (m_param == null ? null : m_param.staticEndNotificationParam));
		}

		if (m_listener != null)
		{
			m_listener.onUITweenerWrapperQueueComplete(this, (m_param == null ? null : m_param.publicParam));
		}
	}

	#endregion

	#region public

	public void setKey(string value)
	{
		m_key = value;
	}

	public string getKey()
	{
		return m_key;
	}

	/// <summary>
	/// Returns -1 when no queue is set.
	/// </summary>
	public int getQueueId()
	{
		if (m_queue != null)
		{
			return m_queue.getQueueID();
		}

		return -1;
	}

	#endregion

	#region hooks

	/// <summary>
	/// Sends each optional notification whose time has been reached by the step time, then removes
	/// it so it fires only once. The i-- and l-- keep the loop aligned after RemoveAt. For example,
	/// with times [0.5, 1.0] and a step time of 0.6, the first is sent and removed; the second goes
	/// out once the step time reaches 1.0.
	/// </summary>
	protected void processOptionalNotifications(float currentTime)
	{
		if (m_currentOptionalNotificationList == null)
		{
			return;
		}

		if (m_currentOptionalNotificationList.Count <= 0)
		{
			return;
		}

		for (int i = 0, l = m_currentOptionalNotificationList.Count; i < l; i++)
		{
			if (m_currentOptionalNotificationList[i].time <= currentTime)
			{
				ApplicationFacade.getInstance().SendNotification(
					m_currentOptionalNotificationList[i].notification
					, (m_param == null ? null : m_param.getStaticStepOptionalNotificationParam(m_currentIndex)));

				m_currentOptionalNotificationList.RemoveAt(i);
				i--;
				l--;
			}
		}
	}

	#endregion

	#region interface implementation

	#region IGlobalTimerLocalListener

	/// <summary>
	/// The step time is advanced before update, which may reset it when a step starts or advances.
	/// It also grows during delays.
	/// </summary>
	public  bool onGlobalTimerLocal(GlobalTimerParam param)
	{
		m_stepTime += param.deltaTime;

		update(param.deltaTime);

		processOptionalNotifications(m_stepTime);

		return false;
	}

	#endregion

	#region IUITweenWrapperEventListener
	
	/// <summary>
	/// getParam returns the tweener that playTweener passed to tryStartTween.
	/// </summary>
	public void onUITweenWrapperComplete(IUITweenWrapper tween)
	{
		var tweener = tween.getParam() as UITweenerWrapper;

		if (tweener != null)
		{
			tweener.isTweenEnd = true;
			processTweenerComplete(tweener);
		}
	}
	
	#endregion
	
	#region IFightActionEventListener

	/// <summary>
	/// The tweener comes from the "tweener" user object that playTweener attached to the Attack or
	/// BeAttack action.
	/// </summary>
	public void onActionCompleted(IFightPlayer player, IFightAction action = null)
	{
		var fightAction = action as BaseFightAction;
		var tweener = (fightAction == null ? null : fightAction.getUserObject("tweener") as UITweenerWrapper);

		if (tweener != null)
		{
			tweener.isBehaviorEnd = true;
			processTweenerComplete(tweener);
		}		
	}

	#endregion
	
	#endregion
}
