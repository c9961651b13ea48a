/*
 * Plays a UITweenDataQueue on a target by turning each entry into a child wrapper and driving the
 * children from update. Order queues run one entry per step and advance only when every wrapper in
 * that step reports complete. Abreast queues put every entry into step 0 and finish after that
 * single step. Expression and Event entries become dummy wrappers, which run the expression or
 * notify the notification listener instead of animating. Child wrappers are cached per step and
 * reused across plays until the recycle type, or a change of target or queue, returns them to the
 * controller center.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

// tween 包装器
// 播放info时，目标为自己；子类可指定目标。
// 包装器将在整个播放过程中一直保持内存引用。
// 注意，在设置内部数据时，最后会刷新整个播放过程。
public class UITweenQueueWrapper : IUITweenWrapper
{
	protected GameObject m_target = null;
	protected UITweenDataQueue m_tweenDataQueue = null;
	protected List<Transform> m_agentList = null;
	protected List<Transform> m_globalAgentList = null;
	protected object m_param = null;
	/// <summary>
	/// Set by play. In Order mode it makes steps run last to first, and PingPong flips it at the
	/// end of each pass.
	/// </summary>
	protected bool m_reverse = false;
	/// <summary>
	/// Passed to each child's play call.
	/// </summary>
	protected bool m_skip = false;
	/// <summary>
	/// Decides whether complete and kill return the cached children and this wrapper to the
	/// controller center: Auto does so on both, Kill only on kill, and Dont never does.
	/// </summary>
	protected UITweenDefines.RecycleType m_recycleType = UITweenDefines.RecycleType.Auto;
	protected string m_debugName = string.Empty;

	/// <summary>
	/// Guards play against re-entry and gates stop and complete.
	/// </summary>
	protected bool m_isPlaying = false;
	/// <summary>
	/// Once true, update does nothing until play is called again.
	/// </summary>
	protected bool m_isComplete = false;

	// status
	protected bool m_isReady = false;
	// 播放到第几步
	protected int m_currentStepIndex = 0;

	// 缓存的创建好的包装器，每个step一组
	protected List<List<IUITweenWrapper>> m_allTweens = new List<List<IUITweenWrapper>>();
	// 一步tween中包含的多个同时播放的tween
	protected List<IUITweenWrapper> m_currentTweens = new List<IUITweenWrapper>();
	// 当前播放的一步 用于快速调用tween的接口
	protected List<IUITweenWrapper> m_stepTweens = null;

	protected IUITweenWrapperEventListener m_listener = null;
	/// <summary>
	/// Receives the behavior of Event entries when playStep processes their dummy wrapper.
	/// </summary>
	protected IUITweenWrapperNotificationEventListener m_notiListener = null;
    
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
		// A new target, replacing a previous non-null one, recycles every cached child because
		// each was created against the old target. Setting the first target, or the same one
		// again, keeps the cache.
		if (m_target != go && m_target != null)
		{
			doRecycleTweenWrappersInner();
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
	/// A bool is returned as is; an int counts as true only when it is 1; any other type, or null,
	/// gives false.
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
	
	// 内部数据
	public void setTweenDataQueue(UITweenDataQueue queue)
	{
		// A different queue replaces the old one, and its cached children are recycled because
		// they were built from the old entries.
		if (m_tweenDataQueue != queue && m_tweenDataQueue != null)
		{
			doRecycleTweenWrappersInner();
		}
		m_tweenDataQueue = queue;
	}
	
	public UITweenDataQueue getTweenDataQueue()
	{
		return m_tweenDataQueue;
	}

	// 外部监听
	public void setListener(IUITweenWrapperEventListener listener)
	{
		m_listener = listener;
	}

	public void setNotiListener(IUITweenWrapperNotificationEventListener listener)
	{
		m_notiListener = listener;
	}

	public IUITweenWrapperEventListener getListener()
	{
		return m_listener;
	}
	
	/// <summary>
	/// Builds the child wrappers ahead of play so the first step need not create them. Abreast puts
	/// every wrapper in step 0 and Order puts one per step. It does nothing once any step list
	/// exists, and the queue must be set before calling it.
	/// </summary>
	public void preCreate()
	{
		// only pre create one time
		if (m_allTweens.Count <= 0 && m_tweenDataQueue.count > 0)
		{
			if (m_tweenDataQueue.getQueueType() == UITweenDataQueue.QueueType.Abreast)
			{
				// Indexing m_stepTweens[i] relies on step 0 starting empty, which the
				// m_allTweens.Count guard above ensures.
				m_stepTweens = getStepTweens(0);
				for (int i = 0, count = m_tweenDataQueue.count; i < count; ++i)
				{
					m_stepTweens.Add(createTweenWrapper(m_tweenDataQueue.getDataAt(i), m_skip));
					m_stepTweens[i].preCreate();
				}
			}
			else
			{
				IUITweenWrapper wrapper = null;
				for (int i = 0, count = m_tweenDataQueue.count; i < count; ++i)
				{
					// 立即存储表现组件（如果有造成策略改变的原因就需要更新playStep(....)）
					m_stepTweens = getStepTweens(i);
					wrapper = createTweenWrapper(m_tweenDataQueue.getDataAt(i), m_skip);
					wrapper.preCreate();
					
					m_stepTweens.Add(wrapper);
				}
			}
		}
	}

	public void play(bool reverse = false, bool skip = false)
	{
		play(reverse, true, skip);
	}

	/// <summary>
	/// Ignored while already playing. With no target, or a missing or empty queue, the wrapper
	/// marks itself complete at once. resetStep false keeps the step index and ready flag, so after
	/// a stop the current step is played again from its start. The closing update(0) starts the
	/// first step within this same call.
	/// </summary>
	public void play(bool reverse = false, bool resetStep = true, bool skip = false)
	{
        if (m_isPlaying)
        {
            return;
        }

        m_isPlaying = true;
		m_isComplete = false;

		//-- start the first one --//
		if (m_target != null && m_tweenDataQueue != null && m_tweenDataQueue.count > 0)
		{
			m_reverse = reverse;
			m_skip = skip;

			if (resetStep)
			{
				m_isReady = false;
				m_currentStepIndex = 0;
            }
		}
		else
		{
			m_isComplete = true;
		}

        update(0);
	}

    /// <summary>
    /// deal with signal.
    /// direction : down to up.
    /// </summary>
    public void update(float deltaTime)
	{
		if (m_isComplete)
        {
            return;
        }

        // has error tween data
		if (m_tweenDataQueue == null)
		{
			m_isComplete = true;
        }
		else
		{
			if (m_currentStepIndex < m_tweenDataQueue.count)
			{
				if (!m_isReady)
				{
					playStep(m_currentStepIndex);
				}
				else
				{
					// 播放完一组tween则播放下一组tween
					bool isCurrentStepsOver = true;
					// Every wrapper is ticked even after one is found unfinished. The step ends
					// only when all report complete, e.g. tweens of 0.3s and 0.5s end the step at
					// about 0.5s.
					for (int i = 0, count = m_currentTweens.Count; i < count; ++i)
					{
                        m_currentTweens[i].update(deltaTime);
						if (!m_currentTweens[i].isComplete())
						{
							isCurrentStepsOver = false;
						}
					}

					// 播放完一步后会自动播放去一步
					if (isCurrentStepsOver)
					{
						playNext();
					}
				}
			}
			else if (m_tweenDataQueue.getStyle() == UITweener.Style.Loop)
			{
				// 如果配置循环标记则重置
				m_currentStepIndex = 0;
			}
			else if (m_tweenDataQueue.getStyle() == UITweener.Style.PingPong)
			{
				// 如果配置循环回环则重置并且取反
				m_currentStepIndex = 0;
				// Flipping the flag makes the next Order pass run entries last to first, and it
				// also flips the reverse flag that children are played with.
				m_reverse = !m_reverse;
			}
			else 
			{
				m_isComplete = true;
			}
		}
	}

	// 获取第step步包含的若干tween包装器
	protected List<IUITweenWrapper> getStepTweens(int stepIndex)
	{
		// Adds empty lists until the index exists, so the result is never null, e.g. asking for
		// step 3 while one list exists adds three.
		while (stepIndex >= m_allTweens.Count)
		{
			m_allTweens.Add(new List<IUITweenWrapper>());
		}

		return m_allTweens[stepIndex];
	}

	// 第step步
	protected void playStep(int stepIndex)
	{
		// ready to play step index tweens.

		m_isReady = true;

		// 当前tween包装器中包含的tween
		m_currentTweens.Clear();
		// For Abreast the index is always 0, because playNext jumps past the end after one step.
		m_stepTweens = getStepTweens(stepIndex);

		int count = 0;
		int i = 0;
		// tween下标，表示播放第step步
		if (m_tweenDataQueue.getQueueType() == UITweenDataQueue.QueueType.Abreast)
		{
			// 第step步中包含count个tween
			count = m_tweenDataQueue.count;
			//-- since 15.10 emergency bug -- void mutli create in first step 
			// -- since 15.01 when in one step , the reverse play the one who left in previous play. must recreate one
			if (m_stepTweens.Count < count)
			{
				// Runs only when the cached list is shorter than the queue, and then creates a
				// wrapper for every position. A full list from preCreate or an earlier play is
				// therefore reused as is. A null entry leaves a null slot, which the filter below
				// skips.
				IUITweenData data = null;
				for (i = 0; i < count; ++i)
				{
					data = m_tweenDataQueue.getDataAt(i);
					while (i >= m_stepTweens.Count)
					{
						m_stepTweens.Add(null);
					}
					if (data == null)
					{
						continue;
					}
					m_stepTweens[i] = createTweenWrapper(data, m_skip);
				}
			}
		}
		else
		{
            // In reverse, step k maps to entry count-1-k, e.g. with 4 entries and
            // m_currentStepIndex 0 entry 3 plays, and its wrapper is cached under index 3.
            if (m_reverse)
            {
                // temporary doing this for reversing order
                stepIndex = m_tweenDataQueue.count - 1 - m_currentStepIndex;
                m_stepTweens = getStepTweens(stepIndex);
            }

            var data = m_tweenDataQueue.getDataAt(stepIndex);
			// Returning here leaves m_currentTweens empty, so the next update finds the step
			// finished and moves on.
			if (data == null)
			{
				return;
			}
			// 第step步中包含1个tween
			if (m_stepTweens.Count <= 0)
			{
				// Created only when this step's list is empty; later plays reuse that one wrapper.
				m_stepTweens.Add(createTweenWrapper(data, m_skip));
			}
		}

		count = m_stepTweens.Count;
		for (i = 0; i < count; ++i)
		{
			if (m_stepTweens[i] == null)
			{
				continue;
			}

			// Wrappers whose data condition fails are left out of this run but stay cached for
			// later plays.
			if (!m_stepTweens[i].isDataAvailable())
			{
				continue;
			}

			m_currentTweens.Add(m_stepTweens[i]);
		}

		count = m_currentTweens.Count;
		// 播放本步包含的若干tween
		for (i = 0; i < count; ++i)
		{
            // 可能是行为，处理行为
			if (m_currentTweens[i] is UITweenDummyWrapper)
			{
                // Dummy wrappers act immediately here and, being always complete, do not hold the
                // step open.
                processDummyWrapper(m_currentTweens[i] as UITweenDummyWrapper);
			}
			else if (m_currentTweens[i] is UITweenWrapper)
			{
				// only not loop mode, should we do reverse 
				m_currentTweens[i].play(m_reverse && (m_currentTweens[i] as UITweenWrapper).getTweenData().reverseMark, m_skip);
			}
			else if (m_currentTweens[i] is UITweenQueueWrapper)
			{
				// Nested queues receive the reverse flag as is, while a single tween reverses only
				// when its data's reverseMark is set.
				m_currentTweens[i].play(m_reverse, m_skip);
			}
		}
    }

    /// <summary>
    /// Expression and Event data get a local dummy wrapper. Other tween data and nested queues are
    /// created by the controller center against this wrapper's target and agent lists with
    /// RecycleType.Dont passed; this wrapper returns them itself through
    /// doRecycleTweenWrappersInner. Any other data type yields null.
    /// </summary>
    protected IUITweenWrapper createTweenWrapper(IUITweenData data, bool skip = false)
    {
        if (data is UITweenData)
        {
            if (((data as UITweenData).type == UITweenData.TweenType.Expression) ||
                ((data as UITweenData).type == UITweenData.TweenType.Event))
            {
                var dummyWrapper = new UITweenDummyWrapper();
                dummyWrapper.setTweenData(data as UITweenData);
                return dummyWrapper;
            }
            else
            {
				return TrueUITweenControllerCenter.instance.createTweenWrapper(m_target, data as UITweenData, m_agentList, m_globalAgentList, null, null, UITweenDefines.RecycleType.Dont);
            }
        }
        else if (data is UITweenDataQueue)
        {
			return TrueUITweenControllerCenter.instance.createTweenQueueWrapper(m_target, data as UITweenDataQueue, m_agentList, m_globalAgentList, null, null, UITweenDefines.RecycleType.Dont);
        }
        return null;
    }

    protected void processDummyWrapper(UITweenDummyWrapper wrapper)
    {
        if (wrapper == null)
        {
            return;
        }

        var data = wrapper.getTweenData();
        // Expression data runs its expression at once. Event data forwards its behavior to the
        // notification listener, if one is set. Other types do nothing.
        if (data.type == UITweenData.TweenType.Expression)
        {
            data.executeExpressionData();
        }
        else if (data.type == UITweenData.TweenType.Event)
        {
            if (m_notiListener != null)
            {
                m_notiListener.onUITweenWrapperNotification(this, data.behavior);
            }
        }
    }

	// complete current send next
	// ready to move to next one
	protected void playNext()
	{
		// ensure current complete!
        if (m_currentTweens.Count > 0)
        {
            // Each finished child gets complete() so its own listener and recycle rules run before
            // the step advances.
            for (int i = 0, count = m_currentTweens.Count; i < count; ++i)
            {
                m_currentTweens[i].complete();
            }
            m_currentTweens.Clear();
        }

		// 一步播放完成，尽量减少数据长度，如果是同步的直接提前终止
		if (m_tweenDataQueue.getQueueType() == UITweenDataQueue.QueueType.Abreast)
		{
			// Jumping to the count sends the next update straight to the Loop, PingPong or finish
			// branch.
			m_currentStepIndex = m_tweenDataQueue.count;
        }
        else
        {
            m_currentStepIndex++;
        }

        // Clearing the flag makes the next update start the new step instead of ticking.
        m_isReady = false;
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
        // Children are stopped but not recycled, and the step index is kept, so play with
        // resetStep false restarts this same step.
        m_isPlaying = false;
        m_isReady = false;

        if (m_currentTweens.Count > 0)
        {
            for (int i = 0, count = m_currentTweens.Count; i < count; ++i)
            {
                m_currentTweens[i].stop();
            }
            m_currentTweens.Clear();
        }
	}

	public void kill()
	{
        // Unlike stop, this clears the playing flag unconditionally, kills the current children
        // and then applies the kill-time recycle rules to the cached children and to this wrapper.
        m_isPlaying = false;

        if (m_currentTweens.Count > 0)
        {
            for (int i = 0, count = m_currentTweens.Count; i < count; ++i)
            {
                m_currentTweens[i].kill();
            }
            m_currentTweens.Clear();
        }

        doRecycleTweenWrappers(true);

        doRecycleSelf(true);
    }

	public void setRecycleType(UITweenDefines.RecycleType value)
	{
		m_recycleType = value;
	}

    public void reset()
    {
        // Rewinds the run without touching the cached wrappers, target, queue or listeners.
        m_currentStepIndex = 0;
        m_reverse = false;
        m_isComplete = false;
        m_isReady = false;
    }

    public void complete()
    {
		if (!m_isPlaying)
		{
			return;
		}

		// Children are recycled before the listener runs and this wrapper after it, so the
		// listener is called before this wrapper is handed back.
		m_isPlaying = false;

		doRecycleTweenWrappers(false);

		if (m_listener != null)
		{
			m_listener.onUITweenWrapperComplete(this);
		}

		doRecycleSelf(false);
	}

	//------ protected -------//
	protected void doRecycleTweenWrappers(bool killNow)
	{
		if (m_recycleType == UITweenDefines.RecycleType.Auto || (m_recycleType == UITweenDefines.RecycleType.Kill && killNow))
		{
			doRecycleTweenWrappersInner();
		}
	}

	protected void doRecycleTweenWrappersInner()
	{
		if (m_allTweens.Count > 0)
		{
			for (int i = 0, count = m_allTweens.Count; i < count; i++)
			{
				doRecycleTweenWrappersInner(m_allTweens[i]);
			}
			m_allTweens.Clear();
		}
	}

	protected void doRecycleTweenWrappersInner(List<IUITweenWrapper> list)
	{
		if (list != null && list.Count > 0)
		{
			IUITweenWrapper tweenWrapper = null;
			// Pops from the end so no element shifts; null slots left by Abreast gaps are skipped.
			while (list.Count > 0)
			{
				tweenWrapper = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);

				if (tweenWrapper != null)
				{
					tweenWrapper.doRecycleDirectly();
				}
			}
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
		// Ignores the recycle type. A parent queue calls this when it returns its cached children.
		doRecycleTweenWrappersInner();

		TrueUITweenControllerCenter.instance.recycleTweenWrapper(this);
	}

    public bool isDataAvailable()
    {
        return m_tweenDataQueue != null && m_tweenDataQueue.isAvailable();
    }

    /// <summary>
    /// Prepares the wrapper for reuse: recycles the cached children, drops the queue, target,
    /// param, listener and agent lists, and rewinds the step.
    /// </summary>
    public void clear()
    {
		if (m_allTweens.Count > 0)
		{
			doRecycleTweenWrappersInner();
		}
		m_currentTweens.Clear();
		m_currentStepIndex = 0;

		m_tweenDataQueue = null;
		m_reverse = false;

		m_listener = null;

		m_target = null;
		m_param = null;

		m_isComplete = false;
		m_isReady = false;

		m_agentList = null;
		m_globalAgentList = null;
	}
}
