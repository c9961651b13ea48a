/*
 * Keeps the client's record of quests, keyed by quest id, and answers the UI's questions about
 * them by reading the task, target and NPC config tables. The questions cover which quest each NPC
 * offers and what marker it shows, sorted quest lists by type, new-quest notices, the state of
 * wanted-quest copies, and which task NPCs appear in city and copy maps. doInitialize must run
 * first, because it creates the collections and builds the main-quest id list from config. addTask
 * takes quest updates and also calls addNPCTask, so m_npcTaskMap stays in step with m_TaskDic.
 * Several getters hand back member lists or objects that the next call clears and refills, so
 * callers must copy any result they keep.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.quest;


namespace CyviDor
{
	/// <summary>
	/// 任务控制器
	/// </summary>
	public class TaskApplicationControlle : IApplicationController,ITaskApplicationController
	{
		/// <summary>
		/// Status codes compared against QuestInfoBase.status. getTaskState returns TASK_NONE (0)
		/// for an unknown quest. isAlwayEnterJingLingGongDian relies on their numeric order through
		/// comparisons such as &lt;= TASK_ACCEPT and &lt; TASK_COMPLETE.
		/// </summary>
		private const int TASK_NONE = 0;
		private const int TASK_ACCEPT = 1;
		private const int TASK_GOING = 2;
		private const int TASK_COMPLETE = 3;
		private const int TASK_SUBMIT = 4;
		private const int TASK_SHOW = 6;
		
		/// <summary>
		/// Return values of getWantedCopySpotState.
		/// </summary>
		private const int WANTED_SPOT_NORMAL = 0;
		private const int WANTED_SPOT_WAITING_COPY = 2;
		private const int WANTED_SPOT_WAITING_SUBMIT = 3;
		
		/// <summary>
		/// 任务存储
		/// </summary>
		private Dictionary<int,QuestInfoBase> m_TaskDic;
		
		/// <summary>
		/// Scratch lists that getTaskListBy clears on each call: one bucket per status, joined into
		/// m_tempList in display order. getTaskStateListBy also reuses m_tempList, so one call
		/// wipes the other's result.
		/// </summary>
		private List<QuestInfoBase> m_tempList;
		private List<QuestInfoBase> m_progressList;
		private List<QuestInfoBase> m_finsihList;
		private List<QuestInfoBase> m_commitList;
		private List<QuestInfoBase> m_canAcceptList;
		private List<QuestInfoBase> m_showList;
		
		/// <summary>
		/// NPC任务集合
		/// </summary>
		private Dictionary<int,List<QuestInfoBase>> m_npcTaskMap;
		/// <summary>
		/// 刷新NPC临时关系 城市
		/// </summary>
		private List<int> m_cityRefreshList;
		/// <summary>
		/// 副本地图的刷新NPC关系
		/// </summary>
		private List<int> m_copyRefreshList;
		
		/// <summary>
		/// Wanted-quest targets keyed by task id. addWantedTask overwrites any earlier target with
		/// the same id.
		/// </summary>
		private Dictionary<int,WantedTaskTarget> m_wantedTaskDic;
		
		/// <summary>
		/// Plain stored values behind the save/get method pairs below. Nothing else in this class
		/// reads them.
		/// </summary>
		private int m_saveServerToldEnterCopy;
		private int m_savedLastWantedCopy;
		/// <summary>
		/// Quest ids that carry an unread notice. addTaskNewNotce keeps the list free of
		/// duplicates.
		/// </summary>
		private List<int> m_taskNewNoticeList;
		/// <summary>
		/// 临时副本显示出来的npc存储
		/// </summary>
		private List<KeyValueVO> m_tempNpcShowList;
		
		/// <summary>
		/// 任务NPC字典 任务npc表Id key npc表id list
		/// </summary>
		private Dictionary<int,List<int>> m_taskNpcDic;
		/// <summary>
		/// Pool of candidate config ids that randomCopyNpc draws from. It is cleared at the start
		/// of every draw.
		/// </summary>
		private List<int> m_tempNpcList;
		
		/// <summary>
		/// Reused result of getNpcTriggerTaskCurTargetIDWithMagicID; each call clears and refills
		/// it.
		/// </summary>
		private List<int> m_tempTargetList;
		
		/// <summary>
		/// Reused result of getFinishTargetIDCount; each call overwrites both fields.
		/// </summary>
		private KeyValueVO m_targetVO;
		//主线任务配置ID
		private List<int> m_mainTaskConfigIDList;
		
		public void addTaskNewNotce(int taskID)
		{
			if(m_taskNewNoticeList.Contains(taskID)==false)
			{
				m_taskNewNoticeList.Add(taskID);
			}
		}
		
		public void removeTaskNewNotce(int taskID)
		{
			if(m_taskNewNoticeList.Contains(taskID))
			{
				m_taskNewNoticeList.Remove(taskID);
			}
		}
		
		public bool isTaskNeedNewNotice(int taskiD)
		{
			if(m_taskNewNoticeList.Contains(taskiD))
			{
				return true;
			}
			return false;
		}
		
		public bool hasTaskNewNotice()
		{

			if(m_taskNewNoticeList.Count>0)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Ids with no task config are skipped. For TYPE_MAIN, any noticed main quest matches. For
		/// other types, only non-main quests whose config type equals taskType and whose achieve id
		/// is 0 match, so a main quest never counts toward a non-main type.
		/// </summary>
		public bool hasTaskNewNoticeBy(int taskType)
		{
			foreach(int iTaskId in m_taskNewNoticeList)
			{
				TaskConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,iTaskId) as TaskConfigData;
				if(config==null)
				{
					continue;
				}
				bool bMainTask = this.isMainTask(iTaskId);
				if(taskType==TaskConfigData.TYPE_MAIN&&bMainTask)
				{
					return true;
				}
				if(bMainTask==false && config.getType()==taskType && config.getAchieveID()==0)
				{
					return true;
				}
			}
			return false;
		}
		
		public void removeAllTaskNewNotce()
		{
			m_taskNewNoticeList.Clear();
		}
		
		
		public void addWantedTask(WantedTaskTarget wantedTask)
		{
			// The indexer assignment replaces an existing entry instead of throwing on a duplicate
			// id.
			m_wantedTaskDic[wantedTask.taskid] = wantedTask;
		}
		
		public void removeWantedTask(int taskID)
		{
			if(m_wantedTaskDic.ContainsKey(taskID))
			{
				m_wantedTaskDic.Remove(taskID);
			}
		}
		
		public void removeAllWantedTask()
		{
			m_wantedTaskDic.Clear();
		}
		
		public WantedTaskTarget getWantedTask(int taskID)
		{
			if(this.m_wantedTaskDic.ContainsKey(taskID))
			{
				return m_wantedTaskDic[taskID];
			}
			return null;
		}
		
		/// <summary>
		/// 获取拉霸界面的地图的通缉任务信息
		/// </summary>
		/// <param name="servertoldCopy"></param>
		/// <returns></returns>
		public WantedTaskTarget getWantedTaskBy(int servertoldCopy)
		{
			// Returns the first target, in dictionary enumeration order, whose copyid matches.
			// That order is not defined, so when several wanted quests share a copy, which one
			// comes back is not fixed.
			foreach(int iTaskID in this.m_wantedTaskDic.Keys)
			{
				WantedTaskTarget target = this.m_wantedTaskDic[iTaskID];
				if(target.copyid == servertoldCopy)
				{
					return target;
				}
			}
			return null;
		}
		
		/// <summary>
		/// 是否会强制进入宫殿
		/// </summary>
		/// <returns></returns>
		public int isAlwayEnterJingLingGongDian()
		{
			// -1 means no forcing: either the const config list is empty, or the first quest is
			// past TASK_ACCEPT and the last quest is at least TASK_COMPLETE. For example, first
			// quest state 2 and last quest state 1 gives 1; last quest state 3 or 4 gives -1. A
			// first quest the player doesn't hold has state 0, which also gives 0.
			int forceType = -1;
			ConstConfigData constData = ConfigDataManagerCenter.getConstConfig(44);
			List<int> taskList = constData.getValueList();
			if(taskList.Count>0)
			{
				int firstTaskId = taskList[0];
				int curState = this.getTaskState(firstTaskId);
				if(curState<=TASK_ACCEPT)
				{
					forceType = 0;
				}
				else
				{
					int lastTaskId = taskList[taskList.Count-1];
					curState = this.getTaskState(lastTaskId);
					if(curState<TASK_COMPLETE)
					{
						forceType = 1;
					}
				}
			}
			return forceType;
		}
		
		/// <summary>
		/// Maps a server copy id to the copy actually entered, using the wanted-copy config row for
		/// that copy and the quest's wanted rank. The input id is returned unchanged when no wanted
		/// quest uses the copy or no config row exists.
		/// </summary>
		public int getWantedTaskRealEnterCopyID(int servercopyID)
		{
			
			foreach(int taskID in this.m_wantedTaskDic.Keys)
			{
				int copyid = this.m_wantedTaskDic[taskID].copyid;
				if(servercopyID != copyid)
				{
					continue;
				}
				TaskConfigData taskData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskID) as TaskConfigData;
				int rank = taskData.getWantedRank();
				WantedTaskCopyConfigData wantedTaskData = ConfigDataManagerCenter.getWantedTaskConfig(copyid,rank);
				if(wantedTaskData!=null)
				{
					return wantedTaskData.getRealEnterCopy();
				}
			}
			return servercopyID;
		}
		
		public int getWantedCopySpotState(int coptBagSpot)
		{
			CopyBagConfigData bagData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_COPY_BAG_SPOT,coptBagSpot) as CopyBagConfigData;
			// Only the first copy in the bag spot's copy list is checked against wanted quests.
			int serverCopyID = bagData.getCopyList()[0];
			WantedTaskTarget target = this.getWantedTaskBy(serverCopyID);
			if(target==null)
			{
				return WANTED_SPOT_NORMAL;
			}
			// A wanted target whose quest is missing from m_TaskDic, or is in any status other
			// than going or complete, reads as WANTED_SPOT_NORMAL.
			QuestInfoBase info = this.getTask(target.taskid);
			if(info!=null && info.status== TASK_GOING)
			{
				return WANTED_SPOT_WAITING_COPY;
			}
			else if(info!=null && info.status == TASK_COMPLETE)
			{
				return WANTED_SPOT_WAITING_SUBMIT;
			}
			return WANTED_SPOT_NORMAL;
		}
		
		public void addRefreshNpc(List<int> list)
		{
			// Replaces the whole city list rather than merging it, so NPCs missing from the new
			// list stop showing.
			m_cityRefreshList.Clear();
			m_cityRefreshList.AddRange(list);
		}
		
		public bool isCityNpcShow(int configid)
		{
			if(m_cityRefreshList.Contains(configid))
			{
				return true;
			}
			return false;
		}
		
		public bool isCopyNpcShow(int configid)
		{
			if(m_copyRefreshList.Contains(configid))
			{
				return true;
			}
			return false;
		}
		
		public void clearCopyShowNpc(int configid)
		{
			if(m_copyRefreshList.Contains(configid))
			{
				m_copyRefreshList.Remove(configid);
			}
		}
		
		public void saveEnterServerCopy(int serverToldCopy)
		{
			m_saveServerToldEnterCopy = serverToldCopy;
		}
		
		public int getEnterServerCopy()
		{
			return m_saveServerToldEnterCopy;
		}
		
		public void saveLastWantedCopy(int copyId)
		{
			m_savedLastWantedCopy = copyId;
		}
		
		public int getLastWantedCopy()
		{
			return m_savedLastWantedCopy;
		}
		
		/// <summary>
		/// 客户端生成副本里面的刷新npc
		/// </summary>
		/// <param name="copyid"></param>
		public void clientGenerateCopyShowNpc(int copyid)
		{
			// Builds (npc id, remaining count) pairs from going quests whose current target is a
			// pass-word target. Each qualifying target's NPC must be of type 105 and have this
			// copy as its collection copy. m_copyRefreshList is then rebuilt from those pairs, so
			// isCopyNpcShow reflects only this call.
			if(m_tempNpcShowList==null)
			{
				m_tempNpcShowList = new List<KeyValueVO>();
			}
			else
			{
				m_tempNpcShowList.Clear();
			}
			//npcid-数量
			//获取出需要召唤的NPC列表
			foreach(int taskId in m_TaskDic.Keys)
			{
				QuestInfoBase questData = m_TaskDic[taskId];
				//只有任务进行中的才会出
				if(questData.status!= TASK_GOING)
				{
					continue;
				}
				// Only the currently shown target counts, so a pass-word target later in the
				// quest's target list adds nothing yet.
				int targetID = getCurShowTargetID(taskId);
				TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,targetID) as TaskTargetConfigData;
				if(targetData==null)
				{
					continue ;
				}
				if(targetData.getType()!= TaskTargetConfigData.TYPE_PASS_WORD)
				{
					continue  ;
				}
				//密码任务
				//密语任务中的NPC如果要是生活采集型者需要判断此次副本只需求生成多少个npc
				int npcid = targetData.getParam1();
				NPCConfigData npcData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC,npcid) as NPCConfigData;
				if(npcData.getType()!=105)
				{
					continue ;
				}
				//是副本采集类型的
				int copyCaijiID = npcData.getCaiJiCopyID();
				if(copyid == copyCaijiID)
				{
					int needCount = targetData.getTargetNeedCount();
					int finishCount = getTargetFinishCount(taskId,targetID);
					// Example: a need count of 5 with 2 finished leaves 3, so up to three NPC
					// config ids are drawn. Zero or negative remainders add no entry.
					int lastCount = needCount - finishCount;
					if(lastCount <= 0)
					{
						continue ;
					}
					KeyValueVO vo = new KeyValueVO(0,0);
					vo.m_key = npcid;
					vo.m_value = lastCount;
					m_tempNpcShowList.Add(vo);
				}
			}
			// Cleared only after the whole quest scan, then filled by one randomCopyNpc call per
			// pair.
			m_copyRefreshList.Clear();
			foreach(KeyValueVO vo in m_tempNpcShowList)
			{
				randomCopyNpc(vo);
			}
		}
		
		/// <summary>
		/// 假定随机 做显示使用--完整客户端
		/// </summary>
		/// <param name="vo"></param>
		private void randomCopyNpc(KeyValueVO vo)
		{
			// The task-NPC table is built on first use and kept afterwards; doInitialize does not
			// reset it.
			if(m_taskNpcDic== null)
			{
				initTaskNpcDic();
			}
			if(m_tempNpcList==null)
			{
				m_tempNpcList = new List<int>();
			}
			else
			{
				m_tempNpcList.Clear();
			}
			int npcid = vo.m_key;
			int needCount = vo.m_value;
			// An NPC id with no client-side task-NPC rows adds nothing to the copy list.
			if(m_taskNpcDic.ContainsKey(npcid)==false)
			{
				return ;
			}
			List<int> configIds = m_taskNpcDic[npcid];
			foreach(int configid in configIds)
			{
				m_tempNpcList.Add(configid);
			}
			// Draws without replacement: each picked id is removed from the pool, so one id
			// appears at most once per pair. The loop ends at needCount picks or when the pool
			// empties. For example, a pool of 2 with need 3 yields 2 picks.
			for(int i=0;i<needCount && m_tempNpcList.Count>0;i++)
			{
				int size = m_tempNpcList.Count -1;
				int randomInt = UtilityFunction.rangeInt(0,size);
				int selfConfigId = m_tempNpcList[randomInt];
				m_copyRefreshList.Add(selfConfigId);
				m_tempNpcList.Remove(selfConfigId);
			}
		}
		
		/// <summary>
		/// 初始化 客户端的任务NPC配置数据集
		/// </summary>
		private void initTaskNpcDic()
		{	
			// Groups client-side task-NPC config ids by their NPC id; rows where isClient is false
			// are left out. The resulting lists are the pools that randomCopyNpc draws from.
			m_taskNpcDic = new Dictionary<int, List<int>>();
			Dictionary<int,BaseConfigData> dataDic = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.CONFIG_TASK_NPC);
			foreach(int iConfigId in dataDic.Keys)
			{
				TaskNpcConfigData config = (TaskNpcConfigData)dataDic[iConfigId];
				if(config.isClient()==false)
				{
					continue ;
				}
				List<int> configIds = null;
				int npcId = config.getNpcID();
				if(m_taskNpcDic.ContainsKey(npcId)==false)
				{
					configIds = new List<int>();
				}
				else
				{
					configIds = m_taskNpcDic[npcId];
				}
				configIds.Add(iConfigId);
				m_taskNpcDic[npcId] = configIds;
			}
		}
		
		/// <summary>
		/// 是否城市里出现的任务npc
		/// </summary>
		/// <param name="npcid"></param>
		/// <returns></returns>
		public bool isCityNpcTaskTrigger(int npcid)
		{
			//在任务列表选中进行中的任务
			foreach(int taskId in m_TaskDic.Keys)
			{
				QuestInfoBase questData = m_TaskDic[taskId];
				
				//只有任务进行中的才会出
				if(questData.status!=TASK_GOING)
				{
					continue;
				}
				int targetID = getCurShowTargetID(taskId);
				TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,targetID) as TaskTargetConfigData;
				if(targetData==null)
				{
					continue ;
				}
				if(targetData.getType()!= TaskTargetConfigData.TYPE_PASS_WORD)
				{
					continue  ;
				}
				//密码任务
				int npc= targetData.getParam1();
				if(npc==npcid)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// 根据npcid获取密码任务的任务ID
		/// </summary>
		/// <param name="npcid"></param>
		/// <returns></returns>
		public int getNpcTriggerTaskID(int npcid)
		{
			// Returns the first matching quest id in dictionary enumeration order, or 0 when none
			// match.
			foreach(int taskId in m_TaskDic.Keys)
			{
				QuestInfoBase questData = m_TaskDic[taskId];
				
				//只有任务进行中的才会出
				if(questData.status!= TASK_GOING)
				{
					continue;
				}
				int targetID = getCurShowTargetID(taskId);
				TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,targetID) as TaskTargetConfigData;
				if(targetData==null)
				{
					continue ;
				}
				if(targetData.getType()!= TaskTargetConfigData.TYPE_PASS_WORD)
				{
					continue  ;
				}
				//密码任务
				int npc= targetData.getParam1();
				if(npc==npcid)
				{
					return taskId;
				}
			}
			return 0;
		}
		
		public List<int> getNpcTriggerTaskCurTargetIDWithMagicID(int npcid,int magicID)
		{
			// Unlike the single-result lookups, this collects every match and also requires the
			// target's talk magic id to equal magicID. The returned list is shared and is cleared
			// on the next call.
			if(m_tempTargetList==null)
			{
				m_tempTargetList = new List<int>();
			}
			else
			{
				m_tempTargetList.Clear();
			}
			foreach(int taskId in m_TaskDic.Keys)
			{
				QuestInfoBase questData = m_TaskDic[taskId];
				//只有任务进行中的才会出
				if(questData.status!= TASK_GOING)
				{
					continue;
				}
				int targetID = getCurShowTargetID(taskId);
				TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,targetID) as TaskTargetConfigData;
				if(targetData==null)
				{
					continue ;
				}
				if(targetData.getType()!= TaskTargetConfigData.TYPE_PASS_WORD)
				{
					continue  ;
				}
				//密码任务
				int npc= targetData.getParam1();
				int magic = targetData.getNpcTalkMaigcID();
				if(npc==npcid && magic == magicID)
				{
					int targetid = this.getCurShowTargetID(taskId);
					m_tempTargetList.Add(targetid);
				}
			}
			return m_tempTargetList;
		}
		/// <summary>
		/// 获取任务之间 NPC触发任务
		/// </summary>
		/// <param name="npcid"></param>
		/// <returns></returns>
		public int getNpcTriggerTaskCurTargetID(int npcid)
		{
			// Returns the current target id of the first matching quest, or 0 when none match.
			foreach(int taskId in m_TaskDic.Keys)
			{
				QuestInfoBase questData = m_TaskDic[taskId];
				//只有任务进行中的才会出
				if(questData.status!= TASK_GOING)
				{
					continue;
				}
				int targetID = getCurShowTargetID(taskId);
				TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,targetID) as TaskTargetConfigData;
				if(targetData==null)
				{
					continue ;
				}
				if(targetData.getType()!= TaskTargetConfigData.TYPE_PASS_WORD)
				{
					continue  ;
				}
				//密码任务
				int npc= targetData.getParam1();
				if(npc==npcid)
				{
					int targetid = this.getCurShowTargetID(taskId);
					return targetid;
				}
			}
			return 0;
		}
		
		/// <summary>
		/// 初始化方法
		/// </summary>
		public bool doInitialize()
		{
			// Recreates the quest, NPC-index, refresh, wanted and notice collections, which is how
			// doResetController wipes state. m_mainTaskConfigIDList is built only while it is
			// null, so it survives resets. The task config table must already be loaded, because
			// initMainTaskConfigList reads it.
			m_copyRefreshList = new List<int>();
			m_cityRefreshList = new List<int>();
			m_tempList = new List<QuestInfoBase>();
			m_progressList = new List<QuestInfoBase>();
			m_finsihList = new List<QuestInfoBase>();
			m_commitList = new List<QuestInfoBase>();
			m_canAcceptList = new List<QuestInfoBase>();
			m_showList = new List<QuestInfoBase>();
			m_TaskDic = new Dictionary<int, QuestInfoBase>();
			m_npcTaskMap = new Dictionary<int, List<QuestInfoBase>>();
			m_wantedTaskDic = new Dictionary<int, WantedTaskTarget>();
			initMainTaskConfigList();
			m_taskNewNoticeList = new List<int>();
			return true;
		}
		
		/// <summary>
		/// 重置
		/// </summary>
		public void doResetController()
		{
			doInitialize();
		}

		/// <summary>
		/// 添加一个任务  增加完NPC任务之后判断是否是新手引导任务
		/// </summary>
		/// <param name="taskInfo"></param>
		/// <returns></returns>
		public bool addTask(QuestInfoBase taskInfo)
		{
			// A quest id not yet held is stored and indexed by NPC even when its task config is
			// missing; in that case the method returns false after storing it. For an unseen quest
			// the result is true unless its status is TASK_SUBMIT. For a held quest the result is
			// true only when a main quest moves from TASK_SHOW to TASK_GOING.
			QuestInfoBase info = this.getTask(taskInfo.questid);
			if(info == null)
			{
				m_TaskDic[taskInfo.questid] = taskInfo;
				this.addNPCTask(taskInfo);
				
				TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskInfo.questid) as TaskConfigData;
				if(taskConfigData==null)
				{
					return false;
				}
				// The player's follow list is updated whenever the config's add-follow or
				// remove-follow status equals the incoming status.
				if(taskConfigData.getAddFollows()==taskInfo.status)
				{
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().addTaskFollows(taskInfo.questid);
				}
				
				if(taskConfigData.getRemoveFollows()==taskInfo.status)
				{
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().removeTaskFollows(taskInfo.questid);
				}
				
				if(taskInfo.status!=TASK_SUBMIT)
				{
					return true;
				}
			}
			else
			{
				int oldStatus = info.status;
				bool isShowMsgInMsgBar = true;
				TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskInfo.questid) as TaskConfigData;
				if(taskConfigData==null)
				{
					return false;
				}
				bool isMainTask = this.isMainTask(taskInfo.questid);
				
				// Runs only on the change into TASK_COMPLETE. It posts a statistics message, then
				// takes the first matching branch to pick the notice text. Wanted quests and the
				// ZHUANSHE type post no notice.
				if(taskInfo.status == TASK_COMPLETE && oldStatus!= taskInfo.status)
                {
					StatisticsVo statVo = new StatisticsVo();
					statVo.nType = 10;
					statVo.nValue = taskInfo.questid;
					ApplicationFacade.getInstance().SendNotification("POST_STATISTICS_MESSAGE",statVo);
					string noticeText = string.Empty;
					if(taskConfigData.getType()==TaskConfigData.TYPE_DAILY)
					{
						noticeText = LanguageConfig.instance.getCommonString(355,taskConfigData.getName());
					}
					else if(taskConfigData.getEndNpc() >0)
					{
						noticeText = LanguageConfig.instance.getCommonString(360,taskConfigData.getName());
					}
					else if(taskConfigData.isRealSubTask() == true)
					{
						noticeText = LanguageConfig.instance.getCommonString(360,taskConfigData.getName());
					}
					else if(taskConfigData.getType()==TaskConfigData.TYPE_WANTED)
					{
						isShowMsgInMsgBar = false;
					}
					else if(taskConfigData.getType()==(int)TASKTYPE.ZHUANSHE_TASK)
					{
						isShowMsgInMsgBar = false;
					}
					else if(taskConfigData.getAchieveID() > 0)
					{
						bool isOpenZahuokewu = AppCC.instance.myPlayerController.isSysOpen(12);
						if(isOpenZahuokewu==false)
						{
							isShowMsgInMsgBar = false;
						}
						else
						{
							isShowMsgInMsgBar = true;
						}
						isShowMsgInMsgBar = false;
						noticeText = LanguageConfig.instance.getCommonString(2104,taskConfigData.getName());
					}
					else
					{
						noticeText = LanguageConfig.instance.getCommonString(356,taskConfigData.getName());
					}
					if(isShowMsgInMsgBar == true)
					{
						KeyValueVO vo = new KeyValueVO(0,0);
						vo.m_key = taskInfo.questid;
						vo.m_param = noticeText;
						ApplicationFacade.getInstance().SendNotification("ADD_ONE_COMPLETE_TASK_NOTICE",vo);
					}
				}
                bool refresh_main_task = false;
				// A main quest leaving TASK_SHOW for TASK_GOING is the only change that makes
				// addTask return true for a held quest.
				if(isMainTask==true && info.status == TASK_SHOW && taskInfo.status==TASK_GOING)
				{
					refresh_main_task = true;
				}
				
				bool refresh_countInMsgBar = false;
				//需要在msgbar显示进度生成的任务
				if(isMainTask==true || taskConfigData.isRealSubTask())
				{
					refresh_countInMsgBar = true;
				}
				
				//如果任务是进度型的需要在 msgbar 中显示 进度
				if(taskInfo.status == TASK_GOING && info.progress.Count>0 && taskInfo.progress.Count>0
					&&refresh_countInMsgBar==true)
				{
					TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,info.progress[0].id) as TaskTargetConfigData;
					int oldCount = info.progress[0].count;
					int needCount = targetData.getParam2();
					
					int newCount = taskInfo.progress[0].count;
					if(newCount > oldCount && newCount < needCount)
					{
						string message = LanguageConfig.instance.getCommonString(671,taskConfigData.getName(),newCount,needCount);
						KeyValueVO vo = new KeyValueVO(0,0);
						vo.m_key = taskInfo.questid;
						vo.m_param = message;
						ApplicationFacade.getInstance().SendNotification("ADD_ONE_PROGRESS_COMPLETE_TASK_NOTICE",vo);
						
					}
				}
				if(taskConfigData.getAddFollows()==taskInfo.status)
				{
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().addTaskFollows(taskInfo.questid);
				}
				if(taskConfigData.getRemoveFollows()==taskInfo.status)
				{
					ApplicationControllerCenter.getInstance().myPlayerApplicationController().removeTaskFollows(taskInfo.questid);
				}
				// The stored object is updated in place, so references already held in
				// m_npcTaskMap lists and by callers see the new status and progress. The progress
				// entries are shared with the incoming object.
				info.status = taskInfo.status;
				info.progress.Clear();
				QuestTargetBase targetVO = null;
				for(int i=0,icount = taskInfo.progress.Count;i<icount;i++)
				{
					targetVO = taskInfo.progress[i];
					info.progress.Add(targetVO);
				}
				// Re-indexes the quest under the NPC that matches its new status.
				addNPCTask(info);
				
				if(refresh_main_task==true)
				{
					return true;
				}
			}
			return false;
		}
		
		
		/// <summary>
		/// 增加npc任务信息
		/// </summary>
		/// <param name="taskInfo"></param>
		public void addNPCTask(QuestInfoBase taskInfo)
		{
			// Submitted quests are never indexed. Going and complete quests go under the end NPC;
			// every other status goes under the start NPC.
			if(taskInfo.status==TASK_SUBMIT)
			{
				return ;
			}
			TaskConfigData taskData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskInfo.questid) as TaskConfigData;
			if(taskData==null)
			{
				return ;
			}
			
			int npcId = 0;
			if(taskInfo.status == TASK_GOING)
			{
				npcId = taskData.getEndNpc();
			}
			else if(taskInfo.status == TASK_COMPLETE)
			{
				npcId = taskData.getEndNpc();
			}
			else
			{
				npcId = taskData.getStartNpc();
			}
			//任务关联NPC
			NPCConfigData npcData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_NPC,npcId) as NPCConfigData;
			
			if(npcData == null)
			{
				return ;
			}
			
			// If the quest is already listed under this NPC, only its status is copied onto the
			// listed object; otherwise the quest is appended. A missing NPC key gets a new
			// one-element list.
			if(m_npcTaskMap.ContainsKey(npcId))
			{
				bool isNew = false;
				List<QuestInfoBase> oldList = m_npcTaskMap[npcId];
				QuestInfoBase oldQuestInfo = null;
				for(int i=0,tempLength = oldList.Count;i<tempLength;i++)
				{
					oldQuestInfo = oldList[i];
					if(oldQuestInfo.questid==taskInfo.questid)
					{
						oldQuestInfo.status = taskInfo.status;
						
						isNew = true;
						break;
					}
				}
				if(isNew==false)
				{
					oldList.Add(taskInfo);
				}
			}
			else
			{
				List<QuestInfoBase> newList = new List<QuestInfoBase>();
				newList.Add(taskInfo);
				m_npcTaskMap.Add(npcId,newList);
			}
		}
		
		/// <summary>
		/// 移除NPC相关联的任务
		/// </summary>
		/// <param name="taskInfo"></param>
		public void removeNPCTask(QuestInfoBase taskInfo)
		{
			// Removes the object from both the start NPC list and the end NPC list, since
			// addNPCTask may have placed it under either one depending on its status.
			TaskConfigData taskData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskInfo.questid) as TaskConfigData;
			if(taskData==null)
			{
				return ;
			}
			int startnpc = taskData.getStartNpc();
			int overnpc = taskData.getEndNpc();
			if(m_npcTaskMap.ContainsKey(startnpc))
			{
				List<QuestInfoBase> startList = m_npcTaskMap[startnpc];
				if(startList.Contains(taskInfo))
				{
					startList.Remove(taskInfo);
				}
			}
			if(m_npcTaskMap.ContainsKey(overnpc))
			{
				List<QuestInfoBase> endList = m_npcTaskMap[overnpc];
				if(endList.Contains(taskInfo))
				{
					endList.Remove(taskInfo);
				}
			}
		}
		
		/// <summary>
		/// 获取一个任务
		/// </summary>
		/// <param name="taskid"></param>
		/// <returns></returns>
		public QuestInfoBase getTask(int taskid)
		{
			if(m_TaskDic.ContainsKey(taskid))
			{
                return m_TaskDic[taskid];
			}
			return null;
		}

		/// <summary>
		/// 获取任务状态
		/// </summary>
		/// <param name="taskId"></param>
		/// <returns> 0 没有任务</returns>
		public int getTaskState(int taskId)
		{
			// Returns 0, equal to TASK_NONE, when the quest is not held.
			QuestInfoBase info = this.getTask(taskId);
			if(info!=null)
			{
				return info.status;				
			}
			return 0;
		}
		
		public bool isTaskCommit(int taskId)
		{
			QuestInfoBase info = this.getTask(taskId);
			if(info!=null)
			{
				return info.status==TASK_SUBMIT;				
			}
			return false;
		}
		
		/// <summary>
		/// 根据NPCID获取NPC的所有任务
		/// </summary>
		/// <param name="npcId"></param>
		/// <returns></returns>
		public List<QuestInfoBase> getNPCTaskList(int npcId)
		{
			if(m_npcTaskMap.ContainsKey(npcId))
			{
				return m_npcTaskMap[npcId];
			}
			return null;
		}
		
		/// <summary>
		/// 获取NPC的最优先任务
		/// </summary>
		/// <param name="npcId"></param>
		/// <returns></returns>
		public QuestInfoBase getNPCFirstTask(int npcId)
		{
			// Returns the first task, in list order, that is complete or acceptable. Neither
			// status outranks the other beyond its position in the list. Returns null when neither
			// occurs or the NPC has no list.
			if(m_npcTaskMap.ContainsKey(npcId))
			{
				List<QuestInfoBase> npcTasks = m_npcTaskMap[npcId];
				QuestInfoBase task = null;
				for(int i=0,length = npcTasks.Count;i<length;i++)
				{
					task = npcTasks[i];
					if(task.status==TASK_COMPLETE)
					{
						return task;
					}
					else if(task.status==TASK_ACCEPT)
					{
						return task;
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// 获取NPC的信息
		/// </summary>
		/// <param name="npcId"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		public int getNPCTaskID(int npcId,int state)
		{
			// Exact status match; returns the first such quest id in list order, or 0.
			if(m_npcTaskMap.ContainsKey(npcId))
			{
				List<QuestInfoBase> npcTasks = m_npcTaskMap[npcId];
				for(int i=0,length = npcTasks.Count;i<length;i++)
				{
					if(npcTasks[i].status==state)
					{
						return npcTasks[i].questid;
					}
				}
			}
			return 0;
		}
		
		/// <summary>
		/// 获取NPC的最高优先级任务状态
		/// 优先级排序：完成状态 》 接受状态 》 进行状态 》 提交状态 》 显示状态
		/// </summary>
		/// <param name="npcId"></param>
		/// <returns></returns>
		public int getNPCTaskState(int npcId)
		{
			// Each status counts only when the NPC plays the matching role. Complete quests count
			// only when this NPC is their end NPC, acceptable ones only at their start NPC, and
			// going ones only at their end NPC; submitted and shown quests count at any NPC.
			// Example: one acceptable quest starting here plus one complete quest ending here
			// returns TASK_COMPLETE.
			bool hasGiveState = false;
			bool hasAcceptState = false;
			bool hasCompleteState = false;
			bool hasCommitState = false;
			bool hasShowState = false;
			if(m_npcTaskMap.ContainsKey(npcId))
			{
				List<QuestInfoBase> npcTasks = m_npcTaskMap[npcId];
				for(int i=0,length = npcTasks.Count;i<length;i++)
				{
					TaskConfigData taskData =  ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,npcTasks[i].questid) as TaskConfigData;
					int startnpc = taskData.getStartNpc();
					int overnpc = taskData.getEndNpc();
					if(npcTasks[i].status==TASK_COMPLETE)
					{
						if(overnpc ==  npcId)
						{
							hasGiveState = true;
                        }
					}
					else if(npcTasks[i].status==TASK_ACCEPT)
					{
						if(startnpc == npcId)
						{
							hasAcceptState = true;
						}
					}
					else if(npcTasks[i].status==TASK_GOING)
					{
						if(overnpc == npcId)
						{
							hasCompleteState = true;
						}
					}
					else if(npcTasks[i].status==TASK_SUBMIT)
					{
						hasCommitState = true;
					}
					else if(npcTasks[i].status==TASK_SHOW)
					{
						hasShowState = true;
					}
				}
			}
			if(hasGiveState==true)
			{
				return TASK_COMPLETE;
			}
			if(hasAcceptState==true)
			{
				return TASK_ACCEPT;
			}
			if(hasCompleteState==true)
			{
				return TASK_GOING;
			}
			if(hasCommitState==true)
			{
				return TASK_SUBMIT;
			}
			if(hasShowState==true)
			{
				return TASK_SHOW;
			}
			return TASK_NONE;
		}
		


		/// <summary>
		/// 移除任务
		/// </summary>
		/// <param name="taskID"></param>
		public void removeTask(int taskID)
		{
			// Main quests stay in m_TaskDic marked TASK_SUBMIT, where getMainTaskCur can still
			// pick the highest submitted main quest; their NPC index entries are left in place.
			// Other quests leave both the NPC index and the dictionary.
			if(m_TaskDic.ContainsKey(taskID))
			{
				if(m_mainTaskConfigIDList.Contains(taskID)==true)
				{
					//从服务器移除了主线任务
					QuestInfoBase info = m_TaskDic[taskID];
					info.status = TASK_SUBMIT;
				}
				else
				{
					removeNPCTask(m_TaskDic[taskID]);
					m_TaskDic.Remove(taskID);
				}
			}
		}
		
		/// <summary>
		/// 清空任务
		/// </summary>
		public void clearTask()
		{
			// Only the quest and NPC maps are cleared. Wanted targets, notices and refresh lists
			// are kept.
			m_TaskDic.Clear();
			m_npcTaskMap.Clear();
		}
		
		/// <summary>
		/// 根据任务类型和状态 清除指定任务
		/// </summary>
		/// <param name="taskType"></param>
		/// <param name="taskState"></param>
		public void clearTaskListBy(int taskType, int taskState)
		{
			// The keys are copied first because removeTask can delete from m_TaskDic. Enumerating
			// the live key collection while removing would throw InvalidOperationException.
			foreach(int taskId in new List<int>(m_TaskDic.Keys))
			{
				QuestInfoBase info = m_TaskDic[taskId];
				TaskConfigData config = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskId) as TaskConfigData;
				int state = info.status;
				if(taskType==config.getType() && taskState ==state)
				{
					this.removeTask(taskId);
				}
			}
		}
		
		/// <summary>
		/// 获取任务显示目标id
		/// </summary>
		/// <param name="taskid"></param>
		/// <returns></returns>
		public int getCurShowTargetID(int taskid)
		{
			// Returns the first target, in config order, whose finish count is below its need
			// count. If every target is done it returns the last target, and it returns 0 when
			// there is no config or the target list is empty. Example: targets [A, B, C] with A
			// done and B at 1/3 give B; all done gives C. Complete and submitted quests report
			// every target as done, so they always give the last target.
			int targetID = 0;
			TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK, taskid) as TaskConfigData;
			if(taskConfigData==null)
			{
				return targetID;
			}
			List<int> targetIDList = taskConfigData.getTargetList();
			int tempTargetID = 0;
			TaskTargetConfigData tempTargetData = null;
			for(int i=0,iCount =targetIDList.Count;i<iCount;i++)
			{
				tempTargetID = targetIDList[i];
				tempTargetData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,tempTargetID) as TaskTargetConfigData;
				int finishCount = getTargetFinishCount(taskid,tempTargetID);
				int needCount = tempTargetData.getTargetNeedCount();
				if(finishCount < needCount)
				{
					targetID = tempTargetID;
					break;
				}
			}
			if(targetID==0 && targetIDList.Count >0)
			{
				targetID = targetIDList[targetIDList.Count-1];
			}
			return targetID;
		}

        /// <summary>
        /// The key counts progress entries whose count has reached the target's need; the value is
        /// the total number of targets in config. Example: 3 configured targets with two progress
        /// entries, one of them done, gives (1, 3). Targets that have no progress entry never add
        /// to the key. The returned object is shared.
        /// </summary>
        public KeyValueVO getFinishTargetIDCount(int taskid)
        {
            if(m_targetVO==null)
			{
				m_targetVO = new KeyValueVO(0,0);
			}
			QuestInfoBase info = getTask(taskid);
			m_targetVO.m_key =0;
			
			TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK, taskid) as TaskConfigData;
			m_targetVO.m_value = taskConfigData.getTargetList().Count;
            
			if(info!=null)
			{
				QuestTargetBase tempTargetInfo = null;
				TaskTargetConfigData tempData = null;
				for(int i=0,icount = info.progress.Count;i<icount;i++)
				{
					tempTargetInfo = info.progress[i];
					tempData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,tempTargetInfo.id) as TaskTargetConfigData;
					int needCount = getTargetFinishCount(taskid,tempTargetInfo.id);
					int maxcount = tempData.getTargetNeedCount();
					if(needCount >= maxcount)
					{
						m_targetVO.m_key +=1;
					}
				}
			}
			return m_targetVO;
        }
		
		/// <summary>
		/// 获取某个目标的完成次数
		/// </summary>
		/// <param name="taskid"></param>
		/// <param name="targetID"></param>
		/// <returns></returns>
		public int getTargetFinishCount(int taskid,int targetID)
		{
			// A complete or submitted quest reports the target's full need count whatever its
			// progress says. Otherwise the count comes from the matching progress entry, or is 0
			// when there is no entry or no quest.
			int count = 0;
			QuestInfoBase info = this.getTask(taskid);
			if(info!=null)
			{
				int taskState = info.status;
				if(taskState == TASK_COMPLETE || taskState ==TASK_SUBMIT)
				{
					TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK_TARGET,targetID) as TaskTargetConfigData;
					int needcount = targetData.getTargetNeedCount();
					return needcount;
				}
				QuestTargetBase progressTarget = null;
				for(int i=0,iCount =info.progress.Count;i<iCount;i++)
				{
					progressTarget = info.progress[i];
					if(progressTarget.id==targetID)
					{
						count = progressTarget.count;
						break;
					}
				}
			}
			return count;
		}
		
		/// <summary>
		/// 是否主线任务
		/// </summary>
		/// <param name="taskID"></param>
		/// <returns></returns>
		public bool isMainTask(int taskID)
		{
			if(m_mainTaskConfigIDList.Contains(taskID)==false)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// 获取当前主线任务
		/// </summary>
		/// <returns></returns>
		public QuestInfoBase getMainTaskCur()
		{
			// Returns the first held main quest that is not submitted, in enumeration order. If
			// every held main quest is submitted, it returns the one with the highest quest id.
			// Example: submitted 101 and 105 plus going 106 gives 106; only 101 and 105 gives 105.
			// Returns null when no main quest is held.
			QuestInfoBase mainTask = null;
			//已经完成的
			QuestInfoBase curMainTask = null;
			foreach(int taskId in m_TaskDic.Keys)
			{
				if(m_mainTaskConfigIDList.Contains(taskId)==false)
				{
					continue ;
				}
				QuestInfoBase questData = m_TaskDic[taskId];
				if(questData.status==TASK_SUBMIT)
				{
					if(mainTask==null)
					{
						mainTask = questData;
						continue;
					}
					if(questData.questid > mainTask.questid)
					{
						mainTask = questData;
					}
				}
				else
				{
					curMainTask = questData;
					return curMainTask;
				}
			}
			return mainTask;
		}
		
		/// <summary>
		/// 主线任务配置ID
		/// </summary>
		private void initMainTaskConfigList()
		{
			// A main quest must have type TYPE_SUB, be flagged main in config, and be open.
			if(m_mainTaskConfigIDList==null)
			{
				m_mainTaskConfigIDList = new List<int>();
				Dictionary<int,BaseConfigData> taskTable = ConfigDataManagerCenter.getInstance().getDataArray(ConfigDataType.CONFIG_TASK);
                foreach(TaskConfigData config in taskTable.Values)
				{
					if(config.getType() != TaskConfigData.TYPE_SUB)
					{
						continue;
					}
					if(config.isMainTask() == false)
					{
						continue;
					}
					if(config.isOpen()==true)
					{
						m_mainTaskConfigIDList.Add(config.getId());
					}
				}
			}
		}
		
		/// <summary>
		/// 获取某个 类型的 任务list  仅排序
		/// </summary>
		/// <param name="taskType"></param>
		/// <returns></returns>
		public List<QuestInfoBase> getTaskListBy(int taskType,bool isSort)
		{
			// TYPE_MAIN is looked up as TYPE_SUB and then narrowed by isMainTask. TYPE_SUB keeps
			// only real sub quests, and a type of 0 matches every quest. Without sorting, quests
			// enter m_tempList in enumeration order and the buckets stay empty, so the appends
			// below add nothing.
			m_tempList.Clear();
			m_progressList.Clear();
			m_finsihList.Clear();
			m_commitList.Clear();
			m_canAcceptList.Clear();
			m_showList.Clear();
			int _taskType = taskType;
			if(taskType ==TaskConfigData.TYPE_MAIN)
			{
				_taskType = TaskConfigData.TYPE_SUB;
			}
			foreach(int taskid in m_TaskDic.Keys)
			{
				QuestInfoBase quest = m_TaskDic[taskid];
				TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK, taskid) as TaskConfigData;
				if(taskConfigData == null)
				{
					continue ;
				}
				if(taskConfigData.getType() == _taskType || _taskType ==0)
				{
					if(taskType == TaskConfigData.TYPE_MAIN)
					{
						bool msb = this.isMainTask(taskid);
						if(msb==false)
						{
							continue ;
						}
					}
					if(taskType == TaskConfigData.TYPE_SUB)
					{
						bool realSub = taskConfigData.isRealSubTask();
						if(realSub == false)
						{
							continue ;
						}
					}
					if(isSort==false)
					{
						m_tempList.Add(quest);
					}
					else
					{
						if(quest.status == TASK_GOING)
						{
							m_progressList.Add(quest);
						}
						else if(quest.status == TASK_COMPLETE)
						{
							m_finsihList.Add(quest);
						}
						else if(quest.status == TASK_SUBMIT)
						{
							m_commitList.Add(quest);
						}
						else if (quest.status == TASK_ACCEPT)
						{
							m_canAcceptList.Add(quest);
						}
						else if(quest.status == TASK_SHOW)
						{
							//主线任务才会有这种状态
							m_showList.Add(quest);
						}
					}
				}
			}
			// Sorted order is complete, acceptable, going, then shown (main only), then submitted.
			// Daily lists leave submitted quests out.
			m_tempList.InsertRange(m_tempList.Count,m_finsihList);
			m_tempList.InsertRange(m_tempList.Count,m_canAcceptList);
			m_tempList.InsertRange(m_tempList.Count,m_progressList);
			if(taskType == TaskConfigData.TYPE_MAIN)
			{
				m_tempList.InsertRange(m_tempList.Count,m_showList);
			}
			if(taskType != TaskConfigData.TYPE_DAILY)
			{
				m_tempList.InsertRange(m_tempList.Count,m_commitList);
			}
			
			return m_tempList;
		}
		
		public bool hasCanCommitTask()
		{
			// True as soon as any held quest of any type is complete.
			foreach(int taskid in m_TaskDic.Keys)
			{
				QuestInfoBase questInfo = m_TaskDic[taskid];
				if(questInfo.status!=TASK_COMPLETE)
				{
					continue ;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// 是否有指定分类的进行中任务
		/// </summary>
		/// <param name="taskType"></param>
		public bool hasDoingTaskBy(int taskType)
		{
			// For TYPE_MAIN, only main quests count. For other types, main quests and quests with
			// a non-zero achieve id are skipped, so a going main quest never makes a non-main type
			// return true.
			foreach(int taskid in m_TaskDic.Keys)
			{
				QuestInfoBase questInfo = m_TaskDic[taskid];
				TaskConfigData taskData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskid) as TaskConfigData;
				if(taskData == null)
				{
					continue ;
				}
				bool bMainTask = this.isMainTask(taskid);
				if(taskType==TaskConfigData.TYPE_MAIN && bMainTask)
				{
					if(questInfo.status!=TASK_GOING)
					{
						continue ;
					}
					return true;
				}
				else if(bMainTask==false && taskData.getAchieveID() ==0)
				{
					if(taskData.getType() != taskType)
					{
						continue ;
					}
					if(questInfo.status!=TASK_GOING)
					{
						continue ;
					}
					return true;
				}
				//有的话 一次就行 可以退出循环了
				
			}
			return false;
		}
		
		/// <summary>
		/// 是否有指定分类的可以提交的任务
		/// </summary>
		/// <param name="taskType"></param>
		public bool hasCanCommitTaskBy(int taskType)
		{
			// Same type rules as hasDoingTaskBy, applied to complete quests instead of going ones.
			foreach(int taskid in m_TaskDic.Keys)
			{
				QuestInfoBase questInfo = m_TaskDic[taskid];
				TaskConfigData taskData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskid) as TaskConfigData;
				if(taskData == null)
				{
					continue ;
				}
				bool bMainTask = this.isMainTask(taskid);	
				if(taskType==TaskConfigData.TYPE_MAIN && bMainTask)
				{
					if(questInfo.status!=TASK_COMPLETE)
					{
						continue ;
					}
					return true;
				}
				else if(bMainTask==false && taskData.getAchieveID() ==0)
				{
					if(taskData.getType() != taskType)
					{
						continue ;
					}
					if(questInfo.status!=TASK_COMPLETE)
					{
						continue ;
					}
					return true;
				}
				//有的话 一次就行 可以退出循环了
				
			}
			return false;
		}
		
		public bool hasWantedCanCommitTaskBy(int rank)
		{
			// A complete wanted quest matches only when its config parameter equals the rank asked
			// for.
			foreach(int taskid in m_TaskDic.Keys)
			{
				QuestInfoBase questInfo = m_TaskDic[taskid];
				TaskConfigData taskData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK,taskid) as TaskConfigData;
				
				if(taskData.getType() != TaskConfigData.TYPE_WANTED)
				{
					continue ;
				}
				if(taskData.getParam() != rank)
				{
					continue ;
				}
				if(questInfo.status!=TASK_COMPLETE)
				{
					continue ;
				}
				return true;
				//有的话 一次就行 可以退出循环了
				
			}
			return false;
		}
		
		/// <summary>
		/// 是否有指定分类和状态的任务
		/// </summary>
		/// <param name="taskType"></param>
		/// <param name="state"></param>
		/// <returns></returns>
		public List<QuestInfoBase> getTaskStateListBy(int taskType,int state)
		{
			// Clears and returns the shared m_tempList. For TYPE_SUB this excludes main quests,
			// where getTaskListBy instead keeps only real sub quests. A type of 0 matches nothing
			// here, unlike in getTaskListBy.
			m_tempList.Clear();
			int _taskType = taskType;
			if(taskType ==TaskConfigData.TYPE_MAIN)
			{
				_taskType = TaskConfigData.TYPE_SUB;
			}
			foreach(int taskid in m_TaskDic.Keys)
			{
				QuestInfoBase quest = m_TaskDic[taskid];
				TaskConfigData taskConfigData = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.CONFIG_TASK, taskid) as TaskConfigData;
				if(taskConfigData == null)
				{
					continue ;
				}
				if(taskConfigData.getType() == _taskType && quest.status == state)
				{
					if(taskType==TaskConfigData.TYPE_MAIN)
					{
						bool bMainTask = this.isMainTask(taskid);
						if(bMainTask==false)
						{
							continue;
						}
					}
					else if(taskType==TaskConfigData.TYPE_SUB)
					{
						bool bSubTask = this.isMainTask(taskid);
						if(bSubTask==true)
						{
							continue;
						}
					}
					m_tempList.Add(quest);
				}
			}
			return m_tempList;
		}

	}
}
