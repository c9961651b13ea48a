/*
 * Runs UI tweens for Unity objects. Callers pass a target GameObject plus tween data: a single
 * data item, a data queue, or a script string that a parser turns into a queue. The helper takes a
 * pooled wrapper, configures it, records it as the target's current tween, plays it and adds it to
 * an executing list. One shared instance registers with GlobalTimer while it has work. Each timer
 * event advances synced UITweeners and then the executing wrappers, deferring removals and
 * recycles until the pass ends. The apply methods jump a target straight to a tween's from or to
 * value.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;

/// <summary>
/// Registers itself as a GlobalTimer listener through listen(); onGlobalTimerEvent is where the
/// executing wrappers and synced UITweeners are advanced.
/// </summary>
public class UITweenHelper : ITrueUITweenController
	,IGlobalTimerEventListener
{
	#region const
	/// <summary>
	/// None of the separator, keyword and mark constants below is read by this class itself; they
	/// are public so other code can refer to them by name.
	/// </summary>
	public const char ORDER_SPLIT = '\n';
	public const char INNER_ORDER_SPLIT = '*';
	public const char ABREAST_SPLIT = '|';
	public const char VALUE_SPLIT = ',';
	public const string NAME_COMMON = "common";
	public const string NAME_BEHAVIOR = "behavior";
	public const string NAME_POSITION = "position";
	public const string NAME_ALPHA = "alpha";
	public const string NAME_SCALE = "scale";
	public const string NAME_ROTATION = "rotation";
	public const string NAME_PAUSE = "pause";
	public const string NAME_EVENT = "event";
	public const string NAME_POSITION_CURVE = "positioncurve";
	public const string NAME_POSITION_CIRCLE = "positioncircle";
	public const string NAME_SIZE = "size";
	public const string NAME_PERCENT = "percent";
	public const string NAME_POSITION_SPEED = "positionspeed";
	public const string NAME_GENERATE = "generate";
	public const string SELF_MARK = "{0}";
	public const string HOST_MARK_CONTENT = "host";
	public const string HOST_GROUND_MARK_CONTENT = "host_g";
	public const string GROUND_MARK_CONTENT = "ground";
	public const string AGENT_MARK_START = "{";
	public const string AGENT_MARK_END = "}";
	public const string AGENT_PARAM_SPLIT = "_";
	public const string GROUND_MARK_SIMPLE = "g";
	#endregion
	
	private static UITweenHelper m_instance = null;
	/// <summary>
	/// Lazily created on first access and shared from then on; all pools, maps and lists below
	/// belong to this one instance.
	/// </summary>
	public static UITweenHelper instance
	{
		get{
			if(m_instance == null)
			{
				m_instance = new UITweenHelper();
			}
			return m_instance;
		}
	}
	
	/// <summary>
	/// True while this helper is registered with GlobalTimer, so listen() and unlisten() each
	/// register or unregister at most once.
	/// </summary>
	private bool m_listening;
	/// <summary>
	/// Set only for the duration of one timer tick's update and removal phase; removeExecuteTween
	/// and recycleTweenWrapper check it to defer changes to the lists being walked.
	/// </summary>
	private bool m_executing;
	/// <summary>
	/// Maps each target to the wrapper most recently started on it by startTweenWithAgent; a second
	/// start on the same target overwrites the entry, while the earlier wrapper stays in the
	/// executing list.
	/// </summary>
	private Dictionary<GameObject, IUITweenWrapper> m_tweenGoMap = new Dictionary<GameObject, IUITweenWrapper>();
	/// <summary>
	/// Wrappers whose recycle was requested mid-tick, stored as object and cast back to
	/// IUITweenWrapper when drained after the tick.
	/// </summary>
	private BetterList<object> m_freeWaitList = new BetterList<object>();
	/// <summary>
	/// Pools of cleared wrappers by concrete type; requestTween and requestTweenQueue pop from the
	/// end, so the last recycled wrapper is reused first.
	/// </summary>
	private BetterList<UITweenWrapper> m_freeTweenWrapper = new BetterList<UITweenWrapper>();
	private BetterList<UITweenQueueWrapper> m_freeTweenQueueWrapper = new BetterList<UITweenQueueWrapper>();
	private List<IUITweenWrapper> m_executingList = new List<IUITweenWrapper>();
	/// <summary>
	/// Wrappers to drop from m_executingList once the current tick finishes; addExecuteTween takes
	/// a wrapper back out of here.
	/// </summary>
	private List<IUITweenWrapper> m_removeList = new List<IUITweenWrapper>();
	
	#region play
	public bool startTween(GameObject target, UITweenData tweenData,
				object param = null, IUITweenWrapperEventListener listener = null,
				bool reverse = false,
				UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto,
				bool skip = false)
	{
		// Single-data start with no agent lists; results and rules are those of
		// startTweenWithAgent.
		return startTweenWithAgent(target, tweenData, null, null, 
				param, listener,
				reverse, 
				recycleType, skip);
	}

	public bool startTweenWithAgent(GameObject target, UITweenData tweenData, 
				List<Transform> agentList = null, List<Transform> globalAgentList = null, 
				object param = null, IUITweenWrapperEventListener listener = null,
				bool reverse = false,
				UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto,
				bool skip = false)
	{
		// Returns false only for a null target or null data; any other input leads to a started
		// tween and a true result.
		if(target == null || tweenData == null)
		{
			return false;
		}
		
		// The wrapper comes already cleared from the pool or freshly built, so the setters below
		// fully define its state before play runs.
		UITweenWrapper tween = requestTween();
		tween.setTarget(target);
		tween.setAgentList(agentList);
		tween.setGlobalAgentList(globalAgentList);
		tween.setParam(param);
		tween.setTweenData(tweenData);
		tween.setListener(listener);
		tween.setRecycleType(recycleType);
		// Makes this wrapper the entry that stopTween and killTween by GameObject will find,
		// replacing any earlier one for the same target.
		initTweenGo(tween, target);
		tween.play(reverse, skip);
		// Adding also cancels a pending removal of this wrapper and starts timer listening if
		// needed.
		addExecuteTween(tween);
		return true;
	}

	public bool startTween(GameObject target, UITweenDataQueue tweenDataQueue,
				object param = null, IUITweenWrapperEventListener listener = null,
				IUITweenWrapperNotificationEventListener notiListener = null,
				bool reverse = false,
				UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto,
				bool skip = false)
	{
		return startTweenWithAgent(target, tweenDataQueue,
				null, null, 
				param, listener, notiListener,
				reverse, recycleType, skip);
	}

	/// <summary>
	/// Queue version of the start path. It also sets the notification listener, and play receives
	/// an extra true argument between reverse and skip.
	/// </summary>
	public bool startTweenWithAgent(GameObject target, UITweenDataQueue tweenDataQueue, 
				List<Transform> agentList = null, List<Transform> globalAgentList = null, 
				object param = null, IUITweenWrapperEventListener listener = null,
				IUITweenWrapperNotificationEventListener notiListener = null,
				bool reverse = false,
				UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto,
				bool skip = false)
	{
		if(target == null || tweenDataQueue == null)
		{
			return false;
		}
		
		UITweenQueueWrapper tween = requestTweenQueue();
		tween.setTarget(target);
		tween.setAgentList(agentList);
		tween.setGlobalAgentList(globalAgentList);
		tween.setParam(param);
		tween.setTweenDataQueue(tweenDataQueue);
		tween.setListener(listener);
		tween.setNotiListener(notiListener);
		tween.setRecycleType(recycleType);
		initTweenGo(tween, target);
		tween.play(reverse, true, skip);
		addExecuteTween(tween);
		return true;
	}

	public bool tryStartTween(GameObject target, IUITweenData tweenData,
				object param = null, IUITweenWrapperEventListener listener = null,
				IUITweenWrapperNotificationEventListener notiListener = null,
				bool reverse = false,
				UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto,
				bool skip = false,
				bool canPause = false)
	{
		return tryStartTweenWithAgent(target, tweenData,
				null, null, 
				param, listener, notiListener,
				reverse, recycleType, skip, canPause);
	}

	/// <summary>
	/// Dispatches on the runtime type of tweenData. Any other IUITweenData implementation returns
	/// false without starting anything. The single-data overload takes no notification listener, so
	/// notiListener only reaches queue tweens.
	/// </summary>
	public bool tryStartTweenWithAgent(GameObject target, IUITweenData tweenData,
				List<Transform> agentList = null, List<Transform> globalAgentList = null, 
				object param = null, IUITweenWrapperEventListener listener = null,
				IUITweenWrapperNotificationEventListener notiListener = null,
				bool reverse = false,
				UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto,
				bool skip = false,
				bool canPause = false)
	{
		if(tweenData is UITweenData)
		{
			return startTweenWithAgent(target, tweenData as UITweenData,
									agentList, globalAgentList,
									param, listener,
									reverse, recycleType, skip);
		}
		else if(tweenData is UITweenDataQueue)
		{
			return startTweenWithAgent(target, tweenData as UITweenDataQueue,
									agentList, globalAgentList,
									param, listener, notiListener,
									reverse, recycleType, skip);
		}
		return false;
	}

	public bool startTween(GameObject target, string tweenScript,
				GameObject extendTarget = null, List<Transform> agentList = null, 
				List<Transform> globalAgentList = null, bool worldSpace = false,
				bool ignoreTimeScale = false, 
				object param = null, IUITweenWrapperEventListener listener = null,
				IUITweenWrapperNotificationEventListener notiListener = null,
				bool reverse = false,
				UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto,
				bool skip = false,
				bool canPause = false)
	{
		// An empty or null script returns false before the parser is called; if parsing yields
		// null, startTweenWithAgent also returns false.
		if(target == null || string.IsNullOrEmpty(tweenScript))
		{
			return false;
		}

		// worldSpace, ignoreTimeScale, extendTarget and canPause are consumed by the parser while
		// building the queue, not by the wrapper.
		UITweenDataQueue tweenDataQueue = UITweenParser.instance.parseTweenScript(tweenScript, worldSpace, ignoreTimeScale, extendTarget, canPause);
		return startTweenWithAgent(target, tweenDataQueue, agentList, 
									globalAgentList, param, listener, notiListener,
									reverse, recycleType, skip);
	}

	public bool startComplexTween(GameObject target, string tweenScript, int varMapId,
				GameObject extendTarget = null, List<Transform> agentList = null, 
				List<Transform> globalAgentList = null, bool worldSpace = false,
				bool ignoreTimeScale = false, 
				object param = null, IUITweenWrapperEventListener listener = null,
				IUITweenWrapperNotificationEventListener notiListener = null,
				bool reverse = false,
				UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto,
				bool skip = false,
				bool canPause = false)
	{
		if(target == null || string.IsNullOrEmpty(tweenScript))
		{
			return false;
		}

		// Same flow as the plain script overload, but the advanced parser also receives varMapId
		// and a trailing false argument.
		UITweenDataQueue tweenDataQueue = UITweenAdvParser.instance.parseTweenScript(tweenScript, varMapId, worldSpace, ignoreTimeScale, extendTarget, canPause, false);
		return startTweenWithAgent(target, tweenDataQueue, agentList, 
									globalAgentList, param, listener, notiListener,
									reverse, recycleType, skip);
	}
	#endregion
	
	#region op
	/// <summary>
	/// Stops the target's current tween but leaves its map entry in place; the entry goes away when
	/// the wrapper is recycled or the target is killed.
	/// </summary>
	public void stopTween(GameObject target, bool notiComplete = false)
	{
		if(m_tweenGoMap.ContainsKey(target))
		{
			IUITweenWrapper existTween = m_tweenGoMap[target];
			existTween.stop();
			// With notiComplete, the listener hears completion after stop() and before the wrapper
			// leaves the executing list.
			if(notiComplete)
			{
				IUITweenWrapperEventListener listener = existTween.getListener();
				if(listener != null)
				{
					listener.onUITweenWrapperComplete(existTween);
				}
			}
			removeExecuteTween(existTween);
		}
	}
	
	public void completeTween(GameObject target)
	{
		// Completing is stopping with the completion notice forced on.
		stopTween(target, true);
	}
	
	public void killTween(GameObject target, bool notiComplete = false)
	{
		if(target == null)
		{
			return;
		}
		
		if(m_tweenGoMap.ContainsKey(target))
		{
			// 清除
			IUITweenWrapper existTween = m_tweenGoMap[target];
			// The entry is dropped before kill(), so a recycle during or after kill finds nothing
			// to unmap for this target.
			m_tweenGoMap.Remove(target);
			existTween.kill();
			if(notiComplete)
			{
				IUITweenWrapperEventListener listener = existTween.getListener();
				if(listener != null)
				{
					listener.onUITweenWrapperComplete(existTween);
				}
			}
			removeExecuteTween(existTween);
		}
	}
	
	/// <summary>
	/// Plays an existing wrapper without touching the target map, so a wrapper built by
	/// createTweenWrapper is never registered as the target's current tween.
	/// </summary>
	public void playTween(IUITweenWrapper tween, bool reverse = false, bool skip = false)
	{
		if(tween == null)
		{
			return;
		}
		
		tween.play(reverse, skip);
		addExecuteTween(tween);
	}
	
	public void replayTween(IUITweenWrapper tween, bool reverse = false, bool skip = false)
	{
		if(tween == null)
		{
			return;
		}

		// Stopping first means play always begins from a stopped wrapper, even if it was mid-run.
		tween.stop();
		tween.play(reverse, skip);
		addExecuteTween(tween);
	}
	
	/// <summary>
	/// Stops by wrapper and leaves any target map entry untouched, unlike killTween by GameObject.
	/// </summary>
	public void stopTween(IUITweenWrapper tween)
	{
		if(tween == null)
		{
			return;
		}
		
		tween.stop();
		removeExecuteTween(tween);
	}
	
	public void killTween(IUITweenWrapper tween)
	{
		if(tween == null)
		{
			return;
		}
		
		tween.kill();
		removeExecuteTween(tween);
	}
	#endregion
	
	#region recycle
	/// <summary>
	/// During a tick the wrapper is only queued, once, and handled after the tick. Otherwise it is
	/// unmapped if still current, cleared and pooled by concrete type. Types other than the two
	/// wrapper classes are cleared but not pooled. The Contains checks keep a wrapper from sitting
	/// in a pool twice and being handed out to two callers.
	/// </summary>
	public void recycleTweenWrapper(IUITweenWrapper tween)
	{
		if(m_executing)
		{
			if(!m_freeWaitList.Contains(tween))
			{
				m_freeWaitList.Add(tween);
			}
		}
		else
		{
			GameObject target = tween.getTarget();
			if(target != null)
			{
				// removeTweenGo only removes the entry if it still points at this wrapper, so a
				// newer tween on the same target keeps its entry.
				removeTweenGo(tween, target);
			}
			tween.clear();
			if(tween is UITweenWrapper)
			{
				if(!m_freeTweenWrapper.Contains(tween as UITweenWrapper))
				{
					m_freeTweenWrapper.Add(tween as UITweenWrapper);
				}
			}
			else if(tween is UITweenQueueWrapper)
			{
				if(!m_freeTweenQueueWrapper.Contains(tween as UITweenQueueWrapper))
				{
					m_freeTweenQueueWrapper.Add(tween as UITweenQueueWrapper);
				}
			}
		}
	}
	#endregion
	
	#region create
	/// <summary>
	/// Builds and configures a wrapper without registering, playing or scheduling it; the caller
	/// starts it with playTween. A non-null replacedTarget in the data takes precedence over
	/// target.
	/// </summary>
	public UITweenWrapper createTweenWrapper(GameObject target, UITweenData tweenData, 
					List<Transform> agentList = null, List<Transform> globalAgentList = null, 
					object param = null, IUITweenWrapperEventListener listener = null,
					UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto)
	{
		if(target == null || tweenData == null)
		{
			return null;
		}

		UITweenWrapper tween = requestTween();
		tween.setTarget(tweenData.replacedTarget != null ? tweenData.replacedTarget : target);
		tween.setAgentList(agentList);
		tween.setGlobalAgentList(globalAgentList);
		tween.setParam(param);
		tween.setTweenData(tweenData);
		tween.setListener(listener);
		tween.setRecycleType(recycleType);
		return tween;
	}

	/// <summary>
	/// Queue counterpart of createTweenWrapper; it does not consult a replaced target and sets no
	/// notification listener.
	/// </summary>
	public UITweenQueueWrapper createTweenQueueWrapper(GameObject target, UITweenDataQueue tweenDataQueue, 
					List<Transform> agentList = null, List<Transform> globalAgentList = null, 
					object param = null, IUITweenWrapperEventListener listener = null,
					UITweenDefines.RecycleType recycleType = UITweenDefines.RecycleType.Auto)
	{
		if(target == null || tweenDataQueue == null)
		{
			return null;
		}
		
		UITweenQueueWrapper tween = requestTweenQueue();
		tween.setTarget(target);
		tween.setAgentList(agentList);
		tween.setGlobalAgentList(globalAgentList);
		tween.setParam(param);
		tween.setTweenDataQueue(tweenDataQueue);
		tween.setListener(listener);
		tween.setRecycleType(recycleType);
		return tween;
	}

	public void createTweener(ref UITweener tween, GameObject target, UITweenData tweenData,
					List<Transform> agentList, List<Transform> globalAgentList, bool reverse)
	{
		// Passed by ref so UITweenCreator can fill in or replace the caller's tweener reference.
		UITweenCreator.instance.createTween(ref tween, target, tweenData, agentList, globalAgentList, reverse);
	}

	public void createPauseTweener(ref UITweener tween, GameObject target, UITweenData tweenData,
					float duration, bool reverse)
	{
		UITweenCreator.instance.createPauseTween(ref tween, target, tweenData, duration, reverse);
	}
	#endregion
	
	/// <summary>
	/// Pops the last pooled wrapper and clears it again before reuse; with an empty pool a new
	/// wrapper is constructed.
	/// </summary>
	protected UITweenWrapper requestTween()
	{
		UITweenWrapper tween = null;
		if(m_freeTweenWrapper.size > 0)
		{
			tween = m_freeTweenWrapper[m_freeTweenWrapper.size - 1];
			m_freeTweenWrapper.RemoveAt(m_freeTweenWrapper.size - 1);
			tween.clear();
		}
		else
		{
			tween = new UITweenWrapper();
		}
		return tween;
	}
	
	protected UITweenQueueWrapper requestTweenQueue()
	{
		UITweenQueueWrapper tween = null;
		if(m_freeTweenQueueWrapper.size > 0)
		{
			tween = m_freeTweenQueueWrapper[m_freeTweenQueueWrapper.size - 1];
			m_freeTweenQueueWrapper.RemoveAt(m_freeTweenQueueWrapper.size - 1);
			tween.clear();
		}
		else
		{
			tween = new UITweenQueueWrapper();
		}
		return tween;
	}
	
	/// <summary>
	/// Add-or-overwrite: after this call the target maps to the given wrapper whatever it mapped to
	/// before.
	/// </summary>
	protected void initTweenGo(IUITweenWrapper tween, GameObject target)
	{
		if(!m_tweenGoMap.ContainsKey(target))
		{
			m_tweenGoMap.Add(target, tween);
		}
		else
		{
			m_tweenGoMap[target] = tween;
		}
	}
	
	/// <summary>
	/// Example: A starts on a button, then B starts on the same button and overwrites the entry;
	/// recycling A now leaves B mapped, because the entry no longer equals A.
	/// </summary>
	protected void removeTweenGo(IUITweenWrapper tween, GameObject target)
	{
		if(m_tweenGoMap.ContainsKey(target) && m_tweenGoMap[target] == tween)
		{
			m_tweenGoMap.Remove(target);
		}
	}
	
	#region tween
	/// <summary>
	/// Search order on the target is UIWrapper, UISpriteWrapper, UILabelWrapper, then the two mesh
	/// wrapper types on the target and then in children, then UIRect on the target and then in
	/// children. The first match gets the alpha; with no match nothing changes.
	/// </summary>
	public void setTweenerAlpha(GameObject target, float alpha)
	{
		IUIWrapper gameUIWrapper = target.GetComponent<UIWrapper>();
		if(gameUIWrapper == null)
		{
			gameUIWrapper = target.GetComponent<UISpriteWrapper>();
		}
		if(gameUIWrapper == null)
		{
			gameUIWrapper = target.GetComponent<UILabelWrapper>();
		}
		
		if(gameUIWrapper != null)
		{
			gameUIWrapper.localAlpha = alpha;
		}
		else
		{
			IMeshUIWrapper meshUIWrapper = target.GetComponent<MeshUIWrapperBase>();
			if(meshUIWrapper == null)
			{
				meshUIWrapper = target.GetComponent<MeshUIWrapperContainer>();
			}
			if(meshUIWrapper == null)
			{
				meshUIWrapper = target.GetComponentInChildren<MeshUIWrapperBase>();
			}
			if(meshUIWrapper == null)
			{
				meshUIWrapper = target.GetComponentInChildren<MeshUIWrapperContainer>();
			}
			if(meshUIWrapper != null)
			{
				meshUIWrapper.localAlpha = alpha;
			}
			else
			{
				UIRect rect = target.GetComponent<UIRect>();
				if(rect == null)
				{
					rect = target.GetComponentInChildren<UIRect>();
				}
				if(rect != null)
				{
					rect.alpha = alpha;
				}
			}
		}
	}
	#endregion
	
	#region apply
	/// <summary>
	/// Jumps the target to the tween's start value. The per-axis from flags make a value relative
	/// to the current one when they are not None. Agent lists feed the offset computation. Audio
	/// does not use the target.
	/// </summary>
	public void applyTweenFromValue(GameObject target, UITweenData data,
					List<Transform> agentList, List<Transform> globalAgentList)
	{
		switch(data.type)
		{
		case UITweenData.TweenType.Position:
			if(target == null)
			{
				return;
			}
			
			// The offset starts at zero and applyTargetPosition fills it from the from flags and
			// indexes; the result is authored value plus offset, e.g. from (10,0,0) with offset
			// (100,50,0) gives (110,50,0).
			Vector3 fromOffsetV3 = Vector3.zero;
			UITweenCreator.instance.applyTargetPosition(data.fromCurrentX, data.fromCurrentY, data.fromCurrentZ,
													data.fromXIndex, data.fromYIndex, data.fromZIndex,
													target.transform, agentList, globalAgentList, data.worldSpace,
													ref fromOffsetV3);
			Vector3 positionFrom = data.getVectorFrom();
			// worldSpace decides whether the sum is written to the world position or to the local
			// position.
			if(data.worldSpace)
			{
				target.transform.position = positionFrom + fromOffsetV3;
			}
			else
			{
				target.transform.localPosition = positionFrom + fromOffsetV3;
			}
			break;
		case UITweenData.TweenType.Rotation:
			if(target == null)
			{
				return;
			}
			
			Vector3 offsetFromV3 = Vector3.zero;
			UITweenCreator.instance.applyTargetRotation(data.fromCurrentX, data.fromCurrentY, data.fromCurrentZ,
													data.fromXIndex, data.fromYIndex, data.fromZIndex,
													target.transform, agentList, globalAgentList,
													ref offsetFromV3);
			Vector3 rotationFrom = data.getVectorFrom();
			// Rotation is always written as local Euler angles, whatever worldSpace holds.
			target.transform.localEulerAngles = rotationFrom + offsetFromV3;
			break;
		case UITweenData.TweenType.Scale:
			if(target == null)
			{
				return;
			}
			
			Vector3 scaleOffsetFromV3 = Vector3.zero;
			UITweenCreator.instance.applyTargetScale(data.fromCurrentX, data.fromCurrentY, data.fromCurrentZ,
													data.fromXIndex, data.fromYIndex, data.fromZIndex,
													target.transform, agentList, globalAgentList,
													ref scaleOffsetFromV3);
			Vector3 scaleFrom = data.getVectorFrom();
			target.transform.localScale = scaleFrom + scaleOffsetFromV3;
			break;
		case UITweenData.TweenType.Alpha:
			if(target == null)
			{
				return;
			}
			
			// Same component lookup order as setTweenerAlpha, but each branch writes either a
			// relative or an absolute alpha depending on fromCurrentX.
			IUIWrapper gameUIWrapper = target.GetComponent<UIWrapper>();
			if(gameUIWrapper == null)
			{
				gameUIWrapper = target.GetComponent<UISpriteWrapper>();
			}
			if(gameUIWrapper == null)
			{
				gameUIWrapper = target.GetComponent<UILabelWrapper>();
			}
			
			if(gameUIWrapper != null)
			{
				// When fromCurrentX is not FIXED, the from value is added to the current alpha; for
				// example, 0.8 plus -0.3 gives 0.5.
				if(data.fromCurrentX != UITweenData.TweenFromType.None)
				{
					gameUIWrapper.localAlpha += data.getFloatFrom();
				}
				else
				{
					gameUIWrapper.localAlpha = data.getFloatFrom();
				}
			}
			else
			{
				IMeshUIWrapper meshUIWrapper = target.GetComponent<MeshUIWrapperBase>();
				if(meshUIWrapper == null)
				{
					meshUIWrapper = target.GetComponent<MeshUIWrapperContainer>();
				}
				if(meshUIWrapper == null)
				{
					meshUIWrapper = target.GetComponentInChildren<MeshUIWrapperBase>();
				}
				if(meshUIWrapper == null)
				{
					meshUIWrapper = target.GetComponentInChildren<MeshUIWrapperContainer>();
				}
				if(meshUIWrapper != null)
				{
					// Mesh wrappers follow the same relative-or-absolute rule as the wrappers
					// above.
					if(data.fromCurrentX != UITweenData.TweenFromType.None)
					{
						meshUIWrapper.localAlpha += data.getFloatFrom();
					}
					else
					{
						meshUIWrapper.localAlpha = data.getFloatFrom();
					}
				}
				else
				{
					UIRect rect = target.GetComponent<UIRect>();
					if(rect == null)
					{
						rect = target.GetComponentInChildren<UIRect>();
					}
					if(rect != null)
					{
						// UIRect is the last fallback and uses the same rule; if no candidate
						// component exists, alpha is left alone.
						if(data.fromCurrentX != UITweenData.TweenFromType.None)
						{
							rect.alpha += data.getFloatFrom();
						}
						else
						{
							rect.alpha = data.getFloatFrom();
						}
					}
				}
			}
			break;
		case UITweenData.TweenType.Size:
			if(target == null)
			{
				return;
			}
			
			IUIWrapper sizeGameUIWrapper = target.GetComponent<UIWrapper>();
			if(sizeGameUIWrapper == null)
			{
				sizeGameUIWrapper = target.GetComponent<UISpriteWrapper>();
			}
			if(sizeGameUIWrapper == null)
			{
				sizeGameUIWrapper = target.GetComponent<UILabelWrapper>();
			}
			
			if(sizeGameUIWrapper != null)
			{
				// Each axis is relative or absolute on its own, then truncated to int: from (20.7,
				// 50) with X relative on width 100 and Y None gives width 120 and height 50.
				Vector2 size = data.getVector2From();
				if(data.fromCurrentX != UITweenData.TweenFromType.None)
				{
					size.x += sizeGameUIWrapper.width;
				}
				if(data.fromCurrentY != UITweenData.TweenFromType.None)
				{
					size.y += sizeGameUIWrapper.height;
				}
				sizeGameUIWrapper.width = (int)size.x;
				sizeGameUIWrapper.height = (int)size.y;
			}
			else
			{
				// The widget fallback looks only at the target itself, not its children.
				UIWidget widget = target.GetComponent<UIWidget>();
				if(widget != null)
				{
					Vector2 size = data.getVector2From();
					if(data.fromCurrentX != UITweenData.TweenFromType.None)
					{
						size.x += widget.width;
					}
					if(data.fromCurrentY != UITweenData.TweenFromType.None)
					{
						size.y += widget.height;
					}
					widget.width = (int)size.x;
					widget.height = (int)size.y;
				}
			}
			break;
		case UITweenData.TweenType.Percent:
			if(target == null)
			{
				return;
			}
			
			// Percent drives a UIProgressBar first, else a Filled UISprite; other sprite types are
			// left unchanged. Relative example: bar at 0.4 with from 0.25 gives 0.65.
			UIProgressBar progressBar = target.GetComponent<UIProgressBar>();
			if(progressBar != null)
			{
				float percent = data.getFloatFrom();
				if(data.fromCurrentX != (UITweenData.TweenFromType.None))
				{
					percent += progressBar.value;
				}
				progressBar.value = percent;
			}
			else
			{
				UISprite sprite = target.GetComponent<UISprite>();
				if(sprite != null && sprite.type == UIBasicSprite.Type.Filled)
				{
					float percent = data.getFloatFrom();
					if(data.fromCurrentX != (UITweenData.TweenFromType.None))
					{
						percent += sprite.fillAmount;
					}
					sprite.fillAmount = percent;
				}
			}
			break;
		case UITweenData.TweenType.Audio:
			// Sound tweens ignore the target and only request a UI sound by id and clip style.
			ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(data.audioId, data.clipStyle, false, false);
			break;
		case UITweenData.TweenType.Generate:
			// The start position plus its agent offset is the spawn point. The to vector's
			// components and the apex X, duration and delay are truncated to int. For example, a
			// duration of 2.9 is passed as 2, while apex Y and Z stay floats.
			Vector3 generateFromOffsetV3 = Vector3.zero;
			UITweenCreator.instance.applyTargetPosition(data.fromCurrentX, data.fromCurrentY, data.fromCurrentZ,
													data.fromXIndex, data.fromYIndex, data.fromZIndex,
													target.transform, agentList, globalAgentList, data.worldSpace,
													ref generateFromOffsetV3);
			Vector3 genereateFrom = data.getVectorFrom();
			genereateFrom += generateFromOffsetV3;
			Vector3 generateDirection = data.getVectorTo();
			Vector3 generateApex = data.getVectorApex();
			ApplicationControllerCenter.getInstance().battleApplicationController().generateMonsters(
					genereateFrom,
					(int)generateDirection.x,
					(int)generateDirection.y,
					(int)generateDirection.z,
					(int)generateApex.x,
					generateApex.y,
					generateApex.z,
					(int)data.duration,
					(int)data.delay);
			break;
		}
	}
	
	/// <summary>
	/// Mirror of applyTweenFromValue using the to fields and the toCurrent flags; it has no
	/// Generate case, so generate tweens do nothing here.
	/// </summary>
	public void applyTweenToValue(GameObject target, UITweenData data,
					List<Transform> agentList, List<Transform> globalAgentList)
	{
		switch(data.type)
		{
		case UITweenData.TweenType.Position:
			if(target == null)
			{
				return;
			}
			
			Vector3 toOffsetV3 = Vector3.zero;
			// Offset is built from the to flags and indexes, then added to the authored end value
			// as in the from case.
			UITweenCreator.instance.applyTargetPosition(data.toCurrentX, data.toCurrentY, data.toCurrentZ,
													data.toXIndex, data.toYIndex, data.toZIndex,
													target.transform, agentList, globalAgentList, data.worldSpace,
													ref toOffsetV3);
			Vector3 positionTo = data.getVectorTo();
			if(data.worldSpace)
			{
				target.transform.position = positionTo + toOffsetV3;
			}
			else
			{
				target.transform.localPosition = positionTo + toOffsetV3;
			}
			break;
		case UITweenData.TweenType.Rotation:
			if(target == null)
			{
				return;
			}
			
			Vector3 offsetToV3 = Vector3.zero;
			UITweenCreator.instance.applyTargetRotation(data.toCurrentX, data.toCurrentY, data.toCurrentZ,
													data.toXIndex, data.toYIndex, data.toZIndex,
													target.transform, agentList, globalAgentList
													, ref offsetToV3);
			Vector3 rotationTo = data.getVectorTo();
			// As with the start value, the end rotation is written as local Euler angles.
			target.transform.localEulerAngles = rotationTo + offsetToV3;
			break;
		case UITweenData.TweenType.Scale:
			if(target == null)
			{
				return;
			}
			
			Vector3 scaleOffsetToV3 = Vector3.zero;
			UITweenCreator.instance.applyTargetScale(data.toCurrentX, data.toCurrentY, data.toCurrentZ,
													data.toXIndex, data.toYIndex, data.toZIndex,
													target.transform, agentList, globalAgentList,
													ref scaleOffsetToV3);
			Vector3 scaleTo = data.getVectorTo();
			target.transform.localScale = scaleTo + scaleOffsetToV3;
			break;
		case UITweenData.TweenType.Alpha:
			if(target == null)
			{
				return;
			}
			
			IUIWrapper gameUIWrapper = target.GetComponent<UIWrapper>();
			if(gameUIWrapper == null)
			{
				gameUIWrapper = target.GetComponent<UISpriteWrapper>();
			}
			if(gameUIWrapper == null)
			{
				gameUIWrapper = target.GetComponent<UILabelWrapper>();
			}
			
			if(gameUIWrapper != null)
			{
				// Relative end alpha adds to the current value, e.g. current 0.2 plus 0.5 gives
				// 0.7; with toCurrentX None it is set directly.
				if(data.toCurrentX != UITweenData.TweenFromType.None)
				{
					gameUIWrapper.localAlpha += data.getFloatTo();
				}
				else
				{
					gameUIWrapper.localAlpha = data.getFloatTo();
				}
			}
			else
			{
				IMeshUIWrapper meshUIWrapper = target.GetComponent<MeshUIWrapperBase>();
				if(meshUIWrapper == null)
				{
					meshUIWrapper = target.GetComponent<MeshUIWrapperContainer>();
				}
				if(meshUIWrapper == null)
				{
					meshUIWrapper = target.GetComponentInChildren<MeshUIWrapperBase>();
				}
				if(meshUIWrapper == null)
				{
					meshUIWrapper = target.GetComponentInChildren<MeshUIWrapperContainer>();
				}
				if(meshUIWrapper != null)
				{
					if(data.toCurrentX != UITweenData.TweenFromType.None)
					{
						meshUIWrapper.localAlpha += data.getFloatTo();
					}
					else
					{
						meshUIWrapper.localAlpha = data.getFloatTo();
					}
				}
				else
				{
					UIRect rect = target.GetComponent<UIRect>();
					if(rect == null)
					{
						rect = target.GetComponentInChildren<UIRect>();
					}
					if(rect != null)
					{
						if(data.toCurrentX != UITweenData.TweenFromType.None)
						{
							rect.alpha += data.getFloatTo();
						}
						else
						{
							rect.alpha = data.getFloatTo();
						}
					}
				}
			}
			break;
		case UITweenData.TweenType.Size:
			if(target == null)
			{
				return;
			}

			IUIWrapper sizeGameUIWrapper = target.GetComponent<UIWrapper>();
			if(sizeGameUIWrapper == null)
			{
				sizeGameUIWrapper = target.GetComponent<UISpriteWrapper>();
			}
			if(sizeGameUIWrapper == null)
			{
				sizeGameUIWrapper = target.GetComponent<UILabelWrapper>();
			}
			
			if(sizeGameUIWrapper != null)
			{
				// Axes are handled independently and truncated to int when written back, as in the
				// from case.
				Vector2 size = data.getVector2To();
				
				if(data.toCurrentX != UITweenData.TweenFromType.None)
				{
					size.x += sizeGameUIWrapper.width;
				}
				if(data.toCurrentY != UITweenData.TweenFromType.None)
				{
					size.y += sizeGameUIWrapper.height;
				}
				
				sizeGameUIWrapper.width = (int)size.x;
				sizeGameUIWrapper.height = (int)size.y;
			}
			else
			{
				// Fallback to a plain UIWidget on the target only.
				UIWidget widget = target.GetComponent<UIWidget>();
				if(widget != null)
				{
					Vector2 size = data.getVector2To();
					
					if(data.toCurrentX != UITweenData.TweenFromType.None)
					{
						size.x += widget.width;
					}
					if(data.toCurrentY != UITweenData.TweenFromType.None)
					{
						size.y += widget.height;
					}
					
					widget.width = (int)size.x;
					widget.height = (int)size.y;
				}
			}
			break;
		case UITweenData.TweenType.Percent:
			if(target == null)
			{
				return;
			}
			
			UIProgressBar progressBar = target.GetComponent<UIProgressBar>();
			if(progressBar != null)
			{
				float percent = data.getFloatTo();
				
				// Relative end percent adds the bar's current value before writing.
				if(data.toCurrentX != UITweenData.TweenFromType.None)
				{
					percent += progressBar.value;
				}
				
				progressBar.value = percent;
			}
			else
			{
				UISprite sprite = target.GetComponent<UISprite>();
				if(sprite != null && sprite.type == UIBasicSprite.Type.Filled)
				{
					float percent = data.getFloatTo();
					
					if(data.toCurrentX != UITweenData.TweenFromType.None)
					{
						percent += sprite.fillAmount;
					}
					
					sprite.fillAmount = percent;
				}
			}
			break;
		case UITweenData.TweenType.Audio:
			// The same UI sound call as in the from case.
			ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(data.audioId, data.clipStyle, false, false);
			break;
		}
	}
	#endregion

	#region update
	/// <summary>
	/// The count is read once, so wrappers added during this pass are first visited on the next
	/// tick. Removals are only queued while m_executing is set, so indexes stay valid. A wrapper
	/// that finishes inside update() is completed on the following tick, when isComplete() is
	/// checked first.
	/// </summary>
	protected void updateTweens(float deltaTime)
	{
		int count = m_executingList.Count;
		for(int index=0; index<count; index++)
		{
			if(m_executingList[index].isComplete())
			{
				// The removal is queued before complete() is called. If complete() recycles the
				// wrapper, the queued removal is already in place; a restart during this call
				// goes through addExecuteTween, which drops the queued removal, so it stays listed.
				removeExecuteTween(m_executingList[index]);
				m_executingList[index].complete();
			}
			else
			{
				m_executingList[index].update(deltaTime);
			}
		}
	}
	
	/// <summary>
	/// Dropping a queued removal first lets a wrapper restarted during a tick survive the flush at
	/// the end of that tick; the Contains check keeps one list entry per wrapper.
	/// </summary>
	protected void addExecuteTween(IUITweenWrapper tween)
	{
		m_removeList.Remove(tween);
		if(!m_executingList.Contains(tween))
		{
			m_executingList.Add(tween);
			listen();
		}
	}
	
	protected void removeExecuteTween(IUITweenWrapper tween)
	{
		// Mid-tick the removal is only queued, at most once, and applied by onGlobalTimerEvent
		// after updateTweens returns; outside a tick the wrapper is removed at once.
		if(m_executing)
		{
			if(!m_removeList.Contains(tween))
			{
				m_removeList.Add(tween);
			}
		}
		else
		{
			if(m_executingList.Contains(tween))
			{
				m_executingList.Remove(tween);
			}
		}
	}
	#endregion

	#region sync
	/// <summary>
	/// UITweeners whose timing is driven by this helper's timer instead of their own update.
	/// </summary>
	private List<UITweener> m_uiTweeners = new List<UITweener>();
	public void appendUITweener(UITweener tweener)
	{
		// Each tweener is added once; it is advanced immediately with the current global delta and
		// time, and listening starts so later ticks reach it.
		if(m_uiTweeners.IndexOf(tweener) == -1)
		{
			m_uiTweeners.Add(tweener);
			tweener.updateInTime(GlobalTimer.deltaTime, GlobalTimer.time);
			listen();
		}
	}
	
	/// <summary>
	/// Switches each tweener off sync mode at the current time but leaves it in the list; the next
	/// updateUITweeners pass drops any that report destroyed or not in sync mode.
	/// </summary>
	public void clearUITweeners()
	{
		if(m_uiTweeners.Count > 0)
		{
			int count = m_uiTweeners.Count;
			for(int index=0; index<count; index++)
			{
				m_uiTweeners[index].turnOffSyncModeWithTime(GlobalTimer.time);
			}
		}
	}
	
	/// <summary>
	/// Entries are removed in place, and stepping index and count back by one keeps the next
	/// element from being skipped. Disabled tweeners stay listed but are not advanced.
	/// </summary>
	protected void updateUITweeners(float deltaTime, float time)
	{
		if(m_uiTweeners.Count <= 0)
		{
			return;
		}
		
		int count = m_uiTweeners.Count;
		for(int index=0; index<count; index++)
		{
			if(m_uiTweeners[index].bDestroy || !m_uiTweeners[index].isSyncMode())
			{
				m_uiTweeners.RemoveAt(index);
				index--;
				count--;
			}
			else
			{
				if(!m_uiTweeners[index].enabled)
				{
					continue;
				}
				m_uiTweeners[index].updateInTime(deltaTime, time);
			}
		}
	}
	#endregion

	#region listen
	/// <summary>
	/// Idempotent: repeated calls register with GlobalTimer once until unlisten runs.
	/// </summary>
	public void listen()
	{
		if(m_listening)
		{
			return;
		}
		
		m_listening = true;
		GlobalTimer.getInstance().addGlobalTimerEventListener(this);
	}
	
	public void unlisten()
	{
		if(!m_listening)
		{
			return;
		}
		
		m_listening = false;
		GlobalTimer.getInstance().removeGlobalTimerEventListener(this);
	}
	
	/// <summary>
	/// Order matters. The flag is set before any updates so removals and recycles are deferred.
	/// Queued removals are flushed after the updates. The flag is cleared before the recycle queue
	/// is drained.
	/// </summary>
	public bool onGlobalTimerEvent(GlobalTimerParam param)
	{
		m_executing = true;
		// Synced UITweeners advance before the wrappers in the same tick.
		updateUITweeners(param.deltaTime, GlobalTimer.time);
		updateTweens(param.deltaTime);
		
		if(m_removeList.Count > 0)
		{
			int removeCount = m_removeList.Count;
			for(int index=removeCount - 1; index>=0; index--)
			{
				if(m_executingList.Contains(m_removeList[index]))
				{
					m_executingList.Remove(m_removeList[index]);
				}
			}
			m_removeList.Clear();
		}
		// Clearing the flag here sends recycleTweenWrapper down its immediate branch; left set,
		// each drained wrapper would be queued again into the list being drained.
		m_executing = false;
		
		if(m_freeWaitList.size > 0)
		{
			int freeWaitCount = m_freeWaitList.size;
			for(int index=freeWaitCount - 1; index>=0; index--)
			{
				recycleTweenWrapper(m_freeWaitList[index] as IUITweenWrapper);
			}
			m_freeWaitList.Clear();
		}
		
		// With no synced tweeners and no executing wrappers left, the helper unregisters; the next
		// addExecuteTween or appendUITweener registers it again.
		if(m_uiTweeners.Count <= 0 && m_executingList.Count <= 0)
		{
			unlisten();
		}

		return false;
	}
	#endregion
}
