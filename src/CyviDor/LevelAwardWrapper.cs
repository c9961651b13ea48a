/*
 * Lists level rewards. The rows come from the achievement ids of the LEVEL achievement type, and
 * each id is resolved through its achievement config to a task config. onInitWrapper builds the
 * rows and stores each task config as its row's param. setAward fills the icons and level numbers.
 * updateAwardState maps each task's status from the task controller to a row state. Clicking a
 * claimable row sends a commit-task request with the task id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class LevelAwardWrapper : UIWrapper , IUIButtonWrapperEventListener
    {
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
		protected List<LevelAwardItemWrapper> m_mySelectList;

        public LevelAwardWrapper()
            : base()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_mySelectList = new List<LevelAwardItemWrapper>();
            AchieveTypeConfigData achieveTypeConfig = CDMC.instance.getData(253, AchieveTypeConfigData.LEVEL) as AchieveTypeConfigData;
            // Without this type config the panel has no rows, and setAward and updateAwardState
            // loop over an empty list.
            if (achieveTypeConfig == null)
            {
                return;
            }
            List<int> achieveIDs = achieveTypeConfig.getAchieveIDs();
            int count = 0;
            // Ids whose achievement or task config is missing are skipped before a row is created,
            // so count equals the number of rows made and stays aligned with the grid index.
            foreach (int achieveID in achieveIDs)
            {
                AchieveConfigData achieveConfig = CDMC.instance.getData(252, achieveID) as AchieveConfigData;
                if (achieveConfig == null)
                {
                    continue;
                }
                TaskConfigData tConfig = CDMC.instance.getData(53, achieveConfig.getTaskID()) as TaskConfigData;
                if (tConfig == null)
                {
                    continue;
                }
                LevelAwardItemWrapper uiWra = null;
                GameObject go = null;

                go = m_MyGrid.createItem();
                uiWra = go.GetComponent<LevelAwardItemWrapper>();
                uiWra.m_btnFun.addListener(this);
                uiWra.m_btnFun.buttonKey = string.Format("award");

                // setAward and updateAwardState cast this param back to TaskConfigData.
                uiWra.setParam(tConfig);
                uiWra.resest();
				m_MyGrid.activeItemAt(count);
				m_mySelectList.Add(uiWra);
                count++;
            }
            m_MyGrid.resetPosition();
        }
        /// <summary>
        /// 设置物品
        /// </summary>
        public void setAward()
        {
            m_ScrollWrapper.scrollToTop();
            foreach (LevelAwardItemWrapper uiWra in m_mySelectList)
            {
                TaskConfigData config = (TaskConfigData)uiWra.getParam();
                // Fills the level number from the task's first target and the icons from its drop
                // id.
                uiWra.setAward(config);
            }
        }
        /// <summary>
        /// 选中
        /// </summary>
        public void updateAwardState()
        {
            int level = AppCC.instance.myPlayerApplicationController().getRoleData().getLevel();

            foreach (LevelAwardItemWrapper uiWra in m_mySelectList)
            {
                // Cleared first so that only rows with status 3 carry a task id.
                uiWra.m_btnFun.setParam(0);
                TaskConfigData config = (TaskConfigData)uiWra.getParam();
                com.bridano.v2.quest.QuestInfoBase qInfo = AppCC.instance.taskController.getTask(config.getId());
                int state = 0;
                // Mapping: no quest or status 1 or 2 gives locked (0), 4 gives claimed (2), and 3
                // gives claimable (1) with the task id on the button. Any other status keeps 0.
                if( qInfo == null || qInfo.status == 2 || qInfo.status ==1)
                {
                    state = 0;
                }
                else if( qInfo.status == 4)
                {
                    state = 2;
                }
                else if( qInfo.status == 3)
                {
                    state = 1;
                    uiWra.m_btnFun.setParam(config.getId());
                }
                uiWra.setState(state);
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals(string.Format("award")))
            {
                // The task id from updateAwardState; 0 means the row is not claimable and the
                // click is dropped.
                int id = (int)wrapper.getParam();

                if (id == 0)
                {
                    return;
                }
                ApplicationFacade.getInstance().SendNotification("COMMIT_TASK_DO", id);
                // Stays disabled until updateAwardState refreshes the row through setState.
                wrapper.isEnabled = false;
                return;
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
