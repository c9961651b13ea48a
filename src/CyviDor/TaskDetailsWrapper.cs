/*
 * Fills a task detail panel from a quest record and its task configuration, and turns delete
 * requests from that panel into an abandon notification. setDetails is the entry point: it calls
 * reset (which calls resetHook) to clear the previous quest, stores the quest as the wrapper's
 * param, and then fills stars, rewards, target text and the function button by task type and quest
 * status. onPromptResponse and onUIButtonWrapperClick later read that stored param to get the
 * quest id, so setDetails must run before either handler fires. onInitWrapper registers the
 * wrapper as the delete button's listener, and onDispose releases the child widgets.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.quest;
using UnityEngine;

namespace CyviDor
{
	internal class TaskDetailsWrapper : UIParamWrapper, IPromptEventListener, IUIButtonWrapperEventListener
	{
		public TextFieldWrapper m_taskNameTxt;
		public TextFieldWrapper m_mainTaskNameTxt;
		public TextFieldWrapper m_coinTxt;
		public TextFieldWrapper m_expTxt;
		public TextFieldWrapper m_gangGoldTxt;
		public TextFieldWrapper m_wantLvTxt;
		public UIMovieClipWrapper m_typeMC;
		public UISpriteWrapper m_wantedSP;
		public List<ButtonHookWrapper> m_HeadList;
		public UIImageButtonWrapper m_btnFun;
		public UIImageButtonWrapper m_btnDel;
		public UILabelWrapper m_mainIndexTxt;
		public TextFieldWrapper m_targetTxt;
		public UISpriteWrapper m_killSP;
		public UISpriteWrapper m_newSP;
		public TextFieldWrapper m_needLvTxt;
		public UIWrapper m_starContainer;
		public List<UISpriteWrapper> m_starList;
		public TextFieldWrapper m_copyStarTxt;
		public List<UIMovieClipWrapper> m_copyStarList;
		public UIWrapper m_normalNeedContainer;
		public TextFieldWrapper m_riskExpNumberWrapper;

		/// <summary>
		/// Disposes each child wrapper and nulls its field so the panel holds no references after
		/// teardown; the new-marker's tween is killed before its sprite is disposed, because
		/// onInitWrapper started a loop animation on that game object.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(this.m_normalNeedContainer, false, destroy, true);
			this.m_normalNeedContainer = null;
			UIWrapperHelper.instance.dispose(this.m_riskExpNumberWrapper, false, destroy, true);
			this.m_riskExpNumberWrapper = null;
			UIWrapperHelper.instance.dispose(this.m_btnDel, false, destroy, true);
			this.m_btnDel = null;
			UIWrapperHelper.instance.dispose(this.m_starContainer, false, destroy, true);
			this.m_starContainer = null;
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_starList, false, destroy, true);
			this.m_starList = null;
			UIWrapperHelper.instance.dispose(this.m_taskNameTxt, false, destroy, true);
			this.m_taskNameTxt = null;
			UIWrapperHelper.instance.dispose(this.m_mainTaskNameTxt, false, destroy, true);
			this.m_mainTaskNameTxt = null;
			UIWrapperHelper.instance.dispose(this.m_coinTxt, false, destroy, true);
			this.m_coinTxt = null;
			UIWrapperHelper.instance.dispose(this.m_expTxt, false, destroy, true);
			this.m_expTxt = null;
			UIWrapperHelper.instance.dispose(this.m_wantLvTxt, false, destroy, true);
			this.m_wantLvTxt = null;
			UIWrapperHelper.instance.dispose(this.m_typeMC, false, destroy, true);
			this.m_typeMC = null;
			UIWrapperHelper.instance.dispose(this.m_wantedSP, false, destroy, true);
			this.m_wantedSP = null;
			UIWrapperHelper.instance.dispose(this.m_killSP, false, destroy, true);
			this.m_killSP = null;
			UIWrapperHelper.instance.dispose(this.m_targetTxt, false, destroy, true);
			this.m_targetTxt = null;
			UIWrapperHelper.instance.dispose(this.m_mainIndexTxt, false, destroy, true);
			this.m_mainIndexTxt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(this.m_HeadList, false, destroy, true);
			this.m_HeadList = null;
			if (this.m_newSP != null)
			{
				UITweenHelper.instance.killTween(this.m_newSP.gameObject, false);
				UIWrapperHelper.instance.dispose(this.m_newSP, false, destroy, true);
				this.m_newSP = null;
			}
		}

		/// <summary>
		/// Only an Ok press whose param is the string tag "deltask" acts; any other button returns
		/// at once. The quest id comes from the param stored by setDetails, not from the prompt.
		/// </summary>
		public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
		{
			if (buttonStyle != PromptDefine.ButtonStyle.Ok)
			{
				return;
			}
			// The cast assumes every prompt routed here carries a string param; a non-string param
			// would throw here.
			string promptTag = (string)param;
			if (promptTag.Equals("deltask"))
			{
				QuestInfoBase questInfoBase = (QuestInfoBase)base.getParam();
				ApplicationFacade.getInstance().SendNotification("ABADON_TASK_DO", questInfoBase.questid);
			}
		}

		/// <summary>
		/// The delete button sends the same abandon notification as the prompt path, straight away
		/// and with no confirmation step. It is wired in onInitWrapper and only shown by setDetails
		/// for type 4 tasks in status 2.
		/// </summary>
		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			if (wrapper.Equals(this.m_btnDel))
			{
				QuestInfoBase questInfoBase = (QuestInfoBase)base.getParam();
				ApplicationFacade.getInstance().SendNotification("ABADON_TASK_DO", questInfoBase.questid);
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
			// The new-marker's loop animation starts once here, and reset and setDetails only hide
			// or show it afterwards. onDispose kills this tween.
			if (this.m_newSP != null)
			{
				UIUtility.playImageLoopAnimation(this.m_newSP.gameObject);
			}
			if (this.m_btnDel != null)
			{
				this.m_btnDel.addListener(this);
			}
		}

		/// <summary>
		/// Clears every reward slot and hides both the normal requirement container and the risk
		/// experience number; setDetails later shows exactly one of the two, chosen by task type.
		/// </summary>
		private void resetHook()
		{
			foreach(ButtonHookWrapper headHook in this.m_HeadList)
			{
				headHook.reset();
			}
			this.m_normalNeedContainer.hide();
			this.m_riskExpNumberWrapper.hide();
			this.m_riskExpNumberWrapper.m_label.text = string.Empty;
		}

		/// <summary>
		/// Puts every widget back in its hidden or empty state so nothing from a previously shown
		/// quest stays visible. Widgets that are null-checked here are optional in the prefab. The
		/// killed-marker, star container, star list, task name text and the fields used by
		/// resetHook are dereferenced directly, so they must be assigned. m_btnFun is not touched
		/// here.
		/// </summary>
		public void reset()
		{
			this.resetHook();
			this.m_taskNameTxt.m_label.text = string.Empty;
			this.m_taskNameTxt.m_content.text = string.Empty;
			if (this.m_mainTaskNameTxt != null)
			{
				this.m_mainTaskNameTxt.hide();
			}
			if (this.m_mainIndexTxt != null)
			{
				this.m_mainIndexTxt.text = string.Empty;
			}
			if (this.m_wantedSP != null)
			{
				this.m_wantedSP.hide();
			}
			if (this.m_wantLvTxt != null)
			{
				this.m_wantLvTxt.hide();
			}
			if (this.m_gangGoldTxt != null)
			{
				this.m_gangGoldTxt.hide();
			}
			this.m_killSP.hide();
			if (this.m_targetTxt != null)
			{
				this.m_targetTxt.hide();
			}
			if (this.m_newSP != null)
			{
				this.m_newSP.hide();
			}
			if (this.m_btnDel != null)
			{
				this.m_btnDel.hide();
			}
			if (this.m_needLvTxt != null)
			{
				this.m_needLvTxt.hide();
			}
			this.m_starContainer.hide();
			using (List<UISpriteWrapper>.Enumerator enumerator = this.m_starList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current.hide();
				}
			}
			// Copy-star clips are reset to frame 0 only when the copy-star text exists, so the
			// clip list is read only in that case.
			if (this.m_copyStarTxt != null)
			{
				this.m_copyStarTxt.hide();
				using (List<UIMovieClipWrapper>.Enumerator enumerator = this.m_copyStarList.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						enumerator.Current.gotoAndStop(0);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the whole panel for one quest. isRIshPanel only changes the status-3 branch for
		/// type 4 tasks, and mainIndexStr is not read here.
		/// </summary>
		public void setDetails(QuestInfoBase taskInfo, bool isRIshPanel, string mainIndexStr)
		{
			this.reset();
			// Stored before any handler can fire; onPromptResponse and onUIButtonWrapperClick cast
			// this param back to QuestInfoBase to get the quest id.
			base.setParam(taskInfo);
			TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(53, taskInfo.questid) as TaskConfigData;
			this.m_taskNameTxt.m_label.text = taskConfigData.getName();
			this.m_typeMC.gotoAndStop(taskConfigData.getType());
			bool isMainTask = AppCC.instance.taskController.isMainTask(taskInfo.questid);
			if (isMainTask)
			{
				// Main tasks override the type frame chosen just above with frame 0.
				this.m_typeMC.gotoAndStop(0);
				if (this.m_mainIndexTxt != null)
				{
					this.m_mainIndexTxt.text = taskConfigData.getTitle();
				}
			}
			bool needNewNotice = AppCC.instance.taskController.isTaskNeedNewNotice(taskInfo.questid);
			if (needNewNotice && this.m_newSP != null)
			{
				this.m_newSP.show();
			}
			// Type 4 shows as many stars as the constant config value and fills those up to the
			// wanted rank. For example, a value of 5 and a rank of 3 fill stars 1 to 3 and leave 4
			// and 5 empty. m_starList must hold at least that many sprites, or the index throws.
			if (taskConfigData.getType() == 4)
			{
				int firstIntValue = ConfigDataManagerCenter.getConstConfig(84).getFirstIntValue();
				this.m_starContainer.show();
				int wantedRank = taskConfigData.getWantedRank();
				for (int i = 0; i < firstIntValue; i++)
				{
					UISpriteWrapper star = this.m_starList[i];
					star.show();
					int starNumber = i + 1;
					if (wantedRank >= starNumber)
					{
						star.spriteName = "star_5o";
					}
					else
					{
						star.spriteName = "star_5oEmpty";
					}
				}
			}
			else if (taskConfigData.getType() == 6)
			{
				this.m_starContainer.show();
				int houseLv = AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_BUSINESS);
				GangHouseLvConfigData gangHouseConfig = ConfigDataManagerCenter.getGangHouseConfig(GangHouseConfigData.HOUSE_BUSINESS, houseLv);
				int paramFirst = gangHouseConfig.getParamFirst();
				int businessRank = taskConfigData.getWantedRank();
				for (int j = 0; j < paramFirst; j++)
				{
					UISpriteWrapper businessStar = this.m_starList[j];
					businessStar.show();
					int businessStarNumber = j + 1;
					if (businessRank >= businessStarNumber)
					{
						businessStar.spriteName = "star_5o";
					}
					else
					{
						businessStar.spriteName = "star_5oEmpty";
					}
				}
			}
			else if (!taskConfigData.isRealSubTask() && taskConfigData.getType() == 5)
			{
				WantedTaskTarget wantedTask = AppCC.instance.taskController.getWantedTask(taskInfo.questid);
				int wantedTaskRealEnterCopyID = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(wantedTask.copyid);
				CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, wantedTaskRealEnterCopyID) as CopyConfigData;
				this.m_taskNameTxt.m_label.text = LanguageConfig.instance.getCommonString(468, new object[]
				{
					copyConfigData.getCopyName()
				});
				this.m_wantedSP.show();
				this.m_wantedSP.spriteName = StringUtils.combine("wanted_", taskConfigData.getWantedRank());
				if (this.m_wantLvTxt != null)
				{
					int copyLevel = copyConfigData.getCopyLevel();
					this.m_wantLvTxt.m_label.text = copyLevel.ToString();
				}
			}
			List<KeyValueVO> rewardList = new List<KeyValueVO>();
			int dropId = taskConfigData.getDropID();
			// Type 5 rewards come from the wanted target's award list. Other types expand the
			// configured drop list.
			if (taskConfigData.getType() == 5)
			{
				WantedTaskTarget wantedTarget = AppCC.instance.taskController.getWantedTask(taskInfo.questid);
				dropId = wantedTarget.dropid;
				foreach (com.bridano.v2.character.AttrKeyValue award in wantedTarget.award_infos)
				{
					KeyValueVO awardVO = new KeyValueVO(0, 0);
					awardVO.m_key = award.key;
					awardVO.m_value = award.value;
					rewardList.Add(awardVO);
				}
			}
			else
			{
				rewardList = ConsumeUtility.getDropList(dropId, -1, -1);
			}
			int hookIndex = 0;
			bool hasCoin = false;
			bool hasExp = false;
			int gangRewardValue = 0;
			int coinValue = 0;
			// Walks the rewards once and records coin (key 9), gang reward (key 30) and experience
			// (key 2) values. Each item with a non-zero amount takes the next free reward slot.
			// The loop stops as soon as every slot is filled, so later coin or experience entries
			// are then not read. A repeated key overwrites the earlier value.
			foreach (KeyValueVO reward in rewardList)
			{
				if (hookIndex >= this.m_HeadList.Count)
				{
					break;
				}
				if (reward.m_key == 9)
				{
					coinValue = reward.m_value;
					this.m_coinTxt.m_label.text = reward.m_value.ToString();
					hasCoin = true;
				}
				else if (reward.m_key == 30)
				{
					gangRewardValue = reward.m_value;
				}
				else if (reward.m_key == 2)
				{
					this.m_expTxt.m_label.text = reward.m_value.ToString();
					// The experience value goes into both labels because the visible one depends
					// on task type (see the container choice below).
					this.m_riskExpNumberWrapper.m_label.text = reward.m_value.ToString();
					hasExp = true;
				}
				else if (ItemConfigData.isItemRange(reward.m_key))
				{
					if (reward.m_value != 0)
					{
						ButtonHookWrapper itemHook = this.m_HeadList[hookIndex];
						UIUtility.hookLazyObject(reward.m_key, reward.m_value, itemHook, false);
						hookIndex++;
					}
				}
			}
			// The coin label is shown only for a positive amount; a zero or negative coin entry
			// hides it.
			if (hasCoin && coinValue > 0)
			{
				this.m_coinTxt.show();
			}
			else
			{
				this.m_coinTxt.hide();
			}
			if (hasExp)
			{
				this.m_expTxt.show();
			}
			else
			{
				this.m_expTxt.hide();
			}
			if (taskConfigData.getType() == 4)
			{
				this.m_riskExpNumberWrapper.show();
			}
			else
			{
				this.m_normalNeedContainer.show();
			}
			string targetText = string.Empty;
			int targetId = AppCC.instance.taskController.getCurShowTargetID(taskInfo.questid);
			TaskTargetConfigData taskTargetConfigData = ConfigDataManagerCenter.getInstance().getData(54, targetId) as TaskTargetConfigData;
			int finishCount = AppCC.instance.taskController.getTargetFinishCount(taskInfo.questid, targetId);
			// The default objective text for the name line; the main-name block below may replace
			// it with the task description.
			this.m_taskNameTxt.m_content.text = GameFunction.getTargetStr(taskTargetConfigData, taskInfo.questid, false);
			bool showMainName = false;
			bool hideTarget = false;
			// Main tasks and type 4 tasks show the objective in the main-name field, and
			// showMainName later suppresses the separate target line.
			if (isMainTask || taskConfigData.getType() == 4)
			{
				showMainName = true;
			}
			else if (taskConfigData.isRealSubTask() && taskTargetConfigData.getType() == TaskTargetConfigData.TYPE_COPY_WIPE && this.m_copyStarTxt != null)
			{
				this.m_copyStarTxt.show();
				hideTarget = true;
				int gotStarCount = 0;
				CopyConfigData wipeCopyConfigData = ConfigDataManagerCenter.getInstance().getData(9, taskTargetConfigData.getParam1()) as CopyConfigData;
				List<KeyValueVO> passConditionList = wipeCopyConfigData.getPassConditionList();
				int copyStarIndex = 0;
				foreach (KeyValueVO passCondition in passConditionList)
				{
					if (copyStarIndex >= this.m_copyStarList.Count)
					{
						break;
					}
					UIMovieClipWrapper copyStarClip = this.m_copyStarList[copyStarIndex];
					bool isStarGot = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(passCondition.m_key, wipeCopyConfigData.getID());
					if (!isStarGot)
					{
						copyStarClip.gotoAndStop(0);
					}
					else
					{
						copyStarClip.gotoAndStop(1);
						gotStarCount++;
					}
					copyStarIndex++;
				}
				// With three or more earned stars the hint text is cleared; otherwise the hint
				// string is shown.
				if (gotStarCount >= 3)
				{
					this.m_copyStarTxt.m_content.text = string.Empty;
				}
				else
				{
					this.m_copyStarTxt.m_content.text = LanguageConfig.instance.getCommonString(877, new object[0]);
				}
			}
			// Type 6 replaces the coin and experience labels with reward icons. Slot 0 always gets
			// the gang reward and slot 1 gets the coin when it is positive, overwriting any item
			// hooked there by the reward loop. m_HeadList needs at least two slots when coin is
			// positive.
			if (taskConfigData.getType() == 6)
			{
				this.m_coinTxt.hide();
				this.m_expTxt.hide();
				ButtonHookWrapper gangHook = this.m_HeadList[0];
				UIUtility.hookLazyObject(30, gangRewardValue, gangHook, false);
				if (coinValue > 0)
				{
					ButtonHookWrapper coinHook = this.m_HeadList[1];
					UIUtility.hookLazyObject(9, coinValue, coinHook, false);
				}
				if (this.m_gangGoldTxt != null)
				{
					this.m_gangGoldTxt.show();
					this.m_gangGoldTxt.m_label.text = taskConfigData.getGangGold().ToString();
					hideTarget = true;
				}
			}
			if (this.m_mainTaskNameTxt != null && showMainName)
			{
				if (isMainTask)
				{
					this.m_mainTaskNameTxt.m_content.text = GameFunction.getTargetStr(taskTargetConfigData, taskInfo.questid, false);
				}
				else if (taskConfigData.getType() == 4)
				{
					this.m_mainTaskNameTxt.m_content.text = GameFunction.getTargetStr(taskTargetConfigData, taskInfo.questid, true);
				}
				// A non-empty target description in the configuration takes precedence over the
				// generated objective text, and a non-empty description replaces the name line's
				// content.
				if (!taskConfigData.getTargetDesc().Equals(string.Empty))
				{
					this.m_mainTaskNameTxt.m_content.text = taskConfigData.getTargetDesc();
				}
				this.m_mainTaskNameTxt.show();
				if (!taskConfigData.getDesc().Equals(string.Empty))
				{
					this.m_taskNameTxt.m_content.text = taskConfigData.getDesc();
				}
			}
			// The function button carries the quest id whatever the status, so its click handler
			// outside this class can identify the quest.
			this.m_btnFun.setParam(taskInfo.questid);
			int status = taskInfo.status;
			// Status 6 hides and disables the button, 1 is accept, 2 doing, 3 finish, and 4 hides
			// it and shows the killed marker. Any other status leaves the button as the previous
			// call left it, because reset does not touch it.
			if (status != 6)
			{
				if (status != 1)
				{
					if (status == 2)
					{
						this.m_btnFun.show();
						this.m_btnFun.buttonKey = "doing";
						// While doing, the button is enabled only for target types that need path
						// finding; other types get a disabled button with a different label.
						if (!TaskTargetConfigData.needFindPath(taskTargetConfigData.getType()))
						{
							this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(39, new object[0]);
							this.m_btnFun.isEnabled = false;
						}
						else
						{
							this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(44, new object[0]);
							this.m_btnFun.isEnabled = true;
						}
						targetText = GameFunction.getTargetStr(taskTargetConfigData, taskInfo.questid, true);
						if (taskConfigData.getType() == 4 && this.m_btnDel != null)
						{
							this.m_btnDel.show();
							this.m_btnDel.setParam(taskConfigData);
						}
					}
					else if (status == 3)
					{
						this.m_btnFun.show();
						this.m_btnFun.buttonKey = "finish";
						this.m_btnFun.isEnabled = true;
						// A type 4 task finished outside the isRIshPanel panel only changes the
						// label. Otherwise the target line names the end NPC when there is one, or
						// shows a fixed string for real subtasks. Type 4 then overrides that with
						// its own string.
						if (taskConfigData.getType() == 4 && !isRIshPanel)
						{
							this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(443, new object[0]);
						}
						else
						{
							int endNpc = taskConfigData.getEndNpc();
							if (endNpc > 0)
							{
								NPCConfigData endNpcConfigData = ConfigDataManagerCenter.getInstance().getData(8, endNpc) as NPCConfigData;
								targetText = endNpcConfigData.getNpcName();
							}
							else if (taskConfigData.isRealSubTask())
							{
								targetText = LanguageConfig.instance.getCommonString(444, new object[0]);
							}
							if (taskConfigData.getType() == 4)
							{
								targetText = LanguageConfig.instance.getCommonString(442, new object[0]);
							}
							this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(39, new object[0]);
							// Main tasks with an end NPC get the same label that path-finding
							// tasks get in the doing state.
							if (endNpc > 0 && isMainTask)
							{
								this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(44, new object[0]);
							}
						}
					}
					else if (status == 4)
					{
						this.m_btnFun.hide();
						this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(261, new object[0]);
						this.m_btnFun.isEnabled = false;
						this.m_killSP.show();
						targetText = GameFunction.getTargetStr(taskTargetConfigData, taskInfo.questid, true);
					}
				}
				else
				{
					this.m_btnFun.show();
					this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(38, new object[0]);
					this.m_btnFun.buttonKey = "accept";
					this.m_btnFun.isEnabled = true;
					int startNpc = taskConfigData.getStartNpc();
					if (startNpc > 0)
					{
						NPCConfigData startNpcConfigData = ConfigDataManagerCenter.getInstance().getData(8, startNpc) as NPCConfigData;
						targetText = startNpcConfigData.getNpcName();
					}
					if (taskConfigData.getType() == 4)
					{
						targetText = GameFunction.getTargetStr(taskTargetConfigData, taskInfo.questid, true);
					}
					if (startNpc > 0 && isMainTask)
					{
						this.m_btnFun.m_imageLabel.text = LanguageConfig.instance.getCommonString(44, new object[0]);
					}
				}
			}
			else
			{
				// For a main task gated by acceptance key 2, the required value is formatted into
				// the level text before the button is hidden.
				if (taskConfigData.isMainTask() && taskConfigData.getAcceptKV().m_key == 2 && this.m_needLvTxt != null)
				{
					this.m_needLvTxt.show();
					int value = taskConfigData.getAcceptKV().m_value;
					this.m_needLvTxt.m_label.text = LanguageConfig.instance.getCommonString(650, new object[]
					{
						value
					});
				}
				this.m_btnFun.hide();
				this.m_btnFun.isEnabled = false;
			}
			// The target line appears only when some branch produced text and neither the
			// main-name field nor a type-specific display already covers it.
			if (!targetText.Equals(string.Empty) && this.m_targetTxt != null && !showMainName && !hideTarget)
			{
				this.m_targetTxt.m_content.text = targetText;
				this.m_targetTxt.show();
			}
		}
	}
}
