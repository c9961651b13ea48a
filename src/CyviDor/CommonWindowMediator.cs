/*
 * Runs a popup that shows one of four panels (strong, pay notice, attribute purchase or item
 * pick), chosen by m_index. Each opening notification stores m_index and any payload. It then
 * opens the window through GameFunction, or, if the window is already visible, resets the view and
 * calls initData. m_index also serves as the tween queue index that initData plays. Any SDK pay
 * result closes a visible window.
 */
using System.Collections.Generic;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using UnityEngine;

using com.bridano.v2.character;

namespace CyviDor
{
    public class CommonWindowMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
		private CommonWindowView m_view;
		protected int m_index;

        private string m_uid;
		
		/// <summary>
		/// Payload of OPEN_PAY_NOTICE; initData passes its m_key and m_param to the notice panel,
		/// so it must be set before INDEX_NOTICE is shown.
		/// </summary>
		protected KeyValueVO m_NoticeVO;
		
		public static List<string> m_popImages = new List<string>();

      	public CommonWindowMediator() : base("COMMON_WINDOW_MEDIATOR", "CommonWindowpPF",
			UIWidget.Pivot.Center,CommonEnumDefine.WindowLayerIndex.Popup ,-1 , true)
   		{
		}

        protected override void doInitUIs(GameObject view)
        {
			m_view = view.GetComponent<CommonWindowView>();
        }
		
		/// <summary>
		/// These values double as tween queue indexes in initData; for example, OPEN_STRONG sets 4,
		/// and initData plays queue 4 of CommonWindowpPF.
		/// </summary>
		public static int INDEX_STRONG = 4;
		public static int INDEX_NOTICE = 5;
		public static int INDEX_BUY_ATTR = 7;
		public static int INDEX_ITEM_PICK = 8;
		
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("OPEN_STRONG");
			listInnerNotifies.Add("OPEN_PAY_NOTICE");
			listInnerNotifies.Add("OPEN_ATTR");
			listInnerNotifies.Add("OPEN_ITEM_PICK");
			
			listInnerNotifies.Add("SDK_COMMON_PAY_CANCEL");
			listInnerNotifies.Add("SDK_COMMON_PAY_FAILED");
			listInnerNotifies.Add("SDK_COMMON_PAY_SUCCESS");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			if(notification.Name.Equals("OPEN_STRONG"))
			{
				m_index = INDEX_STRONG;
				if(!isWindowVisibled())
				{
					GameFunction.showMediator("COMMON_WINDOW_MEDIATOR");
				}else{
					// A visible window skips the prepare step, so its panels are hidden here
					// before initData picks one.
					m_view.reset();
					initData();
				}
			}else if(notification.Name.Equals("OPEN_PAY_NOTICE"))
			{
				m_NoticeVO = (KeyValueVO)notification.Body;
				m_index = INDEX_NOTICE;
				
				if(!isWindowVisibled())
				{
					GameFunction.showMediator("COMMON_WINDOW_MEDIATOR");
				}else{
					m_view.reset();
					initData();
				}
			}else if(notification.Name.Equals("OPEN_ITEM_PICK"))
			{
				// UID of the item to pick, later passed to setDetails.
				m_uid = (string)notification.Body;
				m_index = INDEX_ITEM_PICK;
				if(!isWindowVisibled())
				{
					GameFunction.showMediator("COMMON_WINDOW_MEDIATOR");
				}else{
					m_view.reset();
					initData();
				}
			}
			else if(notification.Name.Equals("OPEN_ATTR"))
			{
				
				m_index = INDEX_BUY_ATTR;
				if(!isWindowVisibled())
				{
					GameFunction.showMediator("COMMON_WINDOW_MEDIATOR");
				}else{
					m_view.reset();
					initData();
				}
			}
			else if(notification.Name.Equals("SDK_COMMON_PAY_CANCEL") || notification.Name.Equals("SDK_COMMON_PAY_FAILED") || notification.Name.Equals("SDK_COMMON_PAY_SUCCESS") ){
				if(!isWindowVisibled()){
					return;
				}
				
				// Cancel, failure and success all stop the running tween queue before hiding;
				// nothing happens while hidden.
				UITweenerWrapperManager.instance.stopTweenerQueue("CommonWindowpPF");
				GameFunction.hideMediator("COMMON_WINDOW_MEDIATOR");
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
        }
		
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner ();
			m_view = null;
		}
		
		protected void initData()
		{
			// An m_index outside the four values resets no panel but still plays queue m_index.
			if(m_index == INDEX_STRONG)
			{
				m_view.m_strongWrapper.reset();
			}else if(m_index == INDEX_NOTICE){
				m_view.m_npticeWraper.reset();
				m_view.m_npticeWraper.startNotice(m_NoticeVO.m_key,m_NoticeVO.m_param);
			}else if(m_index == INDEX_BUY_ATTR){
				m_view.m_attrWraper.reset();
			}else if(m_index == INDEX_ITEM_PICK){
				m_view.m_itemWrapper.reset();
				m_view.m_itemWrapper.setDetails(m_uid);
			}
			UITweenerWrapperManager.instance.playTweenerQueue("CommonWindowpPF", m_index);
		}

        
	    // 添加按钮事件调用
	    protected override void addEvent()
	    {
			// Only these two close buttons are listened to, so every click this mediator receives
			// hides the window.
			m_view.m_strongWrapper.m_btnClose.addListener(this);
			m_view.m_attrWraper.m_btnClose.addListener(this);
	    }
	    
	    // 移除按钮事件调用
	    protected override void removeEvent()
	    {	
	        m_view.m_strongWrapper.m_btnClose.removeListener(this);
	        m_view.m_attrWraper.m_btnClose.removeListener(this);
	    }
	    

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			hideWindow(false);
		}
		
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
			
		}
		
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
			
		}
	}
}
