/*
 * View for the gang task window. It lists the player's tasks from getTaskListBy(6, false) in a
 * scroll grid, padded with blank rows up to seven. It keeps the selected quest id and shows that
 * quest in the GangTaskDetailsWrapper. Grid items are pooled in m_MySelectList: index i there
 * matches grid item i, and new items are created only when the pool is too short. updateLimit
 * writes the remaining daily count into the energy label and stores it as that label's parameter.
 * Both the accept check in the mediator and the reset check here read that parameter. A reset is
 * confirmed through a cost prompt and then sent as RESET_GANG_TASK_DO.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.quest;
using PureMVC.Patterns;
using PureMVC.Interfaces;

namespace CyviDor
{
    class GangTaskView : UIWindowWrapper, IPromptEventListener, IUIButtonWrapperEventListener
    {
        public UIScrollItemGridWrapper m_Grid;
        public UIScrollViewWrapper m_taskListWrapper;
        [HideInInspector]
        protected int m_toggleDefaultLocalDepth = 5;
        /// <summary>
        /// Pool of list items, index-aligned with the grid's items. It grows only, so rows beyond
        /// the current task count are reused on later refreshes.
        /// </summary>
        protected List<TaskItemWrapper> m_MySelectList;

        public UILabelWrapper m_notaskTxt;
        public GangTaskDetailsWrapper m_detalsWrapper;

        public TextFieldWrapper m_energyTxt;
        public UIImageButtonWrapper m_btnReset;
        public UIImageButtonWrapper m_btnClose;
        /// <summary>
        /// Releases child wrappers through the shared helper and nulls each field, passing destroy
        /// through.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_energyTxt, false, destroy);
            m_energyTxt = null;
            UIWrapperHelper.instance.dispose(m_Grid, false, destroy);
            m_Grid = null;
            UIWrapperHelper.instance.dispose(m_taskListWrapper, false, destroy);
            m_taskListWrapper = null;
            UIWrapperHelper.instance.dispose(m_MySelectList, false, destroy);
            m_MySelectList = null;
            UIWrapperHelper.instance.dispose(m_notaskTxt, false, destroy);
            m_notaskTxt = null;
            UIWrapperHelper.instance.dispose(m_detalsWrapper, false, destroy);
            m_detalsWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;

            UIWrapperHelper.instance.dispose(m_MySelectList, false, destroy);
            m_MySelectList = null;

        }


        /// <summary>
        /// Allocates the item pool and task lists that refreshTaskList expects to be non-null. It
        /// also registers for the reset button.
        /// </summary>
        protected override void onInitWrapper()
        {
            m_toggleDefaultLocalDepth = 0;
            m_MySelectList = new List<TaskItemWrapper>();
            m_tempList = new List<QuestInfoBase>();
            m_progressList = new List<QuestInfoBase>();
            m_finsihList = new List<QuestInfoBase>();
            m_commitList = new List<QuestInfoBase>();
            m_canAcceptList = new List<QuestInfoBase>();
            m_taskList = new List<QuestInfoBase>();
            m_btnReset.addListener(this);
        }
        /// <summary>
        /// The remaining count is the total minus the done count of day limit 61. For example, 10
        /// and 3 show 7 through string 501 and store 7 as the label parameter. The reset cost row
        /// is day limit 60's done count plus one, looked up in config type 8: after two resets, row
        /// 3 is used. If no row exists, the reset button is hidden.
        /// </summary>
        public void updateLimit()
        {
            LimitInfo info = AppCC.instance.myPlayerController.getDayLimitInfo(61);
            int left = info.totleCount - info.doneCount;
            m_energyTxt.m_label.text = LanguageConfig.instance.getCommonString(501, left);
            m_energyTxt.setParam(left);
            LimitInfo resetData = AppCC.instance.myPlayerController.getDayLimitInfo(60);
            m_btnReset.show();
            WantedComsumeConfigData consumeData = ConfigDataManagerCenter.getConfig(resetData.doneCount + 1, 8) as WantedComsumeConfigData;
            if(consumeData == null)
            {
                m_btnReset.hide();
                return;
            }
            // Stores the consume id on the reset button. The click handler turns it into a cost
            // entry.
            m_btnReset.setParam(consumeData.getConsume());
        }

        /// <summary>
        /// Clears the selected id, empties and scrolls the grid, and hides both the detail panel
        /// and the mask sprite.
        /// </summary>
        public void reset()
        {
            m_curTaskID = 0;
            resetList();
            m_detalsWrapper.reset();
            m_detalsWrapper.hide();
            m_zhezhaoSPNormal.hide();
        }
        

        /// <summary>
        /// Deactivates every grid item and scrolls back to the top. Pooled items stay in
        /// m_MySelectList for reuse.
        /// </summary>
        private void resetList()
        {
            m_Grid.deactiveItems();
            m_taskListWrapper.scrollToTop(true);

        }

        protected int m_curTaskID;


        public UISpriteWrapper m_zhezhaoSPNormal;


        /// <summary>
        /// True while no listed task has status 1 or 4. In that case the reset button only shows
        /// prompt 479.
        /// </summary>
        private bool m_bCanNotReset;
        /// <summary>
        /// Highest wanted rank among status-1 tasks. At 5 or more, the reset prompt uses string 866
        /// with this rank.
        /// </summary>
        private int m_maxStarCanAcceptTask;

        private List<QuestInfoBase> m_tempList;
        private List<QuestInfoBase> m_progressList;
        private List<QuestInfoBase> m_finsihList;
        private List<QuestInfoBase> m_commitList;
        private List<QuestInfoBase> m_canAcceptList;
        private List<QuestInfoBase> m_taskList;

        /// <summary>
        /// Rebuilds the list from the task controller, then selects a task. The last committed task
        /// is chosen if it is still listed. Otherwise the task matching the current id is chosen,
        /// and failing that the first task. The detail panel then shows the chosen task.
        /// </summary>
        public void refreshTaskList()
        {
            resetList();
            m_taskList.Clear();
            List<QuestInfoBase> taskInfoList = ApplicationControllerCenter.getInstance().taskController.getTaskListBy(6, false);
            int lastCommitTask = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.LAST_COMMIT_TASK);
            bool hasLastCommitTask = false;
            foreach (QuestInfoBase info in taskInfoList)
            {
                m_taskList.Add(info);
                // Only detects the last committed task here. The id is taken once and the global
                // state is reset to 0, so later refreshes do not reselect it.
                if(info.questid == lastCommitTask)
                {
                    hasLastCommitTask = true;
                }
            }
            if(hasLastCommitTask)
            {
                m_curTaskID = lastCommitTask;
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LAST_COMMIT_TASK, 0);
            }
            

            m_bCanNotReset = true;
            m_maxStarCanAcceptTask = 0;
            QuestInfoBase allAccept = null;
            QuestInfoBase doing = null;
            int zeroCount = 0;
            int childCount = 0;
            foreach (QuestInfoBase questInfo in m_taskList)
            {
                TaskItemWrapper item = null;
                GameObject itemGo = null;
                // Reuses the pooled item at this index when there is one. Otherwise it creates a
                // grid item, registers for its clicks and tags it "taskItem" so the click handler
                // can tell it from the reset button.
                if (childCount >= m_MySelectList.Count)
                {
                    itemGo = m_Grid.createItem();
                    item = itemGo.GetComponent<TaskItemWrapper>();
                    item.addListener(this);
                    item.buttonKey = "taskItem";
                    m_MySelectList.Add(item);
                }
                else
                {
                    item = m_MySelectList[childCount];
                }

                // Remembers the first task as the fallback selection when the current id matches
                // none.
                if(allAccept == null)
                {
                    allAccept = questInfo;
                }

                if(questInfo.questid == m_curTaskID)
                {
                    doing = questInfo;
                }
                // Resetting is possible only if some task is in status 4 or 1. Status-1 tasks also
                // feed the highest rank.
                if (questInfo.status == 4 || questInfo.status == 1)
                {
                    m_bCanNotReset = false;
                }
                if (questInfo.status == 1)
                {
                    TaskConfigData taskData = ConfigDataManagerCenter.getInstance().getData(53, questInfo.questid) as TaskConfigData; 
                    int star = taskData.getWantedRank();
                    if (star > m_maxStarCanAcceptTask)
                    {
                        m_maxStarCanAcceptTask = star;
                    }
                }

                item.setDetails(questInfo);
                m_Grid.activeItemAt(childCount);
                childCount++;
                if(doing == null)
                    zeroCount++;
            }
            // With no tasks, only the no-task label is shown, no padding rows are added and no
            // selection is made.
            if(m_taskList.Count == 0)
            {
                m_notaskTxt.show();
            }else
            {
                m_notaskTxt.hide();
                // Pads to seven rows with blank, reset items. For example, 3 tasks activate blank
                // items at indices 3 to 6. With 7 or more tasks, no padding is added.
                int right = childCount;
                int max = 7;
                if(right < max )
                {
                    int randNum = max - right;
                    int startIndex = childCount;
                    for (int i = 0; i < randNum;i++ )
                    {
                        TaskItemWrapper item = null;
                        GameObject itemGo = null;
                        if (startIndex >= m_MySelectList.Count)
                        {
                            itemGo = m_Grid.createItem();
                            item = itemGo.GetComponent<TaskItemWrapper>();
                            item.addListener(this);
                            item.buttonKey = "taskItem";
                            m_MySelectList.Add(item);
                        }
                        else
                        {
                            item = m_MySelectList[startIndex];
                        }
                        item.reset();
                        m_Grid.activeItemAt(startIndex);
                        startIndex++;
                    }
                }
            }

            
            m_taskListWrapper.scrollToTop(true);

            // Selection shows the marker through setCheck and fills and shows the details. The
            // current-id match takes priority over the first task.
            if(doing != null)
            {
                m_curTaskID = doing.questid;
                setCheck(doing.questid);
                m_detalsWrapper.setDetails(doing);
                m_detalsWrapper.show();
            }else if( allAccept != null)
            {
                m_curTaskID = allAccept.questid;
                setCheck(allAccept.questid);
                m_detalsWrapper.setDetails(allAccept);
                m_detalsWrapper.show();
            }
        }

        /// <summary>
        /// Shows the marker on the enabled, visible item whose stored quest matches questid and
        /// hides it on all others. Disabled or hidden items are skipped unchanged.
        /// </summary>
        private void setCheck(int questid)
        {
            foreach(TaskItemWrapper wrapper in m_MySelectList)
            {
                if(wrapper.isEnabled == false)
                {
                    continue;
                }
                if(wrapper.visible == false)
                {
                    continue;
                }
                QuestInfoBase info = wrapper.getParam() as QuestInfoBase;
                if(info.questid == questid)
                {
                    wrapper.m_noticeSP.show();
                }else
                {
                    wrapper.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// Only Ok on the "reset" prompt opened by the reset button sends the reset notification.
        /// The refreshed list is expected to arrive through TASK_INFO_NOTI.
        /// </summary>
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, System.Object param)
        {
            if(buttonStyle == PromptDefine.ButtonStyle.Ok)
            {
                string key = param as string;
                if(key.Equals("reset"))
                {
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.RESET_GANG_TASK_DO);
                }
            }
        }

        /// <summary>
        /// Clicking the task already selected does nothing. Otherwise it moves the marker, updates
        /// the selected id, refills the details and plays the selection sound.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if(wrapper.buttonKey.Equals("taskItem"))
            {
                QuestInfoBase info = (wrapper as IUIParamWrapper).getParam() as QuestInfoBase;
                if(m_curTaskID == info.questid)
                {
                    return;
                }
                setCheck(info.questid);
                m_curTaskID = info.questid;
                TaskItemWrapper item = (TaskItemWrapper)wrapper;
                m_detalsWrapper.setDetails(info);
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect, false, false);
            }else if(wrapper.Equals(m_btnReset))
            {
                // Reset checks run in order. With no resettable task, prompt 479 is shown. With no
                // daily count left, prompt 1706 is shown. Otherwise a confirmation with the first
                // cost entry is shown, answered through onPromptResponse with the key "reset".
                if (m_bCanNotReset)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(479), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                int energy = (int)m_energyTxt.getParam();
                if (energy <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1706), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                int cost = (int)(wrapper as IUIParamWrapper).getParam();
                KeyValueVO vo = ConsumeUtility.getComsumeListFirstVO(cost, 1);
                if (m_maxStarCanAcceptTask >= 5)
                {
                    string showStr = LanguageConfig.instance.getCommonString(866, m_maxStarCanAcceptTask);
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox(showStr , vo, "reset", this, PromptDefine.AudioStyle.Confirm);
                }
                else
                {
                    string showStr = LanguageConfig.instance.getCommonString(503);
                    ApplicationControllerCenter.getInstance().promptApplicationController().showPromptCostBox(showStr, vo, "reset", this, PromptDefine.AudioStyle.Confirm);
                }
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
