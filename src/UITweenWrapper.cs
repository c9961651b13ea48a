/*
 * Plays one UITweenData on a target through a single UITweener obtained from the controller
 * center, and marks itself complete when that tweener's finish callback arrives. play refreshes
 * variable-bound data. It then either applies end values at once (for Generate data, on skip, or
 * when total time is zero for most types) or obtains a tweener and plays it forward, and a
 * negative duration means a pure wait. update does no ticking; completion comes only through
 * onUITweenerFinished, which play registers for. complete, kill and the recycle type decide when
 * the tweener reference and the wrapper go back to the controller center.
 */
using UnityEngine;
using System.Collections.Generic;

// tween 包装器
// 播放info时，目标为自己；子类可指定目标。
// 包装器将在整个播放过程中一直保持内存引用。
// 注意，在设置内部数据时，最后会刷新整个播放过程。
public class UITweenWrapper : IUITweenerEventListener, IUITweenWrapper
{
	protected GameObject m_target = null;
	protected UITweenData m_tweenData = null;
	protected List<Transform> m_agentList = null;
	protected List<Transform> m_globalAgentList = null;
	protected object m_param = null;
	protected UITweenDefines.RecycleType m_recycleType = UITweenDefines.RecycleType.Auto;
	protected string m_debugName = string.Empty;

	protected bool m_isPlaying = false;
	protected bool m_isComplete = false;
	
	// should playing one by one.
	protected UITweener m_currentTween = null;


	protected IUITweenWrapperEventListener m_listener = null;
	protected EventDelegate.Callback m_cachedFinishCallback = null;

	//------ implement -------//
	public string debugName
	{
		get { return m_debugName; }
		set { m_debugName = value; }
	}

	public bool isPlaying
	{
		get { return m_isPlaying; }
	}

    //-- param --//
	public void setTarget(GameObject go)
	{
		// A new target, replacing a previous non-null one, drops the cached tweener and its finish
		// listener because that tweener was built for the old target.
		if (m_target != go && m_target != null)
		{
			doRecycleTweenInner();
		}

		m_target = go;
        if (m_target != null)
        {
            m_debugName = m_target.name;
        }
	}

	public GameObject getTarget()
	{
		return m_target;
	}

    public void setAgentList(List<Transform> list)
    {
		m_agentList = list;
    }

    public void setGlobalAgentList(List<Transform> list)
    {
        m_globalAgentList = list;
    }

	public void setParam(object value)
	{
		m_param = value;
	}

	public object getParam()
	{
		return m_param;
	}

	/// <summary>
	/// A bool is returned as is; an int counts as true only when it is 1; anything else gives
	/// false.
	/// </summary>
	public bool getParamBool()
	{
		if (m_param is bool)
		{
			return (bool)m_param;
		}
		else if (m_param is int)
		{
			return (int)m_param == 1;
		}

		return false;
	}

	public int getParamInt()
	{
		if (m_param is int)
		{
			return (int)m_param;
		}

		return 0;
	}

	public float getParamFloat()
	{
		if (m_param is float)
		{
			return (float)m_param;
		}

		return 0.0f;
	}

	public string getParamString()
	{
		if (m_param is string)
		{
			return (string)m_param;
		}

		return string.Empty;
	}

	// 外部监听
	public void setListener(IUITweenWrapperEventListener listener)
	{
		m_listener = listener;
	}

	public IUITweenWrapperEventListener getListener()
	{
		return m_listener;
	}

	// 内部数据
	public void setTweenData(UITweenData data)
	{
		// The cached tweener is dropped only when the new data has a different type. Same-type
		// data keeps it, and it is passed back by ref on the next create call.
		if (m_tweenData != data && m_tweenData != null && m_tweenData.type != data.type)
		{
			doRecycleTweenInner();
		}
		m_tweenData = data;
	}
	
	public UITweenData getTweenData()
	{
		return m_tweenData;
	}
	
	public void preCreate()
	{
		// Runs only when no tweener is cached and builds one unreversed, so the data and target
		// must be set first.
		if (m_currentTween == null)
		{
            if (m_tweenData.duration < 0)
            {
                TrueUITweenControllerCenter.instance.createPauseTweener(ref m_currentTween, m_target, m_tweenData, m_tweenData.delay, false);
            }
            else
            {
                // this will cache the position or color or scale
                TrueUITweenControllerCenter.instance.createTweener(ref m_currentTween, m_target, m_tweenData, m_agentList, m_globalAgentList, false);
            }

			// add cache cant surely avoid the first flicker
			if (m_currentTween != null && m_currentTween is TweenAlpha)
			{
				(m_currentTween as TweenAlpha).Cache();
			}
		}
	}

