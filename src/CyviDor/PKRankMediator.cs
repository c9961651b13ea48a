/*
 * Mediates the ranking popup window. "OPEN_PK_RANK" stores the rank type from its body and shows
 * this mediator. On show, initData sets the title, requests rankings for that type and fills the
 * local player's pinned row. The rankings come back as "PK_MATCH_RANK_NOTI" and go to the view,
 * while "FRIEND_INFO_NOTI" refreshes status icons; both are ignored while the window is hidden.
 * The close button hides the window.
 */
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	public class PKRankMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private PKRankView m_view;

		/// <summary>
		/// Only "OPEN_PK_RANK" sets this value, and initData reads it, so the type has to be stored
		/// before the window shows.
		/// </summary>
		protected int m_rankType;

		public PKRankMediator()
			: base("PK_RANK_MEDIATOR", "PkRankPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null)
		{
		}

		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<PKRankView>();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("OPEN_PK_RANK");
			listInnerNotifies.Add("PK_MATCH_RANK_NOTI");
			listInnerNotifies.Add("FRIEND_INFO_NOTI");
		}

		protected override void handleNotificationInner(INotification notification)
		{
			string name = notification.Name;
			if (name == null)
			{
				return;
			}
			// The negated comparisons form a chain: anything that isn't "OPEN_PK_RANK" falls
			// through to the rank-list check, then to the friend-info check.
			if (!(name == "OPEN_PK_RANK"))
			{
				if (!(name == "PK_MATCH_RANK_NOTI"))
				{
					if (!(name == "FRIEND_INFO_NOTI") || !isWindowVisibled())
					{
						return;
					}
					m_view.updateFriendState();
					return;
				}
				if (isWindowVisibled())
				{
					// The body is cast without a check, so this notification must carry a
					// MessagePKMatchRankNoti.
					MessagePKMatchRankNoti newHistList = (MessagePKMatchRankNoti)notification.Body;
					m_view.setRankList(newHistList);
				}
			}
			else
			{
				// The body must be a boxed int. It is stored before showMediator so that initData
				// sees the new type.
				m_rankType = (int)notification.Body;
				GameFunction.showMediator("PK_RANK_MEDIATOR");
			}
		}

		protected override void doPrepareWindow()
		{
			// Clears the rows and hides the pinned row, so old rankings are not shown while new
			// ones are requested.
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
			base.doDestroyWindowInner();
			m_view = null;
		}

		protected void initData()
		{
			// For types other than 1 or 2 the title keeps its previous text, but the request is
			// still sent.
			if (m_rankType == 1)
			{
				m_view.m_titleTxt.text = LanguageConfig.instance.getCommonString(205);
			}
			else if (m_rankType == 2)
			{
				m_view.m_titleTxt.text = LanguageConfig.instance.getCommonString(206);
			}
			SendNotification("GET_PK_MATCH_RANK_DO", m_rankType);
			// The pinned row is filled from local data, separately from the requested list.
			m_view.setMyRank();
		}

		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow(false);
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
