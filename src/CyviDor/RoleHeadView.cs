/*
 * Drives the player head HUD. It fills the name, ID, portrait, level, power, currency, energy and
 * VIP number from the role data, and shows or hides buttons and badges for draws, pet gamble,
 * magic buy, the next system to unlock, the main task, the task badges and scene treasure boxes,
 * based on system-open checks and controller state. onInitWrapper must run before the update
 * methods: it creates m_newBuffSlotList, seeds the m_vipHook param with -1, wires listeners and
 * builds the sorted m_openSysList that setOpenBtnState walks. updateRoleBuff refills the buff
 * slots, records newly gained buffs for tryPlayGetBuffAnimation, then calls updateRuleBuffFlash.
 * Clicks become notifications sent through ApplicationFacade.
 */
using System;
using System.Collections.Generic;
using CyviDor;
using com.bridano.v2.buff;
using com.bridano.v2.character;
using com.bridano.v2.quest;

namespace CyviDor
{
	public class RoleHeadView : UIWrapper, IUIButtonWrapperEventListener,IButtonHookWrapperEventListenr,IGlobalTimerLocalListener
	{
		/// <summary>
		/// Table ids passed as the first argument to the config managers' getData and getDataArray;
		/// the second argument picks the row.
		/// </summary>
		private const int CONFIG_WEAPON_DRAW = 162;
		private const int CONFIG_OPEN_SYS = 88;
		private const int CONFIG_TASK = 53;
		private const int CONFIG_TASK_TARGET = 54;
		private const int CONFIG_BUFF = 117;
		private const int CONFIG_ROLE_LEVEL = 25;

		/// <summary>
		/// Keys for getDayLimitInfo; each doneCount is subtracted from the matching draw's free
		/// count in setDrawCDTime.
		/// </summary>
		private const int LIMIT_WEAPON_DRAW_NORMAL = 49;
		private const int LIMIT_WEAPON_DRAW_EXTRA = 50;

		/// <summary>
		/// Keys for getCDInfo; each lefttime drives the draw countdown or the energy countdown.
		/// </summary>
		private const int CD_DRAW_NORMAL = 1004;
		private const int CD_DRAW_EXTRA = 1005;
		private const int CD_ENERGY = 5;

		/// <summary>
		/// System ids checked with isSysOpen and isSysCanShow before a button or badge is shown.
		/// </summary>
		private const int SYS_PET_GAMBLE = 153;
		private const int SYS_MAGIC_BUY = 60;
		private const int SYS_OPEN = 192;
		private const int SYS_TASK = 115;
		private const int SYS_TERRAIN_TREASURE = 122;

		/// <summary>
		/// Values compared with QuestInfoBase.status in setTaskBtnState and autoTask.
		/// </summary>
		private const int QUEST_STATUS_CAN_ACCEPT = 3;
		private const int QUEST_STATUS_START_TALK = 4;
		private const int QUEST_STATUS_COMPLETE_TALK = 5;
		private const int QUEST_STATUS_CAN_COMMIT = 6;

		/// <summary>
		/// Task type ids passed to hasCanCommitTaskBy and hasDoingTaskBy; setTaskState checks the
		/// same five types in both passes.
		/// </summary>
		private const int TASK_TYPE_GUILD = 1;
		private const int TASK_TYPE_MAIN = 2;
		private const int TASK_TYPE_DAY = 4;
		private const int TASK_TYPE_GUILD_DAY = 5;
		private const int TASK_TYPE_BRANCH = 6;

		private const int TASK_TAB_FINISH = 1;

		/// <summary>
		/// Compared with getCurrentSceneType to choose which language string the treasure box
		/// button keeps for its popup.
		/// </summary>
		private const int SCENE_TYPE_CITY = 4;

		private const int LANG_TASK_CUR = 2193;
		private const int LANG_TASK_ACCEPT_REWARD = 2188;
		private const int LANG_TASK_SUCCESS_REWARD = 2187;
		private const int LANG_MG_BOX = 1850;
		private const int LANG_MG_RES = 1849;

		private const int POP_INFO_WARD = 1;
		private const int BUFF_TYPE_HIDDEN = 2;
		private const int BUFF_ICON_SPRITE_LAYER = 1;

		public UIWrapper m_cityContainer;
		public UIImageButtonWrapper m_vipBtn;
		public AnimationNumberWrapper m_vipHook;
		public TextFieldWrapper m_nameLvTxt;
		public AnimationNumberWrapper m_powerNumberWrapper;
		public UISpriteWrapper m_headImage;
		public UnityEngine.GameObject m_detailsContainer;
		public UIImageButtonWrapper m_btnOpenSys;
		
