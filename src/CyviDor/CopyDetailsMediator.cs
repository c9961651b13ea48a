/*
 * Shows the detail window for a single-player copy and keeps it up to date. An OPEN_COPY_DETAILS
 * notification carries a copy ID; the mediator checks copy type, player level and fight
 * conditions, stores the ID and then opens itself by its own mediator name. Preparing the window
 * fills the view for the stored ID and may request award-energy info. That reply, and the number,
 * energy and progress notifications, refresh the view only while the window is visible. While the
 * view exists, the fight button is registered as a blocking component for the enter-copy message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
	public class CopyDetailsMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
	{
		private CopyDetailsView m_view;

		protected int m_copyid;
		public int getCurCopyID()
		{
			return m_copyid;
		}
		/// <summary>
		/// The name passed here is the one showMediator uses to open this window.
		/// </summary>
		public CopyDetailsMediator() : base("COPY_DETAILS_MEDIATOR", "CopyDetailsPF", CommonEnumDefine.WindowLayerIndex.FullScreen,
			-1, true, 0.3f, false, true, false)
		{
		}
		/// <summary>
		/// This registration is undone in doDestroyWindowInner, so each created view registers its
		/// fight button once.
		/// </summary>
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<CopyDetailsView>();
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerBlockComponent((int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterSingleCopy_C, m_view.m_btnFight);
		}

		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_COPY_DETAILS);
			listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
			listInnerNotifies.Add(ApplicationNotificationCenter.ENERGY_CHANGE);
			listInnerNotifies.Add(ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END);
		    listInnerNotifies.Add(ApplicationNotificationCenter.COPY_PROGRESS_NOTI);
		}

		// 检查是否满足开始战斗条件,仅支持关卡战斗
		public static bool isFightConditionAchieved(int copyID, ref string errorStr)
		{
			// Returns false with an empty message when the copy config is missing, and true when
			// the config lists no conditions. Conditions are checked in order, and the first
			// failure stops the loop and leaves its message in errorStr.
			errorStr = string.Empty;
			CopyConfigData copyCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, copyID) as CopyConfigData;
			if (copyCfg == null)
			{
				return false;
			}
			List<KeyValuePair> conditions = copyCfg.getFightConditions();
			if (conditions.Count <= 0)
			{
				return true;
			}
			int count = conditions.Count;
			for (int i = 0; i < count; i++)
			{
				if (!isFightConditionAchieved(conditions[i], ref errorStr))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Only the previous-copy condition type can pass, and only when the referenced copy is
		/// finished with at least three stars. A failed previous-copy check sets message 2005 with
		/// that copy's title and name, left empty if its config is missing; any other condition
		/// type fails with errorStr unchanged.
		/// </summary>
		public static bool isFightConditionAchieved(KeyValuePair kv, ref string errorStr)
		{
			if (kv.key == CopyConfigData.OPEN_TYPE_PRE_COPY)
			{
				int state = ApplicationControllerCenter.getInstance().copyApplicationController().getCopyState(kv.value);
				if (state == CopyConfigData.FINISH_CHALLENGE && // 已完成
					ApplicationControllerCenter.getInstance().copyApplicationController().getCopyStar(kv.value)>= 3) // 三星通关
				{
					return true;
				}
				else
				{
					string strCopyName = string.Empty;
					
					CopyConfigData copyCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, kv.value) as CopyConfigData;
					if (copyCfg != null)
					{
						strCopyName = StringUtils.combine(copyCfg.getTitle(), copyCfg.getCopyName());
					}

					errorStr = LanguageConfig.instance.getCommonString(2005,strCopyName);
					return false;
				}
			}
			return false;
		}
		
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_COPY_DETAILS))
			{
				// The notification body must be the copy ID as an int.
				int copyID = (int)notification.Body;
				CopyConfigData copyCfg = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.COPY, copyID) as CopyConfigData;
				if (copyCfg.getCopyType() != CopyDefine.COPY_TYPE_SINGLE)
				{
					return;
				}

				// The ID is stored before the level check, so a copy the player cannot open yet
				// still becomes the current one.
				m_copyid = copyID;

				int userlevel = AppCC.instance.myPlayerController.getRoleData().getLevel();
				if (userlevel < copyCfg.getOpenLevel())
				{
					return;
				}

				String errorStr = string.Empty;
				if (!isFightConditionAchieved(copyID, ref errorStr))
				{
					// A failure with no message, such as an unhandled condition type, returns
					// without any prompt.
					if (!string.IsNullOrEmpty(errorStr))
					{
						ApplicationControllerCenter.getInstance().promptApplicationController().showPromptGuideBox(errorStr, false, PromptDefine.AudioStyle.Common);
					}
					return;
				}

				m_openGuideTriggerValue = copyID;

				GameFunction.showMediator("COPY_DETAILS_MEDIATOR");
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.AWARD_ENTERY_INFO_NOTI) || 
				notification.Name.Equals(ApplicationNotificationCenter.GAIN_AWARD_ENTERY_END))
			{
				// This visibility guard, like those in the branches below, leaves the view
				// untouched while the window is hidden.
				if(!isWindowVisibled())
				{
					return;
				}
				m_view.setAwardEnergyState();
			}
			else if(notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				m_view.setNumDetails(m_copyid);
			}
			else if(notification.Name.Equals(ApplicationNotificationCenter.ENERGY_CHANGE))
			{
				if(!isWindowVisibled())
				{
					return;
				}
				m_view.setBtnState();
			}
            else if (notification.Name.Equals(ApplicationNotificationCenter.COPY_PROGRESS_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                m_view.updateCount();
            }
		}

		/// <summary>
		/// The award-energy button starts hidden, and the info request is sent only when that
		/// system is open; the AWARD_ENTERY_INFO_NOTI reply, handled above, then updates the
		/// button's state.
		/// </summary>
		protected override void doPrepareWindow()
		{
			m_view.setDetails(m_copyid);
			m_view.setNumDetails(m_copyid);
			m_view.m_btnAwardEnergy.hide();
			bool bOpen = AppCC.instance.myPlayerController.isSysOpen(com.bridano.v2.enm.kSysID.enmSystemID_SysDeliverEnergy);
			if(bOpen)
			{
				SendNotification(ApplicationNotificationCenter.GET_AWARD_ENTERY_INFO_DO);
			}
		}

		/// <summary>
		/// Unregisters the fight button that doInitUIs registered, then drops the view.
		/// </summary>
		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterBlockComponent((int)com.bridano.v2.copy.kCopy.kMessageCopy_EnterSingleCopy_C);

			m_view = null;
		}

		protected override void doShowWindowInner()
		{
			initData();
		}

		protected void initData()
		{

		}

		protected override void addEvent()
		{
			m_view.m_btnClose.addListener(this);
		}

		protected override void removeEvent()
		{
			m_view.m_btnClose.removeListener(this);
		}
	
		public void onUIWindowWrapperHelpClick(UIWindowWrapper wrapper)
		{}

		/// <summary>
		/// Only the close button is handled, and it hides the window.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_view.m_btnClose))
			{
				hideWindow();
			}
		}
	
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{}
	}
}
