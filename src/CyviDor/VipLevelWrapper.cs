/*
 * Lists VIP level rewards and the player's VIP progress. onInitWrapperCreate builds one
 * AwardTempleteWrapper row per VIP award config and stores that config as the row's param.
 * setAward fills each row's drop and title from that config. updateAwardState sets each row's
 * claim state and puts the claimable mail id on the row's button. Clicking a row button sends
 * READ_MAIL_DO for that mail id, while m_vipBtn sends OPEN_VIP. setAward and updateAwardState only
 * iterate rows created earlier, so onInitWrapperCreate must have run first.
 */
using com.bridano.v2.mail;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class VipLevelWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIProgressBarWrapper m_PBExp;

		public UIImageButtonWrapper m_vipBtn;

		public UIScrollItemGridWrapper m_MyGrid;

		public UIScrollViewWrapper m_ScrollWrapper;

		/// <summary>
		/// Rows in creation order; the list stays empty when the award config array is missing.
		/// </summary>
		protected List<AwardTempleteWrapper> m_mySelectList;

		public VipLevelWrapper()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_PBExp, false, destroy, true);
			this.m_PBExp = null;
			UIWrapperHelper.instance.dispose(this.m_vipBtn, false, destroy, true);
			this.m_vipBtn = null;
			UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
			this.m_MyGrid = null;
			UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
			this.m_ScrollWrapper = null;
			UIWrapperHelper.instance.dispose<AwardTempleteWrapper>(this.m_mySelectList, false, destroy, true);
			this.m_mySelectList = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_vipBtn.addListener(this);
		}

		/// <summary>
		/// Builds one row per VIP award config entry, in the config dictionary's enumeration order;
		/// index rowIndex must track createItem so activeItemAt shows the row just made.
		/// </summary>
		protected override void onInitWrapperCreate()
		{
			this.m_mySelectList = new List<AwardTempleteWrapper>();
			Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray((int)ConfigDataType.VIP_LEVEL_ACT);
			if (dataArray == null)
			{
				return;
			}
			int rowIndex = 0;
			foreach (VipAwardConfigData awardConfig in dataArray.Values)
			{
				AwardTempleteWrapper awardTempleteWrapper = null;
				GameObject itemObj = null;
				itemObj = this.m_MyGrid.createItem();
				awardTempleteWrapper = itemObj.GetComponent<AwardTempleteWrapper>();
				awardTempleteWrapper.m_btnFun.addListener(this);
				// All rows share this key, which onUIButtonWrapperClick checks before m_vipBtn;
				// rows are told apart by the mail id in the button param.
				awardTempleteWrapper.m_btnFun.buttonKey = StringUtils.combine("award", new object[0]);
				awardTempleteWrapper.setParam(awardConfig);
				awardTempleteWrapper.resest();
				this.m_MyGrid.activeItemAt(rowIndex);
				this.m_mySelectList.Add(awardTempleteWrapper);
				rowIndex++;
			}
		}

		public void setMyVip()
		{
			int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
			int vipExp = AppCC.instance.myPlayerController.getRoleData().getVipExp();
			VipConfigData vipConfigData = CDMC.instance.getData((int)ConfigDataType.VIP, vipLevel) as VipConfigData;
			VipConfigData nextVipConfig = CDMC.instance.getData((int)ConfigDataType.VIP, vipLevel + 1) as VipConfigData;
			if (nextVipConfig == null)
			{
				// With no config for the next level, the bar is drawn full with common string 165
				// and the remaining-exp label is cleared.
				this.m_PBExp.m_label2.text = string.Empty;
				this.m_PBExp.setValue(1L, 0L, 1L, false);
				this.m_PBExp.setLableText(LanguageConfig.instance.getCommonString(165, new object[0]));
				nextVipConfig = vipConfigData;
				return;
			}
			int totlePay = vipConfigData.getTotlePay();
			int nextTotlePay = nextVipConfig.getTotlePay();
			// Progress is measured inside the current level. With totlePay 100 for this level, 300
			// for the next and vipExp 160, the bar reads 60/200 and the second label says 140 more
			// are needed for the next level.
			int levelExp = vipExp - totlePay;
			int levelNeedExp = nextTotlePay - totlePay;
			this.m_PBExp.setValue(levelExp, 0L, levelNeedExp, false);
			this.m_PBExp.setLableText(StringUtils.combine(levelExp.ToString(), new object[]
			{
				"/",
				levelNeedExp.ToString()
			}));
			int expToNext = levelNeedExp - levelExp;
			int nextLevel = vipLevel + 1;
			this.m_PBExp.m_label2.text = LanguageConfig.instance.getCommonString(1493, new object[]
			{
				expToNext,
				nextLevel
			});
		}

		public void setAward()
		{
			this.m_ScrollWrapper.scrollToTop(true);
			foreach (AwardTempleteWrapper awardWrapper in this.m_mySelectList)
			{
				VipAwardConfigData vipAwardConfigData = (VipAwardConfigData)awardWrapper.getParam();
				awardWrapper.setAward(vipAwardConfigData.getDropID());
				awardWrapper.m_titleTxt.text = LanguageConfig.instance.getCommonString(1616, new object[]
				{
					vipAwardConfigData.getId()
				});
				awardWrapper.setAward(vipAwardConfigData.getDropID());
			}
		}

		public void updateAwardState()
		{
			int vipLevel = AppCC.instance.myPlayerApplicationController().getRoleData().getVipLevel();
			foreach (AwardTempleteWrapper awardWrapper in this.m_mySelectList)
			{
				// The mail id is reset to 0 first so a row that no longer has a mail does not keep
				// a stale id; a click with 0 is ignored.
				awardWrapper.m_btnFun.setParam(0);
				int state = 0;
				VipAwardConfigData vipAwardConfigData = (VipAwardConfigData)awardWrapper.getParam();
				int id = vipAwardConfigData.getId();
				bool isRead = AppCC.instance.mailController.isActMailRead(vipAwardConfigData.getMailType(), vipAwardConfigData.getId());
				ClientMailInfo actMailBy = AppCC.instance.mailController.getActMailBy(vipAwardConfigData.getMailType(), vipAwardConfigData.getId());
				// State 1 (a mail exists and its id goes on the button) takes precedence over
				// state 2 (read flag set); otherwise the state stays 0.
				if (actMailBy != null)
				{
					state = 1;
					awardWrapper.m_btnFun.setParam(actMailBy.mailid);
				}
				else if (isRead)
				{
					state = 2;
				}
				awardWrapper.setState(state);
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("award"))
			{
				int mailId = (int)wrapper.getParam();
				// 0 means the row had no mail when updateAwardState last ran.
				if (mailId == 0)
				{
					return;
				}
				ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO", mailId);
				// The button is disabled after sending so the same mail is not requested twice
				// from this row.
				wrapper.isEnabled = false;
				return;
			}
			else if (wrapper.Equals(this.m_vipBtn))
			{
				// VipMediator handles this notification, opening or refreshing the VIP window
				// unless recharge is forbidden.
				ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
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
