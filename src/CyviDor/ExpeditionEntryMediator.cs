/*
 * Drives the expedition entry screen. It shows passed gates out of the total expedition config
 * count, and the view's award and value parts. Before the window appears, doPrepareWindow fills
 * the progress and calls updateMyValue. Afterwards, info, value-change and day-change
 * notifications refresh it only while the window is visible. The day-change notice opens a prompt
 * keyed "goback", and answering it sends GO_BACK_CITY, as the back button does. The shop button
 * asks to open the expedition shop.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	public class ExpeditionEntryMediator : BaseNavigationApplicationViewMediator, IPromptEventListener,
		IUIButtonWrapperEventListener
	{
		public ExpeditionEntryMediator():base (WindowMediatorNameDefine.EXPEDITION_ENTRY_MEDIATOR,
			"ExpeditionEntryPF")
		{
		}

		protected override void doInitUIs(UnityEngine.GameObject view)
		{
			m_view = view.GetComponent<ExpeditionEntryView>();
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.EXPEDITION_INFO_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
			listInnerNotifies.Add(ApplicationNotificationCenter.SKIP_DAY_NOTI);//过了一天
		}

		protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
		{						
			if (notification.Name.Equals(ApplicationNotificationCenter.EXPEDITION_INFO_NOTI))
			{
				// Skipped while hidden; doPrepareWindow recomputes the progress before the next
				// show.
				if (!isWindowVisibled())
				{
					return;
				}
				setProgress();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				// Same visibility rule. The value is refilled in doPrepareWindow anyway.
				m_view.updateMyValue();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.SKIP_DAY_NOTI))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				// The "goback" key given here is what onPromptResponse looks for in its param.
				AppCC.instance.promptController.showPromptAssistBox(LanguageConfig.instance.getCommonString(1898),
					StringUtils.combine("goback"), this, GameCommonRes.IconType.None, PromptDefine.AudioStyle.Item);
			}
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			string key = param as string;
			// Only the key is checked, not buttonStyle, so any button answer leads back to the
			// city.
			if (key.Contains("goback"))
			{
				sendNotification("GO_BACK_CITY");
			}
		}

		private void setProgress()
		{
			com.bridano.v2.expedition.MessageSendExpeditionInfoNoti info = ApplicationControllerCenter.getInstance().copyApplicationController().getExpeditionInfo();
			// passgate feeds both the award shown and the progress numerator.
			int curIndex = info.passgate;
			// The config count is read once and cached; 0 means not read yet, so an empty table
			// would be read again on every call.
			if (m_totleConfigCount == 0)
			{
				Dictionary<int, BaseConfigData> dic = ConfigDataManagerCenter.instance.getDataArray(ConfigDataManagerCenter.ConfigDataType.ExpeditionConfigData);
				m_totleConfigCount = dic.Count;
			}
			m_view.setAward(curIndex);
			// For example, passgate 3 with 10 configs shows 3/10.
			m_view.m_progressTxt.m_content.text = StringUtils.combine(curIndex.ToString(), "/", m_totleConfigCount.ToString());
		}
	
		//Override BaseWindowApplicationViewMediator-----------------------
		protected override void doPrepareWindow()
		{
			// Fills the view before it shows, so notifications skipped while hidden need no
			// replay.
			setProgress();
			m_view.updateMyValue();
		}
		//Override BaseWindowApplicationViewMediator-----------------------
		protected override void doShowWindowInner()
		{
		}

		protected override void addEvent()
		{
			m_view.backButton.addListener(this);
			m_view.m_btnShop.addListener(this);
		}

		protected override void removeEvent()
		{
			m_view.backButton.removeListener(this);
			m_view.m_btnShop.removeListener(this);
		}

		protected override void doHideWindowInner()
		{
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			m_view = null;
		}
		//IUIButtonWrapperEventListener------------------------------------
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.backButton))
			{
                sendNotification("GO_BACK_CITY");
			}
			else if (wrapper.Equals(m_view.m_btnShop))
			{
				// Passes the expedition shop type as the notification body.
				sendNotification("OPEN_SHOP_BY", com.bridano.v2.shop.kShopType.kShoptType_Expedition);
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, Boolean pressed)
		{
		}
		
		//----------------------------------------------------------------
		private ExpeditionEntryView m_view;
		/// <summary>
		/// Cached size of the expedition config table; 0 until setProgress first reads it.
		/// </summary>
		private int	m_totleConfigCount;
	}
}
