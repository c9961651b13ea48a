/*
 * Runs the hundred-floor climbing activity window. On FLOOR_100_COPY_ENTER_NOTI it stores the
 * activity id and asks the server to enter the configured scene. While a scene is set, each global
 * timer tick reads the current floor from it, shows that floor and the elapsed time, and reports a
 * newly reached best floor to the server. Rank and personal data notifications update the view,
 * and activity state 3 sends the end notification while the day result window is not visible.
 */
namespace CyviDor
{
    using com.bridano.v2.activity;
    using com.bridano.v2.copy;
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class Floor100Mediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener, IGlobalTimerLocalListener
    {
        private Floor100View m_view;
        private Floor100Scene m_scene;
        /// <summary>
        /// The best floor starts at 1, is overwritten by the player's own data and is raised by the
        /// timer. m_curFloor is refreshed on every tick.
        /// </summary>
        public int m_bestFloor;
        public int m_curFloor;
        private MessageActivityCopyMyDataNoti m_myData;
        /// <summary>
        /// Stays -1 until an enter notification supplies the activity id.
        /// </summary>
        private int m_actid;

        public Floor100Mediator() : base("FLOOR_100_MEDIATOR", "Floor100PF", UIWidget.Pivot.Center, -1, 0, 0, true, false)
        {
            this.m_bestFloor = 1;
            this.m_curFloor = 1;
            this.m_actid = -1;
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<Floor100View>();
        }

        /// <summary>
        /// Returns 1 while the window is not visible; otherwise returns the floor last read by the
        /// timer.
        /// </summary>
        public static int getCurFloor()
        {
            Floor100Mediator mediator = ApplicationFacade.getInstance().RetrieveMediator("FLOOR_100_MEDIATOR") as Floor100Mediator;
            if (!mediator.isWindowVisibled())
            {
                return 1;
            }
            return mediator.m_curFloor;
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("DO_INIT_FLOOR_100_COPY");
            listInnerNotifies.Add("ACITIVITY_NOTI");
            listInnerNotifies.Add("FLOOR_100_COPY_ENTER_NOTI");
            listInnerNotifies.Add("ACT_RANK_DATA_NOTI");
            listInnerNotifies.Add("ACT_MY_DATA_NOTI");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("DO_INIT_FLOOR_100_COPY"))
            {
                this.m_scene = notification.Body as Floor100Scene;
            }
            else if (notification.Name.Equals("ACT_MY_DATA_NOTI"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                this.m_myData = notification.Body as MessageActivityCopyMyDataNoti;
                this.m_bestFloor = this.m_myData.floor;
                this.m_view.updateMyFloor(this.m_myData);
            }
            else if (notification.Name.Equals("ACT_RANK_DATA_NOTI"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                MessageActivityCopyAllDataInfoNoti info = (MessageActivityCopyAllDataInfoNoti) notification.Body;
                this.m_view.updateRankList(info);
            }
            else if (notification.Name.Equals("ACITIVITY_NOTI"))
            {
                if (!base.isWindowVisibled())
                {
                    return;
                }
                com.bridano.v2.activity.ClientActivityInfo activity = AppCC.instance.mailController.getActivity(this.m_actid);
                // Every ACITIVITY_NOTI that finds the activity in state 3 sends FLOOR_100_COPY_END
                // with the current floor, unless the day result window is already visible.
                if ((activity != null) && (activity.state == 3))
                {
                    DayResultMediator mediator = ApplicationFacade.getInstance().RetrieveMediator("DAY_RESULT_MEDIATOR") as DayResultMediator;
                    if (!mediator.isWindowVisibled())
                    {
                        base.SendNotification("FLOOR_100_COPY_END", this.m_curFloor);
                    }
                }
            }
            else if (notification.Name.Equals("FLOOR_100_COPY_ENTER_NOTI"))
            {
                MessageActivityCopyEnterNoti body = notification.Body as MessageActivityCopyEnterNoti;
                if (body != null)
                {
                    this.m_actid = body.activityid;
                    // The copy config is looked up by the scene id from the message. If none is
                    // found, an error is logged and nothing is sent; otherwise the config's own
                    // scene id is requested.
                    CopyConfigData data = CDMC.instance.getData((int)ConfigDataType.COPY, body.sceneid) as CopyConfigData;
                    if (data == null)
                    {
                        Debug.LogError("onEnterActivityScene Copy ID Miss:" + body.sceneid);
                        return;
                    }
                    base.SendNotification("REQ_SERVER_ENTER_SCENE_DO", data.getSceneID());
                }
            }
        }

        protected override void doPrepareWindow()
        {
            base.doPrepareWindow();
            this.m_view.clearRankList();
            // The rank request uses m_actid, which is still -1 if no enter notification has
            // arrived.
            ApplicationFacade.getInstance().SendNotification("GET_ACT_RANK_DATA_DO", this.m_actid);
        }

        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();
            this.updateActivityState();
        }

        protected void updateActivityState()
        {
        }

        protected override void addEvent()
        {
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        }

        protected override void removeEvent()
        {
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }

        protected override void doHideWindowInner()
        {
            // Dropping the scene on hide stops the timer updates until DO_INIT_FLOOR_100_COPY
            // supplies a scene again.
            this.m_scene = null;
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_scene = null;
            this.m_view = null;
        }

        protected void doCloseBattle()
        {
            ApplicationControllerCenter.getInstance().battleApplicationController().exitBattle(false);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            if (this.m_scene == null)
            {
                return false;
            }
            this.m_curFloor = this.m_scene.getMyFloor();
            this.m_view.m_curFloor.setNum(this.m_curFloor, this.m_curFloor, 0f, 0f, null, null, false);
            float timeCost = AppCC.instance.battleApplicationController().getTimeCost();
            // Elapsed time in hundredths, truncated: 12.345 seconds gives 1234.
            int timeHundredths = (int) (timeCost * 100f);
            this.m_view.setCountDown(timeHundredths);
            // A report is sent only when climbing above the best floor. With best 5 and current 6,
            // floor 6 and its time are sent and best becomes 6, so later ticks on floor 6 send
            // nothing.
            if (this.m_bestFloor < this.m_curFloor)
            {
                MessageMyActivityCopyDataReq body = new MessageMyActivityCopyDataReq();
                body.activityid = this.m_actid;
                body.time = timeHundredths;
                body.floor = this.m_curFloor;
                base.SendNotification("UPDATE_100_DATE_DO", body);
                this.m_bestFloor = this.m_curFloor;
            }
            return false;
        }
    }
}
