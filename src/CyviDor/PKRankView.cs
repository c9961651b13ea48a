/*
 * Holds the ranking window's widgets and a pool of row wrappers. setRankList deactivates every
 * grid item and refills rows from a rank message, reusing pooled rows by index and creating new
 * ones only when the list is longer. Every new row's look button reports to this view. Clicking
 * one reads the player id from the button and opens a popup menu, and the chosen menu entry comes
 * back through onClickPopUpMenu. updateFriendState refreshes status icons on visible rows only.
 */
using System.Collections.Generic;
using com.bridano.v2.pkmatch;
using UnityEngine;

namespace CyviDor
{
	internal class PKRankView : UIWindowWrapper, IUIButtonWrapperEventListener, IPopupEventListener
	{
		public UIImageButtonWrapper m_btnClose;

		public UIScrollItemGridWrapper m_MyGrid;

		public UIScrollViewWrapper m_ScrollWrapper;

		/// <summary>
		/// The pool only grows in this class. Entry i is expected to match grid item i, and
		/// activeItemAt(index) relies on that.
		/// </summary>
		protected List<PKRankItemWrapper> m_mySelectList;

		public PKRankItemWrapper m_myRankWrapper;

		public UILabelWrapper m_titleTxt;

		protected bool m_bSystemList = true;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
			m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy, true);
			m_titleTxt = null;
			UIWrapperHelper.instance.dispose(m_myRankWrapper, false, destroy, true);
			m_myRankWrapper = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			m_mySelectList = new List<PKRankItemWrapper>();
		}

		private void createitem(List<ClientPKMatchPlayerInfo> list, int rankType)
		{
			int index = 0;
			foreach (ClientPKMatchPlayerInfo item in list)
			{
				PKRankItemWrapper itemWrapper = null;
				GameObject itemObject = null;
				// Example: a pool of 10 rows and a list of 12 players reuses rows 0 to 9 and
				// creates two more. With a list of 5, rows 5 to 9 stay deactivated from resetList.
				if (index >= m_mySelectList.Count)
				{
					itemObject = m_MyGrid.createItem();
					itemWrapper = itemObject.GetComponent<PKRankItemWrapper>();
					// The "look" key is how onUIButtonWrapperClick tells these many row buttons
					// apart from other buttons.
					itemWrapper.m_btnLook.buttonKey = "look";
					itemWrapper.m_btnLook.addListener(this);
					m_mySelectList.Add(itemWrapper);
				}
				else
				{
					itemWrapper = m_mySelectList[index];
				}
				itemWrapper.setDetails(item, rankType);
				m_MyGrid.activeItemAt(index);
				index++;
			}
			m_ScrollWrapper.scrollToTop(true);
		}

		public void reset()
		{
			resetList();
			m_myRankWrapper.hide();
		}

		private void resetList()
		{
			m_MyGrid.deactiveItems();
			m_ScrollWrapper.scrollToTop(true);
		}

		public void setMyRank()
		{
			ClientPKMatchPlayerInfo myPKInfoHelper = PkMatchProxy.getMyPKInfoHelper();
			if (myPKInfoHelper != null)
			{
				// The pinned row always uses type 2, so it always shows power. If the proxy has no
				// record, the row stays hidden from reset.
				m_myRankWrapper.setDetails(myPKInfoHelper, 2);
				m_myRankWrapper.show();
			}
		}

		public void updateFriendState()
		{
			foreach (PKRankItemWrapper mySelect in m_mySelectList)
			{
				// Rows deactivated by resetList are skipped.
				if (mySelect.visible)
				{
					mySelect.updateFriState();
				}
			}
		}

		public void setRankList(MessagePKMatchRankNoti newHistList)
		{
			resetList();
			createitem(newHistList.players, newHistList.rankType);
		}

		public void onClickPopUpMenu(PopbtnInfo info)
		{
			RoleUtility.processClickNickName(info);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Any button keyed "look" is treated as a row's look button. Its param is the player
			// id stored by PKRankItemWrapper.setDetails.
			if (wrapper.buttonKey.Equals("look"))
			{
				int playerId = (int)((IUIParamWrapper)wrapper).getParam();
				// The id is passed as a string, and this view is the listener that receives the
				// chosen menu entry.
				ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, playerId.ToString());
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
