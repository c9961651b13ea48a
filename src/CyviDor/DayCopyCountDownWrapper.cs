/*
 * Drives a countdown for the current time and one for the best time, which is swapped for a "none"
 * display when the best is zero.
 */
using UnityEngine;


namespace CyviDor
{
	public class DayCopyCountDownWrapper : UIWrapper
	{
		public CountDownWrapper m_countNow;
		public CountDownWrapper m_countBest;
		public CountDownWrapper m_countBestNone;
	
		protected override void onDispose(bool destroy)
		{
			base.onDispose (destroy);
			
			
			UIWrapperHelper.instance.dispose (m_countNow, false, destroy, true);
			m_countNow = null;
			UIWrapperHelper.instance.dispose (m_countBest, false, destroy, true);
			m_countBest = null;
			UIWrapperHelper.instance.dispose (m_countBestNone, false, destroy, true);
			m_countBestNone = null;
		}
		
		public void setNowSecs(int secs)
		{
			m_countNow.setCountDownMC(secs);
		}
		
		public void setBestSecs(int secs)
		{
			// Zero shows the none display in place of the best countdown; any other value hides it
			// and shows and sets the best countdown.
			if(secs == 0)
			{
				m_countBestNone.show();
				m_countBest.hide();
			}else
			{
				m_countBestNone.hide();
				m_countBest.show();
				m_countBest.setCountDownMC(secs);
			}
		}
	}
}			
