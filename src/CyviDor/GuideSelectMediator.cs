/*
 * Runs a full-screen window on the Navigation layer for the guide selection screen. It binds to
 * the prefab's GuideSelectView and resets that view before each show. The close button is
 * subscribed in addEvent and unsubscribed in removeEvent, so clicks only arrive between those
 * calls. Clicking the close button hides the window. The TOWER_HISTORY_NOTI handler returns early
 * whenever the window is not visible.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.tower;


namespace CyviDor
{
	class GuideSelectMediator : BaseFullScreenApplicationViewMediator
		, IUIButtonWrapperEventListener
	{
		private GuideSelectView m_view;
		private MessagePassContinueLayerNoti m_awardNoti;
		private bool m_needShowAward;

		/// <summary>
		/// The base constructor receives the mediator name, the prefab name "GuideSelectPF" and the
		/// Navigation layer index.
		/// </summary>
		public GuideSelectMediator() : base("GUIDE_SELECT_MEDIATOR", "GuideSelectPF", CommonEnumDefine.WindowLayerIndex.Navigation, -1, false)
		{

		}

		#region Mediator


		/// <summary>
		/// Every later hook dereferences m_view without a null check, so they all depend on this
		/// lookup having run first.
		/// </summary>
		protected override void doInitUIs(GameObject view)
		{
			//获得主界面
			m_view = view.GetComponent<GuideSelectView>();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.TOWER_HISTORY_NOTI);
		}

		/// <summary>
		/// 消息处理
		/// </summary>
		/// <param name="notification">消息实例</param>
		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name == ApplicationNotificationCenter.TOWER_HISTORY_NOTI && !isWindowVisibled())
			{
				return;
			}
		}

		#endregion
		#region WindowMediator

		/// <summary>
		/// 准备显示窗口
		/// </summary>
		protected override void doPrepareWindow()
		{
			m_view.reset();
		}

		/// <summary>
		/// 显示窗口
		/// </summary>
		protected override void doShowWindowInner()
		{
			initData();
		}

		protected void initData(){
			
		}

		/// <summary>
		/// 添加监听事件
		/// </summary>
		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);
		}

		/// <summary>
		/// 删除监听事件
		/// </summary>
		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}

		/// <summary>
		/// 隐藏窗口
		/// </summary>
		protected override void doHideWindowInner()
		{

		}


		#endregion


		#region UIButtonWrapper


		/// <summary>
		/// button事件 current pressed button is wrapper 
		/// </summary>
		/// <param name="wrapper"></param>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Wrappers are matched with Equals against the view's close button, and any other
			// wrapper that reports a click is ignored.
			if (wrapper.Equals(m_view.m_btnClose))
			{
				this.hideWindow(false);

			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		#endregion 
	}
}
