/*
 * Shows a gang's weekly activity reward track. createList picks the GangWeekAwardConfigData rows
 * of table 218 whose gang level matches the gang's boat level. It fills one award slot per row
 * with the first item of the row's drop and its threshold, then places each slot along a progress
 * bar. The bar runs from 0 to the largest threshold and shows the player's week_active.
 * setMailState shows the claim button when a type-18 mail exists and stores the mail id for the
 * click, which posts READ_MAIL_DO. setMyValue writes week_active, or closes the gang window when
 * the player is no longer a member.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	public class GangWeekWrapper : UIWrapper, IUIButtonWrapperEventListener
	{
		public UIProgressBarWrapper m_PBCopyStarAward;
		public List<ButtonHookWrapper> m_awardList;
		public UIImageButtonWrapper m_btnAccpet;
		public TextFieldWrapper m_MyJobTxt;
		public UIImageButtonWrapper m_btnClose;
		public TextFieldWrapper m_noticeTxt;
		public int m_cellOneWidth;
		/// <summary>
		/// Length of the track that thresholds are scaled onto when placing slots.
		/// </summary>
		public int m_totleWidth;
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_noticeTxt, false, destroy, true);
			m_noticeTxt = null;
			UIWrapperHelper.instance.dispose(m_btnAccpet, false, destroy, true);
			m_btnAccpet = null;
			UIWrapperHelper.instance.dispose(m_PBCopyStarAward, false, destroy, true);
			m_PBCopyStarAward = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_awardList, false, destroy, true);
			m_awardList = null;
			UIWrapperHelper.instance.dispose(m_MyJobTxt, false, destroy, true);
			m_MyJobTxt = null;
		}
		public void createList()
		{
			// Every slot is reset and hidden first, so slots with no matching row stay hidden,
			// including after the early returns.
			foreach (ButtonHookWrapper awardHook in this.m_awardList)
			{
				awardHook.reset();
				awardHook.hide();
			}
			Dictionary<int, BaseConfigData> dataArray = ConfigDataManagerCenter.getInstance().getDataArray(218);
			if (dataArray == null)
			{
				return;
			}
			com.bridano.v2.gang.ClientGangDetailInfo clientGangDetailInfo = AppCC.instance.gangController.MyGangInfo();
			if (clientGangDetailInfo == null)
			{
				return;
			}
			int boat_level = clientGangDetailInfo.general_info.boat_level;
			int awardIndex = 0;
			int maxExp = 0;
			// Rows are visited in the dictionary's enumeration order, and slots fill in that same
			// order.
			using (Dictionary<int, BaseConfigData>.ValueCollection.Enumerator enumerator2 = dataArray.Values.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					GangWeekAwardConfigData gangWeekAwardConfigData = (GangWeekAwardConfigData)enumerator2.Current;
					if (gangWeekAwardConfigData.getGangLv() != boat_level)
					{
					}
					else
					{
						ButtonHookWrapper buttonHookWrapper = this.m_awardList[awardIndex];
						buttonHookWrapper.setParam(gangWeekAwardConfigData);
						KeyValueVO firstVO = ConsumeUtility.getDropList(gangWeekAwardConfigData.getDrop(), -1, -1)[0];
						// maxExp ends as the largest threshold among the matching rows and becomes
						// the bar's maximum.
						if (gangWeekAwardConfigData.getExpRange().m_key > maxExp)
						{
							maxExp = gangWeekAwardConfigData.getExpRange().m_key;
						}
						buttonHookWrapper.m_Txt.text = LanguageConfig.instance.getCommonString(1701, new object[]
						{
							gangWeekAwardConfigData.getExpRange().m_key
						});
						UIUtility.hookLazyObject(firstVO.m_key, firstVO.m_value, buttonHookWrapper, false);
						buttonHookWrapper.show();
						awardIndex++;
					}
				}
			}
			com.bridano.v2.gang.ClientGangMemberInfo gangMember = AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);
			int week_active = gangMember.week_active;
			// For example, week_active 150 with maxExp 300 gives a half-full bar labelled
			// "150/300".
			this.m_PBCopyStarAward.setValue((long)week_active, 0L, (long)maxExp, false);
			this.m_PBCopyStarAward.setLableText(week_active.ToString() + "/" + maxExp.ToString());
			int halfCellWidth = this.m_cellOneWidth / 2;
			for (int i = 0; i < this.m_awardList.Count; i++)
			{
				ButtonHookWrapper markerHook = this.m_awardList[i];
				// Only visible slots received a config param in the loop above, so only they are
				// placed.
				if (!markerHook.visible)
				{
				}
				else
				{
					GangWeekAwardConfigData markerConfig = (GangWeekAwardConfigData)markerHook.getParam();
					int key = markerConfig.getExpRange().m_key;
					// Slot x is threshold divided by maxExp times track width, rounded up. For
					// example, 100 of 300 on a 600-wide track gives 200, and the top threshold
					// lands at the track's end.
					float markerX = (float)key / (float)maxExp * (float)this.m_totleWidth;
					markerHook.x = (float)Mathf.CeilToInt(markerX);
				}
			}
		}
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnAccpet.addListener(this);
		}
		public void setMailState()
		{
			List<com.bridano.v2.mail.ClientMailInfo> mailListBy = AppCC.instance.mailController.getMailListBy(18);
			// Only the first mail in the list is offered.
			if (mailListBy.Count > 0)
			{
				this.m_btnAccpet.show();
				this.m_btnAccpet.setParam(mailListBy[0].mailid);
				this.m_noticeTxt.hide();
			}
			else
			{
				this.m_btnAccpet.hide();
				this.m_noticeTxt.show();
			}
		}
		public void setMyValue()
		{
			com.bridano.v2.gang.ClientGangMemberInfo gangMember = AppCC.instance.gangController.getGangMember(GameCommonInfo.MY_UID);
			if (gangMember == null)
			{
				GameFunction.hideMediator("GANG_WINDOW_MEDIATOR");
				return;
			}
			this.m_MyJobTxt.m_content.text = gangMember.week_active.ToString();
		}
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnAccpet))
			{
				int mailId = (int)wrapper.getParam();
				// An id of 0 means there is nothing to claim. After sending, the button hides so
				// it cannot be clicked twice before setMailState runs again.
				if (mailId == 0)
				{
					return;
				}
				ApplicationFacade.getInstance().SendNotification("READ_MAIL_DO", mailId);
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
