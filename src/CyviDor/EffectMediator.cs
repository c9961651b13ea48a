/*
 * Turns game notifications into player-facing feedback: task prompts, award popups, queued center
 * notices, level-up gating, reconnect day resets, hourly server-time checks and detection reports.
 * HandleNotification dispatches on the notification name, and prompts it opens carry a string tag
 * that comes back through onPromptResponse, which parses the tag and advances the matching queue.
 * The commit-prompt flags, m_levelVO and m_cacheTaskStr work together to hold an OPEN_LEVEL_UP
 * request until a task commit prompt has been answered. Once registered, GlobalTimer calls
 * onGlobalTimerLocal every tick, and that call drives the speaker-notice queue and the delayed
 * NOTICE_UPDATE and TASK_INFO_NOTI sends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	// 飘字	
	internal class EffectMediator : BaseApplicationViewMediator, IPromptEventListener, IPopupEventListener, IGlobalTimerLocalListener
	{
		protected float m_txtFloatSec = 0.5f;
		protected float m_txtCurSec;
		/// <summary>
		/// Holds a commit prompt tag that was set aside while the level-up window was opened.
		/// LEVEL_UP_CLOSE replays it, and CANCEL_SHOW_COMMIT_TASK clears it.
		/// </summary>
		protected string m_cacheTaskStr = string.Empty;
		
		/// <summary>
		/// Extra wait added to every non-zero speaker notice interval in popOneNotice, so an
		/// interval of 5 becomes a 20 second delay.
		/// </summary>
		public static int WAIT_SECS = 15;
		/// <summary>
		/// FIFO queue of single-shot speaker notices; index 0 is the next one to show.
		/// </summary>
		protected List<CenterNoticeVO> m_noticeVOList;
		/// <summary>
		/// Delay for the current queue head, compared against m_counter, which onTimeCount advances
		/// by each tick's deltaTime.
		/// </summary>
		private float m_delaySecs;
		private float m_counter;
		/// <summary>
		/// True while the queue head is being timed, so popOneNotice does not re-arm the timer or
		/// reset the counter mid-wait.
		/// </summary>
		private bool m_bTimeCount = false;
		/// <summary>
		/// Set on the first timer tick, so later registration attempts are skipped once ticks have
		/// started.
		/// </summary>
		private bool m_bRegisterGlobelTimer = false;
		/// <summary>
		/// Countdowns in seconds: at the tick where one reaches zero, NOTICE_UPDATE or
		/// TASK_INFO_NOTI is sent once.
		/// </summary>
		private float m_noticeSecs = 0;
		private float m_taskSecs = 0;
		
		/// <summary>
		/// Static access through the facade; requires this mediator to be registered under
		/// EFFECT_MEDIATOR, otherwise the cast yields null.
		/// </summary>
		public static System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> getOpenBoxAwardList ()
		{
			EffectMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("EFFECT_MEDIATOR") as EffectMediator;
			return mediator.getOpenBoxList ();
		}
		protected List<string> m_floatTextList;
		protected List<KeyValueVO> m_taskTextList;
		protected List<KeyValueVO> m_taskProgressTextList;
		
		/// <summary>
		/// Filled only from system 107 drops in showGetAward. Callers get this same list instance,
		/// so they see later refills.
		/// </summary>
		protected List<com.bridano.v2.character.AttrKeyValue> m_openBoxAwardList;
		
		public EffectMediator() : base("EFFECT_MEDIATOR")
		{
			m_openBoxAwardList = new System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue>();
		}
		
		public System.Collections.Generic.List<com.bridano.v2.character.AttrKeyValue> getOpenBoxList ()
		{
			return m_openBoxAwardList;
		}
			
		protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
		{
			listInnerNotifies.Add("TEXT_UP_FLOAT_EFFECT");
			listInnerNotifies.Add("ITEM_CHANGE_SHOW_NOTI");
			listInnerNotifies.Add("ADD_NOTICE_SHOW");
			listInnerNotifies.Add("ADD_ONE_COMPLETE_TASK_NOTICE");
			listInnerNotifies.Add("ADD_ONE_PROGRESS_COMPLETE_TASK_NOTICE");
			listInnerNotifies.Add("SHOW_COMMIT_TASK_AWARD");
			listInnerNotifies.Add("ENTER_CITY_SUCCESS");
			listInnerNotifies.Add("ENTER_JJC_SCENE_SUCCESS");
			listInnerNotifies.Add("ON_CLICK_DOING_SOME_EVNET");
			listInnerNotifies.Add("TRY_OPEN_LEVEL_UP");
			listInnerNotifies.Add("LEVEL_UP_CLOSE");
			listInnerNotifies.Add("START_SHOW_COMMIT_TASK");
			listInnerNotifies.Add("CANCEL_SHOW_COMMIT_TASK");
			listInnerNotifies.Add("RECORD_START_COMMIT_TASK_STATE");
			listInnerNotifies.Add("NEW_ITEM_GET");
			listInnerNotifies.Add("ON_CLICK_OTHER_PLAYER");
			listInnerNotifies.Add("TASK_PROGRESS_CHANGE");
			listInnerNotifies.Add("DISCONNEST_ONLINE_NOTI");
			listInnerNotifies.Add("BACK_ONLINE_NOTI");
			listInnerNotifies.Add("FT_GOOGLE_PAY_SUCCESS");
			listInnerNotifies.Add("FT_GOOGLE_PAY_FAILED");
			listInnerNotifies.Add("FT_GOOGLE_PAY_CANCEL");
			listInnerNotifies.Add("SDK_COMMON_PAY_SUCCESS");
			listInnerNotifies.Add("SDK_COMMON_PAY_FAILED");
			listInnerNotifies.Add("SDK_COMMON_PAY_CANCEL");
			listInnerNotifies.Add("ITEM_INFO_NOTI");
			listInnerNotifies.Add("OPEN_AWARD_ENERGY");
			listInnerNotifies.Add("SERVER_TIME_NOTI");
			
			listInnerNotifies.Add("WG_CUR_HP_ATTR"); //	武功攻击当前的血量
			listInnerNotifies.Add("WG_MONSTER_ATTR"); // 当前攻击的怪物属性
			listInnerNotifies.Add("WG_HOST_ATTR");
			listInnerNotifies.Add("WG_COPY_TIME");// 副本进行时间
			
			listInnerNotifies.Add("WG_DETECTED"); // 武功攻击中的某一个参数存在异常
			
		}
		
		protected bool m_isShowCommitTaskPrompt;
		
		// 等待提交任务
		protected KeyValueVO m_levelVO;
		
		private STTimer m_startWaitCommitTaskTimer;
		private bool m_isWaitCommitTask;
		/// <summary>
		/// While m_isWaitCommitTask is set, TRY_OPEN_LEVEL_UP is deferred into m_levelVO. The timer
		/// is created once and reused; onStartWaitCommitTaskTimeCount clears the flag.
		/// </summary>
		protected void startWaitCommitTaskTime ()
		{
			m_isWaitCommitTask = true;
			if (m_startWaitCommitTaskTimer == null) {
				m_startWaitCommitTaskTimer = new STTimer (2, new STTimer.EventHandler (onStartWaitCommitTaskTimeCount));
			}
			m_startWaitCommitTaskTimer.Start ();
		}
		/// <summary>
		/// Stops the timer so each start produces a single callback that ends the waiting state.
		/// </summary>
		protected void onStartWaitCommitTaskTimeCount ()
		{
			m_isWaitCommitTask = false;
			m_startWaitCommitTaskTimer.Stop ();
		}
		/// <summary>
		/// Either opens a mediator or sends a notification named by clickValue; any other
		/// clickEvent value is ignored.
		/// </summary>
		private void onClickDoingSomeThing (ClickDoingSomeThingVO vo)
		{
			if (vo.clickEvent == AliveShowConfigData.EVENT_MEDIATOR) {
				GameFunction.showMediator (vo.clickValue, vo.clickParam);
			} else if (vo.clickEvent == AliveShowConfigData.EVENT_NOTIFICATION) {
				SendNotification (vo.clickValue, vo.clickParam);
			}	
		}
		
		/// <summary>
		/// Callback for the popup menu opened in the ON_CLICK_OTHER_PLAYER branch, which passes
		/// this mediator as the listener.
		/// </summary>
		public void onClickPopUpMenu (PopbtnInfo info)
		{
			RoleUtility.processClickNickName (info);
		}
		
		/// <summary>
		/// One name comparison chain; only the first matching branch runs. Several branches return
		/// early, and nothing follows the chain.
		/// </summary>
		public override void HandleNotification(PureMVC.Interfaces.INotification notification)
		{
			if ("TEXT_UP_FLOAT_EFFECT" == notification.Name) {
			} else if (notification.Name.Equals ("ON_CLICK_OTHER_PLAYER")) {
				// The body must be a boxed int; the unboxing cast throws for any other type.
				int instanceID = (int)notification.Body;						
				ApplicationControllerCenter.getInstance ().popUpController.showPopupMenu (1, this, instanceID.ToString(), null);
			} else if (notification.Name.Equals ("NEW_ITEM_GET")) {	
				com.bridano.v2.item.ClientItem item = notification.Body as com.bridano.v2.item.ClientItem;
				ItemConfigData configData = ConfigDataManagerCenter.getItemConfig (item.base_id);
				bool isCloth = false;
				// Items with function type 12 or 15 are never reported as newly usable, even when
				// canUse is true.
				if (configData.getFuncType () == 12 
					|| configData.getFuncType () == 15) {
					isCloth = true;
				}
				if (configData.canUse () && !isCloth) {
					AppCC.instance.uiController.addNewGetCanUseItem (item.base_id);
					SendNotification ("NEW_CAN_USE_ITEM_GET", item.base_id);
				}
			} else if (notification.Name.Equals ("ON_CLICK_DOING_SOME_EVNET")) {
				ClickDoingSomeThingVO vo = (ClickDoingSomeThingVO)notification.Body;
				onClickDoingSomeThing(vo);
			} else if (notification.Name.Equals ("TRY_OPEN_LEVEL_UP")) {
				WipeWindowMediator wipeMediator = ApplicationFacade.getInstance ().RetrieveMediator ("WIPE_MEDIATOR") as WipeWindowMediator;
				// While the wipe window is visible, the level-up request is dropped, not cached.
				if ( wipeMediator.isWindowVisibled() ) {
					return;	
				}
				// Defers the level-up while a commit prompt is pending; the commit response or
				// LEVEL_UP_CLOSE later opens it. Only the latest body is kept.
				if (m_isShowCommitTaskPrompt || m_isWaitCommitTask) {
					m_levelVO = notification.Body as KeyValueVO;
				} else {
					m_levelVO = null;
					SendNotification ("OPEN_LEVEL_UP", notification.Body);	
				}
				
			} else if (notification.Name.Equals ("START_SHOW_COMMIT_TASK")) {
				m_isShowCommitTaskPrompt = true;
			} else if (notification.Name.Equals ("CANCEL_SHOW_COMMIT_TASK")) {
				// Resets every piece of deferral state so that no stale level-up or cached tag is
				// replayed later.
				m_isShowCommitTaskPrompt = false;
				m_isWaitCommitTask = false;
				if (m_startWaitCommitTaskTimer != null) {
					m_startWaitCommitTaskTimer.Stop ();	
				}				
				m_levelVO = null;
				m_cacheTaskStr = string.Empty;
			} else if (notification.Name.Equals ("RECORD_START_COMMIT_TASK_STATE")) {
				startWaitCommitTaskTime ();
			} else if (notification.Name.Equals ("LEVEL_UP_CLOSE")) {
				// Replays the cached commit tag with m_levelVO cleared, so onPromptResponse takes
				// the non-deferring path and does not reopen the level-up.
				if (!string.IsNullOrEmpty (m_cacheTaskStr)) {
					m_levelVO = null;
					onPromptResponse (PromptDefine.ButtonStyle.Ok, m_cacheTaskStr);	
					m_cacheTaskStr = string.Empty;
				}
			} else if (notification.Name.Equals ("ENTER_CITY_SUCCESS")) {
				SceneConfigData sceneConfigData = notification.Body as SceneConfigData;
				// Scene type 2 keeps its queued task prompts for later; other scenes show them
				// without the scene-window check.
				if (sceneConfigData.getType () != 2) {
					showTaskCompleteStr (false);	
					showProgressTaskCompleteStr (false);
				}
			} else if (notification.Name.Equals ("ENTER_JJC_SCENE_SUCCESS")) {
				showTaskCompleteStr (false);	
				showProgressTaskCompleteStr (false);
			} else if (notification.Name.Equals ("SHOW_COMMIT_TASK_AWARD")) {
				List<KeyValueVO> awardList = notification.Body as List<KeyValueVO>;	
				// Uses the first award's m_value2 as the task id and feeds a commit tag into
				// onPromptResponse, which reads the id from the text after "commit".
				if (awardList.Count > 0) {
					int taskId = awardList [0].m_value2;
					AppCC.instance.promptController.showPromptItemBoxFloatUp (awardList, PromptDefine.AudioStyle.Item);	
					onPromptResponse (PromptDefine.ButtonStyle.Ok, StringUtils.combine ("commit", taskId));
				}
				
			} else if (notification.Name.Equals ("ADD_ONE_PROGRESS_COMPLETE_TASK_NOTICE")) {
				// Lists are created lazily; the show methods return early while they are still
				// null.
				if (m_taskProgressTextList == null) {
					m_taskProgressTextList = new List<KeyValueVO> ();
				}
				KeyValueVO kvalueVO = notification.Body as KeyValueVO;
				m_taskProgressTextList.Add (kvalueVO);
				showProgressTaskCompleteStr (true);
			} else if (notification.Name.Equals ("ADD_ONE_COMPLETE_TASK_NOTICE")) {
				if (m_taskTextList == null) {
					m_taskTextList = new List<KeyValueVO> ();
				}
				KeyValueVO kvalueVO = notification.Body as KeyValueVO;
				m_taskTextList.Add (kvalueVO);
				showTaskCompleteStr (true);
				
			} else if (notification.Name.Equals ("TASK_PROGRESS_CHANGE")) {
				processTaskChange ();
			} else if (notification.Name.Equals ("ADD_NOTICE_SHOW")) {
				CenterNoticeVO noticeVO = notification.Body as CenterNoticeVO;
				processAddCenterVo (noticeVO);
			} else if ("ITEM_CHANGE_SHOW_NOTI".Equals (notification.Name)) {
				showGetAward (notification.Body as com.bridano.v2.item.MessageAwardDropNoti);
			} else if (notification.Name.Equals ("DISCONNEST_ONLINE_NOTI")) {
				// Stores the weekday at disconnect so that BACK_ONLINE_NOTI can compare it against
				// the weekday on return.
				int dayOfWeek = UtilityFunction.getDayOfWeek ();
				GlobalStateCenter.getInstance ().setGlobalState (GlobalStateCenter.StateType.DISCONNECT_DAY_OF_WEEK, 
					dayOfWeek);
			} else if (notification.Name.Equals ("BACK_ONLINE_NOTI")) {
				int dayOfWeek = UtilityFunction.getDayOfWeek ();
				int oldDisconnectDayOfWeek = GlobalStateCenter.getInstance ().getGlobalStateInt (
					GlobalStateCenter.StateType.DISCONNECT_DAY_OF_WEEK);
				Debug.Log ("------BACK_ONLINE_NOTI---curDayofWeek :" + dayOfWeek);
				Debug.Log ("------BACK_ONLINE_NOTI---oldDisconnectDayOfWeek :" + oldDisconnectDayOfWeek);
				// A different weekday, for example a disconnect on day 3 and a return on day 4,
				// resets the game before the CD timer is checked.
				if (oldDisconnectDayOfWeek != dayOfWeek) {
					Debug.Log ("------BACK_ONLINE_NOTI---");
					ApplicationFacade.getInstance ().SendNotification ("RESET_GAME");
				}
				AppCC.instance.myPlayerController.judgeStartCDTime ();
			} else if (notification.Name.Equals ("FT_GOOGLE_PAY_SUCCESS") 
				|| notification.Name.Equals ("SDK_COMMON_PAY_SUCCESS")) {
				string tips = LanguageConfig.instance.getCommonString (1805); 
				AppCC.instance.promptController.showPromptGuideBox (tips, false, PromptDefine.AudioStyle.Common);
			} else if (notification.Name.Equals ("FT_GOOGLE_PAY_FAILED") 
				|| notification.Name.Equals ("SDK_COMMON_PAY_FAILED")) {
				string tips = LanguageConfig.instance.getCommonString (2303);
				AppCC.instance.promptController.showPromptGuideBox (tips, false, PromptDefine.AudioStyle.Common);
				
			} else if (notification.Name.Equals ("FT_GOOGLE_PAY_CANCEL") 
				|| notification.Name.Equals ("SDK_COMMON_PAY_CANCEL")) {
				string tips = LanguageConfig.instance.getCommonString (1823); 
				AppCC.instance.promptController.showPromptGuideBox (tips, false, PromptDefine.AudioStyle.Common);
				
			} else if (notification.Name.Equals ("OPEN_AWARD_ENERGY")) {
				ApplicationFacade.getInstance ().SendNotification ("GAIN_AWARD_ENTERY_DO");	
			} else if (notification.Name.Equals ("SERVER_TIME_NOTI")) {
				onSeverTimeChange ();
			} else if (notification.Name.Equals ("WG_DETECTED")) {
				findWG ();
			} else if (notification.Name.Equals ("WG_CUR_HP_ATTR") || notification.Name.Equals ("WG_MONSTER_ATTR")
				|| notification.Name.Equals ("WG_COPY_TIME") || notification.Name.Equals ("WG_HOST_ATTR")) {
				// Config 43/127 holds a list of exempt values. For scene types 2, 6 and 7 it is
				// matched against the copy type, and for 6, 7 and 9 against the scene type itself.
				// Any match skips the check request.
				ConstConfigData ccd = CDMC.instance.getData (43, 127) 
					as ConstConfigData;
				int sceneType = AppCC.instance.terrainApplicationController ().getCurrentSceneType ();
				if (sceneType == 2
					|| sceneType == 7
					|| sceneType == 6) {
					int copyType = AppCC.instance.terrainApplicationController ().getCurrentCopyType ();
					if (ccd != null && ccd.getValueList ().Contains (copyType)) {
						return;	
					}
				} 
				if (sceneType == 7
					|| sceneType == 6 
					|| sceneType == 9) {// 副本是在峰路小游戏和 辟邪探宝场景
					if (ccd != null && ccd.getValueList ().Contains (sceneType)) {
						return;	
					}
				}
				// Sends a check request carrying the key from uiController, tagged with
				// CopyProxy.WG_PLAYER.
				com.bridano.v2.copy.MessageCheckWaiGuaNoti noti = new com.bridano.v2.copy.MessageCheckWaiGuaNoti ();
				noti.type = CopyProxy.WG_PLAYER;
				noti.value = AppCC.instance.uiController.getWaiGuaKey ();
				ApplicationFacade.getInstance ().SendNotification ("CHECK_WAI_GUA_DO", noti);
			}
		}
		
		/// <summary>
		/// Always posts a statistics record first. Only when IS_CHECK_WAI_GUA is set does it show
		/// the "wg" prompt, whose Ok answer resets the game in onPromptResponse. Outside the city
		/// it also freezes input, AI and battle.
		/// </summary>
		private void findWG ()
		{
			StatisticsVo vo = new StatisticsVo ();
			vo.nType = 50;
			vo.nValue = 2;
			ApplicationFacade.getInstance ().SendNotification ("POST_STATISTICS_MESSAGE", vo);
			if (!GameCommonInfo.IS_CHECK_WAI_GUA) {
				return;	
			}
			ApplicationControllerCenter.getInstance ().promptApplicationController ().showPromptMessageBox (
				LanguageConfig.instance.getCommonString (2354), string.Empty, "wg",
				PromptDefine.ButtonStyle.Ok, this,
				PromptDefine.AudioStyle.Confirm);
			
			// 当前是否是在主城中
			bool isInCity = GlobalStateCenter.getInstance ().getGlobalStateBool (
				GlobalStateCenter.StateType.IN_CITY);
			if (!isInCity) {
				ApplicationControllerCenter.getInstance ().myPlayerApplicationController ().disableKeyControl ();
					
				ApplicationControllerCenter.getInstance ().aiApplicationController ().switchAI (false);
				ApplicationControllerCenter.getInstance ().battleApplicationController ().pauseBattle (-1);
			}
		}
		
		/// <summary>
		/// Requests award energy info only when system 16 is open for the player.
		/// </summary>
		public static void getAwardEnergy ()
		{
			bool isOpen = AppCC.instance.myPlayerController.isSysOpen (16);
			if (isOpen) {
				ApplicationFacade.getInstance ().SendNotification ("GET_AWARD_ENTERY_INFO_DO");
			}
		}

		/// <summary>
		/// Does nothing without role data or when the gang id is 0 or less.
		/// </summary>
		public static void getMyGangInfo ()
		{
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData ();
			if (null == roleData) {
				return;	
			}
			int gangId = roleData.getGangID ();
			if (gangId > 0) {
				ApplicationFacade.getInstance ().SendNotification ("GET_MY_GANG_DO");	
			}
		}

		/// <summary>
		/// Runs the hourly requests when the server hour modulo 12 changes, for example from 3 to
		/// 4. Then, on every call, it checks for activity notices.
		/// </summary>
		private void onSeverTimeChange ()
		{
			int serTime = GlobalStateCenter.getInstance ().getGlobalStateInt (GlobalStateCenter.StateType.SERVER_TIME);
			// SERVER_TIME is treated as seconds since the epoch; the epoch is converted to local
			// time, so counterDate is the server moment in the device's time zone.
			System.DateTime startTimeTerZone = TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1));
			System.DateTime counterDate = startTimeTerZone.AddSeconds (serTime);
			// Because of the modulo, 13:00 and 01:00 both give 1; only a change from the stored
			// value triggers the requests.
			int nowHour = counterDate.Hour % 12;
			int oldServerHour = GlobalStateCenter.getInstance ().getGlobalStateInt (GlobalStateCenter.StateType.OLD_SERVER_HOUR);
			if (nowHour != oldServerHour) {
				getAwardEnergy ();
				// 获取帮会变动信息, 帮会信息只在本地有缓存, 为了减少频繁进入帮会,就在这里设定一个时间间隔
				getMyGangInfo ();
				GlobalStateCenter.getInstance ().setGlobalState (GlobalStateCenter.StateType.OLD_SERVER_HOUR, nowHour);
				
			}
			judgeAcitveNotice ();
		}

		/// <summary>
		/// Scans activity config 187 for the current weekday. It announces the first activity whose
		/// start falls within its pre-notice window, then stops. The announced id is stored, so the
		/// same activity is skipped until a different one has been announced.
		/// </summary>
		private void judgeAcitveNotice ()
		{
			bool isOpen = AppCC.instance.myPlayerController.isSysOpen ((int)com.bridano.v2.enm.kSysID.enmSystemID_HuoDong);	
			if (!isOpen) {
				return;	
			}
			int serTime = GlobalStateCenter.getInstance ().getGlobalStateInt (GlobalStateCenter.StateType.SERVER_TIME);
			System.DateTime startTimeTerZone = TimeZone.CurrentTimeZone.ToLocalTime (new System.DateTime (1970, 1, 1));
			System.DateTime counterDate = startTimeTerZone.AddSeconds (serTime);
			int publishWeek = (int)counterDate.DayOfWeek;
			
			Dictionary<int, BaseConfigData> activeDic = CDMC.instance.getDataArray (187);
			int oldNoticeDay = GlobalStateCenter.getInstance ().getGlobalStateInt (GlobalStateCenter.StateType.OLD_ACTIVE_NOTICE_ID);
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData ();
			if (roleData == null) {
				return;	
			}
			int gangId = roleData.getGangID ();
			foreach (ActivityConfigData activeData in activeDic.Values) {
				if (activeData.getPreNoticeSecs () <= 0) {
					// 提前通知时间必须大于0
					continue;
				}
				if (activeData.judgeGang () && gangId <= 0) {
					// 需要帮会活动 如果没有帮会则屏蔽
					continue;
				}
				if (!activeData.getWeekList ().Contains (publishWeek)) {
					continue;
				}
				if (oldNoticeDay == activeData.getId ()) {
					continue;	
				}
				// Activities already waiting or open are skipped, because their notice would come
				// too late.
				com.bridano.v2.activity.ClientActivityInfo clientActInfo = AppCC.instance.mailController.getActivity (activeData.getId ());
				if (clientActInfo != null && (clientActInfo.state == com.bridano.v2.activity.ActivityState.WAIT 
					|| clientActInfo.state == com.bridano.v2.activity.ActivityState.OPEN)) {
					continue;
				}
				// The start time list must hold hour, minute and second as numeric strings at
				// indexes 0 to 2; int.Parse throws otherwise.
				int startHour = int.Parse (activeData.getStartTimeList ()[0]);
				int startMinute = int.Parse (activeData.getStartTimeList ()[1]);
				int startSecond = int.Parse (activeData.getStartTimeList ()[2]);
				int targetSerTime = UtilityFunction.getTargetStrTimeSec (counterDate.Year, counterDate.Month, 
					counterDate.Day, startHour, startMinute, startSecond);
				// Example: target 72000 and server time 71700 give 300 seconds left, which is
				// announced if the pre-notice window is at least 300. A start that has already
				// passed gives a negative value and is skipped.
				int remainSecs = targetSerTime - serTime; 
				if (remainSecs >= 0 && remainSecs <= activeData.getPreNoticeSecs ()) {
					GlobalStateCenter.getInstance ().setGlobalState (GlobalStateCenter.StateType.OLD_ACTIVE_NOTICE_ID, 
						activeData.getId ());
					GlobalStateCenter.getInstance ().setGlobalState (GlobalStateCenter.StateType.IS_ACTIVE_NOTICE_SHOW, false);
					SendNotification ("SHOW_ACT_NOTICE", activeData.getId ());
					break;
				}
			}
			
		}
		/// <summary>
		/// Each call resets the countdown to 0.1 seconds, so a burst of changes yields a single
		/// TASK_INFO_NOTI.
		/// </summary>
		private void processTaskChange ()
		{
			m_taskSecs = 0.1f;
			if (!m_bRegisterGlobelTimer) {
				GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			}
		}
		
		/// <summary>
		/// A speaker notice with timesTotal 3 and interval 10 becomes three queued single-shot
		/// clones with intervals 0, 10 and 10. The waits before each clone are then 0, 25 and 25
		/// seconds. A timesTotal of 0 queues nothing. Other notice types are added at once, and
		/// NOTICE_UPDATE is sent 0.2 seconds later.
		/// </summary>
		private void processAddCenterVo(CenterNoticeVO noticeVO)
		{
			// 小喇叭信息
			if (noticeVO.m_msgType == com.bridano.v2.chat.kClientMsgType.CLIENT_LITTLE_SPEAKER) {
				if (m_noticeVOList == null) {
					m_noticeVOList = new System.Collections.Generic.List<CenterNoticeVO>();
				}
				for (int i = 0; i < noticeVO.timesTotal; i ++) {
					// 在这里已经将参数更改转换为基本参数
					// 通知过程不需要考虑
					CenterNoticeVO noticeClone = CenterNoticeVO.clone(noticeVO);
					noticeClone.times = 1;
					noticeClone.timesTotal = 1;
					if (i == 0) {
						noticeClone.interval = 0;
					}
					m_noticeVOList.Add(noticeClone);
				}
				popOneNotice ();
			} else {
				AppCC.instance.uiController.addCenterShowVO (noticeVO);
				m_noticeSecs = 0.2f;
				if (!m_bRegisterGlobelTimer) {
					GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
				}
			}		
		}
		
		/// <summary>
		/// Arms the delay for the queue head. Only the head's interval matters; an interval of 0
		/// skips WAIT_SECS.
		/// </summary>
		private void popOneNotice()
		{
			if (m_bTimeCount || m_noticeVOList.Count == 0) {
				return;	
			}
			m_bTimeCount = true;
			CenterNoticeVO  popVO = m_noticeVOList[0];
			if (!m_bRegisterGlobelTimer) {
				GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			}
			m_counter = 0;
			if (popVO.interval == 0) {
				m_delaySecs = popVO.interval;
			} else {
				m_delaySecs = popVO.interval + WAIT_SECS;
			}
		}
		
		/// <summary>
		/// Runs on every tick. Once m_counter reaches the delay, the head is shown, removed and the
		/// next one is armed. With an empty queue it does nothing.
		/// </summary>
		protected void onTimeCount (GlobalTimerParam param)
		{
			if (m_counter < m_delaySecs) {
				m_counter += param.deltaTime;	
			} else {
				if (m_noticeVOList != null && m_noticeVOList.Count > 0) {	
					CenterNoticeVO vo = m_noticeVOList[0];
					// A clone is handed to the UI so the queue entry and the displayed notice are
					// separate objects.
					CenterNoticeVO clone = CenterNoticeVO.clone(vo);					
					m_noticeVOList.RemoveAt(0);
					AppCC.instance.uiController.addCenterShowVO(clone);
					ApplicationFacade.getInstance().SendNotification("NOTICE_UPDATE");
					m_bTimeCount = false;
					popOneNotice();
				}
			}
		}
		
		/// <summary>
		/// Drives all timed work from one listener: the notice queue plus the two countdowns. It
		/// returns true on every tick.
		/// </summary>
		public bool onGlobalTimerLocal(GlobalTimerParam param)
		{
			if (!m_bRegisterGlobelTimer) {
				m_bRegisterGlobelTimer = true;
			}
			onTimeCount(param);
			if (m_noticeSecs > 0) {
				m_noticeSecs -= param.deltaTime;	
				if (m_noticeSecs <= 0) {
					m_noticeSecs = 0;
					ApplicationFacade.getInstance().SendNotification("NOTICE_UPDATE");
				}
			}	
			
			if (m_taskSecs > 0) {
				m_taskSecs -= param.deltaTime;	
				if (m_taskSecs <= 0) {
					m_taskSecs = 0;
					ApplicationFacade.getInstance().SendNotification("TASK_INFO_NOTI", true);
				}
			}	
			return true;
		}
		
		/**
		 * 显示任务进度完成提示
		 */
		protected void showProgressTaskCompleteStr (bool judgeScene)
		{
			// Shows every queued progress prompt at once, only in the city. Each prompt is tagged
			// "progress_finish" plus the task key, and an entry leaves the list only when its
			// prompt is answered.
			if (m_taskProgressTextList == null) {
				return;	
			}
			if (judgeScene) {
				bool judgeRet = judgeTaskScene ();
				if (!judgeRet) {
					return;	
				}
			}			
			bool isShow = false; // 是否是什么都没显示
			// 当前是否是在主城中
			bool isInCity = GlobalStateCenter.getInstance ().getGlobalStateBool (
				GlobalStateCenter.StateType.IN_CITY);
			// 副本中不显示该提示
			if (!isInCity) {
				return;	
			}
			
			for (int i = 0; i < m_taskProgressTextList.Count; i ++) {
				KeyValueVO vo = m_taskProgressTextList [i];
				string taskText = vo.m_param as String;
				isShow = true;
				ApplicationControllerCenter.getInstance ().promptApplicationController ().showPromptAssistBox (taskText,
					StringUtils.combine ("progress_finish", vo.m_key), this,
					GameCommonRes.IconType.Task, PromptDefine.AudioStyle.CompleteTask);
			}
						
		}
		
		/// <summary>
		/// Returns false when the scene type is 5 with the CAMPUS_SMALLGAME window visible, or 7
		/// with the PK_LIST window visible; otherwise true.
		/// </summary>
		protected bool judgeTaskScene ()
		{
			// 竞技场
			int sceneType = ApplicationControllerCenter.getInstance ().terrainApplicationController ().getCurrentSceneType ();
			if (sceneType == 5) {
				
				BaseAbstractWindowApplicationViewMediator mediator = ApplicationFacade.getInstance().RetrieveMediator ("CAMPUS_SMALLGAME_MEDIATOR") as BaseAbstractWindowApplicationViewMediator;
				if (mediator != null && mediator.isWindowVisibled ()) {
					return false;	
				}		
			} else if (sceneType == 7) {
				BaseAbstractWindowApplicationViewMediator mediator = ApplicationFacade.getInstance().RetrieveMediator ("PK_LIST_MEDIATOR") as BaseAbstractWindowApplicationViewMediator;
				if (mediator != null && mediator.isWindowVisibled ()) {
					return false;	
				}	
			}
			return true;	
		}
		
		/**
		 * 显示完成任务提示
		 */
		protected void showTaskCompleteStr (bool judgeScene)
		{
			// Shows only the head of the queue. Answering it in onPromptResponse removes that
			// entry and calls this method again, so prompts appear one at a time.
			if (m_taskTextList == null) {
				return;	
			}
			if (judgeScene) {
				bool judgeRet = judgeTaskScene ();
				if (!judgeRet) {
					return;	
				}
			}
			// 当前是否是在主城中
			bool isInCity = GlobalStateCenter.getInstance ().getGlobalStateBool (
				GlobalStateCenter.StateType.IN_CITY);
						
			if (m_taskTextList.Count == 0) {
				return;	
			}
			KeyValueVO kvalueVO = m_taskTextList [0];
			string taskText = kvalueVO.m_param as String;
			TaskConfigData cfgData = ConfigDataManagerCenter.getInstance()
				.getData (53, kvalueVO.m_key) as TaskConfigData;
			// 副本中不显示该提示
			if (!isInCity && !cfgData.showNoticeInCopy ()) {
				return;	
			}
			// Tasks marked to hide the notice are answered immediately, which removes them and
			// moves straight to the next entry.
			if (cfgData.noShowCompleteNotice ()) {
				onPromptResponse (PromptDefine.ButtonStyle.Ok, global::StringUtils.combine ("complete", kvalueVO.m_key));	
			} else {
				ApplicationControllerCenter.getInstance ().promptApplicationController ().showPromptAssistBox (taskText,
					StringUtils.combine ("complete", kvalueVO.m_key), this,
					GameCommonRes.IconType.Task, PromptDefine.AudioStyle.CompleteTask);
			}
			
		}
		
		/** 提示响应	
		 */
		public void onPromptResponse (PromptDefine.ButtonStyle buttonStyle, object param)
		{
			// The tag decides the branch. The keyword checks run in a fixed order using Contains,
			// and the number is read from the text after the keyword, so "complete1203" yields
			// 1203.
			string promptTag = param as string;
			if (promptTag.StartsWith ("endnoti_")) {
				{
					// "endnoti_" tags send the notification named by the rest of the tag, for
					// example EXPEDITION_AWARD_PROMPT_END from showGetAward.
					sendNotification (promptTag.Substring ("endnoti_".Length), null);	   // 发送通知
				}
				return;	
			}
			if (promptTag.Contains ("complete")) {
				
				string valueStr = promptTag.Substring ("complete".Length);
				int value = int.Parse (valueStr);
				
				// Scanning from the end removes only the last entry with that key, so duplicate
				// keys need one answer each.
				for (int i = m_taskTextList.Count - 1; i >= 0; i --) {
					KeyValueVO vo = m_taskTextList [i];
					if (vo.m_key == value) {
						m_taskTextList.Remove (vo);	
						break;
						
					}
				}
				showTaskCompleteStr (true);
				ApplicationControllerCenter.getInstance ().guideApplicationcontroller ().tryActiveGuideByCompleteTask (value);
			} else if (promptTag.Contains ("progress_finish")) {
				string valueStr = promptTag.Substring ("progress_finish".Length);
				int value = int.Parse (valueStr.Trim ());
				
				for (int i = m_taskProgressTextList.Count - 1; i >= 0; i --) {
					KeyValueVO vo = m_taskProgressTextList [i];
					if (vo.m_key == value) {
						m_taskProgressTextList.Remove (vo);	
						break;
						
					}
				}
				ApplicationControllerCenter.getInstance ().guideApplicationcontroller ().tryActiveGuideByProgressTask (value);
			} else if (promptTag.Contains ("commit")) {
				// Answering a commit prompt ends both waiting states. With no deferred level-up, a
				// guide gets the first chance; if none starts, the next auto task is offered with
				// an "auto_accept_click" tag.
				m_isShowCommitTaskPrompt = false;
				m_isWaitCommitTask = false;
				if (m_levelVO == null) {
					string valueStr = promptTag.Substring ("commit".Length);
					int value = int.Parse (valueStr);
					
					if (ApplicationControllerCenter.getInstance ().guideApplicationcontroller ().tryActiveGuideByCommitTask (value)) {	
					
					} else {
						
						TaskConfigData data = ConfigDataManagerCenter.getInstance ().
							getData (53, value) as TaskConfigData;
						if (data.getNextAutoTaskID () > 0) {
							TaskConfigData nextData = ConfigDataManagerCenter.getInstance ().
							getData (53, data.getNextAutoTaskID ()) as TaskConfigData;
							string tips = LanguageConfig.instance.getCommonString (354, nextData.getName ());
							ApplicationControllerCenter.getInstance ().promptApplicationController ().showPromptAssistBox (tips,
								StringUtils.combine ("auto_accept_click", nextData.getId ()), 
								this,
								GameCommonRes.IconType.Task, PromptDefine.AudioStyle.NewTask);
						}
					}
				} else {
					// A level-up was deferred, so it opens now and the commit tag is cached until
					// LEVEL_UP_CLOSE replays it.
					m_cacheTaskStr = promptTag;
					SendNotification ("OPEN_LEVEL_UP", m_levelVO);	
					m_levelVO = null;
				}
								
			} else if (promptTag.Contains ("auto_accept_click")) {
				string valueStr = promptTag.Substring ("auto_accept_click".Length);
				int value = int.Parse (valueStr);
				ApplicationControllerCenter.getInstance ().guideApplicationcontroller ().tryActiveGuideByAcceptTask (value);	
			} else if (promptTag.Equals ("wg")) {
				// Only Ok on the "wg" prompt resets the game and clears the scene's appended
				// windows.
				if (buttonStyle == PromptDefine.ButtonStyle.Ok) {
					sendNotification ("RESET_GAME", null);	
					AppCC.instance.windowController.clearSceneAppendWindows ();
				}	
				
			}
			
		}
		
		
		protected void showGetAward (com.bridano.v2.item.MessageAwardDropNoti msg)
		{
			// Drops are ignored outside the city, without a system field, or from the listed
			// system ids.
			if (!PlayerWithTerrainMediator.isInCity ()) {
				return;	
			}
			if (!msg.systemSpecified) {
				return;	
			}
			if (msg.system == 76 
				|| msg.system == 67
				|| msg.system == 82
				|| msg.system == 38
				|| msg.system == 129
				|| msg.system == 128
				|| msg.system == 142
				|| msg.system == 94
				|| msg.system == 66
				|| msg.system == 110
				|| msg.system == 191
				|| msg.system == 131
				|| msg.system == 155
				|| msg.system == 95
				|| msg.system == 262
				|| msg.system == 220) {
				return;
			}
			// System 107 replaces the stored open-box awards instead of showing a popup.
			if (msg.system == 107) {
				m_openBoxAwardList.Clear ();
				foreach (com.bridano.v2.character.AttrKeyValue attrValue in msg.awards) {
					m_openBoxAwardList.Add (attrValue);	
				}
			} else if (msg.system > 0) {
				// 小怪兽蛋购买获得的应该减1的包袱应该去掉
				if (msg.system == 141) {
					// Modifies msg.awards in place, scanning from the end. The first pet whose
					// type is not 2 has its count lowered by one, or is removed when the count is
					// 1. Only one award is changed.
					for (int i = msg.awards.Count - 1; i >= 0; i -- ) {
						com.bridano.v2.character.AttrKeyValue attrKv = msg.awards [i];
						NPetConfigData npetCfg = CDMC.instance.getData (194,
							attrKv.key) as NPetConfigData;
						if ( npetCfg != null && npetCfg.getPetType() != 2 ) {
							if ( attrKv.value > 1 ) {
								attrKv.value = attrKv.value - 1;	
							} else {
								msg.awards.Remove(attrKv);
							}
							break;
						}
					}
				}
				// For system 105 this mediator is passed as the listener, so the end notification
				// goes out only if a popup was actually shown.
				if (msg.system == 105) {
					showAwardCommonTips(msg.awards, this, 
						StringUtils.combine("endnoti_", "EXPEDITION_AWARD_PROMPT_END"));
				} else {
					showAwardCommonTips(msg.awards);	
				}
			}
		}
		
		// 领取公共奖励
		public static void showAwardCommonTips (List<com.bridano.v2.character.AttrKeyValue> awards, IPromptEventListener listener = null, object param = null)
		{
			// Skips awards with value 0 or less, and unknown items unless isShowNumValue accepts
			// the key. If nothing remains, no popup is shown and the listener is not called.
			ItemConfigData itemData = null;
			List<KeyValueVO> awardList = new System.Collections.Generic.List<KeyValueVO>();
			foreach (com.bridano.v2.character.AttrKeyValue attrValue in awards) {
				if (attrValue.value <= 0) {
					continue;	
				}
				itemData = ConfigDataManagerCenter.getInstance()
					.getData(32, attrValue.key) as ItemConfigData;
				
				if ((itemData == null) && !ConfigDataUtility.isShowNumValue(attrValue.key))
				{
				   continue;
				}
				KeyValueVO prizeVO = new KeyValueVO(0,0);
				prizeVO.m_key = attrValue.key;
				prizeVO.m_value = attrValue.value;
				awardList.Add (prizeVO);
			}
			if (awardList.Count > 0) {
				AppCC.instance.promptController.showPromptItemBoxFloatUp (awardList, PromptDefine.AudioStyle.Item);	
				if (listener != null) {
					listener.onPromptResponse (PromptDefine.ButtonStyle.Ok, param);	
				}
			}
		}
		
		/// <summary>
		/// Queues the text and makes sure the timer listener is registered.
		/// </summary>
		protected void addTextFloatEffect(string text)
		{
			if (m_floatTextList == null) {
				m_floatTextList = new System.Collections.Generic.List<string>();				
			}
			m_floatTextList.Add(text);
			addEnterFrame();
		}
		
		/// <summary>
		/// m_isEnterFrame ensures this path registers the listener only once.
		/// </summary>
		protected void addEnterFrame()
		{
			if (!m_isEnterFrame) {	//已经TimerFrame了
				m_isEnterFrame = true;
				GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
			}
		}
		
		protected bool m_isEnterFrame = false;
		
		protected GameObject m_sourceTxt;
		
		/*	加文字，这是一个固定方法
		 */
		protected void showTextUpFloatEffect(string text)
		{
			// The prefab is loaded once and kept inactive as a template; each call clones it and
			// activates only the clone.
			if (m_sourceTxt == null) {
				m_sourceTxt =ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UnityEngine.GameObject> (
					LoadApplicationController.LoadAssetType.GameObject, ResourcePath.getUIPath("floatTextPF"), "floatTextPF");
				if (m_sourceTxt.gameObject != null)
				{
				    m_sourceTxt.gameObject.SetActive(false);
				}
			}
			
			string boldText = ConfigDataUtility.getBoldText (text);
			// Each text gets its own clone, so several float effects can show at the same time.
			GameObject lblGameObject = UIWrapperHelper.instance.clone (m_sourceTxt, m_sourceTxt.gameObject);
			lblGameObject.SetActive (true);
			EffectUILablWrapper effectUILabelWrapper = lblGameObject.GetComponent<EffectUILablWrapper> ();
			effectUILabelWrapper.showEffectTxt (boldText);
		}

	}
}
