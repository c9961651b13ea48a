/*
 * Shows a VIP purchase offer. At init it merges the configured pay activities into one overall
 * time window for m_timeTxt. updateDetails picks the live activity and the recharge tier that
 * matches the player's VIP level, then fills the title, the award row and the buy button. The buy
 * button carries that tier's config id as its param, and onUIButtonWrapperClick turns it into a
 * PAY_DO notification. Both methods start from the ReChargeActConfigData fetched with key 201 and
 * ReChargeActConfigData.RE_VIPBUY, whose param list holds the activity ids.
 */
using com.bridano.v2.gmactivity;
using com.bridano.v2.mail;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class VipBuyWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		/// <summary>
		/// Container of the offer body; updateDetails shows it only once a recharge tier for the
		/// player's VIP level is found, and hides it on both fallback paths.
		/// </summary>
		public UIWrapper m_con;

		public TextFieldWrapper m_norTxt;

		public TextFieldWrapper m_disTxt;

		public UILabelWrapper m_titleTxt;

		public TextFieldWrapper m_timeTxt;

		public AwardTempleteWrapper m_awardTxt;

		public VipBuyWrapper()
		{
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			// Each child wrapper is disposed and then its field is nulled, so this instance keeps
			// no reference to it after disposal.
			UIWrapperHelper.instance.dispose(this.m_norTxt, false, destroy, true);
			this.m_norTxt = null;
			UIWrapperHelper.instance.dispose(this.m_timeTxt, false, destroy, true);
			this.m_timeTxt = null;
			UIWrapperHelper.instance.dispose(this.m_disTxt, false, destroy, true);
			this.m_disTxt = null;
			UIWrapperHelper.instance.dispose(this.m_awardTxt, false, destroy, true);
			this.m_awardTxt = null;
			UIWrapperHelper.instance.dispose(this.m_titleTxt, false, destroy, true);
			this.m_titleTxt = null;
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			// The buy button listener is added before the role check, so clicks still arrive even
			// when the time text is left unfilled because no role data is available.
			this.m_awardTxt.m_btnFun.addListener(this);
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			if (roleData == null)
			{
				return;
			}
			ReChargeActConfigData data = CDMC.instance.getData(201, ReChargeActConfigData.RE_VIPBUY) as ReChargeActConfigData;
			List<int> paramList = data.getParamList();
			// -1 marks a bound as not yet set; the loop keeps the earliest start and the latest
			// end over all matching activities.
			int startTime = -1;
			int endTime = -1;
			int roleCreateTime = roleData.getRoleCreateTime();
			int zeorDateSecs = UtilityFunction.getZeorDateSecs(roleCreateTime);
			int serverStartTime = roleData.getServerStartTime();
			int zeorDateSecs2 = UtilityFunction.getZeorDateSecs(serverStartTime);
			foreach (int actID in paramList)
			{
				ConsumePayActConfigData payActConfig = CDMC.instance.getData(209, (long)actID) as ConsumePayActConfigData;
				if (payActConfig != null)
				{
					if (payActConfig.getFunType() == ConsumePayActConfigData.FUN_SPE_TIME_ACT)
					{
						if (startTime == -1)
						{
							startTime = payActConfig.getStartTime();
						}
						else if (payActConfig.getStartTime() < startTime)
						{
							startTime = payActConfig.getStartTime();
						}
						if (endTime == -1)
						{
							endTime = payActConfig.getEndTime();
						}
						else if (payActConfig.getEndTime() > endTime)
						{
							endTime = payActConfig.getEndTime();
						}
					}
					else if (payActConfig.getFunType() == ConsumePayActConfigData.FUN_SPE_CREATE_ACT)
					{
						// Day numbers count from 1, anchored on the getZeorDateSecs value of the
						// role creation time. With startDay 2 and endDay 3 the activity runs from
						// that value plus 86400 to that value plus 259200, so endDay counts whole
						// days inclusive.
						int startOffset = (payActConfig.getStartDay() - 1) * 3600 * 24;
						int endOffset = payActConfig.getEndDay() * 3600 * 24;
						int actStart = startOffset + zeorDateSecs;
						int actEnd = endOffset + zeorDateSecs;
						if (startTime == -1 || actStart < startTime)
						{
							startTime = actStart;
						}
						if (endTime == -1 || actEnd > endTime)
						{
							endTime = actEnd;
						}
					}
					else if (payActConfig.getFunType() == ConsumePayActConfigData.FUN_SPE_SERVER_ACT)
					{
						// Same day arithmetic as the creation-based branch, but anchored on the
						// getZeorDateSecs value of the server start time.
						int startOffset = (payActConfig.getStartDay() - 1) * 3600 * 24;
						int endOffset = payActConfig.getEndDay() * 3600 * 24;
						int actStart = startOffset + zeorDateSecs2;
						int actEnd = endOffset + zeorDateSecs2;
						if (startTime == -1 || actStart < startTime)
						{
							startTime = actStart;
						}
						if (endTime == -1 || actEnd > endTime)
						{
							endTime = actEnd;
						}
					}
				}
			}
			// If no activity id resolves to one of the three function types, both bounds are still
			// -1 when formatted here.
			string startTimeText = GameFunction.getDataWithYMDHMS(startTime, false);
			string endTimeText = GameFunction.getDataWithYMDHMS(endTime, false);
			this.m_timeTxt.m_content.text = LanguageConfig.instance.getCommonString(1630, new object[]
			{
				startTimeText,
				endTimeText
			});
		}

		public void updateDetails()
		{
			int num = 0;
			ReChargeActConfigData reChargeActConfigData = CDMC.instance.getData(201, ReChargeActConfigData.RE_VIPBUY) as ReChargeActConfigData;
			foreach (int current in reChargeActConfigData.getParamList())
			{
				ActivityInfo gMActivity = AppCC.instance.mailController.getGMActivity(current);
				if (gMActivity != null)
				{
					num = gMActivity.actid;
					break;
				}
			}
			ConsumePayActConfigData consumePayActConfigData = CDMC.instance.getData(209, (long)num) as ConsumePayActConfigData;
			// With no pay activity config for the chosen id, the award row and container are
			// hidden and common string 1608 replaces the title.
			if (consumePayActConfigData == null)
			{
				this.m_awardTxt.hide();
				this.m_con.hide();
				this.m_titleTxt.show();
				this.m_titleTxt.text = LanguageConfig.instance.getCommonString(1608, new object[0]);
				return;
			}
			List<int> param2List = consumePayActConfigData.getParam2List();
			int vipLevel = AppCC.instance.myPlayerController.getRoleData().getVipLevel();
			int num2 = 0;
			// Takes the first tier in param2 list order whose VIP range contains the player's
			// level, both ends inclusive; a level of 5 matches a tier with min 4 and max 6.
			foreach (int current2 in param2List)
			{
				ReChargeConfigData reChargeConfigData = CDMC.instance.getData(202, current2) as ReChargeConfigData;
				int minVip = reChargeConfigData.getMinVip();
				int maxVip = reChargeConfigData.getMaxVip();
				if (vipLevel >= minVip && vipLevel <= maxVip)
				{
					num2 = current2;
					break;
				}
			}
			// num2 still 0 means no tier range covered the level, which gets the same fallback
			// display as a missing activity.
			if (num2 == 0)
			{
				this.m_awardTxt.hide();
				this.m_con.hide();
				this.m_titleTxt.show();
				this.m_titleTxt.text = LanguageConfig.instance.getCommonString(1608, new object[0]);
				return;
			}
			this.m_titleTxt.show();
			this.m_titleTxt.text = reChargeActConfigData.getDesc();
			this.m_con.show();
			int payLimit = AppCC.instance.mailController.getPayLimit(num2);
			ReChargeConfigData reChargeConfigData2 = CDMC.instance.getData(202, num2) as ReChargeConfigData;
			int limit = reChargeConfigData2.getLimit();
			// When the pay count from getPayLimit has reached the tier's limit, the button is
			// replaced by the accepted text. Otherwise the button is shown and carries the tier id
			// for the click handler.
			if (payLimit >= limit)
			{
				this.m_awardTxt.m_btnFun.hide();
				this.m_awardTxt.m_accepTxt.show();
			}
			else
			{
				this.m_awardTxt.m_btnFun.show();
				this.m_awardTxt.m_accepTxt.hide();
				this.m_awardTxt.m_btnFun.setParam(num2);
			}
			this.m_awardTxt.m_titleTxt.text = reChargeConfigData2.getName();
			// Only the first entry of the tier's drop list is shown as the award.
			this.m_awardTxt.setAward(reChargeConfigData2.getDropList()[0]);
			int chargePoints = reChargeConfigData2.getChargePoints();
			int fakePoints = reChargeConfigData2.getFakePoints();
			this.m_norTxt.m_label.text = reChargeConfigData2.getFakeName();
			this.m_disTxt.m_label.text = reChargeConfigData2.getChargeName();
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_awardTxt.m_btnFun))
			{
				// The param set in updateDetails is the tier id, sent as the pay id with a count
				// of one.
				int payid = (int)wrapper.getParam();
				PayVO payVO = new PayVO();
				payVO.payid = payid;
				payVO.count = 1;
				ApplicationFacade.getInstance().SendNotification("PAY_DO", payVO);
				// Hiding the button blocks repeated clicks; it only reappears when updateDetails
				// runs again and the limit is still not reached.
				wrapper.hide();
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
