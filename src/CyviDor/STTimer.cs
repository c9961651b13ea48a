using UnityEngine;
using System;
namespace CyviDor
{
	/// <summary>
	/// Sample timer.
	/// Way to use: add event and add repeat time, and the start.
	/// </summary>
	public class STTimer : IGlobalTimerLocalListener
	{
		/// <summary>
		/// The time handler.
		/// </summary>
		public delegate void EventHandler();//事件转换函数
		/// <summary>
		/// 设置timer后，timer就会随着时间调用此event
		/// </summary>
		public event EventHandler tick;

		private bool b_Tricking;/// <summary>
		/// The trigger interval of the timer
		/// </summary>
		private float f_TriggerTime = 0;/// <summary>
		/// The time elapsed in the current interval
		/// </summary>
		private float f_CurTime = 0;


		public STTimer(float second, EventHandler eventHand)
		{
			f_CurTime = 0;
			f_TriggerTime = second;

			// Assignment replaces any handlers already attached to tick.
			tick = eventHand;
			// A new timer is idle until Start, Continue or Restart is called.
			Stop();
		}

		public void unregisterEvent()
		{
			tick = null;
			// Detaches from the global timer as well, so the timer stops receiving ticks even if
			// it is still flagged as running.
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}
        /// <summary>
        /// Determines whether this instance is start.
        /// </summary>
        /// <returns><c>true</c> if this instance is start; otherwise, <c>false</c>.</returns>
        public bool isStart()
        {
            return b_Tricking;
        }
        /// <summary>
        /// Start this timer.
        /// </summary>
        public void Start()
        {
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
            f_CurTime=0;
            b_Tricking = true;
        }
		/// <summary>
		/// Stop this timer.
		/// </summary>
		public void Stop()
		{
			b_Tricking = false;
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}
		
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			Update(param.deltaTime);
			return true;
		}
		/// <summary>
		/// The update function of STTimer
		/// </summary>
		void Update(float deltaTime)
		{
			if (b_Tricking)
			{
				f_CurTime+=(float)(deltaTime);
				// At most one tick fires per frame, and the leftover time past the interval is
				// discarded, e.g. interval 1 with 1.3 elapsed fires once and restarts from 0.
				if (f_CurTime >= f_TriggerTime)
				{
					f_CurTime = 0;
					// tick is null after unregisterEvent, and the timer may have been started again.
					if (tick != null)
						tick();
				}
			}
		}
		/// <summary>
		/// Continue timer when after STTimer.Stop() is called.
		/// </summary>
		public void Continue()
		{
			// Unlike Start and Restart, the elapsed time kept by Stop is not zeroed.
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			b_Tricking = true;
		}
		/// <summary>
		/// Restart timer.
		/// </summary>
		public void Restart()
		{
			GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			b_Tricking = true;
			f_CurTime = 0;
		}

		/// <summary>
		/// Reset the trigger time.
		/// </summary>
		public void ResetTriggerTime(float second) {
			f_TriggerTime = second;
		}
	}
}
