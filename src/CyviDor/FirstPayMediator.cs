/*
 * Mediator for the popup window built from "FirstPayPF", whose FirstPayConView wraps a
 * FirstPayView panel. OPEN_FIRST opens the window, or, if it is already visible, resets it and
 * reapplies the default selection. Mail notifications refresh the panel's state while it is
 * visible. Preparing the window attaches a render texture to the panel's avatar and starts role
 * behavior 917 on it. Hiding or destroying the window releases that texture.
 */
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class FirstPayMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private FirstPayConView m_view;
		public static List<string> m_popImages = new List<string>();
		public FirstPayMediator() : base("FIRST_PAY_MEDIATOR", "FirstPayPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, true, false, false)
		{
		}
		protected override void doInitUIs(GameObject view)
		{
			this.m_view = view.GetComponent<FirstPayConView>();
		}
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("OPEN_FIRST");
			listInnerNotifies.Add("MAIL_NOTI");
			listInnerNotifies.Add("READ_MAIL_NOTI");
			listInnerNotifies.Add("PREPARE_FOR_ENTER_TITLE_UI");
			listInnerNotifies.Add("PREPARE_FOR_LEAVE_TITLE_UI");
		}
		/// <summary>
		/// The two title-UI notifications are subscribed to but lead to no action, whether or not
		/// the window is visible.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("OPEN_FIRST"))
			{
				if (!this.isWindowVisibled())
				{
					GameFunction.showMediator("FIRST_PAY_MEDIATOR");
					return;
				}
				this.m_view.reset();
				this.initData();
				return;
			}
			else
			{
				if (notification.Name.Equals("MAIL_NOTI") || notification.Name.Equals("READ_MAIL_NOTI"))
				{
					if (!this.isWindowVisibled())
					{
						return;
					}
					this.m_view.m_firstWrapper.updateState();
					return;
				}
				else if (notification.Name.Equals("PREPARE_FOR_ENTER_TITLE_UI"))
				{
					if (!this.isWindowVisibled())
					{
						return;
					}
				}
				else
				{
					if (notification.Name.Equals("PREPARE_FOR_LEAVE_TITLE_UI"))
					{
						if (!this.isWindowVisibled())
						{
							return;
						}
						return;
					}
					return;
				}
			}
		}
		protected override void doPrepareWindow()
		{
			this.m_view.reset();
			ApplicationControllerCenter.getInstance().textureRenderApplicationController().trySetMyRenderTexture(this.m_view.m_firstWrapper.m_avatar, 917, false);
			this.m_view.m_firstWrapper.m_avatar.playRoleBehavior(917, true);
		}
		protected override void doShowWindowInner()
		{
			this.initData();
		}
		protected override void doHideWindowInner()
		{
			ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(this.m_view.m_firstWrapper.m_avatar, true);
		}
		/// <summary>
		/// Releases the avatar's render texture before m_view is cleared, since the release reaches
		/// the avatar through m_view; then dynamic textures of type 2 are disposed.
		/// </summary>
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			ApplicationControllerCenter.getInstance().textureRenderApplicationController().tryReleaseMyRenderTexture(this.m_view.m_firstWrapper.m_avatar, true);
			this.m_view = null;
			updater.GetInstance().DisposeDynamicTextureByType(2);
		}
		/// <summary>
		/// Applies the panel's default selection; used both when the window shows and when
		/// OPEN_FIRST arrives while it is already open.
		/// </summary>
		protected void initData()
		{
			this.m_view.m_firstWrapper.defaultSelect();
		}
		protected override void addEvent()
		{
			this.m_view.m_firstWrapper.m_btnClose.addListener(this);
		}
		protected override void removeEvent()
		{
			this.m_view.m_firstWrapper.m_btnClose.removeListener(this);
		}
		/// <summary>
		/// addEvent registers only the panel's close button, so any click here hides the window.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			this.hideWindow(false);
		}
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}
		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
