/*
 * Drives one clickable row in a task list. The row shows a quest's name, type frame, stars or
 * wanted rank, a new-marker and a state sprite. setDetails calls reset, which clears the row and
 * disables the button, then re-enables it, stores the quest as the button's param and fills the
 * row from the task configuration and quest status. onInitWrapper starts the new-marker's loop
 * animation, and onDispose kills that tween before releasing the child widgets.
 */
using System.Collections.Generic;
using com.bridano.v2.quest;
using UnityEngine;

namespace CyviDor
{
	internal class TaskItemWrapper : UIImageButtonWrapper
	{
		public UILabelWrapper m_taskNameTxt;
		public UISpriteWrapper m_stateSP;
		public UISpriteWrapper m_wantedSP;
		public UISpriteWrapper m_newSP;
		public UILabelWrapper m_needLvTxt;
		public UIWrapper m_starContainer;
		public List<UISpriteWrapper> m_starList;
		/// <summary>
		/// Holds the index string passed to the latest setDetails call; this class only stores it.
		/// </summary>
		[HideInInspector]
		public string m_mainIndexStr;

		/// <summary>
		/// The new-marker's tween is killed before its sprite is disposed, because onInitWrapper
		/// started a loop animation on it.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			if (this.m_newSP != null)
			{
				UITweenHelper.instance.killTween(this.m_newSP.gameObject, false);
				UIWrapperHelper.instance.dispose(this.m_newSP, false, destroy, true);
				this.m_newSP = null;
			}
			UIWrapperHelper.instance.dispose(this.m_starContainer, false, destroy, true);
			this.m_starContainer = null;
			UIWrapperHelper.instance.dispose<UISpriteWrapper>(this.m_starList, false, destroy, true);
			this.m_starList = null;
			UIWrapperHelper.instance.dispose(this.m_taskNameTxt, false, destroy, true);
			this.m_taskNameTxt = null;
			UIWrapperHelper.instance.dispose(this.m_needLvTxt, false, destroy, true);
			this.m_needLvTxt = null;
			UIWrapperHelper.instance.dispose(this.m_stateSP, false, destroy, true);
			this.m_stateSP = null;
			UIWrapperHelper.instance.dispose(this.m_wantedSP, false, destroy, true);
			this.m_wantedSP = null;
		}

		protected override void onInitWrapperCreate()
		{
			base.onInitWrapperCreate();
		}

		/// <summary>
		/// The loop animation starts once and the marker is hidden at once, so it appears only when
		/// setDetails finds the quest needs a new notice.
		/// </summary>
		protected override void onInitWrapper()
		{
			base.onInitWrapper();
			if (this.m_newSP != null)
			{
				UIUtility.playImageLoopAnimation(this.m_newSP.gameObject);
				this.m_newSP.hide();
			}
		}

		/// <summary>
		/// Leaves the row blank and disabled. Both the star container and the star list are
		/// dereferenced without checks, so they must be assigned; the level text, wanted sprite and
		/// new-marker are optional.
		/// </summary>
		public void reset()
		{
			this.m_userLabel.text = string.Empty;
			this.m_stateSP.spriteName = string.Empty;
			this.m_stateSP.hide();
			this.m_movieClip.hide();
			this.m_taskNameTxt.text = string.Empty;
			if (this.m_needLvTxt != null)
			{
				this.m_needLvTxt.hide();
			}
			this.m_noticeSP.hide();
			base.isEnabled = false;
			if (this.m_wantedSP != null)
			{
				this.m_wantedSP.hide();
			}
			if (this.m_newSP != null)
			{
				this.m_newSP.hide();
			}
			this.m_starContainer.hide();
			using (List<UISpriteWrapper>.Enumerator starEnumerator = this.m_starList.GetEnumerator())
			{
				while (starEnumerator.MoveNext())
				{
					starEnumerator.Current.hide();
				}
			}
		}

