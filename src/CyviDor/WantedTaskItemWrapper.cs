/*
 * Fills one row of the wanted-task list. setDetails reads the quest's wanted-task record and the
 * copy config it points to, then shows the boss portrait, copy name and level, drop rewards, and
 * buttons chosen by quest status. Drop rewards are hooked into the reward slots at once if the
 * wrapper is already initialized; otherwise they are kept in dropList and hooked by
 * onWrapperInitialized. The function button carries the task id as its param and a key (accept,
 * doing or finish) that onClickFunBtn dispatches on. Its label carries the remaining daily count
 * that updateLimit computes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	class WantedTaskItemWrapper : UIParamWrapper, IUIButtonWrapperEventListener
	{
		public UILabelWrapper m_nameTxt = null;

		public UISpriteWrapper m_bossSP = null;

		public UISpriteWrapper m_killSP = null;

		public List<ButtonHookWrapper> m_itemAwardList = null;

		public UIImageButtonWrapper m_btnFun = null;

		public UIImageButtonWrapper m_btnabandon = null;
		public TextFieldWrapper m_levelTxt;

		/// <summary>
		/// Drop rewards from the last setDetails call, kept so onWrapperInitialized can hook them
		/// if setDetails ran before initialization.
		/// </summary>
		protected List<KeyValueVO> dropList = null;

		[HideInInspector]
		public WantedTaskView m_view = null;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_levelTxt, false, destroy);
			m_levelTxt = null;
			UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
			m_nameTxt = null;
			UIWrapperHelper.instance.dispose(m_bossSP, false, destroy);
			m_bossSP = null;

			UIWrapperHelper.instance.dispose(m_btnFun, false, destroy);
			m_btnFun = null;
			UIWrapperHelper.instance.dispose(m_btnabandon, false, destroy);
			m_btnabandon = null;

			UIWrapperHelper.instance.dispose(m_killSP, false, destroy);
			m_killSP = null;

			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_itemAwardList, false, destroy);
			m_itemAwardList = null;

			dropList = null;
		}
	
		protected override void onInitWrapper()
		{
			m_btnFun.addListener(this);
			m_btnabandon.addListener(this);
		}


		public void reset()
		{
			// Clears everything setDetails may show, so a reused row keeps none of a previous
			// task's boss, rewards or buttons.
			m_bossSP.spriteName = string.Empty;

			foreach (ButtonHookWrapper buttonHookWrapper in m_itemAwardList)
			{
				buttonHookWrapper.reset();
			}
			m_nameTxt.text = string.Empty;
			m_levelTxt.hide();
			m_btnFun.hide();
			m_killSP.hide();
			m_btnabandon.hide();
		}

		protected override void onWrapperInitialized()
		{
			base.onWrapperInitialized();

			if (dropList == null)
			{
				return;
			}

			int idx = 0;
			foreach (KeyValueVO keyValueVO in dropList)
			{
				// Drops beyond the number of reward slots are not shown.
				if (idx >= m_itemAwardList.Count)
				{
					break;
				}
				ButtonHookWrapper buttonHookWrapper = m_itemAwardList[idx];
				UIUtility.hookLazyObject(keyValueVO.m_key, keyValueVO.m_value, buttonHookWrapper);

				idx++;
			}
		}
		public void updateLimit()
		{
			LimitInfo level1LimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishWantedTaskCount);
			LimitInfo vipaddCountlimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyWantedWantedTaskCount);

			// Remaining = extras bought + daily base total - tasks finished. For example, 2
			// bought, a base total of 5 and 6 finished gives 2 + 5 - 6 = 1.
			int realleftcount = vipaddCountlimitInfo.doneCount + level1LimitInfo.totleCount - level1LimitInfo.doneCount;
		
			// Stored as the label's param, where onClickFunBtn reads it back when accept is
			// clicked.
			m_btnFun.m_imageLabel.setParam(realleftcount);
		}

		public bool setDetails(com.bridano.v2.quest.QuestInfoBase questInfo)
		{
			// Reset runs before the lookup, so a quest with no wanted-task record leaves the row
			// blank and returns false.
			reset();

			int taskid = questInfo.questid;
            com.bridano.v2.quest.WantedTaskTarget wantedTask = AppCC.instance.taskController.getWantedTask(questInfo.questid);
			if (wantedTask == null)
			{
				return false;
			}

			// The copy config is looked up by the real enter copy id derived from the task's copy
			// id, not by the raw id.
			int copyid = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(wantedTask.copyid);
			CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CopyData, copyid) as CopyConfigData;

			string bosddeAvatarName = string.Empty;
			int atlasId = ApplicationControllerCenter.getInstance().copyApplicationController().getWantedBossAtlasID(copyConfig.getBossID(), ref bosddeAvatarName);
			// A negative atlas id means no boss portrait, so the sprite is cleared instead of
			// loading an atlas.
			if(atlasId >= 0)
			{
				string atlasPath = ResourcePath.getWantedBossAtlasPath(atlasId);
				UIAtlas atlas = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, atlasPath, atlasPath);
				m_bossSP.atlas = atlas;
                m_bossSP.spriteName = bosddeAvatarName;
			}
			else
			{
				m_bossSP.atlas = null;
				m_bossSP.spriteName = string.Empty;
			}

			m_nameTxt.text = copyConfig.getCopyName();
			m_levelTxt.m_label.text = copyConfig.getCopyLevel().ToString();
			m_levelTxt.show();

			// Stored before the initialization check so onWrapperInitialized can still hook it if
			// this row is not initialized yet.
			dropList = ConsumeUtility.getDropList(wantedTask.dropid, -1, -1);

			// When not yet initialized, hooking is deferred to onWrapperInitialized, which runs
			// the same loop capped by the slot count.
			if (isInitialized())
			{
				int idx = 0;
				foreach (KeyValueVO keyValueVO in dropList)
				{
					if (idx >= m_itemAwardList.Count)
					{
						break;
					}
					ButtonHookWrapper buttonHookWrapper = m_itemAwardList[idx];
					UIUtility.hookLazyObject(keyValueVO.m_key, keyValueVO.m_value, buttonHookWrapper);

					idx++;
				}
			}
			// Both buttons carry the task id, which the click handler casts back to int.
			m_btnFun.setParam(taskid);
			m_btnabandon.setParam(taskid);

			// Status 1 shows accept; 2 shows the in-progress button plus abandon; 3 shows finish;
			// 4 shows only m_killSP. Any other value leaves every button hidden from reset.
			int taskStatus = questInfo.status;
			if (taskStatus == 1)
			{
				m_btnFun.show();
				m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(38);
				m_btnFun.buttonKey = "accept";

				m_btnFun.normalSprite = "btn_2";
				m_btnFun.disabledSprite = "btn_2";
				m_btnFun.pressedSprite = "btn_2";
			}
			else if (taskStatus == 2)
			{
				m_btnabandon.show();
				m_btnFun.show();
				m_btnFun.buttonKey = "doing";

				m_btnFun.normalSprite = "btn_3";
				m_btnFun.disabledSprite = "btn_3";
				m_btnFun.pressedSprite = "btn_3";

				m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(44);
			}
			else if (taskStatus == 3)
			{
				m_btnFun.show();
				m_btnFun.buttonKey = "finish";

				m_btnFun.normalSprite = "btn_2";
				m_btnFun.disabledSprite = "btn_2";
				m_btnFun.pressedSprite = "btn_2";

				m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(39);
			}
			else if (taskStatus == 4)
			{
				m_killSP.show();
			}

			// Runs for every status, so the button label always holds a fresh remaining count.
			updateLimit();

			return true;
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(m_btnFun))
			{
				int taskID = (int)wrapper.getParam();
				onClickFunBtn(taskID, wrapper.buttonKey);
			}
			else if (wrapper.Equals(m_btnabandon))
			{
				int taskID = (int)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ABADON_TASK_DO, taskID);
			}
		}

		/// <summary>
		/// Sends a path-finding request to the wanted task's configured path. The path is looked up
		/// by the task's copy id together with the wanted rank from the task config. It is also
		/// called from the doing branch.
		/// </summary>
		public static void onClickWantedTask(int taskID)
		{
            com.bridano.v2.quest.WantedTaskTarget wantedTask = AppCC.instance.taskController.getWantedTask(taskID);
			TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.TaskData, taskID) as TaskConfigData;

			int wantedTaskRank = taskConfigData.getWantedRank();
			WantedTaskCopyConfigData wantedTaskConfigData = ConfigDataManagerCenter.getWantedTaskConfig(wantedTask.copyid, wantedTaskRank);

            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(wantedTaskConfigData.getPath(), null));
		}

		private void onClickFunBtn(int taskID, string buttonKey)
		{
			if (buttonKey.Equals("accept"))
			{
				// Reads the remaining count cached by updateLimit instead of recomputing it.
				int realleftcount = (int)m_btnFun.m_imageLabel.getParam();
				if (realleftcount <= 0)
				{
					LimitInfo level1LimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishWantedTaskCount);
					LimitInfo vipaddCountlimitInfo = AppCC.instance.myPlayerController.getDayLimitInfo((int)global::com.bridano.v2.enm.kDayLimitType.enmDayLimitType_BuyWantedWantedTaskCount);
					
					int totalmax = vipaddCountlimitInfo.doneCount + level1LimitInfo.totleCount;
					// Purchases left today = buy limit total - bought so far. If any remain, the
					// view's buy button is clicked for the player; otherwise a prompt is shown. In
					// both cases the task is not accepted.
					int canbuycount = vipaddCountlimitInfo.totleCount - vipaddCountlimitInfo.doneCount;
					if (canbuycount > 0)
					{
						m_view.m_btnBuy.notifyClickButton(true);
					}
					else
					{
						AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(847), true, PromptDefine.AudioStyle.Common);
					}
					return;
				}

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ACCEPT_TASK_DO, taskID);
			}
			else if (buttonKey.Equals("doing"))
			{
				onClickWantedTask(taskID);
			}
			else if (buttonKey.Equals("finish"))
			{
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMIT_TASK_DO, taskID);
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
