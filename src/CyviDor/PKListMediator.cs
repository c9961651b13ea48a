/*
 * Mediator for the PK list window. On prepare it resets the PKListView, fills the challenge limit
 * and rank list, and requests match history. Each listed notification refreshes one view section,
 * and only while the window is visible. On hide it writes the player's current rank into
 * GlobalStateCenter. It also writes the rank of the player named by the view's m_fightCharid,
 * which the view records on its last fight click.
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
	public class PKListMediator : BaseWindowApplicationViewMediator , IUIButtonWrapperEventListener
	{
		private PKListView m_view;
		public PKListMediator() : base("PK_LIST_MEDIATOR", "PkMatchListPF", 
		                               UIWidget.Pivot.Center, 
		                               CommonEnumDefine.WindowLayerIndex.Popup, 
		                               -1)
		{
			
		}
		
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<PKListView>();
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("PK_MATCH_HISTORY_NOTI");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("PK_MATCH_FIGHT_LIST_NOTI");
		}
		
		/// <summary>
		/// Updates are dropped while hidden; doPrepareWindow redraws limit, rank list and history
		/// request on the next open.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("DAY_LIMIT_NOTI"))
			{
				if (!isWindowVisibled())
					return;
				
				m_view.setLimit();
			}else if(notification.Name.Equals("PK_MATCH_HISTORY_NOTI"))
			{
				if (!isWindowVisibled())
					return;
				// The body is cast without a check, so the sender must put a
				// List<ClientPKMatchSingleMatchInfo> there.
				var history =(List<ClientPKMatchSingleMatchInfo>) notification.Body;
				m_view.setHistory(history);
			}
			else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE")) {
				if (!isWindowVisibled())
					return;
				m_view.setMyRank();
			}
			else if (notification.Name.Equals("PK_MATCH_FIGHT_LIST_NOTI")) {
				if (!isWindowVisibled())
					return;
				m_view.setRankList();
			}
		}
		//界面主内容相关处理
		protected override void doPrepareWindow ()
		{
			// reset must come first: it clears m_fightCharid and hides rows and history lines,
			// which initData then refills.
			m_view.reset ();
			initData();
		}
		
		protected override void doShowWindowInner()
		{
			// do nothing
		}
		
		protected override void doHideWindowInner()
		{
			PkMatchProxy pkproxy = ApplicationFacade.getInstance ().RetrieveProxy ("PKMATCH_PROXY") as PkMatchProxy;
			int old_rank = pkproxy.getMyPkRank ();
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.OLD_PK_MATCH_RANK, old_rank);

			// 999999 is kept when no listed player matches m_fightCharid, for example when reset
			// set it to 0 and no fight click followed.
			int target_rank = 999999;
			MessagePKMatchListNoti matchList = pkproxy.getPkMatchInfo ();
			foreach (ClientPKMatchPlayerInfo info in matchList.players) {
				if (info.playerid == m_view.m_fightCharid) {
					target_rank = info.rank;
					break;
				}
			}
			GlobalStateCenter.getInstance ().setGlobalState (GlobalStateCenter.StateType.TARGET_PK_MATCH_RANK, target_rank);
		}
		
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner ();
			m_view = null;
		}
		
		protected void initData(){
			m_view.setLimit();
			m_view.setRankList ();
			// History is not drawn here; setHistory runs only when PK_MATCH_HISTORY_NOTI is
			// handled.
			SendNotification (ApplicationNotificationCenter.GET_PK_MATCH_HISTORY_DO);
		}
		
		//注册自己监听的事件
		protected override void addEvent()
		{
			// Only the close button is wired here; the view registers its own fight, refresh and
			// buy buttons in onInitWrapper.
			m_view.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose)) {				
				hideWindow(false);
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
