/*
 * Runs a task panel window in which tab toggles pick a task category and a scrolling grid lists
 * that category's quests, one of which is opened in a details wrapper. onInitWrapper must run
 * first: it tags each toggle with a category parsed from its object name, records its depth in its
 * button key, and creates the working lists that later methods reuse. setTaskList stores the
 * chosen category and calls refreshTaskList, which pulls quests from the task controller, filters
 * and orders them, fills pooled TaskItemWrapper rows, pads short lists with blank rows and picks
 * which quest to show. Clicks come back through onUIButtonWrapperClick, which switches the
 * selected row or tab, or sends notifications for the currency buttons. The selected category and
 * the selected quest id are the state that refresh, setCheck and click handling share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using CyviDor;
using com.bridano.v2.quest;
namespace CyviDor
{
    /// <summary>
    /// The panel registers itself with addListener on its toggles, its rows and its currency
    /// buttons, so every click on them arrives in onUIButtonWrapperClick.
    /// </summary>
    internal class TaskPanelView : UIWindowWrapper, IUIButtonWrapperEventListener
    {
        #region 引用
        /// <summary>
        /// Each toggle's GameObject name must be "btn_" followed by an integer category.
        /// onInitWrapper parses that suffix with int.Parse, which throws on any other name.
        /// </summary>
        public List<UIImageButtonWrapper> m_toggleList;
        public UILabelWrapper m_titleTxt;
        public int m_normalScrollHeight;
        public int m_actScrollHeight;
        public UIScrollItemGridWrapper m_Grid;//任务列表
        public UIScrollViewWrapper m_taskListWrapper;
        /// <summary>
        /// Pool of row wrappers created from m_Grid. Entry i is the row that refreshTaskList
        /// activates with activeItemAt(i), and rows are only ever appended, so that index match
        /// holds.
        /// </summary>
        protected List<TaskItemWrapper> m_MySelectList;
        public UILabelWrapper m_notaskTxt;
        public UILabelWrapper m_notaskZiSP;
        public UIImageButtonWrapper m_btnGotoRisk;
        public TaskDetailsWrapper m_detalsWrapper;
        public UIWrapper m_leftTopContainer;
        public TextFieldWrapper m_goldTxt;//钻石
        public TextFieldWrapper m_coinTxt;//银币
        public TextFieldWrapper m_energyTxt;//体力
        public UIImageButtonWrapper m_btnEnergy;
        public UIImageButtonWrapper m_btnGold;
        public UIImageButtonWrapper m_btnCoin;
        public UIImageButtonWrapper m_btnClose;
        [HideInInspector]
        public int m_curSelectType = TaskConfigData.TYPE_MAIN;
        /// <summary>
        /// Quest id currently shown in the details. reset sets it to 0. When no listed quest has
        /// this id, refreshTaskList falls back to the first row.
        /// </summary>
        protected int m_curTaskID = 0;

        /// <summary>
        /// Holds the highest toggle depth found during init, and the selected toggle is drawn one
        /// level above it. onInitWrapper sets the initial 5 to 0 before it scans the toggles.
        /// </summary>
        protected int m_toggleDefaultLocalDepth = 5;

        public UISpriteWrapper m_zhezhaoSPNormal;
        #endregion 引用
        #region 重载基类方法
        /// <summary>
        /// Runs base disposal first, then releases each referenced wrapper through the helper and
        /// nulls the field so the panel keeps no reference to it.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_btnEnergy, false, destroy);
            m_btnEnergy = null;
            UIWrapperHelper.instance.dispose(m_btnGold, false, destroy);
            m_btnGold = null;
            UIWrapperHelper.instance.dispose(m_btnCoin, false, destroy);
            m_btnCoin = null;
            UIWrapperHelper.instance.dispose(m_titleTxt, false, destroy);
            m_titleTxt = null;
            UIWrapperHelper.instance.dispose(m_Grid, false, destroy);
            m_Grid = null;
            UIWrapperHelper.instance.dispose(m_taskListWrapper, false, destroy);
            m_taskListWrapper = null;
            UIWrapperHelper.instance.dispose(m_MySelectList, false, destroy);
            m_MySelectList = null;
            UIWrapperHelper.instance.dispose(m_notaskTxt, false, destroy);
            m_notaskTxt = null;
            UIWrapperHelper.instance.dispose(m_notaskZiSP, false, destroy);
            m_notaskZiSP = null;
            UIWrapperHelper.instance.dispose(m_btnGotoRisk, false, destroy);
            m_btnGotoRisk = null;
            UIWrapperHelper.instance.dispose(m_detalsWrapper, false, destroy);
            m_detalsWrapper = null;
            UIWrapperHelper.instance.dispose(m_leftTopContainer, false, destroy);
            m_leftTopContainer = null;
            UIWrapperHelper.instance.dispose(m_goldTxt, false, destroy);
            m_goldTxt = null;
            UIWrapperHelper.instance.dispose(m_coinTxt, false, destroy);
            m_coinTxt = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_toggleList, false, destroy);
            m_toggleList = null;
            UIWrapperHelper.instance.dispose(m_MySelectList, false, destroy);
            m_MySelectList = null;

        }
        /// <summary>
        /// Must run before setTaskList, refreshTaskList or sortRiskList, because those methods use
        /// the lists created here.
        /// </summary>
        protected override void onInitWrapper()
        {
            this.m_toggleDefaultLocalDepth = 0;
            m_MySelectList = new List<TaskItemWrapper>();
            foreach (UIImageButtonWrapper item in m_toggleList)
            {
                // Example: a toggle named "btn_3" gets param 3, its category type. Both
                // setTaskList and the click handler read that param.
                String name = item.name.Substring("btn_".Length);
                int tag = int.Parse(name);
                item.setParam(tag);

                int itemdepth = item.localDepth;
                if (itemdepth > this.m_toggleDefaultLocalDepth)
                {
                    this.m_toggleDefaultLocalDepth = itemdepth;
                }

                // The button key carries the toggle's original depth, so depth 2 gives "toggle2".
                // setTaskList parses the suffix to restore the depth, and the click handler
                // recognises tabs by the "toggle" substring.
                item.buttonKey = "toggle" + itemdepth;
                item.addListener(this);
                // Stores the icon's resting x, so that setTaskList can shift the selected tab's
                // icon and put the others back.
                item.m_btnIconSP.setParam(item.m_btnIconSP.x);
            }
            // These lists are reused on each refresh instead of being allocated again.
            // sortRiskList returns m_tempList itself, so its result is overwritten by the next
            // call.
            this.m_tempList = new List<QuestInfoBase>();
            this.m_progressList = new List<QuestInfoBase>();
            this.m_finsihList = new List<QuestInfoBase>();
            this.m_commitList = new List<QuestInfoBase>();
            this.m_canAcceptList = new List<QuestInfoBase>();
            this.m_taskList = new List<QuestInfoBase>();

            // The click handler identifies these three buttons by reference equality, not by
            // buttonKey.
            m_btnCoin.addListener(this);
            m_btnEnergy.addListener(this);
            m_btnGold.addListener(this);

        }
        #endregion 重载基类方法
        #region 其他公共方法
        //判断开启功能
        public void judgeOpenSys()
        {
            
            int gangid = AppCC.instance.myPlayerController.getRoleData().getGangID();
            foreach (UIImageButtonWrapper item in m_toggleList)
            {
                int tag = (int)item.getParam();
                int sysId = 0;
                if (tag==TaskConfigData.TASK_TYPE_RISKS)
                {
                    sysId = ConfigDataManagerCenter.SYS_OPEN_TASK_WEISHANG;
                }
                item.show();
            }
            
        }
        /// <summary>
        /// Maps a category to its localized title through common string ids. Any other type returns
        /// an empty string, which setTaskList then shows as a blank title.
        /// </summary>
        public static string getTitle(int type)
        {
            if (type == TaskConfigData.TYPE_MAIN)
            {
                return LanguageConfig.instance.getCommonString(339);
            }
            if (type == TaskConfigData.TASK_TYPE_JUQING)
            {
                return LanguageConfig.instance.getCommonString(264);
            }//剧情任务
            if (type == TaskConfigData.TASK_TYPE_TIME)
            {
                return LanguageConfig.instance.getCommonString(265);
            }//时间令
            if (type == TaskConfigData.TASK_TYPE_RISKS)
            {
                return LanguageConfig.instance.getCommonString(266);
            }//危机任务
            if (type == TaskConfigData.TASK_TYPE_ZHIYIN)
            {
                return LanguageConfig.instance.getCommonString(1562);
            }
            return string.Empty;
        }

        public int getCurSelect()
        {
            return this.m_curSelectType;
        }


        /// <summary>
        /// Returns the panel to an empty state: it forgets the selected quest, deactivates the
        /// rows, clears and hides the details, and hides every toggle and its marker. The toggles
        /// stay hidden until something calls show on them, as judgeOpenSys does.
        /// </summary>
        public void reset()
        {
			this.m_curTaskID = 0;
            resetList();
            m_detalsWrapper.reset();
            m_detalsWrapper.hide();
			foreach (UIImageButtonWrapper item in m_toggleList)
            {
                item.m_noticeSP.hide();
				item.hide();
			}
			m_zhezhaoSPNormal.hide();
        }

        /// <summary>
        /// Deactivates the grid rows without destroying them, so the m_MySelectList pool stays
        /// valid for the next refresh.
        /// </summary>
        private void resetList()
        {
            m_Grid.deactiveItems();
            m_taskListWrapper.scrollToTop(true);
        }

        public static bool isIgnorlTaskInBoard(QuestInfoBase questInfo)
        {
            return false;
        }

        /// <summary>
        /// Orders main quests by title index from their config entries. The arguments go to
        /// compareInt as Y then X, which reverses the order it would give for X then Y. If a quest
        /// id has no TaskConfigData, the as-cast yields null and getTitleIndex throws a
        /// NullReferenceException.
        /// </summary>
        private int Compare(QuestInfoBase itemX, QuestInfoBase itemY)
        {
            TaskConfigData X = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TaskConfig, itemX.questid) as TaskConfigData;
            TaskConfigData Y = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TaskConfig, itemY.questid) as TaskConfigData;
            return UtilityFunction.compareInt(Y.getTitleIndex(), X.getTitleIndex());
        }

        /// <summary>
        /// Sorts in ascending order of config type. For types 5 and 2 the result is 3, so the
        /// type-2 quest comes first.
        /// </summary>
        private int CompareRisk(QuestInfoBase itemX, QuestInfoBase itemY)
        {
            TaskConfigData X = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TaskConfig, itemX.questid) as TaskConfigData;
            TaskConfigData Y = ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.TaskConfig, itemY.questid) as TaskConfigData;
            return X.getType() - Y.getType();
        }
        private List<QuestInfoBase> m_tempList;
        private List<QuestInfoBase> m_progressList;
        private List<QuestInfoBase> m_finsihList;
        private List<QuestInfoBase> m_commitList;
        private List<QuestInfoBase> m_canAcceptList;
        private List<QuestInfoBase> m_taskList;

        /// <summary>
        /// Splits the list by status and sorts each group by CompareRisk. It then joins the groups
        /// in this order: finish, start, doing, commit. Quests with any other status are dropped.
        /// Example: [doing A, finish B, start C] becomes [B, C, A].
        /// </summary>
        private List<QuestInfoBase> sortRiskList(List<QuestInfoBase> list)
        {
            m_tempList.Clear();
            m_progressList.Clear();
            m_finsihList.Clear();
            m_commitList.Clear();
            m_canAcceptList.Clear();

            foreach (QuestInfoBase item in list)
            {
                if (item.status == TaskController.TASK_STATUS_DOING)
                {
                    m_progressList.Add(item);
                }
                else if (item.status == TaskController.TASK_STATUS_FINISH)
                {
                    m_finsihList.Add(item);
                }
                else if (item.status == TaskController.TASK_STATUS_COMMIT)
                {
                    m_commitList.Add(item);
                }
                else if (item.status == TaskController.TASK_STATUS_START)
                {
                    m_canAcceptList.Add(item);
                }
            }
            m_progressList.Sort(CompareRisk);
            m_finsihList.Sort(CompareRisk);
            m_commitList.Sort(CompareRisk);
            m_canAcceptList.Sort(CompareRisk);

            foreach (QuestInfoBase item in m_finsihList)
            {
                m_tempList.Add(item);
            }
            foreach (QuestInfoBase item in m_canAcceptList)
            {
                m_tempList.Add(item);
            }
            foreach (QuestInfoBase item in m_progressList)
            {
                m_tempList.Add(item);
            }
            foreach (QuestInfoBase item in m_commitList)
            {
                m_tempList.Add(item);
            }

            return m_tempList;
        }

        /// <summary>
        /// Sets each tab's badge. m_userWrapper shows when the category has a task that can be
        /// committed or a new notice; otherwise m_userLabel shows when a task is in progress. For
        /// the risk tab, gang tasks also count toward each of the three checks.
        /// </summary>
        public void setTabHasCommitTaskOrNewTask()
        {
			foreach (UIImageButtonWrapper item in m_toggleList) {
                int type = (int)item.getParam();
				bool hasCommitTask = AppCC.instance.taskController.hasCanCommitTaskBy (type);
				bool hasDoingTask = AppCC.instance.taskController.hasDoingTaskBy (type);
                bool hasNotice = AppCC.instance.taskController.hasTaskNewNoticeBy(type);
                //危机
                if (!hasCommitTask && type == TaskConfigData.TASK_TYPE_RISKS)
                {
					hasCommitTask = AppCC.instance.taskController.hasCanCommitTaskBy (TaskConfigData.TYPE_GANG);	
                }
                if (!hasDoingTask && type == TaskConfigData.TASK_TYPE_RISKS)
                {
					hasDoingTask = AppCC.instance.taskController.hasDoingTaskBy (TaskConfigData.TYPE_GANG);	
				}
                if (!hasNotice && type == TaskConfigData.TASK_TYPE_RISKS)
                {
                    hasNotice = AppCC.instance.taskController.hasTaskNewNoticeBy(TaskConfigData.TYPE_GANG);
                }
				// Both badges are hidden first, so a tab whose state has changed does not keep an
				// old badge.
				item.m_userWrapper.hide();
				item.m_userLabel.hide();
				if (hasCommitTask || hasNotice) {
					item.m_userWrapper.show();
				}else if (hasDoingTask) {
					item.m_userLabel.show();							
				}
			}	
        }

        /// <summary>
        /// Rebuilds the list for m_curSelectType, choosing the selection in this order: the last
        /// committed task if it is listed, then the current quest id, then the first row.
        /// </summary>
        public void refreshTaskList()
        {
            resetList();
            //任务
            this.m_taskList.Clear();
            List<QuestInfoBase> sortedList = null;
            List<QuestInfoBase> curList = ApplicationControllerCenter.getInstance().taskController.getTaskListBy(m_curSelectType, true);
            // Reads the last committed task id from global state. If that quest survives the
            // filter, it becomes the selection and the state is set back to 0, so it is applied
            // only once.
            int curid = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.LAST_COMMIT_TASK);
            bool exist = false;
            foreach (QuestInfoBase item in curList)
            {				
                // For the risk and ZHIYIN tabs only, quests with status 1 are left out; the other
                // tabs keep them.
                if (m_curSelectType == TaskConfigData.TASK_TYPE_RISKS && item.status == 1)
                {
                    continue;
                }
                if(m_curSelectType == TaskConfigData.TASK_TYPE_ZHIYIN && item.status == 1)
                {
                    continue;
                }
                this.m_taskList.Add(item);            
                if (item.questid == curid)
                {
                    exist = true;
                } 

            }
            if (exist)
            {
                m_curTaskID = curid;
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LAST_COMMIT_TASK,0);
            }
            if (m_curSelectType == TaskConfigData.TASK_TYPE_RISKS)
            {
                // Gang quests are merged into the risk tab, except those with status 1 or 4, and
                // then the combined list is ordered by sortRiskList. Gang quests are not checked
                // against the last committed id.
                List<QuestInfoBase> gangTasks = ApplicationControllerCenter.getInstance().taskController.getTaskListBy(TaskConfigData.TYPE_GANG,true);
                foreach (QuestInfoBase item in gangTasks)
                {
                    if (item.status == 1 || item.status == 4)
                    {
                        continue;
                    }
                    this.m_taskList.Add(item);
                }                
                sortedList = sortRiskList(m_taskList);			
            }
            else if (m_curSelectType == TaskConfigData.TYPE_MAIN)
            {
                // The main tab is sorted in place with Compare; every other tab keeps the
                // controller's order.
                this.m_taskList.Sort(Compare);
                sortedList = m_taskList;
            }
            else
            {
                sortedList = this.m_taskList;
            }  	
            QuestInfoBase firstQuestInfo = null; 
            string firstIndexStr = string.Empty;
            QuestInfoBase curQuestInfo = null;
            string curIndexStr = string.Empty;
            //有当前任务
            int completeLen = 0;
            int len = 0;
            foreach (QuestInfoBase value in sortedList)
            {
                TaskItemWrapper item = null ;
                GameObject itemObj = null;
                // A row is created only when the pool is too short, and each new row gets this
                // panel as listener and the "taskItem" key.
                if (len >= m_MySelectList.Count)
                {
                    itemObj = m_Grid.createItem();
                    item = itemObj.GetComponent<TaskItemWrapper>();
                    item.addListener(this);
                    item.buttonKey = "taskItem";
                    m_MySelectList.Add(item);

                }
                else
                {
                    item = m_MySelectList[len];
                }

                String indexStr = string.Empty;
                if (m_curSelectType == TaskConfigData.TYPE_MAIN)
                {
                    // Main rows count down from curList.Count. With 12 quests the rows are
                    // numbered 12, 11 and so on down to 1 before formatting.
                    int curNum = curList.Count - len;
                    indexStr = ConfigDataUtility.getThreeNumStr(curNum);
                }
                // The first row is kept as the fallback selection for when no row matches
                // m_curTaskID.
                if (firstQuestInfo == null)
                {
                    firstQuestInfo = value;
                    firstIndexStr = indexStr;
                }
                if (value.questid == m_curTaskID)
                {
                    curQuestInfo = value;
                    curIndexStr = indexStr;
                }

                item.setDetails(value, indexStr);
                m_Grid.activeItemAt(len);
                ++len;

                if (curQuestInfo == null)
                {
                    ++completeLen;
                }
            }

            // madeSize counts real rows plus the blank rows added below, and it is used as the
            // total for the scroll ratio.
            int madeSize = len;
            m_notaskZiSP.show();
            if (m_curSelectType == TaskConfigData.TASK_TYPE_RISKS && len == 0)
            {
                m_notaskTxt.show();
                this.m_notaskZiSP.text = LanguageConfig.instance.getCommonString(1710);
                m_btnGotoRisk.hide();
                // An empty risk or ZHIYIN tab picks its message from the daily limit. When
                // totleCount minus doneCount is above 0, it shows the other text and the go
                // button; otherwise the button stays hidden.
                LimitInfo actLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishWantedTaskCount);
                int leftCount = actLimit.totleCount - actLimit.doneCount;
                if (leftCount > 0)
                {
                    this.m_notaskZiSP.text = LanguageConfig.instance.getCommonString(1711);
                    m_btnGotoRisk.show();
                }
            }
            else if (m_curSelectType == TaskConfigData.TASK_TYPE_ZHIYIN && len == 0)
            {
                m_notaskTxt.show();
                this.m_notaskZiSP.text = LanguageConfig.instance.getCommonString(1713);
                m_btnGotoRisk.hide();
                LimitInfo actLimit = AppCC.instance.myPlayerController.getDayLimitInfo((int)com.bridano.v2.enm.kDayLimitType.enmDayLimitType_FinishRoutineTaskCount);
                int leftCount = actLimit.totleCount - actLimit.doneCount;
                if (leftCount > 0)
                {
                    this.m_notaskZiSP.text = LanguageConfig.instance.getCommonString(1712);
                    m_btnGotoRisk.show();
                }
            }
            else{
                m_btnGotoRisk.hide();
                m_notaskTxt.hide();
                // Every other case, including a risk or ZHIYIN tab that has rows, pads the grid to
                // 7 rows, or to 5 on the time tab. For example, 3 main quests get 4 blank rows and
                // madeSize becomes 7.
                int minNum = 7;
                //时间令
                if (m_curSelectType == TaskConfigData.TASK_TYPE_TIME)
                {
                    minNum = 5;
                }
			if (len < minNum ){
                    TaskItemWrapper item = null;
                    GameObject itemObj = null;
				//创建占位item
				int appendNum = minNum - len;
				int initLen = len;
				for (int i=0; i<appendNum; ++i) {
					if (initLen >= m_MySelectList.Count)
                        {
                            itemObj = m_Grid.createItem();
                            item = itemObj.GetComponent<TaskItemWrapper>();
                            item.addListener(this);
                            item.buttonKey = "taskItem";
						m_MySelectList.Add(item);
					}
                        else
                        {
                            item = m_MySelectList[initLen];
                        }
                        // Blank rows are reset from the pool and activated in the index order that
                        // follows the real rows.
                        item.reset();
						m_Grid.activeItemAt(initLen);
					++initLen;
					++madeSize;	
				}						
			}

			}

            // A row matched the current or last committed quest, so the panel scrolls toward it,
            // marks it and shows its details.
            if (curQuestInfo != null)
            {
                int maxLen = 7;
                int divisor = madeSize;

                //居中滑动处理
                int aim = completeLen;
                int total = divisor;
                // This scrolls so the current row sits near the bottom of a 7-row view. For 20
                // rows with the current quest at index 9: scrollRows = 10 - 7 + 1 = 4,
                // hiddenRows = 20 - 7 = 13, giving a ratio of about 0.31.
                int scrollRows = aim - maxLen + 1;
                int hiddenRows = total - maxLen;
                // With 7 rows or fewer nothing is hidden, and going to the top avoids dividing by
                // zero or by a negative count.
                if (hiddenRows > 0)
                {
                    m_taskListWrapper.scrollTo(0, (float)scrollRows / (float)hiddenRows);
                }
                else
                {
                    m_taskListWrapper.scrollToTop(true);
                }

                m_curTaskID = curQuestInfo.questid;
                setCheck(curQuestInfo.questid);
                m_detalsWrapper.setDetails(curQuestInfo, false, curIndexStr);

                // The slide-in tween plays only when the details are hidden. The queue is stopped
                // first so that a running play does not overlap the new one.
                if (!m_detalsWrapper.visible)
                {
                    UITweenerWrapperManager.instance.stopTweenerQueue("NewTaskPF");
                    UITweenerWrapperManager.instance.playTweenerQueue("NewTaskPF", TweenerTweenerGroup.NEW_TASK_DIRECTION_LEFT_TO_RIGHT, null, false, null, null, false, false);
                }
            }
            else if (firstQuestInfo != null)
            {
                m_taskListWrapper.scrollToTop(true);
                m_curTaskID = firstQuestInfo.questid;
                setCheck(firstQuestInfo.questid);
                m_detalsWrapper.setDetails(firstQuestInfo, false, firstIndexStr);

                if (!m_detalsWrapper.visible)
                {
                    UITweenerWrapperManager.instance.stopTweenerQueue("NewTaskPF");
                    UITweenerWrapperManager.instance.playTweenerQueue("NewTaskPF", TweenerTweenerGroup.NEW_TASK_DIRECTION_LEFT_TO_RIGHT, null, false, null, null, false, false);
                }
            }
            else
            {
                // The list has no rows, so the details slide out right to left, but only if they
                // are showing.
                if (this.m_detalsWrapper.visible)
                {
                    UITweenerWrapperManager.instance.stopTweenerQueue("NewTaskPF");
                    UITweenerWrapperManager.instance.playTweenerQueue("NewTaskPF", TweenerTweenerGroup.NEW_TASK_DIRECTION_RIGHT_TO_LEFT, null, false, null, null, false, false);
                }
            }

        }

        /// <summary>
        /// Shows the marker on the row holding questid and hides it on every other row. Disabled or
        /// invisible rows are skipped, so pooled rows left over from a longer list are not touched.
        /// </summary>
        private void setCheck(int questid)
        {
            foreach (TaskItemWrapper item in m_MySelectList)
            {
                if (!item.isEnabled)
                {
                    continue;
                }
                if (!item.visible)
                {
                    continue;
                }
                QuestInfoBase curPanelData = (QuestInfoBase)item.getParam();
                if (curPanelData.questid == questid)
                {
                    item.m_noticeSP.show();
                }
                else
                {
                    item.m_noticeSP.hide();
                }
            }
        }

        /// <summary>
        /// Fills the top bar. Energy is shown as current/max, with max taken from the config entry
        /// for the role's level, so 40 of 120 reads "40/120". Coin and gold go through
        /// formatNumberText.
        /// </summary>
        public void updateNumDetails()
        {
            RoleData roleData = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getRoleData();
            int level = roleData.getLevel();
            RoleLevelConfigData levelConfig = ConfigDataManagerCenter.getInstance().getData(25, level) as RoleLevelConfigData;
            int energy = roleData.getEnergy();
            int maxEnergy = levelConfig.getMaxEnergy();
            m_energyTxt.m_label.text = energy.ToString() + "/" + maxEnergy.ToString();
            string coinStr = GameFunction.formatNumberText(roleData.getCoin());
            m_coinTxt.m_label.text = coinStr;
            string goldStr = GameFunction.formatNumberText(roleData.getGold());
            m_goldTxt.m_label.text = goldStr;
        }

        /// <summary>
        /// Switches the tab. The matching toggle is raised one level above the highest default
        /// depth, so a maximum of 4 gives it 5, and its icon moves by BagView.OFFECT from its
        /// stored x. The other toggles go back to the depth parsed from their key, and then the
        /// list is rebuilt.
        /// </summary>
        public void setTaskList(int taskType)
        {
            m_curSelectType = taskType;
            string title = getTitle(taskType);
            m_titleTxt.text = title;
            foreach (UIImageButtonWrapper item in m_toggleList)
            {
                String depthStr = item.buttonKey.Substring("toggle".Length);
                int itemdepth = int.Parse(depthStr);
                float iconX = (float)item.m_btnIconSP.getParam();
                int type = (int)item.getParam();
                if (type == taskType)
                {
                    item.m_noticeSP.show();
                    item.localDepth = this.m_toggleDefaultLocalDepth + 1;
                    item.m_btnIconSP.x = iconX - BagView.OFFECT;
                }
                else
                {
                    item.m_noticeSP.hide();
                    item.localDepth = itemdepth;
                    item.m_btnIconSP.x = iconX;
                }
            }
            refreshTaskList();
        }
        #endregion 其他方法
        #region 接口实现
        //接口实现
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // A click on the row that is already selected is ignored. Otherwise the row is marked,
            // the details get the row's own index string, and the select sound plays.
            if (wrapper.buttonKey.Equals("taskItem"))
            {
                QuestInfoBase qInfo = (QuestInfoBase)wrapper.getParam();
                if (m_curTaskID == qInfo.questid)
                {
                    return;
                }
                setCheck(qInfo.questid);
                m_curTaskID = qInfo.questid;
                TaskItemWrapper itemWrapper = (TaskItemWrapper)wrapper;

                this.m_detalsWrapper.setDetails(qInfo, false, itemWrapper.m_mainIndexStr);
                AppCC.instance.audioApplicationController().playUISound(GameCommonRes.instance.audioId_uiItemSelect, false, false);

            }
            else if (wrapper.buttonKey.Contains("toggle"))
            {
                // A click on the current tab is ignored. The ZHIYIN tab needs a gang id of at
                // least 1, otherwise a prompt is shown. Any other tab then has to pass judegeOpen
                // before the list switches.
                int type = (int)wrapper.getParam();
                if (type == m_curSelectType)
                {
                    return;
                }
                int gangid = AppCC.instance.myPlayerController.getRoleData().getGangID();
                if (type==TaskConfigData.TASK_TYPE_ZHIYIN && gangid < 1)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1565), true, PromptDefine.AudioStyle.Common);
                    return;
                }
                
                bool success = judegeOpen(type);
                if (!success)
                {
                    return;
                }
                setTaskList(type);

            }
            else if (wrapper.buttonKey.Equals("act"))
            {
                // A button keyed "act" sends OPEN_ALIVE_AWARD with the config id stored as its
                // param.
                int configId = (int)wrapper.getParam();
                ApplicationFacade.getInstance().SendNotification("OPEN_ALIVE_AWARD", configId);

            }
            else if (wrapper.Equals(this.m_btnEnergy))
            {
                // The currency buttons only send notifications; this panel does not change any
                // values itself.
                ApplicationFacade.getInstance().SendNotification("TRY_BUY_ENERGY");
            }
            else if (wrapper.Equals(this.m_btnGold))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_VIP");
            }
            else if (wrapper.Equals(this.m_btnCoin))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_GET_COIN");
            }
        }


        /// <summary>
        /// Only the risk type is mapped to a system id, and any other type checks sysId as 0. When
        /// the check fails, it prompts with the open-condition text and returns false, so the
        /// caller keeps the current tab.
        /// </summary>
        private bool judegeOpen(int type)
        {
            int sysId = 0;
            bool isOpen = false;
            if (type == TaskConfigData.TASK_TYPE_RISKS)
            {
                sysId = ConfigDataManagerCenter.SYS_OPEN_TASK_WEISHANG;
            }
            isOpen = AppCC.instance.myPlayerController.isSysOpen(sysId);
            if (!isOpen)
            {
                string conditionText = ConfigDataManagerCenter.getOpenConditonStr(sysId, true);
                AppCC.instance.promptController.showPromptGuideBox(conditionText, true, PromptDefine.AudioStyle.Common);
            }

            return isOpen;
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion 接口实现
    }
}
