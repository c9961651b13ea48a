/*
 * Shows the reward window for one expedition spot. An OPEN_EXPEDITION_AWARD notification stores
 * the spot ID from its body and then asks for this mediator to be shown, and showing it makes the
 * view fill itself for that stored spot. The get button only sends GAIN_EXPEDITION_AWARD_DO. The
 * window closes when GAIN_EXPEDITION_AWARD_END comes back and then reports the drawn spot with
 * EXPEDITION_AWARD_DRAWN. doHideWindowInner sends EXPEDITION_AWARD_CLOSED.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	public class ExpeditionAwardMediator : BaseWindowApplicationViewMediator,
		IUIButtonWrapperEventListener
	{
		public ExpeditionAwardMediator():base (WindowMediatorNameDefine.EXPEDITION_AWARD_MEDIATOR,
			"ExpeditionAwardPF")
		{
		}

		protected override void doInitUIs(UnityEngine.GameObject view)
		{
			m_view = view.GetComponent<ExpeditionAwardView>();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_EXPEDITION_AWARD);
			listInnerNotifies.Add(ApplicationNotificationCenter.GAIN_EXPEDITION_AWARD_END);
		}

		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_EXPEDITION_AWARD))
			{
				// The body must be an int. The ID is stored before the show request, so it is
				// already set when initData reads it.
				m_spotID = (int)notification.Body;
				GameFunction.showMediator(WindowMediatorNameDefine.EXPEDITION_AWARD_MEDIATOR);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.GAIN_EXPEDITION_AWARD_END))
			{
				// A reply that arrives while the window is closed is dropped and sends nothing.
				if (!isWindowVisibled())
				{
					return;
				}
				hideWindow(false);
				// Uses the spot ID stored at open time; hiding does not clear it.
				sendNotification("EXPEDITION_AWARD_DRAWN", m_spotID);
			}
		}

		protected override void doShowWindowInner()
		{
			initData();
		}

		protected override void doHideWindowInner()
		{
			base.doHideWindowInner();
			sendNotification("EXPEDITION_AWARD_CLOSED");
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			m_view = null;
		}

		//------------------------------function---------------------------------------
		protected void initData()
		{
			m_view.setDetails(m_spotID);
		}
	
		//Override BaseWindowApplicationViewMediator-----------------------
		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);
			m_view.m_btnGet.addListener(this);
		}

		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
			m_view.m_btnGet.removeListener(this);
		}

		//IUIButtonWrapperEventListener------------------------------------
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow();
			}
			else if (wrapper.Equals(m_view.m_btnGet))
			{
				// Only sends the request. The window stays open until GAIN_EXPEDITION_AWARD_END
				// arrives.
				this.SendNotification("GAIN_EXPEDITION_AWARD_DO");
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, Boolean pressed)
		{
		}

		//----------------------------------------------------------------
		private ExpeditionAwardView m_view;
		/// <summary>
		/// Spot whose award is shown. Only OPEN_EXPEDITION_AWARD sets it.
		/// </summary>
		protected 	int			m_spotID;
	}
}
