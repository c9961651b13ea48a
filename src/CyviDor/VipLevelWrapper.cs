using com.bridano.v2.mail;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// Panel with VIP experience progress and one reward row per VIP level, claimed by reading the
	/// reward mail.
	/// </summary>
	public class VipLevelWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIProgressBarWrapper m_PBExp;

		public UIImageButtonWrapper m_vipBtn;

		public UIScrollItemGridWrapper m_MyGrid;

		public UIScrollViewWrapper m_ScrollWrapper;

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
		/// index num must track createItem so activeItemAt shows the row just made.
		/// </summary>
		protected override void onInitWrapperCreate()
		{
			this.m_mySelectList = new List<AwardTempleteWrapper>();
			Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray(206);
			if (dataArray == null)
			{
				return;
			}
			int num = 0;
			foreach (VipAwardConfigData current in dataArray.Values)
			{
				AwardTempleteWrapper awardTempleteWrapper = null;
				GameObject gameObject = null;
				gameObject = this.m_MyGrid.createItem();
				awardTempleteWrapper = gameObject.GetComponent<AwardTempleteWrapper>();
				awardTempleteWrapper.m_btnFun.addListener(this);
				// All rows share the key "award", so the click handler tells rows apart by the
				// mail id in the param, not by the key.
				awardTempleteWrapper.m_btnFun.buttonKey = StringUtils.combine("award", new object[0]);
				awardTempleteWrapper.setParam(current);
				awardTempleteWrapper.resest();
				this.m_MyGrid.activeItemAt(num);
				this.m_mySelectList.Add(awardTempleteWrapper);
				num++;
			}
		}

		public void setMyVip()
		{
			int num = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
			int num2 = AppCC.instance.myPlayerController.getRoleData().getVipExp();
			VipConfigData vipConfigData = CDMC.instance.getData(56, num) as VipConfigData;
			VipConfigData vipConfigData2 = CDMC.instance.getData(56, num + 1) as VipConfigData;
			// Top level: no next level, so the bar is drawn full with the max-level text.
			if (vipConfigData2 == null)
			{
				this.m_PBExp.m_label2.text = string.Empty;
				this.m_PBExp.setValue(1L, 0L, 1L, false);
				this.m_PBExp.setLableText(LanguageConfig.instance.getCommonString(165, new object[0]));
				vipConfigData2 = vipConfigData;
				return;
			}
			int totlePay = vipConfigData.getTotlePay();
			int totlePay2 = vipConfigData2.getTotlePay();
			// Progress is counted within the current level. Example: level thresholds 100 and 300
			// with 180 exp give 80/200 and 120 more to level up.
			int num3 = num2 - totlePay;
			int num4 = totlePay2 - totlePay;
			this.m_PBExp.setValue((long)num3, 0L, (long)num4, false);
			this.m_PBExp.setLableText(StringUtils.combine(num3.ToString(), new object[]
			{
				"/",
				num4.ToString()
			}));
			int num5 = num4 - num3;
			int num6 = num + 1;
			this.m_PBExp.m_label2.text = LanguageConfig.instance.getCommonString(1493, new object[]
			{
				num5,
				num6
			});
		}

		public void setAward()
		{
			this.m_ScrollWrapper.scrollToTop(true);
			foreach (AwardTempleteWrapper current in this.m_mySelectList)
			{
				VipAwardConfigData vipAwardConfigData = (VipAwardConfigData)current.getParam();
				current.setAward(vipAwardConfigData.getDropID());
				current.m_titleTxt.text = LanguageConfig.instance.getCommonString(1616, new object[]
				{
					vipAwardConfigData.getId()
				});
				current.setAward(vipAwardConfigData.getDropID());
			}
		}

		public void updateAwardState()
		{
			int vipLevel = AppCC.instance.myPlayerApplicationController().getRoleData().getVipLevel();
			foreach (AwardTempleteWrapper current in this.m_mySelectList)
			{
				// 0 means "nothing to claim", which the click handler ignores.
				current.m_btnFun.setParam(0);
				int state = 0;
				VipAwardConfigData vipAwardConfigData = (VipAwardConfigData)current.getParam();
				int id = vipAwardConfigData.getId();
				bool flag = AppCC.instance.mailController.isActMailRead(vipAwardConfigData.getMailType(), vipAwardConfigData.getId());
				ClientMailInfo actMailBy = AppCC.instance.mailController.getActMailBy(vipAwardConfigData.getMailType(), vipAwardConfigData.getId());
				// State 1 means the reward mail is waiting and can be claimed; 2 means it was
				// already read; 0 means neither.
				if (actMailBy != null)
				{
					state = 1;
					current.m_btnFun.setParam(actMailBy.mailid);
				}
				else if (flag)
				{
					state = 2;
				}
				current.setState(state);
			}
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("award"))
			{
				int num = (int)wrapper.getParam();
				if (num == 0)
				{
					return;
				}
				ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO", num);
				// Disabled until updateAwardState runs again after the read, to stop a second read
				// request.
				wrapper.isEnabled = false;
				return;
			}
			else if (wrapper.Equals(this.m_vipBtn))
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
