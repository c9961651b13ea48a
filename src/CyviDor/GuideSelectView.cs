/*
 * Holds the guide selection screen's close button, page control and two lists of tower copy config
 * data. On wrapper initialization it creates both lists and subscribes itself to the page control.
 */
using com.bridano.v2.tower;
using System.Collections.Generic;

namespace CyviDor
{
	class GuideSelectView : UIWindowWrapper
		, IUIButtonWrapperEventListener
		, IUIPageControlWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public UIPageControlWrapper m_pageBtn;
		public List<TowerCopyConfigData> m_CurShowArray;
		public List<TowerCopyConfigData> m_TotleItemArray;
		protected int PAGE_ITEM_COUNT = 2;


		protected override void onInitWrapper()
		{
			m_CurShowArray = new List<TowerCopyConfigData>();
			m_TotleItemArray = new List<TowerCopyConfigData>();
			// This subscription is what routes page changes to onUIPageControlWrapperPageChange
			// below.
			m_pageBtn.addListener(this);
		}



		public void reset()
		{

		}


		#region 事件回调
		public void onUIPageControlWrapperPageChange(UIPageControlWrapper wrapper, int currentPage)
		{

		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
		#endregion
	}
}