		public TextFieldWrapper m_goldTxt;
		public TextFieldWrapper m_coinTxt;
		public TextFieldWrapper m_energyTxt;
		public UIImageButtonWrapper m_btnCoin;

		public UIWrapper m_buffContainer;
		/// <summary>
		/// Buff slots; slot i pairs with m_buffAnimationList[i] through the indices stored in
		/// m_newBuffSlotList.
		/// </summary>
		public List<ButtonHookWrapper> m_buffList;
		public List<UIEffectHookWrapper> m_buffAnimationList;
		public UIWrapper m_leftContain;
	
		public UISpriteWrapper m_btnTaskCanCommitSp;
		public UISpriteWrapper m_btnTaskNewSp;
		public UISpriteWrapper m_btnTaskDoingSp;

		public NavigationButton m_TaskBtn;
		public UIImageButtonWrapper m_btnMainTask;

		
		public UIImageButtonWrapper m_btnMgBox;
		public NavigationButton m_btnMagic;

		public UILabelWrapper m_drawCDTxt;
		public TextFieldWrapper m_petGamebleTxt;
		
		public NavigationButton m_btnEgg;
		public NavigationButton m_btnPay;


		/// <summary>
		/// Filled in onInitWrapper with open-system configs that have a positive sort index, sorted
		/// ascending; setOpenBtnState shows the first one whose system is still closed.
		/// </summary>
		private List<OpenSysConfigData> m_openSysList;

		/// <summary>
		/// Slot indices of buffs that appeared while the bag window was visible; drained by
		/// tryPlayGetBuffAnimation.
		/// </summary>
		private List<int> m_newBuffSlotList;
		/// <summary>
		/// Scratch list reused across updateRoleBuff calls, holding the buff ids that were shown
		/// before the refresh.
		/// </summary>
		private List<int> m_tempBuffList;

		public RoleHeadView()
		{
		}

		/// <summary>
		/// Base disposal runs first, then each wrapper goes through UIWrapperHelper and its field
		/// is nulled; m_detailsContainer is a plain GameObject, so it is only nulled.
		/// </summary>
		protected override  void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_btnPay, false, destroy, true);
			m_btnPay = null;

			UIWrapperHelper.instance.dispose(m_btnMagic, false, destroy, true);
			m_btnMagic = null;

			UIWrapperHelper.instance.dispose(m_btnOpenSys, false, destroy, true);
			m_btnOpenSys = null;
			
			UIWrapperHelper.instance.dispose(m_btnCoin, false, destroy, true);
			m_btnCoin = null;
			
			UIWrapperHelper.instance.dispose(m_TaskBtn, false, destroy, true);
			m_TaskBtn = null;

			UIWrapperHelper.instance.dispose(m_btnMainTask, false, destroy, true);
			m_btnMainTask = null;
			
			UIWrapperHelper.instance.dispose(m_btnMgBox, false, destroy, true);
			m_btnMgBox = null;

			UIWrapperHelper.instance.dispose(m_drawCDTxt, false, destroy, true);
			m_drawCDTxt = null;

			UIWrapperHelper.instance.dispose(m_petGamebleTxt, false, destroy, true);
			m_petGamebleTxt = null;
			
			UIWrapperHelper.instance.dispose(m_btnEgg, false, destroy, true);
			m_btnEgg = null;


			UIWrapperHelper.instance.dispose(m_btnTaskCanCommitSp, false, destroy, true);
			m_btnTaskCanCommitSp = null;

			UIWrapperHelper.instance.dispose(m_btnTaskNewSp, false, destroy, true);
			m_btnTaskNewSp = null;
			
			UIWrapperHelper.instance.dispose(m_btnTaskDoingSp, false, destroy, true);
			m_btnTaskDoingSp = null;

			UIWrapperHelper.instance.dispose(m_vipBtn, false, destroy, true);
			m_vipBtn = null;


			UIWrapperHelper.instance.dispose(m_vipHook, false, destroy, true);
			m_vipHook = null;
			
			UIWrapperHelper.instance.dispose(m_nameLvTxt, false, destroy, true);
			m_nameLvTxt = null;
			
			UIWrapperHelper.instance.dispose(m_powerNumberWrapper, false, destroy, true);
			m_powerNumberWrapper = null;

			UIWrapperHelper.instance.dispose(m_headImage, false, destroy, true);
			m_headImage = null;
			UIWrapperHelper.instance.dispose(m_cityContainer, false, destroy, true);
			m_cityContainer = null;
			m_detailsContainer = null;

			UIWrapperHelper.instance.dispose(m_goldTxt, false, destroy, true);
			m_goldTxt = null;
			
			UIWrapperHelper.instance.dispose(m_coinTxt, false, destroy, true);
			m_coinTxt = null;
			
