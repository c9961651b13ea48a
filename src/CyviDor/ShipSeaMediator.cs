/*
 * Mediates the sea window. When the window is prepared, it resets the view, requests cargo info
 * and the player's rob log, and fills in the daily limits. While the window is visible, limit,
 * cooldown, mail, cargo and log notifications refresh parts of the view; while it is hidden they
 * are ignored. Cargo add, remove and clear notifications are applied to the current scene part's
 * RobScenePartData whether or not the window is visible. That data is looked up lazily and cached
 * until destroy. Closing the window and BACK_ONLINE_NOTI both send GO_BACK_LAST_SCENE.
 */
using System;
using System.Collections.Generic;

using com.bridano.v2.social;
using UnityEngine;
///////////////shared
using com.bridano.v2.item;
using com.bridano.v2.mail;
using PureMVC.Interfaces;
using com.bridano.v2.character;

namespace CyviDor
{
    public class ShipSeaMediator : BaseNavigationApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private ShipSeaView m_view;
        /// <summary>
        /// Cached scene-part data. It stays null until initPartData finds a RobScenePartData and is
        /// cleared in doInitUIs and doDestroyWindowInner.
        /// </summary>
        private RobScenePartData m_partData;

        public ShipSeaMediator()
            : base(WindowMediatorNameDefine.SHIP_SEA_MEDIATOR, "ShipSeaPF", UIWidget.Pivot.Center, -1, 0, 0, true, false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<ShipSeaView>();
            this.m_partData = null;
        }

        /// <summary>
        /// Each name listed here has a branch in handleNotificationInner; a name added here without
        /// a branch would be received and ignored.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.DAY_LIMIT_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CARGO_ROB_LOG_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SINGLE_CARGO_ROB_LOG_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.SHIP_MOVE_ON);
            listInnerNotifies.Add(ApplicationNotificationCenter.CARGO_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CD_COUNT_DONW);
            listInnerNotifies.Add(ApplicationNotificationCenter.END_CD_COUNT_DONW);
            listInnerNotifies.Add(ApplicationNotificationCenter.ADD_CARGO_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.REMOVE_CARGO_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.REMOVE_ALL_CARGO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.BACK_ONLINE_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.MAIL_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.READ_MAIL_END);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            // A day-limit change affects both the travel count and the rob count, so both displays
            // are refreshed.
            if (notification.Name.Equals(ApplicationNotificationCenter.DAY_LIMIT_NOTI))
            {
                if(!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.setLimit();
                this.m_view.setRobInfo();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CD_COUNT_DONW)
                || notification.Name.Equals(ApplicationNotificationCenter.END_CD_COUNT_DONW))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The body is cast to ClientCDInfo without a type check, so these notifications
                // must carry one; only the ship recovery cooldown changes the rob display.
                ClientCDInfo clientCDInfo = (ClientCDInfo)notification.Body;
                if (clientCDInfo.cdtype != (int)ClientCDInfo.cdType.SHIP_STATE_END_RECOVER)
                {
                    return;
                }
                this.m_view.setRobInfo();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.MAIL_NOTI)
                || notification.Name.Equals(ApplicationNotificationCenter.READ_MAIL_END))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Mail changes feed into the ship button state (through setLimit) and into the
                // finished text shown by setShipTimeCount.
                this.m_view.setLimit();
                this.m_view.setShipTimeCount();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.BACK_ONLINE_NOTI))
            {
                if(!this.isWindowVisibled())
                {
                    return;
                }
                this.SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SHIP_MOVE_ON))
            {
                if(!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.setShipTimeCount();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CARGO_INFO_NOTI))
            {
                if(!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.setShipTimeCount();
                this.m_view.setLimit();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CARGO_ROB_LOG_NOTI))
            {
                if(!this.isWindowVisibled())
                {
                    return;
                }
                // Single and full log notifications both rebuild the whole log from the
                // controller's sorted list.
                this.m_view.setlogTotle();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SINGLE_CARGO_ROB_LOG_NOTI))
            {
                if(!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.setlogTotle();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.ADD_CARGO_INFO_NOTI))
            {
                // These three branches run even while the window is hidden, which keeps the
                // scene's rob NPC list in step. If no scene part data can be found, the change is
                // dropped.
                this.initPartData();
                if (m_partData != null)
                {
                    this.m_partData.addRobNPC(notification.Body as ClientCargoInfo);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.REMOVE_CARGO_INFO_NOTI))
            {
                this.initPartData();
                if(m_partData != null)
                {
                    // The body here is cast to int, unlike the add branch, which takes a
                    // ClientCargoInfo.
                    this.m_partData.removeRobNPC((int)notification.Body);
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.REMOVE_ALL_CARGO_NOTI))
            {
                this.initPartData();
                if(m_partData != null)
                {
                    this.m_partData.removeAllRobNPCs();
                }
            }
        }

        protected void initPartData()
        {
            // Looks up only while the cache is null. If the current part's custom data is not a
            // RobScenePartData, the as-cast gives null and the lookup is tried again on the next
            // cargo notification.
            if(this.m_partData == null)
            {
                ScenePartConfigData curPartData = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData();
                if(curPartData != null)
                {
                    this.m_partData = curPartData.getCustomPartData() as RobScenePartData;
                }
            }
        }
        protected override void doPrepareWindow()
        {
            base.doPrepareWindow();
            // The view is reset before initData so the previous session's log and info panel are
            // cleared before new data is written.
            this.m_view.reset();
            this.initData();
        }

        protected override void doShowWindowInner()
        {
            base.doShowWindowInner();
            bool isShowStrong = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.SHOW_STRONG);
            if(isShowStrong)
            {
                // The flag is cleared before OPEN_STRONG is sent, so each time the flag is set the
                // request goes out only once.
                GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SHOW_STRONG, false);
                this.SendNotification(ApplicationNotificationCenter.OPEN_STRONG);
            }
        }

        protected void initData()
        {
            this.SendNotification(ApplicationNotificationCenter.GET_CARGO_INFO_DO);
            this.SendNotification(ApplicationNotificationCenter.GET_MY_CARGO_ROB_LOG_DO);
            this.m_view.setLimit();
            this.m_view.setRobInfo();

        }

        protected override void addEvent()
        {
            // Only the close button is wired here; the view registers itself for its other
            // buttons.
            this.m_view.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            this.m_view.m_btnClose.removeListener(this);
        }

        protected override void doHideWindowInner()
        {
           
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_partData = null;
            this.m_view = null;
            // Clearing the friend controller's cargo on destroy means the next open starts from
            // fresh cargo requests.
            AppCC.instance.friendController.removeAllCargo();
        }

        #region IUIButtonWrapperEventListener Members
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                this.SendNotification(ApplicationNotificationCenter.GO_BACK_LAST_SCENE);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        #endregion
    }
}
