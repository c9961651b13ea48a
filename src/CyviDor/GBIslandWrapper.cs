/*
 * Panel for one gang-battle island contest. It shows the island's name and description, shows
 * either the start button or a not-open text, keeps an activity countdown label current and lists
 * contest rankings. onInitWrapper builds a fixed set of rank rows and finds the gang-battle
 * activity config. setDetails stores the contest id in m_contestid for refreshes, the rank request
 * and the start button. setRankList fills the rows from CopyProxy when a reply for that contest
 * arrives.
 */
using com.bridano.v2.activity;
using com.bridano.v2.copy;
using com.bridano.v2.gang;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class GBIslandWrapper : UIParamWrapper, IUIButtonWrapperEventListener
	{
		public UIImageButtonWrapper m_btnClose;
		public UIImageButtonWrapper m_btnStart;
		public TextFieldWrapper m_descTxt;
		public TextFieldWrapper m_notOpenTxt;
		public UILabelWrapper m_titleTxt;
		public UILabelWrapper m_cdTxt;
		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Number of rank rows created once in onInitWrapper; setRankList never fills more rows
		/// than this.
		/// </summary>
		public int rankCount = 10;
		protected List<TextFieldWrapper> m_mySelectList;
		/// <summary>
		/// First activity in config table 187 whose type is ACT_GANG_BATTLE, or null if none is
		/// found; getCurActID and updateCD check for null, but setDetails reads it directly.
		/// </summary>
		private ActivityConfigData m_actConfig;
		private int m_contestid;
		private int m_islandid;
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_cdTxt, false, destroy, true);
			this.m_cdTxt = null;
			UIWrapperHelper.instance.dispose(this.m_titleTxt, false, destroy, true);
			this.m_titleTxt = null;
			UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
			this.m_btnClose = null;
			UIWrapperHelper.instance.dispose(this.m_btnStart, false, destroy, true);
			this.m_btnStart = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_mySelectList, false, destroy, true);
			this.m_mySelectList = null;
			UIWrapperHelper.instance.dispose(this.m_descTxt, false, destroy, true);
			this.m_descTxt = null;
			UIWrapperHelper.instance.dispose(this.m_notOpenTxt, false, destroy, true);
			this.m_notOpenTxt = null;
			UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
			this.m_MyGrid = null;
			UIWrapperHelper.instance.dispose(this.m_btnStart, false, destroy, true);
			this.m_btnStart = null;
			UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
			this.m_ScrollWrapper = null;
		}
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			this.m_btnStart.addListener(this);
			this.m_mySelectList = new List<TextFieldWrapper>();
			// Each row is activated and its TextFieldWrapper kept, so entry i in m_mySelectList
			// matches the grid item i used by activeItemAt.
			for (int i = 0; i < this.rankCount; i++)
			{
				TextFieldWrapper textFieldWrapper = null;
				GameObject go = this.m_MyGrid.createItem();
				textFieldWrapper = go.GetComponent<TextFieldWrapper>();
				this.m_MyGrid.activeItemAt(i);
				this.m_mySelectList.Add(textFieldWrapper);
			}
			this.m_MyGrid.resetPosition();
			Dictionary<int, BaseConfigData> dataArray = CDMC.instance.getDataArray(187);
			if (dataArray == null)
			{
				return;
			}
			foreach (ActivityConfigData actConfig in dataArray.Values)
			{
				if (actConfig.getActType() == ActivityConfigData.ACT_GANG_BATTLE)
				{
					this.m_actConfig = (CDMC.instance.getData(187, actConfig.getId()) as ActivityConfigData);
					break;
				}
			}
		}
		public void resetList()
		{
			this.m_MyGrid.deactiveItems();
			this.m_ScrollWrapper.scrollToTop(true);
		}
		public void reset()
		{
			this.m_btnStart.hide();
			this.m_notOpenTxt.hide();
			this.m_contestid = 0;
			this.resetList();
			this.m_cdTxt.hide();
		}
		/// <summary>
		/// m_contestid is read as the argument before setDetails resets the field, so the stored
		/// contest survives the refresh.
		/// </summary>
		public void updateDetails()
		{
			this.setDetails(this.m_contestid);
		}
		public void setDetails(int contestid)
		{
			this.reset();
			this.m_contestid = contestid;
			// The contest's first parameter is the island id, which keys the island config for the
			// title and description.
			ContestConfigData contestConfigData = CDMC.instance.getData(276, contestid) as ContestConfigData;
			int islandId = contestConfigData.getParam1();
			this.m_islandid = islandId;
			GBIslandConfigData gBIslandConfigData = CDMC.instance.getData(277, islandId) as GBIslandConfigData;
			this.m_titleTxt.text = gBIslandConfigData.getName();
			this.m_descTxt.m_label.text = LanguageConfig.instance.getCommonString(2483, new object[]
			{
				gBIslandConfigData.getName()
			});
			this.m_descTxt.m_content.text = gBIslandConfigData.getDesc();
			bool isGangLevelMet = false;
			int gangLv = this.m_actConfig.getGangLv();
			ClientGangDetailInfo clientGangDetailInfo = AppCC.instance.gangController.MyGangInfo();
			if (clientGangDetailInfo != null && clientGangDetailInfo.general_info.boat_level >= gangLv)
			{
				isGangLevelMet = true;
			}
			ClientActivityInfo activity = AppCC.instance.mailController.getActivity(this.m_actConfig.getId());
			int state = 0;
			if (activity != null)
			{
				state = activity.state;
			}
			// The start button needs both the player's gang boat level at or above the activity's
			// gang level and activity state 2. With gang level 3 and boat level 2, or with no
			// gang, the not-open text is shown instead.
			if (isGangLevelMet && state == 2)
			{
				this.m_btnStart.show();
			}
			else
			{
				this.m_notOpenTxt.show();
			}
			this.updateCD();
		}
		public int getCurActID()
		{
			if (this.m_actConfig == null)
			{
				return 0;
			}
			return this.m_actConfig.getId();
		}
		/// <summary>
		/// Shows the label for states 1 and 2 and hides it with no activity config or info. State 2
		/// shows remaintime with string 1870, other states show countdown with string 1868. A time
		/// of 0 hides a visible label.
		/// </summary>
		public void updateCD()
		{
			if (this.m_actConfig == null)
			{
				this.m_cdTxt.hide();
				return;
			}
			ClientActivityInfo activity = AppCC.instance.mailController.getActivity(this.m_actConfig.getId());
			int state = 0;
			if (activity != null)
			{
				state = activity.state;
			}
			if (state == 1 || state == 2)
			{
				if (!this.m_cdTxt.visible)
				{
					this.m_cdTxt.show();
				}
			}
			if (activity == null)
			{
				this.m_cdTxt.hide();
				return;
			}
			int time = 0;
			if (state == 2)
			{
				time = activity.remaintime;
				string remainText = GameFunction.getCountDownWithoutHourStr(time, false);
				this.m_cdTxt.text = LanguageConfig.instance.getCommonString(1870, new object[]
				{
					remainText
				});
			}
			else
			{
				time = activity.countdown;
				string countdownText = GameFunction.getCountDownWithoutHourStr(time, false);
				this.m_cdTxt.text = LanguageConfig.instance.getCommonString(1868, new object[]
				{
					countdownText
				});
			}
			if (time == 0 && this.m_cdTxt.visible)
			{
				this.m_cdTxt.hide();
				return;
			}
		}
		public void getRankList()
		{
			ApplicationFacade.getInstance().SendNotification("GET_GB_SINGLE_INFO_DO", this.m_contestid);
		}
		public void setRankList(int contestid)
		{
			// Drops a reply for a contest other than the one on display.
			if (contestid != this.m_contestid)
			{
				return;
			}
			List<ClientContestSingleInfo> gbMsg = CopyProxy.getGbMsg();
			int index = 0;
			// Rows are filled in list order with 1-based ranks: with four entries, rows 0 to 3
			// show ranks 1 to 4, and rows after them are not touched.
			foreach (ClientContestSingleInfo singleInfo in gbMsg)
			{
				if (index >= this.m_mySelectList.Count)
				{
					break;
				}
				TextFieldWrapper textFieldWrapper = this.m_mySelectList[index];
				textFieldWrapper.m_label.text = (index + 1).ToString();
				textFieldWrapper.m_content.text = ConfigDataManagerCenter.getServerMergeGangName(singleInfo.single_name, singleInfo.single_id, singleInfo.single_zoneid);
				textFieldWrapper.m_content2.text = singleInfo.single_score.ToString();
				this.m_MyGrid.activeItemAt(index);
				index++;
			}
			this.m_ScrollWrapper.scrollToTop(true);
		}
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Only the start button is registered in onInitWrapper, so only its click reaches this
			// check.
			if (wrapper.Equals(this.m_btnStart))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_GB_INVITE", this.m_contestid);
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
