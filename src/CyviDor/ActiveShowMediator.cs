/*
 * Runs a popup window that shows an achievement view or an activity view, and handles the requests
 * that open it. The TRY_OPEN_ALIVE and TRY_OPEN_ACHIEVE notifications first check whether system
 * 36 is open, then store the requested mode in m_showType before showing the window. When the
 * window is prepared, initData reads that mode. Refresh notifications are dropped while the window
 * is hidden, and those that pass only update the sub-panel that is visible. A guide-target handler
 * is registered when the UIs are initialized and unregistered on destroy. Through it, a guide step
 * can find a list item by its numeric index.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.quest;
using com.bridano.v2.item;
using PureMVC.Interfaces;
using com.bridano.v2.mail;
using com.bridano.v2.Operating;
using com.bridano.v2.activity;


namespace CyviDor
{
	internal class ActiveShowMediator : BaseWindowApplicationViewMediator ,  IUIButtonWrapperEventListener
	{
		private ActiveShowView m_view;
		/// <summary>
		/// Set by the TRY_OPEN_* branches before the window is shown, read by initData, and put
		/// back to ACHIEVE on hide. An open that does not go through those branches therefore shows
		/// the ACHIEVE mode.
		/// </summary>
		private int m_showType = ActiveShowView.ACHIEVE;
		public ActiveShowMediator(): base( "ACT_SHOW_MEDIATOR", "ActiveShowPF",
				UIWidget.Pivot.Center, 
				CommonEnumDefine.WindowLayerIndex.Popup)
		{
		}

		
		protected override void doInitUIs(UnityEngine.GameObject view)
		{
			// This registration is paired with unregisterGuideTargetHandler in
			// doDestroyWindowInner, which uses the same key.
			m_view = view.GetComponent<ActiveShowView>();
			//初始化引导模块
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler("SELECT_ACTIVE_ITEM_BY_INDEX", new GuideApplicationController.GuideTargetHandler(onSelectActiveItemByIndex));
		}

		
		protected override void listNotificationInterestsInner(List< string > listInnerNotifies)
		{
			// Each name added here has a matching branch in handleNotificationInner. A new
			// notification needs both an entry here and a branch there.
			listInnerNotifies.Add("TASK_INFO_NOTI");
			listInnerNotifies.Add("ALIVE_INFO_NOTI");
			listInnerNotifies.Add("TRY_OPEN_ALIVE");
			listInnerNotifies.Add("TRY_OPEN_ACHIEVE");
			listInnerNotifies.Add("MAIL_NOTI");
			listInnerNotifies.Add("READ_MAIL_END");
			listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
			listInnerNotifies.Add("TRY_ENTER_CUR_20COPY");//地宫密宝
			listInnerNotifies.Add("TRY_ENTER_CUR_21COPY");//珍珑棋局
			listInnerNotifies.Add("TRY_ENTER_TIME_HAT");//时间帽子
			listInnerNotifies.Add("GROW_FUND_NOTI");
			listInnerNotifies.Add("BUY_GOLD_END");
			listInnerNotifies.Add("BUY_GOLD_HIS_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
		}
		
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("TRY_OPEN_ALIVE"))
			{
				// If system 36 is closed, the player sees its open-condition text and the window
				// is not shown.
				bool isOpenSys = AppCC.instance.myPlayerController.isSysOpen(36);
				if (!isOpenSys)
				{
				    string conditionStr = ConfigDataManagerCenter.getOpenConditonStr(36, true);
					AppCC.instance.promptController.showPromptGuideBox(conditionStr);
					return;
				}
				
				// The mode must be stored before showMediator, because initData passes m_showType
				// to m_view.reset when the window is prepared.
				m_showType = ActiveShowView.ACTIVE;
				GameFunction.showMediator("ACT_SHOW_MEDIATOR");
			}
			else if (notification.Name.Equals("TRY_OPEN_ACHIEVE"))
			{
				bool isOpenSys = AppCC.instance.myPlayerController.isSysOpen(36);
				if (!isOpenSys)
				{
                    string conditionStr = ConfigDataManagerCenter.getOpenConditonStr(36, true);
                    AppCC.instance.promptController.showPromptGuideBox(conditionStr);
					return;
				}
				m_showType = ActiveShowView.ACHIEVE;
				GameFunction.showMediator("ACT_SHOW_MEDIATOR");
			}
			else if (notification.Name.Equals("MAIL_NOTI") ||
			        notification.Name.Equals("READ_MAIL_END"))
			{
			    // While the window is hidden, updates are skipped; initData rebuilds the lists the
			    // next time it is shown.
			    if (!isWindowVisibled())
			    {
			        return;
			    }
			    m_view.updateAchieveList();
			    m_view.setAliveState();
			}
			else if (notification.Name.Equals("TRY_ENTER_CUR_20COPY"))
			{
				tryEntry20Copy();
			}
			else if (notification.Name.Equals("TRY_ENTER_CUR_21COPY"))
			{
				tryEntry21Copy();
			}
			else if (notification.Name.Equals("TRY_ENTER_TIME_HAT"))
			{
				tryEntryHatCopy();
			}
			else if (notification.Name.Equals("TASK_INFO_NOTI"))
			{
				if (!isWindowVisibled())
			    {
			        return;
			    }
				m_view.updateRecordList();
				m_view.updateAchieveList();
				m_view.setAliveState();
			}
			else if (notification.Name.Equals("ALIVE_INFO_NOTI"))
			{
			    if (!isWindowVisibled())
			    {
			        return;
			    }
				m_view.updateAliveInfo();
				m_view.setAliveState();
			}
			else if (notification.Name.Equals("GROW_FUND_NOTI"))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				// Only the grow panel is refreshed, and only while it is the visible one.
				if (m_view.m_growWrapper.visible)
				{
					m_view.m_growWrapper.updateAwardState();
					m_view.setAliveState();
				}
			}
			else if (notification.Name.Equals("BUY_GOLD_END"))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				if (m_view.m_buyGoldWrapper.visible)
				{
					m_view.m_buyGoldWrapper.updateState();
					
					m_view.m_buyGoldWrapper.playEffect();
				}
			}
			else if(notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
			{
				if (!isWindowVisibled()){return;}
				// The buy-gold panel takes priority; the grow panel's cost is updated only when
				// the buy-gold panel is hidden.
				if (m_view.m_buyGoldWrapper.visible)
				{
					m_view.m_buyGoldWrapper.updateState();
				}
				else if (m_view.m_growWrapper.visible)
				{
					m_view.m_growWrapper.updateCost();
				}
			}
			else if (notification.Name.Equals("BUY_GOLD_HIS_NOTI"))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				if (m_view.m_buyGoldWrapper.visible)
				{
					// The explicit cast throws InvalidCastException if the body is anything other
					// than a List<ClientBuyGoldLog>.
					List<ClientBuyGoldLog> buyLogs = (List<ClientBuyGoldLog>) notification.Body;
					m_view.m_buyGoldWrapper.updateHistory(buyLogs);
				}
			}
			else if ("ITEM_CHANGE_SHOW_NOTI".Equals(notification.Name))
			{
				if (!isWindowVisibled())
			    {
			        return;
			    }
				// The body must be a MessageAwardDropNoti, or the cast throws.
				showGetAward((MessageAwardDropNoti) notification.Body);
			}
		}

		/// <summary>
		/// Static, so it can be called without a mediator instance. It asks mailController for the
		/// _100Floor activity. A missing activity, or one whose state is not 2, shows common string
		/// 2265. Otherwise it sends JOIN_ACITIVITY_DO with a KeyValueVO of the activity id and 0.
		/// </summary>
		public static void tryEntry20Copy()
		{
			com.bridano.v2.activity.ClientActivityInfo activity = AppCC.instance.mailController.
				getAliveActivityBy(kActivityType.enmActivityType_100Floor);		// 20类型的活动
			if (activity == null)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2265));
				return;
			}
			if (activity.state != 2)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2265));
				return;
			}
			//请求进入活动
			ApplicationFacade.getInstance().SendNotification("JOIN_ACITIVITY_DO", new KeyValueVO(activity.activityid, 0));
		}

		/// <summary>
		/// Same checks and join request as tryEntry20Copy, but for the _SmallGame activity type.
		/// </summary>
		public static void tryEntryHatCopy()
		{
			com.bridano.v2.activity.ClientActivityInfo activity = AppCC.instance.mailController.
				getAliveActivityBy(kActivityType.enmActivityType_SmallGame);		// 22类型的活动
			if (activity == null)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2265));
				return;
			}
			if (activity.state != 2)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2265));
				return;
			}
			//请求进入活动
			ApplicationFacade.getInstance().SendNotification("JOIN_ACITIVITY_DO", new KeyValueVO(activity.activityid, 0));
		}
		
		/// <summary>
		/// Same checks and join request as tryEntry20Copy, but for the _100Meter activity type.
		/// </summary>
		public static void tryEntry21Copy()
		{
			com.bridano.v2.activity.ClientActivityInfo activity = AppCC.instance.mailController.
				getAliveActivityBy(kActivityType.enmActivityType_100Meter);		// 21类型的活动
			if (activity == null)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2265));
				return;
			}
			if (activity.state != 2)
			{
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2265));
				return;
			}
			//请求进入活动
			ApplicationFacade.getInstance().SendNotification("JOIN_ACITIVITY_DO", new KeyValueVO(activity.activityid, 0));
		}
		
		protected void showGetAward(MessageAwardDropNoti msg)
		{
			// When system is not specified, nothing is shown. Of the specified values, only system
			// 82 shows the award tips.
			if (!msg.systemSpecified)
			{
				return;
			}
			if (msg.system == 82)//特殊系统消息
			{
				EffectMediator.showAwardCommonTips(msg.awards, null, null);
			}
		}
		
		protected override void doPrepareWindow()
		{
			initData();
		}
		
		protected override void doShowWindowInner()
		{
			// Runs after doPrepareWindow, so the achievement list is refreshed again once the
			// window is showing.
			m_view.updateAchieveList();
		}
		
		protected void initData()
		{
			// The reset must come before the lists are built, so that initActList and the alive
			// updates work on the mode chosen here.
			m_view.reset(m_showType);
			//离线进来的,或者从活动系统跳过来的，使用事件不行，使用请求获得数据比较简单
			ApplicationFacade.getInstance().SendNotification("GET_ALIVE_INFO_DO");
			//初始化成就 列表 
			
			m_view.initActList(true);
			// This draws alive info from whatever data is present now. The GET_ALIVE_INFO_DO reply
			// arrives later as ALIVE_INFO_NOTI and redraws it while the window is visible.
			m_view.updateAliveInfo();
			m_view.setAliveState();
		}
		
		protected override void addEvent()
		{
			// The listener is paired with removeListener in removeEvent, so clicks are delivered
			// only between these two calls.
			m_view.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}
		
		
		protected override void doHideWindowInner()
		{
			m_showType = ActiveShowView.ACHIEVE;
		}
		
		

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			//移除引导目标注册
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler("SELECT_ACTIVE_ITEM_BY_INDEX");
			
			m_view = null;
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Only the close button is handled; it hides the window by calling hideWindow(false).
			if (wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow(false);
				return;
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
			
		}

		/// <summary>
		/// 按目标名称获取目标
		/// </summary>
		/// <param name="targetName"></param>
		/// <returns></returns>
		protected GuideTarget onSelectActiveItemByIndex(string targetName)
		{
			// targetName must be a decimal index: for example, "3" selects item 3. If the text
			// does not parse, the view is gone, or there is no item at that index, the result is
			// null. An existing GuideTarget is reused, and one is added only if absent. In both
			// cases it is set up as a button that keeps tracking its position.
			int actItemIndex = 0;
			if (m_view != null && int.TryParse(targetName, out actItemIndex))
			{
				UnityEngine.GameObject itemObject = m_view.getItemByIndex(actItemIndex);
				if (itemObject != null)
				{
					GuideTarget gt = itemObject.GetComponent<GuideTarget>();
					if (gt == null)
					{
						gt = itemObject.AddComponent<GuideTarget>();
					}
					gt.targetType = GuideTarget.TargetType.Button;
					gt.updatePositionAlways = true;
					return gt;
				}
			}
			return null;
		}
	}
}
