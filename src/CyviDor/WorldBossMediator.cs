/*
 * Runs the world boss activity window. It turns activity, countdown, boss-progress, revive and
 * fight-info notifications into view updates, battle lock and unlock calls, and global state
 * flags. Entry starts with TRY_ENTER_WORLD_BOSS_COPY, which stores the activity id and asks to
 * join when the activity is running. The scene then registers itself through
 * DO_INIT_WORLD_BOSS_COPY, so the mediator can start its CG and skip triggers; each trigger's end
 * callback reports the player's new position to the server. State changes flow through
 * setActivityState into updateActivityState, and countdown values flow through setActivityCD into
 * updateActivityCD. Hiding the window resets the per-visit fields and clears the global flags set
 * here.
 */
using System;
using System.Collections.Generic;
using com.bridano.v2.activity;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.copy;
using com.bridano.v2.scene;


namespace CyviDor
{

	public class WorldBossMediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener
	{

		/// <summary>
		/// Fetched in doInitUIs and set to null in doDestroyWindowInner.
		/// </summary>
		private WorldBossView m_view;

		/// <summary>
		/// Supplied by the scene in the DO_INIT_WORLD_BOSS_COPY branch, and set to null again by
		/// goBack and doHideWindowInner.
		/// </summary>
		private WorldBossScene m_scene;

		/// <summary>
		/// Looked up from mailController by activity id. Most handlers return early while it is
		/// null, so activity and revive notifications are ignored until an activity has been joined
		/// or the window has been shown.
		/// </summary>
		private ClientActivityInfo m_activityInfo;

		/// <summary>
		/// None means no state has been seen yet. setActivityState relies on this so that a first
		/// End does not open the result window.
		/// </summary>
		private kActivityState m_currentActivityState = kActivityState.enmActivityState_None;
		/// <summary>
		/// The last countdown value passed to setActivityCD, which uses it to skip repeated values;
		/// reset to 0 on hide.
		/// </summary>
		private int m_currentActivityCD = 0;
		/// <summary>
		/// Stays -1 until a running activity is entered. doHideWindowInner does not reset it, so
		/// showing the window again looks up the same activity.
		/// </summary>
		private int m_actid = -1;

		/// <summary>
		/// Revive count taken from TEAM_COPY_REVIVE_NOTI and passed to the view as the revive cost.
		/// It is reset to 0 whenever the activity is in End, Ready or PreFinish.
		/// </summary>
		private int m_reviveCount;

		/// <summary>
		/// Host AI mode captured when an Enable or Disable status arrives, and sent back out as the
		/// auto-fight state when Fighting resumes.
		/// </summary>
		private bool m_bCacheHostAIEnable;

		/// <summary>
		/// The latest stage reported by an Enable or Disable status.
		/// </summary>
		private int m_currentProgress = 0;
		/// <summary>
		/// The stage the player's position has been moved to. It lags m_currentProgress when a
		/// progress change arrived while the player was dead.
		/// </summary>
		private int m_stayProgress = 0;
		/// <summary>
		/// The last Enable, Disable or Fighting status. TEAM_COPY_REVIVE_END checks it to decide
		/// whether to catch up the player's stage.
		/// </summary>
		private kBossCopyProgressStatus m_lastStatus;
		/// <summary>
		/// Local countdown shown during Enable or Disable. updateActivityCD lowers it by one per
		/// call and never lets it go below 0.
		/// </summary>
		private int m_tempLeftTime = 0;

		/// <summary>
		/// Integer form of the last progress status; -1 means no progress notification has arrived
		/// since the window was last hidden.
		/// </summary>
		private int m_worldBossStatus = -1;

		public WorldBossMediator() : base(WindowMediatorNameDefine.WORLD_BOSS_MEDIATOR, "WorldBossPF", UIWidget.Pivot.Center, -1)
		{
		}


		/// <summary>
		/// Caches the view component and initialises it before any handler uses m_view.
		/// </summary>
		protected override void doInitUIs(GameObject view)
		{
			m_view = view.GetComponent<WorldBossView>();
			m_view.init();
		}

