/*
 * Draws the flower ranking as a scroll grid of rank rows, reusing row wrappers across refreshes,
 * and offers a popup menu from each row's look button. setRankList deactivates every row, then
 * fills one row per rank entry. Row clicks open popup menu 1 with this view as listener, and
 * choosing type 1 handles the nickname click and closes the ranking window.
 */
namespace CyviDor
{
	using UnityEngine;
	using System.Collections.Generic;
	using com.bridano.v2.social;
	
	class FlowerRankView: UIWindowWrapper, IUIButtonWrapperEventListener, IPopupEventListener
	{			
		//关闭
		public UIImageButtonWrapper m_btnClose;
		
		
		public UIScrollViewWrapper m_chatScrollWrapper;
		
		public UIScrollItemGridWrapper m_grid;

		
		/// <summary>
		/// Cache of row wrappers, appended in creation order so entry i matches the i-th grid item
		/// created.
		/// </summary>
		protected List<RankItemWrapper> m_itemList;

		//暂无排行
		public UISpriteWrapper m_noSP;
		
		public FlowerRankView()
		{
			
		}
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_itemList, false, destroy);
			m_itemList = null;
			
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			m_btnClose = null;
			
			UIWrapperHelper.instance.dispose(m_chatScrollWrapper, false, destroy);
			m_chatScrollWrapper = null;
			UIWrapperHelper.instance.dispose(m_grid, false, destroy);
			m_grid = null;

			UIWrapperHelper.instance.dispose(m_noSP, false, destroy);
			m_noSP = null;
		}
		
		protected override void onInitWrapper()
		{
			m_itemList = new List<RankItemWrapper>();

		}
		public void reset()
		{
			resetTitleList();
		}
		
		public void resetTitleList()
		{	
			m_grid.deactiveItems();
			m_chatScrollWrapper.scrollToTop(true);
			m_noSP.hide();
		}
		
		public void setRankList()
		{
			resetTitleList();
			
			//自己的
			int myxq =  ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData().getXiangQi();
			
			List<ClientFlowerRank> list = ApplicationControllerCenter.getInstance().friendController.getFlowerRankList();
			
			// Rows are reused by index and created only past the cache; e.g. with 3 cached and 5
			// entries, rows 0 to 2 are reused and rows 3 and 4 created, while with 2 entries row 2
			// stays deactivated.
			for(int i = 0; i < list.Count; ++i)
			{
				RankItemWrapper itemWrapper = null;
				GameObject item = null;
				
				if(i >= m_itemList.Count)
				{
					item = m_grid.createItem();
					
					itemWrapper = item.GetComponent<RankItemWrapper>();
					
					m_itemList.Add(itemWrapper);
				}
				else
				{
					itemWrapper = m_itemList[i];
				}
				
				ClientFlowerRank vo = list[i];
				itemWrapper.setFlowerRank(vo);
				m_grid.activeItemAt(i);
				
			}
			
			m_chatScrollWrapper.scrollToTop(true);
			// An empty list shows the no-ranking sprite that resetTitleList hid.
			if (list.Count == 0)
			{
				m_noSP.show();
			}
		}
		public void updateFriState()
		{
			foreach(RankItemWrapper wrapper in m_itemList)
			{
				// Skips rows that are not visible, so rows left from a longer earlier list are not
				// updated.
				if(!wrapper.visible)
				{
					continue;
				}
				
				wrapper.updateState();
			}
		}

		public void onClickPopUpMenu(PopbtnInfo info)
		{
			if( info.m_type == 1)
			{
				RoleUtility.processClickNickName(info);
				GameFunction.hideMediator("FLOWER_RANK_MEDIATOR");
			}
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if(wrapper.buttonKey.Equals("look"))
			{
				// The look button's parameter must be an int id; it is passed to the popup as a
				// string.
				int info = (int)((IUIParamWrapper)wrapper).getParam();
				ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, info.ToString());			
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{}
	}	
}
