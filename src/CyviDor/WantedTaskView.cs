/*
 * Builds the wanted-task panel: rank tab buttons, a grid of WantedTaskItemWrapper rows for the
 * selected rank, and buy and reset buttons with the daily remaining count. setRankTask pulls the
 * quest list, groups it by the wanted rank in each task config, and shows only tabs whose rank has
 * quests. It then rebuilds the rows for m_curSelectRank, snaps the tab positions and refreshes the
 * limit text and button costs. Clicking a tab slides it by OFFECT and rebuilds the rows. Buy and
 * reset open cost prompts; onPromptResponse routes the OK reply by its operation string to the
 * matching notification.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

namespace CyviDor
{
	class WantedTaskView : UIWrapper, IPromptEventListener, IUIButtonWrapperEventListener
	{
		public UIWrapper m_detailsContainer;

		public UIScrollItemGridWrapper m_MyGrid;
		public UIScrollViewWrapper m_ScrollWrapper;
		/// <summary>
		/// Row wrappers created so far, reused by index across rebuilds. Rows are only added here,
		/// never removed.
		/// </summary>
		protected List<WantedTaskItemWrapper> m_mySelectList;

		public UIImageButtonWrapper m_btnReset;
		public TextFieldWrapper m_leftcountTxt;
		public UIImageButtonWrapper m_btnBuy;

		public UIWrapper m_btnContainer;
		public List<UIImageButtonWrapper> m_btnList;

		/// <summary>
		/// Number of rows shown without scrolling; any more than this shows m_maskSP.
		/// </summary>
		public int m_onePageCount = 3;

		/// <summary>
		/// Horizontal offset applied to the selected tab, animated over OFFECT_DURATION seconds
		/// when a tween is requested.
		/// </summary>
		public static float OFFECT = -20f;
		public static float OFFECT_DURATION = 0.1f;

		private TweenPosition m_selectedTween = null;

		public UISpriteWrapper m_maskSP;

		private List<com.bridano.v2.quest.QuestInfoBase> m_curTaskList;
		private Dictionary<int, List<com.bridano.v2.quest.QuestInfoBase>> m_rankTaskDic;

		/// <summary>
		/// Rank whose quests are listed. reset sets it to 1 and tab clicks change it.
		/// </summary>
		private int m_curSelectRank;

		/// <summary>
		/// True when no listed row has status 1 or 4. createitem sets it and the reset button
		/// checks it.
		/// </summary>
		private bool m_bCanNotReset;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_detailsContainer, false, destroy);
			m_detailsContainer = null;
			UIWrapperHelper.instance.dispose(m_btnReset, false, destroy);
			m_btnReset = null;
			UIWrapperHelper.instance.dispose(m_btnContainer, false, destroy);
			m_btnContainer = null;
			UIWrapperHelper.instance.dispose(m_maskSP, false, destroy);
			m_maskSP = null;

			UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
			m_MyGrid = null;

			UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
			m_ScrollWrapper = null;

			UIWrapperHelper.instance.dispose(m_leftcountTxt, false, destroy);
			m_leftcountTxt = null;
			UIWrapperHelper.instance.dispose(m_btnBuy, false, destroy);
			m_btnBuy = null;

			UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_btnList, false, destroy);
			m_btnList = null;
			UIWrapperHelper.instance.dispose<WantedTaskItemWrapper>(m_mySelectList, false, destroy);
			m_mySelectList = null;
		}

		protected override void onInitWrapperCreate()
		{
			if (m_mySelectList == null)
			{
				m_mySelectList = new List<WantedTaskItemWrapper>();
			}

			int baseIdx = 2362;
			foreach (UIImageButtonWrapper buttonWrapper in m_btnList)
			{
				// The tab's rank is parsed from the button's GameObject name after the "btn_"
				// prefix, so "btn_3" gives rank 3. A name not in that form makes int.Parse throw.
				string rankstr = buttonWrapper.name.Substring("btn_".Length);
				int rank = int.Parse(rankstr);

				string rankchar = ConfigDataManagerCenter.getChinaNum(rank);

				string buttonString = LanguageConfig.instance.getCommonString(435, rankchar);
				buttonWrapper.m_imageLabel.text = buttonString;

				// Each tab's rank text is common string baseIdx + rank, coloured by the rank's
				// quality colour.
				int languageIdx = baseIdx + rank;
				string rankText = LanguageConfig.instance.getCommonString(languageIdx);


				string color = QualityDefine.getQualityColorTap(rank);
				buttonWrapper.m_userLabel.text = ConfigDataUtility.getColorText(rankText, color);

				// The rank becomes the button param. setTapBanState, setCheck, setBtnState and the
				// click handler read it back.
				buttonWrapper.setParam(rank);
				buttonWrapper.addListener(this);

				// Saves the tab's starting x on the label param as its rest position, which
				// setCheck uses as the left position.
				buttonWrapper.m_imageLabel.setParam(buttonWrapper.x);
				
				// All tabs share this key, so the click handler tells them apart by param rather
				// than by identity.
				buttonWrapper.buttonKey = "boss";
			}

			m_curTaskList = new List<com.bridano.v2.quest.QuestInfoBase>();
			m_rankTaskDic = new Dictionary<int, List<com.bridano.v2.quest.QuestInfoBase>>();
		}

		public void setTapBanState()
		{
			foreach (UIImageButtonWrapper buttonWrapper in m_btnList)
			{
				int rank = (int)buttonWrapper.getParam();
				// The notice sprite marks ranks that have a task ready to commit.
				bool hasCanCommitTask = AppCC.instance.taskController.hasWantedCanCommitTaskBy(rank);
				if(hasCanCommitTask)
				{
					buttonWrapper.m_noticeSP.show();
				}
				else
				{
					buttonWrapper.m_noticeSP.hide();
				}
			}
		}

		private void setCheck(int selectrank, bool showTween)
		{
			foreach (UIImageButtonWrapper buttonWrapper in m_btnList)
			{
				int rank = (int)buttonWrapper.getParam();

				m_selectedTween = null;

				if (m_selectedTween == null)
				{
					m_selectedTween = buttonWrapper.gameObject.GetComponent<TweenPosition>();
				}
				if (m_selectedTween == null)
				{
					m_selectedTween = buttonWrapper.gameObject.AddComponent<TweenPosition>();
				}

				Vector3 localPos = buttonWrapper.transform.localPosition;
				float leftPosX = (float)buttonWrapper.m_imageLabel.getParam();
				// The selected tab goes from rest x to rest x + OFFECT (rest 100 gives 80). Every
				// other tab goes from where it is back to rest x.
				if (rank.Equals(selectrank))
				{
					localPos.x = leftPosX;
					m_selectedTween.from = localPos;

					localPos.x = leftPosX + OFFECT;
					m_selectedTween.to = localPos;
				}
				else
				{
					m_selectedTween.from = localPos;

					localPos.x = leftPosX;
					m_selectedTween.to = localPos;
				}

				// Without a tween the end position is applied at once. setRankTask uses this to
				// snap tabs after a rebuild.
				if (showTween)
				{
					m_selectedTween.ignoreTimeScale = true;
					m_selectedTween.duration = OFFECT_DURATION;

					m_selectedTween.ResetToBeginning();
					m_selectedTween.PlayForward();
				}
				else
				{
					buttonWrapper.transform.localPosition = localPos;
				}
			}
		}

		public void updateItemLimit()
		{
			foreach (WantedTaskItemWrapper wantedTaskItemWrapper in m_mySelectList)
			{
				// Hidden rows are skipped because they show no task.
				if (!wantedTaskItemWrapper.visible)
				{
					continue;
				}
				wantedTaskItemWrapper.updateLimit();
			}
		}

		public void setLimitInfo()
		{
            LimitInfo level1LimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishWantedTaskCount);
			LimitInfo vipaddCountlimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyWantedWantedTaskCount);

			// Same formula as WantedTaskItemWrapper.updateLimit: extras bought + daily base total
			// - tasks finished.
			int totalmax = vipaddCountlimitInfo.doneCount + level1LimitInfo.totleCount;

			int realleftcount = totalmax - level1LimitInfo.doneCount;

            int canbuycount = vipaddCountlimitInfo.totleCount - vipaddCountlimitInfo.doneCount;
		
            m_leftcountTxt.m_content.text = LanguageConfig.instance.getCommonString(436, realleftcount);
			
			m_btnBuy.show();
			m_btnReset.show();

			// The buy cost config is indexed by the next purchase number (bought so far + 1) with
			// kind 1; reset uses kind 2. If no purchases remain or no config exists, the buy
			// button keeps its previous param.
			if(canbuycount >0)
			{
				WantedComsumeConfigData wantedComsumeConfigData = ConfigDataManagerCenter.getConfig(vipaddCountlimitInfo.doneCount + 1, 1);
				if(wantedComsumeConfigData != null)
				{
					m_btnBuy.setParam(wantedComsumeConfigData.getConsume());
				}
			}

			LimitInfo resetconsumeLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_ResetWantedTaskCount);
			int resetconsumelimit = resetconsumeLimitInfo.totleCount - resetconsumeLimitInfo.doneCount;
			// Reset is disabled when today's resets are used up or no cost config exists for the
			// next reset.
			if (resetconsumelimit <= 0)
			{
				m_btnReset.isEnabled = false;
			}
			else
			{
				m_btnReset.isEnabled = true;
				WantedComsumeConfigData wantedComsumeConfigData = ConfigDataManagerCenter.getConfig(resetconsumeLimitInfo.doneCount + 1, 2);
				if(wantedComsumeConfigData == null)
				{
					m_btnReset.isEnabled = false;
				}
				else
				{
					m_btnReset.setParam(wantedComsumeConfigData.getConsume());
				}
			}
		}

		public void setRankTask(bool scroll)
		{
            // The list is fetched again on every call and the rank grouping is rebuilt from
            // scratch.
            m_curTaskList = AppCC.instance.taskController.getTaskListBy(5, true);
			m_rankTaskDic.Clear();
			
			foreach(com.bridano.v2.quest.QuestInfoBase questInfo in m_curTaskList)
			{
				TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.TaskData, questInfo.questid) as TaskConfigData;
				int wantedRank = taskConfigData.getWantedRank();

				List<com.bridano.v2.quest.QuestInfoBase> questInfoList = null;
				if (m_rankTaskDic.ContainsKey(wantedRank))
				{
					questInfoList = m_rankTaskDic[wantedRank];
				}
				else
				{
					questInfoList = new List<com.bridano.v2.quest.QuestInfoBase>();
				}
				questInfoList.Add(questInfo);

				m_rankTaskDic[wantedRank] = questInfoList;
			}

			// Tabs are shown first, then the rows for the current rank are built, then tab
			// positions are snapped without animation, and finally the limit text and costs are
			// refreshed.
			setBtnState();

			setTaskList(scroll);

			setCheck(m_curSelectRank, false);

			setLimitInfo();
		}

		private void setBtnState()
		{
			foreach (UIImageButtonWrapper buttonWrapper in m_btnList)
			{
				int rank = (int)buttonWrapper.getParam();

				bool btnshow = false;
				if (m_rankTaskDic.ContainsKey(rank))
				{
					List<com.bridano.v2.quest.QuestInfoBase> questInfoList = m_rankTaskDic[rank];
					if (questInfoList.Count > 0)
					{
						btnshow = true;
					}
				}

                if (btnshow)
				{
					buttonWrapper.show();
				}
				else
				{
					buttonWrapper.hide();
				}
			}
		}

		private void setTaskList(bool scroll)
		{
			resetList();

			// A selected rank with no quests leaves the grid empty after resetList.
			if (!m_rankTaskDic.ContainsKey(m_curSelectRank))
			{
				return;
			}

			List<com.bridano.v2.quest.QuestInfoBase> ql = m_rankTaskDic[m_curSelectRank];

			// Sorts the stored list in place by quest id through UtilityFunction.compareInt, so
			// the row order does not depend on the controller's order.
			ql.Sort(new Comparison<com.bridano.v2.quest.QuestInfoBase>(Compare));

			createitem(ql, scroll);
		}

		private int Compare(com.bridano.v2.quest.QuestInfoBase xConfig, com.bridano.v2.quest.QuestInfoBase yConfig)
		{
			return UtilityFunction.compareInt(xConfig.questid, yConfig.questid);
		}
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("boss"))
			{
				int selectrank = (int)wrapper.getParam();
				// Clicking the current tab again does nothing.
				if (selectrank == m_curSelectRank)
				{
					return;
				}

				setCheck(selectrank, true);
				m_curSelectRank = selectrank;

				// Scrolls to the top and clears the rows before the rebuild, so the new rank's
				// list starts at its first row.
				m_ScrollWrapper.scrollToTop(true);
				m_MyGrid.deactiveItems();
				setTaskList(true);
			}
			else if (wrapper.Equals(m_btnReset))
			{
				// Refused when no row has status 1 or 4, which includes an empty list.
				if(m_bCanNotReset)
				{
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(479), true, PromptDefine.AudioStyle.Common);
					return;
				}

                LimitInfo level1LimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishWantedTaskCount);
				LimitInfo vipaddCountlimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyWantedWantedTaskCount);

				int totalmax = vipaddCountlimitInfo.doneCount + level1LimitInfo.totleCount;
				int realleftcount = totalmax - level1LimitInfo.doneCount;
                // Checks run in order: reset allowed, tasks left today, resets left today. The
                // first one that fails shows its prompt and stops.
                if (realleftcount <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(480), true, PromptDefine.AudioStyle.Common);
                    return;
                }

				LimitInfo resetLimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_ResetWantedTaskCount);
				int alreadycomsumeflushcount = resetLimitInfo.totleCount - resetLimitInfo.doneCount;
				if (alreadycomsumeflushcount <= 0)
				{
					AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(485), true, PromptDefine.AudioStyle.Common);
					return;
				}

				// The param is the reset cost id set by setLimitInfo. The "reset" string comes
				// back through onPromptResponse.
				int costID = (int)wrapper.getParam();
				KeyValueVO consumeVO = ConsumeUtility.getComsumeListFirstVO(costID, 1);
				string promptText = LanguageConfig.instance.getCommonString(438);

				ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox(promptText, consumeVO, "reset", this, PromptDefine.AudioStyle.Confirm);
			}
			else if (wrapper.Equals(m_btnBuy))
			{
				LimitInfo vipaddCountlimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyWantedWantedTaskCount);
                // Buy count left today = buy limit total - bought so far. It is shown in the
                // second prompt line.
                int canbuycount = vipaddCountlimitInfo.totleCount - vipaddCountlimitInfo.doneCount;
                if (canbuycount == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(674), true, PromptDefine.AudioStyle.Common);
                    return;
                }

                int costID = (int)wrapper.getParam();
                KeyValueVO consumeVO = ConsumeUtility.getComsumeListFirstVO(costID, 1);
                string promptText = LanguageConfig.instance.getCommonString(439);
                string promptText2 = LanguageConfig.instance.getCommonString(299,canbuycount);

                ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostTwoLineBox(promptText, promptText2, consumeVO, "buy", this, PromptDefine.AudioStyle.Confirm);
			}
		}

		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// Only OK acts. The param is the operation string given when the prompt was opened,
			// and a reset sends the currently selected rank.
			if (buttonStyle == PromptDefine.ButtonStyle.Ok)
			{
				string operate = (string)param;
				if (operate.Equals("reset"))
				{
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.RESET_WANTED_TASK_DO, m_curSelectRank);
				}
				else if (operate.Equals("buy"))
				{
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.BUY_WANTED_TASK_DO);
				}
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			// Created here only if onInitWrapperCreate has not already created it.
			if (m_mySelectList == null)
			{
				m_mySelectList = new List<WantedTaskItemWrapper>();
			}

			m_btnBuy.addListener(this);
			m_btnReset.addListener(this);
		}

		/// <summary>
		/// Rows are reused by index and only new ones are created. resetList hides every row first,
		/// so only the rows filled here are shown.
		/// </summary>
		private void createitem(List<com.bridano.v2.quest.QuestInfoBase> list, bool scroll)
		{
			int idx = 0;
			// Starts true and becomes false once any row has status 1 or 4, so an empty list also
			// forbids reset.
			m_bCanNotReset = true;
			foreach (com.bridano.v2.quest.QuestInfoBase questInfo in list)
			{
				WantedTaskItemWrapper wantedTaskItemWrapper = null;
				GameObject itemGo = null;

				// New rows come from the grid and get this view as their owner; existing rows are
				// refilled in place.
				if (idx >= m_mySelectList.Count)
				{
					itemGo = m_MyGrid.createItem();
					wantedTaskItemWrapper = itemGo.GetComponent<WantedTaskItemWrapper>();
					wantedTaskItemWrapper.m_view = this;
					m_mySelectList.Add(wantedTaskItemWrapper);
				}
				else
				{
					wantedTaskItemWrapper = m_mySelectList[idx];
				}

				if (questInfo.status == 4 || questInfo.status == 1)
				{
					m_bCanNotReset = false;
				}

				wantedTaskItemWrapper.setDetails(questInfo);

				m_MyGrid.activeItemAt(idx);

				idx++;
			}

			// For example, 4 rows with m_onePageCount 3 shows the mask; resetList hid it
			// beforehand.
			if (idx > m_onePageCount)
			{
				m_maskSP.show();
			}
		}

		/// <summary>
		/// Fills a reward slot from a magic shop item entry. The label shows the first consume
		/// value, the icon comes from the item icon atlas by item id, and the param is the entry
		/// key.
		/// </summary>
		private void setItemData(ButtonHookWrapper wrapper, com.bridano.v2.character.AttrKeyValue itemInfo)
		{
			MagicShopItemInfoConfigData magicShopItemInfoConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.MagicShopItemInfoData, itemInfo.key) as MagicShopItemInfoConfigData;
			ItemConfigData itemConfigData = ConfigDataManagerCenter.getItemConfig(magicShopItemInfoConfigData.getItemID());
			List<KeyValueVO> temp = ConsumeUtility.getComsumeList(magicShopItemInfoConfigData.getConsume().m_key, magicShopItemInfoConfigData.getConsume().m_value);

			wrapper.m_labelTxt.text = temp[0].m_value.ToString();

			string atlasPath = ResourcePath.ITEM_ICON_ATLAS;

			wrapper.setHookData(atlasPath, magicShopItemInfoConfigData.getItemID().ToString(), 1);

			wrapper.setParam(itemInfo.key);
		}

		public void reset()
		{
			resetList();

			foreach (UIImageButtonWrapper buttonWrapper in m_btnList)
			{
				buttonWrapper.hide();
			}
			m_leftcountTxt.m_content.text = string.Empty;
			m_btnBuy.hide();
			m_btnReset.hide();

			// Sets the selected rank back to 1. The collections cleared below are created in
			// onInitWrapperCreate, which must have run first.
			m_curSelectRank = 1;
			m_curTaskList.Clear();
			m_rankTaskDic.Clear();
		}

		private void resetList()
		{
			m_maskSP.hide();
			m_MyGrid.deactiveItems();
		}

		public GameObject getFirstWantedItem()
		{
			if (m_mySelectList.Count > 0)
			{
				// Returns the first row's function button object, or null when no row has been
				// created yet.
				WantedTaskItemWrapper item = m_mySelectList[0].GetComponent<WantedTaskItemWrapper>();
				if (null != item)
				{
					return item.m_btnFun.gameObject;
				}
			}

			return null;
		}
	}
}