			UIWrapperHelper.instance.dispose(m_energyTxt, false, destroy, true);
			m_energyTxt = null;
			
			UIWrapperHelper.instance.dispose(m_buffList, false, destroy, true);
			m_buffList = null;

			UIWrapperHelper.instance.dispose(m_buffAnimationList, false, destroy, true);
			m_buffAnimationList = null;

			UIWrapperHelper.instance.dispose(m_buffContainer, false, destroy, true);
			m_buffContainer = null;

			UIWrapperHelper.instance.dispose(m_leftContain, false, destroy, true);
			m_leftContain = null;
		}

		
		/// <summary>
		/// 设置缘分抽奖开启时间
		/// </summary>
		public void setDrawCDTime()
		{
			// Rows 1 and 2 of the draw table; the free uses left today are getFreeCount minus the
			// day limit's doneCount.
			WeaponDrawConfigData normalData =
				CDMC.instance.getData(CONFIG_WEAPON_DRAW, 1) as WeaponDrawConfigData;
			WeaponDrawConfigData awardData =
				CDMC.instance.getData(CONFIG_WEAPON_DRAW, 2) as WeaponDrawConfigData;

			LimitInfo normalDayInfo = AppCC.instance.myPlayerController.getDayLimitInfo(LIMIT_WEAPON_DRAW_NORMAL);
			LimitInfo awardDayInfo = AppCC.instance.myPlayerController.getDayLimitInfo(LIMIT_WEAPON_DRAW_EXTRA);
			int normalMaxFreeCount = normalData.getFreeCount() - normalDayInfo.doneCount;
			int awardMaxFreeCount = awardData.getFreeCount() - awardDayInfo.doneCount;

			int avaibleCount = 0;
			// -1 stands for no CD info and counts as ready, because the notice checks below test
			// for <= 0.
			int normalCD = -1;
			int awardCD = -1;

			ClientCDInfo normalCDInfo = AppCC.instance.myPlayerController.getCDInfo(CD_DRAW_NORMAL);
			ClientCDInfo awardCDInfo = AppCC.instance.myPlayerController.getCDInfo(CD_DRAW_EXTRA);

			if (null != normalCDInfo)
			{
				normalCD = normalCDInfo.lefttime;
			}

			if (null != awardCDInfo)
			{
				awardCD = awardCDInfo.lefttime;
			}

			//去最近的时间
			int minCD = int.MaxValue;

			if (normalCD > 0 && normalCD < minCD && normalMaxFreeCount > 0)
			{
				minCD = normalCD;
			}

			if (awardCD > 0 && awardCD < minCD && awardMaxFreeCount > 0)
			{
				minCD = awardCD;
			}

			if (minCD == int.MaxValue)
			{
				minCD = 0;
			}

			// Each draw adds 1 when its CD is over or missing and free uses remain, so
			// avaibleCount is 0 to 2; in the example above only the award draw counts, giving 1.
			int normalnotice = 0;

			if (normalCD <= 0 && normalMaxFreeCount > 0)
			{
				normalnotice = 1;
			}

			int awardNotice = 0;

			if (awardCD <= 0 && awardMaxFreeCount > 0)
			{
				awardNotice = 1;
			}

			avaibleCount = normalnotice + awardNotice;

			if (minCD > 0)
			{
				m_drawCDTxt.text = GameFunction.getCountDownStr(minCD, true);
			}
			else
			{
				m_drawCDTxt.text = string.Empty;
			}

			// The count is kept on the label's param, and setPetGamble reads it back right after
			// calling this method.
			m_drawCDTxt.setParam(avaibleCount);
		}

		//更新玩家宠物装备可抽奖数量
		public void setPetGamble()
		{
			int availableGambleCount = 0;

			bool isPetGambleOpen = AppCC.instance.myPlayerController.isSysOpen(SYS_PET_GAMBLE);

			WeaponDrawConfigData normalData =
				ConfigDataManagerCenter.getInstance().getData(CONFIG_WEAPON_DRAW, 1) as WeaponDrawConfigData;
			WeaponDrawConfigData awardData =
				ConfigDataManagerCenter.getInstance().getData(CONFIG_WEAPON_DRAW, 2) as WeaponDrawConfigData;
			// The normal draw uses the first VO of its consume list and the award draw uses the
			// Subs variant; only keys inside the item range add owned counts, and other consume
			// kinds add 0.
			KeyValueVO normalConsume = ConsumeUtility.getComsumeListFirstVO(normalData.getOneConsume().m_key, normalData.getOneConsume().m_value);
			KeyValueVO awardConsume = ConsumeUtility.getComsumeListSubsFirstVO(awardData.getOneConsume().m_key, awardData.getOneConsume().m_value);

			int normalTotleCount = 0;
			int awardTotleCount = 0;

			if (ItemConfigData.isItemRange(normalConsume.m_key))
			{
				normalTotleCount = ConsumeUtility.getMyCountBy(normalConsume.m_key, string.Empty);
			}

			if (ItemConfigData.isItemRange(awardConsume.m_key))
			{
				awardTotleCount = ConsumeUtility.getMyCountBy(awardConsume.m_key, string.Empty);
			}

			availableGambleCount = normalTotleCount + awardTotleCount;

			// Must run before getParam below, or the param would hold the count from an earlier
			// refresh.
			setDrawCDTime();
			int normalAndAwardNotice = (int) m_drawCDTxt.getParam();

			int totleNotice = normalAndAwardNotice + availableGambleCount;

			// The badge is capped at two digits: 2 free draws plus 120 owned items gives 122,
			// which is shown as 99.
			if (totleNotice > 99)
			{
				totleNotice = 99;
			}

			m_petGamebleTxt.m_label.text = totleNotice.ToString();

			// The text is set even when the badge ends up hidden; the badge shows only when the
			// system is open and the total is positive.
			if (isPetGambleOpen && totleNotice > 0)
			{
				m_petGamebleTxt.show();
			}
			else
			{
				m_petGamebleTxt.hide();
			}
		}

		public bool judgeMagicBuyCoin()
		{
			// Returns true only when the system is open, may be shown, and uiController reports
			// something to do. The notice is hidden first, so every early return leaves it off.
			bool canShow;
			NavigationButton btn = m_btnMagic;
			btn.m_noticeSP.hide();

			bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(SYS_MAGIC_BUY);

			if (!sysOpen)
			{
				btn.hide();
				return false;
			}

			//系统开启了，去判断是否可以显示
			bool available = AppCC.instance.myPlayerController.isSysCanShow(SYS_MAGIC_BUY);

			if (!available)
			{
				btn.hide();
				btn.m_noticeSP.hide();
				return false;
			}

			btn.show();

			//判断是否有可以做的
			canShow = AppCC.instance.uiController.canMagicCoinDo();

			if (canShow)
			{
				btn.m_noticeSP.show();
				return true;
			}

			return false;
		}



		protected override void onInitWrapper()
		{
			// Must exist before updateRoleBuff adds to it.
			m_newBuffSlotList = new List<int>();

		
			m_vipHook.setPovit(UIWidget.Pivot.Left);
			// -1 is below any VIP level, so the first updateDetails always writes the number
			// through the oldVipLevel<0 test.
			m_vipHook.setParam(-1);

			if (m_btnTaskNewSp != null)
			{
				UIUtility.playImageLoopAnimation(m_btnTaskNewSp.gameObject);
			}
			RoleData _roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();

			// Name, UID and portrait are set only when role data exists; otherwise they keep their
			// prefab state.
			if (_roleData != null)
			{
				string name = _roleData.getName();

				m_nameLvTxt.m_content.text = name;
				m_nameLvTxt.m_content2.text = StringUtils.combine("ID:", _roleData.getUID());

				int profession = _roleData.getConfigID();
				m_headImage.spriteName = RoleData.getCareerHeadStr(profession);
				m_headImage.snap();
			}

			//buff的事件
			foreach (ButtonHookWrapper item in m_buffList)
			{
				item.addListener(this);
				item.buttonKey = "buff";
			}

			// Hides every slot and rewinds its TweenAlpha before any buffs are shown.
			resetBuff();
			
			m_btnMainTask.addListener(this);
			m_btnMgBox.addListener(this);
			m_btnOpenSys.addListener(this);
			// Holds 0 until setTaskBtnState stores a quest id.
			m_btnMainTask.setParam(0);

			m_openSysList = new List<OpenSysConfigData>();

			Dictionary<int, BaseConfigData> openSysTable = CDMC.instance.getDataArray(CONFIG_OPEN_SYS);
			// Each table value is cast to OpenSysConfigData; entries with a sort index of 0 or
			// below are left out.
			foreach (OpenSysConfigData item in openSysTable.Values)
			{
				if (item.getSortIndex() > 0)
				{
					m_openSysList.Add(item);
				}
			}

			// Ascending by sort index, so index order matches unlock order.
			m_openSysList.Sort(compare);
		}

		private int compare(OpenSysConfigData configx, OpenSysConfigData configy)
		{
			return UtilityFunction.compareInt(configx.getSortIndex(), configy.getSortIndex());
		}

		public void setOpenBtnState()
		{
			// The button stays hidden until the global open-system feature is open. Example: with
			// sorted entries A (open), B (closed) and C (closed), B is chosen. If every listed
			// system is open, the button is hidden.
			bool isGlobalOpen = AppCC.instance.myPlayerApplicationController().isSysOpen(SYS_OPEN);

			if (!isGlobalOpen)
			{
				m_btnOpenSys.hide();
				return;
			}

			OpenSysConfigData targetConfigData = null;

			for (int i = 0; i < m_openSysList.Count; i++)
			{
				OpenSysConfigData configData = m_openSysList[i];
				bool isSysOpen = AppCC.instance.myPlayerApplicationController().isSysOpen(configData.getId());

				if (!isSysOpen)
				{
					targetConfigData = configData;
					break;
				}
			}

			if (null == targetConfigData)
			{
				m_btnOpenSys.hide();
				return;
			}

			// The id goes in the param so that the click handler can send it with
			// OPEN_NEW_SYSTEM_OPEN.
			m_btnOpenSys.setParam(targetConfigData.getId());
			m_btnOpenSys.m_btnIconSP.spriteName = targetConfigData.getIcon();
			m_btnOpenSys.m_imageLabel.text = targetConfigData.getSysName();
			m_btnOpenSys.show();
		}

		public void setTaskBtnState()
		{
			QuestInfoBase questInfoBase = AppCC.instance.taskController.getMainTaskCur();

			if (null == questInfoBase)
			{
				m_btnMainTask.hide();
				return;
			}
			// During the talk statuses the method returns early and leaves the button exactly as
			// it was last set.
			if (questInfoBase.status == QUEST_STATUS_START_TALK || questInfoBase.status == QUEST_STATUS_COMPLETE_TALK)
			{
				return;
			}

			m_btnMainTask.setParam(questInfoBase.questid);

			bool isSysOpen = AppCC.instance.myPlayerApplicationController().isSysOpen(SYS_TASK);
			bool isCanShow = AppCC.instance.myPlayerApplicationController().isSysCanShow(SYS_TASK);

			if (!isSysOpen || !isCanShow)
			{
				m_btnMainTask.hide();
				return;
			}

			// The current quest id and status are published to GlobalStateCenter only when the
			// button will be visible.
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NOTICE_TASK_ID, questInfoBase.questid);
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.NOTICE_TASK_STATUS, questInfoBase.status);

			m_btnMainTask.show();

			TaskConfigData taskData =
				ConfigDataManagerCenter.getInstance().getData(CONFIG_TASK, questInfoBase.questid) as TaskConfigData;

			int targetID = AppCC.instance.taskController.getCurShowTargetID(questInfoBase.questid);

			TaskTargetConfigData targetData =
				ConfigDataManagerCenter.getInstance().getData(CONFIG_TASK_TARGET, targetID) as TaskTargetConfigData;
	
			// Text generated from the target config, replaced by the task's own target description
			// when that is non-empty.
			string descStr = GameFunction.getTargetStr(targetData, questInfoBase.questid, false);

			if (!taskData.getTargetDesc().Equals(string.Empty))
			{
				descStr = taskData.getTargetDesc();
			}


			m_btnMainTask.m_userLabel2.text = descStr;
			// The reward line is cleared, then set only for CAN_ACCEPT or CAN_COMMIT; the commit
			// line shows the value from getAcceptKV.
			m_btnMainTask.m_imageLabel.text = string.Empty;
			m_btnMainTask.m_userLabel.text = LanguageConfig.instance.getCommonString(
				LANG_TASK_CUR, taskData.getName());

			if (questInfoBase.status == QUEST_STATUS_CAN_ACCEPT)
			{
				m_btnMainTask.m_imageLabel.text = LanguageConfig.instance.getCommonString(
					LANG_TASK_ACCEPT_REWARD,
					string.Empty);
			}
			else if (questInfoBase.status == QUEST_STATUS_CAN_COMMIT)
			{
				int reward = taskData.getAcceptKV().m_value;

				m_btnMainTask.m_imageLabel.text = LanguageConfig.instance.getCommonString(
					LANG_TASK_SUCCESS_REWARD, string.Empty, reward);
			}
		}

		public bool setTaskState()
		{
			// Refreshes the main task button, then shows at most one badge in priority order: new,
			// then can-commit, then doing. It returns true only when the can-commit badge is
			// shown.
			setTaskBtnState();

			bool isShowGuide = false;

			m_btnTaskNewSp.hide();
			m_btnTaskDoingSp.hide();
			m_btnTaskCanCommitSp.hide();

			bool isMainOpen = AppCC.instance.myPlayerApplicationController().isSysOpen(SYS_TASK);
			bool isCanOpen = AppCC.instance.myPlayerApplicationController().isSysCanShow(SYS_TASK);

			if (!isMainOpen || !isCanOpen)
			{
				return false;
			} 

			bool hasNewTask = AppCC.instance.taskController.hasTaskNewNotice();

			if (hasNewTask)
			{
				m_btnTaskNewSp.show();
				//只有新任务之后再显示可完成的任务
			}
			else
			{
				bool hasGuildCommit = AppCC.instance.taskController.hasCanCommitTaskBy(TASK_TYPE_GUILD_DAY);
				bool hasDayCommit = AppCC.instance.taskController.hasCanCommitTaskBy(TASK_TYPE_DAY);
				bool hasMainCommit = AppCC.instance.taskController.hasCanCommitTaskBy(TASK_TYPE_MAIN);
				bool hasGuildTaskCommit = AppCC.instance.taskController.hasCanCommitTaskBy(TASK_TYPE_GUILD);
				bool hasBranchCommit = AppCC.instance.taskController.hasCanCommitTaskBy(TASK_TYPE_BRANCH);

				if (hasMainCommit || hasDayCommit || hasGuildCommit || hasGuildTaskCommit || hasBranchCommit)
				{
					m_btnTaskCanCommitSp.show();
					isShowGuide = true;
				}
				else
				{
					bool hasGuildDoing = AppCC.instance.taskController.hasDoingTaskBy(TASK_TYPE_GUILD_DAY);
					bool hasDayDoing = AppCC.instance.taskController.hasDoingTaskBy(TASK_TYPE_DAY);
					bool hasMainDoing = AppCC.instance.taskController.hasDoingTaskBy(TASK_TYPE_MAIN);     
					bool hasGuildTaskDoing = AppCC.instance.taskController.hasDoingTaskBy(TASK_TYPE_GUILD);
					bool hasBranchDoing = AppCC.instance.taskController.hasDoingTaskBy(TASK_TYPE_BRANCH);
					if (hasMainDoing || hasDayDoing || hasGuildDoing || hasGuildTaskDoing || hasBranchDoing)
					{
						m_btnTaskDoingSp.show();

					}
				}
			}

			return isShowGuide;
		}

		public void setDollState()
		{
		}

		public void judgeStrongOpen()
		{
		}

		public void setMgBoxState()
		{
			// Hidden by default; shown only when at least one box in the current scene is still
			// unopened.
			m_btnMgBox.hide();

			//是否开启了宝箱系统
			bool sysOpen = AppCC.instance.myPlayerController.isSysOpen(SYS_TERRAIN_TREASURE);

			if (!sysOpen)
			{
				return;
			}

			SceneConfig sceneConfig = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneConfig();

			if (null == sceneConfig)
			{
				return;
			}

			int totleCount = 0;

			int trBoxCount = sceneConfig.treasureBoxPoints.Count;

			for (int i = 0; i < trBoxCount; i++)
			{
				UnityEngine.Transform trans = sceneConfig.treasureBoxPoints[i];

				// Each treasure point's transform name must be an integer string, because
				// int.Parse throws on anything else.
				int BoxIndex = int.Parse(trans.name);

				bool hasResource = AppCC.instance.myPlayerController.isBoxNotOpen(BoxIndex);

				if (hasResource)
				{
					totleCount++;
				}
			}

			if (totleCount > 0)
			{
				m_btnMgBox.show();

				m_btnMgBox.m_imageLabel.text = totleCount.ToString();
				
				// The chosen language string is stored on the label's param, and the click handler
				// passes it to showPopInfo.
				int sceneType = AppCC.instance.terrainApplicationController().getCurrentSceneType();

				if (sceneType == SCENE_TYPE_CITY)
				{
					m_btnMgBox.m_imageLabel.setParam(LanguageConfig.instance.getCommonString(
						LANG_MG_BOX));
				}
				else
				{
					m_btnMgBox.m_imageLabel.setParam(LanguageConfig.instance.getCommonString(
						LANG_MG_RES));
				}
			}
		}

		public static void autoTask()
		{
			QuestInfoBase questInfoBase = AppCC.instance.taskController.getMainTaskCur();

			if (null == questInfoBase)
			{
				return;
			}

			int curTaskID = questInfoBase.questid;
			// A committable quest opens the task panel on the finish tab (TASK_TAB_FINISH sent as
			// a string); any other status sends the quest id so that its target can be located.
			if (questInfoBase.status == QUEST_STATUS_CAN_COMMIT)
			{
				ApplicationFacade.getInstance().SendNotification("TRY_OPEN_TASK_TAP",
					TASK_TAB_FINISH.ToString());
			}
			else
			{
				ApplicationFacade.getInstance().SendNotification("MAIN_TASK_FIND_TAEGET", curTaskID);
			}


			// Guide completion is reported whenever a main quest exists, whichever branch ran.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller()
				.notifyGuideComplete("CLICK_AUTO_DO_TASK");
		}

		#region UI按钮事件

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Buttons are matched by identity. Each param read here was set by setOpenBtnState,
			// setMgBoxState or setTaskBtnState.
			if (wrapper.Equals(m_btnOpenSys))
			{
				int sysOpenID = (int)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("OPEN_NEW_SYSTEM_OPEN", sysOpenID);
			}
			else if (wrapper.Equals(m_btnMgBox))
			{
				string label = (string) m_btnMgBox.m_imageLabel.getParam();

				AppCC.instance.popUpController.showPopInfo(POP_INFO_WARD, label);
			}
			else if (wrapper.Equals(m_btnMainTask))   
			{
				autoTask();
			}
		}

		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}

		#endregion

		public void addCenterEventListener()
		{
		}

		public void removeCenterEventListener()
		{
		}
		
		public void setAwardEnergyState()
		{
		}

		/// <summary>
		/// 更新秒处理协议
		/// </summary>
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			return true;
		}

		#region Buff显示相关

		public void onClickHookWrapper(ButtonHookWrapper wrapper)
		{
			if (wrapper.buttonKey.Equals("buff"))
			{
				// The param is the ClientBuffInfo stored by setBuffDetails.
				ClientBuffInfo vo = (ClientBuffInfo)wrapper.getParam();
				ApplicationFacade.getInstance().SendNotification("OPEN_BUFF_BY_BUFFID", vo.buffid);
			}
		}

		/// <summary>
		/// 重置buff显示
		/// </summary>
		private void resetBuff()
		{
			ButtonHookWrapper wrap = null;

			int slotCount = this.m_buffList.Count;

			for (int i = 0; i < slotCount; i++)
			{
				wrap = this.m_buffList[i];
				wrap.hide();

				// Every slot must carry a TweenAlpha, because the result is used without a null
				// check.
				TweenAlpha tween = wrap.gameObject.GetComponent<TweenAlpha>();

				tween.ResetToBeginning();
				tween.enabled = false;
			}
		}

		/// <summary>
		/// 更新角色buff
		/// </summary>
		public void updateRoleBuff()
		{
			// Snapshots the ids of the currently visible buffs, resets the slots, then refills
			// them in the order of the buff dictionary.
			if (m_tempBuffList == null)
			{
				m_tempBuffList = new List<int>();
			}
			else
			{
				m_tempBuffList.Clear();
			}

			ButtonHookWrapper wrap = null;

			int slotCount = this.m_buffList.Count;

			for (int i = 0; i < slotCount; i++)
			{
				wrap = this.m_buffList[i];

				if (!wrap.visible)
				{
					continue;
				}

				ClientBuffInfo info = (ClientBuffInfo) wrap.getParam();

				if (null == info)
				{
					continue;
				}

				m_tempBuffList.Add(info.buffid);
			}

			// The BAG_MEDIATOR mediator must be registered; its window visibility decides whether
			// new buffs are queued for the gain effect.
			BagMediator curMed = ApplicationFacade.getInstance().RetrieveMediator("BAG_MEDIATOR") as BagMediator;
			bool hasShow = curMed.isWindowVisibled();
			this.resetBuff();

			Dictionary<int, ClientBuffInfo> roleBuffList = AppCC.instance.myPlayerController.getBuffList();

			int curSlot = 0;
			foreach (ClientBuffInfo buff in roleBuffList.Values)
			{
				BuffConfigData buffData = ConfigDataManagerCenter.getInstance().getData(CONFIG_BUFF, buff.buffid) as BuffConfigData;

				// Hidden-type buffs take no slot, so curSlot counts only shown buffs, and their
				// number must not exceed m_buffList.Count.
				if (buffData.getBuffType() == BUFF_TYPE_HIDDEN)
				{
					continue;
				}
				

				wrap = this.m_buffList[curSlot];

				this.setBuffDetails(buff, wrap);
				wrap.show();

				//如果已经显示则去控制闪光

				if (!m_tempBuffList.Contains(buff.buffid) && hasShow)
				{
					m_newBuffSlotList.Add(curSlot);
				}

				curSlot++;
			}

			this.updateRuleBuffFlash();
		}

		public void tryPlayGetBuffAnimation()
		{
			if (m_newBuffSlotList.Count == 0)
			{
				return;
			}

			// Plays the effect at the same index as each queued slot, then clears the queue so
			// each effect plays once.
			foreach (int slot in m_newBuffSlotList)
			{
				UIEffectHookWrapper wrap = m_buffAnimationList[slot];
				wrap.play(string.Empty,null, false, 0f);
			}

			m_newBuffSlotList.Clear();
		}

		/// <summary>
		/// 更新buff的要不要显示闪光
		/// </summary>
		public void updateRuleBuffFlash()
		{
			ButtonHookWrapper wrap = null;
			int slotCount = this.m_buffList.Count;

			for (int i = 0; i < slotCount; i++)
			{
				wrap = this.m_buffList[i];

				if (!wrap.visible)
				{
					continue;
				}

				ClientBuffInfo contain = (ClientBuffInfo) wrap.getParam();

				if (null == contain)
				{
					continue;
				}

				// Slots whose buff the player no longer has are skipped and keep their tween
				// state.
				ClientBuffInfo buffData = AppCC.instance.myPlayerController.getBuff(contain.buffid);

				if (null == buffData)
				{
					continue;
				}

				BuffConfigData data = ConfigDataManagerCenter.getInstance().getData(CONFIG_BUFF, buffData.buffid) as BuffConfigData;

				int flashCD = data.getFlashCD();

				TweenAlpha tween = wrap.gameObject.GetComponent<TweenAlpha>();
				tween.ResetToBeginning();

				// Flashes when cdendtime is at or below the config flash CD and is not -1.
				// Example: flashCD 10 and cdendtime 5 start the tween; otherwise an enabled tween
				// is stopped and rewound.
				if (buffData.cdendtime <= flashCD && buffData.cdendtime != -1 && !tween.enabled)
				{
					tween.ResetToBeginning();
					tween.PlayForward();
				}
				else if(tween.enabled)
				{
					tween.enabled = false;
					tween.ResetToBeginning();
				}

			}
		}

		private void setBuffDetails(ClientBuffInfo buffinfo, ButtonHookWrapper wrapper)
		{
			// The icon sprite name is the buff id as a string in the buff atlas; the param keeps
			// the info for clicks and refreshes.
			wrapper.setHookData(ResourcePath.BUFF_ICON_ATLAS, buffinfo.buffid.ToString(), BUFF_ICON_SPRITE_LAYER);
			wrapper.setParam(buffinfo);
		}
		#endregion


	    public void reset()
		{
			// Unregisters this view from GlobalTimer's local listeners.
			GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
		}
		
		public void judgeAwardVip()
		{
			// The VIP notice mirrors hasVipAward on every call.
			bool canAward = AppCC.instance.uiController.hasVipAward();

			if (canAward)
			{
				m_vipBtn.m_noticeSP.show();
			}
			else
			{
				m_vipBtn.m_noticeSP.hide();
			}
		}
		
		public void updateEnergyCD()
		{
			// The countdown text is blank when energy is at or above the level's maximum, or when
			// the energy CD is missing or zero.
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = roleData.getLevel();
			int energyRec = roleData.getEnergy();

			RoleLevelConfigData levelData = ConfigDataManagerCenter.getInstance().getData(
				CONFIG_ROLE_LEVEL, level) as RoleLevelConfigData;
			int maxEnergy = levelData.getMaxEnergy();

			if (energyRec >= maxEnergy)
			{
				m_energyTxt.m_content.text = string.Empty;
				return;
			}

			ClientCDInfo info = AppCC.instance.myPlayerController.getCDInfo(CD_ENERGY);

			int curtime = 0;
			if (info != null)
			{
				curtime = info.lefttime;
			}

			if (curtime == 0)
			{
				m_energyTxt.m_content.text = string.Empty;
				return;
			}

			m_energyTxt.m_content.text = GameFunction.getCountDownWithoutHourStr(curtime, false);
		}
		
		public void updateDetails()	
		{
			RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
			int level = roleData.getLevel();

			RoleLevelConfigData levelData =
				ConfigDataManagerCenter.getInstance().getData(CONFIG_ROLE_LEVEL, level) as RoleLevelConfigData;

			int vipLevel = roleData.getVipLevel();

			int energyRec = roleData.getEnergy();
			int maxEnergy = levelData.getMaxEnergy();
			// Shown as current/max, for example "30/100".
			m_energyTxt.m_label.text = StringUtils.combine(energyRec.ToString(), "/", maxEnergy.ToString());

			int power = roleData.getPKPower();

			m_powerNumberWrapper.setNum(power, power, 0f, 0f, null, null, false);

			m_nameLvTxt.m_label.text = roleData.getLevel().ToString();

			string coinStr = GameFunction.formatNumberText(roleData.getCoin());
			m_coinTxt.m_label.text = coinStr;

			string goldStr = GameFunction.formatNumberText(roleData.getGold());
			m_goldTxt.m_label.text = goldStr;

			// The number is rewritten only when the level changed or on the first call after
			// onInitWrapper seeded -1.
			int oldVipLevel = (int)m_vipHook.getParam();  
			
			if (vipLevel != oldVipLevel||oldVipLevel<0)
			{
				m_vipHook.setNum(vipLevel,vipLevel,0f,0f,null,null,false);
				m_vipHook.setParam(vipLevel);
			}
		}

		
	}
}