		/// <summary>
		/// Fills the row for one quest. Stars follow the same rule as the detail panel: for
		/// example, 5 stars and a rank of 2 give two filled and three empty. Unlike the detail
		/// panel, type 5 here does not exclude real subtasks, and the title label is set only for
		/// main tasks that are not type 4, 5 or 6.
		/// </summary>
		public void setDetails(QuestInfoBase taskInfo, string mainIndexStr = "")
		{
			this.reset();
			this.m_mainIndexStr = mainIndexStr;
			base.isEnabled = true;
			// The quest is stored as the button's param so that whoever handles the row click can
			// read it back.
			base.setParam(taskInfo);
			TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TaskConfig, taskInfo.questid) as TaskConfigData;
			this.m_taskNameTxt.text = taskConfigData.getName();
			this.m_movieClip.gotoAndStop(taskConfigData.getType());
			this.m_movieClip.show();
			bool isMainTask = AppCC.instance.taskController.isMainTask(taskInfo.questid);
			if (isMainTask)
			{
				this.m_movieClip.gotoAndStop(0);
			}
			if (taskConfigData.getType() == 4)
			{
				this.m_starContainer.show();
				int wantedRank = taskConfigData.getWantedRank();
				int firstIntValue = ConfigDataManagerCenter.getConstConfig(84).getFirstIntValue();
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
				int businessRank = taskConfigData.getWantedRank();
				int houseLv = AppCC.instance.gangController.getHouseLv(GangHouseConfigData.HOUSE_BUSINESS);
				GangHouseLvConfigData gangHouseConfig = ConfigDataManagerCenter.getGangHouseConfig(GangHouseConfigData.HOUSE_BUSINESS, houseLv);
				int paramFirst = gangHouseConfig.getParamFirst();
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
			else if (taskConfigData.getType() == 5)
			{
				WantedTaskTarget wantedTask = AppCC.instance.taskController.getWantedTask(taskInfo.questid);
				int wantedTaskRealEnterCopyID = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(wantedTask.copyid);
				CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.COPY_TABLE, wantedTaskRealEnterCopyID) as CopyConfigData;
				this.m_taskNameTxt.text = LanguageConfig.instance.getCommonString(468, new object[]
				{
					copyConfigData.getCopyName()
				});
				if (this.m_wantedSP != null)
				{
					this.m_wantedSP.show();
					this.m_wantedSP.spriteName = StringUtils.combine("wanted_", taskConfigData.getWantedRank());
				}
			}
			else if (isMainTask)
			{
				this.m_userLabel.text = taskConfigData.getTitle();
			}
			bool needNewNotice = AppCC.instance.taskController.isTaskNeedNewNotice(taskInfo.questid);
			if (needNewNotice && this.m_newSP != null)
			{
				this.m_newSP.show();
			}
			// Each known status picks a state sprite name. Status 6 hides the sprite instead and
			// may show the required level. Any other status keeps the sprite visible with the
			// empty name set by reset.
			int status = taskInfo.status;
			this.m_stateSP.show();
			if (status == 2)
			{
				this.m_stateSP.spriteName = "task-doing";
				KeyValueVO finishTargetIDCount = AppCC.instance.taskController.getFinishTargetIDCount(taskInfo.questid);
			}
			else if (status == 3)
			{
				this.m_stateSP.spriteName = "task-finish";
			}
			else if (status == 4)
			{
				this.m_stateSP.spriteName = "task-commit";
			}
			else if (status == 1)
			{
				this.m_stateSP.spriteName = "task-new";
			}
			else if (status == 6)
			{
				this.m_stateSP.hide();
				if (taskConfigData.isMainTask() && taskConfigData.getAcceptKV().m_key == 2 && this.m_needLvTxt != null)
				{
					this.m_needLvTxt.show();
					int value = taskConfigData.getAcceptKV().m_value;
					this.m_needLvTxt.text = LanguageConfig.instance.getCommonString(650, new object[]
					{
						value
					});
				}
			}
			this.m_stateSP.snap();
		}
	}
}
