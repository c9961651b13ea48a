/*
 * Buffers simulated key presses for a fighter: m_downKeys holds keys kept down, m_upKeys holds
 * releases deferred to the next updateKeys, and m_nextDownKeys holds presses queued for then, with
 * a negative entry marking a tap instead of a hold. Presses and releases reach the fighter only
 * through the two handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HostAIKeyController
{
	public delegate bool KeyHandleDelegate(int keycode, bool notify = true);
	
	private KeyHandleDelegate m_downKeyHandler;
	private KeyHandleDelegate m_upKeyHandler;

	///key is KEYCODE
	private List<int>m_downKeys = new List<int>();
	///key is KEYCODE
	private List<int>m_nextDownKeys = new List<int>();
	///key is KEYCODE
	private List<int>m_upKeys = new List<int>();
	
	public void setDownKeyHandler(KeyHandleDelegate handler)
	{
		m_downKeyHandler = handler;
	}
	
	public void setUpKeyHandler(KeyHandleDelegate handler)
	{
		m_upKeyHandler = handler;
	}
	
	public void updateKeys()
	{
		updateUpKeys();
		updateNextDownKeys();
	}
	
	public void updateNextDownKeys()
	{
		if (m_nextDownKeys.Count > 0)
		{
			for (int i = 0, max = m_nextDownKeys.Count; i < max; i++)
			{
				// The sign decodes the loop flag stored by addNextDownKey; updateKeys runs
				// releases before these presses, so a key queued for both is released and then
				// pressed.
				addDownKey(Mathf.Abs(m_nextDownKeys[i]), m_nextDownKeys[i] < 0);
			}
			m_nextDownKeys.Clear();
		}
	}
	
	public void updateUpKeys()
	{
		if (m_upKeys.Count > 0)
		{
			for (int i = 0, max = m_upKeys.Count; i < max; i++)
			{
				if (m_upKeyHandler != null)
				{
					m_upKeyHandler(m_upKeys[i]);
				}
			}
			m_upKeys.Clear();
		}
	}
	
	public void addNextDownKey(int keycode, bool loop)
	{
		if (!m_nextDownKeys.Contains(keycode) && !m_nextDownKeys.Contains(-keycode))
		{
			m_nextDownKeys.Add(loop ? keycode : -keycode);
		}
	}
	
	/// <summary>
	/// A hold adds the key once, and a tap presses it and queues its release. Tapping a key already
	/// held queues its release instead of pressing again, and holding a held key does nothing.
	/// </summary>
	public void addDownKey(int keycode, bool loop)
	{
		int index = m_downKeys.IndexOf(keycode);
		if (index != -1)
		{
			if (!loop)
			{
				m_downKeys.RemoveAt(index);
				addUpKey(keycode, false);
			}
		}
		else
		{
			if (m_downKeyHandler != null)
			{
				m_downKeyHandler(keycode);
			}
			
			if (loop)
			{
				m_downKeys.Add(keycode);
			}
			else
			{
				addUpKey(keycode, false);
			}
		}
	}
	
	public void removeDownKey(int keycode)
	{
		int index = m_downKeys.IndexOf(keycode);
		if (index != -1)
		{
			m_downKeys.RemoveAt(index);
			addUpKey(keycode, true);
		}
	}
	
	public void removeNextDownKey(int keycode)
	{
		int index = m_nextDownKeys.IndexOf(keycode);
		if (index == -1)
		{
			index = m_nextDownKeys.IndexOf(-keycode);
		}
		if (index != -1)
		{
			m_nextDownKeys.RemoveAt(index);
		}
	}
	
	/// <summary>
	/// executeAtOnce calls the release handler now and cancels any deferred copy; otherwise the
	/// release is queued once.
	/// </summary>
	public void addUpKey(int keycode, bool executeAtOnce)
	{
		if (executeAtOnce)
		{
			removeUpKey(keycode);
			if (m_upKeyHandler != null)
			{
				m_upKeyHandler(keycode);
			}
		}
		else
		{
			if (!m_upKeys.Contains(keycode))
			{
				m_upKeys.Add(keycode);
			}
		}
	}
	
	public void removeUpKey(int keycode)
	{
		int index = m_upKeys.IndexOf(keycode);
		if (index != -1)
		{
			m_upKeys.RemoveAt(index);
		}
	}
	
	/// <summary>
	/// Releases every held key except keycode immediately, also cancelling their queued presses.
	/// </summary>
	public void removeDownKeysWithout(int keycode)
	{
		int removeKeycode = 0;
		for (int i = m_downKeys.Count - 1; i >= 0; i--)
		{
			if (m_downKeys[i] != keycode)
			{
				removeKeycode = m_downKeys[i];
				m_downKeys.RemoveAt(i);
				removeNextDownKey(removeKeycode);
				addUpKey(removeKeycode, true);
			}
		}
	}
	
	public void removeAllDownKeys()
	{
		m_nextDownKeys.Clear();
		
		if (m_downKeys.Count > 0)
		{
			int removeKeycode = 0;
			for (int i = m_downKeys.Count - 1; i >= 0; i--)
			{
				removeKeycode = m_downKeys[i];
				m_downKeys.RemoveAt(i);
				addUpKey(removeKeycode, true);
			}
		}
	}
	
	public void removeAllUpKeys()
	{
		updateUpKeys();
	}
	
	public void removeAllKeys()
	{
		removeAllDownKeys();
		removeAllUpKeys();
	}
	
	public bool containsDownKey(int keycode)
	{
		return m_downKeys.Contains(keycode);
	}
	
	/// <summary>
	/// Drops all lists without calling the handlers; reset also detaches both handlers.
	/// </summary>
	public void clear()
	{
		m_downKeys.Clear();
		m_upKeys.Clear();
		m_nextDownKeys.Clear();
	}
	
	public void clearAllDownKeys()
	{
		m_downKeys.Clear();
		m_nextDownKeys.Clear();
	}
	
	public void reset()
	{
		m_downKeyHandler = null;
		m_upKeyHandler = null;
		this.clear();
	}
}
