/*
 * Lists match reports in a scrolling grid, reusing row components kept in m_mySelectList across
 * calls. setLevelAward scrolls to the top, deactivates the grid items, then fills rows from the
 * list in reverse order. It creates a grid item only when entries outnumber cached rows.
 */
using UnityEngine;
using System.Collections.Generic;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	class PkScoreReportWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		protected List<PkScoreReportItemWrapper> m_mySelectList;


		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		
		protected override void onDispose(bool destroy) 
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper = null;
		}
		
		/// <summary>
		/// The row cache is created here, so setLevelAward needs onInitWrapper to have run first.
		/// </summary>
		protected override void onInitWrapper() 
		{
			base.onInitWrapper();
			m_mySelectList = new List<PkScoreReportItemWrapper>();
		}
		public void resetScroll ()
		{
			m_ScrollWrapper.scrollToTop(true);
			m_MyGrid.deactiveItems();
		}
		public void reset()
		{
			resetScroll();
		} 

        public void setLevelAward(List<ClientPKScoreSingleMatchInfo> list)
		{
			resetScroll();
			int count = 0;
            // The last list entry fills row 0: with 3 entries, index 2 goes to row 0 and index 0
            // to row 2.
            for (int i = list.Count - 1; i >= 0; i--)
			{
                ClientPKScoreSingleMatchInfo item = list[i];
				
				PkScoreReportItemWrapper btn = null;
				GameObject row = null;
				if (count>=m_mySelectList.Count)
				{
					row = m_MyGrid.createItem();
					
					btn = row.GetComponent<PkScoreReportItemWrapper>();
					m_mySelectList.Add(btn);
				}
				else
				{
					btn = m_mySelectList[count];
				}
				btn.setDetails(item);
				
				// Only rows that receive data are activated; cached rows beyond the list stay as
				// deactiveItems left them.
				m_MyGrid.activeItemAt(count);
				count++;
			}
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

		
	}
}
