/*
 * PureMVC mediator for the copy list popup. It takes the WipeCopyListView component from the
 * loaded prefab and resets and refills the list when the window is prepared or shown. It refills
 * the list on COPY_PROGRESS_NOTI only while the window is visible. Its close-button listener is
 * added and removed with the window's events, and a click on that button hides the window.
 */
namespace CyviDor
{
	using PureMVC.Interfaces;
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	internal class WipeCopyListMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private WipeCopyListView m_view;

		public WipeCopyListMediator() : base("WIPE_COPY_LIST_MEDIATOR", "WipeCopyListPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, false, false, false)
		{
			this.m_modeAlpha = 0.2f;
		}

		protected override void doInitUIs(GameObject view)
		{
			this.m_view = view.GetComponent<WipeCopyListView>();
		}

		public WipeCopyListView getView()
		{
			return this.m_view;
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("COPY_PROGRESS_NOTI");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("COPY_PROGRESS_NOTI"))
			{
				// A hidden window skips the refresh; doShowWindowInner calls initData, so the list
				// is rebuilt when the window next opens.
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.setList();
			}
		}

		protected override void doPrepareWindow()
		{
			this.initData();
		}

		protected override void doShowWindowInner()
		{
			this.initData();
		}

		protected void initData()
		{
			this.m_view.reset();
			this.m_view.setList();
		}

		protected override void addEvent()
		{
			this.m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent()
		{
			this.m_view.m_btnClose.removeListener(this);
		}

		protected override void doHideWindowInner()
		{
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			// After this, m_view is null, so handlers that dereference it must not run once the
			// window is destroyed.
			this.m_view = null;
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_view.m_btnClose))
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
	}
}
