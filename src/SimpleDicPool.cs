using System.Collections.Generic;

/// <summary>
/// 使用字典方式对象池=》
/// </summary>
public class SimpleDicPool<TKey, TValue>
{
	#region 创建回收缓存\释放==代理处理

	public delegate TValue CreateDelegate(TKey key);

	public delegate void ClearDelegate(TValue obj);

	/// <summary>
	/// The m_create handler.
	/// </summary>
	protected SimpleDicPool<TKey, TValue>.CreateDelegate
		m_createHandler;

	/// <summary>
	/// The m_recycle handler.
	/// </summary>
	protected SimpleDicPool<TKey, TValue>.ClearDelegate
		m_recycleHandler;

	/// <summary>
	/// The m_clear handler.
	/// </summary>
	protected SimpleDicPool<TKey, TValue>.ClearDelegate
		m_clearHandler;

	/// <summary>
	/// 空闲对应
	/// </summary>
	private Dictionary<TKey, List<TValue>> m_freeDic =
		new Dictionary<TKey, List<TValue>>();

	/// <summary>
	/// Sets the ceate handler.
	/// </summary>
	/// <param name='vHandler'>
	/// V handler.
	/// </param>
	public void setCeateHandler(
		SimpleDicPool<TKey, TValue>.CreateDelegate
		vHandler)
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
		SimpleDicPool<TKey, TValue>.ClearDelegate
		vHandler)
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
		SimpleDicPool<TKey, TValue>.ClearDelegate
		vHandler)
	{
		m_clearHandler = vHandler;
	}

	/// <summary>
	/// Gets the member.
	/// </summary>
	/// <returns>
	/// The member.
	/// </returns>
	/// <param name='go'>
	/// If set to <c>true</c> go.
	/// </param>
	protected bool getMember(TKey key, ref TValue go)
	{
		go = default(TValue);

		//是否有键值
		if (m_freeDic.ContainsKey(key))
		{
			//是否有对应数据
			if (m_freeDic[key].Count > 0)
			{
				//获取数据
				go = m_freeDic[key][m_freeDic[key].Count - 1];
				//移除数据
				m_freeDic[key].RemoveAt(
					m_freeDic[key].Count - 1);
				return true;
			}

		}

		return false;

	}

	/// <summary>
	/// Creates the member.
	/// </summary>
	/// <returns>
	/// The member.
	/// </returns>
	/// <param name='go'>
	/// Go.
	/// </param>
	protected bool createMember(TKey key, ref TValue go)
	{
		go = default(TValue);

		if (m_createHandler != null)
		{
			go = m_createHandler(key);
			return true;
		}

		return false;
	}

	/// <summary>
	/// 获取一个显示对象
	/// </summary>
	public virtual TValue requestMember(TKey key)
	{
		TValue go;

		go = default(TValue);
		//尝试获取。=》创建
		if (false == getMember(key, ref go))
		{
			// With no create handler this returns default(TValue), which is null for reference
			// types.
			createMember(key, ref go);
		}

		return go;
	}

	/// <summary>
	/// 回收
	/// </summary>
	public virtual void recycleMember(TKey key, TValue go)
	{
		//c#引用类型 还有非Unity？
		if (null == (object)go)
		{
			return;
		}
		
		if( m_recycleHandler != null )
		{
			// The recycle handler runs before the duplicate check, so recycling the same object
			// twice resets it twice but stores it once.
			m_recycleHandler( go );
		}

		if (!m_freeDic.ContainsKey(key))
		{
			m_freeDic.Add(key, new List<TValue>());
		}

		if (!m_freeDic[key].Contains(go))
		{
			m_freeDic[key].Add(go);
		}

	}

	/// <summary>
	/// Clears the members.
	/// </summary>
	public virtual void clearMembers()
	{
		if (m_clearHandler != null)
		{
			// Free objects are only handed to the clear handler when one is set; the lists are
			// dropped either way.
			foreach (TKey key in m_freeDic.Keys)
			{
				clearMemebers(key);
			}
		}

		m_freeDic.Clear();

	}


	/// <summary>
	/// Clears the memebers.
	/// </summary>
	/// <param name='key'>
	/// Key.
	/// </param>
	protected void clearMemebers(TKey key)
	{
		//是否存在
		if (!m_freeDic.ContainsKey(key))
		{
			return;
		}

		List<TValue> values = m_freeDic[key];

		int count = 0;
		int i = 0;
		if (values.Count > 0)
		{
			// The count is fixed before the loop, so the handler must not add to or remove from
			// this list.
			for (count = values.Count, i = 0; i < count; i++)
			{
				m_clearHandler(values[i]);
			}

			//释放空队列
			values.Clear();
		}
	}

	#endregion
}