	public void play(bool reverse = false, bool skip = false)
	{
		if (isPlaying)
		{
			return;
		}

		// Every accepted call refreshes the variable-bound values before anything is applied or
		// created.
		m_isPlaying = true;
		m_isComplete = false;

		//-- get the latest complex data --//
		m_tweenData.refreshComplexData();

		//-- since 2019-11-15 将 generate 逻辑变成无条件直接设置值 --//
		if (m_tweenData.type == UITweenData.TweenType.Generate)
		{
			// 发生在pre和play之前并且只发生一次
			TrueUITweenControllerCenter.instance.applyTweenFromValue(m_target, m_tweenData, m_agentList, m_globalAgentList);
		}
		else if (skip || (m_tweenData.type != UITweenData.TweenType.Behavior && m_tweenData.type != UITweenData.TweenType.PositionSpeed && (m_tweenData.delay + Mathf.Max(m_tweenData.duration, 0.0f)) <= 0)) 
		{
			// Reached on skip, or when delay plus duration (a negative duration counts as 0) is at
			// most 0 for types other than Behavior and PositionSpeed; e.g. delay 0 with duration
			// -1 lands here and not in the pause path. A skipped Audio entry sets no value. Every
			// case ends complete without a tweener.
			if (!skip || m_tweenData.type != UITweenData.TweenType.Audio)
			{
				// use `from` or `to` data to setting it immediately
				if (reverse)
				{
					TrueUITweenControllerCenter.instance.applyTweenFromValue(m_target, m_tweenData, m_agentList, m_globalAgentList);
				}
				else
				{
					TrueUITweenControllerCenter.instance.applyTweenToValue(m_target, m_tweenData, m_agentList, m_globalAgentList);
				}
			}

			m_isComplete = true;
		}
		else
		{
            if (m_tweenData.duration < 0)
            {
				// -x 完全静止只等待时间
                TrueUITweenControllerCenter.instance.createPauseTweener(ref m_currentTween, m_target, m_tweenData, m_tweenData.delay, reverse);
            }
            else
            {
                // 动画
                TrueUITweenControllerCenter.instance.createTweener(ref m_currentTween, m_target, m_tweenData, m_agentList, m_globalAgentList, reverse);
            }

			// very important !
			if (m_currentTween != null)
			{
				// The listener must be attached before PlayForward, or onUITweenerFinished never
				// arrives, m_isComplete stays false and a parent queue step never ends.
				addFinishDelegate(m_currentTween);
				if (m_currentTween.direction == AnimationOrTween.Direction.Forward)
				{
					m_currentTween.ResetToBeginning();
				}
				m_currentTween.PlayForward();
			}
			else
			{
				// Getting no tweener counts as done, so a parent queue is not stalled.
				m_isComplete = true;
			}
		}
	}
	
	protected void addFinishDelegate(UITweener tweener)
	{
		if (tweener == null)
		{
			return;
		}

		// 添加事件监听
		tweener.addListener(this);
	}
	
	protected void removeFinishDelegate(UITweener tweener)
	{
		if (tweener == null)
		{
			return;
		}

		// 移除事件监听
		tweener.removeListener(this);
	}

    public void update(float deltaTime)
    {
		// The UITweener runs by itself, so nothing is ticked here.
		if (m_isComplete)
        {
            return;
        }
    }

    public bool isComplete()
	{
		return m_isComplete;
	}

    public void stop()
    {
		// 立即重置播放状态，以免再次播放无效
		if (!m_isPlaying)
		{
			return;
		}
		m_isPlaying = false;

		// stop current tween
		if (m_currentTween != null)
		{
			// Disabling the component halts it without dropping the reference or the listener, and
			// m_isComplete is left unchanged.
			m_currentTween.enabled = false;
		}
    }

	public void kill()
	{
		// 立即重置播放状态，以免再次播放无效
		m_isPlaying = false;

		// stop current tween
		if (m_currentTween != null)
		{
			m_currentTween.enabled = false;

			// Under Auto and Kill the tweener reference is dropped, and under Dont it is kept;
			// doRecycleSelf then applies the same rule to this wrapper.
			doRecycleTween(true);
			// do clear or not depends on recycle type
		}

		// recycle this whole queue when auto
		doRecycleSelf(true);
	}

    public void complete()
    {
		if (!m_isPlaying)
		{
			return;
		}

		// The tweener is dropped before the listener call and the wrapper is recycled after it.
		// Under Kill or Dont, plain completion recycles nothing.
		m_isPlaying = false;

		// do clear or not depends on recycle type
		doRecycleTween(false);

		if (m_listener != null)
		{
			m_listener.onUITweenWrapperComplete(this);
		}

		// recycle this whole queue when auto
		doRecycleSelf(false);
	}

	public void setRecycleType(UITweenDefines.RecycleType value)
	{
		m_recycleType = value;
	}

	//------ protected -------//
	protected void onTweenFinished()
	{
		m_isComplete = true;
	}

	protected void doRecycleTween(bool killNow)
	{
		if (m_recycleType == UITweenDefines.RecycleType.Auto || (m_recycleType == UITweenDefines.RecycleType.Kill && killNow))
		{
			doRecycleTweenInner();
		}
	}

	protected void doRecycleTweenInner()
	{
		if (m_currentTween != null)
		{
			// Only unhooks the listener and forgets the reference; the component is neither
			// disabled nor destroyed here.
			removeFinishDelegate(m_currentTween);
			m_currentTween = null;
		}
	}

	protected void doRecycleSelf(bool killNow)
	{
		if (m_recycleType == UITweenDefines.RecycleType.Auto || (m_recycleType == UITweenDefines.RecycleType.Kill && killNow))
		{
			TrueUITweenControllerCenter.instance.recycleTweenWrapper(this);
		}
    }

	public void doRecycleDirectly()
	{
		// Recycles regardless of recycle type. A parent queue calls this when it returns its
		// cached children.
		doRecycleTweenInner();
		TrueUITweenControllerCenter.instance.recycleTweenWrapper(this);
	}

    public bool isDataAvailable()
    {
        return m_tweenData != null && m_tweenData.isAvailable();
    }

    public void onUITweenerFinished()
    {
		// The tweener calls this once addFinishDelegate has registered the wrapper. It only sets
		// m_isComplete and leaves complete() to the owner, such as a queue's playNext.
		onTweenFinished();
    }

    public void clear()
    {
		// Resets the playing state and drops every reference so the wrapper can be configured
		// again.
		m_isPlaying = false;
		m_isComplete = false;

		m_currentTween = null;

		m_tweenData = null;

		m_listener = null;

		m_target = null;
		m_param = null;

		m_agentList = null;
		m_globalAgentList = null;
	}
}
