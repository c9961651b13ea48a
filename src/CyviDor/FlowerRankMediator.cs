/*
 * Mediator for the flower ranking window. Preparing the window clears the list, showing it
 * requests the ranking with GET_FLOWER_RANK_DO, and the FLOWER_RANK_NOTI reply fills the view.
 * FRIEND_INFO_NOTI refreshes the state of the visible rows, and the close button hides the window.
 */
namespace CyviDor
{
	using UnityEngine;
	using System.Collections.Generic;
	
	//鲜花排行榜中介
	class FlowerRankMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private FlowerRankView m_view;
		
		private int m_charid ;

		public FlowerRankMediator() :
			base("FLOWER_RANK_MEDIATOR", "FlowerRankPF", 
			     UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
		{
		}
		
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<FlowerRankView>();	
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{						
			listInnerNotifies.Add("FLOWER_RANK_NOTI");
			listInnerNotifies.Add("FRIEND_INFO_NOTI");
			
		}
		
		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name.Equals("FLOWER_RANK_NOTI"))
			{
				// Updates that arrive while hidden are skipped; the next show requests fresh data
				// anyway.
				if (!isWindowVisibled())
				{
					return ;
				}
				m_view.setRankList();
			}
			else if(notification.Name.Equals("FRIEND_INFO_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return ;
				}
				m_view.updateFriState();
			}
			else if(notification.Name.Equals("MY_SEND_LIST_NOTI"))
			{
				if(!isWindowVisibled()) 
				{
					return ;
				}			
			}
		}

		
		protected override void doPrepareWindow()
		{
			initData();
		}
		
		protected override void doShowWindowInner()
		{
			// The request is sent on every show, so the list is rebuilt each time the window
			// opens.
			SendNotification("GET_FLOWER_RANK_DO");
		}
		
		
		protected void initData() 
		{
			// Clears the rows and hides the empty-list sprite before the ranking reply arrives.
			m_view.reset();
		}
		
		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);
			
		}
		
		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}
		
		protected override void doHideWindowInner()
		{
		}
		
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			m_view = null;
		}
		
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow(false);
			}
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{}
	}
}
