/*
 * Holds an ordered list of tween data entries. A queue wrapper plays them either one after another
 * or all at once, as QueueType chooses, and Style chooses once, loop or ping-pong repeat. Because
 * entries are stored as IUITweenData, an entry can itself be another queue. An optional condition
 * expression decides whether the queue is playable. A positive variable map id lets every child
 * refresh its variable-bound values from the global and local variable maps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// tween data 队列，可以是时间队列或者同步的播放队列
public class UITweenDataQueue : IUITweenData
{
	public enum QueueType
	{
		Order,		// 播完一个播下一个
		Abreast		// 同时播放
	}

	protected QueueType m_queueType = QueueType.Order;
	protected bool m_canPause = false;
	protected UITweener.Style m_style = UITweener.Style.Once;

	public UIExpressionCollisions m_expressionCondition = null;
	public UIExpressionCollisions m_expression = null;
    public int varMapId = 0;

    protected List<IUITweenData> m_dataQueue = new List<IUITweenData>();

	public UITweenDataQueue()
	{
	}

	public void setExpressionCondition(UIExpressionCollisions exp)
	{
		m_expressionCondition = exp;
	}

    public void setExpressionData(UIExpressionCollisions exp)
    {
		m_expression = exp;
    }

    /// <summary>
    /// A null condition means the queue is always available; otherwise availability is whatever the
    /// condition expression evaluates to right now.
    /// </summary>
    public bool isAvailable()
    {
        if (m_expressionCondition == null)
        {
            return true;
        }

        return m_expressionCondition.isRight();
    }

    /// <summary>
    /// Does nothing while varMapId is zero or negative. Otherwise it fetches the global map and
    /// this id's local map from the variable pool and hands them to the overload below.
    /// </summary>
    public void refreshComplexData()
    {
        if (varMapId <= 0)
        {
            return;
        }

        var globalMap = UIVariablePool.instance.getGlobalMap();
        var localMap = UIVariablePool.instance.getLocalMap(varMapId);
        refreshComplexData(globalMap, localMap);
    }

    /// <summary>
    /// Repeats the non-positive id guard, then passes the given maps unchanged to each entry in
    /// list order.
    /// </summary>
    public void refreshComplexData(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        if (varMapId <= 0)
        {
            return;
        }

        if (m_dataQueue.Count > 0)
        {
            for (int i = 0, count = m_dataQueue.Count; i < count; i++)
            {
                m_dataQueue[i].refreshComplexData(globalVarMap, localVarMap);
            }
        }
    }

    public void setVarMapId(int value)
    {
        varMapId = value;
    }

    public int count
    {
        get { return m_dataQueue.Count; }
    }

	public QueueType getQueueType()
	{
		return m_queueType;
	}

	public void setQueueType(QueueType type)
	{
		m_queueType = type;
	}

	public void setCanPause(bool value)
	{
		m_canPause = value;
	}

	public bool getCanPause()
	{
		return m_canPause;
	}

	public List<IUITweenData> getDataQueue()
	{
		return m_dataQueue;
	}

	public void setStyle(UITweener.Style value)
	{
		m_style = value;
	}

	public UITweener.Style getStyle()
	{
		return m_style;
	}

	/// <summary>
	/// Appends by calling addDataAt with the current count, so the same null and duplicate checks
	/// apply.
	/// </summary>
	public bool addData(IUITweenData data)
	{
		return addDataAt(m_dataQueue.Count, data);
	}

	/// <summary>
	/// Returns false for null or for an entry already in the list. An index at or past the end
	/// appends, e.g. index 10 on a 3-entry list adds at position 3.
	/// </summary>
	public bool addDataAt(int index, IUITweenData data)
	{
		if (data == null)
		{
			return false;
		}

		if (m_dataQueue.Contains(data))
		{
			return false;
		}

		if (index >= m_dataQueue.Count)
		{
			m_dataQueue.Add(data);
		}
		else
		{
			m_dataQueue.Insert(index, data);
		}

		return true;
	}

	public void removeData(IUITweenData data)
	{
		if (m_dataQueue.Contains(data))
		{
			m_dataQueue.Remove(data);
		}
	}

	/// <summary>
	/// Out-of-range indexes are ignored rather than removing anything.
	/// </summary>
	public void removeDataAt(int index)
	{
		if (index < 0 || index >= m_dataQueue.Count)
		{
			return;
		}

		m_dataQueue.RemoveAt(index);
	}

	public IUITweenData getDataAt(int index)
	{
		if (index < 0 || index >= m_dataQueue.Count)
		{
			return null;
		}

		return m_dataQueue[index];
	}

	/// <summary>
	/// Reverses the list in place, so an Order queue then plays its entries last to first on every
	/// later run.
	/// </summary>
	public void reverseDatas()
	{
		m_dataQueue.Reverse();
	}

	public void clearTweenData()
	{
		m_dataQueue.Clear();
	}
}
