using System.Collections.Generic;

/// <summary>
/// Simple pool.
/// </summary>
public class SimpleLimitPool<T> : SimplePool<T>
{
	/// <summary>
	/// A value of 0 or below turns the limit off and every call falls through to the base pool.
	/// </summary>
	private int m_limitCount;

	private bool m_recycleUse = true;

	/// <summary>
	/// The busy list is kept in order of handing out, so index 0 is the oldest object still in use.
	/// </summary>
	private List<T> m_busyObjects = new List<T>();

	public SimpleLimitPool()
	{
	}

	/// <summary>
	/// Sets the limit count.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void setLimitCount(int value)
	{
		m_limitCount = value;
	}

	/// <summary>
	/// Marks the recycle use.
	/// </summary>
	/// <param name='value'>
	/// Value.
	/// </param>
	public void markRecycleUse(bool value)
	{
		m_recycleUse = value;
	}

	/// <summary>
	/// Gets the busy member count.
	/// </summary>
	/// <returns>
	/// The busy member count.
	/// </returns>
	public int getBusyMemberCount()
	{
		return m_busyObjects.Count;
	}

	/// <summary>
	/// Gets the busy members.
	/// </summary>
	/// <returns>
	/// The busy members.
	/// </returns>
	public List<T> getBusyMembers()
	{
		return m_busyObjects;
	}

	#region 对象使用回收处理

	/// <summary>
	/// Requests the member.
	/// </summary>
	/// <returns>
	/// The member.
	/// </returns>
	public override T requestMember()
	{
		//如果限制为<=0 则使用父亲对象池的
		if (m_limitCount <= 0)
		{
			return base.requestMember();
		}

		T track = default(T);

		if (getMember(ref track) == false)
		{
			//如果繁忙的成员数量超过总数时，且允许 回收的情况下
			if ((m_busyObjects.Count + getMemberCount())
				>= m_limitCount
				&& m_recycleUse)
			{
				//找到队列中第一个对象是繁忙对象
				track = m_busyObjects[0];
				m_busyObjects.RemoveAt(0);

				//对象回收重置
				if (m_recycleHandler != null)
				{
					m_recycleHandler( track );
				}
				//放入当前繁忙对象队内
				m_busyObjects.Add( track );
				// The reused object goes to the end of the busy list, so it becomes the newest.
				return track;
			}

			//如果创建成功，且队列不包含
			if (createMember(ref track)
				&& !m_busyObjects.Contains(track))
			{
				//放入当前繁忙对象队内
				m_busyObjects.Add(track);
			}
		}
		else
		{
			//获取的成员队列也不包含
			if (!m_busyObjects.Contains(track))
			{
				//放入当前繁忙对象队内
				m_busyObjects.Add(track);
			}
		}

		// If recycling is turned off and the limit is reached, a new object is still created, so
		// the total can exceed the limit.
		return track;
	}

	/// <summary>
	/// Recycles the member.
	/// </summary>
	/// <param name='track'>
	/// Rack.
	/// </param>
	public override void recycleMember(T track)
	{
		int index = m_busyObjects.IndexOf(track);

		if (index != -1)
		{
			// Objects not in the busy list are still passed to the base pool.
			m_busyObjects.RemoveAt(index);
		}

		//回收
		base.recycleMember(track);
	}

	#endregion

	#region 池子Clear重写

	public override void clearMembers()
	{
		// Free objects are cleared first, then busy ones, but only when a limit is set.
		base.clearMembers();
		//如果限制为<=0 则使用父亲对象池的
		if (m_limitCount <= 0)
		{
			return;
		}

		if (m_clearHandler != null)
		{
			int count = 0;
			int index = 0;
			if (m_busyObjects.Count > 0)
			{
				for (count = m_busyObjects.Count, index = 0;
					index < count;
					index++)
				{
					m_clearHandler( m_busyObjects[index] );
				}
			}
		}

		m_busyObjects.Clear();

	}

	#endregion


	#region 清理多余的数据

	/// <summary>
	/// Clears the rest members.
	/// </summary>
	public void clearRestMembers()
	{
		//如果限制为<=0
		if (m_limitCount <= 0)
		{
			return;
		}

		int count = 0;

		count = m_freeObjects.size + m_busyObjects.Count;

		//如果当前 繁忙对象+空闲对象 大于 设置的数量
		if (count > m_limitCount)
		{
			// Busy objects are removed from the end before free ones, so the newest in-use objects
			// go first; the clear handler must be set here or the call throws.
			while (count > m_limitCount)
			{
				count--;

				//如果还有繁忙对象，则从后面删除
				if (m_busyObjects.Count > 0)
				{
					//清理单个对象
					m_clearHandler(m_busyObjects[m_busyObjects.Count - 1]);
					//在队列中清除
					m_busyObjects.RemoveAt(m_busyObjects.Count - 1);
				}
				//没有繁忙对象，则清理空闲对象
				else if (m_freeObjects.size > 0)
				{
					//清理单个对象
					m_clearHandler(m_freeObjects[m_freeObjects.size - 1]);
					//清理列表
					m_freeObjects.RemoveAt(m_freeObjects.size - 1);
				}

			}
		}
	}
	#endregion
}
