/*
 * Shows another character's role details. A check or compare request stores the character id and
 * asks for its fight info, and the window opens only if that info arrives while a request is
 * pending. Opening resets the view, requests the character's equipped pets and passes the stored
 * fight message to the view. The pet reply updates the view only while the window is visible.
 * Hiding or destroying clears the pending flag, so later fight-info notifications are ignored. In
 * compare mode the view's own-character button is clicked automatically when the window shows.
 */
using System.Collections.Generic;

using com.bridano.v2.copy;
using com.bridano.v2.gm;
using com.bridano.v2.item;
using UnityEngine;

using PureMVC.Interfaces;

namespace CyviDor
{
	public class CheckRoleMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Registers under the same name that the fight-info branch later passes to
		/// GameFunction.showMediator, so the two strings must stay equal.
		/// </summary>
		public CheckRoleMediator()
			: base("ROLE_CHECK_MEDIATOR",
					"CheckRolePF",
					CommonEnumDefine.PromptLevel.Under)
		{

		}

		private CheckRoleView m_view = null;
		protected int m_charid;
		/// <summary>
		/// Set by a check or compare request and cleared on hide or destroy. It decides whether an
		/// incoming fight-info notification opens the window.
		/// </summary>
		protected bool m_needShow = false;
		/// <summary>
		/// True when the request came through TRY_CHECK_ROLE_COMPARE. initData reads it when the
		/// window shows.
		/// </summary>
		protected bool m_compare = false;
		/// <summary>
		/// Fight info received while a request was pending; doPrepareWindow hands it to the view.
		/// </summary>
		protected MessageCharFightInfoNoti m_msg;

		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<CheckRoleView>();
			m_view.initAtlas();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.TRY_CHECK_ROLE_INFO);
			listInnerNotifies.Add(ApplicationNotificationCenter.TRY_CHECK_ROLE_COMPARE);
			listInnerNotifies.Add(ApplicationNotificationCenter.RECEIVE_CHAR_FIGHT_INFO);
			listInnerNotifies.Add(ApplicationNotificationCenter.OTHER_EQUIP_PET_NOTI);
		}

		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name.Equals(ApplicationNotificationCenter.TRY_CHECK_ROLE_INFO))
			{
				// The body must be a boxed int character id. The zone sent is always the local
				// player's own.
				m_charid = (int)notification.Body;
				m_needShow = true;
				m_compare = false;
				GetCharVO param = new GetCharVO();
				param.charId = m_charid;
				param.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
				SendNotification(ApplicationNotificationCenter.GET_CHAR_FIGHT_INFO_DO, param);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.TRY_CHECK_ROLE_COMPARE))
			{
				m_charid = (int)notification.Body;
				m_needShow = true;
				m_compare = true;
				GetCharVO param = new GetCharVO();
				param.charId = m_charid;
				param.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
				SendNotification(ApplicationNotificationCenter.GET_CHAR_FIGHT_INFO_DO, param);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.RECEIVE_CHAR_FIGHT_INFO))
			{
				// Fight info can arrive for requests made elsewhere; without this guard the window
				// would open for those too.
				if (!m_needShow)
				{
					return;
				}
				m_msg = (MessageCharFightInfoNoti)notification.Body;
				GameFunction.showMediator("ROLE_CHECK_MEDIATOR");
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.OTHER_EQUIP_PET_NOTI))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				MessagePlayerEquipNPetNoti receive = (MessagePlayerEquipNPetNoti)notification.Body;
				m_view.updatePetEquipState(receive.infos);
			}
		}

		protected override void doPrepareWindow()
		{
			m_view.reset();

			// Uses the id stored by the last request, so the pet and equipment request targets the
			// character being shown.
			SendNotification(ApplicationNotificationCenter.OTHER_EQUIP_PET_DO, m_charid);

			m_view.saveCharInfo(m_msg);
		}

		protected override void doShowWindowInner()
		{
			initData();
		}

		protected override void doDestroyWindowInner()
		{
			// Cleared before teardown so a fight-info reply that arrives afterwards does not
			// reopen the window.
			m_needShow = false;

			base.doDestroyWindowInner();
			
			if (m_view != null)
			{
				m_view.hideAvatars();
			}

			m_view = null;
		}

		protected override void doHideWindowInner()
		{
			m_needShow = false;
			if (m_view != null)
			{
				m_view.hideAvatars();
			}

			// Tells other listeners that the check-role window has been hidden.
			SendNotification(ApplicationNotificationCenter.HIDE_CHECK_ROLE);
		}

		protected void initData()
		{
			if (m_compare)
			{
				// Simulates a click on the view's own-character button so the comparison side
				// appears without user input.
				m_view.m_btnOpenMy.notifyClickButton(true);
			}
		}

		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent()
		{
		}



		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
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
	}
}
