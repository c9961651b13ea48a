/*
 * Runs a UITweener from its start and calls a callback with this GameObject when it finishes.
 * setup stores the tweener and callback. startTween adds the completion handler and plays forward.
 * onTweenComplete clears onFinished before calling back.
 */
using CyviDor;
using UnityEngine;

public class TweenEventData : ParameterData
{
	private UITweener m_tweener = null;
	private UIStatic.UIDelegate<GameObject> m_callback = null;
	
	public void setup(UITweener tweener, UIStatic.UIDelegate<GameObject> callback)
	{
		m_tweener = tweener;
		m_callback = callback;
	}
	
	public UITweener getTweener()
	{
		return m_tweener;
	}
	
	public void startTween()
	{
		if (m_tweener == null)
		{
			return;
		}

        // The handler is added on every start because onTweenComplete clears the list once the
        // tween finishes.
        EventDelegate.Add(m_tweener.onFinished, new EventDelegate.Callback(onTweenComplete));
		m_tweener.ResetToBeginning();
		m_tweener.PlayForward();
	}
	
	protected void onTweenComplete()
	{
		if (m_tweener == null)
		{
			return;
		}
        // Clear removes every onFinished delegate, including any added elsewhere, not just this
        // handler.
        m_tweener.onFinished.Clear();
		m_callback(gameObject);
	}
	
	void OnDestroy()
	{
		m_tweener = null;
		m_callback = null;
	}
}
