/*
 * Fires one-shot callbacks once a set number of seconds has passed since the component was enabled
 * or reset. addEvent registers events; each tick adds elapsed time to a running count and fires
 * every unfired event that is due. In sync-key battle mode, ticks come from GlobalTimer listener
 * calls; otherwise they come from Update using GlobalTimer.deltaTime. Enabling or disabling zeroes
 * the count and re-arms every event.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using UnityEngine;

public class TimeEventData : MonoBehaviour, IGlobalTimerEventListener
{
    public class TimeEventDataParam
	{
		public float time;
		public System.Object param;
		public UIStatic.UIDelegate<System.Object> callback;
		/// <summary>
		/// Marks an event as fired; reset clears it so the event can fire again.
		/// </summary>
		public bool used;

        public TimeEventDataParam(float vTime, UIStatic.UIDelegate<System.Object> vCallback, System.Object vParam)
		{
			time = vTime;
			param = vParam;
			callback = vCallback;
		}
	};
	
	private bool m_syncMode;
	private float m_timeCount;
	private List<TimeEventDataParam> m_params = new List<TimeEventDataParam>();
	
	void Update()
	{
		if (m_syncMode)
		{
			return;
		}
		
		this.updateInner(GlobalTimer.deltaTime);
	}
	
	protected void updateInner(float deltaTime)
	{
		m_timeCount += deltaTime;
		
		if (m_params.Count > 0)
		{
			int i = m_params.Count;
			// Runs newest first: events at 1 and 2 seconds that both fall due in the same tick
			// fire the 2-second callback first.
			for (int index = i - 1; index >= 0; index--)
			{
				sendEvent(m_timeCount, m_params[index]);
			}
		}		
	}
	
	void Start()
	{
		// The mode is read once here, so the listener added here is the one removed in OnDestroy.
		m_syncMode = ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode();
		if (m_syncMode)
		{
			GlobalTimer.getInstance().addGlobalTimerEventListener(this);
		}
	}
	
	void OnEnable()
	{
		reset();
	}
	
	void OnDisable()
	{
		reset();
	}
	
	void OnDestroy()
	{
		if (m_syncMode)
		{
			GlobalTimer.getInstance().removeGlobalTimerEventListener(this);	
		}
	}
	
	public void reset()
	{
		m_timeCount = 0;
		if (m_params.Count > 0)
		{
			for(int count = m_params.Count, i = 0; i < count; i ++)
			{
				m_params[i].used = false;
			}
		}
	}
	
	public void addEvent(float time, UIStatic.UIDelegate<System.Object> callback, System.Object param)
	{
		m_params.Add(new TimeEventDataParam(time, callback, param));
	}
	
	protected void sendEvent(float timeCount, TimeEventDataParam param)
	{
		if (param.used)
		{
			return;
		}
		// Example: an event at 1.5 seconds with 0.5-second ticks fires on the third tick, when the
		// count reaches 1.5.
		if (m_timeCount >= param.time)
		{
			param.used = true;
			if (param.callback != null)
			{
				param.callback(param.param);
			}
		}
	}
	
	#region IGlobalTimerEventListener implementation

	public bool onGlobalTimerEvent (GlobalTimerParam param)
	{
		updateInner(param.deltaTime);
		return false;
	}

	#endregion
}
