/*
 * Window that holds the daily copy tiles plus the select and one-key panels. updateDetails
 * refreshes each tile's counts before its cooldown, because the cooldown display depends on the
 * count. updateCD only refreshes the cooldown text and relies on counts set earlier.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	class DayFightView : UIWindowWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public List<DayFightTypeWrapper> m_fightList;
		public DayFightSelectWrapper m_daySeletWrapper;
		public DayFightOneKeyWrapper m_oneWrapper;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_fightList, false, destroy);
			m_fightList = null;
			UIWrapperHelper.instance.dispose(m_daySeletWrapper, false, destroy);
			m_daySeletWrapper = null;
			UIWrapperHelper.instance.dispose(m_oneWrapper, false, destroy);
			m_oneWrapper = null;

		}

		protected override void onInitWrapper()
		{
			// The close button of the select panel is the only button this window listens to.
			m_daySeletWrapper.m_btnClose.addListener(this);
		}

		public void reset()
		{
			this.m_daySeletWrapper.hide();
			this.m_oneWrapper.hide();
		}

		public void updateDetails()
		{
			foreach (DayFightTypeWrapper wrapper in m_fightList)
			{
				// updateInfo must come first, since setCurCD reads the count param it writes.
				wrapper.updateInfo();
				wrapper.setCurCD();
			}
		}
		public void updateCD()
		{
			foreach (DayFightTypeWrapper wrapper in m_fightList)
			{
				wrapper.setCurCD();
			}
		}
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_daySeletWrapper.m_btnClose))
			{
				// Closing the select panel plays the window's tweener queue numbered 3 instead of
				// hiding the panel here.
				UITweenerWrapperManager.instance.playTweenerQueue("DayFightPF", 3, null);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{

		}
	}
}
