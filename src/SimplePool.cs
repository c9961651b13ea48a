/// <summary>
/// Simple pool.
/// </summary>
public class SimplePool<T>
{
	#region 创建回收缓存\释放==代理处理

	public delegate T CreateDelegate();

	public delegate void ClearDelegate(T obj);

	/// <summary>
	/// The m_create handler.
	/// </summary>
	protected SimplePool<T>.CreateDelegate
		m_createHandler;

	/// <summary>
	/// The m_recycle handler.
	/// </summary>
	protected SimplePool<T>.ClearDelegate
		m_recycleHandler;

	/// <summary>
	/// The m_clear handler.
	/// </summary>
	protected SimplePool<T>.ClearDelegate
		m_clearHandler;

	/// <summary>
	/// 释放的对象队列
	/// </summary>
	protected BetterList<T> m_freeObjects = new BetterList<T>();

	/// <summary>
	/// Sets the ceate handler.
	/// </summary>
	/// <param name='vHandler'>
	/// V handler.
	/// </param>
	public void setCeateHandler(
		SimplePool<T>.CreateDelegate vHandler)
	{
		m_createHandler = vHandler;
	}

	/// <summary>
	/// Sets the recycle handler.
	/// </summary>
	/// <param name='vHandler'>
	/// V handler.
	/// </param>
	public void setRecycleHandler(
		SimplePool<T>.ClearDelegate vHandler)
	{
		m_recycleHandler = vHandler;
	}

	/// <summary>
	/// Sets the clear handler.
	/// </summary>
	/// <param name='vHandler'>
	/// V handler.
	/// </param>
	public void setClearHandler(
		SimplePool<T>.ClearDelegate vHandler)
	{
		m_clearHandler = vHandler;
	}

	/// <summary>
	/// Gets the member count.
	/// </summary>
	/// <returns>
	/// The member count.
	/// </returns>
	protected int getMemberCount()
	{
		return m_freeObjects.size;
	}

	/// <summary>
	/// Gets the member.
	/// </summary>
	/// <returns>
	/// The member.
	/// </returns>
	/// <param name='track'>
	/// Track.
	/// </param>
	protected bool getMember(ref T track)
	{
		// Free objects are taken from the end, so the order is last in, first out.
		track = default(T);

		if (m_freeObjects.size > 0)
		{
			track = m_freeObjects[m_freeObjects.size - 1];
			m_freeObjects.RemoveAt(m_freeObjects.size - 1);
			return true;
		}

		return false;

	}

	/// <summary>
	/// Creates the member.
	/// </summary>
	/// <returns>
	/// The member.
	/// </returns>
	/// <param name='track'>
	/// Track.
	/// </param>
	protected bool createMember(ref T track)
	{
		track = default(T);

		if (m_createHandler != null)
		{
			track = m_createHandler();
			return true;
		}

		return false;
	}

	/// <summary>
	/// 获取一个显示对象
	/// </summary>
	public virtual T requestMember()
	{
		T track;

		track = default(T);
		//优先从空闲队列获取
		if (m_freeObjects.size > 0)
		{
			track = m_freeObjects[m_freeObjects.size - 1];
			m_freeObjects.RemoveAt(m_freeObjects.size - 1);

            return track;
		}

		if( m_createHandler != null){
			 // With no create handler the result is default(T) when the pool is empty.
			 track = m_createHandler();
		}

        return track;
	}

	/// <summary>
	/// 回收对象
	/// </summary>
	public virtual void recycleMember( T track )
	{	//c#引用类型 还有非Unity？
		if (null == (object)track)
		{
			return;
		}
		
		if( m_recycleHandler != null )
		{
			m_recycleHandler( track );
		}

		// Contains makes this a linear search, so recycling cost grows with the free list.
		if (!m_freeObjects.Contains(track))
		{
			m_freeObjects.Add(track);
		}

	}

	/// <summary>
	/// Clears the members.
	/// </summary>
	public virtual void clearMembers()
	{
		if (m_clearHandler != null)
		{
			//清理空闲对象
			if (m_freeObjects.size > 0)
			{
				int count = 0;
				int i = 0;
				for (count = m_freeObjects.size, i = 0; i < count; i++)
				{
					m_clearHandler(m_freeObjects[i]);
				}
			}
		}

		m_freeObjects.Clear();
	}
	#endregion
}
