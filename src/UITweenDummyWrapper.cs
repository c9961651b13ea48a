/*
 * Gives a tween data entry that has no animation of its own the wrapper shape, so a queue step can
 * hold it beside real wrappers. Apart from the stored data and its availability check, every
 * member is a no-op or returns a fixed default: never playing, always complete, and no target,
 * param or listener. The queue wrapper reads the data and runs the expression or event itself.
 */
using UnityEngine;

// tween 包装器
// 播放info时，目标为自己；子类可指定目标。
// 包装器将在整个播放过程中一直保持内存引用。
// 注意，在设置内部数据时，最后会刷新整个播放过程。
public class UITweenDummyWrapper : IUITweenWrapper
{
	protected UITweenData m_tweenData = null;

	//------ implement -------//
	public string debugName
	{
		get { return string.Empty; }
		set { }
	}

	public bool isPlaying
	{
		get { return false; }
	}

    //-- param --//
	public void setTarget(GameObject go)
	{
	}

	public GameObject getTarget()
	{
		return null;
	}

	public void setParam(object value)
	{
	}

	public object getParam()
	{
		return null;
	}

	public bool getParamBool()
	{
        return false;
	}

	public int getParamInt()
	{
        return 0;
	}

	public float getParamFloat()
	{
        return 0.0f;
	}

	public string getParamString()
	{
        return string.Empty;
	}

	// 外部监听
	public void setListener(IUITweenWrapperEventListener listener)
	{
	}

	public IUITweenWrapperEventListener getListener()
	{
        return null;
	}
	
	// 内部数据
	public void setTweenData(UITweenData data)
	{
		m_tweenData = data;
	}
	
	public UITweenData getTweenData()
	{
		return m_tweenData;
	}

    public void clear()
    {
    }

	public void play(bool reverse = false, bool skip = false)
    {
    }

    public void update(float deltaTime)
    {
    }

	/// <summary>
	/// Always true, so a step holding only dummies ends on the queue's next update.
	/// </summary>
	public bool isComplete()
	{
        return true;
    }

    public void complete()
    {
    }

    public void stop()
    {
    }

	public void kill()
	{
    }

	public void setRecycleType(UITweenDefines.RecycleType value)
	{
    }

	public void doRecycleDirectly()
	{
    }

	public void preCreate()
	{
    }

    public bool isDataAvailable()
    {
		return m_tweenData != null && m_tweenData.isAvailable();
    }
}
