/*
 * Mediator for the full-screen gang-battle window built from "GBPF", driving a GBView.
 * TRY_ENTER_GANG_BATTLE opens it only for a player with a positive gang id. Preparing the window
 * resets the view, sets the island state and requests the player's score, and hiding resets the
 * view again. Winner and score notifications update the view only while it is visible.
 */
using com.bridano.v2.copy;
using PureMVC.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class GBMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private GBView m_view;
		public GBMediator() : base("GB_MEDIATOR", "GBPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, true, 0.3f, false, true, false)
		{
		}
		protected override void doInitUIs(GameObject view)
		{
			this.m_view = view.GetComponent<GBView>();
		}
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("TRY_ENTER_GANG_BATTLE");
			listInnerNotifies.Add("GB_WINNER_INFO_NOTI");
			listInnerNotifies.Add("MY_GB_INFO_NOTI");
		}
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals("TRY_ENTER_GANG_BATTLE"))
			{
				int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
				// A gang id of 0 or less shows a prompt with common string 542 instead of opening
				// the window; an already visible window is left as it is.
				if (gangID <= 0)
				{
					string content = LanguageConfig.instance.getCommonString(542, new object[0]);
					AppCC.instance.promptController.showPromptGuideBox(content, true, PromptDefine.AudioStyle.Common);
					return;
				}
				if (this.isWindowVisibled())
				{
					return;
				}
				GameFunction.showMediator("GB_MEDIATOR");
				return;
			}
			else
			{
				if (notification.Name.Equals("GB_WINNER_INFO_NOTI"))
				{
					if (!this.isWindowVisibled())
					{
						return;
					}
					MessageGetContestInfoNoti messageGetContestInfoNoti = (MessageGetContestInfoNoti)notification.Body;
					ClientContestInfo winnerInfo = null;
					// Only the first contest entry is checked; if the list is empty or its
					// winner_id is 0 or less, updateislandState gets null.
					if (messageGetContestInfoNoti.infos.Count > 0 && messageGetContestInfoNoti.infos[0].winner_id > 0)
					{
						winnerInfo = messageGetContestInfoNoti.infos[0];
					}
					this.m_view.updateislandState(winnerInfo);
					return;
				}
				else if (notification.Name.Equals("MY_GB_INFO_NOTI"))
				{
					if (!this.isWindowVisibled())
					{
						return;
					}
					this.m_view.setMyScore();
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
			this.m_view.reset();
		}
		protected void initData()
		{
			this.m_view.setIslandSate();
			this.m_view.getMyScore();
		}
		protected override void addEvent()
		{
			this.m_view.m_btnClose.addListener(this);
		}
		protected override void removeEvent()
		{
			this.m_view.m_btnClose.removeListener(this);
		}
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			this.m_view = null;
		}
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Compares against the close button held by the view, so clicks from any other wrapper
			// are ignored.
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
