/*
 * Panel for running all remaining attempts of a copy category at once. setDetails picks the
 * highest-level config the player has reached and shows the remaining attempts for category 3 or
 * 4. It prices the run as the per-attempt cost times the remaining attempts, and enables start
 * only when attempts remain and the cost is affordable. setMyGold compares that price, kept as the
 * cost label's param, with the player's coins. Clicks close the panel, request the one-key run,
 * or, for item buttons, check level, attempts and cooldown before entering a single copy.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.enm;

namespace CyviDor
{
	public class DayOneKeyWrapper : UIParamWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnStart;
		public TextFieldWrapper m_leftCountTxt;
		public TextFieldWrapper m_gateTxt;
		public TextFieldWrapper m_costTxt;

		/// <summary>
		/// Set by setDetails and used by the click handler to choose the notification payload and
		/// cooldown type.
		/// </summary>
		protected int m_copyType;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_btnStart, false, destroy);
			m_btnStart = null;
			UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy);
			m_leftCountTxt = null;
			UIWrapperHelper.instance.dispose(m_gateTxt, false, destroy);
			m_gateTxt = null;
			UIWrapperHelper.instance.dispose(m_costTxt, false, destroy);
			m_costTxt = null;

		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			m_btnClose.addListener(this);
			m_btnStart.addListener(this);
		}

		public void setMyGold()
		{
			int cost =0;
			// Before setDetails stores a price, the param is null and the cost counts as 0.
			if (m_costTxt.m_label.getParam() != null)
			{
				cost = (int)m_costTxt.m_label.getParam();
			}

			int my = ConsumeUtility.getMyCountBy((int)com.bridano.v2.enm.kValueType.enmValueType_Coin);

			UIUtility.setOwnFormat(m_costTxt.m_content, my);

			// Owned coins below the price make the amount flash as an error.
			if (my < cost)
			{
				m_costTxt.m_content.startErrorFlash();
			}
			else
			{
				m_costTxt.m_content.setOrignalColor();
			}
		}

		public void setDetails(int  copyType, List<CopyConfigData> list)
		{
			m_copyType = copyType;

			CopyConfigData selectConfig = null;

			int myLvl = ApplicationControllerCenter.instance.myPlayerApplicationController().getRoleData().getLevel();
			// Starts from the first entry and moves to any entry with a higher open level that the
			// player has reached. For example, open levels 10, 30 and 50 at level 35 select the 30
			// entry. The list needs at least one entry, because the title line reads the
			// selection.
			foreach (CopyConfigData data in list)
			{
				if (selectConfig == null)
				{
                    selectConfig = data;
				}

				if (data.getOpenLevel() > selectConfig.getOpenLevel() && myLvl >= data.getOpenLevel())
				{
					selectConfig = data;
				}
			}
            string gateStr = selectConfig.getTitle() + " " + selectConfig.getCopyName() + "(Lv." + selectConfig.getOpenLevel() + ")";
            m_gateTxt.m_content.text = gateStr;
			kDayLimitType limitType = 0;
			ConstConfigData configData = null;
			// Only categories 3 and 4 get a limit type and a const config here.
			if (m_copyType == 3)
			{
				limitType = kDayLimitType.enmDayLimitType_ExpCopyTimes;
				configData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.DAY_TIATA_ONKEY);
			}
			else if (m_copyType == 4)
			{
				limitType = kDayLimitType.enmDayLimitType_GoldCopyTimes;
				configData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.DAY_VICTORY_ONKEY);
			}
			LimitInfo limitInfo = ApplicationControllerCenter.instance.myPlayerApplicationController().getDayLimitInfo((int)limitType);
			int leftCount = limitInfo.totleCount - limitInfo.doneCount;

			m_leftCountTxt.m_content.text = leftCount.ToString();
			if (leftCount <= 0)
			{
				m_btnStart.isEnabled = false;
			}
			else
			{
				m_btnStart.isEnabled = true;
			}
			// The const config's second value is the consume id. The total is the first entry's
			// per-attempt value times the remaining count, for example 500 × 3 = 1500.
			int consumeId = configData.getValueList()[1];
			KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(consumeId, 1);
			int sumAward = vo.m_value * leftCount;
			m_costTxt.m_label.text = sumAward.ToString();
			m_costTxt.m_label.setParam(sumAward);
			this.setMyGold();

			// Affordability for the full count can disable start even when attempts remain.
			bool isSatisfy = ConsumeUtility.isConsumeSatisfy(consumeId, leftCount);
			if (!isSatisfy)
			{
				m_btnStart.isEnabled = false;
			}
			// The cost row is hidden when no attempts remain.
			if (leftCount <= 0)
			{
				m_btnStart.isEnabled = false;
				m_costTxt.hide();
			}
			else
			{
				m_costTxt.show();
			}
			// The chosen config is kept as the start button's param.
			m_btnStart.setParam(selectConfig);
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_btnClose))
			{
				this.hide();
			}
			else if (wrapper.Equals(m_btnStart))
			{
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DAILY_COPY_ONE_KEY_DO, m_copyType);
			}
			else if (wrapper.buttonKey.Equals("item"))
			{
				// Item buttons carry their CopyConfigData as param. Checks run in order (level,
				// remaining attempts, cooldown), and each failure shows its own message.
				CopyConfigData configData = (CopyConfigData)wrapper.getParam();
				int myLvl = ApplicationControllerCenter.instance.myPlayerApplicationController().getRoleData().getLevel();
				if (myLvl < configData.getOpenLevel())
				{
					ApplicationControllerCenter.instance.promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(156));
					return;
				}
                int leftCount = (int)m_leftCountTxt.getParam();
				if (leftCount <= 0)
				{
					ApplicationControllerCenter.instance.promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(157));
					return;
				}
				// The cooldown type follows the same 3 and 4 mapping as the limit type.
				int cdType = 0;
				if (m_copyType == 3)
				{
					cdType = (int)kCDType.enmCDType_ExperienceCopy;
				}
				else if (m_copyType == 4)
				{
					cdType = (int)kCDType.enmCDType_GoldCopy;
				}

				int lefttime = 0;
				ClientCDInfo cdInfo = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getCDInfo(cdType);
				if (cdInfo != null)
				{
					lefttime = cdInfo.lefttime;
				}
				if (lefttime > 0)
				{
					ApplicationControllerCenter.instance.promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(158));
					return;
				}
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, configData.getID());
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
