/*
 * Fills a popup for one sign-in day. setSignDayDetails reads the day's VIP requirement and drop
 * bag from the sign config, hooks each non-zero drop into the award slots, and decides which of
 * the sign, catch-up and accepted controls show. That decision uses today, the catch-up day and
 * whether the day is signed. Clicks send SIGN_DO, RE_SIGN_DO or OPEN_VIP through the facade, and
 * every button except the VIP one also hides ALIVE_AWARD_MEDIATOR.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	using UnityEngine;

	internal class SignSingleWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;

		public UIImageButtonWrapper m_btnSure;

		public UIImageButtonWrapper m_btnReSign;

		public UIImageButtonWrapper m_btnVip;

		public UILabelWrapper m_acceptLabel;

		public TextFieldWrapper m_needTxt;

		public TextFieldWrapper m_iconTxt;

		public List<ButtonHookWrapper> m_awardList;

		private int m_type;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_btnSure, false, destroy, true);
			this.m_btnSure = null;
			UIWrapperHelper.instance.dispose(this.m_acceptLabel, false, destroy, true);
			this.m_acceptLabel = null;
			UIWrapperHelper.instance.dispose(this.m_iconTxt, false, destroy, true);
			this.m_iconTxt = null;
			UIWrapperHelper.instance.dispose(this.m_needTxt, false, destroy, true);
			this.m_needTxt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_awardList, false, destroy, true);
			this.m_awardList = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnReSign.addListener(this);
			this.m_btnSure.addListener(this);
			this.m_btnVip.addListener(this);
			this.m_btnClose.addListener(this);
		}

		/// <summary>
		/// Clears every award slot and hides the requirement text, so nothing from a previously
		/// shown day remains.
		/// </summary>
		public void reset()
		{
			foreach (ButtonHookWrapper awardBtn in this.m_awardList)
			{
				awardBtn.reset();
			}
			this.m_needTxt.hide();
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnSure))
			{
				ApplicationFacade.instance.SendNotification("SIGN_DO");
				GameFunction.hideMediator("ALIVE_AWARD_MEDIATOR");
			}
			else if (wrapper.Equals(this.m_btnReSign))
			{
				ApplicationFacade.instance.SendNotification("RE_SIGN_DO");
				GameFunction.hideMediator("ALIVE_AWARD_MEDIATOR");
			}
			else if (wrapper.Equals(this.m_btnVip))
			{
				ApplicationFacade.instance.SendNotification("OPEN_VIP");
			}
			else if (wrapper.Equals(this.m_btnClose))
			{
				GameFunction.hideMediator("ALIVE_AWARD_MEDIATOR");
			}
		}

		public void setSignDayDetails(int day)
		{
			this.reset();
			this.m_needTxt.hide();
			this.m_btnVip.hide();
			SignConfigData signConfigData = CDMC.instance.getData(0xcf, 1) as SignConfigData;
			KeyValueVO vipDate = signConfigData.getVipDate(day);
			// The VIP requirement line only appears when the day's entry has m_rate above 1. The
			// open-VIP button is added when the player's level is below m_value.
			if (vipDate != null && vipDate.m_rate > 1)
			{
				int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
				this.m_needTxt.m_label.text = LanguageConfig.instance.getCommonString(0x6e7, new object[]
				{
					vipDate.m_value
				});
				this.m_needTxt.m_content.text = StringUtils.combine("V", vipDate.m_value);
				this.m_needTxt.show();
				if (vipLevel < vipDate.m_value)
				{
					this.m_btnVip.show();
				}
			}
			// Drop bags are indexed from 0 while days start at 1, so day 1 reads bag 0.
			int dropBag = signConfigData.getDropBag(day - 1);
			List<KeyValueVO> dropList = ConsumeUtility.getDropList(dropBag, -1, -1);
			// slotIndex advances only on non-zero drops, so drops valued 5, 0, 3 fill slots 0 and
			// 1 with no gap. Drops beyond the slot count are not shown.
			int slotIndex = 0;
			foreach (KeyValueVO drop in dropList)
			{
				if (slotIndex >= this.m_awardList.Count)
				{
					break;
				}
				if (drop.m_value != 0)
				{
					ButtonHookWrapper btn = this.m_awardList[slotIndex];
					UIUtility.hookLazyObjectWithWords(drop.m_key, StringUtils.combine(string.Empty, drop.m_value), btn);
					slotIndex++;
				}
			}
			com.bridano.v2.daily.MessageSignInDataNoti signInfo = AppCC.instance.friendController.getSignInfo();
			int curDay = AppCC.instance.friendController.getCurDay();
			int resignDay = AppCC.instance.friendController.getResignDay();
			bool isSigned = AppCC.instance.friendController.isDaySign(day);
			// Days before today get one string, and today and later days get another.
			if (day < curDay)
			{
				this.m_iconTxt.m_label.text = LanguageConfig.instance.getCommonString(0x70f, new object[]
				{
					day
				});
			}
			else
			{
				this.m_iconTxt.m_label.text = LanguageConfig.instance.getCommonString(0x70e, new object[]
				{
					day
				});
			}
			int curDayPage = SignDayWrapper.getCurDayPage(day);
			// The icon name is built from map, the 1-based week and _item. For example, day 9 is
			// page 1 and so uses week 2.
			this.m_iconTxt.m_SP.spriteName = StringUtils.combine("map", new object[]
			{
				curDayPage + 1,
				"_item"
			});
			this.m_iconTxt.m_SP.snap();
			// Branch order matters here. The catch-up case is reached only for a past, unsigned
			// day equal to the catch-up day. Other past unsigned days, and future days, show no
			// action at all.
			if (day == curDay && !isSigned)
			{
				this.m_btnSure.isEnabled = true;
				this.m_btnSure.show();
				this.m_btnReSign.hide();
				this.m_acceptLabel.hide();
			}
			else if (day == curDay && isSigned)
			{
				this.m_btnSure.isEnabled = false;
				this.m_btnSure.hide();
				this.m_btnReSign.hide();
				this.m_acceptLabel.show();
			}
			else if (day > curDay)
			{
				this.m_btnSure.isEnabled = false;
				this.m_btnSure.hide();
				this.m_acceptLabel.hide();
				this.m_btnReSign.hide();
			}
			else if (day < curDay && isSigned)
			{
				this.m_btnSure.isEnabled = false;
				this.m_btnSure.hide();
				this.m_btnReSign.hide();
				this.m_acceptLabel.show();
			}
			else if (day == resignDay && !isSigned)
			{
				this.m_btnSure.isEnabled = false;
				this.m_btnSure.hide();
				this.m_btnReSign.show();
				this.m_acceptLabel.hide();
				int resignConsume = signConfigData.getResignConsume(signInfo.resigncount);
				KeyValueVO comsumeListFirstVO = ConsumeUtility.getComsumeListFirstVO(resignConsume, 1);
				this.m_btnReSign.m_userLabel.text = StringUtils.combine("x", comsumeListFirstVO.m_value);
			}
			else
			{
				this.m_btnSure.isEnabled = false;
				this.m_btnSure.hide();
				this.m_btnReSign.hide();
				this.m_acceptLabel.hide();
			}
			// Both buttons always carry the day, whichever branch ran.
			this.m_btnSure.setParam(day);
			this.m_btnReSign.setParam(day);
		}
	}
}