		/// <summary>
		/// Only the notification names added here reach handleNotificationInner.
		/// </summary>
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add(ApplicationNotificationCenter.TRY_ENTER_WORLD_BOSS_COPY);
			listInnerNotifies.Add(ApplicationNotificationCenter.DO_INIT_WORLD_BOSS_COPY);
			listInnerNotifies.Add(ApplicationNotificationCenter.PROCESS_END_WORLD_BOSS_COPY);


			listInnerNotifies.Add(ApplicationNotificationCenter.ACITIVITY_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.ACTIVITY_PREPER_COUNT_DOWN);
			listInnerNotifies.Add(ApplicationNotificationCenter.ACTIVITY_PREPER_COUNT_DOWN_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.ACTIVITY_RUN_COUNT_DOWN);
			listInnerNotifies.Add(ApplicationNotificationCenter.ACTIVITY_RUN_COUNT_DOWN_END);

			listInnerNotifies.Add(ApplicationNotificationCenter.BOSS_COPY_PROGRESS_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.BOSS_COPY_ENTER_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.LEAVE_ACITIVITY_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.EXIT_ACTIVITY_COPY);
			listInnerNotifies.Add(ApplicationNotificationCenter.TEAM_COPY_REVIVE_COUNTDOWN);
			listInnerNotifies.Add(ApplicationNotificationCenter.TEAM_COPY_REVIVE_END);
			listInnerNotifies.Add(ApplicationNotificationCenter.BATTLE_FIGHT_INFO_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.MY_FIGHT_INFO_NOTI);
			listInnerNotifies.Add(ApplicationNotificationCenter.EXIT_WORLD_BOSS);
			listInnerNotifies.Add(ApplicationNotificationCenter.TEAM_COPY_REVIVE_NOTI);
		}

