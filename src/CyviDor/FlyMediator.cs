/*
 * Mediator for the popup window built from "FlyPF", whose FlyView holds a FlyWrapper panel.
 * Preparing the window, or an OPEN_FLY while it is open, resets the panel and sends
 * GET_FLY_INFO_DO. A FLY_INFO_NOTI is passed to the panel with a flag telling whether it is the
 * first info since OPEN_FLY. Limit and character value notifications refresh the panel, and each
 * of these updates is ignored while the window is hidden.
 */
using com.bridano.v2.gang;
using com.bridano.v2.item;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class FlyMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private FlyView m_view;
		private string m_digUID = string.Empty;
		protected int m_drawid;
		private MessageDigItemDetailNoti m_itemDigMsg;
		private MessageAwardDropNoti m_petFirstAward;
		private bool m_needShowDig;
		/// <summary>
		/// True until the first FLY_INFO_NOTI after OPEN_FLY is handled; setDetails receives its
		/// negation, so that first call gets false and later calls get true.
		/// </summary>
		private bool m_firstFly = true;
		public static List<string> m_popImages = new List<string>();
		public FlyMediator() : base("FLY_MEDIATOR", "FlyPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, true, false, false)
		{
		}
		protected override void doInitUIs(GameObject view)
		{
			this.m_needShowDig = false;
			this.m_view = view.GetComponent<FlyView>();
		}
		public FlyView getView()
		{
			return this.m_view;
		}
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("OPEN_FLY");
			listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
			listInnerNotifies.Add("DAY_LIMIT_NOTI");
			listInnerNotifies.Add("FLY_INFO_NOTI");
		}
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("OPEN_FLY"))
			{
				// Set before the visibility check so both the fresh-open path and the refresh path
				// treat the next info as the first one.
				this.m_firstFly = true;
				if (!this.isWindowVisibled())
				{
					GameFunction.showMediator("FLY_MEDIATOR");
					return;
				}
				this.m_view.reset();
				this.initData();
				return;
			}
			else if ("DAY_LIMIT_NOTI" == notification.Name)
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				this.m_view.m_flyWrapper.setLimit();
				return;
			}
			else if ("FLY_INFO_NOTI" == notification.Name)
			{
				if (!this.isWindowVisibled())
				{
					return;
				}
				MessageZhuanYunInfoNoti infoNoti = (MessageZhuanYunInfoNoti)notification.Body;
				this.m_view.m_flyWrapper.setDetails(infoNoti, !this.m_firstFly);
				this.m_firstFly = false;
				return;
			}
			else
			{
				if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
				{
					if (!this.isWindowVisibled())
					{
						return;
					}
					this.m_view.m_flyWrapper.updateShow();
					return;
				}
				return;
			}
		}
		protected override void doPrepareWindow()
		{
			this.m_view.reset();
			this.initData();
		}
		protected override void doShowWindowInner()
		{
		}
		protected override void doHideWindowInner()
		{
		}
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			this.m_view = null;
		}
		/// <summary>
		/// Resets the panel before requesting data so the reply fills a cleared panel.
		/// </summary>
		protected void initData()
		{
			this.m_view.m_flyWrapper.reset();
			base.SendNotification("GET_FLY_INFO_DO");
		}
		protected override void addEvent()
		{
			this.m_view.m_flyWrapper.m_btnClose.addListener(this);
		}
		protected override void removeEvent()
		{
			this.m_view.m_flyWrapper.m_btnClose.removeListener(this);
		}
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
