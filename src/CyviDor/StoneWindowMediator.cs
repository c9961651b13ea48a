/*
 * Drives a popup window that shows either a stone tips panel or a stone compose panel, chosen by
 * which notification arrived. Each show notification stores a mode in m_index plus its payload,
 * then either shows the window or, if it is already visible, redraws at once through initData;
 * initData is also what doShowWindowInner runs. Item-info and character-value notifications
 * refresh only the compose panel, and only while the window is visible in compose mode.
 * doPrepareWindow hides both panels before a show, and destroying the window drops the view
 * reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;

namespace CyviDor
{
	//======================================
	/** 符文提示窗口
	 */
	//======================================
	class StoneWindowMediator : BaseWindowApplicationViewMediator,IUIButtonWrapperEventListener
	{
		public static int INDEX_STONE_TIPS 		= 1;
		public static int INDEX_COMPOSE_STONE	= 2;
		

		/// <summary>
		/// Current mode, either INDEX_STONE_TIPS or INDEX_COMPOSE_STONE; while it is still 0,
		/// initData draws nothing.
		/// </summary>
		private int m_index = 0;

		private StoneWindowView m_view												= null;

		private int m_itemID = 0;

		private KeyValueVO	m_stoneVO			= null;

		public StoneWindowMediator():base("STONE_WINDOW_MEDIATOR",
			"StoneWindowPF",
			UIWidget.Pivot.Center,
			CommonEnumDefine.WindowLayerIndex.Popup,
			-1,
			true,
			null,
			0,
			0,
			false,
			false,
			false,
			false,
			false)
		{
			m_modeAlpha						= 0.2f;
		}

		override protected void doInitUIs(GameObject view)
		{
			m_view							= view.GetComponent<StoneWindowView>();
		}

		public StoneWindowView getView()
		{
			return m_view;
		}

		override protected void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_STONE_TIPS);
			listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_STONE_COMPOSE);
			listInnerNotifies.Add(ApplicationNotificationCenter.ITEM_INFO_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
		}

		override protected void handleNotificationInner(INotification notification)
		{
			if(notification.Name.Equals(ApplicationNotificationCenter.SHOW_STONE_TIPS))
			{
				m_index			= INDEX_STONE_TIPS;
				
				// The body must be a KeyValueVO, or the cast throws InvalidCastException. Mode and
				// payload are stored before the window is shown, so initData reads the new values
				// wherever it is called from.
				m_stoneVO		= (KeyValueVO)notification.Body;
				
				if (!isWindowVisibled())
				{
					GameFunction.showMediator(WindowMediatorNameDefine.STONE_WINDOW_MEDIATOR);
				}
				else
				{
					initData();
				}
			}
			else if(notification.Name.Equals(ApplicationNotificationCenter.SHOW_STONE_COMPOSE))
			{
				m_index			= INDEX_COMPOSE_STONE;
				// The body must be a boxed int; unboxing any other type throws
				// InvalidCastException.
				m_itemID		= (int)notification.Body;
				
				if (!isWindowVisibled())
				{
					GameFunction.showMediator(WindowMediatorNameDefine.STONE_WINDOW_MEDIATOR);
				}
				else
				{
					initData();
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.ITEM_INFO_NOTI))
			{
				if (!isWindowVisibled()) return;
				// Only the compose panel is refreshed; in tips mode this notification is ignored.
				if (m_index == INDEX_COMPOSE_STONE)
				{
					m_view.m_composeWrapper.updateDetails();
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
			{//玩家属性变化
				if (!isWindowVisibled()) return;
				if (m_index == INDEX_COMPOSE_STONE)
				{
					m_view.m_composeWrapper.updateDetails();
				}
			}
		}
		
		override protected void doPrepareWindow()
		{
			m_view.reset();
		}

		override protected void doShowWindowInner()
		{
			initData();
		}

		protected void initData()
		{
			if (m_index == INDEX_STONE_TIPS)
			{
				m_view.setStoneTips(m_stoneVO);
			}
			else if (m_index == INDEX_COMPOSE_STONE)
			{
				m_view.setCompose(m_itemID);
			}
		}

		override protected void addEvent()
		{

		}

		override protected void removeEvent()
		{

		}
        
		override protected void doHideWindowInner()
		{
			
		}

		override protected void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			m_view = null;
		}

		#region IUIButtonWrapperEventListener

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{

		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
		#endregion IUIButtonWrapperEventListener
	}
}