		/// <summary>
		/// Dispatches on the notification name. Most branches return early when m_activityInfo is
		/// null or the window is hidden, so the view is only touched while it is visible.
		/// </summary>
		protected override void handleNotificationInner(INotification notification)
		{
			if (notification.Name.Equals(ApplicationNotificationCenter.TRY_ENTER_WORLD_BOSS_COPY))
			{
				// The body may arrive as a string or a boxed int. int.Parse throws on a
				// non-numeric string, and the cast throws on any other type.
				int activity_id = 0;
				if (notification.Body is string)
				{
					activity_id = int.Parse((string)notification.Body);
				}
				else
				{
					activity_id = (int)notification.Body;
				}
				ClientActivityInfo info = ApplicationControllerCenter.getInstance().mailController.getActivity(activity_id);
				if (info == null)
				{
					return;
				}

				// A Ready activity only shows a prompt. Run stores the id and asks to join. Any
				// other state is ignored.
				if (info.state == (int)kActivityState.enmActivityState_Ready)
				{
					string content = LanguageConfig.instance.getCommonString(2265);
					AppCC.instance.promptController.showPromptGuideBox(content, true);
				}
				else if (info.state == (int)kActivityState.enmActivityState_Run)
				{
					m_actid = activity_id;
					m_activityInfo = ApplicationControllerCenter.getInstance().mailController.getActivity(activity_id);
					if (m_activityInfo != null)
					{
						m_currentActivityState = (kActivityState)m_activityInfo.state;
						ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.JOIN_ACITIVITY_DO, new KeyValueVO(m_activityInfo.activityid, 0));
					}
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.DO_INIT_WORLD_BOSS_COPY))
			{
				// The scene sends itself from onInit. Wiring both callbacks lets the end of every
				// CG or skip trigger report the player's new position.
				m_scene = notification.Body as WorldBossScene;
				m_scene.cgTriggerEndCallback = onCgTriggerEnd;
				m_scene.skipTriggerEndCallback = onSkipTriggerEnd;
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.EXIT_WORLD_BOSS))
			{
				// EXIT_WORLD_BOSS acts only while the window is visible, whereas
				// PROCESS_END_WORLD_BOSS_COPY goes back unconditionally.
				if (!isWindowVisibled())
				{
					return;
				}
				goBack();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.MY_FIGHT_INFO_NOTI))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				m_view.updateSelfRank();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.BATTLE_FIGHT_INFO_NOTI))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				m_view.updateRankList();
				// While the activity runs, the remaining time from the battle fight info
				// overwrites remaintime and is stored back through addActivity. The next
				// ACTIVITY_RUN_COUNT_DOWN then shows the server's value. Nothing is copied when
				// left_time is not specified.
				if (m_activityInfo != null && m_activityInfo.state == (int)kActivityState.enmActivityState_Run)
				{
					var info = AppCC.instance.teamController.getBattleFightInfo();
					if (info != null && info.left_timeSpecified)
					{
						m_activityInfo.remaintime = info.left_time;
						AppCC.instance.mailController.addActivity(m_activityInfo);
					}
				}
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.PROCESS_END_WORLD_BOSS_COPY))
			{
				goBack();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.ACITIVITY_NOTI))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				// The revive count is reset before the visibility check, so it also resets while
				// the window is hidden.
				if (m_activityInfo.state == (int)kActivityState.enmActivityState_End || m_activityInfo.state == (int)kActivityState.enmActivityState_Ready || m_activityInfo.state == (int)kActivityState.PreFinish)
				{
					m_reviveCount = 0;
				}

				if (!isWindowVisibled())
				{
					return;
				}

				// Ending the activity clears the battle revive cooldown before the view and state
				// are refreshed.
				if (m_activityInfo.state == (int)kActivityState.enmActivityState_End)
				{
					ApplicationControllerCenter.getInstance().battleApplicationController().setBattleReviveCDTime(0, 0);
				}
				m_view.setRevieCost (m_reviveCount);
				setActivityState((kActivityState)m_activityInfo.state);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.ACTIVITY_PREPER_COUNT_DOWN))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				// The body is cast to int. Countdown notifications for any other activity are
				// dropped.
				if (m_activityInfo.activityid != (int)notification.Body)
				{
					return;
				}
				if (!isWindowVisibled())
				{
					return;
				}
				// The preparation countdown reads the countdown field, while the run countdown
				// below reads remaintime.
				setActivityCD(m_activityInfo.countdown);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.ACTIVITY_PREPER_COUNT_DOWN_END))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				if (m_activityInfo.activityid != (int)notification.Body)
				{
					return;
				}
				if (!isWindowVisibled())
				{
					return;
				}
				setActivityCD(m_activityInfo.countdown);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.ACTIVITY_RUN_COUNT_DOWN))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				if (m_activityInfo.activityid != (int)notification.Body)
				{
					return;
				}
				if (!isWindowVisibled())
				{
					return;
				}
				setActivityCD(m_activityInfo.remaintime);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.ACTIVITY_RUN_COUNT_DOWN_END))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				if (m_activityInfo.activityid != (int)notification.Body)
				{
					return;
				}
				if (!isWindowVisibled())
				{
					return;
				}
				// The end of the run countdown forces 0. If 0 is already shown, setActivityCD does
				// nothing.
				setActivityCD(0);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.BOSS_COPY_PROGRESS_NOTI))
			{
				if (!isWindowVisibled())
				{
					return;
				}
				if (m_activityInfo == null)
				{
					return;
				}
				MessageBossCopyProgressNoti progressNoti = notification.Body as MessageBossCopyProgressNoti;
				// Progress for a different activity is ignored.
				if((progressNoti!=null)&&(m_activityInfo.activityid==progressNoti.activityid))
					onProgressStatusChange(progressNoti.status, progressNoti.progress, progressNoti.leftTime);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.BOSS_COPY_ENTER_NOTI))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				MessageBossCopyEnterNoti enterNoti = notification.Body as MessageBossCopyEnterNoti;
				// Asks the server to enter the scene named in the enter notification.
				if(enterNoti!=null)
					SendNotification(ApplicationNotificationCenter.REQ_SERVER_ENTER_SCENE_DO, enterNoti.sceneid);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.LEAVE_ACITIVITY_END))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				// Returns to the last scene and resumes battle without closing the battle or
				// leaving the activity again, as goBack would.
				goBackInner();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.EXIT_ACTIVITY_COPY))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				goBack();
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.TEAM_COPY_REVIVE_NOTI))
			{
				MessageTeamCopyReviveNoti reviveNoti = notification.Body as MessageTeamCopyReviveNoti;
				// A positive cd marks the player dead in the world boss and kills the local
				// player. reason > 0 selects the true/true flags for killPlayer, and anything else
				// selects false/false.
				if (reviveNoti.cd > 0)
				{
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS, true);
					if(reviveNoti.reason>0)
						AppCC.instance.battleApplicationController().killPlayer(GameCommonInfo.MY_UID, true, true);
					else
						AppCC.instance.battleApplicationController().killPlayer(GameCommonInfo.MY_UID, false, false);
				}
				// Stored even when hidden or without an activity, so the cost shown on the next
				// show is current.
				m_reviveCount = reviveNoti.revivetimes;
				if (m_activityInfo == null)
				{
					return;
				}
				if (!isWindowVisibled())
				{
					return;
				}
				m_view.setRevieCost(reviveNoti.revivetimes);
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.TEAM_COPY_REVIVE_COUNTDOWN))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				if (!isWindowVisibled())
				{
					return;
				}
				float leftTime = (float)notification.Body;

				m_view.switchReviveVisible(true);
				// Rounds up, so 2.1 seconds left shows as 3 and the label never reads 0 while time
				// remains.
				int totalSec = Mathf.CeilToInt(leftTime);
				m_view.setReviveLabel(LanguageConfig.instance.getCommonString(874, totalSec));
			}
			else if (notification.Name.Equals(ApplicationNotificationCenter.TEAM_COPY_REVIVE_END))
			{
				if (m_activityInfo == null)
				{
					return;
				}
				if (!isWindowVisibled())
				{
					return;
				}
				m_view.switchReviveVisible(false);

				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS, false);

				// Catches up a player who was dead when the stage advanced. Example: stage 1 is
				// current, and Enable for stage 2 arrives while the player is dead, so
				// m_stayProgress stays 1. On revive during Fighting, it becomes 2 and the stage 2
				// skip trigger runs.
				if (m_currentProgress != m_stayProgress && m_lastStatus == kBossCopyProgressStatus.kBossCopyProgressStatus_Fighting)
				{
					m_stayProgress = m_currentProgress;
					m_scene.doSkipTrigger(m_currentProgress);
				}
			}
		}

		/// <summary>
		/// Sends a direct-move sync with the player's position scaled by 1000 to integers via
		/// CeilToInt. Stage 1 adds an offset from rangeInt(-2000, 2000) to x and z, stage 2 from
		/// rangeInt(-1200, 1200), and other stages add none. Example: x = 10.5 at stage 3 gives
		/// dest_x 10500.
		/// </summary>
		protected void tellServerMyNewPosition(int currentProgress)
		{
			var move = new EntityMove();
			move.entity_id = GameCommonInfo.MY_UID;
			move.move_type = ProtoCommandDef.Player_Move_Directly;
			Vector3 pos = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getPosition3();
			if (currentProgress == 1)
			{
				move.dest_x = Mathf.CeilToInt(pos.x * 1000 + UtilityFunction.rangeInt(-2000, 2000));
				move.dest_y = Mathf.CeilToInt(pos.y * 1000);
				move.dest_z = Mathf.CeilToInt(pos.z * 1000 + UtilityFunction.rangeInt(-2000, 2000));
			}
			else if (currentProgress == 2)
			{
				move.dest_x = Mathf.CeilToInt(pos.x * 1000 + UtilityFunction.rangeInt(-1200, 1200));
				move.dest_y = Mathf.CeilToInt(pos.y * 1000);
				move.dest_z = Mathf.CeilToInt(pos.z * 1000 + UtilityFunction.rangeInt(-1200, 1200));
			}
			else
			{
				move.dest_x = Mathf.CeilToInt(pos.x * 1000);
				move.dest_y = Mathf.CeilToInt(pos.y * 1000);
				move.dest_z = Mathf.CeilToInt(pos.z * 1000);
			}
			move.framecount = GlobalTimer.frameCount;
			move.random = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter().getPlayerDataMediator().getRandomIndex();
			move.keycode = 1001;
			ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.SYNC_PLAYER_MOVE, move);
		}

		/// <summary>
		/// param is the trigger index passed back by the scene. Stage 0 or a negative index sends
		/// no position. A null param would make the cast throw.
		/// </summary>
		public void onCgTriggerEnd(object param)
		{
			if ((int)param > 0)
			{
				int currentProgress = (int)param;
				tellServerMyNewPosition(currentProgress);
			}
		}

		/// <summary>
		/// Same as onCgTriggerEnd, but reached after a skip trigger.
		/// </summary>
		public void onSkipTriggerEnd(object param)
		{
			if ((int)param > 0)
			{
				int currentProgress = (int)param;
				tellServerMyNewPosition(currentProgress);
			}
		}

		/// <summary>
		/// Empties the rank list and requests fight info, which returns as BATTLE_FIGHT_INFO_NOTI
		/// and refills it.
		/// </summary>
		protected override void doPrepareWindow()
		{
			base.doPrepareWindow();

			m_view.clearRankList();
			SendNotification(ApplicationNotificationCenter.GET_BATTLE_FIGHT_INFO_DO);
		}

		protected override void doShowWindowInner()
		{
			base.doShowWindowInner();

			// Switches monster HP to the server-synced mode; doHideWindowInner turns it off again.
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SERVER_SYNC_MONSTER_HP_MODE, true);
			m_view.setRevieCost(m_reviveCount);

			// Reloads the activity by the stored id, because doHideWindowInner nulls
			// m_activityInfo.
			m_activityInfo = ApplicationControllerCenter.getInstance().mailController.getActivity(m_actid);
			if (m_activityInfo != null)
			{
				// The state is assigned first, so setActivityState sees no change and cannot open
				// the result window on show. The first-show handling is left to
				// updateActivityState(true) below.
				m_currentActivityState = (kActivityState)m_activityInfo.state;
				if (m_activityInfo.state == (int)kActivityState.enmActivityState_End)
				{
					ApplicationControllerCenter.getInstance().battleApplicationController().setBattleReviveCDTime(0, 0);
				}

				setActivityState((kActivityState)m_activityInfo.state);
			}
			// Enables keys and turns AI off. updateActivityState(true) then locks controls again
			// in every state except Run and PreFinish.
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
			ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);

			updateActivityState(true);

			// Reports that loading finished, sending the team id.
			SendNotification("TELL_SERVER_ENTER_LOAD_FINISH_DO", ApplicationControllerCenter.getInstance().teamController.getMyTeamID());
		}

		/// <summary>
		/// Opens the result window only on a real transition into End from a known state. Then, if
		/// the state changed, it refreshes the battle state with bFirst false.
		/// </summary>
		protected void setActivityState(kActivityState newState)
		{
			//战斗奖励界面
		 	if (newState == kActivityState.enmActivityState_End 
				&& m_currentActivityState != kActivityState.enmActivityState_End
				&& m_currentActivityState != kActivityState.enmActivityState_None)
			{
				GameFunction.showMediator(WindowMediatorNameDefine.WORLD_BOSS_RESULT_MEDIATOR);
			}
			if (m_currentActivityState == newState)
			{
				return;
			}

			m_currentActivityState = newState;
			updateActivityState(false);
		}

		/// <summary>
		/// bFirst is true only from doShowWindowInner. Ready locks only on first show. Run starts
		/// the battle. End on a transition resets the fighter and the scene's reset trigger and
		/// stops the battle, but on first show only locks. PreFinish changes nothing.
		/// </summary>
		protected void updateActivityState(bool bFirst)
		{
			if (m_currentActivityState == kActivityState.PreFinish)
			{
				return;
			}
			else if (m_currentActivityState == kActivityState.enmActivityState_Ready)
			{
				if (bFirst)
				{
					doLockBattle();
				}
			}
			else if (m_currentActivityState == kActivityState.enmActivityState_Run)
			{
				doStartBattle();
			}
			else if (m_currentActivityState == kActivityState.enmActivityState_End)
			{
				if (!bFirst)
				{
					//再来一次
					if (m_scene != null)
					{
						ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter().resetStates();
						m_scene.doResetTrigger();
					}
					doStopBattle();
				}
				else
				{
					doLockBattle();
				}

				m_view.setStateLabel(LanguageConfig.instance.getCommonString(1857), -1);

				// Clears every player's key state so no held input carries past the end.
				var players = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();
				if (players != null && players.Count > 0)
				{
					for (int i = 0, imax = players.Count; i < imax; i++)
					{
						var rolePlayer = players[i];
						if (rolePlayer != null)
						{
							rolePlayer.getFighter().resetKeyState();
						}
					}
				}
				ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE, true);
				SendNotification("HIDE_BATTLE_BOSS_HP_BAR");
			}
			else
			{
				// Reached for None or any other unlisted state: lock and show the default label.
				doLockBattle();
                m_view.setStateLabel(LanguageConfig.instance.getCommonString(1857), -1);
            }
		}

		/// <summary>
		/// Repeated values are dropped, so the Enable/Disable countdown in updateActivityCD ticks
		/// once per changed value.
		/// </summary>
		protected void setActivityCD(int cdTime)
		{
			if (m_currentActivityCD == cdTime)
			{
				return;
			}

			m_currentActivityCD = cdTime;

			updateActivityCD();
		}

		protected void updateActivityCD()
		{
			if (m_currentActivityState == kActivityState.enmActivityState_Ready)
			{
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE, true);
				SendNotification("HIDE_BATTLE_BOSS_HP_BAR");
				m_view.setStateLabel(LanguageConfig.instance.getCommonString(1859), m_currentActivityCD);
			}
			else if (m_currentActivityState == kActivityState.PreFinish)
			{
				m_view.setStateLabel(LanguageConfig.instance.getCommonString(1871), m_currentActivityCD);
			}
			else if (m_currentActivityState == kActivityState.enmActivityState_Run)
			{
				// While fighting, the label shows the activity countdown. While waiting through a
				// CG or skip, it shows m_tempLeftTime instead. Example: 5 followed by three
				// changed countdown values gives 4, 3, 2, and it stops at 0.
				if (m_worldBossStatus == (int)kBossCopyProgressStatus.kBossCopyProgressStatus_Fighting)
				{
					m_view.setStateLabel(LanguageConfig.instance.getCommonString(1860), m_currentActivityCD);
				}
				else if (m_worldBossStatus == (int)kBossCopyProgressStatus.Disable || m_worldBossStatus == (int)kBossCopyProgressStatus.Enable)
				{
					--m_tempLeftTime;
					if (m_tempLeftTime < 0)
					{
						m_tempLeftTime = 0;
					}
					m_view.setStateLabel(LanguageConfig.instance.getCommonString(1863), m_tempLeftTime);
				}
			}
		}

		/// <summary>
		/// Registers this mediator as the revive button's listener; removeEvent undoes it.
		/// </summary>
		protected override void addEvent()
		{
			m_view.reviveButton.addListener(this);
		}

		protected override void removeEvent()
		{
			m_view.reviveButton.removeListener(this);

		}


		/// <summary>
		/// Resets the per-visit progress and state fields and clears each global flag this class
		/// sets. m_actid and m_reviveCount are kept.
		/// </summary>
		protected override void doHideWindowInner()
		{
			m_currentProgress = 0;
			m_stayProgress = 0;
			m_worldBossStatus = -1;

			m_activityInfo = null;
			m_currentActivityCD = 0;
			m_currentActivityState = kActivityState.enmActivityState_None;

			SendNotification("UNLOCK_BATTLE_UI_NOW");
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.ACTIVITY_BATTLE_NOW, false);
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE, false);
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.AUTO_FIGHT_BTN_KEEP_HIDE, false);
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS, false);
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SERVER_SYNC_MONSTER_HP_MODE, false);
			m_bCacheHostAIEnable = false;
			m_scene = null;
		}

		protected override void doDestroyWindowInner()
		{
			base.doDestroyWindowInner();
			m_scene = null;
			m_view = null;
		}

		/// <summary>
		/// Locks controls even as the battle starts; onProgressStatusChange unlocks them when the
		/// Fighting status arrives.
		/// </summary>
		protected void doStartBattle()
		{
			m_view.setInBattle();

			doLockBattle();

			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.ACTIVITY_BATTLE_NOW, true);

			IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			if (player != null)
			{
				player.updateHeaderStructure();
				player.playBehavior(PlayerBehaviorDefine.IDLE);
			}
		}

		/// <summary>
		/// Stops any camera shake and turns host AI off before leaving the battle view and locking
		/// controls.
		/// </summary>
		protected void doStopBattle()
		{

			CameraBase cameraBase = Camera.main != null ? Camera.main.GetComponent<CameraBase>() : null;
			if (cameraBase != null)
			{
				cameraBase.stopShake();
			}

			ApplicationControllerCenter.getInstance().aiApplicationController().switchHostAI(false, false, true);


			m_view.setOutOfBattle();

			doLockBattle();
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.ACTIVITY_BATTLE_NOW, false);

			IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
			if (player != null)
			{
				player.updateHeaderStructure();
				player.playBehavior(PlayerBehaviorDefine.IDLE);
			}
		}

		/// <summary>
		/// Unlocks before exiting, so controls and AI are not left disabled after the battle.
		/// </summary>
		protected void doCloseBattle()
		{
			doUnlockBattle();
			ApplicationControllerCenter.getInstance().battleApplicationController().exitBattle();
		}
		/// <summary>
		/// Lock and unlock are exact opposites: UI lock notification, key control, and AI on or
		/// off.
		/// </summary>
		protected void doLockBattle()
		{
			SendNotification("LOCK_BATTLE_UI_NOW");
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().disableKeyControl();
			ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(false);

		}

		protected void doUnlockBattle()
		{
			SendNotification("UNLOCK_BATTLE_UI_NOW");
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().enableKeyControl();
			ApplicationControllerCenter.getInstance().aiApplicationController().switchAI(true);
		}

		/// <summary>
		/// Enable locks the player and plays the CG for the stage. Disable locks and plays the skip
		/// trigger, but only for a living player. Fighting unlocks, restores the HP bar, controls
		/// and cached auto-fight state, catches up a lagging stage, and creates AI for every other
		/// player.
		/// </summary>
		protected void onProgressStatusChange(kBossCopyProgressStatus status, int progress, int leftTime)
		{
			m_worldBossStatus = (int)status;
			switch (status)
			{
				case kBossCopyProgressStatus.Enable:
				{
					m_lastStatus = status;
					m_bCacheHostAIEnable = ApplicationControllerCenter.getInstance().myPlayerApplicationController().isHostAIMode();

					doLockBattle();
					m_currentProgress = progress;
					// The CG runs even for a dead player, but m_stayProgress only moves when
					// alive, so a dead player is caught up later.
					m_scene.doCGTrigger(progress);
					
					if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS))
					{
						m_stayProgress = progress;
					}
					if (m_view != null)
					{
						m_view.switchProgressStateVisible(true);
						m_view.setProgressStateLabel("CGWait");

						m_tempLeftTime = leftTime;
						m_view.setStateLabel(LanguageConfig.instance.getCommonString(1863), leftTime);
					}

					var rolePlayers = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();
					if (rolePlayers != null && rolePlayers.Count > 0)
					{
						for (int i = 0, imax = rolePlayers.Count; i < imax; i++)
						{
							var rolePlayer = rolePlayers[i];
							if (rolePlayer != null)
							{
								rolePlayer.getFighter().resetKeyState();
							}
						}
					}

					ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE, true);
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.AUTO_FIGHT_BTN_KEEP_HIDE, true);
					SendNotification("HIDE_BATTLE_BOSS_HP_BAR");
					SendNotification("HIDE_BATTLE_CONTROL_RELATED");
				}
					break;
				case kBossCopyProgressStatus.Disable:
				{
					m_lastStatus = status;
					m_bCacheHostAIEnable = ApplicationControllerCenter.getInstance().myPlayerApplicationController().isHostAIMode();

					doLockBattle();
					m_currentProgress = progress;

					if (!GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS))
					{
						m_stayProgress = progress;
						m_scene.doSkipTrigger(progress);
					}
					if (m_view != null)
					{
						m_view.switchProgressStateVisible(true);
						m_view.setProgressStateLabel("Wait");
						m_tempLeftTime = leftTime;
						m_view.setStateLabel(LanguageConfig.instance.getCommonString(1863), leftTime);
					}

					ApplicationControllerCenter.getInstance().myPlayerApplicationController().resetKeyState();

					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE, true);
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.AUTO_FIGHT_BTN_KEEP_HIDE, true);
					SendNotification("HIDE_BATTLE_BOSS_HP_BAR");
					SendNotification("HIDE_BATTLE_CONTROL_RELATED");
				}
					break;
				case kBossCopyProgressStatus.kBossCopyProgressStatus_Fighting:
				{
					m_lastStatus = status;
					doUnlockBattle();

					if (m_view != null)
					{
						m_view.switchProgressStateVisible(true);
						m_view.setProgressStateLabel("Fighting");
					}

					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.MONSTER_HP_BAR_KEEP_HIDE, false);
					GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.AUTO_FIGHT_BTN_KEEP_HIDE, false);
					SendNotification("SHOW_BATTLE_BOSS_HP_BAR");
					SendNotification("SHOW_BATTLE_CONTROL_RELATED");
					// Restores the auto-fight mode captured when the previous Enable or Disable
					// arrived.
					SendNotification("SET_BATTLE_AUTO_FIGHT_STATE", m_bCacheHostAIEnable);

                    if (m_currentProgress != m_stayProgress && !GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.PLAYER_DEAD_STATE_IN_WORLDBOSS))
					{
						m_stayProgress = m_currentProgress;
						m_scene.doSkipTrigger(m_currentProgress);
						}

					var rolePlayers = ApplicationControllerCenter.getInstance().battleApplicationController().getAllPlayer();
					if (rolePlayers != null && rolePlayers.Count > 0) 
					{
						for (int i = 0, imax = rolePlayers.Count; i < imax; i++) 
						{
							var rolePlayer = rolePlayers[i];
							if (rolePlayer != null) 
							{
								// AI is created for every other player's fighter, never for the
								// local player.
								if(rolePlayer.getRoleData().uniqueID != GameCommonInfo.MY_UID)
									ApplicationControllerCenter.getInstance().aiApplicationController().createAI(rolePlayer.getFighter());
							}
						}
					}
				}
					break;
			}
		}

		/// <summary>
		/// Closes the battle if one is active. With a known activity it asks to leave, and the
		/// LEAVE_ACITIVITY_END branch finishes the return; otherwise it returns to the last scene
		/// directly.
		/// </summary>
		protected void goBack()
		{
			if (ApplicationControllerCenter.getInstance().battleApplicationController().getBattleState() != BattleStateDefine.BattleState.TYPE_OUT_OF_BATTLE)
			{
				doCloseBattle();
				SendNotification("EXIT_BATTLE_COPY_NOTI", ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyId());
			}
			m_scene = null;
			if (m_activityInfo != null)
			{
				SendNotification(ApplicationNotificationCenter.LEAVE_ACITIVITY_DO, new KeyValueVO(m_activityInfo.activityid, 0));
			}
			else
			{
				goBackInner();
			}
		}

		protected void goBackInner()
		{
			SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
			ApplicationControllerCenter.getInstance().battleApplicationController().resumeBattle();
		}

		public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
		{
			// Disables the button at once so repeated clicks don't send repeated revive requests;
			// nothing in this class enables it again.
			if (wrapper.Equals(m_view.reviveButton))
			{
				wrapper.isEnabled = false;
				SendNotification("TEAM_COPY_REVIVE_DO");
			}
		}

		/// <summary>
		/// Double-click and press are required by the listener interface and do nothing here.
		/// </summary>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
		{
		}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
		{
		}
	}
}
