/*
 * PureMVC mediator for the full-screen gang task window. On OPEN_GANG_TASK it opens the window,
 * but only if the business house check passes. It refreshes the task list or the daily limit on
 * the other two notifications, and only while the window is visible. Before each showing it clears
 * the last-committed-task global state, then resets and refills the view. It listens to the close
 * button and to the detail panel's function button, and routes function clicks by button key to
 * accept, path-finding or commit notifications.
 */
using System;
using System.Collections.Generic;
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.quest;
using PureMVC.Interfaces;
namespace CyviDor
{
    class GangTaskMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private GangTaskView m_view;
        protected KeyValueVO m_levelVO;
        protected int m_openTap;
        protected bool m_needOpenLevel;
        public GangTaskMediator() : base(WindowMediatorNameDefine.GANG_TASK_MEDIATOR, "GangTaskPF", CommonEnumDefine.WindowLayerIndex.FullScreen, 0, true, 0.30f, false, true, false)
        {
            
        }
        protected override bool showPromptIfSystenClosed()
        {
            return true;
        }
        /// <summary>
        /// The loaded window object must carry a GangTaskView component. Every later call reaches
        /// the UI through m_view.
        /// </summary>
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<GangTaskView>();
        }


        // interest notification
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.TASK_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_GANG_TASK);
        }

        //handle notification
        protected override void handleNotificationInner(INotification notification)
        {
            // Handled even while hidden, since this is the path that opens the window. If the
            // house check fails, nothing is shown.
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_GANG_TASK))
            {
                bool canOpen = MyGangWindowMediator.judegeOpen(GangHouseConfigData.HOUSE_BUSINESS);
                if (!canOpen)
                {
                    return;
                }
                GameFunction.showMediator(WindowMediatorNameDefine.GANG_TASK_MEDIATOR);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.TASK_INFO_NOTI))
            {
                // Updates are skipped while hidden. doPrepareWindow refills the list the next time
                // the window opens.
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.refreshTaskList();
                return;
            }
            else if(notification.Name.Equals(ApplicationNotificationCenter.DAY_LIMIT_NOTI))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateLimit();
            }
        }

        
        protected override void doPrepareWindow()
        {
            // Resetting LAST_COMMIT_TASK to 0 first means refreshTaskList starts from no
            // remembered task. Selection then falls back to the first listed task, because reset
            // has also set the current id to 0.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.LAST_COMMIT_TASK, 0);
            m_view.reset();
            initData();
        }
        protected override void doShowWindowInner()
        {

        }
        protected void initData()
        {
            m_view.refreshTaskList();
            m_view.updateLimit();
        }

        /// <summary>
        /// addEvent and removeEvent must register and remove the same two buttons, or a hidden
        /// window would keep receiving clicks.
        /// </summary>
        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
            m_view.m_detalsWrapper.m_btnFun.addListener(this);
        }
        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
            m_view.m_detalsWrapper.m_btnFun.removeListener(this);
        }
        protected override void doHideWindowInner()
        {

        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;

        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if(wrapper.Equals(m_view.m_detalsWrapper.m_btnFun))
            {
                // The parameter is the quest id that GangTaskDetailsWrapper.setDetails put on
                // m_btnFun. The buttonKey it set there picks the branch.
                int questid = (int)(wrapper as IUIParamWrapper).getParam();
                TaskConfigData data = ConfigDataManagerCenter.getInstance().getData(53, questid) as TaskConfigData;
                string buttonKey = wrapper.buttonKey;
                if (buttonKey.Equals("accept"))
                {
                    // The energy label's parameter is the remaining daily count written by
                    // updateLimit. A value of 0 or less blocks accepting with prompt 1707.
                    int energy = (int)m_view.m_energyTxt.getParam();
                    if (energy <= 0)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(1707), true, PromptDefine.AudioStyle.Common);
                        return;
                    }
                    this.SendNotification(ApplicationNotificationCenter.ACCEPT_TASK_DO, questid);
                }
                else if (buttonKey.Equals("doing"))
                {
                    // In progress: looks up the current shown target in table 54 and asks for a
                    // path to that target's path id.
                    int curTarget = AppCC.instance.taskController.getCurShowTargetID(questid);
                    TaskTargetConfigData targetData = ConfigDataManagerCenter.getInstance().getData(54, curTarget) as TaskTargetConfigData;
                    ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.TRY_FIND_PATH, PathVO.createVO(targetData.getPathID()));
                }
                else if (buttonKey.Equals("finish"))
                {
                    this.SendNotification(ApplicationNotificationCenter.COMMIT_TASK_DO, questid);
                }
            }else if(wrapper.Equals(m_view.m_btnClose))
            {
                // Hides the window without further arguments. Listeners are removed through
                // removeEvent.
                this.hideWindow(false);
            }
        }
        public void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, System.Object param)
        {
            string key = param as string;
            if(key.Equals("EatAniOver"))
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
