/*
 * Drives one popup that shows one of three panels at a time: pet selection, pet draw award or gang
 * copy, chosen by m_type. Each opening notification sets m_type and any payload. If the window is
 * hidden, it opens the window through GameFunction, and the show path then runs initData; if the
 * window is already visible, it calls initData directly. Award messages arrive on their own
 * notification and are kept until the award panel hides or the window is destroyed. A guide target
 * handler is registered on init and removed on destroy.
 */
using System.Collections.Generic;
using com.bridano.v2.item;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.character;

namespace CyviDor
{
	public class CommonWindow3Mediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{

		private CommonWindow3View m_view;

		/// <summary>
		/// Holds WINDOW_PET (1), WINDOW_PETAWARD (2) or WINDOW_GANG_COPY (4) from
		/// CommonWindow3View; it keeps its last value between openings and decides both what
		/// initData shows and what doHideWindowInner cleans up.
		/// </summary>
		private int m_type;
		/// <summary>
		/// Set from the OPEN_PET_SHIT_LIST body and read back by the view through getPetUID to
		/// build a one-entry pet list.
		/// </summary>
		private string m_petUID;

		/// <summary>
		/// Main and extra award messages from ITEM_CHANGE_SHOW_NOTI; they may arrive before or
		/// after the window opens, and the view reads them through getPetAward and getExtraAward.
		/// </summary>
		protected MessageAwardDropNoti m_petAwardMsg;
		protected MessageAwardDropNoti m_petExtraMsg;
		
		/// <summary>
		/// Set when a draw award display starts and cleared only in doHideWindowInner, so further
		/// SHOW_PET_DRAW_AWARD notifications are ignored while one is on screen.
		/// </summary>
		protected bool m_playPetAnimation = false;
		
		/// <summary>
		/// Set by WEAPON_DRAW_DO; initData reads its m_value and m_key for the award panel, so that
		/// notification has to come before the award panel is shown.
		/// </summary>
		private KeyValueVO drawVO;

