/*
 * Connects the guild list view to the notification bus. When the window is prepared, the view is
 * reset and the guild list is requested. When the list arrives, the view is filled and the apply
 * state is requested, and its reply refreshes the row states. Joining or creating a guild switches
 * to MY_GANG_MEDIATOR. m_view is set in doInitUIs and then used without a null check by every
 * handler and by addEvent and removeEvent, so doInitUIs must run before them.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.gang;

namespace CyviDor
{
	/// <summary>
	/// Full-screen guild browser. Every notification is ignored while the window is hidden.
	/// </summary>
	public class GangMediator : BaseFullScreenApplicationViewMediator,IUIButtonWrapperEventListener
	{
		private GangView m_view;

		public GangMediator():base("GANG_MEDIATOR", "GangPF",CommonEnumDefine.WindowLayerIndex.FullScreen) {}
	
		protected override void doInitUIs(GameObject view)
		{
			m_view=view.GetComponent<GangView>();
		}

		/// <summary>
		/// These are the notifications handleNotificationInner acts on.
		/// </summary>
		protected override void listNotificationInterestsInner (List<string> listInnerNotifies){
			listInnerNotifies.Add("GANG_LIST_NOTI");
			listInnerNotifies.Add("MY_APPLY_GANG_NOTI");
			listInnerNotifies.Add("SEARCH_GANG_NOTI");
			listInnerNotifies.Add("MY_GANG_INFO_CHANGE_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
	
			listInnerNotifies.Add("CREATE_GANG_NOTI");
			listInnerNotifies.Add("CANCEL_APPLY_ERROR");
			listInnerNotifies.Add("PLAYER_ME_JOIN_GANG_NOTI");
		}

		protected override void handleNotificationInner (INotification notification)
		{
			if(notification.Name.Equals("MY_GANG_INFO_CHANGE_NOTI")){
				if(!isWindowVisibled())return;	
				m_view.refreshGangListState();				
			}else if(notification.Name.Equals("PLAYER_ME_JOIN_GANG_NOTI")){
				if(!isWindowVisibled())return;	
				// Joining and creating a guild both lead to the same mediator.
				GameFunction.showMediator("MY_GANG_MEDIATOR");
			}else if(notification.Name.Equals("CREATE_GANG_NOTI")){
				if(!isWindowVisibled())return;	
				GameFunction.showMediator("MY_GANG_MEDIATOR");		
			}else if(notification.Name.Equals("CANCEL_APPLY_ERROR")){
				if(!isWindowVisibled())return;	
				// A failed cancel asks for the apply state again, so the MY_APPLY_GANG_NOTI reply
				// puts the rows back in step.
				SendNotification("GET_MY_APPLY_GANG_DO");
			}else if(notification.Name.Equals("CHAR_NUM_VALUE_CHANGE")){
				if(!isWindowVisibled())return;		
			}else if(notification.Name.Equals("GANG_LIST_NOTI")){
				// The apply state is requested after every list load, so the rows can show apply
				// or cancel once MY_APPLY_GANG_NOTI arrives.
				if(!isWindowVisibled())return;	
				m_view.setGangList();
				SendNotification("GET_MY_APPLY_GANG_DO");
			}else if(notification.Name.Equals("MY_APPLY_GANG_NOTI")){
				if(!isWindowVisibled())return;	
				m_view.refreshGangListState();	
			}else if(notification.Name.Equals("SEARCH_GANG_NOTI")){
				if(!isWindowVisibled())return;	
				// The body is cast directly, so a body of any other type throws
				// InvalidCastException.
				m_view.setSearchGangInfo((ClientGangGeneralInfo)notification.Body);
			}
		}

		/// <summary>
		/// The view is cleared before the list request, so stale rows don't show while waiting.
		/// </summary>
		protected override void doPrepareWindow(){
			m_view.reset();
			SendNotification("GET_GANG_LIST_DO");		
		}

		protected override void doShowWindowInner(){
			initData();
		}

		protected override void doHideWindowInner(){}

		protected void initData(){
			
		}
		
		protected override void addEvent(){
			// removeEvent removes this same listener, so the two methods must stay paired to avoid
			// duplicate click handling.
			m_view.m_btnClose.addListener(this);		
		}
		
		protected override void removeEvent(){
			m_view.m_btnClose.removeListener(this);
		}

		public void onUIButtonWrapperClick (IUIButtonWrapper wrapper){
			if(wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow(false);
			}
		}

		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper){}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper,bool pressed){}
	}
}
