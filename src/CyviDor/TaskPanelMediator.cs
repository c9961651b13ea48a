/*
 * Drives the full-screen task panel: it watches quest, stat, system-unlock and NPC notifications,
 * refreshes the attached TaskPanelView only while the window is visible, and turns button presses
 * into accept, commit and pathfinding notifications. Static helpers route a quest or an NPC
 * interaction to its next step, such as walking to an NPC, opening a given tab or handing an NPC
 * task to the controller, without needing the window to be open. The requested tab travels through
 * m_openTap: TRY_OPEN_TASK_TAP stores it before showing the window, initData applies it while the
 * window is prepared, and hiding clears it. m_view is set in doInitUIs and cleared on destroy.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.quest;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Listens to its own view's buttons, which is why addEvent and removeEvent pass this to each
    /// wrapper.
    /// </summary>
    class TaskPanelMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        public TaskPanelMediator()
            : base("TASK_PANEL_MEDIATOR", "NewTaskPF",  CommonEnumDefine.WindowLayerIndex.FullScreen, 66, true, 0.3f,false, true)
        {
        }

        protected override bool showPromptIfSystenClosed()
        {
            return true;
        }

        /// <summary>
        /// Set in doInitUIs and nulled in doDestroyWindowInner; the notification cases that touch
        /// it do so only after isWindowVisibled passes.
        /// </summary>
        private TaskPanelView m_view;
        protected KeyValueVO m_levelVO;
        /// <summary>
        /// Tab requested from outside, with 0 meaning none; parsed from TRY_OPEN_TASK_TAP, applied
        /// in initData only when its system is open, and reset to 0 on hide.
        /// </summary>
        protected int m_openTap = 0;
        /// <summary>
        /// Set by OPEN_LEVEL_UP only while visible and cleared in doPrepareWindow, so it reflects
        /// level-ups during the current showing only.
        /// </summary>
        protected bool m_needOpenLevel = false;

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<TaskPanelView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.TASK_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.ALIVE_INFO_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.TRIGGER_TASK_NPC_CLICK);
            listInnerNotifies.Add(ApplicationNotificationCenter.ON_NPC_TALK_BTN_CLICK);
            listInnerNotifies.Add(ApplicationNotificationCenter.MAIN_TASK_FIND_TAEGET);
            listInnerNotifies.Add(ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_LEVEL_UP);
            listInnerNotifies.Add(ApplicationNotificationCenter.TRY_OPEN_TASK_TAP);
            // This notification is registered by a string literal rather than a constant, and
            // handleNotificationInner compares against the same literal, so both spellings must
            // stay identical.
            listInnerNotifies.Add("MY_GANG_DESTORY_NOTI");
        }

        /// <summary>
        /// Cases that only refresh the view return early when the window is hidden, since the next
        /// doPrepareWindow rebuilds the list through initData anyway; TRY_OPEN_TASK_TAP and the NPC
        /// and main-task cases run regardless because they either open the window or go through the
        /// static helpers.
        /// </summary>
        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name == ApplicationNotificationCenter.TASK_INFO_NOTI)
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The list is rebuilt first, then the tab markers for committable or new quests
                // are redrawn over it.
                m_view.refreshTaskList();
                m_view.setTabHasCommitTaskOrNewTask();
                
            }
            else if (notification.Name == "MY_GANG_DESTORY_NOTI")
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }

                if (  m_view.m_curSelectType == 6 )
                {
                    hideWindow();
                }

            }
            else if (notification.Name == ApplicationNotificationCenter.TRY_OPEN_TASK_TAP)
            {
                string taskType = (string)notification.Body;
                // int.Parse throws FormatException for a body that is not an integer string; a
                // body of "4" gives m_openTap 4, which initData later checks against the RishTask
                // system.
                m_openTap = int.Parse(taskType);
                // m_openTap is stored first so that it is already in place when initData reads it
                // while the window is prepared.
                GameFunction.showMediator(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
            }
            else if (notification.Name == ApplicationNotificationCenter.OPEN_LEVEL_UP)
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }

                m_levelVO = (KeyValueVO)notification.Body;

                m_needOpenLevel = true;
            }
            else if( notification.Name == ApplicationNotificationCenter.NEW_SYS_OPEN_NOTI)
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }

                m_view.judgeOpenSys();
            }
            else if (notification.Name == ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE)
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }

                m_view.updateNumDetails();
            }
            else if (notification.Name == ApplicationNotificationCenter.TRIGGER_TASK_NPC_CLICK)
            {
                int npcID = (int)notification.Body;
                triggerTaskNpcClick(npcID);
            }
            else if (notification.Name == ApplicationNotificationCenter.ON_NPC_TALK_BTN_CLICK)
            {
                int npcID = (int)notification.Body;
                onTaskTalkBtnClick(npcID);
            }
            else if (notification.Name == ApplicationNotificationCenter.MAIN_TASK_FIND_TAEGET)
            {
                int taskid = (int)notification.Body;
                mainTaskFindTarget(taskid);
            }
        }

        public TaskPanelView getView()
        {
            return m_view;
        }

        /// <summary>
        /// Moves the player toward whatever a quest needs next, chosen by its status. Accepted
        /// quests go to their current target's path, unless that target is a wanted or daily kind
        /// and an accepted quest of that kind exists, in which case the matching tab is shown
        /// instead; unaccepted and completed quests go to their start or end NPC path. A path ID of
        /// 0 means no NPC to walk to: with directCommit the quest is accepted or committed at once,
        /// otherwise the panel is opened. Unknown task IDs and other statuses do nothing.
        /// </summary>
        public static void mainTaskFindTarget(int taskid, bool directCommit=false)
        {
            // Only dereferenced on directCommit branches; in the calls shown, directCommit is true
            // only from onClickMainTask, when this panel is open.
            TaskPanelMediator mediator = ApplicationFacade.getInstance().RetrieveMediator(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR) as TaskPanelMediator;

            TaskConfigData taskCfg = ConfigDataManagerCenter.getInstance().getData
                ((int)ConfigDataType.CONFIG_TASK, taskid) as TaskConfigData;

            if (taskCfg == null)
            {
                return;
            }


            QuestInfoBase questInfo = AppCC.instance.taskController.getTask(taskid);

            if (questInfo.status == TaskController.STATE_ACCEPTED)
            {
                // The currently shown target, not the quest as a whole, decides which of the
                // branches below applies.
                int taskTargetID = AppCC.instance.taskController.getCurShowTargetID
                    (taskid);

                TaskTargetConfigData targetCfg = ConfigDataManagerCenter.getInstance().getData
                    ((int)ConfigDataType.CONFIG_TASK_TARGET, taskTargetID) as TaskTargetConfigData;

                // Both quest kinds below hand over to their own tab, as long as the player holds
                // at least one accepted quest of that kind.
                if (targetCfg.getType() == TaskTargetConfigData.TYPE_WANTED_TASK)
                {
                    List<QuestInfoBase> wantedQuestInfos = AppCC.instance.taskController.getTaskStateListBy(TaskConfigData.TYPE_WANTED, TaskController.STATE_ACCEPTED); ;
                    if (wantedQuestInfos.Count > 0)
                    {
                        // Example: from the panel's own button, directCommit is true and the
                        // visible list switches to the wanted tab in place; from
                        // MAIN_TASK_FIND_TAEGET it is false, so TRY_OPEN_TASK_TAP is sent and
                        // handled above by parsing the type string back into m_openTap and showing
                        // the window.
                        if (directCommit)
                        {
                            mediator.getView().setTaskList(TaskConfigData.TYPE_WANTED);
                        }
                        else
                        {
                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_OPEN_TASK_TAP, TaskConfigData.TYPE_WANTED.ToString());
                        }
                        // Returning here means no path is sought while the wanted tab is shown;
                        // with zero accepted quests of the kind, the code instead falls through to
                        // pathfinding.
                        return;
                    }
                }

                if (targetCfg.getType() == TaskTargetConfigData.TYPE_DAILY_TASK  )
                {
                    List<QuestInfoBase> dailyQuestInfos = AppCC.instance.taskController.getTaskStateListBy(TaskConfigData.TYPE_DAILY, TaskController.STATE_ACCEPTED); ;
                    if (dailyQuestInfos.Count> 0 )
                    {
                        if (directCommit)
                        {
                            mediator.getView().setTaskList( TaskConfigData.TYPE_DAILY);
                        }
                        else
                        {
                            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_OPEN_TASK_TAP, TaskConfigData.TYPE_DAILY.ToString());
                        }
                        return;
                    }

                }

                // Reached for any other target type, or for a wanted or daily target with no
                // accepted quest of its kind; the PathVO carries only the target's path ID.
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(targetCfg.getPathID()));
            }
            else if (questInfo.status == TaskController.STATE_UNACCEPTED)
            {
                int pathID = taskCfg.getStartNpcPathID();

                if (pathID == 0)
                {
                    if (directCommit)
                    {
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ACCEPT_TASK_DO, taskid);
                    }
                    else
                    {
                        GameFunction.showMediator(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
                    }
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(pathID));
                }
            }
            else if (questInfo.status == TaskController.STATE_COMPLETED)
            {
                // Mirrors the unaccepted branch, using the end NPC's path and COMMIT_TASK_DO
                // instead of the start NPC and ACCEPT_TASK_DO.
                int pathID = taskCfg.getEndNpcPathID();

                if (pathID == 0)
                {
                    if (directCommit)
                    {
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.COMMIT_TASK_DO, taskid);
                    }
                    else
                    {
                        GameFunction.showMediator(WindowMediatorNameDefine.TASK_PANEL_MEDIATOR);
                    }
                }
                else
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(pathID));
                }
            }

        }

        /// <summary>
        /// Handles the button in the NPC talk window for the task the NPC triggers, dispatching on
        /// the current target's talk subtype. JUST_TALK, CLEAN, CAIJI and SUBMIT_CAIJI close the
        /// talk window and send TALK_NPC_TASK_DO with the NPC ID; USE_MAGIC leaves it open and
        /// requests a magic use instead. Any other subtype sends nothing.
        /// </summary>
        public static void onTaskTalkBtnClick(int npcID)
        {
            int taskID = AppCC.instance.taskController.getNpcTriggerTaskID(npcID);
            // A task ID of 0 means the NPC triggers no task at the moment, so the talk window is
            // simply closed.
            if (taskID == 0)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_HIDE_NPC_TALK_MEDIATOR);
                return;
            }

            int taskTargetID = AppCC.instance.taskController.getCurShowTargetID(taskID);

            TaskTargetConfigData targetCfg = ConfigDataManagerCenter.getInstance().getData
                ((int)ConfigDataType.CONFIG_TASK_TARGET, taskTargetID) as TaskTargetConfigData;


            if (targetCfg.getNpcTalkSubType() == TaskTargetConfigData.NPC_JUST_TALK)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_HIDE_NPC_TALK_MEDIATOR);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TALK_NPC_TASK_DO, npcID);
            }
            else if (targetCfg.getNpcTalkSubType() == TaskTargetConfigData.NPC_USE_MAGIC)
            {
                int magicID = targetCfg.getNpcTalkMaigcID();
                // Key carries the NPC and value the magic ID, e.g. NPC 1203 with magic 55 becomes
                // (1203, 55); the constructor's zeros are overwritten at once.
                KeyValueVO data = new KeyValueVO(0,0);
                data.m_key = npcID;
                data.m_value = magicID;

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_NPC_TALK_MAGIC, data);

            }
            else if (targetCfg.getNpcTalkSubType() == TaskTargetConfigData.NPC_CLEAN )
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_HIDE_NPC_TALK_MEDIATOR);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TALK_NPC_TASK_DO, npcID);
            }
            else if (targetCfg.getNpcTalkSubType() == TaskTargetConfigData.NPC_CAIJI)
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_HIDE_NPC_TALK_MEDIATOR);
               
                // Stays 0 when the NPC has no task NPC config, and clearCopyShowNpc is still
                // called with that 0 before the task is handed on.
                int taskShowNpcid = 0;
                TaskNpcConfigData npcCfg =  ConfigDataManagerCenter.getTaskNpcConfigByNPC( npcID);
                if ( npcCfg !=null )
                {
                    taskShowNpcid = npcCfg.getId();
                }

                AppCC.instance.taskController.clearCopyShowNpc(taskShowNpcid);

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TALK_NPC_TASK_DO, npcID);
            }
            else if (targetCfg.getNpcTalkSubType() == TaskTargetConfigData.NPC_SUBMIT_CAIJI  )
            {
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_HIDE_NPC_TALK_MEDIATOR);


                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TALK_NPC_TASK_DO, npcID);
            }
         
        }

        /// <summary>
        /// Opens the NPC talk window for the task an NPC triggers, filling it from the current
        /// target's config. The button notification is ON_NPC_TALK_BTN_CLICK with the NPC ID as
        /// obj, which this mediator's handler casts to int and passes to onTaskTalkBtnClick,
        /// closing the loop. An NPC that triggers no task (ID 0) opens nothing.
        /// </summary>
        public static void triggerTaskNpcClick(int npcID)
        {
            int taskID = AppCC.instance.taskController.getNpcTriggerTaskID(npcID);
            if ( taskID == 0)
            {
                return;
            }

            int taskTargetID = AppCC.instance.taskController.getCurShowTargetID(taskID);

            TaskTargetConfigData targetCfg = ConfigDataManagerCenter.getInstance().getData
                ((int)ConfigDataType.CONFIG_TASK_TARGET, taskTargetID) as TaskTargetConfigData;

            NPCConfigData npcCfg = ConfigDataManagerCenter.getInstance().getData
                ((int)ConfigDataType.CONFIG_NPC, npcID) as NPCConfigData;


            NPCTalkVO vo = new NPCTalkVO();
            vo.npcId = npcID;
            // An empty or null target title falls back to the player's role name.
            if (!string.IsNullOrEmpty(targetCfg.getTitleStr()))
            {
                vo.titleStr = targetCfg.getTitleStr();
            }
            else
            {
                vo.titleStr = AppCC.instance.myPlayerController.getRoleData().getName();
            }


            vo.talkStr = targetCfg.getNpcTalk();
            vo.clickBtnNotiy = ApplicationNotificationCenter.ON_NPC_TALK_BTN_CLICK;
            vo.obj = npcID;
            vo.btnStr = targetCfg.getBtnStr();
            vo.talkEndStr = targetCfg.getNpcTalkEnd();
           
            vo.audioStr = targetCfg.getNpcAudio();
            vo.audioEndStr = targetCfg.getNpcAudioEnd();

            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.NPC_FUNCTION_TALK_START, vo);
        }

        /// <summary>
        /// Zeroes the LAST_COMMIT_TASK global state, then resets the view and recomputes which
        /// systems are open before initData runs, so the tab and list initData sets are the last
        /// writes to the view here. m_needOpenLevel is cleared so only level-ups during this
        /// showing set it.
        /// </summary>
        protected override void doPrepareWindow()
        {
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LAST_COMMIT_TASK, 0);

            m_view.reset();

            m_view.judgeOpenSys();
         
            initData();

            m_needOpenLevel = false;

        }

        protected override void doShowWindowInner()
        {
           
        }

        /// <summary>
        /// Refreshes the number details, then honours a requested tab: 3 checks the Wanted system
        /// and 4 the RishTask system, and the view's tab changes only if that system is open; other
        /// positive values query system ID 0. Example: m_openTap 4 with RishTask open sets
        /// m_curSelectType to 4, while a closed system leaves the current tab. The list is then
        /// filled for whichever tab is selected and the tab markers redrawn.
        /// </summary>
        protected void initData()
        {
            m_view.updateNumDetails();
            if (m_openTap > 0)
            {
                int sysID = 0;
                if (m_openTap == 3)
                {
                    sysID = (int)global::com.bridano.v2.enm.kSysID.enmSystemID_Wanted;
                }
                else if(m_openTap ==4)
                {
                    sysID = (int)global::com.bridano.v2.enm.kSysID.enmSystemID_RishTask;
                }
                bool isOpened = AppCC.instance.myPlayerController.isSysOpen(sysID);
                if( isOpened == true )
                {
                    m_view.m_curSelectType = m_openTap;
                }
               
            }

            m_view.setTaskList( m_view.getCurSelect() );

            m_view.setTabHasCommitTaskOrNewTask();
        }

        /// <summary>
        /// Registers the same three buttons that removeEvent unregisters; the two lists must stay
        /// in step or a listener is left attached.
        /// </summary>
        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
            m_view.m_detalsWrapper.m_btnFun.addListener(this);
            m_view.m_btnGotoRisk.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
            m_view.m_detalsWrapper.m_btnFun.removeListener(this);
            m_view.m_btnGotoRisk.removeListener(this);
        }

        /// <summary>
        /// Resets the view, removes every new-task notice held by the task controller and only then
        /// broadcasts REMOVE_TASK_NEW_NOTICE.
        /// </summary>
        protected override void doHideWindowInner()
        {
            m_view.reset();

            ApplicationControllerCenter.getInstance().taskController.removeAllTaskNewNotce();
            this.SendNotification( ApplicationNotificationCenter.REMOVE_TASK_NEW_NOTICE);

            if (m_needOpenLevel == true && m_levelVO != null)
            {
            }
            // Cleared so a later open without TRY_OPEN_TASK_TAP does not reapply the previous tab.
            m_openTap = 0;
        }

        protected override void doDestroyWindowInner()
        {
            // The base teardown runs while m_view is still set; the reference is dropped only
            // afterwards.
            base.doDestroyWindowInner();

            m_view = null;
        }
       

        /// <summary>
        /// Routes clicks by which wrapper was pressed. For the detail panel's action button, the
        /// wrapper's param is the task ID and its buttonKey names the action: accept, doing or
        /// finish, with any other key doing nothing. Main tasks bypass the key entirely and go
        /// through mainTaskFindTarget with directCommit true after reporting the TASK_PANEL_DO_TASK
        /// guide step.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_detalsWrapper.m_btnFun))
            {
                int taskid = (int)wrapper.getParam();

                TaskConfigData taskCfg = ConfigDataManagerCenter.getInstance().getData
                            ((int)ConfigDataType.CONFIG_TASK, taskid) as TaskConfigData;

                bool isMainTask = AppCC.instance.taskController.isMainTask(taskid);
                if (isMainTask == true)
                {
                    ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("TASK_PANEL_DO_TASK");
                    onClickMainTask(taskid);
                    return;
                }


                // From here on only non-main tasks are handled, so the button key decides the
                // action.
                string param = wrapper.buttonKey;

                if (param.Equals("accept"))
                {
                    // 接取的任务，前往
                    if (m_view.getCurSelect() == TaskConfigData.TYPE_DAILY)
                    {
                        // This branch tests the selected tab rather than the task's type, unlike
                        // finish below: on the daily tab, accepting means walking to the risk
                        // board opened with show_none.
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(PathConfigData.ID_RISK_BOARD, RiskMediator.show_none));
                    }
                    else
                    { 

                        // 共同的，接取任务
                        SendNotification(ApplicationNotificationCenter.ACCEPT_TASK_DO, taskid);

                       
                    }

                   
                   
                }
                else if (param.Equals("doing"))
                {
                    // 进行中的任务，前往
                    if (taskCfg.getType() == TaskConfigData.TYPE_WANTED)
                    {
                        
                        // Wanted quests hand off to WantedTaskItemWrapper's own handling instead
                        // of pathing to a target here.
                        WantedTaskItemWrapper.onClickWantedTask(taskid);
                        
                      

                    }
                    else
                    {
                        // Other in-progress quests walk to the path of the target currently shown
                        // for them.
                        int curShowTarget = AppCC.instance.taskController.getCurShowTargetID(taskid);

                        TaskTargetConfigData targetCfg = ConfigDataManagerCenter.getInstance().getData
                            ((int)ConfigDataType.CONFIG_TASK_TARGET, curShowTarget) as TaskTargetConfigData;


                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(targetCfg.getPathID()));

                    }
                }
                else if (param.Equals("finish"))
                {
                    // Finishing depends on the task's type: daily quests go to the risk board
                    // opened with show_task, gang quests to the gang task NPC, and every other
                    // type commits directly.
                    if (taskCfg.getType() == TaskConfigData.TYPE_DAILY)
                    {
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(PathConfigData.ID_RISK_BOARD, RiskMediator.show_task));
                    }
                    else if( taskCfg.getType() == TaskConfigData.TYPE_GANG )
                    {
                        ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.FIND_GANG_TASK_NPC);

                    }
                    else
                    {
                        SendNotification(ApplicationNotificationCenter.COMMIT_TASK_DO, taskid);
                    }
                    
                }

            }
            else if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow();
            }
            else if (wrapper.Equals( m_view.m_btnGotoRisk))
            {
                // Only the daily and gang tabs react to this button; on any other tab it does
                // nothing.
                if (m_view.m_curSelectType == TaskConfigData.TYPE_DAILY)
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(PathConfigData.ID_RISK_BOARD, RiskMediator.show_none));
                }
                else if (m_view.m_curSelectType == TaskConfigData.TYPE_GANG )
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.FIND_GANG_TASK_NPC);
                   

                  
                }
            }



        }

        /// <summary>
        /// Passes directCommit true because the panel is open: tabs switch in place and quests
        /// without an NPC path are accepted or committed directly.
        /// </summary>
        private void onClickMainTask(int taskid)
        {
            mainTaskFindTarget(taskid,true);
        }

        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, object param)
        {
            string command = (string)param;
            if (command.Equals("EatAniOver"))
            {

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
