/*
 * Drives a shared popup that shows one panel at a time (laba, pet drop, pop image, dig or dig
 * item), chosen by m_index. Each OPEN_* notification stores its data and sets m_index. If the
 * window is hidden it shows the mediator; if it is already open it runs reset and initData in
 * place, matching doPrepareWindow and doShowWindowInner. Dig results with function type 15 are
 * held until COPY_END_END and only then shown. Hiding clears the pending dig and first-pet state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using com.bridano.v2.item;
using com.bridano.v2.copy;

namespace CyviDor
{
	/// <summary>
	/// 通用框框(2)
	/// </summary>
	public class CommonWindow2Mediator : BaseWindowApplicationViewMediator,IUIButtonWrapperEventListener
	{
		/// <summary>
		/// 通用框框界面
		/// </summary>
		private CommonWindow2View m_view;
		/// <summary>
		/// Holds one of the INDEX_* values; initData picks the panel from it, so it must be set
		/// before the window is shown or refreshed.
		/// </summary>
		protected int m_index;
		/// <summary>
		/// 当前每日的副本列表
		/// </summary>
		private List<CopyConfigData> m_dayCopyList;
		/// <summary>
		/// 当前副本ID
		/// </summary>
		private int m_dayCopyID;
		/// <summary>
		/// 选择
		/// </summary>
		protected int m_drawid;
		/// <summary>
		/// 物品挖掘
		/// </summary>
		private MessageDigItemDetailNoti m_itemDigMsg;
		/// <summary>
		/// 是否属于首次唤醒宠物
		/// </summary>
		private MessageAwardDropNoti m_petFirstAward;
		/// <summary>
		/// 是否有物品挖掘
		/// </summary>
		private bool m_needShowDig=false;
		/// <summary>
		/// Item UID taken from OPEN_DIG and passed to the dig panel's setDetails.
		/// </summary>
		private string m_digUID=string.Empty;
		/// <summary>
		/// Registered as COMMON_WINDOW2_MEDIATOR, the name the handlers below pass to
		/// GameFunction.showMediator.
		/// </summary>
		public CommonWindow2Mediator () : base("COMMON_WINDOW2_MEDIATOR", "CommonWindowp2PF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0)
		{
		}
		/// <summary>
		/// 图片数组
		/// </summary>
		public static List<string> m_popImages=new List<string>();

		/// <summary>
		/// The panel indices are also passed by initData as the tween queue id for
		/// CommonWindowp2PF, so each panel plays its own queue.
		/// </summary>
		public static int INDEX_LABA=2;
		
		public static int INDEX_DROP_PET=3;
		
		public static int INDEX_POPIMAGE=4;
		
		public static int INDEX_DIG=5;
		
		public static int INDEX_DIG_ITEM=8;
		protected override void doInitUIs (GameObject view)
		{
			this.m_needShowDig=false;
			this.m_view = view.GetComponent<CommonWindow2View>();
			// The background sprite is optional; when present, a click on it closes the window
			// only in pet-drop mode.
			if(this.m_view.m_bgSp!=null){
				UIEventListener uiEventListener=UIEventListener.Get(this.m_view.m_bgSp.gameObject);
	            uiEventListener.onClick = onBackgroundClicked;
			}
		}
		
		protected void onBackgroundClicked(GameObject go){
			if(this.m_index==INDEX_DROP_PET){
				this.hideWindow(false);
			}
		}
		
		public CommonWindow2View getView(){
			return this.m_view;
		}

		protected override void listNotificationInterestsInner (List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("LA_BA_END");
			listInnerNotifies.Add("OPEN_LABA");
			listInnerNotifies.Add("OPEN_DROP_PET");
			listInnerNotifies.Add("OPEN_POP_IMAGE");
			listInnerNotifies.Add("SET_CLIENT_KV_END");
			listInnerNotifies.Add("RE_SIGN_DO");
			listInnerNotifies.Add("OPEN_DIG");
			listInnerNotifies.Add("DIG_NOTI");
			listInnerNotifies.Add("DIG_TOTLE_AWARD_NOTI");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("COPY_END_END");
			listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
			
		}

		protected override void handleNotificationInner (INotification notification)
		{
			if("OPEN_DIG".Equals(notification.Name)){
				// The body must be a string; any other type throws InvalidCastException.
				this.m_digUID=(string)notification.Body;
				m_index=INDEX_DIG;
				if(!this.isWindowVisibled()){
					GameFunction.showMediator("COMMON_WINDOW2_MEDIATOR");
				}else{
					this.m_view.reset();
					this.initData();
				}
			}
			else if("OPEN_POP_IMAGE".Equals(notification.Name)){
				m_index=INDEX_POPIMAGE;
				if(!this.isWindowVisibled()){
					GameFunction.showMediator("COMMON_WINDOW2_MEDIATOR");
				}else{
					this.m_view.reset();
					this.initData();
				}
			}else if("ITEM_CHANGE_SHOW_NOTI"==notification.Name){
				MessageAwardDropNoti msg=(MessageAwardDropNoti)notification.Body;
				// System 231 keeps the message for initData's first-pet guide check and stores it
				// in the global state; 217 shows award tips; other values are ignored.
				if(msg.system==231){
					//获得首次宠物特殊处理
					this.m_petFirstAward=msg;
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PET_COPY_FIRST_AWARD,msg);
				}else if(msg.system==217){
					EffectMediator.showAwardCommonTips(msg.awards);
				}
			}else if("CHAR_NUM_VALUE_CHANGE".Equals(notification.Name)){
				if(!this.isWindowVisibled()){
					return;
				}
				// Only the dig panel reacts, refreshing its card state and draw award.
				if(this.m_view.m_digWrapper.visible){
					this.m_view.m_digWrapper.setCardLeftState();
					this.m_view.m_digWrapper.updateDrawAward();
				}
			}
			else if("OPEN_DROP_PET".Equals(notification.Name)){
				// The body must be an int draw id, later passed to the pet panel's setList.
				m_drawid=(int)notification.Body;
				m_index=INDEX_DROP_PET;
				if(!this.isWindowVisibled()){
					GameFunction.showMediator("COMMON_WINDOW2_MEDIATOR");
				}else{
					this.m_view.reset();
					this.initData();
				}
			}
			else if ("OPEN_LABA".Equals(notification.Name))
			{
				m_index = INDEX_LABA;

				if (!this.isWindowVisibled())
				{
					GameFunction.showMediator("COMMON_WINDOW2_MEDIATOR");
				}
				else
				{
					this.m_view.reset();
					this.initData();
				}
			}
			else if ("LA_BA_END".Equals(notification.Name))
			{
				if(!this.isWindowVisibled()){
					return;
				}
				// Closes the window whenever it is visible, whatever panel is showing.
				this.hideWindow(false);
			}else if("SET_CLIENT_KV_END".Equals(notification.Name)){
				if(!this.isWindowVisibled()){
					return;
				}
				if(this.m_view.m_popWrapper.visible){
					this.m_view.m_popWrapper.setCheckState();
				}
			}else if("DIG_TOTLE_AWARD_NOTI".Equals(notification.Name)){
				MessageDigItemDetailNoti msg=(MessageDigItemDetailNoti)notification.Body;
				ItemConfigData itemConfig=ConfigDataManagerCenter.getItemConfig(msg.itemid);
				if(itemConfig==null){
					return;
				}
				// Type 12 feeds the dig panel only if it is already open. Type 15 defers display:
				// it switches to INDEX_DIG_ITEM and stores the message for COPY_END_END. Other
				// types do nothing.
				if(itemConfig.getFuncType()==12){
					if(!this.isWindowVisibled()){
						return;
					}
					if(!this.m_view.m_digWrapper.visible){
						return;
					}
					this.m_view.m_digWrapper.onDigAward(msg.dropinfos);
				}else if(itemConfig.getFuncType()==15){
					this.m_index=INDEX_DIG_ITEM;
					this.m_itemDigMsg=msg;
					this.m_needShowDig=true;
					return;
				}
			}
			else if("COPY_END_END".Equals(notification.Name)){
				// Both the stored message and the flag must be set. doHideWindowInner clears them,
				// so a hide before COPY_END_END drops the pending dig.
				if(this.m_itemDigMsg!=null&&this.m_needShowDig){
					if(!this.isWindowVisibled()){
						GameFunction.showMediator("COMMON_WINDOW2_MEDIATOR");
					}else{
						this.m_view.reset();
						this.initData();
					}
				}
			}
			else if("DIG_NOTI".Equals(notification.Name)){
				if(!this.isWindowVisibled()){
					return;
				}
				if(!this.m_view.m_digWrapper.visible){
					return;
				}
				List<int> list=(List<int>)notification.Body;
				if(list.Count<=0){
					return;
				}
				// Only the last element is used; e.g. [3, 7, 9] sets draw award 9. An empty list
				// is ignored.
				this.m_view.m_digWrapper.setDrawAward(list[list.Count-1]);
			}
		}

		protected override void doPrepareWindow ()
		{
			this.m_view.reset();
		}
		
		protected override void doShowWindowInner ()
		{
			this.initData();
		}
		
		protected override void doHideWindowInner ()
		{
			// Closing the pop-image panel sends the first-scene guide trigger when
			// NewSmallMapMediator.judgeFirstPop returns false.
			if(this.m_index==INDEX_POPIMAGE){
				if(!NewSmallMapMediator.judgeFirstPop()){
					this.sendNotification("GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1");
				}
			}
			// Clearing this here means a pending dig or first-pet award never lasts past a close.
			this.m_itemDigMsg=null;
			this.m_needShowDig=false;
			this.m_petFirstAward=null;
		}
	
		protected override void doDestroyWindowInner ()
		{
			base.doDestroyWindowInner ();
			this.m_dayCopyList = null;
			this.m_view = null;
			updater.GetInstance().DisposeDynamicTextureByType(2);
		}
		
		protected void initData(){
			if(this.m_index==INDEX_LABA){
				this.m_view.m_labaWrapper.reset();
				this.m_view.m_labaWrapper.updateBtnState();
			}else if(this.m_index==INDEX_DROP_PET){
				this.m_view.m_petWrapper.reset();
				this.m_view.m_petWrapper.setList(this.m_drawid);
			}else if(this.m_index==INDEX_POPIMAGE){
				this.m_view.m_popWrapper.reset();
				this.m_view.m_popWrapper.createitem();
			}else if(this.m_index==INDEX_DIG){
				this.m_view.m_digWrapper.reset();
				this.m_view.m_digWrapper.setDetails(this.m_digUID);
			}else if(this.m_index==INDEX_DIG_ITEM){
				// The guide is tried only if a system-231 ITEM_CHANGE_SHOW_NOTI arrived since the
				// last hide.
				if(m_petFirstAward!=null){
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuide(GameCommonInfo.FIRST_PET_CARD_GUIDE_ID,false);
				}
				this.m_view.m_digWrapper.reset();
				// m_itemDigMsg is set together with INDEX_DIG_ITEM in the DIG_TOTLE_AWARD_NOTI
				// branch.
				this.m_view.m_digWrapper.setItemDetails(this.m_itemDigMsg.itemid,this.m_itemDigMsg.dropinfos);
			}
			UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowp2PF",this.m_index);
		}
		
		protected override void addEvent ()
		{
			// Only these two close buttons are registered, so onUIButtonWrapperClick can close the
			// window without checking which button fired.
			this.m_view.m_labaWrapper.m_btnClose.addListener(this);
			this.m_view.m_popWrapper.m_btnClose.addListener(this);
		}
		
		protected override void removeEvent ()
		{
			this.m_view.m_labaWrapper.m_btnClose.removeListener(this);
			this.m_view.m_popWrapper.m_btnClose.removeListener(this);
		}
	
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper){
			this.hideWindow(false);
		}
		
		public void onUIButtonWrapperDoubleClick (IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress (IUIButtonWrapper wrapper, bool pressed)
		{
			
		}
	}
}
