/*
 * Runs the window for a timed activity copy, linking Meter100Scene, Meter100View and server
 * notifications. An enter notice stores the activity id and requests the scene. The scene then
 * hands itself over through DO_INIT_METER_100_COPY. After that, each global timer tick reads the
 * meter and time, refreshes the view and reports a new best. Ranking and own-data messages update
 * the view only while the window is visible. An activity-state notice can raise METER_100_COPY_END
 * with the current meter.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;
namespace CyviDor
{
    public class Meter100Mediator : BaseNavigationApplicationViewMediator,
        IUIButtonWrapperEventListener,
        IGlobalTimerLocalListener
    {
        /// <summary>
        /// Taken from the window's GameObject in doInitUIs and nulled on destroy.
        /// </summary>
        private Meter100View m_view;
        /// <summary>
        /// Set only by DO_INIT_METER_100_COPY and cleared on hide or destroy. While it is null,
        /// timer ticks do nothing.
        /// </summary>
        private Meter100Scene m_scene;

        /// <summary>
        /// 服务端提供
        /// </summary>
        private int m_actid = -1;

        /// <summary>
        /// 服务端提供
        /// </summary>
         private int m_bestMeter = 1;//最高米数
   
        /// <summary>
        /// 以下数据从 副本中读取
        /// </summary>
        public int m_curMeter = 1;
        private int m_bestSpeed = 0; 
        private com.bridano.v2.copy.MessageActivityCopyMyDataNoti m_myData = null;


        public Meter100Mediator()
            : base("METER_100_MEDIATOR", "Meter100PF", UIWidget.Pivot.Center, -1, 0, 0, true, false)
        {
        }

        /// <summary>
        /// Finds the mediator by its registered name. Whenever the window is not visible it reports
        /// 1, matching the starting meter.
        /// </summary>
        public static int getCurMeter()
        {
            Meter100Mediator mediator = ApplicationFacade.getInstance().RetrieveMediator("METER_100_MEDIATOR") as Meter100Mediator;
            if (!mediator.isWindowVisibled())
            {
                return 1;
            }
            return mediator.m_curMeter; 
        }
        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<Meter100View>();
        }



        protected override void listNotificationInterestsInner(List<String> listInnerNotifies)
        {
              listInnerNotifies.Add("DO_INIT_METER_100_COPY");
            listInnerNotifies.Add("ACITIVITY_NOTI");
            listInnerNotifies.Add("METER_100_COPY_ENTER_NOTI");
            listInnerNotifies.Add("ACT_RANK_DATA_NOTI"); //rankList
            listInnerNotifies.Add("ACT_MY_DATA_NOTI");//myData
        }
        protected override void handleNotificationInner(INotification notification)
        {
           if (notification.Name.Equals("DO_INIT_METER_100_COPY"))
            {
                m_scene = notification.Body as Meter100Scene; 
            }
            else if (notification.Name.Equals("ACT_MY_DATA_NOTI"))
            {
                // Own data is ignored while hidden. When the window is visible, the floor also
                // becomes the best meter that ticks compare against before reporting.
                if (!isWindowVisibled())
                {
                    return;
                }
                this.m_myData = notification.Body as com.bridano.v2.copy.MessageActivityCopyMyDataNoti;
                this.m_bestMeter = this.m_myData.floor;
                this.m_view.updateMyFloor( this.m_myData );
                return;
            }
            else if (notification.Name.Equals("ACT_RANK_DATA_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                                 
                // A direct cast throws InvalidCastException for a body of another type instead of
                // yielding null.
                com.bridano.v2.copy.MessageActivityCopyAllDataInfoNoti msg = (com.bridano.v2.copy.MessageActivityCopyAllDataInfoNoti)notification.Body;
                this.m_view.updateRankList(msg);
            }
            else if (notification.Name.Equals("ACITIVITY_NOTI"))
            {
                    if (!isWindowVisibled()) 
                    {
                        return;
                    }
                    // Looks up the activity by the id stored from the enter notice. State 3 ends
                    // the copy with the current meter unless the day result window is already
                    // open.
                    com.bridano.v2.activity.ClientActivityInfo activityInfo = AppCC.instance.mailController.getActivity(this.m_actid);
                    if (activityInfo != null)
                    {
                         if (activityInfo.state == 3 )
                          {
                              DayResultMediator endMediator = ApplicationFacade.getInstance().RetrieveMediator("DAY_RESULT_MEDIATOR") as DayResultMediator;
                              if (!endMediator.isWindowVisibled())//由于该通知是 后放的 需要判断是不是有一个通知会立即关掉 这个界面!,如果后通知先到的话 那么 这个界面 将不会弹出. ,不过意义不大 不影响 ui!
                              {
                                  SendNotification("METER_100_COPY_END", this.m_curMeter);
                              }
                          }                    
                    }
                    return;
                }
            else if (notification.Name.Equals("METER_100_COPY_ENTER_NOTI"))
            {
                com.bridano.v2.copy.MessageActivityCopyEnterNoti noti = notification.Body as com.bridano.v2.copy.MessageActivityCopyEnterNoti;
                // The id is stored before the config lookup, so rank requests and tick reports use
                // it even if that lookup fails.
                this.m_actid = noti.activityid;
                if (noti != null)
                {
                    // The config is found by the notice's scene id. The entry request then carries
                    // the config's own scene id, not the notice's.
                    CopyConfigData copyConfig = CDMC.instance.getData((int)ConfigDataType.COPY, noti.sceneid) as CopyConfigData;
                    if (copyConfig == null)
                    {
                        Debug.LogError("onEnterActivityScene Copy ID Miss:" + noti.sceneid);
                        return;
                    }
                    SendNotification("REQ_SERVER_ENTER_SCENE_DO", copyConfig.getSceneID());
                }
                return;
            }
        }

        protected override void doPrepareWindow()
        {
            base.doPrepareWindow();
            // Old rows are hidden before fresh ranks are requested. The request carries m_actid,
            // which is still -1 if no enter notice has arrived.
            this.m_view.clearRankList(); 
            ApplicationFacade.getInstance().SendNotification("GET_ACT_RANK_DATA_DO", this.m_actid);
        }

        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();
            updateActivityState(true);
        }
        protected void updateActivityState(bool bFirst)
        {
        }

        protected override void addEvent()
        {
            // onGlobalTimerLocal runs only between addEvent and removeEvent.
            GlobalTimer.getInstance().addGlobalTimerLocalListener(this);
        }

        protected override void removeEvent()
        {
            GlobalTimer.getInstance().removeGlobalTimerLocalListener(this);
        }

        protected override void doHideWindowInner()
        {
            // Clearing the scene stops tick updates until a later DO_INIT_METER_100_COPY.
            m_scene = null;
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_scene = null;
            m_view = null;
        }

        protected void doCloseBattle()
        {
            ApplicationControllerCenter.getInstance().battleApplicationController().exitBattle(false);
        }
       	#region IUIButtonWrapperEventListener Members

		public void onUIButtonWrapperClick ( IUIButtonWrapper wrapper)
		{


		}

		public void onUIButtonWrapperDoubleClick ( IUIButtonWrapper wrapper )
		{
		}

		public void onUIButtonWrapperPress ( IUIButtonWrapper wrapper, bool pressed )
		{
		}

		#endregion

        #region IGlobalTimerLocalListener
        public bool onGlobalTimerLocal(GlobalTimerParam param)
        {
            if (this.m_scene == null)
            {
                return false;
            }
            this.m_curMeter = m_scene.getMyMeter();
            this.m_view.m_curFloor.setNum( this.m_curMeter, this.m_curMeter, 0, 0, null, null, false);
            float timeCost = AppCC.instance.battleApplicationController().getTimeCost();
            // Scaled by 100 and truncated, e.g. 12.345 gives 1234. setCountDown splits that into
            // 12 and 34, and the same value is sent as the report's time.
            int timemills = (int)(timeCost * 100);
            this.m_view.setCountDown(timemills);
            // The check is less-or-equal, so a report goes out on every tick where the meter
            // equals the stored best, not only when it rises. With both starting at 1, the first
            // tick reports at once.
            if (this.m_bestMeter <= this.m_curMeter)
            {
                   com.bridano.v2.copy.MessageMyActivityCopyDataReq req =
                    new com.bridano.v2.copy.MessageMyActivityCopyDataReq();
                    req.activityid = this.m_actid;
                    req.time  = timemills ;
                    req.floor = this.m_curMeter;
                    SendNotification("UPDATE_100_DATE_DO", req);
                    m_bestMeter = this.m_curMeter;

            }
           
          
            //判断速度
            int curSpeed = this.m_scene.getMySpeed(); 
            if ( this.m_bestSpeed <= curSpeed )
            {


            }
            // Every path returns false.
            return false;
        }


        #endregion

    }
}
