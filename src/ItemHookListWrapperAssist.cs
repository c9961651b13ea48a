/**
 * 物品列表逻辑模块 
 */

using System.Collections.Generic;
using CyviDor;
using UnityEngine;

public class ItemHookListWrapperAssist : IDispose
{
	private List<ItemHookWrapperAssist> m_wrappers = new List<ItemHookWrapperAssist>();

	/// <summary>
	/// Pairs assists with hooks by index: it reuses existing ones, adds new ones, and disposes and
	/// removes any surplus. E.g. 5 assists and 3 hooks dispose assists 3 and 4, and the loop bound
	/// drops from 5 to 3.
	/// </summary>
	public void bindWrappers(List<UIHookWrapper> list,bool useQualityBG = false)
	{
		for (int wlen = Mathf.Max(list.Count, m_wrappers.Count), i = 0; i < wlen; i++)
		{
			if (i < list.Count)
			{
				if (i >= m_wrappers.Count)
				{
					m_wrappers.Add(new ItemHookWrapperAssist());
				}

				m_wrappers[i].bindWrapper(list[i],useQualityBG);
			}
			else
			{
				m_wrappers[i].dispose(true);
				m_wrappers.RemoveAt(i);
				// After RemoveAt the next assist shifts into index i, so i and the bound both step
				// back.
				--i;
				--wlen;
			}
		}
	}

	/// <summary>
	/// Uses m_key as the item id; assists past the list end are cleared, and extra entries are
	/// ignored.
	/// </summary>
	public void setDatas(List<KeyValueVO> list)
	{
		for (int i = 0, len = m_wrappers.Count; i < len; i++)
		{
			if (i < list.Count)
			{
				m_wrappers[i].setData(list[i].m_key);
			}
			else
			{
				m_wrappers[i].clearData();
			}
		}
	}

	public void setDatas(List<int> list)
	{
		for (int i = 0, len = m_wrappers.Count; i < len; i++)
		{
			if (i < list.Count)
			{
				m_wrappers[i].setData(list[i]);
			}
			else
			{
				m_wrappers[i].clearData();
			}
		}
	}	
	
	public void setDataAt(int index,int id)
	{
		if (index < 0 || index >= m_wrappers.Count)
		{
			return;
		}

		m_wrappers[index].setData(id);
	}

	public void clearDatas()
	{
		for (int i = 0, len = m_wrappers.Count; i < len; i++)
		{
			m_wrappers[i].clearData();
		}
	}

	public void dispose(bool destroy)
	{
		// Each assist is disposed through the helper before the list is dropped.
		UIWrapperHelper.instance.dispose(m_wrappers, false, false, true);
		m_wrappers = null;
	}
}
