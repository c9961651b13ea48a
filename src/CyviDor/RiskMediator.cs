/*
 * Mediates a full-screen window built from "RiskPF" and routes notifications to the task or wanted
 * parts of RiskView based on its m_curShowType. It registers guide target handlers that find items
 * inside the view, and unregisters them when the window is destroyed. A FIND_PATH_SUCCESS for the
 * risk board stores a requested tab in showType and triggers the current NPC click. When the
 * window then shows, doShowWindowInner clicks the matching tab button once and clears the request.
 * Preparing the window resets the view and loads the wanted tab, and hiding it resets the view and
 * drops any pending request.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

namespace CyviDor
{
    internal class RiskMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Defaults to 0 and means no tab request is pending.
        /// </summary>
        public static int show_none;

        private RiskView m_view;

        public static int show_task = 1;

        public static int show_shop = 2;

        public static int show_wanted = 3;

        /// <summary>
        /// Tab request taken from a path body. doShowWindowInner consumes it, and doHideWindowInner
        /// clears it.
        /// </summary>
        private int showType = show_none;

        public RiskMediator() : base("RISK_MEDIATOR", "RiskPF", CommonEnumDefine.WindowLayerIndex.FullScreen, 0,
            false, 0f, false, true, false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<RiskView>();
            ApplicationControllerCenter.getInstance().guideApplicationcontroller()
                .registerGuideTargetHandler("FIRST_WANTED", handleFirstWanted);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller()
                .registerGuideTargetHandler("MAX_LEVEL_RISK_TASK", handleMaxLevelRistTask);
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("TASK_INFO_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("FIND_PATH_SUCCESS");
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name == "TASK_INFO_NOTI")
            {
                // Ignored while hidden, because doPrepareWindow reloads the data on the next show.
                if (!isWindowVisibled())
                {
                    return;
                }
                // The body must be a boxed bool. It only controls refreshing the wanted tab (type
                // 3), while the task tab (type 4) refreshes regardless.
                var refreshWanted = (bool) notification.Body;
                if (m_view.m_curShowType == 4)
                {
                    m_view.m_taskWrapper.refreshTaskList(false);
                }
                else if (m_view.m_curShowType == 3 && refreshWanted)
                {
                    m_view.m_wantedWrapper.setRankTask(false);
                    m_view.m_wantedWrapper.setTapBanState();
                }
            }
            else if (notification.Name == "DAY_LIMIT_NOTI")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                if (m_view.m_curShowType == 3)
                {
                    m_view.m_wantedWrapper.setLimitInfo();
                    m_view.m_wantedWrapper.updateItemLimit();
                }
                else if (m_view.m_curShowType == 4)
                {
                    m_view.m_taskWrapper.updateLimit();
                    m_view.m_taskWrapper.refreshTaskList(false);
                }
            }
            else if (notification.Name == "FIND_PATH_SUCCESS")
            {
                var pathVO = (PathVO) notification.Body;
                // Only the risk board path sets a request, and only when it carries a body, which
                // must be a boxed int.
                if (pathVO.pathID == PathConfigData.ID_RISK_BOARD && pathVO.body != null)
                {
                    showType = (int) pathVO.body;
                    sendNotification("TRIGGER_CUR_NPC_CLICK", null);
                }
            }
            else if (notification.Name == "CHAR_NUM_VALUE_CHANGE")
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.m_taskWrapper.updateDetails();
            }
        }

        protected override void doPrepareWindow()
        {
            // The view is reset before initData so the reload starts from empty state.
            m_view.reset();
            initData();
        }

        protected override void doShowWindowInner()
        {
            // Handles show_task and show_wanted here. Any other value leaves the window on the
            // wanted tab that initData selected.
            if (showType == show_task)
            {
                m_view.m_btnTask.notifyClickButton(true);
                showType = show_none;
            }
            else if (showType == show_wanted)
            {
                m_view.m_btnWanted.notifyClickButton(true);
                showType = show_none;
            }
        }

        protected void initData()
        {
            m_view.m_taskWrapper.updateDetails();
            // Opens on the wanted tab (type 3), loading its rank tasks with true and then its tab
            // state.
            m_view.m_curShowType = 3;
            m_view.m_wantedWrapper.reset();
            m_view.m_wantedWrapper.setRankTask(true);
            m_view.m_wantedWrapper.setTapBanState();
        }

        protected override void doDestroyWindowInner()
        {
            // Removes the handlers registered in doInitUIs before dropping the view reference they
            // read from.
            base.doDestroyWindowInner();
            ApplicationControllerCenter.getInstance().guideApplicationcontroller()
                .unregisterGuideTargetHandler("FIRST_WANTED");
            ApplicationControllerCenter.getInstance().guideApplicationcontroller()
                .unregisterGuideTargetHandler("MAX_LEVEL_RISK_TASK");
            m_view = null;
        }

        protected override void addEvent()
        {
            m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            m_view.m_btnClose.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
            m_view.reset();
            showType = show_none;
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_btnClose))
            {
                hideWindow(false);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        /// <summary>
        /// Returns a GuideTarget on the first wanted item and adds a Button-type one if the item
        /// has none. Returns null when there is no item.
        /// </summary>
        protected GuideTarget handleFirstWanted(string targetName)
        {
            var firstWantedItem = m_view.m_wantedWrapper.getFirstWantedItem();
            if (firstWantedItem != null)
            {
                var guideTarget = firstWantedItem.GetComponent<GuideTarget>();
                if (guideTarget == null)
                {
                    guideTarget = firstWantedItem.AddComponent<GuideTarget>();
                    guideTarget.targetType = GuideTarget.TargetType.Button;
                }
                return guideTarget;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as handleFirstWanted, applied to the task wrapper's max-level item.
        /// </summary>
        protected GuideTarget handleMaxLevelRistTask(string targetName)
        {
            var maxLevelRistTaskItem = m_view.m_taskWrapper.getMaxLevelRistTaskItem();
            if (maxLevelRistTaskItem != null)
            {
                var guideTarget = maxLevelRistTaskItem.GetComponent<GuideTarget>();
                if (guideTarget == null)
                {
                    guideTarget = maxLevelRistTaskItem.AddComponent<GuideTarget>();
                    guideTarget.targetType = GuideTarget.TargetType.Button;
                }
                return guideTarget;
            }
            return null;
        }
    }
}
