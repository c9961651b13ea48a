/*
 * Mediator for the flower gift window: it opens the window for a target id, keeps that target in
 * m_charid and refreshes the view from PureMVC notifications. OPEN_FLOWER is gated by system 25
 * being open and by daily limit 10 having uses left. initData resets the view, fills both avatars
 * and requests the send list and, for a positive target, the target's public info. Every other
 * notification is ignored while the window is hidden. A reward message from ITEM_CHANGE_SHOW_NOTI
 * is held until the send effect ends and is shown from onComplete.
 */
namespace CyviDor
{
	using UnityEngine;
	using System.Collections.Generic;
	using com.bridano.v2.item;
	using com.bridano.v2.social;

	//鲜花
	class FlowerMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private FlowerView m_view;
		
		//目标ID
		private int m_charid ;
		//物品消息
		private MessageAwardDropNoti m_Msg;

		public FlowerMediator():
			base("FLOWER_MEDIATOR", "FlowerPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
		{
		}
		
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<FlowerView>();	
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{						
			listInnerNotifies.Add("OPEN_FLOWER");
			
			listInnerNotifies.Add("MY_SEND_LIST_NOTI");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("CHAR_PUBLIC_INFO_NOTI");
			listInnerNotifies.Add("SELECT_SIMPLE_FRIEND");
			listInnerNotifies.Add("ONE_KEY_SELECT_FLOWER_FRIEND");
			listInnerNotifies.Add("SEND_FLOWER_END");	
			
			listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");	
		}
		
		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if(notification.Name.Equals("OPEN_FLOWER"))
			{
				
				bool bOpen = AppCC.instance.myPlayerController.isSysOpen(25);
				if(!bOpen)
				{
					string result = ConfigDataManagerCenter.getOpenConditonStr(25, true);
					AppCC.instance.promptController.showPromptGuideBox(result);
					return ;
				}
				LimitInfo limitInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getDayLimitInfo(10);
				int iDiffNum = limitInfo.totleCount - limitInfo.doneCount;
				if(iDiffNum <= 0)
				{
					string info = LanguageConfig.instance.getCommonString(60);
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(info);	
					return ;
				}
				// The body must be an int target id; 0 is accepted and leaves no target chosen.
				m_charid = (int)notification.Body;
				// When the window is already visible it is refreshed in place rather than shown
				// again.
				if(!isWindowVisibled())
				{
					GameFunction.showMediator("FLOWER_MEDIATOR");
				}
				else
				{
					initData();
				}
			}
			else if("ITEM_CHANGE_SHOW_NOTI" == notification.Name)
			{
				//不显示，直接返回
				if(!isWindowVisibled())
				{
					return;
				}

				MessageAwardDropNoti msg = (MessageAwardDropNoti)notification.Body;

				// Only award messages from system 67 are kept; they are shown when the send effect
				// finishes.
				if (67 != msg.system)
				{
					return;
				}
				m_Msg = msg;
			}
			else if (notification.Name.Equals("SEND_FLOWER_END"))
			{
				if(!isWindowVisibled())
				{
					return ;
				}
				
				// onComplete is passed only to the first effect, so the award tips follow that
				// effect's end.
				m_view.m_effect.play(string.Empty, onComplete);
				m_view.m_effect2.play(string.Empty);
			}
			else if(notification.Name.Equals("MY_SEND_LIST_NOTI"))
			{
				if(!isWindowVisibled()) 
				{
					return ;
				}	
				//更新
				m_view.setFlowerBtnState();			
				
			}
			else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
			{
				if (!isWindowVisibled())
				{
					return ;
				}
				
				//次数变化
				m_view.updateLimit();
			}
			else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
			{
				if (!isWindowVisibled())
				{
					return ;
				}
				
				m_view.updateNumValue();

				m_view.setFlowerBtnState();
			}
			//被赠送人的公共信息
			else if(notification.Name.Equals("CHAR_PUBLIC_INFO_NOTI"))
			{
				if(!isWindowVisibled())
				{
					return ;
				}
				GetCharVO vo = notification.Body as GetCharVO;
				// Replies for any target other than the current one are dropped, so a late reply
				// for a friend selected earlier cannot overwrite the card.
				if (vo.charId != m_charid)
				{
					return ;
				}
				
				m_view.setCharDeitalsInfo(vo.charId);
				m_view.setFlowerBtnState();
				
			}
			//选中好友
			else if("SELECT_SIMPLE_FRIEND" == notification.Name)
			{
				if(!isWindowVisibled()) 
				{
					return ;
				}
				ClientFriendInfo clientFriend = (ClientFriendInfo)notification.Body;
				// Selecting a friend replaces the target, updates the card at once and then
				// requests fuller info for it.
				m_charid = clientFriend.charid;
				
				m_view.setCharInfo(m_charid);
				getCharInfo();
			}
			else if ("ONE_KEY_SELECT_FLOWER_FRIEND" == notification.Name)
			{
				if(!isWindowVisibled()) 
				{
					return ;
				}

				m_charid = (int)notification.Body;
				
				m_view.setCharInfo(m_charid);
				getCharInfo();
			}
		}

		private void onComplete(UIAbstractEffectHookWrapper wrapper)
		{
			if(null != m_Msg)
			{
				EffectMediator.showAwardCommonTips(m_Msg.awards);
			}
		}

		protected override void doPrepareWindow()
		{
			initData();
		}
		
		protected override void doShowWindowInner()
		{

		}
		
		private void getCharInfo()
		{
			GetCharVO vo = new GetCharVO();
			vo.charId = m_charid;
			// The request always uses the player's own zone, not a zone taken from the target.
			vo.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
			SendNotification("GET_CHAR_PUBLIC_INFO_DO", vo);
		}
		
		protected void initData() 
		{
			m_view.updateLimit();
			m_view.updateNumValue();
			
			m_view.reset();
			m_view.setCharInfo(m_charid);
			m_view.setCharDeitalsInfo(m_charid);
			//自己
			m_view.setMyAvatar();
			//查询
			SendNotification("GET_MY_SEND_LIST_DO");
			//用于请求他人的详情
			if (m_charid > 0)
			{
				getCharInfo();
			}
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
			// Clearing the target on hide means a later show without OPEN_FLOWER starts with no
			// target.
			m_charid = 0;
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
