/*
 * Drives the main arena screen. On prepare it fills the hourly points from the fight list cached
 * in the proxy, or requests that list if none is cached, and then refreshes the challenge limit
 * and my points. While the window is visible, each subscribed notification refreshes one part of
 * the view; a day rollover requests a new list, and the reply updates the hourly points. Close
 * goes back to the city. The buy button opens a cost prompt, and its Ok answer, tagged "buy",
 * comes back through onPromptResponse to send the purchase request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using CyviDor;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
	//竞技场
	public class PKMatchMediator : BaseNavigationApplicationViewMediator, IPromptEventListener ,IUIButtonWrapperEventListener
	{
		private PKMatchView m_view;

		/// <summary>
		/// Reset on every prepare.
		/// </summary>
		private bool m_isPlayYet;

		protected int m_nChallengePlayer;	// 剩余挑战次数

		public PKMatchMediator() : base("PK_MATCH_MEDIATOR", "PkMatchPF", 
		                               UIWidget.Pivot.Center, 
		                               -1, 
		                               0 , 
		                               0,
		                               true,
		                               false
		                              )
		{
		}
		
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<PKMatchView>();
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("PK_MATCH_FIGHT_LIST_NOTI");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("SKIP_DAY_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			
		}
		
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("PK_MATCH_FIGHT_LIST_NOTI"))
			{
				// Updates that arrive while the window is hidden are dropped; doPrepareWindow
				// rebuilds the same parts from the proxy and limits on the next open.
				if (!isWindowVisibled())
					return;
				
				// Reads the list stored in the proxy rather than the notification body.
				MessagePKMatchListNoti msg = PkMatchProxy.getPkMsg();

				m_view.updateMyGetPointPerHour(msg);
						
			}else if(notification.Name.Equals("SKIP_DAY_NOTI"))
			{
				// 跨天则刷新界面数据
				// 需要判断窗口是否显示

				if (!isWindowVisibled())
					return;
				
				// A new day resets limits and standings, so the fight list is requested again.
				SendNotification(ApplicationNotificationCenter.GET_PK_MATCH_FIGHT_LIST_DO);
			}else if(notification.Name.Equals("DAY_LIMIT_NOTI"))
			{
				if (!isWindowVisibled())
					return;
				
				// The daily limits changed, so the remaining challenge count and the buy button's
				// stored limit are recomputed.
				m_view.setLimit ();
			}
			else if ( notification.Name.Equals("CHAR_NUM_VALUE_CHANGE") ) {
				if (!isWindowVisibled())
					return;
				// A character value change can move my points, so only that part of the view is
				// refreshed.
				m_view.updateMyPoint();
			}
		}
		//界面主内容相关处理
		protected override void doPrepareWindow ()
		{
			m_isPlayYet = false;
			initData();
		}
		
		protected override void doShowWindowInner()
		{
			// SHOW_STRONG is a one-shot flag, cleared before sending OPEN_STRONG so the request
			// fires only once.
			bool isShow = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.SHOW_STRONG);
			if (isShow)
			{
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SHOW_STRONG,false);
				
				SendNotification("OPEN_STRONG");
			}
			
			
		}
		
		protected override void doHideWindowInner()
		{
			
		}

		
		protected void initData(){
			MessagePKMatchListNoti nList = PkMatchProxy.getPkMsg ();
			
			// The list is requested only when the proxy has none; its arrival through
			// PK_MATCH_FIGHT_LIST_NOTI fills the hourly points.
			if (nList == null) {
				SendNotification (ApplicationNotificationCenter.GET_PK_MATCH_FIGHT_LIST_DO);
			} else {
				m_view.updateMyGetPointPerHour (nList);
			}
			// These run in both branches, so the limit and points show at once even while a list
			// request is still pending.
			m_view.setLimit();
			m_view.updateMyPoint ();
			
		}
		
		//注册自己监听的事件
		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);			
			m_view.m_btnAddCount.addListener (this);
		}
		
		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
			m_view.m_btnAddCount.removeListener (this);
		}

		//释放资源
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner ();
			m_view = null;
		}
		
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if(buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				// The tag is the "buy" string passed to showPromptCostTwoLineBox below; any other
				// tag does nothing.
				string str = (string)param;
				if (str.Equals ("buy")) {
					SendNotification(ApplicationNotificationCenter.PK_MATCH_BUY_DO);
				}
			}
		}
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose)) {				
				// Close leaves through city navigation instead of hideWindow, as befits this
				// navigation-type mediator.
				SendNotification (ApplicationNotificationCenter.GO_BACK_CITY);
			} else if(wrapper.Equals(m_view.m_btnAddCount)){
				
				// The cast expects the view to have stored the purchase LimitInfo as this button's
				// param.
				LimitInfo playerInfo = (LimitInfo)((IUIParamWrapper)wrapper).getParam();
				// Purchases left today; zero shows a notice instead of the cost prompt.
				int leftCount = playerInfo.totleCount - playerInfo.doneCount;
				// 剩余购买次数等于0
				if (leftCount == Constants.NUMBER_ZERO)
				{
					AppCC.instance.promptController.showPromptGuideBox(
						LanguageConfig.instance.getCommonString(674)
						, false, PromptDefine.AudioStyle.Common);
					
					return;
				}
				// 处理消耗数据
				KeyValueVO kv = ConfigDataManagerCenter.getPkBuyConsume(playerInfo.doneCount + 1);
				KeyValueVO shoppingMondy = ConsumeUtility.getComsumeListFirstVO(kv.m_key, kv.m_value);
				string promptText = LanguageConfig.instance.getCommonString(670);
				// The confirm line is built with the remaining purchase count as its argument.
				string sureText = LanguageConfig.instance.getCommonString(299, leftCount);
				// This mediator is passed as the listener with the tag "buy", so confirming the
				// prompt calls onPromptResponse above.
				ApplicationControllerCenter.getInstance().promptApplicationController ().showPromptCostTwoLineBox(promptText,sureText, 
				                                                                                                  shoppingMondy, "buy", this, PromptDefine.AudioStyle.Confirm);
			}
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
			
		}
	}
}