		public CommonWindow3Mediator()
			: base("COMMON_WINDOW3_MEDIATOR", "CommonWindowp3PF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true)
		{
		}

		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<CommonWindow3View>();
			m_view.setMediator(this);

			// The guide system asks this handler for a UI target by name; it pairs with the
			// unregister call in doDestroyWindowInner.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().registerGuideTargetHandler ("GET_EAT_NPET_BY_ITEM_ID", onGetEatNPetItemByItemID);

		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("ADD_OR_REMOVE_PET_SHIT_FINISH");
			listInnerNotifies.Add("OPEN_PET_SHIT_LIST");
			listInnerNotifies.Add("OPEN_GANG_COPY");
			listInnerNotifies.Add("TRY_ENTER_GANG_COPY");
			
			
			listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			
			listInnerNotifies.Add("SHOW_PET_DRAW_AWARD");
			listInnerNotifies.Add("PET_DRAW_AWARD_COMPLETE");
			
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			
			listInnerNotifies.Add("END_CD_COUNT_DONW");
			listInnerNotifies.Add("CD_COUNT_DONW");
			
			
			listInnerNotifies.Add("WEAPON_DRAW_INFO_NOTI");
			listInnerNotifies.Add("WEAPON_DRAW_DO");
			
			listInnerNotifies.Add("WEAPON_DRAW_DO");
			
			listInnerNotifies.Add("BUY_COPY_COUNT_END");

			// All ten PET_AWARD_n names are routed by one Contains check in
			// handleNotificationInner.
			listInnerNotifies.Add("PET_AWARD_1");
			listInnerNotifies.Add("PET_AWARD_2");
			listInnerNotifies.Add("PET_AWARD_3");
			listInnerNotifies.Add("PET_AWARD_4");
			listInnerNotifies.Add("PET_AWARD_5");
			listInnerNotifies.Add("PET_AWARD_6");
			listInnerNotifies.Add("PET_AWARD_7");
			listInnerNotifies.Add("PET_AWARD_8");
			listInnerNotifies.Add("PET_AWARD_9");
			listInnerNotifies.Add("PET_AWARD_10");
			
			listInnerNotifies.Add("ROLE_ATTR_CHANGE");
			
			listInnerNotifies.Add("HIDE_GET_NPET");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			if(notification.Name.Equals("OPEN_PET_SHIT_LIST")){
				m_type = 1;
				m_petUID = (string)notification.Body;
				// A hidden window is opened through the mediator manager; a visible one is rebuilt
				// in place with the new UID.
				if(!isWindowVisibled()){
					GameFunction.showMediators("COMMON_WINDOW3_MEDIATOR");
				}else{
					initData();
				}
			}else if(notification.Name.Equals("TRY_ENTER_GANG_COPY")){
				// A gang ID of zero or below means the role has no gang, so only a prompt is shown
				// and nothing is sent.
				int curResult = AppCC.instance.myPlayerController.getRoleData().getGangID();
				if(curResult <= 0){
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(542),true,PromptDefine.AudioStyle.Common);
					return;
				}
				
				// The body may be a numeric string or a boxed int; a string that does not parse
				// makes int.Parse throw, and a body of any other type fails the cast.
				int instanceId = 0;
				if(notification.Body is string){
					instanceId = int.Parse((string)notification.Body);
				}else{
					instanceId = (int)notification.Body;
				}

				//由于这个界面的这个功能也是根据id来的,所以发送这个统一的

				SendNotification ("ENTER_GANG_COPY_DO", instanceId);


			}else if(notification.Name.Equals("OPEN_GANG_COPY")){
				int gangid = AppCC.instance.myPlayerController.getRoleData().getGangID();
				if(gangid <= 0){
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(542),true,PromptDefine.AudioStyle.Common);
					return;
				}
				m_type = 4;
				if(!isWindowVisibled()){
					GameFunction.showMediators("COMMON_WINDOW3_MEDIATOR");
				}else{
					initData();
				}
			}else if(notification.Name.Equals("SHOW_PET_DRAW_AWARD")){
				if(m_playPetAnimation){
					return;
				}
				m_playPetAnimation = true;
				m_type = 2;
				
				if(!isWindowVisibled()){
					GameFunction.showMediators("COMMON_WINDOW3_MEDIATOR");
				}else{
					initData();
				}
			}else if(notification.Name.Equals("PET_DRAW_AWARD_COMPLETE")){
				if(!isWindowVisibled()){
					return;
				}
				m_view.m_petAwardWrapper.setFosterUID();
			}else if(notification.Name.Equals("DAY_LIMIT_NOTI")){
				if(!isWindowVisibled()){
					return;
				}
				if(m_view.m_gangWrapper.visible){
				}
			}else if(notification.Name.Equals("ADD_OR_REMOVE_PET_SHIT_FINISH")){
				if(!isWindowVisibled()){
					return;
				}
				if(m_view.m_petWrapper.visible){
					m_view.m_petWrapper.updateShitSelect();
				}
			}
			else if(notification.Name.Contains("PET_AWARD_")){
				if(!isWindowVisibled()){
					return;
				}
				if(m_view.m_petAwardWrapper.visible){
					m_view.m_petAwardWrapper.onPlayOnComplete(notification.Name);
				}
			}else if(notification.Name.Equals("ITEM_CHANGE_SHOW_NOTI")){
				MessageAwardDropNoti noti = (MessageAwardDropNoti)notification.Body;
				// Messages for systems 191 or 128 are stored as the main award and 142 as the
				// extra award; others are ignored. They are stored even while hidden, so a later
				// opening picks them up through doShowWindowInner.
				if(noti.system == 191 || noti.system == 128){
					m_petAwardMsg = noti;
					if(isWindowVisibled()){
						initData();
					}
				}else if(noti.system == 142){		//额外奖励
					m_petExtraMsg = noti;
					if(isWindowVisibled()){
						initData();
					}
				}
			}else if(notification.Name.Equals("WEAPON_DRAW_DO")){
				drawVO = (KeyValueVO)notification.Body;
			}else if(notification.Name.Equals("CHAR_NUM_VALUE_CHANGE")){
				if(!isWindowVisibled()){
					return;
				}
				// Only one panel is refreshed: the award panel if visible, otherwise the gang
				// panel if visible.
				if(m_view.m_petAwardWrapper.visible){
					m_view.m_petAwardWrapper.updateState();
				}else if(m_view.m_gangWrapper.visible){
					m_view.m_gangWrapper.updateDetails();
				}
			}else if(notification.Name.Equals("WEAPON_DRAW_INFO_NOTI")){
				if(!isWindowVisibled()){
					return;
				}
				if(m_view.m_petAwardWrapper.visible){
					m_view.m_petAwardWrapper.updateState();
				}
			}else if(notification.Name.Equals("BUY_COPY_COUNT_END")){
				if(!isWindowVisibled()){
					return;
				}
				int idx = (int)notification.Body;
				if(m_view.m_gangWrapper.visible){
					m_view.m_gangWrapper.buyAndEntryCopy();
				}
			}else if(notification.Name.Equals("CD_COUNT_DONW")){
				if(!isWindowVisibled()){
					return;
				}
				ClientCDInfo info = (ClientCDInfo)notification.Body;
				// Only CD types 1004 and 1005 concern the award panel; ticks refresh its
				// countdown, and the end notification refreshes its full state.
				if(info.cdtype == 1004 || info.cdtype == 1005){
					if(m_view.m_petAwardWrapper.visible){
						m_view.m_petAwardWrapper.updateCD();
					}
				}
			}else if(notification.Name.Equals("END_CD_COUNT_DONW")){
				if(!isWindowVisibled()){
					return;
				}
				ClientCDInfo info = (ClientCDInfo)notification.Body;
				if(info.cdtype == 1004 || info.cdtype == 1005){
					if(m_view.m_petAwardWrapper.visible){
						m_view.m_petAwardWrapper.updateState();
					}
				}
			}else if(notification.Name.Equals("HIDE_GET_NPET")){
				if(!isWindowVisibled()){
					return;
				}
				// Hides the blocker the view shows when it sends SHOW_GET_NPET.
				m_view.m_petAwardWrapper.m_blockSP.hide();
			}
		}

		protected override void doPrepareWindow()
		{
			m_view.reset();
		}

		protected override void doShowWindowInner()
		{
			initData();
		}

		protected override void doHideWindowInner()
		{
			// Clearing the flag lets the next SHOW_PET_DRAW_AWARD through.
			m_playPetAnimation = false;
			if(m_type == CommonWindow3View.WINDOW_PETAWARD){
				// Award messages are dropped only when the award panel closes, so the next draw
				// starts without old results, and listeners are told it closed.
				m_petAwardMsg = null;
				m_petExtraMsg = null;
				SendNotification("HIDE_PET_DRAW_AWARD");
			}else if(m_type == CommonWindow3View.WINDOW_PET){
				
				
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("NPET_SELECTION_CONFIRM");
			}
		}
		
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner ();
			// The guide handler is removed along with m_view because the handler dereferences the
			// view.
			m_petAwardMsg = null;
			m_petExtraMsg = null;
			m_view = null;
			
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().unregisterGuideTargetHandler ("GET_EAT_NPET_BY_ITEM_ID");
		}
		
		protected void initData()
		{
			// Hides every panel first so that only the one chosen by showWrapper is brought up;
			// the draw config is set before showWrapper reads the award messages.
			m_view.reset();
			if(m_type == CommonWindow3View.WINDOW_PETAWARD){
				m_view.m_petAwardWrapper.setCurConfigID(drawVO.m_value,drawVO.m_key);
			}
			m_view.showWrapper(m_type);
		}
		
		public string getPetUID(){
			return m_petUID;
		}
		
		public MessageAwardDropNoti getPetAward(){
			return m_petAwardMsg;
		}
		
		public MessageAwardDropNoti getExtraAward(){
			return m_petExtraMsg;
		}

		// 添加按钮事件调用
		protected override void addEvent()
		{
			// Only these three close buttons report to onUIButtonWrapperClick, and removeEvent
			// must detach the same set.
			m_view.m_petWrapper.m_btnClose.addListener(this);
			m_view.m_petAwardWrapper.m_btnClose.addListener(this);
			m_view.m_gangWrapper.m_btnClose.addListener(this);
		}
		
		// 移除按钮事件调用
		protected override void removeEvent()
		{	
			m_view.m_petWrapper.m_btnClose.removeListener(this);
			m_view.m_petAwardWrapper.m_btnClose.removeListener(this);
			m_view.m_gangWrapper.m_btnClose.removeListener(this);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// The pet selection and award close buttons play the view's closing tween, which hides
			// the mediator when it completes; any other button, here the gang close, hides at
			// once.
			if(wrapper.Equals(m_view.m_petWrapper.m_btnClose)){
				m_view.onClosePetSelect();
			}else if(wrapper.Equals(m_view.m_petAwardWrapper.m_btnClose)){
				m_view.onClosePetAward();
			}else{
				hideWindow(false);
			}
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
			
		}
		
		protected GuideTarget onGetEatNPetItemByItemID(string targetName){
			int itemID = 0;
			// Target names are item IDs as text, for example "1001" gives 1001; a non-numeric name
			// or an item missing from the pet list yields null.
			if(int.TryParse(targetName,out itemID)){
				GameObject itemObject = m_view.getEatNPetItemByItemID(itemID);
				if(itemObject != null){
					GuideTarget target = itemObject.GetComponent<GuideTarget>();
					if(target == null){
						// A GuideTarget is added on first use and reused afterwards.
						target = itemObject.AddComponent<GuideTarget>();
					}
					
					target.targetType = GuideTarget.TargetType.Button;
					target.updatePositionAlways = true;//very important
					return target;
				}
			}
			return null;
		}
	}
}
