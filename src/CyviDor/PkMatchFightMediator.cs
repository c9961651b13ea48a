/*
 * Mediator for the single-opponent fight window. OPEN_PK_MATCH_FIGHT_BY_CHAR_ID checks the
 * remaining challenge count, stores the target in m_charid and opens the window, and the prepare
 * step then passes m_charid to the view. The fight button sends the start-PK request and stays
 * disabled until the window is shown again or hidden. The window closes on PK_MATCH_START_PK_END
 * or PK_MATCH_PLAYER_NOT_IN_FIGHTLIST_ERROR. On hide, like the list mediator, it writes the
 * player's rank and the target's rank into GlobalStateCenter.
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
	public class PKMatchFightMediator : BaseWindowApplicationViewMediator ,IUIButtonWrapperEventListener
	{
		private PkMatchFightView m_view;	
		public int m_charid;
		
		public PKMatchFightMediator() : base(WindowMediatorNameDefine.PK_MATCH_FIGHT_MEDIATOR, "pkmatchFightPF", 
		                                     UIWidget.Pivot.Center, 
		                                     CommonEnumDefine.WindowLayerIndex.Popup, 
		                                     -1, true,null,0,0,false,true)
		{
		}
		
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<PkMatchFightView>();
		}
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("OPEN_PK_MATCH_FIGHT_BY_CHAR_ID");
			listInnerNotifies.Add("PK_MATCH_START_PK_END");
			listInnerNotifies.Add("PK_MATCH_PLAYER_NOT_IN_FIGHTLIST_ERROR");
		}
		
		protected override void handleNotificationInner(INotification notification)
		{
			// This case runs even while the window is hidden, since it is what opens the window.
			if (notification.Name.Equals ("OPEN_PK_MATCH_FIGHT_BY_CHAR_ID")) {
				
				LimitInfo info = ApplicationControllerCenter.instance.myPlayerApplicationController ().getDayLimitInfo ((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_PKMatchTimes);
				LimitInfo infobuy = ApplicationControllerCenter.instance.myPlayerApplicationController ().getDayLimitInfo ((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyPKMatchTimes);
				
				// Same count as PKListView.setLimit but without clamping; for example, total 5,
				// used 6 and bought 1 gives 0 and stops here.
				int leftCount = info.totleCount - info.doneCount + infobuy.doneCount;
				if(leftCount <= 0)
				{
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(153), true, PromptDefine.AudioStyle.Common);
					
					return;
				}
				// m_charid must be set before showMediator, because doPrepareWindow passes it to
				// the view; the body must be an int.
				m_charid = (int)notification.Body;
				GameFunction.showMediator("PK_MATCH_FIGHT_MEDIATOR");
			} 
			//如果不在列表中的话直接关闭界面，否则会卡死
			else if (notification.Name.Equals ("PK_MATCH_PLAYER_NOT_IN_FIGHTLIST_ERROR")) {
				if (!isWindowVisibled())
					return;
				hideWindow(false);
			}
			//一旦战斗结束也应该关掉界面
			else if (notification.Name.Equals ("PK_MATCH_START_PK_END")) {
				if (!isWindowVisibled())
					return;
				hideWindow(false);

			}
		}
		//界面主内容相关处理
		protected override void doPrepareWindow ()
		{
			initData();
		}
		
		protected override void doShowWindowInner()
		{
			// Re-enabled on each show, since a previous fight click left it disabled.
			m_view.m_btnFight.isEnabled = true;
		}
		
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner ();
			m_view = null;
		}
		
		protected override void doHideWindowInner()
		{
			PkMatchProxy pkproxy = ApplicationFacade.getInstance ().RetrieveProxy ("PKMATCH_PROXY") as PkMatchProxy;
			int old_rank = pkproxy.getMyPkRank ();
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.OLD_PK_MATCH_RANK, old_rank);
			
			// 999999 is kept when m_charid is not among the listed players.
			int target_rank = 999999;
			MessagePKMatchListNoti matchList = pkproxy.getPkMatchInfo ();
			foreach (ClientPKMatchPlayerInfo info in matchList.players) {
				if (info.playerid == m_charid) {
					target_rank = info.rank;
					break;
				}
			}
			m_view.m_btnFight.isEnabled = true;
			GlobalStateCenter.getInstance ().setGlobalState (GlobalStateCenter.StateType.TARGET_PK_MATCH_RANK, target_rank);
		}

		
		protected void initData(){
			m_view.setDetails (m_charid);
		}
		
		//注册自己监听的事件
		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);
			m_view.m_btnFight.addListener (this);
		}
		
		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
			m_view.m_btnFight.removeListener (this);
		}
		
		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose)) {				
				hideWindow(false);
			} else if(wrapper.Equals(m_view.m_btnFight)){
				
				// The target is read from the fight button's param, not from m_charid.
				int charid = (int)((IUIParamWrapper)wrapper).getParam();				
				MessageStartPKRequest startRequest = new MessageStartPKRequest();
				startRequest.pkcharid = charid;
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.JJC_SCENE);
				// 先清空上一次战斗数据
				ApplicationFacade.getInstance().SendNotification("CLEAR_PK_RECORDS");
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.PK_MATCH_START_PK_DO,startRequest);		
				
				// Stays disabled until doShowWindowInner or doHideWindowInner re-enables it.
				m_view.m_btnFight.isEnabled = false;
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
