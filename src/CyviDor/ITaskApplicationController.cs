/*
 * Declares a task store exposed as an IApplicationController, with QuestInfoBase entries addressed
 * by integer task id. The same ids drive new-notice flags, per-target finish counts and state
 * queries. Other queries filter by task type, state, NPC id or config id. A separate group handles
 * WantedTaskTarget entries and the copy ids saved when a copy is entered.
 */
using System.Collections.Generic;
using com.bridano.v2.quest;

namespace CyviDor
{
    public interface ITaskApplicationController : IApplicationController
    {
        /// <summary>
        /// Only addTask returns a bool; removeTask and clearTask return nothing, so adding is the
        /// one step that reports an outcome.
        /// </summary>
        bool addTask(QuestInfoBase taskInfo);
        
        QuestInfoBase getTask(int taskid); 
        
        void removeTask(int taskID);
        
        void clearTask(); 
        
        void addTaskNewNotce(int taskID);

        void removeTaskNewNotce(int taskID);

        bool isTaskNeedNewNotice(int taskiD);

        bool hasTaskNewNotice();

        bool hasTaskNewNoticeBy(int taskType);

        void removeAllTaskNewNotce();
        
        void clearTaskListBy(int taskType, int taskState);

        /// <summary>
        /// getTargetFinishCount needs both the task id and a target id, while
        /// getFinishTargetIDCount returns one KeyValueVO for the whole task.
        /// </summary>
        int getTargetFinishCount(int taskid,int targetID);

        KeyValueVO getFinishTargetIDCount(int taskid);

        int getCurShowTargetID(int taskid);
        
        /// <summary>
        /// isSort lets the caller choose whether the list filtered by type comes back sorted;
        /// getTaskStateListBy filters by type and state instead.
        /// </summary>
        List<QuestInfoBase> getTaskListBy(int taskType, bool isSort);

        List<QuestInfoBase> getTaskStateListBy(int taskType, int state);

        bool hasCanCommitTask();

        bool hasCanCommitTaskBy(int taskType);

        bool hasDoingTaskBy(int taskType);

        bool hasWantedCanCommitTaskBy(int rank);
        
        QuestInfoBase getMainTaskCur();

        bool isMainTask(int taskID);

        List<QuestInfoBase> getNPCTaskList(int npcId);
        
        int getNPCTaskState(int npcId);

        int getNPCTaskID(int npcId, int state);
        
        QuestInfoBase getNPCFirstTask(int npcid);
        
        int getTaskState(int taskId);

        bool isTaskCommit(int taskId);

        void addRefreshNpc(List<int> list);
        
        bool isCityNpcShow(int configid);

        bool isCopyNpcShow(int configid);

        void clearCopyShowNpc(int configid);

        void clientGenerateCopyShowNpc(int copyid);

        bool isCityNpcTaskTrigger(int npcid);

        int getNpcTriggerTaskID(int npcid);

        int getNpcTriggerTaskCurTargetID(int npcid);

        List<int> getNpcTriggerTaskCurTargetIDWithMagicID(int npcid, int magicID);

        void addWantedTask(WantedTaskTarget wantedTask);

        void removeWantedTask(int taskID);

        void removeAllWantedTask();

        WantedTaskTarget getWantedTask(int taskid);

        WantedTaskTarget getWantedTaskBy(int servertoldCopy);

        int getWantedTaskRealEnterCopyID(int servercopyID);

        int getWantedCopySpotState(int coptBagSpot);

        /// <summary>
        /// saveEnterServerCopy with getEnterServerCopy, and saveLastWantedCopy with
        /// getLastWantedCopy, form two save and get pairs over a single int.
        /// </summary>
        void saveEnterServerCopy(int serverToldCopy);

        int getEnterServerCopy();

        void saveLastWantedCopy(int copyId);

        int getLastWantedCopy();

        int isAlwayEnterJingLingGongDian();
    }
}
