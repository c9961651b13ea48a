/*
 * Keeps the client's quest state in step with the server over a kept connection. Public methods
 * build quest messages and send them. The base class passes server confirmations for the listed
 * request IDs to processReceiveNeedConformRequest, and server-pushed messages to
 * processReceiveProtocolResponse, which hands each body to a handler. The handlers fill the task
 * controller and role data, then broadcast notifications. Three flags record whether the task
 * list, wanted list and active info have been confirmed. getWantedTaskList and getAlive skip the
 * network once their flag is set, and onSkipDay, backOnline and doResetModel clear all three along
 * with the controller's tasks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	/// <summary>
	/// 处理任务信息系统
	/// </summary>
	public class TaskProxy : BaseKeepConnectionProxy, IPromptEventListener
	{
		/// <summary>
		/// 请求活跃信息
		/// </summary>
		public bool m_beFetchAlive = false;
		/// <summary>
		/// 是否已请求悬赏任务
		/// </summary>
		public bool m_beFetchWanted = false;
		/// <summary>
		/// 请求任务列表
		/// </summary>
		public bool m_beFetchTask = false;
		/// <summary>
		/// 可提交子任务的任务ID列表（任务改状态。。。上线，等等
		/// </summary>
		private List<com.bridano.v2.quest.QuestInfoBase> m_canCommitSubTaskList = null;
		
		/// <summary>
		/// Registers this proxy under the name "TASK_PROXY" with the base connection proxy.
		/// </summary>
		public TaskProxy() : base("TASK_PROXY")
		{
		}
		
		/// <summary>
		/// Request IDs whose server confirmation the base routes to
		/// processReceiveNeedConformRequest; a fresh list is built on each call. 6147, 6148 and
		/// 6152 are listed but have no branch there, so their confirmations are received and
		/// ignored.
		/// </summary>
		protected override List<int> interestNeedConformRequestIDs()
		{
			List<int> toReturn = new List<int>();
			toReturn.Add(6144);
			toReturn.Add(6145);
			toReturn.Add(6146);
			toReturn.Add(6147);
			toReturn.Add(6148);
			toReturn.Add(6152);
			toReturn.Add(6153);
			toReturn.Add(6156);
			toReturn.Add(6158);
			toReturn.Add(6161);
			return toReturn;
		}
		
		protected override void processReceiveNeedConformRequest (IDomainMessageProtocolRequest request)
		{
			// Branches only on the message ID; IDs without a branch fall through with no effect.
			int requestId = request.getMessageID();
			
			if (requestId == 6144)
			{
				// The flag is set before the notification, so listeners of FETCH_TASK_LIST_END
				// already see m_beFetchTask as true; from then on onTaskList and onTaskStateChange
				// mark newly added tasks as new.
				this.m_beFetchTask = true;
				SendNotification(ApplicationNotificationCenter.FETCH_TASK_LIST_END);
			}
			else if (requestId == 6161)
			{
				// Shows common string 681 in the guide prompt box with the common audio style; no
				// state changes.
				AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(681), true, PromptDefine.AudioStyle.Common);
			}
			else if (requestId == 6158)
			{
				// Once set, getWantedTaskList answers from cache with WANTED_TASK_NOTI instead of
				// sending a request, until a reset clears the flag.
				this.m_beFetchWanted = true;
				SendNotification(ApplicationNotificationCenter.GET_WANTED_TASK_END);
			}
			else if (requestId == 6153)
			{
				// Only sets the flag, with no notification; later getAlive calls reuse the data
				// already stored by onAliveInfo.
				this.m_beFetchAlive = true;
			}
			else if (requestId == 6145)
			{
				// The confirmed request body carries the quest ID that was accepted; listeners of
				// ACCEPT_TASK_END receive that ID.
				com.bridano.v2.quest.MessageAcceptQuest tMsg = request.getRequestBody() as com.bridano.v2.quest.MessageAcceptQuest;
				SendNotification(ApplicationNotificationCenter.ACCEPT_TASK_END, tMsg.questid);
				
				// Quest config comes from table 53 keyed by quest ID, the same lookup used in the
				// commit branch and onTaskList.
				TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(53, tMsg.questid) as TaskConfigData;
				
				string taskName = taskConfigData.getName();

				// For config type 5 the display name becomes common string 468 formatted with the
				// copy name, but only if the task controller still holds a wanted target for this
				// quest.
				if (taskConfigData.getType() == 5)
				{
					int taskID = tMsg.questid;

					com.bridano.v2.quest.WantedTaskTarget wantedTask = AppCC.instance.taskController.getWantedTask(taskID);
					
					if (wantedTask != null)
					{	
						// The wanted target's copyid is first mapped through the controller to the
						// copy actually entered, then looked up in config table 9.
						int copyID = AppCC.instance.taskController.getWantedTaskRealEnterCopyID(wantedTask.copyid);
						
						CopyConfigData copyConfigData = ConfigDataManagerCenter.getInstance().getData(9, copyID) as CopyConfigData;
						
						taskName = LanguageConfig.instance.getCommonString(468, copyConfigData.getCopyName());
					}
				}
				
				// 引导系统根据接到投递任务，执行该任务引导
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryPrepareGuideByAcceptTask(tMsg.questid);
				
				// Statistics type 9 with the quest ID; onTaskList posts the same type for
				// auto-accepted main tasks.
				StatisticsVo tStatisticsVo = new StatisticsVo();
				tStatisticsVo.nType = 9;
				tStatisticsVo.nValue = tMsg.questid;
				SendNotification(ApplicationNotificationCenter.POST_STATISTICS_MESSAGE, tStatisticsVo);

				// Type 5 quests always get the fixed string 2372 and return here, so the two
				// name-based prompts below are reached only by other types.
				if (taskConfigData.getType() == 5)
				{
					string promptString = LanguageConfig.instance.getCommonString(2372);
					// The key built from "accept" and the quest ID, together with this listener,
					// comes back through onPromptResponse when the player answers the prompt.
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(promptString,
	                                                    StringUtils.combine("accept", tMsg.questid), this, GameCommonRes.IconType.Task, PromptDefine.AudioStyle.AcceptTask);
					return;
				}
				
				// System 66 picks the prompt text: string 359 while it is closed, 354 once it is
				// open, both formatted with the task name.
				if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(66))
				{
					string promptString = LanguageConfig.instance.getCommonString(359, taskName);
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(promptString,
					                        StringUtils.combine("accept", tMsg.questid), this, GameCommonRes.IconType.Task, PromptDefine.AudioStyle.AcceptTask);
				}
				else
				{
					string promptString = LanguageConfig.instance.getCommonString(354, taskName);
					ApplicationControllerCenter.getInstance().promptApplicationController().showPromptAssistBox(promptString,
					                        StringUtils.combine("accept", tMsg.questid), this, GameCommonRes.IconType.Task, PromptDefine.AudioStyle.AcceptTask);
				}
			}
			else if (requestId == 6146)
			{
				com.bridano.v2.quest.MessageCommitQuest tMsg = request.getRequestBody() as com.bridano.v2.quest.MessageCommitQuest;
				// LAST_COMMIT_TASK was already set by commitTask before sending; it is set again
				// from the confirmed body.
				GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LAST_COMMIT_TASK, tMsg.questid);
				SendNotification(ApplicationNotificationCenter.COMMIT_TASK_END, tMsg.questid);
				
				bool isFirstCommitTask = false;
				TaskConfigData tTaskConfig = CDMC.instance.getData(53, tMsg.questid) as TaskConfigData;
				// A config with an achievement ID above 0 counts as a first commit and gets none
				// of the commit guide, prompt or sound below.
				if(tTaskConfig.getAchieveID() > 0)
				{
					isFirstCommitTask = true;
				}
				
				// Constant config 46 lists quest IDs that are also excluded from that commit
				// feedback.
				ConstConfigData tCD = ConfigDataManagerCenter.getConstConfig(46);
				List<int> tList = tCD.getValueList();
				// Feedback runs only when both checks pass; e.g. a quest in the constant-46 list
				// is skipped even if its achievement ID is 0.
				if(!tList.Contains(tMsg.questid) && !isFirstCommitTask)
				{
					// 引导系统根据是否提交系统任务，执行系统任务引导
					ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryPrepareGuideByCommitTask(tMsg.questid);
					
					SendNotification(ApplicationNotificationCenter.SAVE_COMMIT_TASKID, tMsg.questid);
					// The prompt mediator is opened on its commit-task page, after the quest ID is
					// saved for it.
					SendNotification(ApplicationNotificationCenter.SHOW_TASK_PROMPT, TaskPromptMediator.INDEX_COMMIT_TASK);
				
					AppCC.instance.audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiCommitTask, false, false);
				}
				
				StatisticsVo tStatisticsVo = new StatisticsVo();
				// Statistics type 11 marks a commit, against type 9 for acceptance.
				tStatisticsVo.nType = 11;
				tStatisticsVo.nValue = tMsg.questid;
				SendNotification(ApplicationNotificationCenter.POST_STATISTICS_MESSAGE, tStatisticsVo);
			}
			else if (requestId == 6156)
			{
				SendNotification(ApplicationNotificationCenter.GET_CITY_REFRESH_NPC_END);
			}
		}

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            // param is expected to be the "accept" key passed to showPromptAssistBox; the cast
            // throws for non-string params.
            string acceptStr = (string) param;
            if (acceptStr.Contains("accept"))
            {
                // Takes everything after the first six characters, assuming "accept" sits at the
                // start; e.g. "accept1203" gives 1203. int.Parse throws on a non-numeric
                // remainder.
                string taskIdStr = acceptStr.Substring("accept".Length);
                int taskID = int.Parse(taskIdStr);
                ApplicationControllerCenter.getInstance().guideApplicationcontroller().tryActiveGuideByAcceptTask(taskID);
            }
        }

        /// <summary>
        /// No error codes are handled by this proxy.
        /// </summary>
        protected override List<int> interestErrorCodes()
		{
			List<int> toReturn = new List<int>();
			return toReturn;
		}

		/// <summary>
		/// IDs of server-pushed messages routed to processReceiveProtocolResponse.
		/// </summary>
		protected override List<int> interestProtocolResponseIDs()
		{
			List<int> toReturn = new List<int>();
			toReturn.Add(6149);
			toReturn.Add(6150);
			toReturn.Add(6151);
			toReturn.Add(6154);
			toReturn.Add(6157);
			toReturn.Add(6159);

			return toReturn;
		}

		protected override void processReceiveProtocolResponse (IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
		{
			// Each branch casts the body to the type its handler expects and passes it on
			// unchanged.
			int responseId = response.getMessageID();
			if (responseId == 6149)
			{
				onTaskList(response.getResponseBody() as com.bridano.v2.quest.MessageQuestList);
			}
			else if (responseId == 6150)
			{
				onTaskStateChange(response.getResponseBody() as com.bridano.v2.quest.MessageQuestProgress);
			}
			else if (responseId == 6151)
			{
				onDeleteTask(response.getResponseBody() as com.bridano.v2.quest.MessageDeleteQuestProgressNoti);
			}
			else if (responseId == 6154)
			{
				onAliveInfo(response.getResponseBody() as com.bridano.v2.quest.MessageSendActiveInfoNoti);
			}
			else if (responseId == 6157)
			{
				onCityNPCRefreshNoti(response.getResponseBody() as com.bridano.v2.quest.MessageSendNeedShowItemNoti);
			}
			else if (responseId == 6159)
			{
				onWantedTaskList(response.getResponseBody() as com.bridano.v2.quest.MessageSendShowWantedQuestNoti);
			}
		}

        //刷新城市内npc显示
        private void onCityNPCRefreshNoti(com.bridano.v2.quest.MessageSendNeedShowItemNoti msg)
        {
            // Hands the item list to the task controller before notifying, so listeners read
            // updated NPC data.
            AppCC.instance.taskController.addRefreshNpc(msg.itemlist);
            SendNotification(ApplicationNotificationCenter.CITY_REFRESH_NPC_NOTI);
        }

        //是否活跃领取活动度信息
		private void onAliveInfo(com.bridano.v2.quest.MessageSendActiveInfoNoti msg)
		{
			// Stores the active points and the drawn-reward list on the player's role data, then
			// notifies listeners.
			RoleData roleData = AppCC.instance.myPlayerController.getRoleData();
			roleData.setAlivePoints(msg.active);
			roleData.setAliveDrawList(msg.drawnlist);
			SendNotification(ApplicationNotificationCenter.ALIVE_INFO_NOTI);
		}
		
		private void onWantedTaskList(com.bridano.v2.quest.MessageSendShowWantedQuestNoti msg)
		{
			// Ensures each wanted target has a task entry: a missing one is created from config
			// with state 1, the state acceptTask requires, before the target itself is registered.
			foreach(com.bridano.v2.quest.WantedTaskTarget info in msg.targetlist)
			{
				com.bridano.v2.quest.QuestInfoBase taskInfo = AppCC.instance.taskController.getTask(info.taskid);
				if(taskInfo == null)
				{
					com.bridano.v2.quest.QuestInfoBase newTaskInfo = ConfigDataUtility.initTaskInfo(info.taskid, 1);

					AppCC.instance.taskController.addTask(newTaskInfo);
				}
				AppCC.instance.taskController.addWantedTask(info);
			}
			
			// TASK_INFO_NOTI carries true after tasks are added, and false from onDeleteTask after
			// removals.
			SendNotification(ApplicationNotificationCenter.TASK_INFO_NOTI, true);
			SendNotification(ApplicationNotificationCenter.WANTED_TASK_NOTI);
		}
		
		private void onTaskList(com.bridano.v2.quest.MessageQuestList msg)
		{
			// The list is created on first use and otherwise emptied, so it only ever holds quests
			// from the current message.
			if(m_canCommitSubTaskList == null)
				m_canCommitSubTaskList = new List<com.bridano.v2.quest.QuestInfoBase>();
			else
				m_canCommitSubTaskList.Clear();

			foreach (com.bridano.v2.quest.QuestInfoBase info in msg.doings)
			{
				//这里注释，因为可能是悬赏任务，配置不在这，其他处理（进入子界面时自动提交）
				TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(53, info.questid) as TaskConfigData;
                // Quests without a table 53 config are skipped entirely and never reach the task
                // controller.
                if (taskConfigData == null)
                {
                    continue;
                }
				// The state is derived from the server progress and written back into the info
				// before it is stored, so the controller keeps the derived state.
				int newState = ConfigDataManagerCenter.getTaskInfoState(info);
				
				info.status = newState;
				bool taskAdding = ApplicationControllerCenter.getInstance().taskController.addTask(info);
				
				bool isMainTask = AppCC.instance.taskController.isMainTask(info.questid);
				
				// State 3 is the state commitTask requires; such quests are collected only if
				// their config marks them as a real sub task.
				if(newState == 3 && taskConfigData.isRealSubTask())
				{
					m_canCommitSubTaskList.Add(info);
				}
				
				// A quest counts as new only when addTask reports it was added and the first list
				// fetch has been confirmed; in every other case any new marker for it is removed.
				if (m_beFetchTask && taskAdding)
				{
					ApplicationControllerCenter.getInstance().taskController.addTaskNewNotce(info.questid);
					
					// Accepted-type statistics are also posted for new main quests that accept
					// automatically.
					if(taskConfigData.isAutoAccept() && taskConfigData.isMainTask())//是主线需要自动接的可以算做玩家可以进入的目标
					{
						StatisticsVo tStatisticsVo = new StatisticsVo();
						tStatisticsVo.nType = 9;
						tStatisticsVo.nValue = info.questid;
						SendNotification(ApplicationNotificationCenter.POST_STATISTICS_MESSAGE, tStatisticsVo);
					}
				}else
				{
					ApplicationControllerCenter.getInstance().taskController.removeTaskNewNotce(info.questid);
				}
			}
			// Quest IDs in showids are created from config with state 6 and get no new-marker
			// handling.
			foreach (int tempTaskid in msg.showids)
			{
				com.bridano.v2.quest.QuestInfoBase newTaskInfo = ConfigDataUtility.initTaskInfo(tempTaskid, 6);
				
				ApplicationControllerCenter.getInstance().taskController.addTask(newTaskInfo);
			}
			
			// Quest IDs in acceptids get state 1, so acceptTask will send for them, and the same
			// new-marker rule as doings.
			foreach (int tempTaskid in msg.acceptids)
			{
				com.bridano.v2.quest.QuestInfoBase newTaskInfo = ConfigDataUtility.initTaskInfo(tempTaskid, 1);
				
				bool taskAdding = ApplicationControllerCenter.getInstance().taskController.addTask(newTaskInfo);
				
				if(m_beFetchTask && taskAdding)
				{
					ApplicationControllerCenter.getInstance().taskController.addTaskNewNotce(newTaskInfo.questid);
				}else
				{
					ApplicationControllerCenter.getInstance().taskController.removeTaskNewNotce(newTaskInfo.questid);
				}
			}
			
			// Quest IDs in finishids are stored with state 4.
			foreach (int tempTaskid in msg.finishids)
			{
				com.bridano.v2.quest.QuestInfoBase newTaskInfo = ConfigDataUtility.initTaskInfo(tempTaskid, 4);
				
				ApplicationControllerCenter.getInstance().taskController.addTask(newTaskInfo);
			}
			
			SendNotification(ApplicationNotificationCenter.TASK_INFO_NOTI, true);
			
			// The collection is emptied once the list is processed, so it holds nothing between
			// messages.
			m_canCommitSubTaskList.Clear();
		}
		
		private void onTaskStateChange(com.bridano.v2.quest.MessageQuestProgress msg)
		{
			if(m_canCommitSubTaskList == null)
				m_canCommitSubTaskList = new List<com.bridano.v2.quest.QuestInfoBase>();
			else
				m_canCommitSubTaskList.Clear();

			// Handles one quest's progress with the same steps as a single doings entry in
			// onTaskList, except that a quest without config is still stored.
			bool isMainTask = AppCC.instance.taskController.isMainTask(msg.progress.questid);
			int newState = ConfigDataManagerCenter.getTaskInfoState(msg.progress);

			if(newState == 3)
			{
				TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(53, msg.progress.questid) as TaskConfigData;

                if (taskConfigData != null && taskConfigData.isRealSubTask())
				{
					m_canCommitSubTaskList.Add(msg.progress);    
				}
			}
			
			// The derived state is written into the progress before addTask, matching onTaskList.
			msg.progress.status = newState;
			bool taskAdding = ApplicationControllerCenter.getInstance().taskController.addTask(msg.progress);
			
			// Same new-marker rule as onTaskList: added and m_beFetchTask set, otherwise the
			// marker is removed.
			if (taskAdding && m_beFetchTask)
			{
				ApplicationControllerCenter.getInstance().taskController.addTaskNewNotce(msg.progress.questid);
			}else
			{
				ApplicationControllerCenter.getInstance().taskController.removeTaskNewNotce(msg.progress.questid);
			}
			
			// Sends TASK_PROGRESS_CHANGE rather than TASK_INFO_NOTI.
			SendNotification(ApplicationNotificationCenter.TASK_PROGRESS_CHANGE);
			
			m_canCommitSubTaskList.Clear();
		}
		
		private void onDeleteTask(com.bridano.v2.quest.MessageDeleteQuestProgressNoti msg)
		{
			// Every listed quest is removed before a single notification is sent.
			foreach (int taskid in msg.questids)
			{
				ApplicationControllerCenter.getInstance().taskController.removeTask(taskid);
			}
			
			SendNotification(ApplicationNotificationCenter.TASK_INFO_NOTI, false);
		}

		/// <summary>
		/// 获取任务列表
		/// </summary>
		public void fetchTaskList()
		{
			// Requests the full quest list; the reply is handled by onTaskList.
			com.bridano.v2.quest.MessageGetQuestList msg = new com.bridano.v2.quest.MessageGetQuestList();
			sendMessage(msg.id, msg);
		}

		/// <summary>
		/// 接任务
		/// </summary>
		public void acceptTask(int taskid)
		{
			com.bridano.v2.quest.MessageAcceptQuest msg = new com.bridano.v2.quest.MessageAcceptQuest();
			msg.questid = taskid;
			
			// Sends only when the controller holds the quest in state 1; in any other state the
			// call silently does nothing.
			int state = AppCC.instance.taskController.getTaskState(taskid);
			if(state != 1)//不是Open状态，说明任务是取消状态，需要重新激活，属性可以直接接
				return;

			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// 交任务
		/// </summary>
		public void commitTask(int taskid, bool directly = false)
		{
			com.bridano.v2.quest.MessageCommitQuest msg = new com.bridano.v2.quest.MessageCommitQuest();
			msg.questid = taskid;
			
			// Passing directly skips the state 3 check and always sends.
			if(!directly)
			{
				int state = AppCC.instance.taskController.getTaskState(taskid);
				if(state != 3)
					return;
			}
			
			// LAST_COMMIT_TASK is recorded and start-of-commit listeners are notified before the
			// request goes out.
			GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LAST_COMMIT_TASK, taskid);
			SendNotification(ApplicationNotificationCenter.RECORD_START_COMMIT_TASK_STATE);

			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// 取消任务
		/// </summary>
		public void abadonTask(int taskid)
		{
			com.bridano.v2.quest.MessageAbandonQuest msg = new com.bridano.v2.quest.MessageAbandonQuest();
			msg.questid = taskid;

			sendMessage(msg.id, msg);
		}

		/// <summary>
		/// 与NPC会话，点击任务相关NPC；参数三为魔法Id，可为0
		/// </summary>
		public void talkNpcMagic(int npcid, int magicID)
		{
			// Sends one talk message per target ID matching the NPC and magic ID; an empty list
			// sends nothing.
			List<int> tArr = AppCC.instance.taskController.getNpcTriggerTaskCurTargetIDWithMagicID(npcid, magicID);
            foreach(int tid in tArr)
			{
				com.bridano.v2.quest.MessageTalkNPC msg = new com.bridano.v2.quest.MessageTalkNPC();
				msg.entityid = npcid;
				msg.tasktargetid = tid ;
				sendMessage(msg.id, msg);
			}
		}
		
		/// <summary>
		/// 与NPC会话，点击任务相关NPC
		/// </summary>
		public void talkNpc(int npcid)
		{
			com.bridano.v2.quest.MessageTalkNPC msg = new com.bridano.v2.quest.MessageTalkNPC();
			msg.entityid = npcid;
			
			// A single target ID from the controller is sent whatever its value.
			int taskTargetId = AppCC.instance.taskController.getNpcTriggerTaskCurTargetID(npcid);

			msg.tasktargetid = taskTargetId;
			sendMessage(msg.id, msg);
		}

		// 刷新日常任务列表
		public void refreshTaskList()
		{
			com.bridano.v2.quest.MessageRefreshDailyQuestList msg = new com.bridano.v2.quest.MessageRefreshDailyQuestList();
			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// 获取悬赏任务
		/// </summary>
		public void getWantedTaskList()
		{
			// Once the wanted list is confirmed, existing listeners get WANTED_TASK_NOTI from
			// cached data with no request.
			if(m_beFetchWanted)
			{
				SendNotification(ApplicationNotificationCenter.WANTED_TASK_NOTI);
				return;
			}
			
			com.bridano.v2.quest.MessageGetShowWantedQuestRequest msg = new com.bridano.v2.quest.MessageGetShowWantedQuestRequest();
			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// 刷新悬赏任务
		/// </summary>
		public void resetWantedTask(int rank)
		{
			com.bridano.v2.quest.MessageResetWantedQuestRequest msg = new com.bridano.v2.quest.MessageResetWantedQuestRequest();
			// Type 5 with a rank; resetRiskTask and resetGangTask reuse this message with types 4
			// and 6 and no rank.
			msg.type = 5;
			msg.rank = rank;
			sendMessage(msg.id, msg);
		}

        /// <summary>
        /// 刷新讨伐任务
        /// </summary>
        public void resetRiskTask()
        {
            com.bridano.v2.quest.MessageResetWantedQuestRequest msg = new com.bridano.v2.quest.MessageResetWantedQuestRequest();
            msg.type = 4;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// 刷新帮派任务
        /// </summary>
        public void resetGangTask()
        {
            com.bridano.v2.quest.MessageResetWantedQuestRequest msg = new com.bridano.v2.quest.MessageResetWantedQuestRequest();
            msg.type = 6;
            sendMessage(msg.id, msg);
        }
		
		/// <summary>
		/// 一键接悬赏任务
		/// </summary>
		public void buyWantedTask()
		{
			// A single request with no parameters.
			com.bridano.v2.quest.MessageBuyWantedQuestRequest msg = new com.bridano.v2.quest.MessageBuyWantedQuestRequest();
			sendMessage(msg.id, msg);
		}

		/// <summary>
		/// 切换时刷新
		/// </summary>
		public void onSkipDay()
		{		
			// Clears the cache flags and stored tasks, then fetches again; the wanted list is
			// requested only when system 114 is open.
			m_beFetchAlive = false;
			m_beFetchWanted = false;
			m_beFetchTask = false;
			
			AppCC.instance.taskController.clearTask();
			AppCC.instance.taskController.removeAllWantedTask();
			
			fetchTaskList();

			bool openWantedSys = AppCC.instance.myPlayerController.isSysOpen(114);
			if(openWantedSys)
			{
				getWantedTaskList();
			}
		}

        /// <summary>
        /// 重置数据
        /// </summary>
        public override void doResetModel()
        {
            // Same clearing as onSkipDay, without any re-fetch.
            m_beFetchAlive = false;
            m_beFetchWanted = false;
            m_beFetchTask = false;

            AppCC.instance.taskController.clearTask();
            AppCC.instance.taskController.removeAllWantedTask();
        }
		//-----------------
		//MARK: 断线重连
		public void backOnline()
		{
			// Like onSkipDay, but it also asks for the day-limit data. Active info is requested
			// too, when system 36 is open.
			m_beFetchAlive = false;
			m_beFetchWanted = false;
			m_beFetchTask = false;
			
			AppCC.instance.taskController.clearTask();
			AppCC.instance.taskController.removeAllWantedTask();
			
			fetchTaskList();

			bool openWantedSys = AppCC.instance.myPlayerController.isSysOpen(114);
			if(openWantedSys)
			{
				getWantedTaskList();
			}
			
			SendNotification(ApplicationNotificationCenter.GET_DAY_LIMIT_DO);
			
			bool openSys = AppCC.instance.myPlayerController.isSysOpen(36);
			if(openSys)
			{
				SendNotification(ApplicationNotificationCenter.GET_ALIVE_INFO_DO);
			}
		}
		
		/// <summary>
		/// 获取活跃信息
		/// </summary>
		public void getAlive()
		{
			// Served from cache after confirmation of request 6153, otherwise requested from the
			// server.
			if(m_beFetchAlive)
			{
				SendNotification(ApplicationNotificationCenter.ALIVE_INFO_NOTI);
				return;
			}
			
			com.bridano.v2.quest.MessageGetActiveInfoRequest msg = new com.bridano.v2.quest.MessageGetActiveInfoRequest();
			sendMessage(msg.id, msg);
		}
		
		/// <summary>
		/// 请求领取活跃度奖励
		/// </summary>
		/// <param name="awardid">超值礼包.CSV中的ID</param>
		public void gainAlive(int awardid)
		{
			com.bridano.v2.quest.MessageDrawActiveAwardRequest msg = new com.bridano.v2.quest.MessageDrawActiveAwardRequest();
			// The award ID is sent as given, with no local check against the drawn list.
			msg.awardid = awardid;
			sendMessage(msg.id, msg);
		}

        /// <summary>
        /// 获取城市里需要重新刷新的npc描述列表
        /// </summary>
        public void getCityRefreshNpc()
        {
            // The reply arrives as a push handled by onCityNPCRefreshNoti.
            com.bridano.v2.quest.MessageGetNeedShowItemRequest msg = new com.bridano.v2.quest.MessageGetNeedShowItemRequest();
            sendMessage(msg.id, msg);
        }
	}
}
