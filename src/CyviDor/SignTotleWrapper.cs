/*
 * Fills the cumulative sign-in reward popup for a signed-day threshold. setSignAward finds the
 * threshold's entry in the config's risit list, hooks that entry's non-zero drops into the award
 * slots, and sets the claim button from the sign info. The sure button sends
 * GET_TOTLE_SIGN_AWARD_DO with the threshold stored as its param, and both buttons hide
 * ALIVE_AWARD_MEDIATOR.
 */
namespace CyviDor
{
	using System.Collections.Generic;
	using UnityEngine;

	internal class SignTotleWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnManyClose;

		public UIImageButtonWrapper m_btnManySure;

		public List<ButtonHookWrapper> m_awardManyList;

		public UILabelWrapper m_acceptManyLabel;

		public TextFieldWrapper m_needManyTxt;

		private int m_type;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_btnManyClose, false, destroy, true);
			this.m_btnManyClose = null;
			UIWrapperHelper.instance.dispose(this.m_btnManySure, false, destroy, true);
			this.m_btnManySure = null;
			UIWrapperHelper.instance.dispose(this.m_acceptManyLabel, false, destroy, true);
			this.m_acceptManyLabel = null;
			UIWrapperHelper.instance.dispose(this.m_needManyTxt, false, destroy, true);
			this.m_needManyTxt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_awardManyList, false, destroy, true);
			this.m_awardManyList = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnManySure.addListener(this);
			this.m_btnManyClose.addListener(this);
		}

		public void reset()
		{
			// Clears every award slot before a threshold is shown.
			foreach (ButtonHookWrapper awardSlot in this.m_awardManyList)
			{
				awardSlot.reset();
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnManySure))
			{
				int totleDay = (int)wrapper.getParam();
				ApplicationFacade.instance.SendNotification("GET_TOTLE_SIGN_AWARD_DO", totleDay);
				GameFunction.hideMediator("ALIVE_AWARD_MEDIATOR");
			}
			else if (wrapper.Equals(this.m_btnManyClose))
			{
				GameFunction.hideMediator("ALIVE_AWARD_MEDIATOR");
			}
		}

		public void setSignAward(int totleDay)
		{
			this.reset();
			this.m_needManyTxt.m_label.text = LanguageConfig.instance.getCommonString(0x710, new object[]
			{
				totleDay
			});
			this.m_btnManyClose.setParam(totleDay);
			SignConfigData signConfigData = CDMC.instance.getData(0xcf, 1) as SignConfigData;
			List<KeyValueVO> risitList = signConfigData.getRisitList();
			com.bridano.v2.daily.MessageSignInDataNoti signInfo = AppCC.instance.friendController.getSignInfo();
			// The icon sprite is named by the number the config's getIcon returns for this
			// threshold.
			int icon = signConfigData.getIcon(totleDay);
			this.m_needManyTxt.m_SP.spriteName = icon.ToString();
			this.m_needManyTxt.m_SP.snap();
			this.m_btnManySure.setParam(totleDay);
			KeyValueVO keyValueVO = null;
			// Linear search for the risit entry whose key equals totleDay. totleDay must match
			// some key, because the result is used below without a null check.
			foreach (KeyValueVO dayAward in risitList)
			{
				if (dayAward.m_key == totleDay)
				{
					keyValueVO = dayAward;
					break;
				}
			}
			List<KeyValueVO> dropList = ConsumeUtility.getDropList(keyValueVO.m_value, -1, -1);
			// Only non-zero drops take a slot, and the loop stops once every slot is filled.
			int slotIndex = 0;
			foreach (KeyValueVO drop in dropList)
			{
				if (slotIndex >= this.m_awardManyList.Count)
				{
					break;
				}
				if (drop.m_value != 0)
				{
					ButtonHookWrapper btn = this.m_awardManyList[slotIndex];
					UIUtility.hookLazyObjectWithWords(drop.m_key, StringUtils.combine(string.Empty, drop.m_value), btn);
					slotIndex++;
				}
			}
			// There are three states. A key already in award_list shows the accepted label. A
			// signed count at or above the threshold enables the claim button. Below the
			// threshold, for example 5 signed days against 7, the button shows but stays disabled.
			if (signInfo.award_list.Contains(keyValueVO.m_key))
			{
				this.m_btnManySure.hide();
				this.m_acceptManyLabel.show();
			}
			else if (signInfo.signedid.Count >= totleDay)
			{
				this.m_btnManySure.isEnabled = true;
				this.m_acceptManyLabel.hide();
				this.m_btnManySure.show();
			}
			else
			{
				this.m_btnManySure.isEnabled = false;
				this.m_acceptManyLabel.hide();
				this.m_btnManySure.show();
			}
		}
	}
}
