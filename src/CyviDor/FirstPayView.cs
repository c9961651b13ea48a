/*
 * Shows a first-payment reward panel for one day's drop bag, taken from the FirstPayConfigData
 * entry loaded at init. defaultSelect picks day 1 and calls setCurDay, which fills the award slot.
 * If the bag holds a cloth item with avatar type 1, setCurDay also dresses the preview avatar in
 * it. updateState then uses the activity mail for that day, plus the player's gold, to pick the
 * award state and decide whether the pay button shows. The mail id set by updateState rides on the
 * award button into the click handler, which posts READ_MAIL_DO.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	public class FirstPayView : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public UIRoleRenderHookWrapper m_avatar;
		public AwardTempleteWrapper m_awardWrapper;
		private FirstPayConfigData config;
		public UIImageButtonWrapper m_btnPay;
		public UIEffectHookWrapper m_effect;
		private int m_curDay;
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_effect, false, destroy, true);
			m_effect = null;
			UIWrapperHelper.instance.dispose(m_btnPay, false, destroy, true);
			m_btnPay = null;
			UIWrapperHelper.instance.dispose(m_avatar, false, destroy, true);
			m_avatar = null;
			UIWrapperHelper.instance.dispose(m_awardWrapper, false, destroy, true);
			m_awardWrapper = null;
		}
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			// If the config is missing, no listeners are attached, so neither the pay button nor
			// the award button responds.
			this.config = ( CDMC.instance.getData(204, 1) as FirstPayConfigData);
			if (this.config == null)
			{
				return;
			}
			this.m_btnPay.addListener(this);
			this.m_awardWrapper.m_btnFun.addListener(this);
		}
		public void defaultSelect()
		{
			// Days are 1-based: day 1 reads dropList[0].
			int day = 1;
			this.setCurDay(day);
			this.updateState();
		}
		private void setCurDay(int day)
		{
			this.m_curDay = day;
			List<int> dropList = this.config.getDropList();
			int dropBagID = dropList[day - 1];
			this.m_awardWrapper.setAward(dropBagID);
			this.m_effect.show();
			List<KeyValueVO> drops = ConsumeUtility.getDropList(dropBagID, -1, -1);
			int clothItemID = 0;
			foreach (KeyValueVO drop in drops)
			{
				ItemConfigData itemConfig = ConfigDataManagerCenter.getItemConfig(drop.m_key);
				// Only the first drop whose item has function type 4 is used. If none is found,
				// clothItemID stays 0 and the avatar is left unchanged.
				if (itemConfig.getFuncType() == 4)
				{
					clothItemID = drop.m_key;
					break;
				}
			}
			if (clothItemID > 0)
			{
				RoleClothConfigData roleClothConfig = ConfigDataManagerCenter.getRoleClothConfig(clothItemID);
				if (roleClothConfig != null && roleClothConfig.getAvatarType() == 1)
				{
					this.m_avatar.changeModel(roleClothConfig.getAvatarID());
					this.m_avatar.playRoleBehavior(917, true);
				}
			}
		}
		public void updateState()
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			int numAttriBy = roleData.getNumAttriBy(com.bridano.v2.enm.kValueType.enmValueType_Gold);
			int curDay = this.m_curDay;
			int pState = 0;
			bool flag = AppCC.instance.mailController.isActMailRead(this.config.getMailType(), curDay);
			com.bridano.v2.mail.ClientMailInfo actMailBy = AppCC.instance.mailController.getActMailBy(this.config.getMailType(), curDay);
			// State 1 means a mail exists for this day, and its id is stored on the button for
			// claiming. State 2 means there is no mail but the read check is true. State 0 means
			// neither, and both the claim button and the accepted text are hidden.
			if (actMailBy != null)
			{
				pState = 1;
				this.m_awardWrapper.m_btnFun.setParam(actMailBy.mailid);
			}
			else if (flag)
			{
				pState = 2;
			}
			this.m_awardWrapper.setState(pState);
			if (pState == 0)
			{
				this.m_awardWrapper.m_btnFun.hide();
				this.m_awardWrapper.m_accepTxt.hide();
			}
			// The pay button shows only when gold is zero or less and the state is 0. For example,
			// gold 0 with no mail shows it, but gold 0 with a pending mail hides it.
			if (numAttriBy <= 0 && pState == 0)
			{
				this.m_btnPay.show();
			}
			else
			{
				this.m_btnPay.hide();
			}
		}
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_awardWrapper.m_btnFun))
			{
				int mailid = (int)this.m_awardWrapper.m_btnFun.getParam();
				ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO", mailid);
			}
			else if (wrapper.Equals(this.m_btnPay))
			{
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
