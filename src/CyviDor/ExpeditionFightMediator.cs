/*
 * Popup that starts an expedition fight for one spot. OPEN_EXPEDITION_FIGHT stores the spot id
 * from the body and the target character id from the expedition info, then shows the window;
 * doPrepareWindow hands the spot id to the view. CHAR_PUBLIC_INFO_NOTI refreshes the shown
 * character only while visible. The fight button sets the scene state, clears records, sends the
 * start request and hides, and every hide sends EXPEDITION_FIGHT_CLOSED.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// Popup to start the next expedition fight against the current target character.
	/// </summary>
	public class ExpeditionFightMediator : BaseWindowApplicationViewMediator,
		IUIButtonWrapperEventListener
	{
		public ExpeditionFightMediator():base (WindowMediatorNameDefine.EXPEDITION_FIGHT_MEDIATOR,
			"ExpeditionFightPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup,
			-1, true, null, 0, 0, false, true)
		{
		}

		protected override void doInitUIs(UnityEngine.GameObject view)
		{
			m_view = view.GetComponent<ExpeditionFightView>();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_EXPEDITION_FIGHT);
			listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_PUBLIC_INFO_NOTI);
		}

		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{
			if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_EXPEDITION_FIGHT))
			{
				// The body must be a boxed int, or the cast throws; it is stored before showing
				// because doPrepareWindow passes it to setDetails.
				m_spotID = (int)notification.Body;
                // The target id is read from the expedition info when opened, not from the
                // notification.
                m_charId = AppCC.instance.copyController.getExpeditionInfo().targetcharid;
				GameFunction.showMediator(WindowMediatorNameDefine.EXPEDITION_FIGHT_MEDIATOR);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_PUBLIC_INFO_NOTI))
			{
				// Character info arriving while hidden is ignored.
				if (!isWindowVisibled())
				{
					return;
				}
				// The as-cast gives null for any other body type, and info.charId would then
				// throw.
				GetCharVO info = notification.Body as GetCharVO;
				m_view.setCharDetails(info.charId, info.zoneId);
			}
		}

		protected override void doPrepareWindow()
		{
			// Runs while the window is prepared, so the view shows the stored spot before the
			// popup appears.
			initData();
		}

		protected override void doShowWindowInner()
		{
			
		}

		protected override void doHideWindowInner()
		{
			base.doHideWindowInner();
			// Sent on every hide, whether from the close button or after starting a fight.
			sendNotification("EXPEDITION_FIGHT_CLOSED");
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
			m_view.m_btnFight.addListener(this);
		}

		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
			m_view.m_btnFight.removeListener(this);
		}

		//IUIButtonWrapperEventListener------------------------------------
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow();
			}
			else if (wrapper.Equals(m_view.m_btnFight))
			{
				// The request is sent with no fields set here.
				com.bridano.v2.expedition.MessageStartExpeditionRequest request = new com.bridano.v2.expedition.MessageStartExpeditionRequest();
				// The scene state and the cleared records must be set before the start request, so
				// the fight runs in the expedition scene with fresh records.
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.CURRENT_PK_SCENE, GameCommonInfo.YZ_SCENE);
				ApplicationFacade.getInstance().SendNotification("CLEAR_PK_RECORDS");
				ApplicationFacade.getInstance().SendNotification("EXPEDITION_START_PK_DO", request);
				// Hiding after the start request means EXPEDITION_FIGHT_CLOSED reaches listeners
				// after EXPEDITION_START_PK_DO.
				hideWindow();
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, Boolean pressed)
		{
		}

		//----------------------------------------------------------------
		private ExpeditionFightView m_view;
		/// <summary>
		/// Both ids are overwritten on each OPEN_EXPEDITION_FIGHT and keep their last values while
		/// hidden.
		/// </summary>
		protected 	int			m_spotID;
		protected int			m_charId;
	}
}
