/*
 * Finishes after a set time, counted from the deltaTime passed to each updateState call.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	/// <summary>
	/// 定时器
	/// </summary>
	public class LoadAssetTimer : LoadAsset {

		private float m_time;
		private float m_timeCount;

		public LoadAssetTimer(string name):base(name){

		}

		public void setAsset(float time)
		{
			m_time = time;
		}

		protected override void loadInner ()
		{
			base.loadInner ();
			setStateLoading();
		}

		protected override void updateStateInner(float deltaTime)
		{
			base.updateStateInner (deltaTime);
			m_timeCount += deltaTime;

			// For example, with a time of 2, progress is 0.25 after 0.5 seconds. A time of 0
			// finishes on the first update, before any division.
			if(m_timeCount >= m_time)
			{
				m_timeCount = m_time;
				setStateCompleteWait();
			}
			else
			{
				updateProgress(m_timeCount/m_time);
			}
		}
	}
}
